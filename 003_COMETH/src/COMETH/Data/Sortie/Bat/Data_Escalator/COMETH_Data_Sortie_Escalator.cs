using System.Xml.Serialization;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Bat.Data_Escalator
{
    /// <summary>
    /// Classe contenant les données de sortie pour l'escalator
    /// </summary>
    public class COMETH_Data_Sortie_Escalator : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// Méthode de COMETH_Data_Sortie_Escalator
        /// </summary>
        public COMETH_Data_Sortie_Escalator()
            : base()
        {
            // Sized from the simulation duration at construction, so every step has a demand slot
            // starting at 0. O_Cef_esc is a single value and needs no allocation.
            O_Pesc_h = new double[Cadenceur.Duree_Simul.Valeur];
        }

        /// <summary>
        /// Demande électriques horaires des escalator
        /// </summary>
        [GARTARA_Data_Property(Title = "Demande électrique horaire des escalator du batiment", Unit = "W")]
        public double[] O_Pesc_h { get; set; }

        /// <summary>
        /// Consommation électriques des escalator dans la semaine ramenée au niveau batiment
        /// </summary>
        [GARTARA_Data_Property(Title = "consommation électrique horaire des escalator du batiment", Unit = "Wh")]
        public double O_Cef_esc { get; set; }
    }
}
