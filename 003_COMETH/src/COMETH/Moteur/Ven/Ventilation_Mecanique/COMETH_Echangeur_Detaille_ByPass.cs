/*
 * Combines the computed-effectiveness exchanger with bypass control. Run_System runs the base
 * step, then Calcul_T_Souf computes m_Epsilon from UA and the capacity rates through the
 * Calcul_Epsilon_Echangeur delegate, and Epsilon_ByPass decides whether that value or zero is
 * applied. The chosen value drives the supply temperature returned by T_air_out and the extract
 * temperature exposed by T_Air_Extrait. Each is scaled by the minimum capacity rate over its own
 * side's rate. Humidity is always Climat.Wesite and Q_Chaud is always 0.
 */
using System;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Echangeur_Detaille_ByPass : COMETH_System_Ventilation_Mecanique, I_COMETH_Echangeur_ByPass, I_COMETH_Echangeur, I_COMETH_Echangeur_Detaille
    {
        public List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get => m_Ventil_Specifique_Repris_Collection; set => m_Ventil_Specifique_Repris_Collection = value; }
        public double T_AN { get => m_T_AN; set => m_T_AN = value; }
        public double T_Air_Extrait { get => m_T_Air_Extrait; }
        public double Epsilon { get => m_Epsilon; set => m_Epsilon = value; }
        public double UA { get => m_UA; set => m_UA = value; }
        public double C_air_repris_rejete { get => m_C_air_repris_rejete; set => m_C_air_repris_rejete = value; }
        public double C_air_neuf { get => m_C_air_neuf; set => m_C_air_neuf = value; }
        public double T_ext_bp_hiver { get => m_T_ext_bp_hiver; set => m_T_ext_bp_hiver = value; }
        public double T_int_bp_hiver { get => m_T_int_bp_hiver; set => m_T_int_bp_hiver = value; }
        public double T_ext_bp_ete { get => m_T_ext_bp_ete; set => m_T_ext_bp_ete = value; }
        public double T_int_bp_ete { get => m_T_int_bp_ete; set => m_T_int_bp_ete = value; }
        public double Q_Chaud { get => 0; }

        public delegate double D_Calcul_Epsilon_Echangeur(double aNUT, double aC);
        /// <summary>
        /// Invoked without a null check, so it must be set before Calcul_T_Souf unless
        /// I_rafnoc_System is 1.
        /// </summary>
        public D_Calcul_Epsilon_Echangeur Calcul_Epsilon_Echangeur;
        #region protected
        protected double m_T_souf_echangeur;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Repris> m_Ventil_Specifique_Repris_Collection;
        private double m_Epsilon;
        private double m_UA;
        private double m_C_air_repris_rejete;
        private double m_C_air_neuf;
        private double m_T_ext_bp_hiver;
        private double m_T_ext_bp_ete;
        private double m_T_int_bp_hiver;
        private double m_T_int_bp_ete;
        private double m_T_AN;
        private double m_T_Air_Extrait;
        private int m_i_rafnoc_System;
        #endregion

        #region public
        #endregion

        public COMETH_Echangeur_Detaille_ByPass() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }
        public void Calcul_T_Souf()
        {
            double C_min_glob = Math.Min(Math.Abs(m_C_air_neuf), Math.Abs(m_C_air_repris_rejete));
            double R_CminCmax = C_min_glob / Math.Max(Math.Abs(m_C_air_neuf), Math.Abs(m_C_air_repris_rejete));

            double EpsPrim2_All;

            // With the flag at 1 the applied value is 0, but m_Epsilon keeps its previous value
            // and both the delegate and the bypass test are skipped.
            if (m_i_rafnoc_System == 1) EpsPrim2_All = 0;
            else
            {
                double R_NUT = m_UA / C_min_glob;
                // Must come before Epsilon_ByPass, which returns this freshly stored m_Epsilon
                // when no bypass applies. Swapping the two would apply the previous step's value.
                m_Epsilon = Calcul_Epsilon_Echangeur(R_NUT, R_CminCmax);
                EpsPrim2_All = Epsilon_ByPass();
            }
            // Example: T_AN 2, incoming 22, applied value 0.75 and C_air_neuf equal to C_min give
            // supply 2 + 0.75 × 20 = 17. With C_air_repris_rejete at twice C_min, the extract is
            // 22 - 15 × 0.5 = 14.5.
            m_T_souf_echangeur = m_T_AN + EpsPrim2_All * (base.T_air_out() - m_T_AN) * C_min_glob / m_C_air_neuf;
            m_T_Air_Extrait = base.T_air_out() - EpsPrim2_All * (base.T_air_out() - m_T_AN) * C_min_glob / Math.Abs(m_C_air_repris_rejete);
        }

        /// <summary>
        /// Counterflow relation with a separate form for aC = 1, where the general expression would
        /// be 0/0. NTU 1 with ratio 1 gives 0.5.
        /// </summary>
        public double Calcul_Epsilon_Echangeur_Contre_Courant(double aNUT, double aC)
        {
            if (aC == 1) return (aNUT / (aNUT + 1));

            else return (1 - Math.Exp(-aNUT * (1 - aC))) / (1 - aC * Math.Exp(-aNUT * (1 - aC)));
        }
        /// <summary>
        /// Parallel-flow relation: NTU 1 with ratio 1 gives (1 - e^-2) / 2 ≈ 0.43.
        /// </summary>
        public double Calcul_Epsilon_Echangeur_Courant_Parallele(double aNUT, double aC) => (1 - Math.Exp(-aNUT * (1 + aC))) / (1 + aC);
        public double Calcul_Epsilon_Echangeur_Courant_Croise(double aNUT, double aC) => 1 / ((1 / (1 - Math.Exp(-aNUT))) + (aC / (1 - Math.Exp(-aNUT * aC))) - (1 / aNUT));

        /// <summary>
        /// Mean indoor temperature weighted by Rho_Int × Qv_rep_cond across the collection. Any
        /// zone with Aut_Ch_Int not zero selects the winter thresholds. An empty collection gives
        /// NaN, every comparison fails, and m_Epsilon is returned.
        /// </summary>
        private double Epsilon_ByPass()
        {
            bool Aut_Ch_Int_Est_Un = false;

            double Temp_Mixage = 0;
            double Temp_Mixage_Diviseur = 0;
            foreach (IMoteur_Ventil_Specifique_Repris Zone_Par_Repris in m_Ventil_Specifique_Repris_Collection)
            {
                Temp_Mixage += Zone_Par_Repris.Temp_Int * Zone_Par_Repris.Rho_Int * Zone_Par_Repris.Qv_rep_cond;
                Temp_Mixage_Diviseur += Zone_Par_Repris.Rho_Int * Zone_Par_Repris.Qv_rep_cond;

                if (Zone_Par_Repris.Aut_Ch_Int != 0) Aut_Ch_Int_Est_Un = true;
            }
            double Temp_moyenne_int_mixee = Temp_Mixage / Temp_Mixage_Diviseur;
            
            // Unlike the fixed-effectiveness bypass exchanger, the first test compares the mean
            // indoor temperature with the outdoor temperature rather than with T_AN. Zero is
            // returned only when indoor is above outdoor, outdoor is above the outdoor threshold,
            // and indoor is above the indoor threshold.
            if (Aut_Ch_Int_Est_Un)
            {
                //hiver
                return (Temp_moyenne_int_mixee > Climat.Theta_ext.Valeur && Climat.Theta_ext.Valeur > m_T_ext_bp_hiver && Temp_moyenne_int_mixee > m_T_int_bp_hiver) ? 0 : m_Epsilon;
            }

            //ete
            return (Temp_moyenne_int_mixee > Climat.Theta_ext.Valeur && Climat.Theta_ext.Valeur > m_T_ext_bp_ete && Temp_moyenne_int_mixee > m_T_int_bp_ete) ? 0 : m_Epsilon;
        }


        public override double T_air_out() => m_T_souf_echangeur;

        public override double T_air_in_Prev_Comp() => base.T_air_out();

        public override double W_air_out() => Climat.Wesite.Valeur;

        public int I_rafnoc_System { get => m_i_rafnoc_System; set => m_i_rafnoc_System = value; }
    }
}
