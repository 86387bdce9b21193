using System.Collections.Generic;
using COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Naturelle_Hybride
{
    /// <summary>
    /// Classe des données d'une ventilation naturelle ou hybride
    /// </summary>
    public class COMETH_Data_Ventilation_Naturelle_Hybride : COMETH_Data_Input_Base, ICOMETH_Ventilation_Naturelle_Hybride
    {
        #region Properties
        /// <summary>
        /// When not set, id_type_vent holds the enum member whose value is 0.
        /// </summary>
        public E_Type_Ventilation_NatHyb id_type_vent { get; set; }
        /// <summary>Puissance de l'assistance mécanique (W) selon [vitesse du vent, température extérieure]</summary>
        public double[,] Pvent { get; set; }
        /// <summary>
        /// The lengths of V_vent_reg, Theta_ext_reg and the two dimensions of Pvent are not checked
        /// against each other here.
        /// </summary>
        public double[] V_vent_reg { get; set; }
        public double[] Theta_ext_reg { get; set; }
        /// <summary>Puissance de l'assistance mécanique pendant les plages horaires H_gd (W)</summary>
        public double Pvent_pointe { get; set; }
        /// <summary>Conduits de la ventilation</summary>
        public COMETH_Data_Conduit_Ventilation_Naturelle_Hybride_Collection Conduit_Collection { get; set; } = new COMETH_Data_Conduit_Ventilation_Naturelle_Hybride_Collection();
        /// <summary>
        /// Each read returns a fresh enumerator over whatever collection Conduit_Collection holds
        /// at that moment. If Conduit_Collection is set to null, reading this throws
        /// NullReferenceException.
        /// </summary>
        public IEnumerator<ICOMETH_Conduit_Ventilation_Naturelle_Hybride> IConduit_iterator { get { return Conduit_Collection.GetEnumerator(); } }
        /// <summary>Hors plages horaires, l'assistance mécanique fonctionne quand le vent est inférieur à V_vent_hyb (m/s) et la température extérieure supérieure à Theta_hyb (°C)</summary>
        public double Theta_hyb { get; set; }
        public double V_vent_hyb { get; set; }
        /// <summary>Heures légales de début et de fin des deux plages horaires d'assistance mécanique</summary>
        public int[] H_gd { get; set; }
        #endregion
    }

    /// <summary>
    /// Classe des données d'un conduit de ventilation naturelle ou hybride
    /// </summary>
    public class COMETH_Data_Conduit_Ventilation_Naturelle_Hybride : ICOMETH_Conduit_Ventilation_Naturelle_Hybride
    {
        #region Properties
        /// <summary>
        /// The conduit class does not derive from COMETH_Data_Input_Base, so it carries none of
        /// that base's members. Groupe_Index defaults to 0.
        /// </summary>
        public int Groupe_Index { get; set; }
        public double dP_ref { get; set; }
        public double Kres { get; set; }
        public double A_cond { get; set; }
        public double Nid { get; set; }
        public double A_bouche_eq { get; set; }
        public double A_section_cond { get; set; }
        public double Qv_fuites_Pref { get; set; }
        public double Qv_bouche_Pref { get; set; }
        /// <summary>
        /// dP_bea, Qv_bea, v_cond and C_extr stay null until assigned, and their lengths are not
        /// checked here.
        /// </summary>
        public double[] dP_bea { get; set; }
        public double[] Qv_bea { get; set; }
        public double h_mot { get; set; }
        public double Ratfuite_vc { get; set; }
        public double Crdbnr { get; set; }
        public double Cdep { get; set; }
        public double Qv_rep_dep_ven_hyb { get; set; }
        public double Qv_rep_fuite_ven_hyb { get; set; }
        /// <summary>
        /// When not set, id_type_bouche holds the enum member whose value is 0.
        /// </summary>
        public E_Type_Bouche_Extraction id_type_bouche { get; set; }
        public double Lambda_cond { get; set; }
        public double X_coud { get; set; }
        public double[] v_cond { get; set; }
        public double[] C_extr { get; set; }
        public double V_vent_ref { get; set; }
        public double Epsilon_Extr { get; set; }
        #endregion
    }

    /// <summary>
    /// The collection stores the interface, so any ICOMETH_Conduit_Ventilation_Naturelle_Hybride
    /// implementation can be added, not only the data class above.
    /// </summary>
    public class COMETH_Data_Conduit_Ventilation_Naturelle_Hybride_Collection : COMETH_Data_Base_Collection<ICOMETH_Conduit_Ventilation_Naturelle_Hybride>
    {
    }

    /// <summary>
    /// Collection des données de ventilations naturelles hybrides d'une zone
    /// </summary>
    public class COMETH_Data_Ventilation_Naturelle_Hybride_Collection : COMETH_Data_Base_Collection<ICOMETH_Ventilation_Naturelle_Hybride>
    {
    }
}
