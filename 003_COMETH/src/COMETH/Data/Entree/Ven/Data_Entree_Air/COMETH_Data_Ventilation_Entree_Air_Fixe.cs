/*
 * Describes a fixed air inlet for the ventilation engine: its floor reference Z, its module, a
 * fraction R and a heat capacity Cp, each kept in a private field behind a plain property. The
 * parameterless constructor leaves Z, Module and Cp at zero and R at one, while the second
 * constructor sets all four at once.
 */
namespace COMETH.Data.Entree.Ven.Data_Entree_Air
{
    // Classe de données d'entree aeration
    public class COMETH_Data_Entree_Air_Fixe : COMETH_Data_Input_Base, Moteur.Ven.Entree_Air.ICOMETH_Entree_Air_Fixe
    {
        #region Variables

        private double m_Z;
        private double m_Module;
        private double m_Cp;
        /// <summary>
        /// R starts at 1 rather than 0, so the parameterless constructor keeps it at one; the
        /// four-argument constructor overwrites it.
        /// </summary>
        private double m_R = 1;

        #endregion Variables

        #region Constructeur

        public COMETH_Data_Entree_Air_Fixe()
            : base()
        {
            m_Name = "entree_air";
        }
        /// <summary>
        /// Arguments come in the order Z, module, R, Cp, which differs from the field order;
        /// swapping aR and aCp would silently store the wrong values.
        /// </summary>
        public COMETH_Data_Entree_Air_Fixe(double aZ, double aM, double aR, double aCp)
            : base()
        {
            m_Name = "entree_air";
            m_Z = aZ;
            m_Module = aM;
            m_R = aR;
            m_Cp = aCp;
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

        /// <summary> Coefficient calorifique  </summary>
         /// <remarks>Valeur - 1006 J/kg/K</remarks>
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
}
