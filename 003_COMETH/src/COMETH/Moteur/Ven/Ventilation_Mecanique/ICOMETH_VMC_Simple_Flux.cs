/*
 * Declares single-flow mechanical ventilation data on top of the shared mechanical ventilation
 * contract: one array, integer links to climatic and hydraulic wells, well exchanger details and
 * another integer id.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Entree.Ven;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Donnees Ventilateur VMCSimple
    /// </summary>
    internal interface ICOMETH_VMC_Simple_Flux : ICOMETH_Data_Ventilation_Mecanique
    {
        #region déclaration variables Données moteur ventilation VMC simple flux
        double[] Cvent { get; set; }

        #region Echangeur Puits
        /// <summary>
        /// These well members and Id_Et match ICOMETH_VMC_Double_Flux by name and type, so one
        /// class can implement both interfaces.
        /// </summary>
        int Id_Puits_Climatique { get; set; }
        #endregion

        #region Puits Hydraulique
        int Id_Puits_Hydraulique { get; set; }
        #endregion

        #region Détails Echangeur PH
        RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }
        double Efficacite_PH { get; set; }
        double UA_echPH { get; set; }
        #endregion

        int Id_Et { get; set; }

        #endregion
    }
}
