/*
 * Wraps another exchanger with frost protection. Calcul_T_Souf raises the fresh-air temperature
 * fed to the wrapped exchanger just enough to hold its extract side at T_sec_h_rep_LIM. It then
 * runs that exchanger and takes its supply and extract temperatures as its own. Epsilon reads and
 * writes the wrapped exchanger's value. Calcul_Conso_System, which must follow Run_System, reports
 * the heat for the raise as Q_Chaud and adds P_elec_ech to the supply auxiliaries.
 */
using System;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Echangeur_Securite_Antigel : COMETH_System_Ventilation_Mecanique, I_COMETH_Echangeur_Antigel, I_COMETH_Echangeur
    {
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Souffle_Collection { get => m_Ventil_Specifique_Souffle_Collection; set => m_Ventil_Specifique_Souffle_Collection = value; }
        public I_COMETH_Echangeur Echangeur { get => m_Echangeur; set => m_Echangeur = value; }
        public double Q_Chaud { get => m_Q_Chaud; }
        public double P_elec_ech { get => m_P_elec_ech; set => m_P_elec_ech = value; }
        public double T_sec_h_rep_LIM { get => m_T_sec_h_rep_LIM; set => m_T_sec_h_rep_LIM = value; }
        public double T_AN { get => m_T_AN; set => m_T_AN = value; }
        public double T_Air_Extrait { get => m_T_Air_Extrait; }
        public double T_e_ech_min { get => m_T_e_ech_min; }
        public double Epsilon { get => m_Echangeur.Epsilon; set => m_Echangeur.Epsilon = value; }
        public double Qm_air_neuf { get => m_Qm_air_neuf; set => m_Qm_air_neuf = value; }

        #region protected
        protected double m_T_e_ech_min;
        protected double m_T_souf_ag;
        protected double m_T_sec_h_rep_LIM;
        protected double m_P_elec_ech;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Souffle_Collection;
        private I_COMETH_Echangeur m_Echangeur;
        private double m_T_AN;
        private double m_T_Air_Extrait;
        private double m_Qm_air_neuf;
        private double m_T_Out;
        private double m_Q_Chaud;
        #endregion

        #region public
        #endregion

        public COMETH_Echangeur_Securite_Antigel() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_Souf();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            var Conso_Souffle = base.Calcul_Conso_System();
            // Zero when no raise was needed. Example: Qm_air_neuf 0.5 with T_AN -5 raised to 0
            // gives 1006 × 0.5 × 5 = 2515.
            m_Q_Chaud = 1006 * m_Qm_air_neuf * Math.Max(0, (m_T_souf_ag - m_T_AN));
            // The base dictionary must already hold the Aux_Ven_Souffle key, because += on a
            // missing key throws KeyNotFoundException.
            Conso_Souffle[RT_Poste_Conso_Ventil.Aux_Ven_Souffle] += m_P_elec_ech;
            return Conso_Souffle;
        }

        public void Calcul_T_Souf()
        {
            // Fresh-air inlet temperature that puts a fixed-effectiveness extract side at the
            // limit. Example: incoming 20, limit 5 and effectiveness 0.75 give 20 - 15 / 0.75 = 0,
            // and the extract is then 20 - 0.75 × 20 = 5. With effectiveness 0 and the limit below
            // the incoming value the result is -∞, so no raise follows.
            m_T_e_ech_min = base.T_air_out() + ((m_T_sec_h_rep_LIM - base.T_air_out()) / m_Echangeur.Epsilon);
            // Only raises the temperature: T_AN -5 becomes 0, while T_AN 3 stays 3.
            m_T_souf_ag = Math.Max(m_T_AN, m_T_e_ech_min);

            // Overwrites the wrapped exchanger's T_AN on every call, so values set on it directly
            // are replaced.
            m_Echangeur.T_AN = m_T_souf_ag;
            // Holds the base value while the wrapped exchanger runs, then is replaced by its
            // supply result.
            m_T_Out = base.T_air_out();
            m_Echangeur.Calcul_T_Souf();

            m_T_Out = m_Echangeur.T_air_out();
            m_T_Air_Extrait = m_Echangeur.T_Air_Extrait;
        }

        public override double T_air_out() => m_T_Out;

        public override double W_air_out() => Climat.Wesite.Valeur;

        public override double T_air_in_Prev_Comp() => base.T_air_out();


        public int I_rafnoc_active { get => m_i_rafnoc_active; set => m_i_rafnoc_active = value; }

        public int I_rafnoc_System { get; set; }
    }
}
