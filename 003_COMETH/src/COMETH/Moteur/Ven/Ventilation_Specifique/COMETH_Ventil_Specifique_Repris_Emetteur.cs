/*
 * Computes the extracted air flows of an outlet tied to emitter groups at each simulation step.
 * Copy precomputes unoccupied and occupied flows and a rafnoc pair, each with the leak flow either
 * scaled by m_Ratfuitevc or taken in full. Calcul_Debits_Volumiques selects the occupied flow when
 * the current Ivent step, or any group's need or relance, calls for it. Calcul_Debit_Massique adds
 * the resulting mass flow to a shared total.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat.Groupe;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    internal class COMETH_Ventil_Specifique_Repris_Emetteur:COMETH_Ventil_Specifique_Base_Repris, IMoteur_Ventil_Specifique_Repris
    {
        //List de tous les groupes associés à la bouche d'extraction
        private COMETH_Groupe_Collection m_Groupe_List;

        /// <summary>
        /// Slot 0 holds the unoccupied flow and slot 1 the occupied flow; the array is sized by
        /// E_Mode_Fonctionnement, but Copy fills only these two slots.
        /// </summary>
        protected double[] m_Qv_rep_tab;
        protected double[] m_Qv_rep_cond_tab;
        /// <summary>
        /// Step index of the previous call, 0 before the first one.
        /// </summary>
        private int m_TSimul_1;

        protected double m_Qv_rep_avec_rafnoc;
        private double m_Qv_rep_cond_avec_rafnoc;
        protected double m_C_vent_Qv;

        public double Qv_rep_max { get; set; }

        public COMETH_Groupe_Collection Groupe_List
        {
            get { return m_Groupe_List; }
            set { m_Groupe_List = value; }
        }

        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        public COMETH_Ventil_Specifique_Repris_Emetteur(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
            :base(aBouche_Conduit)
        {
            Groupe_List = new COMETH_Groupe_Collection();
            m_Qv_rep_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            m_Qv_rep_cond_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];

            Copy(aBouche_Conduit);
        }

        public void Copy(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
        {
            Copie(aBouche_Conduit);
            m_Qv_rep_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_cond_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_tab[0] = aBouche_Conduit.Qv_rep_dep_inocc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_tab[1] = aBouche_Conduit.Qv_rep_dep_occ + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;

            m_Qv_rep_cond_tab[0] = aBouche_Conduit.Qv_rep_dep_inocc + aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_cond_tab[1] = aBouche_Conduit.Qv_rep_dep_occ + aBouche_Conduit.Qv_rep_fuites;
            // The maximum is the occupied design flow without the leak term.
            Qv_rep_max = aBouche_Conduit.Qv_rep_dep_occ;

            // Zero design flows become a tiny negative value with the leak term dropped, scaled by
            // m_Ratfuitevc when that is nonzero.
            if (aBouche_Conduit.Qv_rep_dep_inocc == 0)
            {
                if (m_Ratfuitevc != 0) m_Qv_rep_tab[0] = m_Ratfuitevc * -Math.Pow(10, -6);
                else m_Qv_rep_tab[0] = -Math.Pow(10, -6);
                m_Qv_rep_cond_tab[0] = -Math.Pow(10, -6);
            }
            if (aBouche_Conduit.Qv_rep_dep_occ == 0)
            {
                if (m_Ratfuitevc != 0) m_Qv_rep_tab[1] = m_Ratfuitevc * -Math.Pow(10, -6);
                else m_Qv_rep_tab[1] = -Math.Pow(10, -6);
                m_Qv_rep_cond_tab[1] = -Math.Pow(10, -6);
            }
            m_Index_Systeme_Mecanique = aBouche_Conduit.Index_Systeme_Mecanique;
        }

        public void Calcul_Debits_Volumiques()
        {
            if (I_rafnoc_active == 1)
            {
                m_Qv_rep = m_Qv_rep_avec_rafnoc;
                m_Qv_rep_cond = m_Qv_rep_cond_avec_rafnoc;
            }
            else
            {
                m_Ven_State = 0;
                // Stops at the first group that triggers, since only the state is needed here.
                foreach (COMETH_Groupe groupe in Groupe_List)
                {
                    // Evaluated as (previous step Ivent 0 and group in need) or relance.
                    if (m_Ivent[m_TSimul_1] == 0 && groupe.Croisement_Emetteur_Rc.Is_En_Besoin || groupe.Relance.Irelance)
                    {
                        m_Ven_State = 1;
                        break;
                    }
                }
                //Change le débit selon les besoins de chaque groupe
                int TSimul = this.Cadenceur.T_Simul.Valeur;
                // Here the group state drives the flow: Ivent 0 with no trigger gives slot 0,
                // while Ivent 1 or any trigger gives slot 1 and forces the state to 1. Example:
                // Ivent 0 now and at the previous step with one group in need selects the occupied
                // flow.
                if (m_Ivent[TSimul] == 0 && m_Ven_State == 0)
                {
                    m_Qv_rep = m_Qv_rep_tab[0];
                    m_Qv_rep_cond = m_Qv_rep_cond_tab[0];

                }
                else
                {
                    m_Qv_rep = m_Qv_rep_tab[1];
                    m_Qv_rep_cond = m_Qv_rep_cond_tab[1];
                    m_Ven_State = 1;
                }
                // Stored so that the next call tests group need against this step's Ivent value.
                m_TSimul_1 = TSimul;
            }
        }
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Adds the humidity-scaled Qmaj to the running total rather than replacing it.
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }
    }
}
