/*
 * Computes the supply air flows of a mechanical supply outlet at each step. Copy precomputes
 * unoccupied and occupied flows plus a rafnoc pair. Calcul_Debits_Volumiques picks one of them
 * using the rafnoc flag or the current Ivent value, with no group logic. Calcul_Debit_Massique
 * adds the resulting mass flow to a shared total.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Ven.Bouche_Conduit;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    internal class COMETH_Ventil_Specifique_Souffle : COMETH_Ventil_Specifique_Base_Souffle, IMoteur_Ventil_Specifique_Souffle
    {
        /// <summary>
        /// Indexed directly by the Ivent value, so that value must be 0 or 1, the only slots Copy
        /// fills.
        /// </summary>
        protected double[] m_Qv_souf_tab;

        public double[] Qv_souf_cond_tab { get; set; }

        protected double m_C_vent_Qv;
        protected double m_Qv_souf_avec_rafnoc;
        private double m_Qv_souf_max;

        public double Qv_souf_cond_avec_rafnoc { get; set; }

        public COMETH_Ventil_Specifique_Souffle(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
            :base(aBouche_Conduit)
        {
            m_Qv_souf_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            Qv_souf_cond_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];

            Copy(aBouche_Conduit);
        }

        /// <summary>
        /// Leaves both arrays null; Copy writes into them, so an instance built here needs them
        /// assigned before Copy or the non-rafnoc path runs.
        /// </summary>
        public COMETH_Ventil_Specifique_Souffle()
        {
        }

        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        public void Copy(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
        {
            Copie(aBouche_Conduit);
            m_Qv_souf_avec_rafnoc = aBouche_Conduit.Qsouf_rafnoc + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;
            Qv_souf_cond_avec_rafnoc = aBouche_Conduit.Qsouf_rafnoc + aBouche_Conduit.Qv_souf_fuites;
            m_Qv_souf_tab[0] = aBouche_Conduit.Qv_souf_dep_inocc + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;
            m_Qv_souf_tab[1] = aBouche_Conduit.Qv_souf_dep_occ + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;
            // The maximum is the occupied design flow without the leak term.
            m_Qv_souf_max = aBouche_Conduit.Qv_souf_dep_occ;
            Qv_souf_cond_tab[0] = aBouche_Conduit.Qv_souf_dep_inocc + aBouche_Conduit.Qv_souf_fuites;
            Qv_souf_cond_tab[1] = aBouche_Conduit.Qv_souf_dep_occ + aBouche_Conduit.Qv_souf_fuites;
            // Zero design flows become a tiny positive value, opposite in sign to the extraction
            // outlets, scaled by m_Ratfuitevc when nonzero; for example, 0.5 gives 5e-7 and the
            // cond slot gets 1e-6.
            if (aBouche_Conduit.Qv_souf_dep_inocc == 0)
            {
                if (m_Ratfuitevc != 0) m_Qv_souf_tab[0] = m_Ratfuitevc * Math.Pow(10, -6);
                else m_Qv_souf_tab[0] = Math.Pow(10, -6);
                Qv_souf_cond_tab[0] = Math.Pow(10, -6);
            }
            if (aBouche_Conduit.Qv_souf_dep_occ == 0)
            {
                if (m_Ratfuitevc != 0) m_Qv_souf_tab[1] = m_Ratfuitevc * Math.Pow(10, -6);
                else m_Qv_souf_tab[1] = Math.Pow(10, -6);
                Qv_souf_cond_tab[1] = Math.Pow(10, -6);
            }
            m_Index_Systeme_Mecanique = aBouche_Conduit.Index_Systeme_Mecanique;
            // Of the supply types shown, only this one copies IsRelieClim from the outlet.
            m_IsRelieClim = aBouche_Conduit.IsRelieClim;
        }

        public void Calcul_Debits_Volumiques()
        {
            if (I_rafnoc_active == 1)
            {
                m_Qv_souf = m_Qv_souf_avec_rafnoc;
                m_Qv_souf_cond = Qv_souf_cond_avec_rafnoc;
            }
            else
            {
                // The Ivent value serves both as the state and as the array index.
                m_Ven_State = m_Ivent[this.Cadenceur.T_Simul.Valeur];
                m_Qv_souf = m_Qv_souf_tab[m_Ven_State];
                m_Qv_souf_cond = Qv_souf_cond_tab[m_Ven_State];
            }
        }

        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Adds the humidity-scaled Qmaj to the running total.
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }

        public double Qv_souf_max { get => m_Qv_souf_max; set => m_Qv_souf_max = value; }
    }
}
