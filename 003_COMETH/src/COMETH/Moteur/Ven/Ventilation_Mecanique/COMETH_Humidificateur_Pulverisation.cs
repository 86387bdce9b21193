/*
 * Models a spray humidifier stage. Run_System runs the base step, then raises humidity toward the
 * setpoint W_cons, limited to 80% of the adiabatic uptake available at the inlet state. It lowers
 * the temperature according to the moisture evaporated. T_air_out and W_air_out report the
 * humidified air, and Q_Chaud is always 0.
 */
using COMETH.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Humidificateur_Pulverisation : COMETH_System_Ventilation_Mecanique, I_COMETH_Humidificateur
    {
        List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;

        protected double m_W_cons;
        private double m_Qm_souf_cond;
        private int m_Aut_Ch;

        protected double m_W_souf_hum;

        protected double m_T_souf_hum;
        public List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }
        public double W_cons { get => m_W_cons; set => m_W_cons = value; }
        public double Qm_souf_cond { get => m_Qm_souf_cond; set => m_Qm_souf_cond = value; }
        public int Aut_Ch { get => m_Aut_Ch; set => m_Aut_Ch = value; }
        public double W_souf_hum => m_W_souf_hum;

        public double T_souf_hum => m_T_souf_hum;
        public double Q_Chaud => 0.0;

        public COMETH_Humidificateur_Pulverisation() : base(null)
        {
        }

        public override void Run_System()
        {
            base.Run_System();

            // Order matters: Calcul_T_Souf reads the humidity computed just before it.
            Calcul_W_Souf();
            Calcul_T_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Conso_Pulv = base.Calcul_Conso_System();

            return Conso_Pulv;
        }

        private void Calcul_T_Souf()
        {
            // Cooling of 2500 / 1.006 K per kg/kg added, so 0.002 kg/kg gives about 4.97 K.
            m_T_souf_hum = base.T_air_out() - 2500.0 / 1.006 * (m_W_souf_hum - base.W_air_out());
        }

        private void Calcul_W_Souf()
        {
            double lEfficacite = 0.8f;
            double lW_Max = base.W_air_out() + lEfficacite * FADIAB(base.T_air_out(), base.W_air_out());
            // Example: inlet 0.004 with uptake 0.005 gives a cap of 0.008, so W_cons 0.006 yields
            // 0.006, W_cons 0.010 yields 0.008, and W_cons 0.003 keeps 0.004.
            m_W_souf_hum = Math.Min(lW_Max, Math.Max(base.W_air_out(), m_W_cons));
        }

        public override double T_air_out()
        {
            return m_T_souf_hum;
        }

        public override double W_air_out()
        {
            return m_W_souf_hum;
        }

        public override double T_air_in_Prev_Comp()
        {
            return base.T_air_out();
        }

        /// <summary>
        /// Finds the moisture e, in g/kg, at which air cooled by 2.5 K per g/kg reaches saturation.
        /// The residual is zero when ln(w + e) matches the same saturation exponent evaluated at T
        /// − 2.5e. The method steps e by 0.1 while the residual stays positive, interpolates
        /// linearly to the zero crossing, and returns kg/kg.
        /// </summary>
        private double FADIAB(double T, double w)
        {
               w *= 1000;

                double lResidu = 0;
                double lA_Sat = 18.8161;
                double lB_Sat = 4110.34;
                double lC_Sat = 235.0;
                double lEcart_W = Math.Max(0.0, 0.2545 * T - 0.3636 * w);
                double lResidu_Prec = 0;
                lResidu = (T + lC_Sat - 2.5 * lEcart_W) * (lA_Sat - Math.Log(w + lEcart_W)) - lB_Sat;
                while (lResidu > 0)
                {
                    lEcart_W += 0.1;
                    lResidu_Prec = lResidu;
                    lResidu = (T + lC_Sat - 2.5 * lEcart_W) * (lA_Sat - Math.Log(w + lEcart_W)) - lB_Sat;
                }
            // If the first residual is already not positive, Residu_Prec stays 0 and the
            // correction is exactly 0.1, so the result is the start guess minus 0.1 g/kg.
            return 0.001 * (lEcart_W - 0.1 * lResidu / (lResidu - lResidu_Prec));
        }
    }
}
