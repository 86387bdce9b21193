/*
 * Models an air-to-air heat exchanger stage in a ventilation chain. Each Run_System call first
 * runs the base step. Calcul_T_Souf then derives two temperatures from the fresh-air temperature
 * T_AN, the base outlet temperature and the effectiveness Epsilon: the supply temperature and the
 * extracted-air temperature. T_air_out reports the supply value, and T_air_in_Prev_Comp exposes
 * the base value before exchange.
 */
using COMETH.Extensions;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Echangeur_Simple : COMETH_System_Ventilation_Mecanique, I_COMETH_Echangeur
    {
        private double m_Epsilon;
        private double m_T_AN;
        private double m_T_Air_Extrait;
        private int m_i_rafnoc_system;

        protected double m_T_souf_echangeur;

        public double T_AN { get => m_T_AN; set => m_T_AN = value; }
        public double T_Air_Extrait => m_T_Air_Extrait;
        public double Epsilon { get => m_Epsilon; set => m_Epsilon = value; }
                
        public double Q_Chaud => 0.0;

        public COMETH_Echangeur_Simple() : base(null)
        {
        }

        public override void Run_System()
        {
            base.Run_System();

            Calcul_T_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Conso_echangeur = base.Calcul_Conso_System();

            return Conso_echangeur;
        }

        public void Calcul_T_Souf()
        {
            // When I_rafnoc_System is 1, the exchange is bypassed: supply stays at T_AN and the
            // extracted air keeps the base temperature.
            if (m_i_rafnoc_system == 1)
            {
                m_T_souf_echangeur = m_T_AN;
                m_T_Air_Extrait = base.T_air_out();
            }
            else
            {
                // Example: Epsilon 0.8, T_AN 0 and base 20 give supply 0 + 0.8 × 20 = 16 and
                // extract 20 − 16 = 4, so one stream gains exactly what the other loses.
                m_T_souf_echangeur = m_T_AN + m_Epsilon * (base.T_air_out() - m_T_AN);
                m_T_Air_Extrait = base.T_air_out() - m_Epsilon * (base.T_air_out() - m_T_AN);
            }
            
        }

        public override double T_air_out()
        {
            return m_T_souf_echangeur;
        }

        public override double T_air_in_Prev_Comp()
        {
            return base.T_air_out();
        }

        public override double W_air_out()
        {
            return Climat.Wesite.Valeur;
        }

        public int I_rafnoc_System { get => m_i_rafnoc_system; set => m_i_rafnoc_system = value; }
    }
}
