// Remplacement minimal de RE2020.Extensions.Enums et des attributs RT_SortieCalendrier / RT_SortieClimat de RE2020.Extensions (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.

namespace RE2020.Extensions.Enums
{
    public enum E_Combustible_Gaz {  }
    public enum E_Direction { Descente, Montée }
    public enum E_Existe_Valeur_Certifiee {  }
    public enum E_Gest_2nd_Ch {  }
    public enum E_Gest_2nd_Fr {  }
    public enum E_Jour_Nuit { JOUR, JOUR_NUIT, NUIT }
    public enum E_Lim_T {  }
    public enum E_Mode_Reg_Debit {  }
    // les modes de calcul sont les sept CALCUL_* (pas par défaut : un mode non donné reste non supporté) ; les noms que lisent les gestions des protections mobiles (RT2012.., reglementaire.., Bat_C..) et le ventilateur local (Mode_1_RE2020..) en sont les synonymes, quatre puis trois dans l'ordre CALCUL_GV, CALCUL_GV_HYD, CALCUL_REGLEMENTAIRE, CALCUL_REGLEMENTAIRE_HYD | CALCUL_EB_ANAH, CALCUL_REGL_VENT, CALCUL_EC_ANAH ; les noms d'été de la saison des groupes (ThBis_P2010, ThE, ThCE_E3C1) sont ces trois modes d'été
    public enum E_Mode_de_calcul { CNTN_2020_Destocke, CNTN_2020_Stocke, CALCUL_EB_ANAH, CALCUL_EC_ANAH, CALCUL_GV, CALCUL_GV_HYD, CALCUL_REGLEMENTAIRE, CALCUL_REGLEMENTAIRE_HYD, CALCUL_REGL_VENT, COMETH_ThB_0, COP23, ConventionnelCHetFR, ConventionnelCHoFR, FREE_METRO_NO_TH_E, FREE_METRO_TH_S, Generateur_eclairage, PCE, PCE_BATIMENT, PCE_NO_WEEKEND, Préparatoire, RE2012oLD, RE2020, RE2020_RT2012SHON, REEL, REEL_BATIMENT, REF_Locale_2020, REF_Nationale_2020, RT2005_Ch, RT2005_Ch_et_Fr, RT2005_ECS, RT2005_Fr, RT2012_Ch, RT2012_Ch_et_Fr, RT2012_Fr, RT2012_Monozone, RT2012_RE2020SHAB, SCE, THBCE, ThC, ThC_P2018, climatise_annuel, climatise_saison_chaude, climatise_saison_froide, non_climatise_annuel, non_climatise_annuel_simplifie, non_climatise_saison_chaude, non_climatise_saison_froide, RT2012 = CALCUL_GV, CE2_1 = CALCUL_GV_HYD, CE2_2 = CALCUL_REGLEMENTAIRE, DIMENSIONNEMENT = CALCUL_REGLEMENTAIRE_HYD, Th_Ete_Pol1 = CALCUL_EB_ANAH, Th_Ete_Pol2 = CALCUL_REGL_VENT, Th_Ete_Pol3 = CALCUL_EC_ANAH, reglementaire = CALCUL_GV, prescriptif = CALCUL_GV_HYD, Bois_Froid_3CL = CALCUL_REGLEMENTAIRE, Simulation = CALCUL_REGLEMENTAIRE_HYD, Effet_joule = CALCUL_EB_ANAH, Passif = CALCUL_REGL_VENT, Confort_Ete = CALCUL_EC_ANAH, Bat_C = CALCUL_GV, Bat_D = CALCUL_GV_HYD, Bat_E = CALCUL_REGLEMENTAIRE, Bat_F = CALCUL_REGLEMENTAIRE_HYD, Res_V2 = CALCUL_EB_ANAH, ThC_RT2012 = CALCUL_REGL_VENT, Res_V3 = CALCUL_EC_ANAH, Mode_1_RE2020 = CALCUL_GV, Mode_2_RE2020 = CALCUL_GV_HYD, Mode_1_RT2012_U = CALCUL_REGLEMENTAIRE, Mode_2_RT2012_U = CALCUL_REGLEMENTAIRE_HYD, Mode_2_RT2012_NP = CALCUL_EB_ANAH, Mode_3_RT2012_NP = CALCUL_REGL_VENT, Mode_3_RT2012_P = CALCUL_EC_ANAH, ThBis_P2010 = CALCUL_EB_ANAH, ThE = CALCUL_REGL_VENT, ThCE_E3C1 = CALCUL_EC_ANAH }
    public enum E_Mode_gestion_brasseur { CLASSIQUE, HORAIRE, OPTI }
    public enum E_Position_Gen {  }
    public enum E_Position_Recuperateur { eRecuperateurAmontMitigeur, eRecuperateurAvalMitigeur, eRecuperateurInstantane }
    public enum E_Statut_Efficacite_Recuperateur { eAttesteOuCertifie_Efficacite_Experimentale, eAttesteOuCertifie_Efficacite_par_defaut, eNon_Ateste_ni_Certifie, eSansCertification_Regle_generale }
    public enum E_Temperatures_Amont_Air_Eau_Ch {  }
    public enum E_Temperatures_Aval_Air_Eau_Ch {  }
    public enum E_Type_Echange_Air { Aeration, Emetteur_Naturel_Emetteur_Mecanique_Exterieur, Neuf, Ouverture_Baies, Transversal_Interne, Ventilation_Specifique }
    public enum E_Type_Etude_Sensibilite {  }
    public enum E_Type_gest_PC { Gestion_temperaturelute10c }
    public enum E_Valeur_Certifie_Justifiee_Defaut {  }
    public enum E_Zone_Ete {  }
    public enum E_activation_PC { Arret_PC, Puits_Active }
    // Indices de COMETH_Rc.Mat_Rc[ligne][colonne] : lignes co/et/ce = calcul sans Psys / Psys convectif / Psys radiatif
    // (lignes 1, 3, 5 de Save_Result_Rc), colonnes tri/trm = température d'air / radiante moyenne (O_Theta_i, O_Theta_rm).
    public enum RT2020_E_INDICE_RC { co = 1, et = 3, ce = 5, tri = 2, trm = 3 }
    // Gestions de la température de départ du secondaire : les graphies des distributions de groupe et des CTA sont une même valeur ;
    // _2_TregCte (température maximale = retour + écart de l'émetteur) est le retour constant, Reglage_Temperature_Unique prend la loi en fonction de la température extérieure
    public enum RT_Gest_2nd_Ch { Modulations_en_fonction_temperature_exterieure, Temperature_Depart_Constante, Temperature_Retour_Constante, Reglage_Temperature_Unique = Modulations_en_fonction_temperature_exterieure, Temperature_depart_constante = Temperature_Depart_Constante, Temperature_retour_constante = Temperature_Retour_Constante, _2_TregCte = Temperature_Retour_Constante }
    public enum RT_Gest_2nd_Fr { Temperature_Depart_Constante, Temperature_Retour_Constante, Temperature_depart_constante = Temperature_Depart_Constante, Temperature_retour_constante = Temperature_Retour_Constante, _2_TregCte = Temperature_Retour_Constante }
    // Gestions des circulateurs : quatre valeurs, chacune sous les trois graphies des distributions de groupe, intergroupe et des CTA ;
    // sans circulateur par défaut (Create_HydrauliqueSansPertes ne la donne pas, et un débit nominal nul rendrait les autres gestions indéfinies)
    public enum RT_Gest_Circ_2nd { Pas_de_circulateurs, Circulateurs_vitesse_constante, Circulateur_vitesse_variable_et_maintien_du_reseau_a_pression_differentielle_constante, Circulateur_vitesse_variable_et_variation_du_pression_differentielle, PASDECIRC_2nd = Pas_de_circulateurs, Pas_De_Circulateurs = Pas_de_circulateurs, RT_CTE_2nd = Circulateurs_vitesse_constante, Vitesse_Constante = Circulateurs_vitesse_constante, RT_MAINTPREPRESDIFF_2nd = Circulateur_vitesse_variable_et_maintien_du_reseau_a_pression_differentielle_constante, Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_Constante = Circulateur_vitesse_variable_et_maintien_du_reseau_a_pression_differentielle_constante, RT_CTEPVARIP_2nd = Circulateur_vitesse_variable_et_variation_du_pression_differentielle, Vitesse_Variable_Et_Variation_Du_Reseau_Pression_Differentielle = Circulateur_vitesse_variable_et_variation_du_pression_differentielle }
    public enum RT_Mode_Reg_Debit { RT_Qv_Const_InterTherm, RT_Qv_Const_ThermStat, RT_Reg_Qv_Var }
    public enum RT_Mode_Reg_Debit_CTA { Regulation_Debit_Constant_Fonctionnement_Continu, Regulation_Debit_Constant_Fonctionnement_Intermittent, Regulation_Debit_Variable }
    public enum RT_Raccordement_Generateur_Ballon { Aval }
    // _0_AucunAucun est le réseau fictif d'une distribution de CTA (COMETH_Distribution_CTA), que la génération donne à la distribution intergroupe qu'elle lui crée : RESEAU_FICTIF pour celle-ci
    public enum RT_Type_2nd { Bouche_Chauffage, CE_Distribut_Principal_Sans_Pertes, Eau, Fonctionnement_mixte, RESEAU_COMPLET, RESEAU_FICTIF, Reseau_Non_Regule, Fictif = RESEAU_FICTIF, _0_AucunAucun = RESEAU_FICTIF }
    // Dual_Flow et Heat_Recovery (CTA) sont la double flux, Simple_Flow_* la simple flux de COMETH_Ventilation_Mecanique_Lorvolia
    public enum RT_Type_Ven_Meca { DAC, Double_flux, Generale, Simple_flux, Dual_Flow = Double_flux, Heat_Recovery = Double_flux, Simple_Flow_Controlled = Simple_flux, Simple_Flow_Uncontrolled = Simple_flux }
    public enum RT_TypesCombustiblesBois {  }
    public enum RT_Types_SortiesCalendrier { HEURE, MOIS }
    public enum RT_Valeur_Declaree_Defaut {  }
}

namespace RE2020.Extensions
{
    /// <summary>Marque une propriété d'extension à alimenter par la sortie du cadenceur nommée (lue par ExtensionsManager).</summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RT_SortieCalendrier : System.Attribute
    {
        public RT_SortieCalendrier(Enums.RT_Types_SortiesCalendrier aSortie)
        {
            Sortie = aSortie;
        }

        public Enums.RT_Types_SortiesCalendrier Sortie { get; }
    }

    /// <summary>Marque une propriété d'extension à alimenter par la propriété nommée du climat (lue par ExtensionsManager).</summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RT_SortieClimat : System.Attribute
    {
        public RT_SortieClimat(string aSortie)
        {
            Sortie = aSortie;
        }

        public string Sortie { get; }
    }
}
