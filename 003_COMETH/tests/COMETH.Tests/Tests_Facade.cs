/*
 * Runs COMETH_Facade end to end on the small project built by Petit_Projet.Cree, which can add a
 * cooling unit. Each simulation test sets Data_Entree_Projet, calls Run, then reads
 * Data_Sortie_Projet through its single building, zone and group. The hourly output arrays hold
 * 8760 values. January is the first 31 × 24 = 744 hours, and July starts after 181 × 24 = 4344
 * hours, since 31+28+31+30+31+30 = 181. The last two tests show that Run needs input first and
 * that Clear drops both the input and the output.
 */
using System.Linq;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using Xunit;

namespace COMETH.Tests
{
    public class Tests_Facade
    {
        [Fact]
        public void Simulation_Petit_Projet_Chauffage_Et_Agregats_Du_Batiment()
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree();
            // Run is synchronous here: IsCompleted and all outputs are read right after it
            // returns.
            lFacade.Run();

            Assert.True(lFacade.IsCompleted);
            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            // The later month slices and the hour-by-hour loop both rely on this 8760-hour length.
            Assert.Equal(8760, lBatiment.O_Cef_ch_electricite.Length);

            // Chauffage électrique (effet Joule) : consommation en janvier, aucune en juillet
            Assert.True(lBatiment.O_Cef_ch_electricite.Take(31 * 24).Sum() > 0);
            // The third argument of Assert.Equal rounds both values to 6 decimal places before
            // comparing. Skip(4344).Take(744) covers July 1 to July 31.
            Assert.Equal(0, lBatiment.O_Cef_ch_electricite.Skip(181 * 24).Take(31 * 24).Sum(), 6);

            // Le bâtiment porte la somme horaire des consommations de chauffage de ses groupes
            for (int h = 0; h < 8760; h++)
                Assert.Equal(lGroupe.O_Q_Cef[h][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Electricite], lBatiment.O_Cef_ch_electricite[h], 6);
            // The small project heats by the Joule effect only, so the gas series must sum to
            // zero.
            Assert.Equal(0, lBatiment.O_Cef_ch_gaz.Sum(), 6);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void Simulation_Petit_Projet_Climatise_Refroidissement_En_Ete(int aRdim)
        {
            // Un climatiseur, ou deux identiques (Rdim = 2)
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree(true);
            ((COMETH_Data_Generateur)lFacade.Data_Entree_Projet.Generation_Collection[0].Gestion_Regulation_Generation.Generateur_Collection[1]).Rdim = aRdim;
            lFacade.Run();

            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);

            // Climatiseur électrique : consommation en juillet, aucune en janvier
            Assert.True(lBatiment.O_Cef_fr_electricite.Skip(181 * 24).Take(31 * 24).Sum() > 0);
            Assert.Equal(0, lBatiment.O_Cef_fr_electricite.Take(31 * 24).Sum(), 6);
            for (int h = 0; h < 8760; h++)
                Assert.Equal(lGroupe.O_Q_Cef[h][E_Fonction_Generateur.Froid, E_Id_En_Gen.Electricite], lBatiment.O_Cef_fr_electricite[h], 6);

            // Le climatiseur fournit le froid que demande la génération
            var lGeneration = lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection[0].Data_Sortie_Gestion_Regulation_Generation;
            // O_Q_req_Fr_Tot_SR is the generation's hourly cooling demand, summed over the year.
            double lBesoin = lGeneration.O_Q_req_Fr_Tot_SR.Sum();
            Assert.True(lBesoin > 0);
            // A 1 % tolerance on either side: a demand of 1000 accepts a supply from 990 to 1010.
            // This must hold both with one unit and with two identical units.
            Assert.InRange(lGeneration.Data_Sortie_Generateur_Collection[1].O_Q_fou_Fr.Sum(), 0.99 * lBesoin, 1.01 * lBesoin);
        }

        [Theory]
        [InlineData(E_Mode_de_calcul.CALCUL_EB_ANAH)]
        [InlineData(E_Mode_de_calcul.CALCUL_EC_ANAH)]
        public void Mode_D_Ete_Laisse_La_Maison_En_Evolution_Libre(E_Mode_de_calcul aMode)
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree();
            // Only the calculation mode changes. Both InlineData modes must leave heating off,
            // which the zero electric heating total below confirms.
            lFacade.Data_Entree_Projet.Simu.Mode = aMode;
            lFacade.Run();

