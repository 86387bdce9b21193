using System.Linq;
using COMETH.Data.Entree.Bat.Data_Baie;
using COMETH.Data.Entree.Bat.Data_Batiment;
using COMETH.Data.Entree.Bat.Data_Espace_Tampon;
using COMETH.Data.Entree.Bat.Data_Groupe;
using COMETH.Data.Entree.Bat.Data_Inertie;
using COMETH.Data.Entree.Emi.Data_Emetteur;
using COMETH.Data.Entree.Emi.Data_Emetteur_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement;
using COMETH.Data.Entree.Gen.Data_Source_Amont;
using COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Data.Entree.Ein.Data_Relance;
using COMETH.Data.Entree.Ven.Data_Permeabilite;
using COMETH.Data.Entree.Bat.Data_Paroi_Opaque;
using COMETH.Data.Entree.Bat.Data_Zone;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Entree.Eex.Data_Meteo;
using COMETH.Data.Entree.Ein.Data_Saison;
using COMETH.Typologie;
using RE2020.Extensions.Enums;

namespace COMETH.Tests
{
    /// <summary>
    /// Petit projet construit en code : un bâtiment, une zone, un groupe, quatre murs, une toiture, deux baies, un générateur de chauffage
    /// (et, si demandé, un climatiseur sur air extérieur qui refroidit le groupe l'été)
    /// </summary>
    internal static class Petit_Projet
    {
        /// <summary>
        /// Hours in a 365-day year; every hourly series below has this length.
        /// </summary>
        const int H = 8760;

        /// <summary>
        /// Each call builds a new array, so no two schedules share storage and a test may edit one
        /// without touching another.
        /// </summary>
        static double[] Constante(double aValeur) => Enumerable.Repeat(aValeur, H).ToArray();
        static float[] ConstanteF(float aValeur) => Enumerable.Repeat(aValeur, H).ToArray();

