/*
 * Read-write contract, extending IObjetBase, holding V40_h and index arrays, douches_bains counts
 * and a COMETH_Data_Recuperateur_EG object.
 */
using COMETH.Data.Entree.Dis;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;


namespace COMETH.Moteur.Emi.Emetteur_ECS
{
    public interface ICOMETH_Emetteur_ECS : IObjetBase
    {
        double[] V40_h { get; set; }
        double Agr_em_e { get; set; }
        double Corr_em_e { get; set; }
        /// <summary>
        /// This is a rectangular two-dimensional array indexed as [i, j], unlike the
        /// one-dimensional Index_generation_ecs below.
        /// </summary>
        double[,] Index_semaine_ecs { get; set; }
        double[] Index_generation_ecs { get; set; }

        double Rat_douches_bains { get; set; }
        /// <summary>
        /// These three counts are independent ints, and nothing here forces Nb_total_douches_bains
        /// to equal relies plus non_relies.
        /// </summary>
        int Nb_douches_bains_relies { get; set; }
        int Nb_douches_bains_non_relies { get; set; }
        int Nb_total_douches_bains { get; set; }

        COMETH.Data.Entree.Dis.COMETH_Data_Recuperateur_EG Evacuation_eg { get; set; }
    }
}
