/*
 * Raises the Climat.Theta_ext value by the Flux_sh total times the series resistance of
 * COMETH_Rms_q and COMETH_Rem. Because the Rem resistance is the total resistance minus the Rms_q
 * resistance, their sum equals 1 over the total linear and opaque conductances. Phi_sh keeps the
 * last flux computed.
 */
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.RC.Flux;
using COMETH.Moteur.Bat.RC.Resistance;

namespace COMETH.Moteur.Bat.RC.Temperature
{
    internal class COMETH_Temp_em : COMETH_Objet, COMETH_ITemperature
    {
        private COMETH_Flux_sh m_COMETH_Flux_sh;
        private COMETH_Rem m_COMETH_Rem;
        private COMETH_Rms_q m_COMETH_Rms;
        private double m_Phi_sh = 0.0;
        public COMETH_Temp_em()
        {
        }

        public COMETH_Flux_sh Flux_sh
        {
            get
            {
                return m_COMETH_Flux_sh;
            }
            set
            {
                m_COMETH_Flux_sh = value;
            }
        }
        public COMETH_Rem Rem
        {
            get
            {
                return m_COMETH_Rem;
            }
            set
            {
                m_COMETH_Rem = value;
            }
        }
        public COMETH_Rms_q Rms
        {
            get
            {
                return m_COMETH_Rms;
            }
            set
            {
                m_COMETH_Rms = value;
            }
        }
        public double Phi_sh
        {
            get
            {
                return m_Phi_sh;
            }
        }

        public double Calculer_T(I_COMETH_Enveloppe aEnveloppe)
        {
            m_Phi_sh = Flux_sh.Calcul_Flux_sh();
            // A zero flux skips both resistance calls and returns Theta_ext alone. Example:
            // Theta_ext 5, Phi_sh 200 and a total conductance of 100 give 5 + 200 * 0.01 = 7.
            if (m_Phi_sh != 0.0)
            {
                double tr = m_Phi_sh * (Rms.Calculer_R(aEnveloppe) + Rem.Calculer_R(aEnveloppe));
                return Climat.Theta_ext.Valeur + tr;
            }
            else
                return Climat.Theta_ext.Valeur;
        }
    }
}