        /// <param name="aGenerateur">Générateur de chauffage à la place de l'effet Joule</param>
        internal static COMETH_Data_Projet Cree(bool aRefroidissement = false, COMETH_Data_Generateur aGenerateur = null)
        {
            COMETH_Data_Projet lProjet = new COMETH_Data_Projet();
            lProjet.Simu = new COMETH_Data_Simu { Mode = E_Mode_de_calcul.CALCUL_REGLEMENTAIRE };
            // Orientations : nord, est, sud, ouest (verticales ; azimut nul au sud, positif vers l'ouest) et horizontale
            lProjet.Ori_Alpha.AddRange(new double[] { 180, 270, 0, 90, 0 });
            // The index in these lists is the Id_Ori value: 0 to 3 are the vertical walls at
            // azimuths 180, 270, 0 and 90, and 4 is the horizontal roof.
            lProjet.Ori_Beta.AddRange(new double[] { 90, 90, 90, 90, 0 });

            COMETH_Data_Batiment lBatiment = new COMETH_Data_Batiment { Index = 1, Name = "Batiment" };
            lProjet.Batiment_Collection.Add(lBatiment);

            // Azone 100 m² times Hauteur_Zone 2.5 m gives the group volume V = 250.
            COMETH_Data_Zone lZone = new COMETH_Data_Zone { Index = 1, Name = "Zone", Azone = 100, Af_zone = 100, At_zone = 100, Hauteur_Zone = 2.5, Usage = RE2020.Extensions.RT_Usage.AUTRES_USAGES };
            lZone.Typologie = Typologie();
            lBatiment.Zone_Collection.Add(lZone);

            COMETH_Data_Groupe lGroupe = new COMETH_Data_Groupe { Index = 1, Name = "Groupe", Agr = 100, At = 100, Af = 100, V = 250, Fsa = 1, RatGr = 1 };
            lGroupe.Temp_Cons_Ch = Constante(19);
            lGroupe.Temp_Cons_Fr = Constante(28);
            lGroupe.Ind_occ = Constante(1);
            lGroupe.Ind_occ_gpm = Constante(1);
            lGroupe.Ind_vac = Constante(0);
            lGroupe.Ind_Ecl = Constante(0);
            lGroupe.IndChaud = ConstanteF(1);
            // With IndFroid at 0 the cooling setpoint of 28 has no use. Ajoute_Refroidissement
            // replaces both series.
            lGroupe.IndFroid = ConstanteF(0);
            lGroupe.TempAirMax = 50;
            lGroupe.TempAirMin = -20;
            // The true heating season runs from day 288 to day 120 and the false one from 150 to
            // 260. The cooling pairs are 366 to 0 and 0 to 366, and Ajoute_Refroidissement
            // rewrites them.
            lGroupe.Saison = new COMETH_Data_Saison_Groupe_Algo2014 { Aut_ch_initiale = 1, Aut_fr_initiale = 0, cat_amb = 2, jour_debut_vrai_ch = 288, jour_fin_vrai_ch = 120, jour_debut_faux_ch = 150, jour_fin_faux_ch = 260, jour_debut_vrai_fr = 366, jour_fin_vrai_fr = 0, jour_debut_faux_fr = 0, jour_fin_faux_fr = 366 };
            lGroupe.Inertie = new COMETH_Data_Inertie { Amq = 250, Ams = 250, Ama = 250, Cmq = 1.1e4, Cms = 1.1e4, Cma = 1.1e4, Nbj_seq = 7 };
            lGroupe.Relance = new COMETH_Data_Relance { Theta_iich = 16, Theta_iifr = 30 };
            lGroupe.Emetteur_Chaud_Collection.Add(new COMETH_Data_Emetteur_Chaud { Index = 1, Rat_em = 1, Pem_conv = 0.5, Psd = 0.5, Cem = 1 });
            lGroupe.Permeabilite_Collection.Add(new COMETH_Data_Permeabilite(0.01, 0.5, 0, 0.67));
            lGroupe.Permeabilite_Collection.Add(new COMETH_Data_Permeabilite(0.01, 2.0, 0, 0.67));
            lZone.Groupe_Collection.Add(lGroupe);

            // Wall i takes orientation i and its azimuth, so the four 25 m² walls face the four
            // directions. The roof uses orientation 4.
            for (int i = 0; i < 4; i++)
                lGroupe.Paroi_Opaque_Collection.Add(new COMETH_Data_Paroi_Opaque { Index = i + 1, Id_Ori = i, Alpha = lProjet.Ori_Alpha[i], Beta = 90, Ak = 25, Uk_Beta = 0.3, Id_Mas = new int[0] });
            lGroupe.Paroi_Opaque_Collection.Add(new COMETH_Data_Paroi_Opaque { Index = 5, Id_Ori = 4, Alpha = 0, Beta = 0, Ak = 100, Uk_Beta = 0.2, Id_Mas = new int[0] });

            // Id_Ori 2*i puts the two 4 m² windows on orientations 0 and 2, azimuths 180 and 0.
            // Cpr holds five zeros for each of the H hours.
            for (int i = 0; i < 2; i++)
                lGroupe.Baie_Collection.Add(new COMETH_Data_Baie { Index = i + 1, Id_Ori = 2 * i, Ab = 4, Uap_Vert = 1.4, Usp_Vert = 1.4, Sw1_sp_annee = 0.4, Flf = 0.7, Tli_sp = 0.6, Id_Mas = new int[0], Cpr = Enumerable.Range(0, H).Select(h => new double[5]).ToArray() });

            // Génération : un générateur électrique à effet Joule, une distribution intergroupe sans pertes vers l'émetteur du groupe
            COMETH_Data_Generation lGeneration = new COMETH_Data_Generation { Index = 1, Name = "Generation" };
            COMETH_Data_Gestion_Regulation_Generation lGestion = lGeneration.Gestion_Regulation_Generation;
            lGestion.Index = 1;
            lGestion.Id_Bat = 1;
            lGestion.Type_Priorite = RE2020.Extensions.E_Type_Priorite.Puissance;
            // The default heater has Index 1, so any other generator in the same
            // Generateur_Collection needs another index, as the air conditioner's 2.
            lGestion.Generateur_Collection.Add(aGenerateur ?? new COMETH_Data_Generateur_Electrique { Index = 1, Name = "Joule", Pn_Gen = 10000, Rdim = 1, Id_En_Gen = RE2020.Extensions.E_Id_En_Gen.Elec, Id_Fou_Gen = RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage });
            COMETH_Data_Distribution_Intergroupe_Chaud lDistribution = new COMETH_Data_Distribution_Intergroupe_Chaud { Index = 1, Name = "Distribution" };
            // Runs before the cast below, which relies on the type Ges_Reg_Primaire_Chaud has at
            // that point. Id_Gr 1 and Id_Em 1 in the secondary distributions point at the group
            // and emitter created with Index 1.
            lDistribution.Create_HydrauliqueSansPertes();
            ((COMETH_Data_Gestion_Regulation_Intergroupe_Chaud)lDistribution.Ges_Reg_Primaire_Chaud).Dist_Second_Chaud_Collection.Add(
                new COMETH_Data_Distribution_Groupe_Chaud { Index = 1, Name = "Distribution groupe", Id_Gr = 1, Id_Em = 1, Type_2nd = RT_Type_2nd.Fictif, Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud { Type_2nd = RT_Type_2nd.Fictif } });
            lGestion.Dist_Primaire_Chaud_Collection.Add(lDistribution);
            lProjet.Generation_Collection.Add(lGeneration);

            // Cooling is added after the heating generator, so the heater stays first in
            // Generateur_Collection.
            if (aRefroidissement) Ajoute_Refroidissement(lGroupe, lGestion);
            return lProjet;
        }

