/*
 * Holds per-time-step inverter outputs as five double arrays, each created in the constructor with
 * one slot per simulation step. Each property carries a GARTARA_Data_Property title and unit. Each
 * setter replaces the whole array, so a caller can install an array whose length differs from the
 * one the constructor made.
 */
using GARTARA_Data;
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Pv.Data_Onduleur
{
    public class COMETH_Data_Sortie_Onduleur : COMETH_Data_Objet_Base
    {
        public COMETH_Data_Sortie_Onduleur()
        {
            // The step count is read once here, and the arrays keep this length even if the
            // duration changes later. All elements start at 0.0, and a count of 0 leaves every
            // array empty.
            int lNbPasTemps = Cadenceur.Duree_Simul.Valeur;
            m_O_Pond = new double[lNbPasTemps];
            m_O_Hs = new double[lNbPasTemps];
            m_O_Az_rel = new double[lNbPasTemps];
            m_O_P_MMPT = new double[lNbPasTemps];
            m_O_nond = new double[lNbPasTemps];
        }
        
        [GARTARA_Data_Property(Title = "Puissance électrique délivré par l'ondulateur par le réseau", Unit = "W")]
        public double[] O_Pond
        {
            get { return m_O_Pond; }
            set { m_O_Pond = value; }
        }

        [GARTARA_Data_Property(Title = "Hauteur du soleil", Unit = "°")]
        public double[] O_Hs
        {
            get { return m_O_Hs; }
            set { m_O_Hs = value; }
        }

        [GARTARA_Data_Property(Title = "Azimut relatif du soleil par rapport au panneau PV", Unit = "°")]
        public double[] O_Az_rel
        {
            get { return m_O_Az_rel; }
            set { m_O_Az_rel = value; }
        }

        [GARTARA_Data_Property(Title = "Puissance MMPT des modules effectivement absorbée par l'ondulteur", Unit = "W")]
        public double[] O_P_MMPT
        {
            get { return m_O_P_MMPT; }
            set { m_O_P_MMPT = value; }
        }

        [GARTARA_Data_Property(Title = "Rendement électrique Entrée/Sortie de l'ondulateur", Unit = "-")]
        public double[] O_nond
        {
            get { return m_O_nond; }
            set { m_O_nond = value; }
        }

        /// <summary>
        /// A null passed to a setter is stored as is, and the matching getter then returns null.
        /// </summary>
        private double[] m_O_Pond;
        private double[] m_O_P_MMPT;
        private double[] m_O_nond;
        private double[] m_O_Hs;
        private double[] m_O_Az_rel;
    }
}
