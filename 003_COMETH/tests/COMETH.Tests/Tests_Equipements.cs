/*
 * Runs the small test project through the whole simulation with one piece of equipment added or
 * swapped in per test, then checks where its energy or effect lands in the outputs. Each test
 * builds fresh input from Petit_Projet.Cree, edits it, and passes it to Simule, which runs
 * COMETH_Facade and fails at once if the run did not complete. Helpers reach fixed positions of
 * the output tree (first building, zone and group) or build shared equipment: a combustion
 * generator, heat-pump posts, a solar loop and its tank, and a DAC air-handling unit. Many tests
 * compare two runs and assert a bounded ratio rather than an exact value.
 */
using System.Collections.Generic;
using System.Linq;
using COMETH.Data.Entree.Bat;
using COMETH.Data.Entree.Bat.Data_Baie;
using COMETH.Data.Entree.Bat.Data_Espace_Tampon;
using COMETH.Data.Entree.Dis.Data_Distribution_CTA;
using COMETH.Data.Entree.Ecl.Data_Eclairage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement;
using COMETH.Data.Entree.Gen.Data_Source_Amont;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using Math_GARTARA;
using COMETH.Data.Entree.Bat.Data_Groupe;
using COMETH.Data.Entree.Bat.Data_Protection_Solaire;
using COMETH.Data.Entree.Bat.Data_Zone;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Entree.Dis;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Entree.Eex.Data_Masque;
using COMETH.Data.Entree.Emi.Data_Emetteur_ECS;
using COMETH.Data.Entree.Emi.Data_Emetteur;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using COMETH.Data.Entree.Sto.Data_PCAD;
using COMETH.Data.Entree.Ven.Data_Bouche_Conduit;
using COMETH.Data.Entree.Ven.Data_Puits_Climatique;
using COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique;
using COMETH.Data.Entree.Ven.Data_Ventilation_Naturelle_Hybride;
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Espace_Tampon;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Data.Sortie.Sto.Data_PCAD;
using RE2020.Entree.Ven;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Interfaces_Extension.Enums;
using Xunit;

namespace COMETH.Tests
{
    /// <summary>
    /// Le petit projet avec d'autres équipements : chacun tourne jusqu'au bout de Run() et range sa consommation sous son énergie et son service
    /// </summary>
    public class Tests_Equipements
    {
        /// <summary>
        /// Every test goes through here. The IsCompleted check makes a run that stopped early fail
        /// before any output is read.
        /// </summary>
        static COMETH_Facade Simule(COMETH_Data_Projet aProjet)
        {
            COMETH_Facade lFacade = new COMETH_Facade { Data_Entree_Projet = aProjet };
            lFacade.Run();
            Assert.True(lFacade.IsCompleted);
            return lFacade;
        }

        /// <summary>
        /// Zone 0 of building 0 of the input; the tests edit its first group.
        /// </summary>
        static COMETH_Data_Zone Zone(COMETH_Data_Projet aProjet) => aProjet.Batiment_Collection[0].Zone_Collection[0];

        /// <summary>
        /// Output counterpart of the group edited through Zone: first building, first zone, first
        /// group.
        /// </summary>
        static COMETH_Data_Sortie_Groupe Sortie_Groupe(COMETH_Facade aFacade) => aFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Zone_Collection[0].Data_Sortie_Groupe_Collection[0];

        /// <summary>
        /// Sums, over every hour, the Aux_vent entry of the group's hourly consumption vector.
        /// </summary>
        static double Auxiliaires_Ventilation(COMETH_Data_Sortie_Groupe aGroupe) => aGroupe.O_Welec_Cons.Sum(v => v[RT_TypesPosteConsommation.Aux_vent]);

        [Theory]
        [InlineData("reseau")]
        [InlineData("poele")]
        public void Generateur_De_Chauffage_Range_Sa_Consommation_Sous_Son_Energie(string aGenerateur)
        {
            // Both generators are Index 1 at full sizing (Rdim 1). The network gets a supply
            // temperature and loss fields. The stove gets a seasonal efficiency and a 20 W fan,
            // which is what puts electricity under heating in the stove case only.
            COMETH_Data_Generateur lGenerateur = aGenerateur == "reseau"
                ? new COMETH_Data_Generateur_Reseau_Chaleur { Index = 1, Pn_Gen = 10000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Reseau, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Theta_prs = 90, B_ss = 50, D_ss = 0.5 }
                : new COMETH_Data_Generateur_Poele_Insert { Index = 1, Pn_Gen = 8000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Bois, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Eta_H_sys_N = 75, Pauxvent = 20 };
            COMETH_Data_Sortie_Batiment lBatiment = Simule(Petit_Projet.Cree(false, lGenerateur)).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            COMETH_Data_Sortie_Groupe lGroupe = lBatiment.Data_Sortie_Zone_Collection[0].Data_Sortie_Groupe_Collection[0];

            // Réseau de chaleur : tout sous le réseau ; poêle : le bois, et l'électricité de son ventilateur
            double lBesoin = lGroupe.O_Psys.Sum();
            // The carrier's energy must lie between the group's heating need and twice it, which
            // allows conversion losses but no efficiency above one. Example: a need of 5000 passes
            // with anything from 5000 to 10000.
            double lEnergie = aGenerateur == "reseau" ? lBatiment.O_Cef_ch_reseau.Sum() : lBatiment.O_Cef_ch_bois.Sum();
            Assert.True(lBesoin > 0);
            Assert.InRange(lEnergie, lBesoin, 2 * lBesoin);
            // Compares two booleans: heating electricity is positive exactly in the stove case and
            // absent for the network.
            Assert.Equal(aGenerateur == "poele", lBatiment.O_Cef_ch_electricite.Sum() > 0);
            // Gas plus oil under heating must be zero to six decimal places, whichever generator
            // runs.
            Assert.Equal(0, lBatiment.O_Cef_ch_gaz.Sum() + lBatiment.O_Cef_ch_fioul.Sum(), 6);
        }
    
        [Theory]
        [InlineData("chaudiere")]
        [InlineData("air chaud")]
        [InlineData("chauffe-eau")]
        public void Generateur_A_Combustion_Consomme_L_Electricite_De_Ses_Auxiliaires(string aGenerateur)
        {
            // Chaudière et générateur d'air chaud : le chauffage ; chauffe-eau : l'ECS, dans une génération en cascade, la maison chauffée par effet Joule
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(false, aGenerateur == "chaudiere" ? Combustion(new COMETH_Data_Generateur_ChaudiereGaz(), RT_Types_Fonctionnements_Generateur.Chauffage)
                : aGenerateur == "air chaud" ? Combustion(new COMETH_Data_Generateur_AirChaud(), RT_Types_Fonctionnements_Generateur.Chauffage) : null);
            // For the water heater, Cree receives null as heating generator and keeps its default,
            // while the gas heater enters a cascade ECS generation through Ajoute_ECS with true.
            // The Idpriorite_Ecs set in the initializer survives Combustion, which does not touch
            // that field.
            if (aGenerateur == "chauffe-eau") Petit_Projet.Ajoute_ECS(lProjet, Combustion(new COMETH_Data_Generateur_ChauffeEauGaz { Idpriorite_Ecs = 1 }, RT_Types_Fonctionnements_Generateur.ECS), true);

            COMETH_Data_Sortie_Batiment lBatiment = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            (double lGaz, double lElectricite) = aGenerateur == "chauffe-eau" ? (lBatiment.O_Cef_ecs_gaz.Sum(), lBatiment.O_Cef_ecs_electricite.Sum()) : (lBatiment.O_Cef_ch_gaz.Sum(), lBatiment.O_Cef_ch_electricite.Sum());
            // Auxiliary electricity must be 0.1 % to 5 % of the gas. With 50 W of auxiliaries on a
            // 10 kW burner, full-load running gives about 0.5 % of the output, so both a zero and
            // a runaway value fail.
            Assert.InRange(lElectricite, 0.001 * lGaz, 0.05 * lGaz);
        }

        [Theory]
        [InlineData("chauffe-eau")]
        [InlineData("accumulateur")]
        public void Generateur_ECS_Au_Gaz_Rapporte_Ses_Pertes_A_L_Arret_A_Son_Rendement(string aGenerateur)
        {
            // Aux heures sans besoin d'ECS, le gaz ne couvre que les pertes à l'arrêt : à 90 % de rendement nominal, 100/90 de celles à 100 %
            double Gaz_A_L_Arret(double aRpn)
            {
                // Calling the generic helper with the base type lets one local function build
                // either the instantaneous heater or the storage heater.
                COMETH_Data_Generateur_Combustion lGenerateur = Combustion<COMETH_Data_Generateur_Combustion>(aGenerateur == "chauffe-eau" ? new COMETH_Data_Generateur_ChauffeEauGaz() : new COMETH_Data_Generateur_AccumulateurGaz(), RT_Types_Fonctionnements_Generateur.ECS);
                // R_pn overrides the 90 set by Combustion, and it is the only field that differs
                // between the two runs.
                lGenerateur.R_pn = aRpn; lGenerateur.Idpriorite_Ecs = 1;
                COMETH_Data_Projet lProjet = Petit_Projet.Cree();
                Petit_Projet.Ajoute_ECS(lProjet, lGenerateur, true);
                var lSortie = Simule(lProjet).Data_Sortie_Projet;
                // With true in Ajoute_ECS, the ECS generation is read at position 1; its required
                // ECS energy per hour gives the hours with no need.
                double[] lBesoin = lSortie.Data_Sortie_Generation_Collection[1].Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ecs_Tot_SR;
                // Where with an index passes the hour h, so gas is kept only at hours where the
                // ECS need at that same hour is exactly zero.
                return lSortie.Data_Sortie_Batiment_Collection[0].O_Cef_ecs_gaz.Where((q, h) => lBesoin[h] == 0).Sum();
            }
            double lGaz_100 = Gaz_A_L_Arret(100);
            Assert.True(lGaz_100 > 0);
            // Only R_pn changes between runs, so standing-loss gas at 90 % must be 100/90 =
            // 1.111111 times the gas at 100 %, compared to six decimals.
            Assert.Equal(100 / 90.0, Gaz_A_L_Arret(90) / lGaz_100, 6);
        }

