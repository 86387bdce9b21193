/*
 * Simulates a heat-recovery exchanger with a fixed effectiveness that drops to zero under set
 * conditions. Run_System runs the base step, then Calcul_T_Souf picks an effectiveness through
 * Epsilon_ByPass. It applies that value both to the supply side, starting from T_AN, and to the
 * extract side, starting from base.T_air_out(). T_air_out returns the supply result, humidity is
 * always the outdoor value Climat.Wesite, and Q_Chaud is always 0.
 */
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Echangeur_ByPass : COMETH_System_Ventilation_Mecanique, I_COMETH_Echangeur_ByPass, I_COMETH_Echangeur
    {
        public List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get => m_Ventil_Specifique_Repris_Collection; set => m_Ventil_Specifique_Repris_Collection = value; }
        public double T_AN { get => m_T_AN; set => m_T_AN = value; }
        public double T_Air_Extrait { get => m_T_Air_Extrait; }
        public double Epsilon { get => m_Epsilon; set => m_Epsilon = value; }
        public double T_ext_bp_hiver { get => m_T_ext_bp_hiver; set => m_T_ext_bp_hiver = value; }
        public double T_int_bp_hiver { get => m_T_int_bp_hiver; set => m_T_int_bp_hiver = value; }
        public double T_ext_bp_ete { get => m_T_ext_bp_ete; set => m_T_ext_bp_ete = value; }
        public double T_int_bp_ete { get => m_T_int_bp_ete; set => m_T_int_bp_ete = value; }
        public double Q_Chaud { get => 0; }

        #region protected
        protected double m_T_souf_echangeur;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Repris> m_Ventil_Specifique_Repris_Collection;
        private double m_Epsilon;
        private double m_T_ext_bp_hiver;
        private double m_T_ext_bp_ete;
        private double m_T_int_bp_hiver;
        private double m_T_int_bp_ete;
        private double m_T_AN;
        private double m_T_Air_Extrait;
        private int m_i_rafnoc_system;
        #endregion

        #region public
        #endregion

        public COMETH_Echangeur_ByPass() : base(null) { }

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
            // Evaluated before the flag check, so the zone loop runs even when I_rafnoc_System is
            // 1. The flag then forces zero effectiveness.
            double Eps2_All = Epsilon_ByPass();
            if (m_i_rafnoc_system == 1) Eps2_All = 0;

            // Both sides shift by the same amount. Example: T_AN 5, incoming 21 and effectiveness
            // 0.7 give supply 5 + 0.7 × 16 = 16.2 and extract 21 - 11.2 = 9.8. With effectiveness
            // 0, supply equals T_AN and extract equals the incoming value.
            m_T_souf_echangeur = m_T_AN + (Eps2_All * (base.T_air_out() - m_T_AN));
            m_T_Air_Extrait = base.T_air_out() - Eps2_All * (base.T_air_out() - m_T_AN);
        }

        /// <summary>
        /// Returns 0 or m_Epsilon. The mean indoor temperature weights each zone entry's Temp_Int
        /// by its Rho_Int × Qv_rep_cond.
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
                // One zone with Aut_Ch_Int not zero is enough to select the winter thresholds for
                // the whole exchanger.
                if (Zone_Par_Repris.Aut_Ch_Int != 0) Aut_Ch_Int_Est_Un = true;
            }
            // With an empty collection this is 0/0, giving NaN. Every comparison below is then
            // false and m_Epsilon is returned.
            double Temp_moyenne_int_mixee = Temp_Mixage / Temp_Mixage_Diviseur;
            
            // Returns 0 only when all three hold: the mean indoor temperature is above T_AN,
            // outdoor is above the outdoor threshold, and indoor is above the indoor threshold.
            // Example: winter thresholds 15 and 22 with indoor 24, outdoor 18 and T_AN 16 return
            // 0.
            if (Aut_Ch_Int_Est_Un)
            {
                //hiver
                return (Temp_moyenne_int_mixee > m_T_AN && Climat.Theta_ext.Valeur > m_T_ext_bp_hiver && Temp_moyenne_int_mixee > m_T_int_bp_hiver) ? 0 : m_Epsilon;
            }

            //ete
            return (Temp_moyenne_int_mixee > m_T_AN && Climat.Theta_ext.Valeur > m_T_ext_bp_ete && Temp_moyenne_int_mixee > m_T_int_bp_ete) ? 0 : m_Epsilon;

        }


        public override double T_air_out() => m_T_souf_echangeur;

        public override double W_air_out() => Climat.Wesite.Valeur;

        public override double T_air_in_Prev_Comp() => base.T_air_out();

        public int I_rafnoc_System { get => m_i_rafnoc_system; set => m_i_rafnoc_system = value; }

    }
}
