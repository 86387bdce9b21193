/*
 * Holds per-time-step outputs of a climatic well (puits climatique): an activation flag, the soil
 * temperature near the well, the temperature of the air leaving it, and the flow of air entering
 * it. The constructor allocates each array to the simulation length, and each property can replace
 * its array.
 */
using GARTARA_Data;

namespace COMETH.Data.Sortie.Ven.Data_Puits_Climatique
{
    public class COMETH_Data_Sortie_Puits_Climatique : COMETH_Data_Objet_Base
    {
        private double[] m_O_T_sol;
        private double[] m_O_T_air_out;
        private double[] m_O_Qm_air_in;
        private int[] m_O_Active_Puits;

        public COMETH_Data_Sortie_Puits_Climatique()
        {
            int SimulDuration = Duree_Simul.Valeur;
            m_O_T_sol = new double[SimulDuration];
            m_O_T_air_out = new double[SimulDuration];
            m_O_Qm_air_in = new double[SimulDuration];
            // As an int array, the activation indicator is 0 at every step until a value is
            // written.
            m_O_Active_Puits = new int[SimulDuration];
        }

        [GARTARA_Data_PropertyAttribute(Title = "Indicateur d'activation du puits climatique", Unit = "-")]
        public int[] O_Active_Puits
        {
            get { return m_O_Active_Puits; }
            // Setters swap the whole array. A replacement should keep the simulation length so
            // that all four arrays stay indexable by the same time step.
            set { m_O_Active_Puits = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Température de sol au voisinnage du puits climatique", Unit = "°C")]
        public double[] O_T_sol
        {
            get { return m_O_T_sol; }
            set { m_O_T_sol = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air sortant du puits", Unit = "°C")]
        public double[] O_T_air_out
        {
            get { return m_O_T_air_out; }
            set { m_O_T_air_out = value; }
        }

        /// <summary>
        /// The attribute gives this flow as a volume per second in m3/s.
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Débit volumique de l'air entrant dans le puits", Unit = "m3/s")]
        public double[] O_Qm_air_in
        {
            get { return m_O_Qm_air_in; }
            set { m_O_Qm_air_in = value; }
        }
    }
}
