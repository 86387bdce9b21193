using COMETH.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Ventilateur_Extraction : COMETH_System_Ventilation_Mecanique
    {
        private const double ToM3h = 3600.0;

        List<RE2020.Extensions.IMoteur_Ventil_Specifique_Repris> m_Ventil_Specifique_Repris_Collection;

        private double m_b;
        protected double m_T_extr1;
        protected double m_T_extr2;
        protected double m_W_air_out;
        protected double m_C_vent;

        public List<RE2020.Extensions.IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get => m_Ventil_Specifique_Repris_Collection; set => m_Ventil_Specifique_Repris_Collection = value; }
        public double b { get => m_b; set => m_b = value; }
        public double T_extr1 => m_T_extr1;
        public double T_extr2 => m_T_extr2;
        public double C_vent { get => m_C_vent; set => m_C_vent = value; }

        public COMETH_Ventilateur_Extraction() : base(null)
        {
        }

        public override void Run_System()
        {
            base.Run_System();

            Calcul_T_air_repris();
            Calcul_W_air_repris();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Conso_ventil = base.Calcul_Conso_System();

            Conso_ventil[RT_Poste_Conso_Ventil.Aux_Ven_Repris] += m_C_vent;

            return Conso_ventil;
        }

        private void Calcul_T_air_repris()
        {
            double d1 = 0.02;
            double d2 = 0.0;
            double d3 = 0.0;
            double d4 = 0.0;
            double d5 = 0.0;
            double qm_rep_total = 0.0;
            double d7 = 0.0;

            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris data1 in m_Ventil_Specifique_Repris_Collection)
            {
                d5 += data1.Qv_rep * data1.Temp_Int;
                qm_rep_total += data1.Qv_rep;
                d7 += data1.Qv_rep_cond - data1.Qv_rep;
            }

            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris data2 in m_Ventil_Specifique_Repris_Collection)
            {
                double d9 = (1.0 - data2.Ratfuitevc) * data2.A_cond_rep;
                double d10 = d9 / (data2.R_rep + d1);
                double d11 = (1.0 - m_b) * data2.Temp_Int + m_b * Climat.Theta_ext.Valeur;
                double qm_rep_cond = data2.Qv_rep_cond;
                d4 = (d5 + (1.0 - data2.Ratfuitevc * 0.0) * d7 * d11) / (qm_rep_total + (1.0 - data2.Ratfuitevc * 0.0) * d7);
                double d13 = d4 - (d4 - d11) * (1.0 - Math.Exp(-d10 / (1006.0 * Math.Abs(data2.Rho_Int * qm_rep_cond))));
                d2 += d13 * data2.Rho_Int * qm_rep_cond;
                d3 += data2.Rho_Int * qm_rep_cond;
            }
            m_T_extr1 = d2 / d3;
            m_T_extr2 = m_T_extr1 + 0.8 * m_C_vent / (1006.0 * Math.Abs(d3));
        }

        private void Calcul_W_air_repris()
        {
            double d1 = 0.0;
            double d2 = 0.0;
            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris data in m_Ventil_Specifique_Repris_Collection)
            {
                d1 += data.W_Int * data.Rho_Int * data.Qv_rep_cond;
                d2 += data.Rho_Int * data.Qv_rep_cond;
            }
            m_W_air_out = d1 / d2;
        }

        public override double T_air_out()
        {
            return m_T_extr2;
        }

        public override double W_air_out()
        {
            return m_W_air_out;
        }

        public override double T_air_in_Prev_Comp()
        {
            return base.T_air_in_Prev_Comp();
        }
    }
}
