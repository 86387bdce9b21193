/*
 * Natural ventilation extraction whose flows come straight from Qv_rep_dep and Qv_rep_fuite, set
 * through properties, with no schedule, group or rafnoc logic; its mass flow is added to the
 * shared total like the other outlets.
 */
using RE2020.Extensions;
using COMETH.Moteur.Ven.Bouche_Conduit;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    internal class COMETH_Ventil_Specifique_Repris_Ven_Nat:COMETH_Ventil_Specifique_Base_Repris, IMoteur_Ventil_Specifique_Repris
    {
        protected double m_Qv_rep_dep;
        protected double m_Qv_rep_fuite;
        protected double m_C_vent_Qv;

        public double Qv_rep_max { get; set; }

        public COMETH_Ventil_Specifique_Repris_Ven_Nat()
        {
        }

        public double Qv_rep_dep
        {
            get { return m_Qv_rep_dep; }
            set { m_Qv_rep_dep = value; }
        }

        public double Qv_rep_fuite
        {
            get { return m_Qv_rep_fuite; }
            set { m_Qv_rep_fuite = value; }
        }

        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        public void Calcul_Debits_Volumiques()
        {
            // Example: dep 100, fuite 20 and m_Ratfuitevc 0.5 give 110 here and 120 for the cond
            // flow.
            m_Qv_rep = m_Qv_rep_dep + m_Ratfuitevc * m_Qv_rep_fuite;
            m_Qv_rep_cond = m_Qv_rep_dep + m_Qv_rep_fuite; 
        }

        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }
    }
}
