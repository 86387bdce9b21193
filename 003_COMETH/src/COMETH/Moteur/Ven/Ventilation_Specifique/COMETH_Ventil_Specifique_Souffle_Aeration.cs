/*
 * Supply outlet for aeration whose flow is the raw design value chosen by Ivent, without a leak
 * term, a rafnoc branch or any mass-flow contribution.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Ven.Bouche_Conduit;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    internal class COMETH_Ventil_Specifique_Souffle_Aeration : COMETH_Ventil_Specifique_Base_Souffle, IMoteur_Ventil_Specifique_Souffle
    {
        protected int m_Index_Aeration;

        protected double[] m_Qv_souf_dep;

        private double m_Qv_souf_max;

        public COMETH_Ventil_Specifique_Souffle_Aeration(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
            :base(aBouche_Conduit)
        {
            // Copy fills only slots 0 and 1, so Ivent must be 0 or 1.
            m_Qv_souf_dep = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];

            Copy(aBouche_Conduit);
        }

        public int Index_Aeration
        {
            get { return m_Index_Aeration; }
            set { m_Index_Aeration = value; }
        }

        public double Qv_souf_max { get => m_Qv_souf_max; set => m_Qv_souf_max = value; }

        /// <summary>
        /// Always reads 0 and discards any value written.
        /// </summary>
        public double C_vent_Qv { get => 0; set {  } }

        public void Copy(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
        {
            Copie(aBouche_Conduit);
            m_Qv_souf_dep[0] = aBouche_Conduit.Qv_souf_dep_inocc;
            m_Qv_souf_dep[1] = aBouche_Conduit.Qv_souf_dep_occ;
            m_Qv_souf_max = aBouche_Conduit.Qv_souf_dep_occ;
            m_Index_Aeration = aBouche_Conduit.Index_Aeration;
        }

        public void Calcul_Debits_Volumiques()
        {
                // There is no rafnoc check here: the schedule alone decides, and the cond flow
                // equals the actual flow.
                m_Ven_State = m_Ivent[this.Cadenceur.T_Simul.Valeur];

                m_Qv_souf = m_Qv_souf_dep[m_Ven_State];
                m_Qv_souf_cond = m_Qv_souf;
        }

        /// <summary>
        /// Contributes nothing to the shared mass-flow total.
        /// </summary>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
        }
    }
}
