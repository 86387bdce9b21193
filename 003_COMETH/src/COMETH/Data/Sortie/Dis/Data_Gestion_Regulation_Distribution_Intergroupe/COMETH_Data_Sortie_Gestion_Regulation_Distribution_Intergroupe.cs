/*
 * Holds, for each time step, each group's share of the intergroup network's total heating or
 * cooling need, keyed by an int. It also keeps the list of group distribution output objects that
 * belong to that network.
 */
using COMETH.Data.Sortie.Dis.Data_Distribution;
using GARTARA_Data;
using System.Collections.Generic;

namespace COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe
{
    public class COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe : COMETH_Data_Objet_Base
    {
        #region CONSTRUCTORS
        public COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe()
        {
            // One dictionary is created per time step, each starting empty, so any step in range
            // can be read or written without meeting a null entry.
            O_Rat_Bes_Gr = new Dictionary<int, double>[Duree_Simul.Valeur];
            for (int i = 0; i < Duree_Simul.Valeur; i++)
                O_Rat_Bes_Gr[i] = new Dictionary<int, double>(0);


            Data_Sortie_Distribution_Collection = new List<COMETH_Data_Sortie_Distribution_Groupe>();
        }
        #endregion
        [GARTARA_Data_PropertyAttribute(Title = "Ratio des besoins de chauffage ou de refroidissement d’un groupe relié à un réseau intergroupe sur la somme de tous les besoins de chauffage ou de refoidissement du réseau intergroupe", Unit = "-")]
        public Dictionary<int, double>[] O_Rat_Bes_Gr { get; set; }


        public List<COMETH_Data_Sortie_Distribution_Groupe> Data_Sortie_Distribution_Collection { get; set; }
    }
}
