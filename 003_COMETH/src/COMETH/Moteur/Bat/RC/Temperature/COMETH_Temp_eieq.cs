/*
 * Computes a temperature from the Heq and Weq values set by the caller as (Heq - 2500000*Weq) /
 * (1006 + 1830*Weq) and caches it in Temp_eieq. The denominator uses the same factor as
 * COMETH_Rei.
 */
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.RC.Flux;
using COMETH.Moteur.Bat.RC.Resistance;

namespace COMETH.Moteur.Bat.RC.Temperature
{
    internal class COMETH_Temp_eieq : COMETH_Objet, COMETH_ITemperature
    {
        private double m_Temp_eieq;
        private double m_Heq = 0.0;
        private double m_Weq = 0.0;
        public COMETH_Temp_eieq()
        {
        }

        public double Heq
        {
            get
            {
                return m_Heq;
            }
            set
            {
                m_Heq = value;
            }
        }
        public double Weq
        {
            get
            {
                return m_Weq;
            }
            set
            {
                m_Weq = value;
            }
        }
        public double Temp_eieq
        {
            get
            {
                return m_Temp_eieq;
            }
        }

        public double Calculer_T(I_COMETH_Enveloppe aEnveloppe)
        {
            // Example: Heq 50000 and Weq 0.01 give (50000 - 25000) / 1024.3 ≈ 24.41, and the
            // defaults of 0 give 0.
            m_Temp_eieq = (m_Heq - 2500000 * m_Weq) / (1006 + 1830 * m_Weq);
            return m_Temp_eieq;
        }
    }
}
