/*
 * Gathers the inputs shared by the VMC double flux and both air handling unit classes, which
 * derive from it, on top of the generic mechanical ventilation data. All members are logic-free
 * auto-properties, so until something sets them, numbers read 0, flags read false and enums hold
 * the value 0.
 */
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Entree.Ven;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique
{
    /// <summary>
    /// Données d'entrée communes aux ventilations double flux (VMC double flux, centrales DAC et DAV)
    /// </summary>
    public class COMETH_Data_Ventilation_Double_Flux : COMETH_Data_Ventilation_Mecanique
    {
        #region Propriétés

        /// <summary>
        /// Pch and Pfr declared here reach every dual-flow subclass, while the simple flux class
        /// keeps its own separate pair.
        /// </summary>
        public double Pch { get; set; }
        public double Pfr { get; set; }
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }
        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }
        /// <summary>
        /// Is_Prechaud and Is_Prefroid are independent flags. Nothing here links them to the
        /// Theta_cons_ and Theta_ex_ values below, which keep whatever they were given even when a
        /// flag is false.
        /// </summary>
        public bool Is_Prechaud { get; set; }
        public bool Is_Prefroid { get; set; }
        public double Pvent_base_rep { get; set; }
        public double Pvent_base_souf { get; set; }
        public double Pvent_pointe_rep { get; set; }
        public double Pvent_pointe_souf { get; set; }
        public double Pvent_occ_rep { get; set; }
        public double Pvent_inocc_rep { get; set; }
        public double Pvent_occ_souf { get; set; }
        public double Pvent_inocc_souf { get; set; }
        public double Efficacite_Echangeur_saisie { get; set; }
        public double Theta_cons_prechaud { get; set; }
        public double Theta_cons_prefroid { get; set; }
        public double Theta_ex_prechaud { get; set; }
        public double Theta_ex_prefroid { get; set; }
        public bool Is_Antigel { get; set; }
        public bool Is_ChaudHR { get; set; }
        public RT_Certificat_Efficacite_Echangeur Certificat_Efficacite_Echangeur { get; set; }
        public RT_Statut_Regulation_Antigel Statut_Regulation_Antigel { get; set; }
        public RT_Type_Echangeur_Ventilation Type_Echangeur { get; set; }
        public RT_Type_Echangeur_Detaille Type_Echangeur_Detaille { get; set; }
        public double UA { get; set; }
        public double T_sec_h_rep_LIM { get; set; }
        /// <summary>
        /// Is_ByPass likewise does not reset the four T_*_bp_ thresholds that follow.
        /// </summary>
        public bool Is_ByPass { get; set; }
        public double T_ext_bp_hiver { get; set; }
        public double T_int_bp_hiver { get; set; }
        public double T_ext_bp_ete { get; set; }
        public double T_int_bp_ete { get; set; }
        public E_Type_Humidification Type_Humidification { get; set; }
        public E_Type_Humidification_Ete Type_Humidification_Ete { get; set; }
        public double T_ENC { get; set; }
        public double T_ENF { get; set; }
        public double W_cons { get; set; }
        public double Theta_i_base { get; set; }
        public double Delta_Theta_i_1 { get; set; }
        public double Delta_Theta_i_2 { get; set; }
        public double Rendement_Humidificateur_Ete { get; set; }
        public double Theta_dim_fr { get; set; }
        public double P_elec_ech { get; set; }
        /// <summary>
        /// These identifiers are plain ints that default to 0 and hold no object reference, so the
        /// matching objects are looked up outside this class.
        /// </summary>
        public int Id_Puits_Climatique { get; set; }
        public int Id_Puits_Hydraulique { get; set; }
        public int Id_Et { get; set; }

        #endregion
    }
}
