// Remplacement minimal de RE2020.Entree.Gen et RE2020.Entree.Ven (bibliothèque du fabricant, non disponible) : seules les valeurs nommées par COMETH.
namespace RE2020.Entree.Gen
{
    public enum E_Statut_Phi_th_stab_30 { }
    public enum E_Statut_Pth_chp_min { }
    public enum E_Statut_Pw_aux_veille { }
    public enum E_Statut_chp100sup0 { }
    public enum E_Statut_chp100sup100 { }
    public enum E_Type_Pile { }
    public enum E_Valeur_Certifie_Justifiee_Declaree { }
}

namespace RE2020.Entree.Ven
{
    public enum E_Type_Humidification { ADIABATIQUE, EAU, Vapeur = EAU }
    public enum E_Type_Ventilateur_DAV { Cas_Aubes_Inclinees_Arriere, Cas_Aubes_Inclinees_Avant, Cas_Variation_Frequence }
    public enum RT_Detail_Echangeur_PH { }
    public enum RT_Type_Echangeur_Detaille { Contre_Courant, Courants_Croises, Courants_Paralleles, Flux_traversant, _Flux_a_contrecourant_parfait_parallele_ASHRAE, Contre_courant = Contre_Courant }
    // Sans échangeur, échangeur d'efficacité donnée, échangeur détaillé : graphies de COMETH_Ventilation_Mecanique_Lorvolia, et celles de COMETH_VMC_Double_Flux en synonymes
    public enum RT_Type_Echangeur_Ventilation { ECHANGEUR_HYGIENIQUE_REFRIGERANT, HYGIENIQUE, PAS_D_ECHANGEUR, Equilibre = PAS_D_ECHANGEUR, Simple = HYGIENIQUE }
    // Efficacité des batteries du puits : 0,65 par défaut, ou déduite des puissances ; les graphies des trois ventilations en sont les synonymes
    public enum RT_Type_Efficacite_Echangeur { Defaut, Reglementaire, Canalisation = Defaut, N_Saisi = Defaut, Forfaitaire = Reglementaire, O_Horaire = Reglementaire }
    // Surventilation synchronisée au puits : activée ou non, sous les graphies des différentes ventilations
    public enum RT_Type_Surventilation_Puits { Desactive, Active, O = Active, Suren = Active, Synchronisée = Active, N = Desactive }
}
