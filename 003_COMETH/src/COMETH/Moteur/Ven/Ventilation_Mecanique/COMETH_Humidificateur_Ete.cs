/*
 * Simulates a summer humidifier placed after another ventilation system (m_Systeme). Each
 * Run_System call runs the base step, then derives an hourly use fraction between 0 and 1 from the
 * indoor temperatures stored on the two previous calls. It applies that fraction to the inlet
 * air's moisture uptake to get the outlet humidity and the matching temperature drop, and finally
 * shifts its history. Settings are copied from either a double-flow unit or a DAC air-handling
 * unit through the two constructors. Aut_Fr and T_air_int_moy are supplied by the caller.
 */
using COMETH.Extensions;
using RE2020.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_Humidificateur_Ete : COMETH_System_Ventilation_Mecanique
    {
        protected E_Type_Humidification_Ete m_Type_Humidification_Ete;
        protected double m_Theta_i_base;
        protected double m_Delta_Theta_i_1;
        protected double m_Delta_Theta_i_2;
        protected double m_Rendement_Humidificateur_Ete;
        protected double m_Temperature_h_1;
        protected double m_Temperature_h_2;
        protected double m_Utilisation_h;
        protected double m_Utilisation_h_1;
        protected double m_Temperature_Out;
        protected double m_w_Out;
        protected double m_T_air_int_moy;
        protected int m_Aut_Fr;

        List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;

        public COMETH_Humidificateur_Ete(ICOMETH_VMC_Double_Flux aVMC_Double_Flux) : base(null)
        {
            m_Type_Humidification_Ete = aVMC_Double_Flux.Type_Humidification_Ete;
            m_Theta_i_base = aVMC_Double_Flux.Theta_i_base;
            m_Delta_Theta_i_1 = aVMC_Double_Flux.Delta_Theta_i_1;
            m_Delta_Theta_i_2 = aVMC_Double_Flux.Delta_Theta_i_2;
            m_Rendement_Humidificateur_Ete = aVMC_Double_Flux.Rendement_Humidificateur_Ete;
        }

        public COMETH_Humidificateur_Ete(ICOMETH_Centrale_Double_Flux_DAC aCTA_DAC) : base (null)
        {
            m_Type_Humidification_Ete = aCTA_DAC.Type_Humidification_Ete;
            m_Theta_i_base = aCTA_DAC.Theta_i_base;
            m_Delta_Theta_i_1 = aCTA_DAC.Delta_Theta_i_1;
            m_Delta_Theta_i_2 = aCTA_DAC.Delta_Theta_i_2;
            m_Rendement_Humidificateur_Ete = aCTA_DAC.Rendement_Humidificateur_Ete;
        }
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get { return m_Ventil_Specifique_Soufflage_Collection; } set { m_Ventil_Specifique_Soufflage_Collection = value; } }
        public E_Type_Humidification_Ete Type_Humidification_Ete { get { return m_Type_Humidification_Ete; } set { m_Type_Humidification_Ete = value; } }
        public double Theta_i_base { get { return m_Theta_i_base; } set { m_Theta_i_base = value; } }
        public double Delta_Theta_i_1 { get { return m_Delta_Theta_i_1; } set { m_Delta_Theta_i_1 = value; } }
        public double Delta_Theta_i_2 { get { return m_Delta_Theta_i_2; } set { m_Delta_Theta_i_2 = value; } }
        public double Rendement_Humidificateur_Ete { get { return m_Rendement_Humidificateur_Ete; } set { m_Rendement_Humidificateur_Ete = value; } }
        public double T_air_int_moy { get { return m_T_air_int_moy; } set { m_T_air_int_moy = value; } }
        public double Temperature_h_1 { get { return m_Temperature_h_1; } set { m_Temperature_h_1 = value; } }
        public double Temperature_h_2 { get { return m_Temperature_h_2; } set { m_Temperature_h_2 = value; } }
        public double Utilisation_h { get { return m_Utilisation_h; } set { m_Utilisation_h = value; } }
        public double Utilisation_h_1 { get { return m_Utilisation_h_1; } set { m_Utilisation_h_1 = value; } }
        public double Temperature_Out { get { return m_Temperature_Out; } set { m_Temperature_Out = value; } }
        public double w_Out { get { return m_w_Out; } set { m_w_Out = value; } }
        /// <summary>
        /// Returns 0 when no upstream system is attached; Calcul_Humidite_Temperature has no such
        /// guard.
        /// </summary>
        public double Temperature_In { get { return m_Systeme == null ? 0.0 : m_Systeme.T_air_out(); } }
        public double w_In { get { return m_Systeme == null ? 0 : m_Systeme.W_air_out(); } }
         

        public void Set_Aut_Fr(int aAut_Fr)
        {
            m_Aut_Fr = aAut_Fr;
        }

        /// <summary>
        /// Order matters: use is computed from the history before Stockage_Variables_Precedentes
        /// overwrites it.
        /// </summary>
        public override void Run_System()
        {
            base.Run_System();

            Calcul_Utilisation();
            Calcul_Humidite_Temperature();
            Stockage_Variables_Precedentes();

        }

        private void Calcul_Utilisation()
        {
            // Only Aut_Fr equal to 1 allows humidification; any other value forces the use to 0
            // for this call.
            if (m_Aut_Fr == 1)
            {
                // Use is 0 at or below Theta_i_base and 1 at or above base + Delta_Theta_i_1 +
                // Delta_Theta_i_2. In between, the direction of the last temperature change picks
                // the branch, so the use can only rise while temperature rises and only fall while
                // it falls.
                if (m_Temperature_h_1 <= m_Theta_i_base)
                    m_Utilisation_h = 0.0;
                else if (m_Temperature_h_1 >= m_Theta_i_base + m_Delta_Theta_i_1 + m_Delta_Theta_i_2)
                    m_Utilisation_h = 1.0;
                else if (m_Temperature_h_1 >= m_Temperature_h_2)
                {
                    // Rising temperature that has not passed base + Delta_Theta_i_1 holds the
                    // previous use unchanged.
                    if (m_Temperature_h_1 <= m_Theta_i_base + m_Delta_Theta_i_1)
                        m_Utilisation_h = m_Utilisation_h_1;
                    else
                    {
                        // Example with base 24 and both deltas 2: h_1 = 27 after h_2 = 26 gives
                        // (27 − 26) / 2 = 0.5, kept only if above the previous use.
                        var u_deriv = (m_Temperature_h_1 - (m_Theta_i_base + m_Delta_Theta_i_1)) / m_Delta_Theta_i_2;
                        m_Utilisation_h = Math.Max(u_deriv, m_Utilisation_h_1);
                    }
                }
                else
                {
                    // Falling temperature at or above base + Delta_Theta_i_2 holds the previous
                    // use.
                    if (m_Temperature_h_1 >= m_Theta_i_base + m_Delta_Theta_i_2)
                        m_Utilisation_h = m_Utilisation_h_1;
                    else
                    {
                        // Example: h_1 = 25 with base 24 and Delta_Theta_i_2 = 2 gives (25 − 24) /
                        // 2 = 0.5, which can only lower the previous use.
                        var u_hausse = (m_Temperature_h_1 - m_Theta_i_base) / m_Delta_Theta_i_2;
                        m_Utilisation_h = Math.Min(u_hausse, m_Utilisation_h_1);
                    }
                }
            }
            else
                m_Utilisation_h = 0;
        }

        /// <summary>
        /// Requires m_Systeme to be set, since it is read here without a null check.
        /// </summary>
        private void Calcul_Humidite_Temperature()
        {
            // The exponential of the inlet temperature, scaled by 0.001, gives the saturation
            // moisture content; the efficiency then scales it into the cap w_sat.
            var w_sat_ini = 0.001 * Math.Exp(18.8161 - (4110.34 / (m_Systeme.T_air_out() + 235.0)));
            // The target adds the efficiency- and use-weighted adiabatic uptake from
            // CommonFunctions.DeltaWadiab to the inlet humidity; with use 0 it equals the inlet.
            var w_bis = m_Systeme.W_air_out() + (m_Rendement_Humidificateur_Ete * m_Utilisation_h * CommonFunctions.DeltaWadiab(m_Systeme.T_air_out(), m_Systeme.W_air_out()));
            var w_sat = w_sat_ini * m_Rendement_Humidificateur_Ete;

            // The target is capped at w_sat, but if that cap lies below the inlet humidity, the
            // inlet value is kept instead.
            if (w_sat < w_bis)
                w_bis = w_sat;
            if (w_sat < m_Systeme.W_air_out())
                w_bis = m_Systeme.W_air_out();

            var w_avant = w_bis - m_Systeme.W_air_out();
            // Evaporation cools the air by 2500 K per kg/kg of moisture added, so 0.002 kg/kg
            // gives a 5 K drop.
            var delta_temp = -2500.0 * w_avant;
            m_Temperature_Out = delta_temp + m_Systeme.T_air_out();
            m_w_Out = m_Systeme.W_air_out() + w_avant;
        }

        /// <summary>
        /// Runs after the calculations, so this call's use and indoor mean become the history read
        /// on the next call; the decision therefore lags the indoor temperature by one call.
        /// </summary>
        private void Stockage_Variables_Precedentes()
        {
            m_Temperature_h_2 = m_Temperature_h_1;
            m_Temperature_h_1 = m_T_air_int_moy;
            m_Utilisation_h_1 = m_Utilisation_h;
        }

        public override double T_air_out()
        {
            return m_Temperature_Out;
        }

        public override double W_air_out()
        {
            return m_w_Out;
        }

        /// <summary>
        /// Reports the upstream outlet temperature, that is, the air before humidification.
        /// </summary>
        public override double T_air_in_Prev_Comp()
        {
            return m_Systeme.T_air_out();
        }

    }
}
