/*
 * Raises the Climat.Theta_ext value by the Flux_sl bay sum times the COMETH_Res resistance, whose
 * values change only on each new hour.
 */
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.RC.Flux;
using COMETH.Moteur.Bat.RC.Resistance;

namespace COMETH.Moteur.Bat.RC.Temperature
{
    internal class COMETH_Temp_es : COMETH_Objet, COMETH_ITemperature
    {
        private COMETH_Flux_sl m_COMETH_Flux_sl;
        private COMETH_Res m_COMETH_Res;
        public COMETH_Temp_es()
        {
        }

        public COMETH_Flux_sl Flux_sl
        {
            get
            {
                return m_COMETH_Flux_sl;
            }
            set
            {
                m_COMETH_Flux_sl = value;
            }
        }
        public COMETH_Res Res
        {
            get
            {
                return m_COMETH_Res;
            }
            set
            {
                m_COMETH_Res = value;
            }
        }

        public double Calculer_T(I_COMETH_Enveloppe aEnveloppe)
        {
            double flux_sl = Flux_sl.Calcul_Flux_sl();
            // A zero conductance would give an infinite resistance, so Theta_ext is returned
            // alone, though Flux_sl is still computed. Example: Theta_ext 5, flux 300 and H 150
            // give 5 + 300 / 150 = 7.
            if( Res.Calculer_H(aEnveloppe) != 0.0 )
                return Climat.Theta_ext.Valeur + (flux_sl * Res.Calculer_R(aEnveloppe));
            else
                return Climat.Theta_ext.Valeur;
        }
    }
}
