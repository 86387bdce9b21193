/*
 * Holds per-step outputs of a hygroscopic wall model. These are four intermediate values, relative
 * humidity at the surface and at depth, the ambient vapour partial pressure, and absolute humidity
 * at the surface, at depth and indoors. Every array is allocated in the constructor from the
 * shared simulation duration.
 */
using GARTARA;

namespace COMETH.Data.Sortie.Emi.Data_Paroi_Hygroscopique
{
    public class COMETH_Data_Sortie_Paroi_Hygroscopique : COMETH_Data_Objet_Base
    {
        #region Variable de sortie 

        /// <summary>
        /// The attributes on O_X1 to O_X4 give a title but no unit, unlike those on the humidity
        /// and pressure arrays below.
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Variable intermédiaire de calcul")]
        public double[] O_X1 { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Variable intermédiaire de calcul")]
        public double[] O_X2 { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Variable intermédiaire de calcul")]
        public double[] O_X3 { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Variable intermédiaire de calcul")]
        public double[] O_X4 { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Humidité relative en surface")]
        public double[] O_Phi_b { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Humidité relative en profondeur")]
        public double[] O_Phi_d { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Pression partielle de vapeur de l'air ambiant", Unit = "Pa")]
        public double[] O_Pi { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Humidité absolue en surface", Unit = "kg/kgas")]

        public double[] O_Wb { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Humidité absolue en profondeur", Unit = "kg/kgas")]
        public double[] O_Wd { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Humidité absolue intérieur", Unit = "kg/kgas")]
        public double[] O_Wi { get; set; }

        #endregion


        public COMETH_Data_Sortie_Paroi_Hygroscopique()
        {
            // Reading Duree_Simul.Valeur once into a local gives all ten arrays the same length,
            // so they line up index by index, e.g. 8760 elements each for a duration of 8760.
            var dureeSimu = Moteur.Generique.Cadenceur.Duree_Simul.Valeur;
            O_X1 = new double[dureeSimu];
            O_X2 = new double[dureeSimu];
            O_X3 = new double[dureeSimu];
            O_X4 = new double[dureeSimu];
            O_Phi_b = new double[dureeSimu];
            O_Phi_d = new double[dureeSimu];
            O_Pi = new double[dureeSimu];
            O_Wb = new double[dureeSimu];
            O_Wd = new double[dureeSimu];
            O_Wi = new double[dureeSimu];
        }
    }
}