        // Groupe climatisé l'été (jours 150 à 260) à 18 °C : sans apports internes et sous la météo synthétique (juillet : 18,4 °C en moyenne), la maison
        // ne dépasse pas 19,7 °C, une consigne d'été ordinaire (26 °C) ne serait jamais atteinte ; climatiseur électrique sur air extérieur, distribution sans pertes
        static void Ajoute_Refroidissement(COMETH_Data_Groupe aGroupe, COMETH_Data_Gestion_Regulation_Generation aGestion)
        {
            aGroupe.Is_Climatise = true;
            aGroupe.IndFroid = ConstanteF(1);
            // h / 24 is integer division giving the day from 0 to 364. Hour 3600 is day 150 and
            // gets 18 °C, and days from 260 on get 30 °C.
            aGroupe.Temp_Cons_Fr = Enumerable.Range(0, H).Select(h => h / 24 >= 150 && h / 24 < 260 ? 18.0 : 30.0).ToArray();
            COMETH_Data_Saison_Groupe_Algo2014 lSaison = (COMETH_Data_Saison_Groupe_Algo2014)aGroupe.Saison;
            // The cooling pairs take the heating values swapped: true season 150 to 260, false 288
            // to 120.
            lSaison.jour_debut_vrai_fr = 150; lSaison.jour_fin_vrai_fr = 260; lSaison.jour_debut_faux_fr = 288; lSaison.jour_fin_faux_fr = 120;
            aGroupe.Emetteur_Froid_Collection.Add(new COMETH_Data_Emetteur_Froid { Index = 1, Rat_em = 1, Pem_conv = 0.5, Psd = 0.5, Cem = 1 });

            aGestion.Source_Amont_Collection.Add(new COMETH_Data_Source_Amont { Index = 1, Name = "Air exterieur", Source_Amont_Air = RE2020.Extensions.RT_Types_Source_Amont_Air.Ext });
            // Both matrices are 2 by 2 to match Nb_Temp_Amont and Nb_Temp_Aval. Pabs_Nom repeats
            // their first full-load absorbed power, 1500. Id_Source_Amont 1 is the source added
            // just above.
            aGestion.Generateur_Collection.Add(new COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement
            {
                Index = 2, Name = "Climatiseur", Pn_Gen = 5000, Rdim = 1, Id_En_Gen = RE2020.Extensions.E_Id_En_Gen.Elec, Id_Fou_Gen = RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Refroidissement,
                Id_Source_Amont = 1, Nb_Temp_Amont = 2, Val_Temp_Amont = new double[] { 20, 40 }, Nb_Temp_Aval = 2, Val_Temp_Aval = new double[] { 10, 30 },
                Matrice_Performances = new double[,] { { 3, 2 }, { 4, 3 } }, Matrice_Puissance_Absorbee_Pleine_Charge = new double[,] { { 1500, 1800 }, { 1300, 1500 } },
                Type_Lim_T = RE2020.Extensions.E_Type_Lim_T.Aucun, Fonctionnement_Compresseur = RE2020.Extensions.E_Fonctionnement_Compresseur.Mode_Continu, LRcontmin = 0.3, CCP_LRcontmin = 1, Dfou0 = 1, Pabs_Nom = 1500
            });
            COMETH_Data_Distribution_Intergroupe_Froid lDistribution = new COMETH_Data_Distribution_Intergroupe_Froid { Index = 1, Name = "Distribution froid", Type_Prim = RT_Type_2nd.CE_Distribut_Principal_Sans_Pertes };
            // The primary type is set on the distribution and on its regulation, and Fictif on the
            // secondary and its Gestion_Regulation_Froid. The [0] access relies on that entry
            // being the first one added.
            lDistribution.Ges_Reg_Primaire_Froid.Type_Prim = RT_Type_2nd.CE_Distribut_Principal_Sans_Pertes;
            lDistribution.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Add(new COMETH_Data_Distribution_Groupe_Froid { Index = 1, Name = "Distribution groupe froid", Id_Gr = 1, Id_Em = 1, Type_2nd = RT_Type_2nd.Fictif });
            lDistribution.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection[0].Gestion_Regulation_Froid.Type_2nd = RT_Type_2nd.Fictif;
            aGestion.Dist_Primaire_Froid_Collection.Add(lDistribution);
        }

