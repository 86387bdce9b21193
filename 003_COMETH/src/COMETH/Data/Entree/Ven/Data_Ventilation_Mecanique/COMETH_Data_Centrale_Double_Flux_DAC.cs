/*
 * Adds fields for this unit on top of the inherited dual-flow inputs and exposes them through
 * ICOMETH_Centrale_Double_Flux_DAC. All of them are auto-properties with no checks, so unset
 * values read 0.
 */
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Entree.Ven;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique
{
    /// <summary>
    /// Données d'entrée d'une centrale double flux à débit d'air constant (DAC)
    /// </summary>
    public class COMETH_Data_Centrale_Double_Flux_DAC : COMETH_Data_Ventilation_Double_Flux, ICOMETH_Centrale_Double_Flux_DAC
    {
        #region Propriétés

        public double Epsilon { get; set; }
        public E_Type_CTA_DAC Type_CTA_DAC { get; set; }
        public E_Type_Regulation Type_Regulation { get; set; }
        public double T_aux_AN { get; set; }
        /// <summary>
        /// T_cons_prechaud, T_cons_prefroid, T_ex_prechaud and T_ex_prefroid are stored apart from
        /// the inherited Theta_cons_ and Theta_ex_ properties, so assigning one set leaves the
        /// other unchanged.
        /// </summary>
        public double T_cons_prechaud { get; set; }
        public double T_cons_prefroid { get; set; }
        public double T_ex_prechaud { get; set; }
        public double T_ex_prefroid { get; set; }
        public double Pvent_souf_ZN_occ { get; set; }
        public double Pvent_souf_ZN_inocc { get; set; }
        public double Pvent_souf_CH { get; set; }
        public double Pvent_rep_ZN_occ { get; set; }
        public double Pvent_rep_ZN_inocc { get; set; }
        public double Pvent_rep_CH { get; set; }
        public RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }
        public double Efficacite_PH { get; set; }
        public double UA_echPH { get; set; }

        #endregion
    }
}