        // Générateur au gaz naturel de 10 kW : rendements de 90 % à pleine charge et de 88 % à 3 kW, 60 W de pertes à l'arrêt, auxiliaires de 50 W (5 W en veille)
        static T Combustion<T>(T aGenerateur, RT_Types_Fonctionnements_Generateur aService) where T : COMETH_Data_Generateur_Combustion
        {
            // Mutates and returns the object passed in, so it can wrap an initializer expression.
            // Index becomes 2 and every listed field is overwritten, while fields not listed here,
            // such as Idpriorite_Ecs or R_pn set before the call, keep the caller's value.
            aGenerateur.Index = 2; aGenerateur.Pn_Gen = 10000; aGenerateur.Rdim = 1; aGenerateur.Id_En_Gen = E_Id_En_Gen.Gaz; aGenerateur.Id_Fou_Gen = aService;
            aGenerateur.PCSI = 1.11; aGenerateur.R_pn = 90; aGenerateur.R_Pint = 88; aGenerateur.Pint = 3000; aGenerateur.Q_po_30 = 60; aGenerateur.W_aux_nom = 50; aGenerateur.W_veille = 5;
            aGenerateur.Theta_Fonc_Min = 20; aGenerateur.Theta_Fonc_Max = 90; aGenerateur.P_Qp_g = 0.48; aGenerateur.P_Qp_g_fonc = 0.48; aGenerateur.Fmaj = 1;
            return aGenerateur;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Generateur_Generique_Matrice_Consomme_L_Energie_De_Sa_Matrice(bool aFroid)
        {
            // Une température amont, deux aval ; colonnes : 2 pleine puissance, 3 arrêt, 4 à 43 charges de 5 % en 5 % de Pn. Puissance absorbée : la puissance fournie / 0,9 au gaz en chauffage (50 W à l'arrêt), / 3 à l'électricité en froid
            const double Pn = 10000;
            double lRendement = aFroid ? 3 : 0.9;
            // Static local function building a 2 x 44 matrix, one row per downstream temperature,
            // through aPuissance applied to delivered power. Columns 0 and 1 stay zero. From
            // column 4, column c holds load min(1, (c - 3) x 0.05) x Pn: c = 4 gives 500 W, c = 13
            // gives 5000 W, and c = 23 reaches 10000 W, where columns 24 to 43 stay.
            static double[,] Lignes(System.Func<double, double> aPuissance, double aArret)
            {
                double[,] lMatrice = new double[2, 44];
                for (int l = 0; l < 2; l++)
                {
                    lMatrice[l, 2] = aPuissance(Pn); lMatrice[l, 3] = aArret;
                    for (int c = 4; c < 44; c++) lMatrice[l, c] = aPuissance(System.Math.Min(1, (c - 3) * 0.05) * Pn);
                }
                return lMatrice;
            }
            COMETH_Data_Generateur_Generique_Matrice lGenerateur = new COMETH_Data_Generateur_Generique_Matrice
            {
                Index = 1, Pn_Gen = Pn, Rdim = 1, Id_En_Gen = aFroid ? E_Id_En_Gen.Elec : E_Id_En_Gen.Gaz, Id_Fou_Gen = aFroid ? RT_Types_Fonctionnements_Generateur.Refroidissement : RT_Types_Fonctionnements_Generateur.Chauffage,
                Id_type = aFroid ? default : (E_Generateur)100,   // types 100 à 499 : combustion
                Nb_Temp_Amont = 0, Val_Temp_Amont = new double[] { 0 }, Nb_Temp_Aval = 2, Val_Temp_Aval = aFroid ? new double[] { 7, 18 } : new double[] { 35, 70 }, Id_com_pertes_caux = 1,
                ValMat_Pfou = Lignes(p => p, 0), ValMat_Pabs = Lignes(p => p / lRendement, aFroid ? 0 : 50), ValMat_Rendement = Lignes(p => lRendement, 0), ValMat_Pthrecamont = Lignes(p => 0, 0),
                ValMat_Pthrecamb = Lignes(p => 0.02 * p, 50), ValMat_Paux = Lignes(p => 5 + 45 * p / Pn, 5), ValMat_Pelecfou = Lignes(p => 0, 0), ValMat_Pthrecmot = Lignes(p => 0, 0),
            };
            // In heating, the matrix generator replaces the project's heating generator through
            // Cree. In cooling, Cree receives null and the generator at position 1 is overwritten
            // on the next line.
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(aFroid, aFroid ? null : lGenerateur);
            if (aFroid) lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Generateur_Collection[1] = lGenerateur;   // à la place du climatiseur
            COMETH_Facade lFacade = Simule(lProjet);
            // The output index follows the input position: 0 for the heating generator, 1 for the
            // replaced cooling unit.
            var lSortie = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection[aFroid ? 1 : 0];
            double lFourni = aFroid ? lSortie.O_Q_fou_Fr.Sum() : lSortie.O_Q_fou_Ch.Sum();
            COMETH_Data_Sortie_Batiment lBatiment = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            // en froid, l'électricité compte aussi les auxiliaires
            double lCef = aFroid ? lBatiment.O_Cef_fr_electricite.Sum() - lSortie.O_Waux_Pro.Sum() : lBatiment.O_Cef_ch_gaz.Sum();
            Assert.True(lFourni > 0);
            // Final energy must equal delivered energy over the efficiency, within 1 %. Example:
            // 9000 delivered in heating needs 10000 to 10100 of gas; in cooling it needs 3000 to
            // 3030 of electricity.
            Assert.InRange(lCef, lFourni / lRendement, 1.01 * lFourni / lRendement);
        }

        [Fact]
        public void Ballon_Electrique_D_Une_Generation_ECS_En_Cascade_Fournit_Le_Besoin()
        {
            COMETH_Facade lFacade = Simule(Projet_Ballon_Electrique());
            var lGeneration = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[1].Data_Sortie_Gestion_Regulation_Generation;
            double lBesoin = lGeneration.O_Q_req_Ecs_Tot_SR.Sum();
            Assert.True(lBesoin > 0);
            // Precision 0 rounds both totals to whole units, so the tank's generator must deliver
            // the whole ECS need of the cascade generation.
            Assert.Equal(lBesoin, lGeneration.Data_Sortie_Assemblage_Ballon_Autre_Collection[0].Data_Sortie_Generateur.O_Q_fou_Ecs.Sum(), 0);
            // Électricité de la résistance : le besoin et les pertes du ballon, sous le service ECS
            Assert.InRange(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ecs_electricite.Sum(), lBesoin, 2 * lBesoin);
        }

        [Fact]
        public void Ballon_Electrique_Dans_Le_Volume_Chauffe_Abaisse_Le_Besoin_De_Chauffage()
        {
            // la génération ECS n'a pas de distribution de chauffage : ses pertes vont au groupe que sert sa distribution ECS
            COMETH_Data_Projet lDans_Le_Volume = Projet_Ballon_Electrique();
            // Pos_Gen = 1 on the ECS generation is the only change; the other run keeps the value
            // that Projet_Ballon_Electrique leaves.
            lDans_Le_Volume.Generation_Collection[1].Gestion_Regulation_Generation.Pos_Gen = 1;
            double lHors_Volume = Sortie_Groupe(Simule(Projet_Ballon_Electrique())).O_Psys.Sum();
            // Tank losses recovered in the heated volume must lower the group's heating need by 2
            // % to 50 %.
            Assert.InRange(Sortie_Groupe(Simule(lDans_Le_Volume)).O_Psys.Sum(), 0.5 * lHors_Volume, 0.98 * lHors_Volume);
        }

        // Petit projet et sa génération ECS en cascade : un ballon électrique
        static COMETH_Data_Projet Projet_Ballon_Electrique()
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            // Ballon de 200 L (4 zones, eau froide en bas, puisage en haut), thermostat à 60 °C, résistance de 2 kW
            double[] lV_z = { 0.05, 0.05, 0.05, 0.05 };
            // Four zones of 0.05 m3 make the 200 L. The same lV_z array goes to the tank and to
            // its thermostat, which both declare n_zone = 4.
            COMETH_Data_Assemblage_Ballon lAssemblage = new COMETH_Data_Assemblage_Ballon { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, nb_assembl = 1, Nb_Source = 1, zp_ecs = 4, zinj_ecs = 1 };
            lAssemblage.Ballon_Stockage_Collection.Add(new COMETH_Data_Ballon_Stockage { Index = 1, n_zone = 4, v_z = lV_z, Theta_initiale_z = new double[] { 60, 60, 60, 60 }, UA_S = 1.5, Theta_Max = 65, hech_base = 0.25 });
            lAssemblage.Gestion_Regulation_Thermostat_Ballon_Collection.Add(new COMETH_Data_Gestion_Regulation_Thermostat_Ballon { Index = 1, theta_c = 60, delta_theta = 5, z = 1, z_reg = 2, v_z = lV_z, n_zone = 4 });
            COMETH_Data_Assemblage_Echangeur_Generateur_Ballon lResistance = new COMETH_Data_Assemblage_Echangeur_Generateur_Ballon { Index = 1,
                Generateur_ECS = new COMETH_Data_Generateur_Electrique { Index = 11, Pn_Gen = 2000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Idpriorite_Ecs = 1 } };
            // UA_hx_Vtot is set after construction on the exchanger object that the assembly
            // already holds.
            lResistance.Echangeur_Ballon.UA_hx_Vtot = 1000;
            lAssemblage.Assemblage_Echangeur_Generateur_Ballon_Collection.Add(lResistance);
            // The BaseSeule wrapper carries index 10 like the inner assembly, 10 is also passed as
            // Ajoute_ECS's last argument, and Pn_Gen 2000 matches the resistance.
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Assemblage_Ballon_BaseSeule { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, Pn_Gen = 2000, Assemblage_Ballon = lAssemblage }, true, 10);
            return lProjet;
        }

        [Fact]
        public void Boucle_Solaire_Abaisse_L_Electricite_ECS_Du_Ballon()
        {
            // Four square metres of collector must cut the tank's electricity to at most 90 % of
            // the no-collector run, while staying above 0.1.
            Assert.InRange(Electricite_ECS_Chauffe_Eau_Solaire(4), 0.1, 0.9 * Electricite_ECS_Chauffe_Eau_Solaire(0));
        }

        [Fact]
        public void Boucle_Solaire_Regulee_Sur_L_Ensoleillement_Ne_Demarre_Pas_Sous_Son_Seuil()
        {
            // With aRegulateur_Temperature false, the loop is regulated on its irradiance
            // threshold; never starting, it must leave the same electricity as the 0 m2 run, to
            // six decimals.
            Assert.Equal(Electricite_ECS_Chauffe_Eau_Solaire(0), Electricite_ECS_Chauffe_Eau_Solaire(4, false), 6);
        }