        // Émetteur ECS du groupe (puisages de 7 h à 20 h, 120 L/jour à 40 °C, une douche) et sa distribution, servis par aProduction
        // dans la génération du chauffage, ou dans une seconde génération en cascade
        internal static COMETH_Data_Emetteur_ECS Ajoute_ECS(COMETH_Data_Projet aProjet, COMETH_Data_Generateur aProduction, bool aCascade, int aId_Ballon = 0)
        {
            // The daily draw is 50 + 20 + 10 + 15 + 25 = 120 L at hours 7, 8, 12, 19 and 20.
            // Index_semaine_ecs stays all zeros.
            COMETH_Data_Emetteur_ECS lEmetteur = new COMETH_Data_Emetteur_ECS
            {
                Index = 1, V40_h = Enumerable.Range(0, H).Select(h => (h % 24) switch { 7 => 50.0, 8 => 20.0, 12 => 10.0, 19 => 15.0, 20 => 25.0, _ => 0.0 }).ToArray(),
                Agr_em_e = 100, Corr_em_e = 1, Rat_douches_bains = 0.6, Index_generation_ecs = Constante(1), Nb_total_douches_bains = 1, Nb_douches_bains_non_relies = 1, Index_semaine_ecs = new double[52, 7],
            };
            // Needs a project built by Cree, since the emitter goes to the first group of the
            // first zone of the first building.
            aProjet.Batiment_Collection[0].Zone_Collection[0].Groupe_Collection[0].Emetteur_ECS_Collection.Add(lEmetteur);

            COMETH_Data_Gestion_Regulation_Generation lGestion = aProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            // Cascade adds a second generation, Index 2, with cascade priority. Otherwise the ECS
            // production joins the heating generation.
            if (aCascade)
            {
                COMETH_Data_Generation lGeneration = new COMETH_Data_Generation { Index = 2, Name = "Generation ECS" };
                lGestion = lGeneration.Gestion_Regulation_Generation;
                lGestion.Index = 2;
                lGestion.Id_Bat = 1;
                lGestion.Type_Priorite = RE2020.Extensions.E_Type_Priorite.Cascade;
                aProjet.Generation_Collection.Add(lGeneration);
            }
            lGestion.Theta_Wm_Ecs = 55;
            lGestion.Generateur_Collection.Add(aProduction);
            COMETH_Data_Distribution_Intergroupe_ECS lDistribution = new COMETH_Data_Distribution_Intergroupe_ECS { Index = 1, Name = "Distribution ECS" };
            // theta_2nd_e matches Theta_Wm_Ecs at 55 °C. Id_Gr 1 and Id_Em 1 point at the group
            // and at this emitter.
            lDistribution.Dist_Second_ECS_Collection.Add(new COMETH_Data_Distribution_Groupe_ECS { Index = 1, Id_Gr = 1, Id_Em = 1, Id_Ballon = aId_Ballon, nb_bouc = 1, d_int_2nd_e = 0.012, l_vc_2nd_e = 5, nb_dist_2nd_e = 1, theta_2nd_e = 55 });
            lGestion.Dist_Primaire_ECS_Collection.Add(lDistribution);
            return lEmetteur;
        }

        // Véranda contre le mur d'azimut 180° (paroi 1, au nord pour la météo dont l'azimut du soleil est nul au sud) : non solarisée (b = 0,6),
        // ou solarisée de 15 m² au sol vitrée de 10 m² sur la même orientation, sans protection ni surventilation
        internal static void Ajoute_Veranda(COMETH_Data_Projet aProjet, bool aSolarisee)
        {
            ((COMETH_Data_Paroi_Opaque)aProjet.Batiment_Collection[0].Zone_Collection[0].Groupe_Collection[0].Paroi_Opaque_Collection[0]).Id_Et = 1;
            // Wall 1 gets Id_Et = 1, the Index of this buffer space. Volet 37.5 is A_et 15 m²
            // times Httfet 2.5 m, and the glazed wall uses Id_Ori 0, the orientation of wall 1.
            aProjet.Batiment_Collection[0].Espace_Tampon_Collection.Add(!aSolarisee ? new COMETH_Data_Espace_Tampon_Non_Solarise { Index = 1, b_et_ns = 0.6 } :
                new COMETH_Data_Espace_Tampon_Solarise { Index = 1, A_et = 15, Cm_et_surf = 100, Httfet = 2.5, Uet_pb = 0.4, Volet = 37.5, Qv_et_base = 15,
                    Paroi_Ext_Espace_Tampon_Collection = { new COMETH_Data_Paroi_Ext_Espace_Tampon { Index = 1, Id_Ori = 0, Beta = 90, Id_Mas = new int[0], Aue = 10, Uue = 2.8, Swe_sp = 0.6, Tle_sp = 0.7 } } });
        }

        static Typologie_Base Typologie()
        {
            Typologie_Base lTypologie = new Typologie_Base();
            // IndVentZone is an int series, hence Repeat of 1 rather than Constante.
            lTypologie.IndVentZone = Enumerable.Repeat(1, H).ToArray();
            lTypologie.Consommation_autres_equipements = Constante(0);
            lTypologie.IndOccZone = ConstanteF(1);
            return lTypologie;
        }
    }
}
