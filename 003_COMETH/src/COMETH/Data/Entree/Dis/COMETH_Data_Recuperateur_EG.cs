/*
 * Extends the evacuation record with Position_recuperateur, exchanger and connected-unit counts, a
 * total L_evac and an Id_distribution_inter link, all plain settable properties.
 */
namespace COMETH.Data.Entree.Dis
{
    using RE2020.Extensions.Emetteur_ECS;
    using RE2020.Extensions.Enums;

    public class COMETH_Data_Recuperateur_EG : COMETH_Data_Distribution_Evacuation_EG
    {
        public E_Position_Recuperateur Position_recuperateur { get; set; }

        public int Nb_echangeurs { get; set; }

        public int Nb_douches_bains_relies { get; set; }

        public int Nb_douches_bains_non_relies { get; set; }

        public double L_evac_vc { get; set; }

        public double L_evac_vnc { get; set; }

        public double L_evac { get; set; }

        public int Id_distribution_inter { get; set; }
    }
}