        // Électricité d'ECS du petit projet dont le ballon, en génération ECS en cascade, a pour base une boucle solaire de aSurface m² et pour appoint une résistance de 2 kW
        static double Electricite_ECS_Chauffe_Eau_Solaire(double aSurface, bool aRegulateur_Temperature = true)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            // The Base_et_Appoint wrapper holds the solar-plus-resistance tank with a 2000 W
            // resistance. Besides the regulation mode, aSurface is the only value that varies
            // between calls.
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Assemblage_Ballon_Base_et_Appoint { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, Pn_Gen = 2000,
                Assemblage_Ballon = Ballon_Solaire(Boucle_Solaire(aSurface, false, aRegulateur_Temperature), 2000) }, true, 10);
            return Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ecs_electricite.Sum();
        }

        [Fact]
        public void Ballon_A_Echangeur_Externe_Et_Appoint_Instantane_Separe_Fournit_L_ECS()
        {
            // Génération ECS en cascade : ballon de 100 L (4 zones) chauffé par une résistance de 300 W régulée à 58 °C, puisé par un échangeur externe de 20 kW
            // (circulateur primaire de 30 W), et, en appoint instantané séparé, un chauffe-eau électrique de 10 kW de priorité 2
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            double[] lV_z = { 0.025, 0.025, 0.025, 0.025 };
            // Four zones of 0.025 m3 make 100 L. The external exchanger sits on the assembly
            // itself, and the thermostat type matches the AS_Instantane wrapper used below.
            COMETH_Data_Assemblage_Ballon lAssemblage = new COMETH_Data_Assemblage_Ballon { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, nb_assembl = 1, Nb_Source = 1, zp_ecs = 4, zinj_ecs = 1,
                Data_Echangeur_Externe_ECS = new COMETH_Data_Echangeur_Externe { Pth_ech = 20, qv_prim_nom = 0.5, qv_prim_min = 0.1, Pw_circ_prim = 30 } };
            lAssemblage.Ballon_Stockage_Collection.Add(new COMETH_Data_Ballon_Stockage { Index = 1, n_zone = 4, v_z = lV_z, Theta_initiale_z = new double[] { 60, 60, 60, 60 }, UA_S = 1.5, Theta_Max = 65, hech_base = 0.25 });
            lAssemblage.Gestion_Regulation_Thermostat_Ballon_Collection.Add(new COMETH_Data_Gestion_Regulation_Thermostat_Ballon_AS_Instantane { Index = 1, theta_c = 58, delta_theta = 5, z = 1, z_reg = 2, v_z = lV_z, n_zone = 4 });
            COMETH_Data_Assemblage_Echangeur_Generateur_Ballon lResistance = new COMETH_Data_Assemblage_Echangeur_Generateur_Ballon { Index = 1,
                Generateur_ECS = new COMETH_Data_Generateur_Electrique { Index = 11, Pn_Gen = 300, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Idpriorite_Ecs = 1 } };
            lResistance.Echangeur_Ballon.UA_hx_Vtot = 1000;
            lAssemblage.Assemblage_Echangeur_Generateur_Ballon_Collection.Add(lResistance);
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Assemblage_Ballon_AS_Instantane { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, Pn_Gen = 2000, Assemblage_Ballon = lAssemblage }, true, 10);
            // Added after Ajoute_ECS, so generation 1 exists by then. Priority 2 places this 10 kW
            // heater behind the tank assembly.
            lProjet.Generation_Collection[1].Gestion_Regulation_Generation.Generateur_Collection.Add(new COMETH_Data_Generateur_Electrique { Index = 30, Pn_Gen = 10000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Idpriorite_Ecs = 2 });

            var lGeneration = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Generation_Collection[1].Data_Sortie_Gestion_Regulation_Generation;
            double lBesoin = lGeneration.O_Q_req_Ecs_Tot_SR.Sum();
            Assert.True(lBesoin > 0);
            // The tank assembly alone must supply 95 % to 101 % of the ECS need, leaving at most 5
            // % to the separate heater.
            Assert.InRange(lGeneration.Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection[0].Data_Sortie_Generateur.O_Q_fou_Ecs.Sum(), 0.95 * lBesoin, 1.01 * lBesoin);
        }

        [Fact]
        public void Systeme_Solaire_Combine_Sert_L_ECS_En_Juillet()
        {
            // Le ballon solaire (8 m², appoint de 3 kW) sert aussi le chauffage par sa boucle, avant l'effet Joule, dans la génération du petit projet
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Gestion_Regulation_Generation lGestion = lProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            // In cascade, moving the Joule heater to priority 2 lets the combined solar tank, at
            // priority 1, serve heating first.
            lGestion.Type_Priorite = E_Type_Priorite.Cascade;
            ((COMETH_Data_Generateur_Electrique)lGestion.Generateur_Collection[0]).Idpriorite_Ch = 2;
            COMETH_Data_Assemblage_Ballon lAssemblage = Ballon_Solaire(Boucle_Solaire(8, false), 3000);
            // Chauffage_ECS on the assembly, plus a heating-loop regulation sharing the tank's
            // zone volumes, make the tank serve heating as well as ECS.
            lAssemblage.Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage_ECS;
            lAssemblage.Gestion_Regulation_Boucle_Chauffage_pour_SSC = new COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC { Index = 1, delta_reg_bcl_ch = 5, z = 2, v_z = lAssemblage.Ballon_Stockage_Collection[0].v_z };
            // false keeps the tank in generation 0, next to the Joule heater, and not in a
            // separate cascade generation.
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage_ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1,
                Idpriorite_Ecs = 1, Idpriorite_Ch = 1, Pn_Gen = 3000, Assemblage_Ballon = lAssemblage }, false, 10);

            var lGeneration = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation;
            // Hours 4344 to 5087: 181 days (January to June of a 365-day year) are skipped, then
            // 31 days are taken.
            IEnumerable<int> lJuillet = Enumerable.Range(181 * 24, 31 * 24);
            double lBesoin = lJuillet.Sum(h => lGeneration.O_Q_req_Ecs_Tot_SR[h]);
            Assert.True(lBesoin > 0);
            // Over those July hours, the tank's delivered ECS must equal the need to whole units.
            Assert.Equal(lBesoin, lJuillet.Sum(h => lGeneration.Data_Sortie_Assemblage_Ballon_Autre_Collection[0].Data_Sortie_Generateur.O_Q_fou_Ecs[h]), 0);
        }

        // Capteur horizontal de aSurface m² (η0 = 0,75, a1 = 3,5 W/m²/K, a2 = 0,015 W/m²/K²), pompe de 40 W, débit calorifique de 70 W/K, arrêt à 80 °C,
        // régulé sur un écart de température de 5 K, ou sur un ensoleillement de 2000 W/m² que la météo n'atteint jamais
        static COMETH_Data_Boucle_Solaire Boucle_Solaire(double aSurface, bool aPCAD, bool aRegulateur_Temperature = true) => new COMETH_Data_Boucle_Solaire
        {
            Index = 12, Id_Fou_Gen = aPCAD ? RT_Types_Fonctionnements_Generateur.Chauffage_ECS : RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Pn_Gen = 3000, Is_PCAD = aPCAD,
            Id_Ori = 4, a = aSurface, Eta = 0.75, a_1 = 3.5, a_2 = 0.015, k_theta = 0.9, p_np = 40, alpha_p = 0.5, mCp = 70, delta_theta_reg = 5, Isr_min = 2000, Is_regulateur_temperature = aRegulateur_Temperature, m_theta_max = 80, Id_Mas = new int[0], COMETH_Masque_Collection = new COMETH_Data_Masque_Collection(),
        };

        // Ballon de 300 L à quatre zones : la boucle solaire chauffe le bas jusqu'à 80 °C, une résistance de aPuissance W la zone 2, régulée en haut à 60 °C
        static COMETH_Data_Assemblage_Ballon Ballon_Solaire(COMETH_Data_Boucle_Solaire aBoucle, double aPuissance)
        {
            // Four zones of 0.075 m3 make 300 L. Thermostat 1, at 80 degrees on zone 0, pairs with
            // exchanger assembly 1 (the loop); thermostat 2, at 60 degrees on zone 2 and read at
            // zone 3, pairs with assembly 2 (the resistance).
            double[] lV_z = { 0.075, 0.075, 0.075, 0.075 };
            // Nb_Source = 2 matches the two exchanger assemblies added below; f_aux = 0.5 appears
            // only in this helper.
            COMETH_Data_Assemblage_Ballon lAssemblage = new COMETH_Data_Assemblage_Ballon { Index = 10, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Id_En_Gen = E_Id_En_Gen.Elec, Rdim = 1, Idpriorite_Ecs = 1, nb_assembl = 1, Nb_Source = 2, f_aux = 0.5, zp_ecs = 4, zinj_ecs = 1 };
            lAssemblage.Ballon_Stockage_Collection.Add(new COMETH_Data_Ballon_Stockage { Index = 1, n_zone = 4, v_z = lV_z, Theta_initiale_z = new double[] { 60, 60, 60, 60 }, UA_S = 1.8, Theta_Max = 85, hech_base = 0.25, hech_appoint = 0.25 });
            lAssemblage.Gestion_Regulation_Thermostat_Ballon_Collection.Add(new COMETH_Data_Gestion_Regulation_Thermostat_Ballon { Index = 1, theta_c = 80, delta_theta = 5, z = 0, z_reg = 0, v_z = lV_z, n_zone = 4 });
            lAssemblage.Gestion_Regulation_Thermostat_Ballon_Collection.Add(new COMETH_Data_Gestion_Regulation_Thermostat_Ballon { Index = 2, theta_c = 60, delta_theta = 5, z = 2, z_reg = 3, v_z = lV_z, n_zone = 4 });
            lAssemblage.Assemblage_Echangeur_Generateur_Ballon_Collection.Add(new COMETH_Data_Assemblage_Echangeur_Generateur_Ballon { Index = 1, Generateur_ECS = aBoucle });
            COMETH_Data_Assemblage_Echangeur_Generateur_Ballon lResistance = new COMETH_Data_Assemblage_Echangeur_Generateur_Ballon { Index = 2,
                Generateur_ECS = new COMETH_Data_Generateur_Electrique { Index = 11, Pn_Gen = aPuissance, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Idpriorite_Ecs = 1 } };
            lResistance.Echangeur_Ballon.UA_hx_Vtot = 1000;
            lAssemblage.Assemblage_Echangeur_Generateur_Ballon_Collection.Add(lResistance);
            return lAssemblage;
        }

        [Fact]
        public void PCAD_Individuel_Sert_L_ECS_Et_Le_Chauffage_Du_Groupe()
        {
            // Appoint seul : une résistance de 10 kW produit l'ECS dans la génération du petit projet, qui chauffe par effet Joule (10 kW)
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            // Baseline run: a plain 10 kW resistance for ECS in generation 0, next to the
            // project's Joule heating.
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Generateur_Electrique { Index = 2, Pn_Gen = 10000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS }, false);
            COMETH_Data_Sortie_Batiment lAppoint_Seul = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];

            // PCAD à la place de la génération : 10 m² de capteurs, ballon à appoint de 10 kW dont les distributions servent les émetteurs ECS et de chauffage du groupe
            lProjet = Petit_Projet.Cree();
            // Ajoute_ECS with null is called before Clear. After Clear no generation remains, so
            // the PCAD built below is the only source of both ECS and heating.
            Petit_Projet.Ajoute_ECS(lProjet, null, false);
            lProjet.Generation_Collection.Clear();
            COMETH_Data_Boucle_Solaire lBoucle = Boucle_Solaire(10, true);
            // Appoint_ECS at 10 kW matches the baseline resistance. Ballon_Solaire receives the
            // same loop object that the PCAD holds as Boucle_solaire.
            COMETH_Data_Assemblage_Ballon_Decentralise_PCAD lBallon = new COMETH_Data_Assemblage_Ballon_Decentralise_PCAD { Index = 20, nb_sto_b = 1, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Appoint_ECS, Id_En_Gen = E_Id_En_Gen.Elec, Pn_Gen = 10000, Rdim = 1, Assemblage_Ballon = Ballon_Solaire(lBoucle, 10000) };
            ((COMETH_Data_Distribution_Intergroupe_ECS)lBallon.Distribution_Intergroupe_ECS).Dist_Second_ECS_Collection.Add(new COMETH_Data_Distribution_Groupe_ECS { Index = 1, Id_Gr = 1, Id_Em = 1, nb_bouc = 1, d_int_2nd_e = 0.012, l_vc_2nd_e = 5, nb_dist_2nd_e = 1, theta_2nd_e = 55 });
            COMETH_Data_Distribution_Intergroupe_Chaud lChauffage = (COMETH_Data_Distribution_Intergroupe_Chaud)lBallon.Distribution_Intergroupe_Chaud;
            // Create_HydrauliqueSansPertes is called on the heating intergroup before a fictitious
            // secondary for group 1 is added under its regulation.
            lChauffage.Create_HydrauliqueSansPertes();
            ((COMETH_Data_Gestion_Regulation_Intergroupe_Chaud)lChauffage.Ges_Reg_Primaire_Chaud).Dist_Second_Chaud_Collection.Add(new COMETH_Data_Distribution_Groupe_Chaud { Index = 1, Id_Gr = 1, Id_Em = 1, Type_2nd = RT_Type_2nd.Fictif, Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud { Type_2nd = RT_Type_2nd.Fictif } });
            COMETH_Data_PCAD lPCAD = new COMETH_Data_PCAD { Index = 1, Type_PCAD = E_Type_PCAD.Individuel, Pos_Gen = 1, Theta_Wm_Ch = 35, Boucle_solaire = lBoucle };
            lPCAD.Assemblage_Ballon_Decentralise_PCAD_Collection.Add(lBallon);
            lProjet.PCAD_Collection.Add(lPCAD);

            COMETH_Facade lFacade = Simule(lProjet);
            // Single throws unless there is exactly one PCAD output.
            COMETH_Data_Sortie_PCAD lSortie = lFacade.Data_Sortie_Projet.Data_Sortie_PCAD_Collection.Single();
            COMETH_Data_Sortie_Batiment lBatiment = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            Assert.True(lSortie.O_P_sol.Sum() > 0);
            Assert.True(lSortie.O_Q_req_Ch_Tot.Sum() > 0);
            // La consommation du PCAD est celle du groupe : son ECS, abaissée par le soleil ; son chauffage, que l'appoint fournit au besoin, abaissé par les pertes du ballon dans le volume chauffé
            Assert.Equal(lSortie.O_Q_Cef.Sum(c => c[E_Fonction_Generateur.ECS, E_Id_En_Gen.Elec]), lBatiment.O_Cef_ecs_electricite.Sum(), 3);
            // The sun must cut ECS electricity to 10 %–90 % of the baseline, and recovered tank
            // losses must cut heating electricity by 1 %–50 %.
            Assert.InRange(lBatiment.O_Cef_ecs_electricite.Sum(), 0.1 * lAppoint_Seul.O_Cef_ecs_electricite.Sum(), 0.9 * lAppoint_Seul.O_Cef_ecs_electricite.Sum());
            Assert.InRange(lBatiment.O_Cef_ch_electricite.Sum(), 0.5 * lAppoint_Seul.O_Cef_ch_electricite.Sum(), 0.99 * lAppoint_Seul.O_Cef_ch_electricite.Sum());
        }

        [Fact]
        public void Pertes_De_La_Distribution_ECS_Dans_Le_Volume_Chauffe_Sont_Recuperees()
        {
            (double lRecuperees, double lBesoin) = Pertes_Recuperees_Et_Besoin(false);
            (double lRecuperees_Hors, double lBesoin_Hors) = Pertes_Recuperees_Et_Besoin(true);
            Assert.True(lRecuperees > 0);
            // With all 5 m outside the heated volume, recovered losses must be zero to six
            // decimals, and the heating need must be higher than with the pipes inside.
            Assert.Equal(0, lRecuperees_Hors, 6);
            Assert.True(lBesoin < lBesoin_Hors);
        }

        // Pertes récupérées et besoin de chauffage du groupe du petit projet, chauffe-eau électrique de 3 kW, les 5 m de tuyauterie ECS dans le volume chauffé ou hors de lui
        static (double, double) Pertes_Recuperees_Et_Besoin(bool aHors_Volume)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Generateur_Electrique { Index = 2, Pn_Gen = 3000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS }, false);
            COMETH_Data_Distribution_Groupe_ECS lDistribution = (COMETH_Data_Distribution_Groupe_ECS)((COMETH_Data_Distribution_Intergroupe_ECS)lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Dist_Primaire_ECS_Collection[0]).Dist_Second_ECS_Collection[0];
            // Outside the volume, the 5 m move from l_vc_2nd_e to l_hvc_2nd_e.
            if (aHors_Volume) { lDistribution.l_vc_2nd_e = 0; lDistribution.l_hvc_2nd_e = 5; }
            COMETH_Data_Sortie_Groupe lGroupe = Sortie_Groupe(Simule(lProjet));
            // Recovered losses are the convective plus the radiative parts; the need is the
            // group's Psys.
            return (lGroupe.O_Pertes_Recup_Conv.Sum() + lGroupe.O_Pertes_Recup_Rad.Sum(), lGroupe.O_Psys.Sum());
        }

        [Fact]
        public void Boucle_Primaire_ECS_Compte_La_Consommation_De_Son_Circulateur()
        {
            // Réseau primaire bouclé de 10 m dans le volume chauffé, circulateur de 50 W en marche permanente
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Generateur_Electrique { Index = 2, Pn_Gen = 3000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS }, false);
            COMETH_Data_Distribution_Intergroupe_ECS lDistribution = (COMETH_Data_Distribution_Intergroupe_ECS)lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Dist_Primaire_ECS_Collection[0];
            lDistribution.type_reseau_primaire_e = 1; lDistribution.type_gest_circ_prim_e = 0; lDistribution.p_circ_prim_e = 50; lDistribution.l_vc_prim_bcl_e = 10; lDistribution.u_prim_e = 0.3;
            var lGeneration = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation;
            // 50 W for every one of 8760 hours gives 438000, compared to whole units.
            Assert.Equal(50 * 8760, lGeneration.Data_Sortie_Distribution_Intergroupe_ECS_Collection[0].O_Waux.Sum(), 0);
        }

        [Theory]
        [InlineData(E_Position_Recuperateur.eRecuperateurAvalMitigeur)]
        [InlineData(E_Position_Recuperateur.eRecuperateurAmontMitigeur)]
        [InlineData(E_Position_Recuperateur.eRecuperateurInstantane)]
        public void Recuperateur_Sur_Eaux_Grises_Abaisse_La_Consommation_ECS(E_Position_Recuperateur aPosition)
        {
            (double lSans, double lPompe_Sans) = Consommation_ECS(null);
            // Évacuation relevée par une pompe de 50 W
            (double lAvec, double lPompe) = Consommation_ECS(new COMETH_Data_Recuperateur_EG
            {
                Index = 1, Position_recuperateur = aPosition, Nb_echangeurs = 1, Nb_douches_bains_relies = 1, L_evac_vc = 3, L_evac = 3, L_aval_vc = 1, P_relevage_nominale = 50,
                Echangeur = new COMETH_Data_Echangeur_EG { Index = 1, Statut_Efficacite_Recuperateur = E_Statut_Efficacite_Recuperateur.eAttesteOuCertifie_Efficacite_Experimentale, Efficacite_Echangeur_fixe = 0.4, Ctrans = 1, Id_Gen = 2 },
            });
            // The recovery unit must cut ECS electricity to 10 %–95 % of the run without it. The
            // relief pump shows under Aux_dist only when the unit is present.
            Assert.InRange(lAvec, 0.1 * lSans, 0.95 * lSans);
            Assert.Equal(0, lPompe_Sans, 6);
            Assert.True(lPompe > 0);
        }

        // Consommations électriques d'ECS et des auxiliaires de distribution du petit projet, chauffe-eau électrique de 3 kW, la douche reliée ou non à un récupérateur
        static (double, double) Consommation_ECS(COMETH_Data_Recuperateur_EG aRecuperateur)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Emetteur_ECS lEmetteur = Petit_Projet.Ajoute_ECS(lProjet, new COMETH_Data_Generateur_Electrique { Index = 2, Pn_Gen = 3000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS }, false);
            if (aRecuperateur != null)
            {
                // The recovery unit hangs on the ECS emitter returned by Ajoute_ECS; one shower
                // counts as linked and none as unlinked.
                lEmetteur.Nb_douches_bains_relies = 1;
                lEmetteur.Nb_douches_bains_non_relies = 0;
                lEmetteur.Evacuation_eg = aRecuperateur;
            }
            COMETH_Facade lFacade = Simule(lProjet);
            // Returns ECS electricity of the building and, for the group, the yearly sum of the
            // Aux_dist post.
            return (lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ecs_electricite.Sum(), Sortie_Groupe(lFacade).O_Welec_Cons.Sum(v => v[RT_TypesPosteConsommation.Aux_dist]));
        }

        [Fact]
        public void Protection_Mobile_A_Gestion_Manuelle_Se_Ferme_En_Mode_Reglementaire()
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Groupe lGroupe = Zone(lProjet).Groupe_Collection[0];
            lGroupe.Pocc = 0.5;
            lGroupe.Pderog = 1;
            lGroupe.Baie_Collection[1].Prot_Ext = true;
            // Matrices from Matrice: 16 x 4 for occupied hours and 8 x 3 for unoccupied hours, all
            // at 0.5.
            lGroupe.Baie_Collection[1].Protection_Mobile_Collection.Add(new COMETH_Data_Protection_Mobile_Autre
            {
                Index = 1, Id_Protection = 1, Type_PM = E_Type_PM.T_PM_INTEGRATED_SHADING_DEVISE, Type_GPM_SE_V = E_Type_GPM_SE_V.Ouvrant, Tli = 0.02, Vvent_Lim_Manu = 100, Temp_Op_Lim_Manu = 24,
                M_Rprot1_Man_Occ = Matrice(16, 4, 0.5), M_Rprot1_Man_Inocc = Matrice(8, 3, 0.5),
            });

            double[] lRprot1 = Sortie_Groupe(Simule(lProjet)).Data_Sortie_Baie_Collection[1].O_Rprot1_b;
            // Max above 0 and Min below 1: the device is closed at some hours, and not fully
            // closed at every hour.
            Assert.True(lRprot1.Max() > 0);
            Assert.True(lRprot1.Min() < 1);
        }

        // Position heure par heure d'une protection extérieure posée sur la seconde baie du petit projet
        static double[] Rprot1_Protection_Exterieure(ICOMETH_Protection_Mobile aProtection)
        {
            // Sets Prot_Ext on the second bay, adds the device, and returns that bay's hourly
            // closure ratio O_Rprot1_b.
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Baie lBaie = Zone(lProjet).Groupe_Collection[0].Baie_Collection[1];
            lBaie.Prot_Ext = true;
            lBaie.Protection_Mobile_Collection.Add(aProtection);
            return Sortie_Groupe(Simule(lProjet)).Data_Sortie_Baie_Collection[1].O_Rprot1_b;
        }

        [Fact]
        public void Volet_Roulant_Exterieur_Automatique_Se_Ferme_Quand_Sa_Matrice_Le_Dit()
        {
            // fermé à la mi-saison (lignes 1 et 4 : occupation, inoccupation ; le groupe, sans froid, y est de juin à septembre), ouvert l'hiver ; vent jamais au-delà de 10 m/s
            double[,] lAuto = Matrice(6, 6, 0);
            // Rows 1 and 4 of the 6 x 6 automatic matrix are set to 1; every other entry stays 0.
            for (int j = 0; j < 6; j++)
                lAuto[1, j] = lAuto[4, j] = 1;
            double[] lRprot1 = Rprot1_Protection_Exterieure(new COMETH_Data_Protection_Mobile_Autre
                { Index = 1, Id_Protection = 1, Type_PM = E_Type_PM.T_PM_UNDEFINED_DEVISE, Type_GPM_SE_V = E_Type_GPM_SE_V.VOLET_ROULANT, Vvent_Lim_Auto = 10, Vvent_Lim_Manu = 10, M_Rprot1_Auto = lAuto });
            // Hours 4344 to 5087 (July) must all be fully closed; hours 0 to 743 (January) fully
            // open.
            Assert.All(lRprot1.Skip(4344).Take(744), r => Assert.Equal(1, r));
            Assert.All(lRprot1.Take(744), r => Assert.Equal(0, r));
        }

        [Fact]
        public void Store_Venitien_A_Gestion_Automatique_Se_Baisse()
        {
            // With a matrix of ones, the slat device must be fully closed at every hour of the
            // year.
            double[] lRprot1 = Rprot1_Protection_Exterieure(new COMETH_Data_Protection_Mobile_Venitien
                { Index = 1, Id_Protection = 1, Type_GPM_SV = E_Type_GPM_SV.Auto, Alpha_sv = 45, Vvent_Lim_Auto = 10, Vvent_Lim_Manu = 10, Eclim_Auto = 10000, M_Rprot1_Auto = Matrice(6, 3, 1) });
            Assert.All(lRprot1, r => Assert.Equal(1, r));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Veranda_Contre_La_Maison_Est_Entre_Dehors_Et_Dedans_Et_Abaisse_Le_Besoin_De_Chauffage(bool aSolarisee)
        {
            // Baseline heating need with the wall facing outdoors, before the veranda is added to
            // a fresh project.
            double lBesoin_Mur_Exterieur = Sortie_Groupe(Simule(Petit_Projet.Cree())).O_Psys.Sum();
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            Petit_Projet.Ajoute_Veranda(lProjet, aSolarisee);
            COMETH_Facade lFacade = Simule(lProjet);
            COMETH_Data_Sortie_Groupe lGroupe = Sortie_Groupe(lFacade);
            COMETH_Data_Sortie_Espace_Tampon lVeranda = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Espace_Tampon_Collection[0];
            // Mean over the first 744 hours, that is, January.
            static double Janvier(double[] aHeures) => aHeures.Take(744).Average();
            // The veranda's January mean temperature must lie between the outdoor mean and the
            // group's indoor mean.
            Assert.InRange(Janvier(lVeranda.O_Theta), Janvier(lGroupe.O_Temp_ext), Janvier(lGroupe.O_Temp_air));
            // Solarised: 10 x 2.8 + 15 x 0.4 = 34; unsolarised: 0, to six decimals.
            Assert.Equal(aSolarisee ? 10 * 2.8 + 15 * 0.4 : 0, lVeranda.O_H_th_ext.Max(), 6);   // vitrages et parois de la véranda vers l'extérieur
            Assert.True(lGroupe.O_Psys.Sum() < lBesoin_Mur_Exterieur);
        }

        [Fact]
        public void Veranda_A_Protection_Solaire_Reste_Ouverte_En_Decembre()
        {
            // Protection de la véranda du petit projet, intérieure, qui ne se ferme qu'au-delà de 28 °C : en décembre, la véranda reçoit autant de soleil que sans protection
            static double Apports_Solaires_De_Decembre(bool aProtegee)
            {
                COMETH_Data_Projet lProjet = Petit_Projet.Cree();
                Petit_Projet.Ajoute_Veranda(lProjet, true);
                var lGestion = ((COMETH_Data_Espace_Tampon_Solarise)lProjet.Batiment_Collection[0].Espace_Tampon_Collection[0]).Ges_Reg_Espace_Tampon_Solarise;
                // The interior protection's upper limit is 28 degrees on all three entries, the
                // lower limit 0.
                lGestion.Is_Protected = aProtegee; lGestion.Protet_ext = false; lGestion.Theta_i_pm_limb = new double[] { 0, 0, 0 }; lGestion.Theta_i_pm_limh = new double[] { 28, 28, 28 };
                // Skip(8016) drops 334 days of 24 hours, so the sum covers December only.
                return Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Espace_Tampon_Collection[0].O_Fs_et.Skip(8016).Sum();
            }
            double lSans_Protection = Apports_Solaires_De_Decembre(false);
            Assert.True(lSans_Protection > 0);
            Assert.Equal(lSans_Protection, Apports_Solaires_De_Decembre(true), 6);
        }

        [Fact]
        public void Groupe_Le_Plus_Chaud_D_Une_Zone_Recoit_L_Air_Du_Hall_Et_N_A_Pas_Plus_Besoin_Que_Seul()
        {
            // Le petit projet chauffé à 21 °C, seul puis dans la zone d'un groupe semblable chauffé à 19 °C, que sert la même distribution
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            // 21 degrees for all 8760 hours, set before the solo run; the same project is then
            // reused with the neighbour added.
            Zone(lProjet).Groupe_Collection[0].Temp_Cons_Ch = Enumerable.Repeat(21.0, 8760).ToArray();
            double lSeul = Sortie_Groupe(Simule(lProjet)).O_Psys.Sum();
            COMETH_Data_Groupe lVoisin = Zone(Petit_Projet.Cree()).Groupe_Collection[0];
            // Index 2 keeps the neighbour distinct from group 1. A second fictitious secondary
            // with Id_Gr = 2, under the same primary regulation, serves it.
            lVoisin.Index = 2;
            Zone(lProjet).Groupe_Collection.Add(lVoisin);
            ((COMETH_Data_Gestion_Regulation_Intergroupe_Chaud)lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection[0].Ges_Reg_Primaire_Chaud).Dist_Second_Chaud_Collection.Add(
                new COMETH_Data_Distribution_Groupe_Chaud { Index = 2, Id_Gr = 2, Id_Em = 1, Type_2nd = RT_Type_2nd.Fictif, Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud { Type_2nd = RT_Type_2nd.Fictif } });

            COMETH_Facade lFacade = Simule(lProjet);
            COMETH_Data_Sortie_Groupe lGroupe = Sortie_Groupe(lFacade);
            double[] lTemp_Voisin = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Zone_Collection[0].Data_Sortie_Groupe_Collection[1].O_Temp_air;
            // L'air que le groupe reçoit du hall est celui que le voisin y pousse, à sa température (les rares heures où le voisin n'y pousse presque rien, le hall garde la sienne)
            var lAir_Du_Hall = Enumerable.Range(0, 8760).SelectMany(h => Enumerable.Range(0, lGroupe.O_Type_aj_Souffe.Length)
                .Where(j => lGroupe.O_Type_aj_Souffe[j][h] == E_Type_Echange_Air.Transversal_Interne.ToString()).Select(j => (lGroupe.O_Taj_Souffle[j][h], lTemp_Voisin[h]))).ToList();
            // Collects, over every hour and every air-exchange column typed Transversal_Interne,
            // the pair (inflow temperature, neighbour air temperature); NotEmpty requires at least
            // one such inflow.
            Assert.NotEmpty(lAir_Du_Hall);
            // Each inflow temperature must be within 1 K of the neighbour's air temperature at the
            // same hour.
            Assert.All(lAir_Du_Hall, t => Assert.InRange(t.Item1, t.Item2 - 1, t.Item2 + 1));
            // Receiving the neighbour's cooler air must not raise the warmer group's yearly need
            // above its solo run.
            Assert.True(lGroupe.O_Psys.Sum() <= lSeul);
        }

        /// <summary>
        /// Fills a rectangular array with one value: Matrice(6, 3, 1) gives 18 ones.
        /// </summary>
        static double[,] Matrice(int aLignes, int aColonnes, double aValeur)
        {
            double[,] lMatrice = new double[aLignes, aColonnes];
            for (int i = 0; i < aLignes; i++)
                for (int j = 0; j < aColonnes; j++)
                    lMatrice[i, j] = aValeur;
            return lMatrice;
        }

        [Fact]
        public void Ventilateur_Local_Consomme_En_Saison_De_Chauffe()
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            Zone(lProjet).Groupe_Collection[0].Ventilateur_Local_Collection.Add(new COMETH_Data_Ventilateur_Local
            {
                Index = 1, Id_Em = 1, Gest_vcv = 2, I_spv = true, P_VCV_gv = 30, P_VCV_mv = 20, P_VCV_pv = 10, P_VCV_spv = 2, Seuil_VCV_pvmv_ch = 20, Seuil_VCV_pvmv_fr = 20,
                Q_v_recirc_GV = 0.1, Q_v_recirc_MV = 0.07, Q_v_recirc_PV = 0.04, Theta_batt_dim = 7, FB_batt = 1,
            });

            COMETH_Data_Sortie_Groupe lGroupe = Sortie_Groupe(Simule(lProjet));
            double[] lVentilateur = lGroupe.Data_Sortie_Ventilateur_Local_Collection[0].O_Phi_Vent_loc;
            // January consumption must be positive, July zero to six decimals, and the fan's
            // yearly total equal to the group's Aux_vent total to three decimals.
            Assert.True(lVentilateur.Take(31 * 24).Sum() > 0);
            Assert.Equal(0, lVentilateur.Skip(181 * 24).Take(31 * 24).Sum(), 6);
            Assert.Equal(lVentilateur.Sum(), Auxiliaires_Ventilation(lGroupe), 3);
        }

        [Fact]
        public void Brasseur_D_Air_De_Jour_Et_De_Nuit_Tourne_Aussi_Le_Jour()
        {
            // Deux brasseurs d'air sur 30 % de la surface du groupe climatisé du petit projet, gestion classique
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(true);
            Zone(lProjet).Groupe_Collection[0].Brasseur_Air_Collection.Add(new COMETH_Data_Brasseur_Air { Index = 1, Nb = 2, Rat_surf = 0.3, Us = E_Jour_Nuit.JOUR_NUIT, Mode_gestion_brasseur = E_Mode_gestion_brasseur.CLASSIQUE,
                DTheta_op1 = 1, DTheta_op2 = 1, DTheta_op3 = -5, Qv_air_int = 3000, Qv_air_max = 6000, P_elec_int = 15, P_elec_max = 30, Is_activable = true });
            double[] lQv_air = Sortie_Groupe(Simule(lProjet)).Data_Sortie_Brasseur_Air_Collection[0].O_Qv_air;
            // At least one hour with h mod 24 from 9 to 17, a daytime hour, must show a positive
            // airflow.
            Assert.Contains(Enumerable.Range(0, 8760), h => h % 24 >= 9 && h % 24 < 18 && lQv_air[h] > 0);
        }

        [Fact]
        public void Centrale_DAC_Avec_Puits_Climatique_Souffle_Et_Consomme()
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Zone lZone = Zone(lProjet);
            // Links the unit to well 1, which is added to the zone next.
            Ajoute_Centrale_DAC(lProjet).Id_Puits_Climatique = 1;
            lZone.Puits_Climatique_Collection.Add(new COMETH_Data_Puits_Climatique { Index = 1, n_d = 1, Z = 1.5, L = 30, d_i = 0.2, e_p = 0.005, Lamda_tube = 0.4, gm = 1, Theta_ext_arret_PC_hiver = 12, Theta_ext_arret_PC_ete = 22 });

            COMETH_Facade lFacade = Simule(lProjet);
            COMETH_Data_Sortie_Groupe lSortie = Sortie_Groupe(lFacade);
            // Finds the air-exchange column whose type at hour 0 is Ventilation_Specifique.
            // IndexOf returns -1 when there is none, and indexing O_Qmaj_Souffle with -1 then
            // throws.
            int j = System.Array.IndexOf(lSortie.O_Type_aj_Souffe.Select(t => t[0]).ToArray(), E_Type_Echange_Air.Ventilation_Specifique.ToString());
            Assert.True(lSortie.O_Qmaj_Souffle[j].Average() > 0);
            Assert.True(Auxiliaires_Ventilation(lSortie) > 0);
            // The ground well must be active at one or more hours of the year.
            Assert.True(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Zone_Collection[0].Data_Puits_Climatique_Sortie_Collection[0].O_Active_Puits.Sum() > 0);
        }

        // Centrale DAC (index 1) raccordée au groupe par une bouche de reprise (1) et une bouche de soufflage (2)
        static COMETH_Data_Centrale_Double_Flux_DAC Ajoute_Centrale_DAC(COMETH_Data_Projet aProjet)
        {
            // Extract flows are negative and supply flows positive: 120 m3/h each, as 120 / 3600
            // m3/s, plus 5 m3/h of leakage. Both vents name system 1, the unit's Index.
            COMETH_Data_Groupe lGroupe = Zone(aProjet).Groupe_Collection[0];
            lGroupe.Bouche_Conduit_Collection.Add(new COMETH_Data_Bouche_Conduit_Repris { Index = 1, Index_Systeme_Mecanique = 1, Is_CTA_Connected = true,
                Qv_rep_ZN_dep_occ = -120.0 / 3600, Qv_rep_ZN_dep_inocc = -120.0 / 3600, Qv_rep_CH_dep = -120.0 / 3600, Qv_rep_fuites = -5.0 / 3600, Ratfuitevc = 1, A_cond_rep = 5, R_rep = 0.5 });
            lGroupe.Bouche_Conduit_Collection.Add(new COMETH_Data_Bouche_Conduit_Soufflage { Index = 2, Index_Systeme_Mecanique = 1, Is_CTA_Connected = true,
                Qv_souf_ZN_dep_occ = 120.0 / 3600, Qv_souf_ZN_dep_inocc = 120.0 / 3600, Qv_souf_CH_dep = 120.0 / 3600, Qv_souf_fuites = 5.0 / 3600, Ratfuitevc = 1, A_cond_souf = 5, R_souf = 0.5, Taux_AN_min_occ = 1, Taux_AN_min_inocc = 1 });
            COMETH_Data_Centrale_Double_Flux_DAC lCentrale = new COMETH_Data_Centrale_Double_Flux_DAC { Index = 1, Type_Ventilation_Mecanique = RT_Type_Ven_Meca.DAC,
                Type_eff_echangeur = RT_Type_Efficacite_Echangeur.Canalisation, Efficacite_Echangeur_saisie = 0.8,
                Pvent_souf_ZN_occ = 20, Pvent_souf_ZN_inocc = 20, Pvent_souf_CH = 20, Pvent_rep_ZN_occ = 20, Pvent_rep_ZN_inocc = 20, Pvent_rep_CH = 20 };
            Zone(aProjet).Ventilation_Mecanique_Collection.Add(lCentrale);
            return lCentrale;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Distribution_CTA_Chaud_Alimente_La_Batterie_De_La_Centrale_DAC(bool aSeule)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Centrale_Double_Flux_DAC lCentrale = Ajoute_Centrale_DAC(lProjet);
            lCentrale.Is_Prechaud = true;
            // La moitié de l'émission du groupe, ou toute (la génération n'a alors que la distribution CTA), passe par la bouche de soufflage : la batterie de la centrale
            COMETH_Data_Groupe lGroupe = Zone(lProjet).Groupe_Collection[0];
            var lGestion = lProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            // When the CTA is alone, the only heating emitter is moved to vent 2 and the primary
            // hot distributions are cleared, so the CTA distribution is the generation's only hot
            // path. Otherwise the emission is split 0.5 / 0.5 with a second emitter on vent 2.
            if (aSeule)
            {
                lGroupe.Emetteur_Chaud_Collection[0].IsConnectedToBoucheConduit = true;
                lGroupe.Emetteur_Chaud_Collection[0].IdBoucheConduit = 2;
                lGestion.Dist_Primaire_Chaud_Collection.Clear();
            }
            else
            {
                ((COMETH_Data_Emetteur_Chaud)lGroupe.Emetteur_Chaud_Collection[0]).Rat_em = 0.5;
                lGroupe.Emetteur_Chaud_Collection.Add(new COMETH_Data_Emetteur_Chaud { Index = 2, Rat_em = 0.5, Pem_conv = 0.5, Psd = 0.5, Cem = 1, IsConnectedToBoucheConduit = true, IdBoucheConduit = 2 });
            }
            // Type_2nd is set on the distribution and on its regulation, and List_Id_Gr_Ven gets
            // the pair (1, 1).
            COMETH_Data_Distribution_CTA_Chaud lDistribution = new COMETH_Data_Distribution_CTA_Chaud { Index = 1, Type_2nd = RT_Type_2nd._0_AucunAucun, IData_Ventilation_Mecanique = lCentrale };
            lDistribution.Gestion_Regulation_CTA_Chaud.Type_2nd = RT_Type_2nd._0_AucunAucun;
            lDistribution.List_Id_Gr_Ven.Add(System.Tuple.Create(1, 1));
            lGestion.Dist_CTA_Chaud_Collection.Add(lDistribution);

            COMETH_Facade lFacade = Simule(lProjet);
            COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia lSortie = Sortie_Centrale(lFacade);
            Assert.True(lSortie.Q_chaud_recalc.Sum() > 0);
            // The coil's recalculated heat must be positive, and the January supply temperature
            // must be above the group's January air temperature.
            Assert.True(lSortie.Theta_souf_bouches.Take(744).Average() > Sortie_Groupe(lFacade).O_Temp_air.Take(744).Average());
            // La génération fournit le besoin du groupe, émetteur et batterie ; seule, l'électricité du chauffage est la chaleur de la batterie
            double lPsys = Sortie_Groupe(lFacade).O_Psys.Sum();
            // The generation's total required heating must be within 1 % of the group's Psys.
            Assert.InRange(lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ch_Tot_SR.Sum(), 0.99 * lPsys, 1.01 * lPsys);
            // Alone, heating electricity must equal the coil's heat to whole units.
            if (aSeule) Assert.Equal(lSortie.Q_chaud_recalc.Sum(), lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ch_electricite.Sum(), 0);
        }

        [Fact]
        public void Distribution_CTA_Froid_Refroidit_Par_La_Batterie_De_La_Centrale_DAC()
        {
            // Le climatiseur du petit projet sert, par une distribution CTA froid, la batterie de prérefroidissement ; l'émetteur froid du groupe est à la bouche de soufflage
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(true);
            COMETH_Data_Centrale_Double_Flux_DAC lCentrale = Ajoute_Centrale_DAC(lProjet);
            lCentrale.Is_Prefroid = true;
            lCentrale.Theta_dim_fr = 7;
            lCentrale.Theta_i_base = 26; lCentrale.Delta_Theta_i_1 = 1; lCentrale.Delta_Theta_i_2 = 1;
            COMETH_Data_Groupe lGroupe = Zone(lProjet).Groupe_Collection[0];
            lGroupe.Emetteur_Froid_Collection[0].IsConnectedToBoucheConduit = true;
            lGroupe.Emetteur_Froid_Collection[0].IdBoucheConduit = 2;
            var lGestion = lProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            // Clearing the cold primaries leaves the CTA cold distribution as the only cold path.
            lGestion.Dist_Primaire_Froid_Collection.Clear();
            COMETH_Data_Distribution_CTA_Froid lDistribution = new COMETH_Data_Distribution_CTA_Froid { Index = 2, Type_2nd = RT_Type_2nd._0_AucunAucun, IData_Ventilation_Mecanique = lCentrale };
            lDistribution.Gestion_Regulation_CTA_Froid.Type_2nd = RT_Type_2nd._0_AucunAucun;
            lDistribution.List_Id_Gr_Ven.Add(System.Tuple.Create(1, 1));
            lGestion.Dist_CTA_Froid_Collection.Add(lDistribution);

            COMETH_Facade lFacade = Simule(lProjet);
            // Sums from day 150 over 110 days (hours 3600 to 6239), where the recalculated cold
            // must be negative.
            Assert.True(Sortie_Centrale(lFacade).Q_froid_recalc.Skip(150 * 24).Take(110 * 24).Sum() < 0);
            double lFroid = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_fr_electricite.Sum();
            // Positive and finite, so a division blow-up in cooling electricity fails.
            Assert.True(lFroid > 0 && !double.IsInfinity(lFroid));
        }

        /// <summary>
        /// OfType picks the DAC output among the zone's ventilation outputs; Single throws unless
        /// exactly one exists.
        /// </summary>
        static COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia Sortie_Centrale(COMETH_Facade aFacade) =>
            aFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].Data_Sortie_Zone_Collection[0].Data_Ventilation_Mecanique_Sortie_Collection.OfType<COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia>().Single();

        [Theory]
        [InlineData(false, E_Type_Lim_T.Aucun)]
        [InlineData(true, E_Type_Lim_T.Aucun)]
        [InlineData(false, E_Type_Lim_T.Moyen)]
        public void Pompe_A_Chaleur_Multiservice_Sert_Ses_Services_Et_Le_Batiment_Somme_Ses_Postes(bool aTriple, E_Type_Lim_T aLimite_Ecs)
        {
            // Postes sur air extérieur (source amont 1) : chauffage, ECS (limité, s'il le dit, sous 10 °C d'air extérieur) et, pour la triple service, refroidissement
            COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage lChauffage = Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage { Theta_Max_Av = 60, Theta_Min_Am = -20 }, 11, new double[] { -10, 15 }, new double[] { 30, 55 });
            COMETH_Data_Generateur_Thermodynamique_Elec_ECS lEcs = Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_ECS { Theta_Max_Av = 70 }, 12, new double[] { -10, 15 }, new double[] { 45, 65 });
            lEcs.Type_Lim_T = aLimite_Ecs;
            // Theta_Min_Am is 10 when limited and -20 otherwise, so a limited ECS post stops below
            // 10 degrees upstream.
            lEcs.Theta_Min_Am = aLimite_Ecs == E_Type_Lim_T.Aucun ? -20 : 10;
            COMETH_Data_Generateur lPac = aTriple
                ? new COMETH_Data_Generateur_Thermodynamique_Elec_TripleService { Generateur_Thermo_Chauffage = lChauffage, Generateur_Thermo_Ecs = lEcs, Id_Source_Amont = 1,
                    Generateur_Thermo_Refroidissement = Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement { Theta_Max_Am = 45, Theta_Min_Av = 5 }, 13, new double[] { 20, 40 }, new double[] { 10, 30 }) }
                : new COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService { Generateur_Thermo_Chauffage = lChauffage, Generateur_Thermo_Ecs = lEcs, Id_Source_Amont = 1 };
            lPac.Index = 1; lPac.Pn_Gen = 8000; lPac.Rdim = 1;
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(aTriple, lPac);
            var lGestion = lProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            // Triple: the cooling unit at position 1 leaves and the heat pump cools. Double:
            // source amont 1, on outdoor air, is added for its posts.
            if (aTriple) lGestion.Generateur_Collection.RemoveAt(1);   // le climatiseur : la pompe à chaleur refroidit
            else lGestion.Source_Amont_Collection.Add(new COMETH_Data_Source_Amont { Index = 1, Source_Amont_Air = RT_Types_Source_Amont_Air.Ext });
            Petit_Projet.Ajoute_ECS(lProjet, lPac, false);
            lGestion.Generateur_Collection.RemoveAt(1);   // la pompe à chaleur n'y est qu'une fois
            // 300 W of other equipment every hour, so the all-uses total includes a non-HVAC post.
            Zone(lProjet).Typologie.Consommation_autres_equipements = Enumerable.Repeat(300.0, 8760).ToArray();

            COMETH_Data_Sortie_Batiment lBatiment = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            Assert.True(lBatiment.O_Cef_ch_electricite.Sum() > 0);
            Assert.True(lBatiment.O_Cef_ecs_electricite.Sum() > 0);
            Assert.Equal(aTriple, lBatiment.O_Cef_fr_electricite.Sum() > 0);
            // The sum of every post at every hour must equal O_Welec_tous_usages to three
            // decimals; v.Taille is the number of posts in each hourly vector.
            Assert.Equal(lBatiment.O_Welec_Cons.Sum(v => Enumerable.Range(0, v.Taille).Sum(i => v[i])), lBatiment.O_Welec_tous_usages.Sum(), 3);
        }

        [Fact]
        public void Pompe_A_Chaleur_Reversible_Sur_La_Boucle_D_Eau_Geree_Chauffe_Son_Groupe()
        {
            // Pompe à chaleur réversible attachée au groupe (Id_Groupe), ses deux postes sur la boucle d'eau à rafraîchisseur (source amont 1) de la génération à gestion de boucle d'eau
            COMETH_Data_Generateur_Thermodynamique_Elec_Reversible lPac = new COMETH_Data_Generateur_Thermodynamique_Elec_Reversible { Index = 1, Pn_Gen = 8000, Rdim = 1, Id_Groupe = 1,
                Generateur_Thermo_Chauffage = Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage { Theta_Max_Av = 60, Theta_Min_Am = -20 }, 11, new double[] { -10, 15 }, new double[] { 30, 55 }),
                Generateur_Thermo_Refroidissement = Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement { Theta_Max_Am = 45, Theta_Min_Av = 5 }, 12, new double[] { 20, 40 }, new double[] { 10, 30 }) };
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(false, lPac);
            // A new water-loop regulation takes over the project's first hot primary distribution,
            // then replaces the project's regulation, so only this one is simulated.
            COMETH_Data_Gestion_Regulation_Boucle_Eau lGestion = new COMETH_Data_Gestion_Regulation_Boucle_Eau { Index = 1, Id_Bat = 1, Type_Priorite = E_Type_Priorite.Puissance, R_eff_trBE = 0.8 };
            lGestion.Generateur_Collection.Add(lPac);
            lGestion.Dist_Primaire_Chaud_Collection.Add(lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection[0]);
            lGestion.Source_Amont_Collection.Add(new COMETH_Data_Source_Amont { Index = 1, Id_Fl_Amont = RT_Type_Fluide.Eau, Idamont_Eau_Type = RT_Source_Amont_Eau.Boucle_Eau_Avec_Rafraichisseur, IdTour_Refroidissement = RT_Type_Generateur_Fr.Humide, Theta_Min_Boucle = 15, Theta_Max_Boucle = 25 });
            lProjet.Generation_Collection[0].Gestion_Regulation_Generation = lGestion;

            COMETH_Facade lFacade = Simule(lProjet);
            double lPsys = Sortie_Groupe(lFacade).O_Psys.Sum();
            Assert.True(lPsys > 0);
            // The heat pump must deliver the group's Psys to whole units. Electricity of 10 %–90 %
            // of Psys means an average efficiency between about 1.1 and 10.
            Assert.Equal(lPsys, lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection[0].O_Q_fou_Ch.Sum(), 0);
            Assert.InRange(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ch_electricite.Sum(), 0.1 * lPsys, 0.9 * lPsys);
            // la boucle reste entre son minimum et son maximum
            Assert.InRange(lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Source_Amont_Collection[0].O_Theta_Amont.Average(), 15, 25);
        }

        [Fact]
        public void Pompe_A_Chaleur_Sur_Sondes_Geothermiques_Compte_La_Pompe_De_Captage_Dans_Son_Chauffage()
        {
            // Sondes de 100 m dont l'eau va de 8 à 14 °C, pompe de captage de 100 W en marche continue
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(false, Poste(new COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage { Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Theta_Max_Av = 60, Theta_Min_Am = -20 }, 1, new double[] { -10, 15 }, new double[] { 30, 55 }));
            lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Source_Amont_Collection.Add(new COMETH_Data_Source_Amont { Index = 1, Id_Fl_Amont = RT_Type_Fluide.Eau,
                Idamont_Eau_Type = RT_Source_Amont_Eau.Captage, Idgestion_Captage = RT_Gestion_Captage.Marche_Continue, Ppompes_Cap = 100, Theta_Min_Source = 8, Theta_Max_Source = 14, Idmois_Mini = 2, Rb = 0.1, L = 100, Delta_Theta_Evap_Ch = 3 });

            COMETH_Facade lFacade = Simule(lProjet);
            var lGeneration = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation;
            double lPompe = lGeneration.Data_Sortie_Source_Amont_Collection[0].O_Waux_Am.Sum();
            // la pompe tourne en saison de chauffe : en janvier, pas en juillet
            Assert.True(lGeneration.Data_Sortie_Source_Amont_Collection[0].O_Waux_Am.Take(31 * 24).Sum() > 0);
            Assert.Equal(0, lGeneration.Data_Sortie_Source_Amont_Collection[0].O_Waux_Am.Skip(181 * 24).Take(31 * 24).Sum(), 6);
            // Heating electricity must equal the generator's consumption plus the pump's, to whole
            // units.
            Assert.Equal(lGeneration.Data_Sortie_Generateur_Collection[0].O_Qcons.Sum() + lPompe, lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0].O_Cef_ch_electricite.Sum(), 0);
        }

        [Theory]
        [InlineData(E_Type_Lim_T.Bon)]
        [InlineData(E_Type_Lim_T.Moyen)]
        public void Pompe_A_Chaleur_A_Absorption_Gaz_Double_Service_Fournit_L_ECS_Demandee(E_Type_Lim_T aLimite_Ecs)
        {
            // Postes au gaz sur air extérieur (source amont 1), auxiliaires de 50 W à pleine charge : chauffage (GUE de 1,4 au point pivot), ECS (1,3 ; limité, s'il le dit, sous 10 °C d'air extérieur)
            static T Poste_Gaz<T>(T aPoste, int aIndex, double aGUE, double[] aAval) where T : COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste
            {
                // Full-load absorbed power at the pivot is 8000 / GUE: about 5714 W for heating at
                // 1.4 and 6154 W for ECS at 1.3. The corner performances scale the GUE by 0.7 and
                // 1.3.
                aPoste.Index = aIndex; aPoste.Pn_Gen = 8000; aPoste.Rdim = 1; aPoste.Id_En_Gen = E_Id_En_Gen.Gaz; aPoste.Id_Source_Amont = 1;
                aPoste.Nb_Temp_Amont = 2; aPoste.Val_Temp_Amont = new double[] { -10, 15 }; aPoste.Nb_Temp_Aval = 2; aPoste.Val_Temp_Aval = aAval;
                aPoste.Matrice_Performances = new double[,] { { aGUE, 0.7 * aGUE }, { 1.3 * aGUE, aGUE } };
                aPoste.Matrice_Puissance_Absorbee_Pleine_Charge = new double[,] { { 8000 / aGUE, 9600 / aGUE }, { 6800 / aGUE, 8000 / aGUE } };
                aPoste.Matrice_Puissance_Auxi_Pleine_Charge = new double[,] { { 50, 50 }, { 50, 50 } }; aPoste.Paux0 = 10;
                aPoste.Fonctionnement_Bruleur = E_Fonctionnement_Bruleur.Continu; aPoste.LRcontmin = 0.3; aPoste.CCP_LRcontmin = 1; aPoste.Dfou0 = 1; aPoste.Pabs_Nom = 8000 / aGUE; aPoste.Rdt_Comp = 0.9; aPoste.Pertes_40deg = 0.01;
                return aPoste;
            }
            COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService lPac = new COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService { Index = 1, Pn_Gen = 8000, Rdim = 1, Id_Source_Amont = 1,
                Generateur_Thermo_Chauffage = Poste_Gaz(new COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage { Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Theta_Max_Av = 60, Theta_Min_Am = -20 }, 11, 1.4, new double[] { 30, 55 }),
                Generateur_Thermo_Ecs = Poste_Gaz(new COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs { Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.ECS, Type_Lim_T = aLimite_Ecs, Theta_Max_Av = 70, Theta_Min_Am = aLimite_Ecs == E_Type_Lim_T.Bon ? -20 : 10 }, 12, 1.3, new double[] { 45, 65 }) };
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(false, lPac);
            var lGestion = lProjet.Generation_Collection[0].Gestion_Regulation_Generation;
            lGestion.Source_Amont_Collection.Add(new COMETH_Data_Source_Amont { Index = 1, Source_Amont_Air = RT_Types_Source_Amont_Air.Ext });
            Petit_Projet.Ajoute_ECS(lProjet, lPac, false);
            lGestion.Generateur_Collection.RemoveAt(1);   // la pompe à chaleur n'y est qu'une fois

            COMETH_Facade lFacade = Simule(lProjet);
            var lGeneration = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation;
            double lBesoin = lGeneration.O_Q_req_Ecs_Tot_SR.Sum();
            COMETH_Data_Sortie_Batiment lBatiment = lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            Assert.True(lBesoin > 0);
            // limité, le poste ECS laisse au plus froid de l'hiver une part du besoin
            Assert.InRange(lGeneration.Data_Sortie_Generateur_Collection[0].O_Q_fou_Ecs.Sum(), (aLimite_Ecs == E_Type_Lim_T.Bon ? 0.99 : 0.8) * lBesoin, 1.01 * lBesoin);
            Assert.True(lBatiment.O_Cef_ecs_gaz.Sum() > 0);
            // Gas and auxiliary electricity must both be positive under ECS.
            Assert.True(lBatiment.O_Cef_ecs_electricite.Sum() > 0);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Pompe_A_Chaleur_A_Moteur_Gaz_Consomme_L_Electricite_De_Ses_Auxiliaires(bool aReversible)
        {
            // Postes au gaz sur air extérieur (source amont 1 du petit projet climatisé), auxiliaires de 50 W à pleine charge : refroidissement, à la place du climatiseur,
            // et, pour la réversible, chauffage à la place de l'effet Joule
            static T Poste_Gaz<T>(T aPoste, int aIndex, double aPn, double aGUE, double[] aAmont, double[] aAval) where T : COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste
            {
                // Pivot absorbed power is aPn / aGUE: 5000 / 1.2, about 4167 W, for cooling; 8000
                // / 1.4, about 5714 W, for heating. Paux_uint is set only in this helper.
                aPoste.Index = aIndex; aPoste.Pn_Gen = aPn; aPoste.Rdim = 1; aPoste.Id_En_Gen = E_Id_En_Gen.Gaz; aPoste.Id_Source_Amont = 1;
                aPoste.Nb_Temp_Amont = 2; aPoste.Val_Temp_Amont = aAmont; aPoste.Nb_Temp_Aval = 2; aPoste.Val_Temp_Aval = aAval;
                aPoste.Matrice_Performances = new double[,] { { aGUE, 0.7 * aGUE }, { 1.3 * aGUE, aGUE } };
                aPoste.Matrice_Puissance_Absorbee_Pleine_Charge = new double[,] { { aPn / aGUE, 1.2 * aPn / aGUE }, { 0.85 * aPn / aGUE, aPn / aGUE } };
                aPoste.Matrice_Puissance_Auxi_Pleine_Charge = new double[,] { { 50, 50 }, { 50, 50 } }; aPoste.Paux0 = 10; aPoste.Paux_uint = 20;
                aPoste.Fonct_Moteur = E_Fonctionnement_Moteur.Continu; aPoste.LRcontmin = 0.3; aPoste.CCP_LRcontmin = 1; aPoste.Dfou0 = 1; aPoste.Pabs_Nom = aPn / aGUE;
                return aPoste;
            }
            COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement lFroid = Poste_Gaz(new COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement { Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Refroidissement, Theta_Max_Am = 45, Theta_Min_Av = 5 },
                aReversible ? 13 : 2, 5000, 1.2, new double[] { 20, 40 }, new double[] { 10, 30 });
            COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible lPac = !aReversible ? null : new COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible { Index = 1, Pn_Gen = 8000, Rdim = 1, Generateur_Thermo_MG_Refroidissement = lFroid,
                Generateur_Thermo_MG_Chauffage = Poste_Gaz(new COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage { Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Theta_Max_Av = 60, Theta_Min_Am = -20 }, 11, 8000, 1.4, new double[] { -10, 15 }, new double[] { 30, 55 }) };
            COMETH_Data_Projet lProjet = Petit_Projet.Cree(true, lPac);
            var lGenerateurs = lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Generateur_Collection;
            if (aReversible) lGenerateurs.RemoveAt(1);   // le climatiseur : la pompe à chaleur refroidit
            else lGenerateurs[1] = lFroid;

            COMETH_Data_Sortie_Batiment lBatiment = Simule(lProjet).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            Assert.True(lBatiment.O_Cef_fr_gaz.Sum() > 0);
            Assert.True(lBatiment.O_Cef_fr_electricite.Sum() > 0);
            // Only the reversible unit also heats: gas and electricity must then both be positive
            // under heating.
            if (aReversible) Assert.True(lBatiment.O_Cef_ch_gaz.Sum() > 0 && lBatiment.O_Cef_ch_electricite.Sum() > 0);
        }

        [Fact]
        public void Reseau_De_Groupe_Regule_Sur_L_Exterieur_Ne_Part_Pas_Sous_Son_Depart_Minimum()
        {
            // Réseaux intergroupe (10 m dans le volume chauffé, 5 m hors volume) et de groupe (20 m) complets, circulateurs à vitesse constante ;
            // départ de 55 °C (retour 45 °C) à la température de base, abaissé avec l'extérieur jusqu'à 30 °C, atteint à 10 °C
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Distribution_Intergroupe_Chaud lDistribution = (COMETH_Data_Distribution_Intergroupe_Chaud)lProjet.Generation_Collection[0].Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection[0];
            // The intergroup is made a complete network, with 10 m inside and 5 m outside the
            // heated volume and a 30 W pump.
            lDistribution.Fonction_Prim = E_Fonction_Prim.Chauffage; lDistribution.Type_Prim = RT_Type_2nd.RESEAU_COMPLET;
            lDistribution.Lvc_Prim = 10; lDistribution.Lhvc_Prim = 5; lDistribution.Umoyen_Vc_Prim = 0.3; lDistribution.Umoyen_Hvc_Prim = 0.3; lDistribution.Pcirc_Prim = 30;
            COMETH_Data_Gestion_Regulation_Intergroupe_Chaud lPrimaire = (COMETH_Data_Gestion_Regulation_Intergroupe_Chaud)lDistribution.Ges_Reg_Primaire_Chaud;
            lPrimaire.Type_Prim = RT_Type_2nd.RESEAU_COMPLET; lPrimaire.Fonction_Prim = E_Fonction_Prim.Chauffage; lPrimaire.Gest_Circ_Prim = RT_Gest_Circ_2nd.Circulateurs_vitesse_constante;
            COMETH_Data_Distribution_Groupe_Chaud lGroupe = (COMETH_Data_Distribution_Groupe_Chaud)lPrimaire.Dist_Second_Chaud_Collection[0];
            lGroupe.Type_2nd = RT_Type_2nd.RESEAU_COMPLET; lGroupe.Lvc = 20; lGroupe.Umoyen_Vc = 0.3; lGroupe.Pcirculateur = 40;
            // Qnom = 5000 / (1160.674 x 10), about 0.4308, where 10 matches Delta_Theta_Em_Dim;
            // Q2nd_Resid is a tenth of it.
            lGroupe.Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud { Type_2nd = RT_Type_2nd.RESEAU_COMPLET, Gest_2nd_Ch = RT_Gest_2nd_Ch.Modulations_en_fonction_temperature_exterieure,
                Mode_Reg_Debit = RT_Mode_Reg_Debit.RT_Reg_Qv_Var, Gest_Circ_2nd = RT_Gest_Circ_2nd.Circulateurs_vitesse_constante, Theta_Dep_Dim = 55, Theta_Ret_Dim = 45, Delta_Theta_Em_Dim = 10,
                Qnom = 5000 / (1160.674 * 10), Q2nd_Resid = 0.1 * 5000 / (1160.674 * 10), Theta_Ext_Reg_Sup = 10, Theta_Dep_2nd_Ch_Min = 30 };

            COMETH_Facade lFacade = Simule(lProjet);
            double[] lPsys = Sortie_Groupe(lFacade).O_Psys;
            double[] lDepart = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Chaud_Collection[0].O_Theta_Depart;
            Assert.True(lPsys.Sum() > 0);
            // Over hours with heating need, the lowest intergroup departure temperature must stay
            // within 30 to 55 degrees, so the 30 degree floor holds.
            Assert.InRange(Enumerable.Range(0, 8760).Where(h => lPsys[h] > 0).Min(h => lDepart[h]), 30, 55);
        }

        // Poste d'une pompe à chaleur électrique (Id_Fou_Gen de son constructeur), COP 3 au point pivot, matrices 2 x 2 de températures amont et aval
        static T Poste<T>(T aPoste, int aIndex, double[] aAmont, double[] aAval) where T : COMETH_Data_Generateur_Thermodynamique_Elec_MonoPoste
        {
            // Efficiency is 3 at the pivot, with corners from 2 to 4. Full-load absorbed power
            // ranges from 2300 W to 3200 W, with 2700 W at the pivot, which is also Pabs_Nom.
            // Every post built here reads source amont 1.
            aPoste.Index = aIndex; aPoste.Pn_Gen = 8000; aPoste.Rdim = 1; aPoste.Id_Source_Amont = 1;
            aPoste.Nb_Temp_Amont = 2; aPoste.Val_Temp_Amont = aAmont; aPoste.Nb_Temp_Aval = 2; aPoste.Val_Temp_Aval = aAval;
            aPoste.Matrice_Performances = new double[,] { { 3, 2 }, { 4, 3 } };
            aPoste.Matrice_Puissance_Absorbee_Pleine_Charge = new double[,] { { 2700, 3200 }, { 2300, 2700 } };
            aPoste.Type_Lim_T = E_Type_Lim_T.Aucun; aPoste.Fonctionnement_Compresseur = E_Fonctionnement_Compresseur.Mode_Continu;
            aPoste.LRcontmin = 0.3; aPoste.CCP_LRcontmin = 1; aPoste.Dfou0 = 1; aPoste.Pabs_Nom = 2700;
            return aPoste;
        }

        [Fact]
        public void Eclairage_Naturel_D_Un_Volume_Type_1_Abaisse_La_Consommation_D_Eclairage()
        {
            // Half the area naturally lit must cut lighting electricity below 95 % of the unlit
            // run, while staying above 1.
            Assert.InRange(Consommation_Eclairage(0.5), 1, 0.95 * Consommation_Eclairage(0));
        }

        // Électricité d'éclairage du petit projet (5 W/m² de 8 h à 18 h, gestion non fractionnée, baies verticales ordinaires), éclairé naturellement sur aRatio de sa surface
        static double Consommation_Eclairage(double aRatio_ecl_nat)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Groupe lGroupe = Zone(lProjet).Groupe_Collection[0];
            // Value 1 from 8 h to 17 h inclusive, 10 hours a day; the same array drives the
            // group's Ind_Ecl and the lighting's Ind_Eclairage.
            double[] lJour = Enumerable.Range(0, 8760).Select(h => h % 24 >= 8 && h % 24 < 18 ? 1.0 : 0.0).ToArray();
            lGroupe.Ind_Ecl = lJour;
            foreach (var lBaie in lGroupe.Baie_Collection) lBaie.Type_Baie = E_Type_Baie.VN;
            // The C2 curve falls from 1 at 0 to 0.5 at 300 and 0.1 at 1000; the point at 1e6 keeps
            // it flat at 0.1 beyond.
            lGroupe.Eclairage_Collection.Add(new COMETH_Data_Eclairage { Index = 1, Pecl_tot = 5, Crec_ecl_conv = 0.5, Crec_ecl_rad = 0.3, Crec_ecl_non_emis = 0.2, C1 = 1,
                Points_Courbe_C2 = new List<COMETH_Point> { new COMETH_Point("a", 0, 1), new COMETH_Point("b", 300, 0.5), new COMETH_Point("c", 1000, 0.1), new COMETH_Point("d", 1e6, 0.1) },
                Ind_Eclairage = lJour, Alocal = 100, Rat_local = 1, Ratio_ecl_nat = aRatio_ecl_nat, Nb_Gest_Ecl = E_Fr_Grad_ecl.Non_fractionne, Type_volume = E_Type_volume.Type_1 });
            return Sortie_Groupe(Simule(lProjet)).O_Welec_Cons.Sum(v => v[RT_TypesPosteConsommation.Eclairage]);
        }

        [Theory]
        [InlineData(E_Type_Ventilation_NatHyb.NATURELLE)]
        [InlineData(E_Type_Ventilation_NatHyb.Hybride)]
        public void Ventilation_Naturelle_Ou_Hybride_Extrait_Et_L_Hybride_Consomme(E_Type_Ventilation_NatHyb aType)
        {
            COMETH_Data_Projet lProjet = Petit_Projet.Cree();
            COMETH_Data_Ventilation_Naturelle_Hybride lVentilation = new COMETH_Data_Ventilation_Naturelle_Hybride { Index = 1, id_type_vent = aType,
                Pvent = new double[,] { { 10, 20 }, { 15, 25 } }, V_vent_reg = new double[] { 0, 3 }, Theta_ext_reg = new double[] { 0, 15 }, Pvent_pointe = 30, Theta_hyb = 12, V_vent_hyb = 2, H_gd = new[] { 7, 9, 18, 20 } };
            // A single duct, extracting from group 1, with a six-point pressure-flow curve for its
            // vent.
            lVentilation.Conduit_Collection.Add(new COMETH_Data_Conduit_Ventilation_Naturelle_Hybride { Groupe_Index = 1, dP_ref = 100, Kres = 0.0001, A_cond = 5, Nid = 1, A_bouche_eq = 0.01, A_section_cond = 0.02,
                Qv_fuites_Pref = 0.001, Qv_bouche_Pref = 0.02, dP_bea = new double[] { 20, 50, 80, 100, 130, 160 }, Qv_bea = new double[] { 0.01, 0.015, 0.02, 0.022, 0.024, 0.025 },
                h_mot = 6, Ratfuite_vc = 1, Crdbnr = 1, Cdep = 1, Qv_rep_dep_ven_hyb = -100.0 / 3600, Qv_rep_fuite_ven_hyb = -5.0 / 3600,
                id_type_bouche = E_Type_Bouche_Extraction.Fixe, Lambda_cond = 0.02, X_coud = 0.5, v_cond = new double[] { 0, 1, 2, 3 }, C_extr = new double[] { -0.3, -0.2, -0.1, 0 }, V_vent_ref = 4, Epsilon_Extr = 1 });
            Zone(lProjet).Ventilation_Naturelle_Hybride_Collection.Add(lVentilation);

            COMETH_Data_Sortie_Groupe lSortie = Sortie_Groupe(Simule(lProjet));
            // The column is found by its hour-0 type, as in the DAC test; a negative mean flow
            // means air is extracted from the group.
            int j = System.Array.IndexOf(lSortie.O_Type_aj_Repris.Select(t => t[0]).ToArray(), E_Type_Echange_Air.Ventilation_Specifique.ToString());
            Assert.True(lSortie.O_Qmaj_Repris[j].Average() < 0);
            Assert.Equal(aType == E_Type_Ventilation_NatHyb.HYBRIDE, Auxiliaires_Ventilation(lSortie) > 0);
        }
    }
}
