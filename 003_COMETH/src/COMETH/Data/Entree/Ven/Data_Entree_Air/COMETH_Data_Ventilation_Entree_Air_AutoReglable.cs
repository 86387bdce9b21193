namespace COMETH.Data.Entree.Ven.Data_Entree_Air
{
    /// Classe de données d'entree aeration
    public class COMETH_Data_Entree_Air_AutoReglable : COMETH_Data_Input_Base, Moteur.Ven.Entree_Air.ICOMETH_Entree_Air_AutoReglable
    {

        #region Variables

        private double m_Z;
        private double m_Delta_P1;
        private double m_Delta_P2;
        private double m_Module;
        private double m_Module_Def;
        private double m_Cp;
        /// <summary>
        /// R starts at 1 even with the parameterless constructor, while every other value starts at
        /// 0.
        /// </summary>
        private double m_R = 1;

        #endregion Variables

        #region Constructeur

        /// <summary>
        /// Z, the pressures, the modules and Cp all stay 0. The 1006 value in the Cp remarks is not
        /// applied anywhere here.
        /// </summary>
        public COMETH_Data_Entree_Air_AutoReglable()
            : base()
        {
            m_Name = "entree_air";
        }
        /// <summary>
        /// The argument order is Z, module, default module, DeltaP1, DeltaP2, R, Cp, which is not
        /// the order the fields are declared in. All are doubles, so a swapped argument still
        /// compiles.
        /// </summary>
        public COMETH_Data_Entree_Air_AutoReglable(double aZ, double aM, double aMdef, double aDeltaP1, double aDeltaP2, double aR, double aCp)
            : base()
        {
            m_Name = "entree_air";
            m_Z = aZ;
            m_Module = aM;
            m_Module_Def = aMdef;
            m_Cp = aCp;
            m_Delta_P1 = aDeltaP1;
            m_Delta_P2 = aDeltaP2;
            m_R = aR;
        }

        #endregion Constructeur

        #region Propriétés

        /// <summary> Référence Etage 
        /// <remarks>sur lequel repose la matière ventilante</remarks>
        /// </summary>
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

        /// <summary>  Delta P1  </summary>
        /// <remarks>Delta_P1 de la matière ventilante </remarks>
        public double Delta_P1
        {
            get
            {
                return m_Delta_P1;
            }
            set
            {
                m_Delta_P1 = value;
            }
        }

        /// <summary> Delta P2  </summary>
        public double Delta_P2
        {
            get
            {
                return m_Delta_P2;
            }
            set
            {
                m_Delta_P2 = value;
            }
        }

        /// <summary>  Module </summary>
        /// <remarks>Module de la matière ventilante </remarks>
        public double Module
        {
            get
            {
                return m_Module;
            }
            set
            {
                m_Module = value;
            }
        }

        /// <summary> Module_Def </summary>
        public double Module_Def
        {
            get
            {
                return m_Module_Def;
            }
            set
            {
                m_Module_Def = value;
            }
        }

        /// <summary> Fraction_Occupation </summary>
        public double R
        {
            get
            {
                return m_R;
            }
            set
            {
                m_R = value;
            }
        }

        /// <summary> Coefficient calorifique </summary>
        /// <remarks>Utilisé seulement pour le Sys_Fix. Valeur - 1006 J/kg/K</remarks>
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
    }


    /// <summary> collection pour stocker les Matières Ventilante </summary>
    /// <remarks> Liste des Matières Ventilante </remarks>
    public class COMETH_Data_Entree_Air_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<Moteur.Ven.Entree_Air.ICOMETH_Entree_Air>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Entree_Air_Collection()
            : base()
        {
        }

        #endregion
    }
}
