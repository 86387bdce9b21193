// Remplacement minimal des énumérations de RE2020.Extensions (bibliothèque du fabricant, non disponible) : seules les valeurs nommées par COMETH.
namespace RE2020.Extensions
{
    // Base et Appoint valent 0 et 1 : indices des ballons d'un assemblage (m_Ballon_Stockage_Collection[(int)ballon] de COMETH_Assemblage_Ballon_Generique) ; EXISTANT, UNIQUE, CC et un (assemblages à un seul ballon) sont le ballon 0, Haut et Bas les ballons de base et d'appoint
    public enum E_Ballon { Base = 0, Appoint = 1, EXISTANT = Base, UNIQUE = Base, CC = Base, un = Base, Haut = Base, Bas = Appoint }
    public enum E_Fonction_Gen_Id_En_Gen { }
    public enum E_Fonction_Prim { Alimentation_Principale, Chauffage, Froid, FROID = Froid }
    public enum E_Fonctionnement_Bruleur { Continu, MarcheArretAuto }
    public enum E_Fonctionnement_Compresseur { Mode_Continu, Mode_Cycle_Marche_Arret }
    public enum E_Fonctionnement_Moteur { Continu, Cycle_Marche_Arret, Marche_arret = Cycle_Marche_Arret }
    public enum E_Fr_Grad_ecl { Fractionne, Grad_sup_ou_egal_10, Non_fractionne }
    public enum E_Generateur { Elec_Reversible_ModeAmbiance, Elec_Reversible_ModeAmbianceDynamique }
    public enum E_Gest_Circ_2nd { }
    public enum E_Id_Fluide { }
    public enum E_Mode_Fonctionnement_Combustion { Aucun, Chauffage, ECS, Marche, Arret = Aucun }
    public enum E_Mode_Fonctionnement_Matrice { Chauffage, ECS, Off, Refroidissement }
    public enum E_PEBN_EnergieCO2 { Electricité, EnR_BiogazCogénéré, Géothermie, PAC, Réseau_EnR_Cogénération_Biomasse, Réseau_EnR_Incinération, Réseau_EnR_MixRenouvelable, Solaire }
    public enum E_Raccord_Gnr { Collecteur_Aller, Raccord_Permanent }
    public enum E_Regul_Batt_Refroidissement { }
    // Hiver, Ete et Intersaison indicent les tableaux par saison ([.., 3]) ; Hivernale, Estivale, Intermediaire et Mixte (saison propre au groupe) et Mi_Saison en sont les synonymes
    public enum E_Saison { Hiver = 0, Ete = 1, Intersaison = 2, Hivernale = Hiver, Estivale = Ete, Intermediaire = Intersaison, Inter_Saison = Intersaison, Intersaison_Chauffage = 3, Mi_Saison = Intersaison, Mi_saison = Intersaison, Mixte = Intersaison }
    public enum E_Type_Appoint { EN_Direct, EN_Relai }
    public enum E_Type_Baie { GV, GVU, VN }
    public enum E_Type_Bouche_Extraction { AutoReglable, Fixe }
    // VOLET_ROULANT (seul type pour lequel COMETH_Groupe bâtit la gestion automatique) et Volet_Roulant (que lisent les gestions automatique et manuelle) sont le même volet roulant
    public enum E_Type_GPM_SE_V { Auto_comp, Auto_simp, Baie_coulissant, Expositon_Coulissant, GPM2, GPM2_Sensible, GPM3, Manu, NON_DEFINI, Ouvrant, VOLET_ROULANT, Volet_Roulant = VOLET_ROULANT }
    public enum E_Type_GPM_SV { Auto, BACKUP, BuildingConfManu, BuildingConfTeleRelevage, GPM1, GPM2, GPM2_Automatique, GPM2_Sensible, Manu, NON_DEFINI }
    public enum E_Type_Gestion_Chaud { Variation_Consigne }
    public enum E_Type_Gestion_Froid { }
    // AUCUNE, Aucun, None et non_utilise (pas de limitation, selon le générateur) sont une même valeur
    public enum E_Type_Lim_T { AUCUNE, Avec_temperature_maximale_d_entree, Bon, DIRECT, Dynamique, Inferieur, Max_And_Min, Max_Or_Min, Moyen, REVERSE, Strict, paire_de_temperature, refroidissement, Aucun = AUCUNE, None = AUCUNE, non_utilise = AUCUNE }
    public enum E_Type_PCAD { Collectif, Individuel }
    public enum E_Type_Parking { COLLECTIF, INDIVIDUEL }
    public enum E_Type_Paroi_Inclk { }
    public enum E_Type_Priorite { Alternee, Cascade, Puissance }
    public enum E_Type_Reseau { }
    public enum E_Type_Ventilation_NatHyb { HYBRIDE, NATURELLE, Hybride = HYBRIDE, Naturelle = NATURELLE }
    // T_LARGE (COMETH_Groupe) et Type_1 (COMETH_Eclairage) sont le même type de volume ; Type_01, que COMETH_Eclairage accepte, est le défaut
    public enum E_Type_volume { Type_01, Type_1, T_LARGE = Type_1 }
    public enum RT_Echangeur { Plaque_Contre_Courant, Plaque_Courants_Paralleles }
    // Base et BallonAppoint valent 0 et 1 : indices du thermostat et du générateur de base et d'appoint d'un ballon dans COMETH_Assemblage_Ballon_Generique ; BallonBase, FONCTION_BASE et FONCTION_APPOINT en sont les synonymes
    public enum RT_Gen_Ballon { Base = 0, BallonAppoint = 1, BallonBase = Base, FONCTION_BASE = Base, FONCTION_APPOINT = BallonAppoint }
    public enum RT_Gestion_Captage { Marche_Continue }
    public enum RT_Gestion_Pompe_Captage { Tout_Ou_Rien }
    public enum RT_Id_Fl_Amont { }
    public enum RT_Mois { }
    public enum RT_Oui_Non { Non, Oui }
    public enum RT_Periode_Journee { JOUR, NUIT, POINTE_MATIN, POINTE_SOIR, RT_Periode_Journee_sans_clim_Pas_de_Modif }
    // la boucle d'eau gérée (COMETH_Gestion_Regulation_Boucle_Eau) prend sa source Boucle_Eau_Avec_Rafraichisseur, que COMETH_Source_Amont calcule en Boucle : une seule valeur
    public enum RT_Source_Amont_Eau { Boucle, Boucle_Eau_Avec_Rafraichisseur = Boucle, Captage, Nappe_Echangeur, Tour_Refroidissement }
    public enum RT_Type_Calcul_Rouv_Manuel { AUTRE, Hotel_Res_Secondaire_FJT_CiteU_EtbSanitaire }
    // fluide d'une source amont : COMETH_Source_Amont compare Id_Fl_Amont à RT_Fluide.Air, Eau et Sol, mêmes noms et mêmes valeurs
    public enum RT_Type_Fluide { Air, Eau, Sol }
    public enum RT_Type_Generateur_Fr { Humide, Raffraichisseur_Adiabatic_PAC_Reversible, Sans_Objet, Seche }
    // Chauffage, Refroidissement et ECS valent 1, 2, 3 : COMETH_Assemblage_Ballon_Generique lit la zone de puisage d'un ballon en z_p[(int)fonction - 1], case 2 pour l'ECS ; les autres noms de ces services et de leurs combinaisons en sont les synonymes, dont ceux que les constructeurs des données donnent aux machines multi-services
    // la génération donne l'ECS seule hors saison de chauffage et de froid (IdEcs_Seul) à un générateur BASE_EN_ECS_APPOINT_EN_CHAUFFAGE et ne range un générateur de chauffage et d'ECS que sous Multi_Chauffage_ECS : c'est le même nom (BASE_ET_APPOINT reste à part)
    // ballon décentralisé d'un PCAD : COMETH_PCAD initialise et fait tourner son chauffage pour Appoint ou Appoint_ECS, COMETH_Ballon_Decentralise_PCAD le crée pour CHAUFFAGE ou MIXTE_CHAUD_FROID : Appoint est CHAUFFAGE, Appoint_ECS est MIXTE_CHAUD_FROID
    public enum RT_Types_Fonctionnements_Generateur { Chauffage = 1, Refroidissement = 2, ECS = 3, CH = Chauffage, CHAUFFAGE = Chauffage, E_CHAUFFAGE = Chauffage, FR = Refroidissement, Froid = Refroidissement, REFROIDISSEMENT = Refroidissement, Ecs = ECS, INST_ECS = ECS, Production_ECS = ECS, Chauffage_ECS = 4, CHAUFFAGE_ECS = Chauffage_ECS, CH_ECS = Chauffage_ECS, ChECS = Chauffage_ECS, Chauffage_Ecs = Chauffage_ECS, Chauffage_et_ECS = Chauffage_ECS, ECS_et_Chauffage = Chauffage_ECS, Multi_Chauffage_ECS = Chauffage_ECS, Chauffage_Refroidissement = 5, Chaud_Froid = Chauffage_Refroidissement, Chauffage_et_Refroidissement = Chauffage_Refroidissement, Multi_Chauffage_Refroidissement = Chauffage_Refroidissement, Chauffage_et_ECS_et_Refroidissement = 6, Multi_service = Chauffage_et_ECS_et_Refroidissement, Refroidissement_ECS = Chauffage_et_ECS_et_Refroidissement, Refroidissement_Ecs = Chauffage_et_ECS_et_Refroidissement, Appoint = Chauffage, Appoint_ECS = 8, MIXTE_CHAUD_FROID = Appoint_ECS, BASE_ET_APPOINT, Chauffage_Combine_ECS_Instantane, Raccordement_Bouclage_MonoPoste, Raccordement_Bouclage_Multi_Poste, Raccordement_MonoPoste, Raccordement_Multi_Poste, T13_STOCKAGE_GEOTHERMIQUE, T4_CHAUDIERE_CORRIGEE, T8_CHAUDIERE_ECS, T9_Installation_Autoconsommation, Generateur_Thermodynamique_Elec_Chauffage_plus_ECS = Multi_Chauffage_ECS, Generateur_Thermodynamique_Elec_Chauffage_plus_ECS_plus_Rafraichissement = Multi_service, Generateur_Thermodynamique_Elec_Chauffage_plus_Rafraichissement = Multi_Chauffage_Refroidissement, Mixte = Multi_Chauffage_Refroidissement, Moteur_Gaz = Multi_Chauffage_Refroidissement, Moteur_Gaz_Avec_ECS = Multi_service, BASE_EN_ECS_APPOINT_EN_CHAUFFAGE = Multi_Chauffage_ECS }
    public enum RT_Types_Source_Amont_Air { Amb_Vnc, Ext, Rep }
    public enum RT_Usage { AUTRES_USAGES, BATIMENT_MIXTE, BUREAU, BUREAUX_ENSEIGNEMENT, CELLULAIRE, CELLULAIRE_CLIMAT_DEUX_ET_TROIS, CELLULE_COMMERCIALE, CENTRE_JEUNE_ENFANT, CINEMA, COMMERCES, CRECHE, EHPAD, ENSEIGNEMENT, ENSEIGNEMENT_MATERNEL, ENSEIGNEMENT_PRIMAIRE_SECONDAIRE, ENSEIGNEMENT_SUPERIEUR, ENTREPOTS, GYMNASE, HOPITAL, HOTEL, MAISON_DE_RETRAITE, MUSEE, PALAIS_DE_CONGRES, PISCINE, RESIDENCE_SERVICE, RESTAURANT, SALLE_DE_CONCERT, SPORT, BUREAUX = BUREAU, Kindergarten = ENSEIGNEMENT_MATERNEL, PrimarySchool = ENSEIGNEMENT_PRIMAIRE_SECONDAIRE, SecondarySchool = ENSEIGNEMENT_PRIMAIRE_SECONDAIRE }
    public enum RT_Jour { DIMANCHE = 1, DIM = DIMANCHE, SAM = 7 }
    public enum E_Mode_Fonctionnement { Inoccupe, Occupe, E_Inoccupe = Inoccupe, E_Occupe = Occupe }
    // Chauffage, ECS, Refroidissement valent 1, 2, 3 : COMETH_Matrice_Consommation les range en lignes ((int)fonction - 1) * 6
    // Chauffage, ECS et Refroidissement sont les lignes 1 à 3 de COMETH_Matrice_Consommation ; les autres noms de ces fonctions en sont les synonymes
    // fou : ligne sous laquelle la boucle solaire range la consommation de sa pompe, celle de son service, l'ECS (COMETH_Matrice_Consommation n'a que les trois services)
    public enum E_Fonction_Generateur { Chauffage = 1, ECS = 2, Refroidissement = 3, CH = Chauffage, CHAUFFAGE = Chauffage, Ch = Chauffage, Chaud = Chauffage, Cef_ECS = ECS, Ecs = ECS, Production_ECS = ECS, FR = Refroidissement, FROID = Refroidissement, Fraicheur = Refroidissement, Froid = Refroidissement, REFROIDISSEMENT = Refroidissement, fou = ECS }
    // les six énergies de COMETH_Matrice_Consommation.Add valent 0 à 5 (colonnes de la matrice)
    // Elec, UrbainPerm, BoisBuche, GazNat, Combustibles et BoisPlaquette sont les colonnes 0 à 5 de COMETH_Matrice_Consommation ; les autres noms de ces énergies en sont les synonymes (Charbon et Fioul : combustibles ; auxiliaires : électricité)
    public enum E_Id_En_Gen { Elec = 0, UrbainPerm = 1, BoisBuche = 2, GazNat = 3, Combustibles = 4, BoisPlaquette = 5, Electricite = Elec, ELECTRICITE = Elec, ELEC = Elec, ELECTRIQUE = Elec, E_ELEC = Elec, Ele = Elec, elec = Elec, s_elec = Elec, ElecAutre = Elec, AUXILIAIRES_GENERALES = Elec, Auxiliaire = Elec, BOIL_IN_AUX = Elec, Cef_ECS_auxiliaire = Elec, E_Auxiliaires_generateur = Elec, Elec_Auxiliaire = Elec, Waux_Pro = Elec, Reseau = UrbainPerm, RESEAU_CHALEUR_OU_GEOTHERMIE_EAU = UrbainPerm, Bois = BoisBuche, BOIS = BoisBuche, Gaz = GazNat, GAZ = GazNat, Gaz_Naturel = GazNat, gaz_naturel = GazNat, Fioul = Combustibles, Charbon = Combustibles, AMONT = 6, ENERGIE_ENV }
}
