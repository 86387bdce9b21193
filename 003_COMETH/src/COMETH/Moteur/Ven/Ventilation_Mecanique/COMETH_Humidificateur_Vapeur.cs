/*
 * Models a steam humidifier stage. Run_System raises humidity toward W_cons, never below the inlet
 * value and never above saturation at the inlet temperature, while the temperature passes through
 * unchanged. The steam heat Q_Chaud is set only inside Calcul_Conso_System, so it reflects the
 * last consumption call.
 */
using COMETH.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Humidificateur_Vapeur : COMETH_System_Ventilation_Mecanique, I_COMETH_Humidificateur
    {
        List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;

        protected double m_W_cons;
        private int m_Aut_Ch;
        private double m_Qm_souf_cond;
        protected double m_W_souf_hum;
        private double m_Q_Chaud;

        public List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }

        public double Q_Chaud { get => m_Q_Chaud; }
        public double W_cons { get => m_W_cons; set => m_W_cons = value; }
        public int Aut_Ch { get => m_Aut_Ch; set => m_Aut_Ch = value; }
        public double Qm_souf_cond { get => m_Qm_souf_cond; set => m_Qm_souf_cond = value; }
        public double W_souf_hum => m_W_souf_hum;

        public COMETH_Humidificateur_Vapeur() : base(null)
        {
        }

        public override void Run_System()
        {
            base.Run_System();

            Calcul_W_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Conso_Vap = base.Calcul_Conso_System();

            // Heat is counted only when Aut_Ch is 1 and the setpoint is nonzero, as flow × 2.5E+06
            // × humidity added; for example 0.5 × 2.5E+06 × 0.002 = 2500. The base dictionary is
            // returned unchanged.
            if (m_Aut_Ch == 1 && m_W_cons != 0)
                m_Q_Chaud = m_Qm_souf_cond * 2.5E+06 * Math.Max(0.0, m_W_souf_hum - base.W_air_out());
            else
                m_Q_Chaud = 0.0;

            return Conso_Vap;
        }

        private void Calcul_W_Souf()
        {
            double lW_Sat = Math.Pow(10.0, -3.0) * Math.Exp(18.8161 - 4110.34 / (base.T_air_out() + 235.0));
            // Example: inlet 0.004 and saturation 0.012; W_cons 0.003 keeps 0.004, and W_cons
            // 0.008 gives 0.008.
            m_W_souf_hum = Math.Min(lW_Sat, Math.Max(base.W_air_out(), m_W_cons));
        }

        /// <summary>
        /// Steam adds moisture without changing the reported temperature.
        /// </summary>
        public override double T_air_out()
        {
            return base.T_air_out();
        }

        public override double W_air_out()
        {
            return m_W_souf_hum;
        }

        public override double T_air_in_Prev_Comp()
        {
            return base.T_air_out();
        }

    }
}
