/*
 * Distributes supply air to each zone entry in the collection, changing its temperature through
 * duct exchange with a surrounding temperature. For every entry it computes an outlet temperature
 * that decays exponentially toward that surrounding value. It then writes the temperature, the
 * unchanged humidity and a recomputed density back into the entry before calling
 * Calcul_Massique_Specifique on it. m_T_souf2 keeps only the last entry's result.
 */
using System;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Dispatcheur_Soufflage : COMETH_System_Ventilation_Mecanique
    {
        private const double ToM3h = 3600;
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }
        public double b { get => m_b; set => m_b = value; }
        public double T_souf2 { get => m_T_souf2; }

        #region protected
        protected double m_T_souf2;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;
        private double m_b;
        #endregion

        #region public
        #endregion

        public COMETH_Dispatcheur_Soufflage() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_air_souffle();
        }
        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }

        private void Calcul_T_air_souffle()
        {
            double R_global = 0.02;
            foreach (IMoteur_Ventil_Specifique_Souffle loc_par_soufflage in m_Ventil_Specifique_Soufflage_Collection)
            {
                // The surrounding temperature blends zone and outdoor temperatures: b = 0 uses the
                // zone only, and b = 1 uses outdoors only.
                double Temp_Int_1 = (1 - m_b) * loc_par_soufflage.Temp_Int + m_b * Climat.Theta_ext.Valeur;
                double Aj_1 = (1 - loc_par_soufflage.Ratfuitevc) * loc_par_soufflage.A_cond_souf;
                // The coefficient is the non-leaking area divided by the duct resistance plus the
                // fixed 0.02.
                double UAj_1 = Aj_1 / (loc_par_soufflage.R_souf + R_global);
                // Example: incoming 16, surrounding 20 and exponent 0.1 give 16 + 4 × (1 - e^-0.1)
                // ≈ 16.38. The exponent uses Rho_Souff from the previous call, because it is only
                // updated below. With zero flow and positive UA the exponent is -∞, so the result
                // equals the surrounding temperature.
                m_T_souf2 = base.T_air_out() - (base.T_air_out() - Temp_Int_1) * (1 - Math.Exp(-UAj_1 / (1006 * loc_par_soufflage.Rho_Souff * loc_par_soufflage.Qv_souf_cond)));

                loc_par_soufflage.Temp_Souff = m_T_souf2;
                loc_par_soufflage.W_Souff = base.W_air_out();
                loc_par_soufflage.Rho_Souff = (350.4 / (273 + m_T_souf2));

                // Called last, once Temp_Souff, W_Souff and Rho_Souff hold the new values.
                loc_par_soufflage.Calcul_Massique_Specifique();
            }
        }

        public override double T_air_in_Prev_Comp() => base.T_air_out();



    }
}
