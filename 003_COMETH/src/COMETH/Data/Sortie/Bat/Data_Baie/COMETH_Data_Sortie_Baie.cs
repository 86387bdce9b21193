using System.Xml.Serialization;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Bat.Data_Baie
{
    /// <summary>
    /// Classe contenant les données de sortie pour les baies
    /// </summary>
    public class COMETH_Data_Sortie_Baie : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// Méthode de COMETH_Data_Sortie_Baie
        /// </summary>
        public COMETH_Data_Sortie_Baie()
            : base()
        {
            // Every hourly vector below is sized once from the simulation duration read here.
            // Cadenceur must therefore hold that duration before any instance is built. A later
            // change to the duration does not resize these arrays. A duration of zero gives empty
            // arrays, and a negative one throws OverflowException.
            int duree = Cadenceur.Duree_Simul.Valeur;

            // All fifteen vectors share this one length and start at zero, so a step that is never
            // written reads as 0. O_Usp and O_Uap are single values and need no allocation.
            this.O_Rouv = new double[duree];
            this.O_Rouv_corrige = new double[duree];
            // The protection positions are stored per step, with 0 meaning open and 1 meaning
            // closed, as the property titles state. The double type itself does not restrict
            // values to that range.
            this.O_Rprot1_b = new double[duree];
            this.O_Part_PM1_100_Pourcent = new double[duree];
            this.O_Rprot2_b = new double[duree];
            this.O_Rprot1_PartGPM = new double[duree];
            this.O_Rprot1_1_PartGPM = new double[duree];
            this.O_Rprot2 = new double[duree];
            this.O_Etp = new double[duree];
            this.O_Erp = new double[duree];
            this.O_Efp = new double[duree];
            this.O_ERrp = new double[duree];
            // The three transmitted flux vectors split the flux into direct, diffuse and reflected
            // parts. This follows the same order as the incident illuminances O_Erp, O_Efp and
            // O_ERrp.
            this.O_Flt1 = new double[duree];
            this.O_Flt2 = new double[duree];
            this.O_Flt3 = new double[duree];
        }

        /// <summary>
        /// coefficient de tr sans protection mobile pour l'inclinanaison réelle de la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de transmission thermique de la paroi vitrée sans protection mobile en place pour l'inclinaison réelle", Unit = "W/m².K")]
        public double O_Usp { get; set; }

        /// <summary>
        /// coefficient de tr avec protection mobile pour l'inclinanaison réelle de la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de transmission thermique de la paroi vitrée avec protection mobile en place pour l'inclinaison réelle", Unit = "W/m².K")]
        public double O_Uap { get; set; }

        /// <summary>
        /// Ratio d'ouverture de la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Ratio d'ouverture de la baie", Unit = "-")]
        public double[] O_Rouv { get; set; }

        /// <summary>
        /// Ratio d'ouverture de la baie corrigé pour la prise en compte des protections mobiles en place
        /// </summary>
        [GARTARA_Data_Property(Title = "Ratio d'ouverture de la baie corrigé pour la prise en compte des protections mobiles en place", Unit = "-")]
        public double[] O_Rouv_corrige { get; set; }

        /// <summary>
        /// Eclairement direct incident sur la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Eclairement direct incident sur la baie", Unit = "lux")]
        public double[] O_Erp { get; set; }

        /// <summary>
        /// Eclairement diffus incident sur la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Eclairement diffus incident sur la baie", Unit = "lux")]
        public double[] O_Efp { get; set; }

        /// <summary>
        /// Eclairement réfléchi incident sur la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Eclairement réfléchi incident sur la baie", Unit = "lux")]
        public double[] O_ERrp { get; set; }

        /// <summary>
        /// Position la 1ère protection mobile de la baie b
        /// </summary>
        [GARTARA_Data_Property(Title = "Position de la première protection mobile de la baie vitrée b dans la « partGPM » des locaux (0 – ouverte, 1 – fermée)", Unit = "-")]
        public double[] O_Rprot1_b { get; set; }

        /// <summary>
        /// Position la 1ère protection mobile de la baie vitrée b dans la partie « 1- partGPM »
        /// </summary>
        [GARTARA_Data_Property(Title = "Position de la première protection mobile de la baie vitrée b dans la partie « 1- partGPM » des locaux (0 – ouverte, 1 – fermée)", Unit = "-")]
        public double[] O_Part_PM1_100_Pourcent { get; set; }

        /// <summary>
        /// Position la 2ème protection mobile de la baie b
        /// </summary>
        [GARTARA_Data_Property(Title = "Position de la seconde protection mobile de la baie vitrée b (0 – ouverte, 1 – fermée)", Unit = "-")]
        public double[] O_Rprot2_b { get; set; }

        /// <summary>
        /// Position de la 2 ème protection mobile de la baie b dans la partie « 1- partGPM »
        /// </summary>
        public double[] O_Rprot2 { get; set; }

        /// <summary>
        /// Position de la 1 ère protection mobile de la baie b dans la partie « 1- partGPM »
        /// </summary>
        public double[] O_Rprot1_PartGPM { get; set; }

        /// <summary>
        /// Position de la 1 ère protection mobile de la baie i dans la partie « 2- partGPM »
        /// </summary>
        public double[] O_Rprot1_1_PartGPM { get; set; }

        //Sorties modules lumineux

        /// <summary>
        /// Eclairement total incident sur la baie
        /// </summary>
        [GARTARA_Data_Property(Title = "Eclairement incident total sur la baie", Unit = "lux")]
        public double[] O_Etp { get; set; }

        /// <summary>
        /// Flux lumineux transmis au groupe par la baie vitrée en direct
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux lumineux transmis au groupe par la baie vitrée b sous forme directe", Unit = "lumen")]
        public double[] O_Flt1 { get; set; }

        /// <summary>
        /// Flux lumineux transmis au groupe par la baie vitrée en diff
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux lumineux transmis au groupe par la baie vitrée b sous forme diffuse", Unit = "lumen")]
        public double[] O_Flt2 { get; set; }

        /// <summary>
        /// Flux lumineux transmis au groupe par la baie vitrée en refl
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux lumineux transmis au groupe par la baie vitrée b sous forme réflechie", Unit = "lumen")]
        public double[] O_Flt3 { get; set; }
    }
}
