/*
 * Models an extract fan stage fed by several extract ducts. Run_System runs the base step, then
 * computes the temperature of the collected air after heat exchange through each duct wall and
 * after fan heating. It computes the humidity as a mass-flow-weighted mean of the indoor
 * humidities. Calcul_Conso_System adds the fan power C_vent to the extract auxiliary entry.
 */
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

            // The Aux_Ven_Repris key must already exist in the base dictionary, because += reads
            // it first.
            Conso_ventil[RT_Poste_Conso_Ventil.Aux_Ven_Repris] += m_C_vent;

            return Conso_ventil;
        }

        private void Calcul_T_air_repris()
        {
            double lR_Superficielle = 0.02;
            double lSomme_T_Rho_Qm = 0.0;
            double lSomme_Rho_Qm = 0.0;
            double lT_Melange = 0.0;
            double lSomme_Qv_T = 0.0;
            double qm_rep_total = 0.0;
            double lQv_Fuites = 0.0;

            // The first pass gathers totals over all ducts: room flow times indoor temperature,
            // room flow, and leakage flow Qv_rep_cond − Qv_rep.
            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris lVentil_Repris in m_Ventil_Specifique_Repris_Collection)
            {
                lSomme_Qv_T += lVentil_Repris.Qv_rep * lVentil_Repris.Temp_Int;
                qm_rep_total += lVentil_Repris.Qv_rep;
                lQv_Fuites += lVentil_Repris.Qv_rep_cond - lVentil_Repris.Qv_rep;
            }

            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris lVentil_Repris in m_Ventil_Specifique_Repris_Collection)
            {
                double lA_Cond = (1.0 - lVentil_Repris.Ratfuitevc) * lVentil_Repris.A_cond_rep;
                // Wall area is reduced by the Ratfuitevc share, and a fixed surface resistance of
                // 0.02 is added to the duct resistance.
                double lUA_Cond = lA_Cond / (lVentil_Repris.R_rep + lR_Superficielle);
                // Air around the duct: b = 0 uses the indoor temperature, b = 1 the outdoor
                // temperature, and values in between blend them.
                double lT_Ambiance_Conduit = (1.0 - m_b) * lVentil_Repris.Temp_Int + m_b * Climat.Theta_ext.Valeur;
                double qm_rep_cond = lVentil_Repris.Qv_rep_cond;
                // Mixes all room air with the leakage taken at this duct's surrounding
                // temperature. Example: one duct with Qv_rep 0.1 at 20, Qv_rep_cond 0.12 and
                // surroundings at 10 gives (2 + 0.2) / 0.12 ≈ 18.33.
                lT_Melange = (lSomme_Qv_T + (1.0 - lVentil_Repris.Ratfuitevc * 0.0) * lQv_Fuites * lT_Ambiance_Conduit) / (qm_rep_total + (1.0 - lVentil_Repris.Ratfuitevc * 0.0) * lQv_Fuites);
                // The outlet moves toward the surroundings by 1 − exp(−UA / (1006 × ρ × flow)), so
                // a larger UA or a smaller flow pulls it closer.
                double lT_Sortie_Conduit = lT_Melange - (lT_Melange - lT_Ambiance_Conduit) * (1.0 - Math.Exp(-lUA_Cond / (1006.0 * Math.Abs(lVentil_Repris.Rho_Int * qm_rep_cond))));
                lSomme_T_Rho_Qm += lT_Sortie_Conduit * lVentil_Repris.Rho_Int * qm_rep_cond;
                lSomme_Rho_Qm += lVentil_Repris.Rho_Int * qm_rep_cond;
            }
            // Mass-flow-weighted mean over the ducts; an empty collection gives NaN (0/0).
            m_T_extr1 = lSomme_T_Rho_Qm / lSomme_Rho_Qm;
            // Fan heating is 80% of C_vent divided by 1006 × total mass flow; for example, C_vent
            // 100 and 0.4 give about 0.2 K.
            m_T_extr2 = m_T_extr1 + 0.8 * m_C_vent / (1006.0 * Math.Abs(lSomme_Rho_Qm));
        }

        private void Calcul_W_air_repris()
        {
            double lSomme_W_Rho_Qm = 0.0;
            double lSomme_Rho_Qm = 0.0;
            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Repris lVentil_Repris in m_Ventil_Specifique_Repris_Collection)
            {
                lSomme_W_Rho_Qm += lVentil_Repris.W_Int * lVentil_Repris.Rho_Int * lVentil_Repris.Qv_rep_cond;
                lSomme_Rho_Qm += lVentil_Repris.Rho_Int * lVentil_Repris.Qv_rep_cond;
            }
            // Humidity is weighted by ρ × Qv_rep_cond, the same weights used for temperature.
            m_W_air_out = lSomme_W_Rho_Qm / lSomme_Rho_Qm;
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
