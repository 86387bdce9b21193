using COMETH.Moteur.Ven.Puits_Climatique;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Ven.Data_Puits_Climatique
{
    /// <summary>
    /// Classe des données d'un puits climatique
    /// </summary>
    public class COMETH_Data_Puits_Climatique : COMETH_Data_Input_Base, ICOMETH_Puits_Climatique
    {
        #region Properties
        /// <summary>
        /// Values are stored as set, with no range or null checks, and every double reads 0 until
        /// assigned. The engine reads this object through ICOMETH_Puits_Climatique.
        /// </summary>
        public double Tair_in { get; set; }
        public double m_air { get; set; }
        /// <summary>Nombre de tubes</summary>
        public double n_d { get; set; }
        /// <summary>Profondeur (m)</summary>
        public double Z { get; set; }
        /// <summary>Longueur du tube (m)</summary>
        public double L { get; set; }
        /// <summary>Diamètre intérieur du tube (m)</summary>
        public double d_i { get; set; }
        /// <summary>Epaisseur du tube (m)</summary>
        public double e_p { get; set; }
        /// <summary>Conductivité du tube (W/(m.K))</summary>
        public double Lamda_tube { get; set; }
        public double gm { get; set; }
        /// <summary>
        /// When not set, Type_gest_PC holds the enum member whose value is 0.
        /// </summary>
        public E_Type_gest_PC Type_gest_PC { get; set; }
        /// <summary>
        /// The winter and summer stop temperatures are independent values, and nothing here orders
        /// one against the other.
        /// </summary>
        public double Theta_ext_arret_PC_hiver { get; set; }
        public double Theta_ext_arret_PC_ete { get; set; }
        #endregion
    }

    /// <summary>
    /// Collection des données de puits climatiques d'une zone
    /// </summary>
    public class COMETH_Data_Puits_Climatique_Collection : COMETH_Data_Base_Collection<ICOMETH_Puits_Climatique>
    {
    }
}
