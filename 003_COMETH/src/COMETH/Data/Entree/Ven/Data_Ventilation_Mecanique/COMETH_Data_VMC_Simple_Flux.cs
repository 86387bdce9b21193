/*
 * Derives from the generic mechanical ventilation inputs rather than the dual-flow base. Fields it
 * shares with dual-flow units are therefore declared again here and exposed through
 * ICOMETH_VMC_Simple_Flux.
 */
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Entree.Ven;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique
{
    /// <summary>
    /// Données d'entrée d'une ventilation VMC simple flux
    /// </summary>
    public class COMETH_Data_VMC_Simple_Flux : COMETH_Data_Ventilation_Mecanique, ICOMETH_VMC_Simple_Flux
    {
        #region Propriétés

        /// <summary>
        /// Cvent starts null and is not allocated or length-checked here, so it must be assigned
        /// before anything indexes it.
        /// </summary>
        public double[] Cvent { get; set; }
        public int Id_Puits_Climatique { get; set; }
        public int Id_Puits_Hydraulique { get; set; }
        public RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }
        public double Efficacite_PH { get; set; }
        public double UA_echPH { get; set; }
        public int Id_Et { get; set; }
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }
        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }
        public double Pch { get; set; }
        public double Pfr { get; set; }

        #endregion
    }
}
