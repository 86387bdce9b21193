/*
 * Holds the results of one grey-water heat exchanger. These are per-step arrays of cold-water and
 * grey-water temperatures, flow rates, NUT and efficiency, plus the indexes of connected groups
 * and an array of mean draw times. The constructor sizes the seven result arrays from the shared
 * Cadenceur duration, so that value must be set before any instance is made.
 */
using System.Collections.Generic;
using GARTARA;


namespace COMETH.Data.Sortie.Emi.Data_Echangeur_EG
{
    public class COMETH_Data_Sortie_Echangeur_EG : COMETH_Data_Objet_Base
    {

        #region Variable de sortie 

        private double[] m_O_Temp_CW;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Température de l'eau froide en entrée de l'échangeur", Unit = "°C")]

        public double[] O_Temp_CW
        {
            get { return m_O_Temp_CW; }
            set { m_O_Temp_CW = value; }
        }


        private double[] m_O_Temp_CW_prechauff;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Température de l'eau froide préchauffée", Unit = "°C")]

        public double[] O_Temp_CW_prechauff
        {
            get { return m_O_Temp_CW_prechauff; }
            set { m_O_Temp_CW_prechauff = value; }
        }


        private double[] m_O_Temp_EG;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Température de l'eau grise en entrée de l'échangeur", Unit = "°C")]

        public double[] O_Temp_EG
        {
            get { return m_O_Temp_EG; }
            set { m_O_Temp_EG = value; }
        }


        private double[] m_O_Q_CW;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Débit de l'eau froide", Unit = "m^3/s")]

        public double[] O_Q_CW
        {
            get { return m_O_Q_CW; }
            set { m_O_Q_CW = value; }
        }


        private double[] m_O_Q_EG;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Débit de l'eau froide", Unit = "m^3/s")]

        public double[] O_Q_EG
        {
            get { return m_O_Q_EG; }
            set { m_O_Q_EG = value; }
        }


        private double[] m_O_NUT;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Nombre d'unité de transfert", Unit = "")]

        public double[] O_NUT
        {
            get { return m_O_NUT; }
            set { m_O_NUT = value; }
        }



        private double[] m_O_EE;
        [GARTARA_Data.GARTARA_Data_Property(Title = "Efficacite de l'échangeur", Unit = "%")]

        public double[] O_EE
        {
            get { return m_O_EE; }
            set { m_O_EE = value; }
        }



        /// <summary>
        /// Property initializers run before the constructor body, so this list is empty, and the
        /// next array zero-filled, as soon as the object exists.
        /// </summary>
        public System.Collections.Generic.List<int> Liste_Index_Groupes_Connectes { get; set; } = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Has a fixed length of 8760 and is not tied to Duree_Simul like the arrays made in the
        /// constructor, so its indexes must stay within 0..8759.
        /// </summary>
        public double[] Temps_moyen_puisage_par_heure_relies { get; set; } = new double[8760];

        #endregion

        /// <summary>
        /// Each backing field is sized once from Duree_Simul.Valeur. The public setters can later
        /// replace an array with one of a different length.
        /// </summary>
        public COMETH_Data_Sortie_Echangeur_EG()
        {
            m_O_Temp_CW = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_Temp_CW_prechauff = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_Temp_EG = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_Q_CW = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_Q_EG = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_NUT = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
            m_O_EE = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];
        }
    }
}
