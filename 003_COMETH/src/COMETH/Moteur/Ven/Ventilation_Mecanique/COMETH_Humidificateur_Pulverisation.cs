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
            m_T_souf_hum = base.T_air_out() - 2500.0 / 1.006 * (m_W_souf_hum - base.W_air_out());
        }

        private void Calcul_W_Souf()
        {
            double d1 = 0.8f;
            double d2 = base.W_air_out() + d1 * FADIAB(base.T_air_out(), base.W_air_out());
            m_W_souf_hum = Math.Min(d2, Math.Max(base.W_air_out(), m_W_cons));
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

        private double FADIAB(double T, double w)
        {
               w *= 1000;

                double d1 = 0;
                double d2 = 18.8161;
                double d3 = 4110.34;
                double d4 = 235.0;
                double d5 = Math.Max(0.0, 0.2545 * T - 0.3636 * w);
                double d6 = 0;
                d1 = (T + d4 - 2.5 * d5) * (d2 - Math.Log(w + d5)) - d3;
                while (d1 > 0)
                {
                    d5 += 0.1;
                    d6 = d1;
                    d1 = (T + d4 - 2.5 * d5) * (d2 - Math.Log(w + d5)) - d3;
                }
            return 0.001 * (d5 - 0.1 * d1 / (d1 - d6));
        }
    }
}
