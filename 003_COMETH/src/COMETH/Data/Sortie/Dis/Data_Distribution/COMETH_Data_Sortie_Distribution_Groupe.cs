/*
 * Holds the per-time-step outputs of a group's secondary distribution network: the circulator's
 * energy, losses to heated spaces of the group, and losses to the outside or unheated spaces. The
 * constructor sizes each array to the simulation length.
 */
using GARTARA_Data;

namespace COMETH.Data.Sortie.Dis.Data_Distribution
{
    public class COMETH_Data_Sortie_Distribution_Groupe : COMETH_Data_Objet_Base
    {
        #region PROPERTIES

        [GARTARA_Data_PropertyAttribute(Title = "Energie consommée par le circulateur du réseau de distribution secondaire au pas de temps h", Unit = "Wh")]
        public double[] O_Waux { get; set; }


        [GARTARA_Data_PropertyAttribute(Title = "Pertes de distribution du réseau secondaire vers des locaux chauffés appartenant au groupe (pertes récupérées)", Unit = "Wh")]
        public double[] O_Phi_Pertes_Vc_2nd { get; set; }


        [GARTARA_Data_PropertyAttribute(Title = "Pertes de distribution du réseau secondaire vers l’extérieur et/ou des locaux non-chauffés", Unit = "Wh")]
        public double[] O_Phi_Pertes_Hvc_2nd { get; set; }
        #endregion

        #region CONSTRUCTORS
        public COMETH_Data_Sortie_Distribution_Groupe()
        {
            // The length is read once and used for all three arrays, so any index that is valid in
            // one is valid in the others.
            int duration = Duree_Simul.Valeur;
            O_Waux = new double[duration];
            O_Phi_Pertes_Vc_2nd = new double[duration];
            O_Phi_Pertes_Hvc_2nd = new double[duration];
        }
        #endregion
    }
}
