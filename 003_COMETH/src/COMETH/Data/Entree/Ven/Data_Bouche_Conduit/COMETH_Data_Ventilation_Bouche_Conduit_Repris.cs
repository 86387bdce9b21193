namespace COMETH.Data.Entree.Ven.Data_Bouche_Conduit
{
    // Classe de données d'entree Bouche Conduits Collectifs
    public class COMETH_Data_Bouche_Conduit_Repris : COMETH_Data_Bouche_Conduit, COMETH.Moteur.Ven.Bouche_Conduit.ICOMETH_Bouche_Conduit_Repris 
    {
        #region Constructeur

        /// <summary>
        /// The implicit parameterless base constructor runs first. Only m_Name is set here, so
        /// every repris flow, R_rep and A_cond_rep start at 0.
        /// </summary>
        public COMETH_Data_Bouche_Conduit_Repris()
        {
            m_Name = "bouche_conduit_repris";
        }
        #endregion

        #region Propriétés

        /// <summary>  Débit de pointe Repris inocc dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_rep_dep_inocc { get; set; }

        /// <summary>  Débit de pointe Repris occ dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_rep_dep_occ { get; set; }

        /// <summary>  Débit de pointe repris en cuisine dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_rep_CH_dep { get; set; }

        /// <summary> Débit pointe zone nuit inocc dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_rep_ZN_dep_inocc { get; set; }

        /// <summary> Débit pointe zone nuit occ dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_rep_ZN_dep_occ { get; set; }

        /// <summary> Débit de fuites du logement   </summary>
        public double Qv_rep_fuites { get; set; }

        /// <summary> Qrep_rafnoc </summary>
        /// <remarks>Rafraichissement nocturne </remarks>

        public double Qrep_rafnoc { get; set; }

        /// <summary> Rendement flux </summary>
        public double R_rep { get; set; }

        /// <summary> Section Conduit </summary>
        public double A_cond_rep { get; set; }
        #endregion Propriétés



    }
}
