/*
 * Holds one parking's hourly lighting and ventilation consumption as two arrays. Their length is
 * read from the shared Cadenceur duration when the object is created, so that value must be set
 * beforehand.
 */
using GARTARA;
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Data_Parking
{
    public class COMETH_Data_Sortie_Parking : COMETH_Data_Objet_Base
    {
        public COMETH_Data_Sortie_Parking()
        {
            O_Wecl_parking = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            O_Wvent_parking = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];

        }

        #region Propriétés

        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation horaire de l'éclairage du parking", Unit = "Wh")]
        public double[] O_Wecl_parking { set; get; }
        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation horaire de ventilation du parking", Unit = "Wh")]
        public double[] O_Wvent_parking { set; get; }
        #endregion
    }
}
