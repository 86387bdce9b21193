using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Puits_Hydraulique
{
    /// <summary>
    /// Mode de gestion du puits hydraulique
    /// </summary>
    public enum RT_Type_Gestion_PH
    {
        /// <summary>
        /// As the only member it has value 0, so an unset Type_gestion_PH reads as
        /// RT_PH_Automatique.
        /// </summary>
        RT_PH_Automatique
    }

    /// <summary>
    /// Classe des données d'un puits hydraulique
    /// </summary>
    public class COMETH_Data_Puits_Hydraulique : COMETH_Data_Input_Base
    {
        #region Properties
        /// <summary>Profondeur (m)</summary>
        public double Z { get; set; }
        /// <summary>
        /// Like the other doubles here, Q_PH_max and P_PH_max default to 0 and are not checked for
        /// sign or range.
        /// </summary>
        public double Q_PH_max { get; set; }
        public double P_PH_max { get; set; }
        /// <summary>Longueur du tube (m)</summary>
        public double L { get; set; }
        /// <summary>Diamètre intérieur du tube (m)</summary>
        public double d_i { get; set; }
        /// <summary>Epaisseur du tube (m)</summary>
        public double e_p { get; set; }
        /// <summary>Conductivité du tube (W/(m.K))</summary>
        public double Lamda_tube { get; set; }
        public double gm { get; set; }
        public double Theta_ext_arret_PH_hiver { get; set; }
        public double Theta_ext_arret_PH_ete { get; set; }
        /// <summary>
        /// Defaults to RT_PH_Automatique, the enum's only member.
        /// </summary>
        public RT_Type_Gestion_PH Type_gestion_PH { get; set; }
        #endregion
    }

    /// <summary>
    /// This collection stores the concrete class, whereas the climatic-well collection stores the
    /// interface, so readers of this one get COMETH_Data_Puits_Hydraulique directly.
    /// </summary>
    public class COMETH_Data_Puits_Hydraulique_Collection : COMETH_Data_Base_Collection<COMETH_Data_Puits_Hydraulique>
    {
    }
}
