/*
 * Models a pre-cooling coil in the air chain. Run_System first lets the base class run, then
 * derives the coil's outlet temperature and humidity, which T_air_out and W_air_out return in
 * place of the base values. Calcul_Conso_System reads m_T_souf_prefroid and m_Dw, so its cooling
 * load reflects the latest step only when it is called after Run_System. T_air_in_Prev_Comp
 * exposes the untreated base temperature.
 */
using System;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Batterie_Prefroid : COMETH_System_Ventilation_Mecanique
    {
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }
        public double Q_Froid { get => m_Q_Froid; }
        public double T_cons_prefroid { get => m_T_cons_prefroid; set => m_T_cons_prefroid = value; }
        public double Theta_dim_fr { get => m_Theta_dim_fr; set => m_Theta_dim_fr = value; }
        public double T_ex_prefroid { get => m_T_ex_prefroid; set => m_T_ex_prefroid = value; }
        public double T_batt { get => m_T_batt; }
        public double T_souf_prefroid { get => m_T_souf_prefroid; }
        public double Dw { get => m_Dw; }
        public double W_souf_prefroid { get => m_W_souf_prefroid; }
        public double W_sat { get => m_W_sat; }
        public double Qm_souf_cond { get => m_Qm_souf_cond; set => m_Qm_souf_cond = value; }
        public int Aut_Fr { get => m_Aut_Fr; set => m_Aut_Fr = value; }

        #region protected
        protected double m_T_cons_prefroid;
        protected double m_Theta_dim_fr;
        protected double m_T_ex_prefroid;
        protected double m_T_batt;
        protected double m_T_souf_prefroid;
        protected double m_Dw;
        protected double m_W_sat;
        /// <summary>
        /// Returned by W_air_out until the first Run_System overwrites it.
        /// </summary>
        protected double m_W_souf_prefroid = 0.002;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;
        private double m_Q_Froid;
        private double m_Qm_souf_cond;
        private int m_Aut_Fr;
        #endregion
        public COMETH_Batterie_Prefroid() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_W_Souf_Prefroid();
        }
        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            var Conso_Souf = base.Calcul_Conso_System();

            // Both terms are zero or negative, because the outlet temperature never exceeds
            // base.T_air_out() and m_Dw is never positive. So with a positive flow Q_Froid is zero
            // or below. When the coil stayed off in Calcul_T_W_Souf_Prefroid, both differences are
            // zero and Q_Froid is 0 even with Aut_Fr at 1.
            if (m_Aut_Fr == 1) m_Q_Froid = m_Qm_souf_cond * (1006.0 * (m_T_souf_prefroid - base.T_air_out()) + 2.5E6 * m_Dw);
            else m_Q_Froid = 0.0;

            return Conso_Souf;
        }

        private void Calcul_T_W_Souf_Prefroid()
        {
            // The coil acts only when it is enabled, the outdoor temperature is above
            // m_T_ex_prefroid and the flow exceeds 0.00001. Otherwise the air passes through
            // unchanged and m_Dw is reset.
            if (Aut_Fr == 1 && Climat.Theta_ext.Valeur > m_T_ex_prefroid && m_Qm_souf_cond > 0.00001)
            {
                // Equals Math.Min(base.T_air_out(), m_T_cons_prefroid): with 30 in and a set point
                // of 18 it gives 18, and with 15 in it stays 15.
                m_T_souf_prefroid = -Math.Max(0, base.T_air_out() - m_T_cons_prefroid) + base.T_air_out();
                m_T_batt = Theta_dim_fr + 2;
                double b = 0;
                // Guards the division. When the incoming temperature equals the coil temperature,
                // b stays 0 and the full saturation deficit applies.
                if (base.T_air_out() - m_T_batt != 0)
                {
                    // Example: set point 18 and Theta_dim_fr 7 give T_batt 9, and incoming 30
                    // gives b = 9 / 21 ≈ 0.43. The cap at 1 keeps 1 - b from going negative.
                    b = Math.Min(1, (m_T_cons_prefroid - m_T_batt) / (base.T_air_out() - m_T_batt));
                }
                // For T_batt = 9 this gives about 0.0072.
                m_W_sat = Math.Pow(10, -3) * Math.Exp((18.8161) - (4110.34 / (m_T_batt + 235)));
                // Only removes moisture: if W_sat is above the incoming humidity, the Min yields
                // 0. Continuing the example with incoming 0.012: (0.0072 - 0.012) × 0.57 ≈
                // -0.0028, so W_souf_prefroid ≈ 0.0092.
                m_Dw = Math.Min(m_W_sat - base.W_air_out(), 0) * (1 - b);
                m_W_souf_prefroid = base.W_air_out() + m_Dw;
            }
            else
            {
                m_Dw = 0.0;
                m_T_souf_prefroid = base.T_air_out();
                m_W_souf_prefroid = base.W_air_out();
            }
        }

        /// <summary>
        /// Downstream components read the treated values through these overrides, while
        /// T_air_in_Prev_Comp still returns the base temperature from before the coil.
        /// </summary>
        public override double T_air_out() => m_T_souf_prefroid;
        public override double W_air_out() => m_W_souf_prefroid;
        public override double T_air_in_Prev_Comp() => base.T_air_out();
    }
}
