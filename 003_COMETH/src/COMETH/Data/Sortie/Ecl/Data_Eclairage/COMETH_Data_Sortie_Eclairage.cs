/*
 * Holds per-time-step lighting outputs: work-plane illuminance, the convective, radiative and
 * unrecovered shares of lighting gains, and the C2 coefficients for the parts of the room with and
 * without effective access to daylight. The constructor allocates every array to the simulation
 * length. The properties expose them through getters only, so callers fill values in place but
 * cannot swap the arrays.
 */
using GARTARA_Data;

namespace COMETH.Data.Sortie.Ecl.Data_Eclairage
{
    public class COMETH_Data_Sortie_Eclairage : COMETH_Data_Objet_Base
    {
        private double[] m_O_Einat;
        private double[] m_O_Einat_01;
        private double[] m_O_Einat_2;

        private double[] m_O_Crec_ecl_conv;
        private double[] m_O_Crec_ecl_rad;
        private double[] m_O_Crec_ecl_non_emis;
        private double[] m_O_C2_ae;
        private double[] m_O_C2_pae;


        public COMETH_Data_Sortie_Eclairage()
        {
            int SimulDuration = Duree_Simul.Valeur;
            m_O_Einat = new double[SimulDuration];

            m_O_Einat_01 = new double[SimulDuration];
            m_O_Einat_2 = new double[SimulDuration];

            // The three recovery arrays are dimensionless, as their attributes state, and each
            // gives one share of the lighting gains per time step.
            m_O_Crec_ecl_conv = new double[SimulDuration];
            m_O_Crec_ecl_rad = new double[SimulDuration];
            m_O_Crec_ecl_non_emis = new double[SimulDuration];
            m_O_C2_ae = new double[SimulDuration];
            m_O_C2_pae = new double[SimulDuration];

        }

        /// <summary>
        /// The getter returns the backing array itself, so a write through O_Einat[i] changes this
        /// object's stored value directly.
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Eclairement du plan utile", Unit = "lm")]
        public double[] O_Einat
        {
            get { return m_O_Einat; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Recuperation sous forme convective des apports d'eclairage", Unit = "-")]
        public double[] O_Crec_ecl_conv
        {
            get { return m_O_Crec_ecl_conv; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Recuperation sous forme radiative des apports d'eclairage", Unit = "-")]
        public double[] O_Crec_ecl_rad
        {
            get { return m_O_Crec_ecl_rad; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Part non récupérée des apports d'éclairage", Unit = "-")]
        public double[] O_Crec_ecl_non_emis
        {
            get { return m_O_Crec_ecl_non_emis; }
        }


        /// <summary>
        /// The two C2 arrays are held apart so that the parts of the room with and without
        /// effective daylight access each keep their own coefficient per step.
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Coefficient C2 pour la partie du local ayant accés effectif à l'éclairement naturel", Unit = "-")]
        public double[] O_C2_ae
        {
            get { return m_O_C2_ae; }
        }


        [GARTARA_Data_PropertyAttribute(Title = "Coefficient C2 pour la partie du local n'ayant pas accés effectif à l'éclairement naturel", Unit = "-")]
        public double[] O_C2_pae
        {
            get { return m_O_C2_pae; }
        }

    }
}
