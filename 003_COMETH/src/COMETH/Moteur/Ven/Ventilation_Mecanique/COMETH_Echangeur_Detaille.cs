/*
 * Simulates a heat-recovery exchanger whose effectiveness is computed each step from UA and the
 * two capacity rates through a pluggable effectiveness function. Run_System runs the base step,
 * then Calcul_T_Souf derives the number of transfer units and the capacity ratio. It stores the
 * effectiveness in m_Epsilon and applies it to the supply and extract temperatures. Three
 * effectiveness relations are provided for assignment to Calcul_Epsilon_Echangeur.
 */
using System;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Echangeur_Detaille : COMETH_System_Ventilation_Mecanique, I_COMETH_Echangeur, I_COMETH_Echangeur_Detaille
    {
        public double T_AN { get => m_T_AN; set => m_T_AN = value; }
        public double T_Air_Extrait { get => m_T_Air_Extrait; }
        public double Epsilon { get => m_Epsilon; set => m_Epsilon = value; }
        public double UA { get => m_UA; set => m_UA = value; }
        public double C_air_repris_rejete { get => m_C_air_repris_rejete; set => m_C_air_repris_rejete = value; }
        public double C_air_neuf { get => m_C_air_neuf; set => m_C_air_neuf = value; }
        public double Q_Chaud { get => 0; }

        public delegate double D_Calcul_Epsilon_Echangeur(double aNUT, double aC);
        /// <summary>
        /// Must be assigned before Calcul_T_Souf runs unless I_rafnoc_System is 1, because it is
        /// invoked without a null check.
        /// </summary>
        public D_Calcul_Epsilon_Echangeur Calcul_Epsilon_Echangeur;

        #region protected
        protected double m_T_souf_echangeur;
        #endregion
        #region private 
        private double m_Epsilon;
        private double m_UA;
        private double m_C_air_repris_rejete;
        private double m_C_air_neuf;
        private double m_T_AN;
        private double m_T_Air_Extrait;
        private int m_i_rafnoc_System;
        #endregion

        #region public
        #endregion

        public COMETH_Echangeur_Detaille() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            var Conso_Souffle = base.Calcul_Conso_System();

            return Conso_Souffle;
        }

        public void Calcul_T_Souf()
        {
            double C_min_glob = Math.Min(Math.Abs(m_C_air_neuf), Math.Abs(m_C_air_repris_rejete));
            // Capacity ratio in [0, 1], built from absolute values so that either rate may be
            // stored with a sign.
            double R_CminCmax = C_min_glob / Math.Max(Math.Abs(m_C_air_neuf), Math.Abs(m_C_air_repris_rejete));

            // Flag 1 forces zero effectiveness and overwrites m_Epsilon, so Epsilon then reads 0.
            if (m_i_rafnoc_System == 1) m_Epsilon = 0.0;
            else
            {
                double R_NUT = m_UA / C_min_glob;
                m_Epsilon = Calcul_Epsilon_Echangeur(R_NUT, R_CminCmax);
            }
            
            // Each side is scaled by C_min over its own rate. Example: T_AN 0, incoming 20,
            // effectiveness 0.8, C_air_neuf 1 (the minimum) and C_air_repris_rejete 1.25 give
            // supply 16 and extract 20 - 16 × 0.8 = 7.2. Here C_air_neuf is used with its sign,
            // while the extract rate goes through its absolute value.
            m_T_souf_echangeur = m_T_AN + m_Epsilon * (base.T_air_out() - m_T_AN) * C_min_glob / m_C_air_neuf;
            m_T_Air_Extrait = base.T_air_out() - m_Epsilon * (base.T_air_out() - m_T_AN) * C_min_glob / Math.Abs(m_C_air_repris_rejete);

        }
        /// <summary>
        /// Counterflow effectiveness–NTU relation. aC = 1 needs its own form because the general
        /// one becomes 0/0. Example: NTU 2 with ratio 0.5 gives 0.632 / 0.816 ≈ 0.77, and NTU 2
        /// with ratio 1 gives 2/3.
        /// </summary>
        public double Calcul_Epsilon_Echangeur_Contre_Courant(double aNUT, double aC)
        {
            if (aC == 1) return (aNUT / (aNUT + 1));

            else return (1 - Math.Exp(-aNUT * (1 - aC))) / (1 - aC * Math.Exp(-aNUT * (1 - aC)));
        }
        /// <summary>
        /// Parallel-flow relation: NTU 2 with ratio 0.5 gives (1 - e^-3) / 1.5 ≈ 0.63.
        /// </summary>
        public double Calcul_Epsilon_Echangeur_Courant_Parallele(double aNUT, double aC) => (1 - Math.Exp(-aNUT * (1 + aC))) / (1 + aC);
        public double Calcul_Epsilon_Echangeur_Courant_Croise(double aNUT, double aC) => 1 / ((1 / (1 - Math.Exp(-aNUT))) + (aC / (1 - Math.Exp(-aNUT * aC))) - (1 / aNUT));

        public override double T_air_out() => m_T_souf_echangeur;

        public override double W_air_out() => Climat.Wesite.Valeur;

        public override double T_air_in_Prev_Comp() => base.T_air_out();

        public int I_rafnoc_System { get => m_i_rafnoc_System; set => m_i_rafnoc_System = value; }

    }
}
