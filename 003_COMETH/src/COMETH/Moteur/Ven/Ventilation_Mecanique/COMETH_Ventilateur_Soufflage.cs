/*
 * Models a supply fan stage. Run_System runs the base step, then warms the base outlet temperature
 * by fan heat spread over the total supply mass flow of the attached supply ducts. Humidity passes
 * through from the base. Calcul_Conso_System adds C_vent to the supply auxiliary entry, which must
 * already be in the base dictionary.
 */
using COMETH.Extensions;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Ventilateur_Soufflage : COMETH_System_Ventilation_Mecanique
    {
        private const double ToM3h = 3600.0;

        List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;

        protected double m_T_souf1;
        protected double m_C_vent;

        public List<RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }
        public double T_souf1 => m_T_souf1;
        public double C_vent { get => m_C_vent; set => m_C_vent = value; }

        public COMETH_Ventilateur_Soufflage() : base(null)
        {
        }

        public override void Run_System()
        {
            base.Run_System();

            Calcul_T_air_souffle();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Conso_ventil = base.Calcul_Conso_System();

            Conso_ventil[RT_Poste_Conso_Ventil.Aux_Ven_Souffle] += m_C_vent;

            return Conso_ventil;
        }

        private void Calcul_T_air_souffle()
        {
            double qm_souf_total = 0.0;
            foreach (RE2020.Extensions.IMoteur_Ventil_Specifique_Souffle data in m_Ventil_Specifique_Soufflage_Collection)
            {
                qm_souf_total += data.Rho_Souff * data.Qv_souf_cond;
            }
            // Mass flow is the sum of ρ × Qv_souf_cond, and 80% of C_vent heats it. Example: base
            // 18, C_vent 50 and flow 0.25 give 18 + 40 / 251.5 ≈ 18.16. With no ducts or zero
            // flow, the division yields infinity, or NaN when C_vent is 0.
            m_T_souf1 = base.T_air_out() + 0.8 * m_C_vent / (1006.0 * qm_souf_total);
        }

        public override double T_air_out()
        {
            return m_T_souf1;
        }

        public override double T_air_in_Prev_Comp()
        {
            return base.T_air_out();
        }

        public override double W_air_out()
        {
            return base.W_air_out();
        }
    }
}
