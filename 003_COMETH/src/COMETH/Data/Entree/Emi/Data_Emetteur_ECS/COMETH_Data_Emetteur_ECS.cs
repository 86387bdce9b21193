using COMETH.Data.Entree.Dis;
using COMETH.Moteur.Emi.Emetteur_ECS;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Emi.Data_Emetteur_ECS
{
    /// <summary>
    /// DHW emitter input. The arrays V40_h, Index_semaine_ecs and Index_generation_ecs, and
    /// Evacuation_eg, have no default and stay null until set. Nb_total_douches_bains is set
    /// independently of the linked and non-linked counts, and nothing here ties the three together.
    /// </summary>
    public class COMETH_Data_Emetteur_ECS : COMETH_Data_Input_Base, ICOMETH_Emetteur_ECS
    {

        /// <summary>
        /// Taux de puisage horaire des douches et des bains heure par heure
        /// </summary>
        public double[] V40_h { get; set; }

        /// <summary>
        /// Coefficient d'agrégation de l'emetteur ECS
        /// </summary>
        public double Agr_em_e { get; set; }

        /// <summary>
        /// Coefficient de correction de l'emetteur
        /// </summary>
        public double Corr_em_e { get; set; }

        /// <summary>
        /// Index semaine ecs
        /// </summary>
        public double[,] Index_semaine_ecs { get; set; }

        /// <summary>
        /// Index génération ecs
        /// </summary>
        public double[] Index_generation_ecs { get; set; }

        /// <summary>
        /// Type de procédé ECS en kWh pour chauffer des bains
        /// </summary>
        public double Rat_douches_bains { get; set; }

        /// <summary>
        /// Nb de douches et bains reliés à ECS pour evacuation des EG
        /// </summary>
        public int Nb_douches_bains_relies { get; set; }

        /// <summary>
        /// Nb de douches et bains non reliés à ECS pour evacuation des EG
        /// </summary>
        public int Nb_douches_bains_non_relies { get; set; }

        /// <summary>
        /// Nb total de douches et bains
        /// </summary>
        public int Nb_total_douches_bains { get; set; }

        /// <summary>
        /// Data de l'échangeur sur eaux grises
        /// </summary>
        public COMETH_Data_Recuperateur_EG Evacuation_eg { get; set; }


        /// <summary>
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Emetteur_ECS() : base()
        {
            // The name is fixed at construction to "emetteur_ecs".
            m_Name = "emetteur_ecs";
        }
    }

    public class COMETH_Data_Emetteur_ECS_Collection : COMETH_Data_Base_Collection<COMETH_Data_Emetteur_ECS>
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Emetteur_ECS_Collection() : base()
        {
        }
    }
}