            // Aucun chauffage : en janvier la maison reste loin de sa consigne de 19 °C ; la température opérative moyenne du confort d'été est calculée
            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            Assert.Equal(0, lBatiment.O_Cef_ch_electricite.Sum(), 6);
            Assert.True(lGroupe.O_Temp_air.Take(31 * 24).Average() < 15);
            // The minimum operative temperature over July's 744 hours must stay above 15 °C,
            // whereas January's mean air temperature must stay below it.
            Assert.True(lGroupe.O_Temp_op_moy.Skip(181 * 24).Take(31 * 24).Min() > 15);
        }

        [Fact]
        public void Sorties_Du_Batiment_Du_Groupe_De_La_Generation_Du_Parking_Et_De_L_Onduleur_Portent_L_Index_Et_Le_Nom_De_Leur_Entree()
        {
            COMETH_Facade lFacade = new COMETH_Facade { Data_Entree_Projet = Petit_Projet.Cree() };
            // Index 7 and the name are read back from the parking output, so they must pass
            // through the engine unchanged.
            lFacade.Data_Entree_Projet.Parking_Collection.Add(new COMETH.Data.Entree.Data_Parking.COMETH_Data_Parking
            {
                Index = 7, Name = "Parking", Type_Parking = E_Type_Parking.INDIVIDUEL, Type_Usage = COMETH.Moteur.Gen.Parking.E_Typologie_Parking.HABITAT, Net = 1, Npl = 20, Reg = 1,
                IsParamEclJoDefaut = true, IsParamEclHoDefaut = true, IsParamEclHdDefaut = true, IsParamEclPuisDefaut = true,
            });
            COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_Onduleur_PV lOnduleur = new COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_Onduleur_PV { Index = 5, Name = "Onduleur", Pac_Onduleur = 3000, Fm = 1, Rend_Onduleur = new double[,] { { 0, 0 }, { 1, 0.96 } } };
            // The sensor gets an empty mask array, so no masks apply to it.
            lOnduleur.DataCapteursPV.Add(new COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_Capteur_PV { Index = 1, Id_Ori = 4, Id_Mas = new int[0], Nb_capteurs_PV = 10, Pc = 300, RendStc = 0.2, CoefReducSolaire = 0.9, NOCT = 45, U1 = 25, U2 = 6.84, F = 1, Fr = 1, Fm = 1 });
            COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_PV_install lPV = new COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_PV_install { Index = 3 };
            lPV.DataOnduleurPV.Add(lOnduleur);
            // The PV installation (Index 3) holds one inverter (Index 5), and only the inverter's
            // identity is checked in the output.
            lFacade.Data_Entree_Projet.PV_install_Collection.Add(lPV);
            lFacade.Run();

            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            // Index 1 and these names come from Petit_Projet.Cree. The tuples compare index and
            // name in a single assertion.
            Assert.Equal((1, "Batiment"), (lBatiment.Index, lBatiment.Name));
            Assert.Equal((1, "Groupe"), (lGroupe.Index, lGroupe.Name));
            COMETH.Data.Sortie.Gen.Data_Generation.COMETH_Data_Sortie_Generation lGeneration = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection);
            Assert.Equal((1, "Generation"), (lGeneration.Index, lGeneration.Name));
            Assert.Equal((7, "Parking"), (lFacade.Data_Sortie_Projet.Data_Sortie_Parking_Collection[0].Index, lFacade.Data_Sortie_Projet.Data_Sortie_Parking_Collection[0].Name));
            Assert.Equal((5, "Onduleur"), (lFacade.Data_Sortie_Projet.Data_Sortie_Onduleur_Collection[0].Index, lFacade.Data_Sortie_Projet.Data_Sortie_Onduleur_Collection[0].Name));
        }

        [Fact]
        public void Run_Sans_Entree_Leve_SimulationException()
        {
            // A fresh facade has no input project, so Run must throw before simulating. The check
            // uses Contains, so the exception message may carry more text.
            SimulationException lException = Assert.Throws<SimulationException>(() => new COMETH_Facade().Run());
            Assert.Contains("Le jeu de données d'entrée du moteur ne peut pas être vide", lException.Message);
        }

        [Fact]
        public void Clear_Vide_Entree_Et_Sortie()
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree();
            lFacade.Run();
            // Clear is called after a full Run so that it drops output that really exists.
            lFacade.Clear();

            Assert.Null(lFacade.Data_Entree_Projet);
            Assert.Null(lFacade.Data_Sortie_Projet);
        }
    }
}
