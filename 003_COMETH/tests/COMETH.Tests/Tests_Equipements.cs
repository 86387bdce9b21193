using System.Linq;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using RE2020.Extensions;
using Xunit;

namespace COMETH.Tests
{
    /// <summary>
    /// Le petit projet avec d'autres équipements : chacun tourne jusqu'au bout de Run() et range sa consommation sous son énergie et son service
    /// </summary>
    public class Tests_Equipements
    {
        static COMETH_Facade Simule(COMETH.Data.Entree.Data_Projet.COMETH_Data_Projet aProjet)
        {
            COMETH_Facade lFacade = new COMETH_Facade { Data_Entree_Projet = aProjet };
            lFacade.Run();
            Assert.True(lFacade.IsCompleted);
            return lFacade;
        }

        [Theory]
        [InlineData("reseau")]
        [InlineData("poele")]
        public void Generateur_De_Chauffage_Range_Sa_Consommation_Sous_Son_Energie(string aGenerateur)
        {
            COMETH_Data_Generateur lGenerateur = aGenerateur == "reseau"
                ? new COMETH_Data_Generateur_Reseau_Chaleur { Index = 1, Pn_Gen = 10000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Reseau, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Theta_prs = 90, B_ss = 50, D_ss = 0.5 }
                : new COMETH_Data_Generateur_Poele_Insert { Index = 1, Pn_Gen = 8000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Bois, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage, Eta_H_sys_N = 75, Pauxvent = 20 };
            COMETH_Data_Sortie_Batiment lBatiment = Simule(Petit_Projet.Cree(false, lGenerateur)).Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
            COMETH_Data_Sortie_Groupe lGroupe = lBatiment.Data_Sortie_Zone_Collection[0].Data_Sortie_Groupe_Collection[0];

            // Réseau de chaleur : tout sous le réseau ; poêle : le bois, et l'électricité de son ventilateur
            double lBesoin = lGroupe.O_Psys.Sum();
            double lEnergie = aGenerateur == "reseau" ? lBatiment.O_Cef_ch_reseau.Sum() : lBatiment.O_Cef_ch_bois.Sum();
            Assert.True(lBesoin > 0);
            Assert.InRange(lEnergie, lBesoin, 2 * lBesoin);
            Assert.Equal(aGenerateur == "poele", lBatiment.O_Cef_ch_electricite.Sum() > 0);
            Assert.Equal(0, lBatiment.O_Cef_ch_gaz.Sum() + lBatiment.O_Cef_ch_fioul.Sum(), 6);
        }
    }
}
