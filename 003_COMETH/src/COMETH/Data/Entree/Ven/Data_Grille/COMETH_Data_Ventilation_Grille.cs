namespace COMETH.Data.Entree.Ven.Data_Grille
{
    // <summary> Classe de données d'entree réseaux de ventilation </summary>
    public class COMETH_Data_Grille : COMETH_Data_Input_Base, Moteur.Ven.Grille.ICOMETH_Grille
    {
        #region Variables

        private double m_Z;
        private double m_A;
        private double m_Cp;

        #endregion


        #region Propriétés

        /// <summary> Etage ou la grille est installée </summary>
        public double Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// <summary> Découpage grille en m2 (A) </summary>
        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary> capacité thermique du fluide (J/kg/K) </summary>
        public double Cp
        {
            get
            {
                return m_Cp;
            }
            set
            {
                m_Cp = value;
            }
        }
        #endregion Propriétés




        /// <summary>
        /// This is the only constructor, so a grille cannot be built without Z, A and Cp. m_Name is
        /// not set here.
        /// </summary>
        public COMETH_Data_Grille(double aZ, double aA, double aCp)
            : base()
        {
            m_Z = aZ;
            m_A = aA;
            m_Cp = aCp;
        }



    }

    /// <summary> collection pour stocker les Réseaux de ventilation </summary>
    /// <remarks> Liste des Réseaux Aéraulique  </remarks>
    public class COMETH_Data_Grille_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Grille>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Grille_Collection() : base()
        {
        }

        #endregion
    }
}
