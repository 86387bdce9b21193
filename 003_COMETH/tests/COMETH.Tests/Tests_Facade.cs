using System.Linq;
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
            lFacade.Run();

            Assert.True(lFacade.IsCompleted);
            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            Assert.Equal(8760, lBatiment.O_Cef_ch_electricite.Length);

            // Chauffage électrique (effet Joule) : consommation en janvier, aucune en juillet
            Assert.True(lBatiment.O_Cef_ch_electricite.Take(31 * 24).Sum() > 0);
            Assert.Equal(0, lBatiment.O_Cef_ch_electricite.Skip(181 * 24).Take(31 * 24).Sum(), 6);

            // Le bâtiment porte la somme horaire des consommations de chauffage de ses groupes
            for (int h = 0; h < 8760; h++)
                Assert.Equal(lGroupe.O_Q_Cef[h][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Electricite], lBatiment.O_Cef_ch_electricite[h], 6);
            Assert.Equal(0, lBatiment.O_Cef_ch_gaz.Sum(), 6);
        }

        [Fact]
        public void Simulation_Petit_Projet_Climatise_Refroidissement_En_Ete()
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree(true);
            lFacade.Run();

            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);

            // Climatiseur électrique : consommation en juillet, aucune en janvier
            Assert.True(lBatiment.O_Cef_fr_electricite.Skip(181 * 24).Take(31 * 24).Sum() > 0);
            Assert.Equal(0, lBatiment.O_Cef_fr_electricite.Take(31 * 24).Sum(), 6);
            for (int h = 0; h < 8760; h++)
                Assert.Equal(lGroupe.O_Q_Cef[h][E_Fonction_Generateur.Froid, E_Id_En_Gen.Electricite], lBatiment.O_Cef_fr_electricite[h], 6);
        }

        [Theory]
        [InlineData(E_Mode_de_calcul.CALCUL_EB_ANAH)]
        [InlineData(E_Mode_de_calcul.CALCUL_EC_ANAH)]
        public void Mode_D_Ete_Laisse_La_Maison_En_Evolution_Libre(E_Mode_de_calcul aMode)
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree();
            lFacade.Data_Entree_Projet.Simu.Mode = aMode;
            lFacade.Run();

            // Aucun chauffage : en janvier la maison reste loin de sa consigne de 19 °C ; la température opérative moyenne du confort d'été est calculée
            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            Assert.Equal(0, lBatiment.O_Cef_ch_electricite.Sum(), 6);
            Assert.True(lGroupe.O_Temp_air.Take(31 * 24).Average() < 15);
            Assert.True(lGroupe.O_Temp_op_moy.Skip(181 * 24).Take(31 * 24).Min() > 15);
        }

        [Fact]
        public void Sorties_Du_Batiment_Du_Groupe_Et_De_La_Generation_Portent_L_Index_Et_Le_Nom_De_Leur_Entree()
        {
            COMETH_Facade lFacade = new COMETH_Facade { Data_Entree_Projet = Petit_Projet.Cree() };
            lFacade.Run();

            COMETH_Data_Sortie_Batiment lBatiment = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection);
            COMETH_Data_Sortie_Groupe lGroupe = Assert.Single(Assert.Single(lBatiment.Data_Sortie_Zone_Collection).Data_Sortie_Groupe_Collection);
            Assert.Equal((1, "Batiment"), (lBatiment.Index, lBatiment.Name));
            Assert.Equal((1, "Groupe"), (lGroupe.Index, lGroupe.Name));
            COMETH.Data.Sortie.Gen.Data_Generation.COMETH_Data_Sortie_Generation lGeneration = Assert.Single(lFacade.Data_Sortie_Projet.Data_Sortie_Generation_Collection);
            Assert.Equal((1, "Generation"), (lGeneration.Index, lGeneration.Name));
        }

        [Fact]
        public void Run_Sans_Entree_Leve_SimulationException()
        {
            SimulationException lException = Assert.Throws<SimulationException>(() => new COMETH_Facade().Run());
            Assert.Contains("Le jeu de données d'entrée du moteur ne peut pas être vide", lException.Message);
        }

        [Fact]
        public void Clear_Vide_Entree_Et_Sortie()
        {
            COMETH_Facade lFacade = new COMETH_Facade();
            lFacade.Data_Entree_Projet = Petit_Projet.Cree();
            lFacade.Run();
            lFacade.Clear();

            Assert.Null(lFacade.Data_Entree_Projet);
            Assert.Null(lFacade.Data_Sortie_Projet);
        }
    }
}
