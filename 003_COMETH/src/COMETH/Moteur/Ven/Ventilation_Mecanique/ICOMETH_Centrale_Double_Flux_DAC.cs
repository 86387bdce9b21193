/*
 * Internal, fully read-write contract for a DAC double-flux unit, extending
 * ICOMETH_Data_Ventilation_Mecanique. It gathers heating and cooling powers, fan powers in several
 * overlapping families, exchanger, antigel, bypass and humidification settings, setpoints and
 * links to Puits by integer id. Most members share names and types with the DAV contract. Only DAC
 * adds Epsilon, UA, Type_CTA_DAC, T_aux_AN and the _PH exchanger values, and the two contracts are
 * unrelated, so code typed against one does not accept the other.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Entree.Ven;
using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal interface ICOMETH_Centrale_Double_Flux_DAC : RE2020.Extensions.ICOMETH_Data_Ventilation_Mecanique
    {
        double Pch { get; set; }

        double Pfr { get; set; }

        RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }

        RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }

        bool Is_Prechaud { get; set; }
        bool Is_Prefroid { get; set; }

        /// <summary>
        /// Fan powers come in three families for rep and souf (base and pointe, occ and inocc, and
        /// the ZN and CH values further down); nothing here ties one family to another.
        /// </summary>
        double Pvent_base_rep { get; set; }

        double Pvent_base_souf { get; set; }

        double Pvent_pointe_rep { get; set; }

        double Pvent_pointe_souf { get; set; }

        double Pvent_occ_rep { get; set; }

        double Pvent_inocc_rep { get; set; }

        double Pvent_occ_souf { get; set; }

        double Pvent_inocc_souf { get; set; }

        double Efficacite_Echangeur_saisie { get; set; }

        /// <summary>
        /// Theta_cons_ and Theta_ex_ values have T_cons_ and T_ex_ namesakes below; all are
        /// independent setters.
        /// </summary>
        double Theta_cons_prechaud { get; set; }

        double Theta_cons_prefroid { get; set; }

        double Theta_ex_prechaud { get; set; }

        double Theta_ex_prefroid { get; set; }

        bool Is_Antigel { get; set; }

        bool Is_ChaudHR { get; set; }

        RT_Certificat_Efficacite_Echangeur Certificat_Efficacite_Echangeur { get; set; }

        RT_Statut_Regulation_Antigel Statut_Regulation_Antigel { get; set; }

        /// <summary>
        /// Epsilon, Efficacite_Echangeur_saisie and Type_eff_echangeur are separate members, and no
        /// relation between them is fixed here.
        /// </summary>
        double Epsilon { get; set; }

        RT_Type_Echangeur_Ventilation Type_Echangeur { get; set; }

        RT_Type_Echangeur_Detaille Type_Echangeur_Detaille { get; set; }

        double UA { get; set; }

        double T_sec_h_rep_LIM { get; set; }

        bool Is_ByPass { get; set; }

        /// <summary>
        /// The bypass thresholds come as ext and int pairs for hiver and ete, each an independent
        /// double.
        /// </summary>
        double T_ext_bp_hiver { get; set; }

        double T_int_bp_hiver { get; set; }

        double T_ext_bp_ete { get; set; }

        double T_int_bp_ete { get; set; }

        E_Type_CTA_DAC Type_CTA_DAC { get; set; }

        E_Type_Regulation Type_Regulation { get; set; }

        E_Type_Humidification Type_Humidification { get; set; }

        E_Type_Humidification_Ete Type_Humidification_Ete { get; set; }

        double T_aux_AN { get; set; }

        double T_ENC { get; set; }

        double T_ENF { get; set; }

        double T_cons_prechaud { get; set; }

        double T_cons_prefroid { get; set; }

        double W_cons { get; set; }

        double Theta_i_base { get; set; }

        double Delta_Theta_i_1 { get; set; }

        double Delta_Theta_i_2 { get; set; }

        double Rendement_Humidificateur_Ete { get; set; }

        double T_ex_prechaud { get; set; }

        double T_ex_prefroid { get; set; }

        double Theta_dim_fr { get; set; }

        double Pvent_souf_ZN_occ { get; set; }
        
        double Pvent_souf_ZN_inocc { get; set; }
        
        double Pvent_souf_CH { get; set; }
        
        double Pvent_rep_ZN_occ { get; set; }
        
        double Pvent_rep_ZN_inocc { get; set; }
        
        double Pvent_rep_CH { get; set; }

        double P_elec_ech { get; set; }

        /// <summary>
        /// Puits links are plain int ids, not object references.
        /// </summary>
        int Id_Puits_Climatique { get; set; }

        int Id_Puits_Hydraulique { get; set; }

        RT_Detail_Echangeur_PH Detail_Echangeur_PH { get; set; }

        double Efficacite_PH { get; set; }

        double UA_echPH { get; set; }

        int Id_Et { get; set; }
    }
}
