/*
 * Extends the shared dual-flow inputs for this unit through ICOMETH_VMC_Double_Flux, with
 * auto-properties only.
 */
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Entree.Ven;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions;
using System;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique
{
    /// <summary>
    /// Données d'entrée d'une ventilation VMC double flux
    /// </summary>
    public class COMETH_Data_VMC_Double_Flux : COMETH_Data_Ventilation_Double_Flux, ICOMETH_VMC_Double_Flux
    {
        #region Propriétés

        public double Epsilon { get; set; }
        public RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }
        public double Efficacite_PH { get; set; }
        public double UA_echPH { get; set; }
        /// <summary>
        /// These four Pvent members are independent of the inherited Pvent_occ_rep,
        /// Pvent_inocc_rep, Pvent_occ_souf and Pvent_inocc_souf, so setting one name does not fill
        /// the other.
        /// </summary>
        public double Pventocc_rep { get; set; }
        public double Pventinocc_rep { get; set; }
        public double Pventocc_souf { get; set; }
        public double Pventinocc_souf { get; set; }

        #endregion
    }
}
