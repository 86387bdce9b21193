using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Entree.Ven;
using System;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Donnees Ventilateur VMCDouble
    /// </summary>
    internal interface ICOMETH_VMC_Double_Flux : ICOMETH_Data_Ventilation_Mecanique
    {
        #region déclaration variables Données moteur ventilation VMC double flux
        /// <summary>
        /// Pression d'air en pascals côté chaud (14x)
        /// </summary>
        double Pch { get; set; }
        /// <summary>
        /// Pression d'air en pascals côté froid (14y)
        /// </summary>
        double Pfr { get; set; }
        /// <summary>
        /// valeur "efficacité de l'échangeur" par défaut (14s), entier de 1 a 4
        /// compris
        /// </summary>
        RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }
        /// <summary>
        /// Type de surventilation en Fonction de l'indicateur Puits(14t), entier de 1 a 4
        /// compris
        /// </summary>
        RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }
        /// <summary>
        /// Flags for preheating and precooling. Each matches a setpoint and temperature pair below
        /// (Theta_cons_ and Theta_ex_ with prechaud or prefroid).
        /// </summary>
        bool Is_Prechaud { get; set; }
        bool Is_Prefroid { get; set; }

        #region Puissance ventilateurs
        /// <summary>
        /// These are specific fan powers in kW per m3/s, so the power equals the value times the
        /// air flow. For example, 0.3 kW/(m3/s) at 0.05 m3/s gives 0.015 kW (15 W). The extract
        /// side uses input codes 14c to 14f and the supply side 19c to 19f, one code per period, so
        /// keep the periods paired across both sides.
        /// </summary>
        double Pvent_base_rep { get; set; }//"Puissance_base_repris", "Pbase_repris", "(kW/(m3/s))", "14c", "Puissance ventilateur repris en periode de base"
        double Pvent_base_souf { get; set; }//"Puissance_base_soufflage", "Pbase_soufflage", "(kW/(m3/s))", "19c", "Puissance ventilateur soufflage en periode de base");
        double Pvent_pointe_rep { get; set; }//"Puissance_pointe_repris", "Ppointe_repris", "(kW/(m3/s))", "14d", "Puissance ventilateur repris en periode de pointe");
        double Pvent_pointe_souf { get; set; }// "Puissance_pointe_soufflage", "Ppointe_soufflage", "(kW/(m3/s))", "19d", "Puissance ventilateur soufflage en periode de pointe"
        double Pvent_occ_rep { get; set; }// Puissance_occ_repris", "Pocc_repris", "(kW/(m3/s))", "14e", "Puissance ventilateur repris en periode d'occupation"
        double Pvent_inocc_rep { get; set; }// "Puissance_inocc_repris", "Pinocc_repris", "(kW/(m3/s))", "14f", "Puissance ventilateur repris en periode d'inoccupation"
        double Pvent_occ_souf { get; set; }// "Puissance_occ_souf", "Pocc_souf", "(kW/(m3/s))", "19e", "Puissance ventilateur soufflage en periode d'occupation"
        double Pvent_inocc_souf { get; set; }// "Puissance_inocc_souf", "Pin_souf", "(kW/(m3/s))", "19f", "Puissance ventilateur soufflage en periode d'inoccupation")
        #endregion

        #region piirelles
        double Efficacite_Echangeur_saisie { get; set; }
        /// <summary>
        /// consigne température prechauffage (15ab)
        /// </summary>
        double Theta_cons_prechaud { get; set; }
        double Theta_cons_prefroid { get; set; }
        double Theta_ex_prechaud { get; set; }
        double Theta_ex_prefroid { get; set; }
        /// <summary>
        /// Gestion de l'antigel  (15av)
        /// </summary>
        bool Is_Antigel { get; set; }

        #endregion

        bool Is_ChaudHR { get; set; }
        RT_Certificat_Efficacite_Echangeur Certificat_Efficacite_Echangeur { get; set; }
        /// <summary>
        /// Statut_Regulation_Antigel  (15eg)
        /// </summary>
        RT_Statut_Regulation_Antigel Statut_Regulation_Antigel { get; set; }
        /// <summary>
        /// Température d'air entrant dans l'échangeur préchauffé par le puits (15eh)
        /// </summary>
        double T_ENF { get; set; }
        /// <summary>
        /// Puissance électrique de l'échangeur à roue en W (15ef)
        /// </summary>
        double P_elec_ech { get; set; }
        /// <summary>
        /// Température limite de soufflage de l'air neuf sec en régime thermodynamique rejet au repère h (15el) rajouté pour le vrai VMCDF, si régime chaud sec est pas considéré comme un régime qui permet d'humidifier, on en a quand même besoin pour faire le régime dégivrage
        /// </summary>
        double T_sec_h_rep_LIM { get; set; }
        /// <summary>
        /// Température d'air neuf entrant (15em) rajouté car on en a besoin dans le VMC_Double_Flux_Antigel_By_Pass
        /// </summary>
        double T_ENC { get; set; }

        #region Humidité
        E_Type_Humidification Type_Humidification { get; set; }
        double Theta_dim_fr { get; set; }
        double W_cons { get; set; }
        #endregion

        #region Librairie Echangeur
        /// <summary>
        /// Effectiveness and overall conductance of the exchanger. Under the epsilon-NTU method, UA
        /// divided by the smaller air capacity rate gives the number of transfer units.
        /// </summary>
        double Epsilon { get; set; }
        double UA { get; set; }
        RT_Type_Echangeur_Ventilation Type_Echangeur { get; set; }
        RT_Type_Echangeur_Detaille Type_Echangeur_Detaille { get; set; }
        #endregion

        #region Librairie ByPass
        /// <summary>
        /// By-pass thresholds come as two pairs of outdoor and extract temperatures, one for winter
        /// and one for summer, matching I_COMETH_Echangeur_ByPass.
        /// </summary>
        bool Is_ByPass { get; set; }
        double T_ext_bp_hiver { get; set; }
        double T_int_bp_hiver { get; set; }
        double T_ext_bp_ete { get; set; }
        double T_int_bp_ete { get; set; }
        #endregion

        #region Echangeur Puits
        /// <summary>
        /// These identifier and PH exchanger members repeat those of ICOMETH_VMC_Simple_Flux, so
        /// code handling both flow types can read them the same way.
        /// </summary>
        int Id_Puits_Climatique { get; set; }
        RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }
        double Efficacite_PH { get; set; }
        double UA_echPH { get; set; }
        #endregion

        #region Puits Hydraulique
        int Id_Puits_Hydraulique { get; set; }
        #endregion

        int Id_Et { get; set; }

        double Pventocc_rep { get; set; } // pf.[Pvent_occ_repris];  "Puissance_occ_repris", "Pocc_repris", "(kW/(m3/s))", "14e", "Puissance ventilateur repris en periode d'occupation"
        double Pventinocc_rep { get; set; }// pf.[Pvent_inocc_repris]; "Puissance_inocc_repris", "Pinocc_repris", "(kW/(m3/s))", "14f", "Puissance ventilateur repris en periode d'inoccupation"
        double Pventocc_souf { get; set; } //pf.[Pvent_occ_souf];  "Puissance_occ_souf", "Pocc_souf", "(kW/(m3/s))", "19e", "Puissance ventilateur soufflage en periode d'occupation"
        double Pventinocc_souf { get; set; }// pf.[Pvent_inocc_souf]; "Puissance_inocc_souf", "Pin_souf", "(kW/(m3/s))", "19f", "Puissance ventilateur soufflage en periode d'inoccupation")

        E_Type_Humidification_Ete Type_Humidification_Ete { get; set; }

        //Température d'injection en cas d'humidification en été (15fn)
        double Theta_i_base { get; set; }
        double Delta_Theta_i_1 { get; set; }
        double Delta_Theta_i_2 { get; set; }

        double Rendement_Humidificateur_Ete { get; set; }
        #endregion
    }
}
