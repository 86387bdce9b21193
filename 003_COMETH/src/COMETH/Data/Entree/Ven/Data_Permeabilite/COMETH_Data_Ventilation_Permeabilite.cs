namespace COMETH.Data.Entree.Ven.Data_Permeabilite
{
    // <summary> Classe de données d'entree Permeabilite </summary>
    public class COMETH_Data_Permeabilite : COMETH_Data_Input_Base, Moteur.Ven.Permeabilite.ICOMETH_Permeabilite
    {
        #region Variables

        private double m_Cdef;
        private double m_Z;
        private double m_Cp;
        private double m_n;


        #endregion Variables


        #region Constructeur

        /// <summary>
        /// The argument order is Cdef, Z, Cp, n. Being all doubles, swapped arguments still
        /// compile.
        /// </summary>
        public COMETH_Data_Permeabilite(double aCdef, double aZ, double aCp, double a_n) : base()
        {
            m_Name = "Flux_Permeabilite";
            m_Cdef = aCdef;
            m_Z = aZ;
            m_Cp = aCp;
            m_n = a_n;
        }
        /// <summary>
        /// Only the name is set. Cdef, Z, Cp and n stay 0 until assigned.
        /// </summary>
        public COMETH_Data_Permeabilite() : base()
        {
            m_Name = "Flux_Permeabilite";
        }
        #endregion Constructeur


        #region Propriétés

        /// <summary> Découpage grille en m2 (Cdef) </summary>
        public double Cdef
        {
            get
            {
                return m_Cdef;
            }
            set
            {
                m_Cdef = value;
            }
        }

        /// <summary> Etage ou la grille est installée  </summary>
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

        /// <summary> capacité thermique du fluide(J/kg/K) </summary>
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

        /// <summary> débit du flux de premeabilité </summary>
        public double n
        {
            get
            {
                return m_n;
            }
            set
            {
                m_n = value;
            }
        }

        #endregion Propriétés
    }

    /// <summary> collection pour stocker les Premeabilités </summary>
    /// <remarks> Liste des Premeabilité  </remarks>
    public class COMETH_Data_Permeabilite_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<Moteur.Ven.Permeabilite.ICOMETH_Permeabilite>
    {
        #region Constructeur

        /// <summary> Constructeur </summary>
        public COMETH_Data_Permeabilite_Collection() : base()
        {

        }

        #endregion
    }
}
