namespace COMETH.Data.Entree.Ven.Data_Bouche_Conduit
{
    // Classe de données d'entree Bouche Conduits Collectifs
    public class COMETH_Data_Bouche_Conduit_Soufflage : COMETH_Data_Bouche_Conduit, Moteur.Ven.Bouche_Conduit.ICOMETH_Bouche_Conduit_Soufflage
    {

        #region Constructeur
        /// <summary>
        /// The implicit base constructor runs first, then m_Name is set. All soufflage flows, the
        /// minimum fresh-air rates, R_souf and A_cond_souf start at 0.
        /// </summary>
        public COMETH_Data_Bouche_Conduit_Soufflage()
        {
            m_Name = "bouche_conduit_soufflage";
        }
        #endregion

        #region Propriétés

        /// <summary> Débit de pointe soufflé inocc dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_souf_dep_inocc { get; set; }

        /// <summary>  Débit de pointe soufflé occ dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_souf_dep_occ { get; set; }

        /// <summary>  Débit de pointe soufflé en cuisine dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_souf_CH_dep { get; set; }

        /// <summary>  Débit pointe zone nuit inocc dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_souf_ZN_dep_inocc { get; set; }

        /// <summary>  Débit pointe zone nuit occ dépenalisé pour d'éventuelle  baisse de performance du ventilo </summary>
        public double Qv_souf_ZN_dep_occ { get; set; }

        /// <summary>  Taux minimum Air neuf occ </summary>
        public double Taux_AN_min_occ { get; set; }

        /// <summary>  Taux minimum Air neuf inocc </summary>
        public double Taux_AN_min_inocc { get; set; }

        /// <summary>  Débit de fuites du logement   </summary>
        public double Qv_souf_fuites { get; set; }

        /// <summary> Qsouf_rafnoc </summary>
        /// <remarks>Rafraichissement nocturne </remarks>
        public double Qsouf_rafnoc { get; set; }

        /// <summary> Rendement flux </summary>
        public double R_souf { get; set; }

        /// <summary> Section conduits fibre textile isolé </summary>
        public double A_cond_souf { get; set; }
        #endregion Propriétés
    }
}
