/*
 * Adds a preheating stage on top of a mechanical ventilation system. Run_System first runs the
 * base system, then decides the supply temperature after preheating. Preheating applies only when
 * heating is allowed (Aut_Ch is 1), the outdoor temperature Climat.Theta_ext is below
 * T_ex_prechaud, and the mass flow is above 1e-5. In that case the air is raised to at least
 * T_cons_prechaud. Calcul_Conso_System then turns that temperature rise into heating power
 * Q_Chaud. Run_System must come first, because both T_air_out and Q_Chaud read the temperature it
 * stores.
 */
using RE2020.Entree.Ven;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Batterie_Prechaud : COMETH_System_Ventilation_Mecanique
    {
        private System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;
        private double m_Q_Chaud;
        protected double m_T_cons_prechaud;
        protected double m_T_ex_prechaud;
        protected double m_T_souf_prechaud;
        private double m_Qm_souf_cond;
        private int m_Aut_Ch;

        public System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        { get { return m_Ventil_Specifique_Soufflage_Collection; } set { m_Ventil_Specifique_Soufflage_Collection = value; } }
        public double Q_Chaud { get { return m_Q_Chaud; } }
        public double T_cons_prechaud { get { return m_T_cons_prechaud; } set { m_T_cons_prechaud = value; } }
        public double T_ex_prechaud { get { return m_T_ex_prechaud; } set { m_T_ex_prechaud = value; } }
        public double T_souf_prechaud { get { return m_T_souf_prechaud; } }
        public double Qm_souf_cond { get { return m_Qm_souf_cond; } set { m_Qm_souf_cond = value; } }
        public int Aut_Ch { get { return m_Aut_Ch; } set { m_Aut_Ch = value; } }

        public COMETH_Batterie_Prechaud()
        : base(null)
        {
            
        }
        public override void Run_System()
        {
            
            base.Run_System();
            // Runs after base.Run_System so that base.T_air_out() already holds the air
            // temperature before preheating, which this step compares against.
            Calcul_T_Souf_Prechaud();
        }

        public override System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            
            System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> lDictionnaire = base.Calcul_Conso_System();
            // Heating power is 1006 × Qm_souf_cond × (preheated temperature − base outlet
            // temperature). For example, with a flow of 0.5, a setpoint of 18 and base air at 10,
            // this gives 1006 × 0.5 × 8 = 4024. When preheating is not triggered, the two
            // temperatures are equal and the result is 0.
            if (m_Aut_Ch == 1)
                m_Q_Chaud = 1006 * m_Qm_souf_cond * (m_T_souf_prechaud - base.T_air_out());
            else
                m_Q_Chaud = 0;
            return lDictionnaire;

        }

        private void Calcul_T_Souf_Prechaud()
        {
            // Math.Max means the stage never cools the air. If the base outlet is 20 and the
            // setpoint is 18, the supply stays at 20.
            if (m_Aut_Ch == 1 && Climat.Theta_ext.Valeur < m_T_ex_prechaud && m_Qm_souf_cond > 0.00001)
                m_T_souf_prechaud = Math.Max(m_T_cons_prechaud, base.T_air_out());
            else
                m_T_souf_prechaud = base.T_air_out();
        }

        public override double T_air_out()
        {
            // Downstream components see the preheated temperature, which is only current after
            // Run_System.
            return m_T_souf_prechaud;
        }

        public override double W_air_out()
        {
            return base.W_air_out();
        }

        public override double T_air_in_Prev_Comp()
        {
            // Reports the temperature before preheating, taken from the base system's outlet.
            return base.T_air_out();
        }
    }
}
