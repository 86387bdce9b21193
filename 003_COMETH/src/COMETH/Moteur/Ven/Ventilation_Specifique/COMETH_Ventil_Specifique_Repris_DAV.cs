/*
 * Computes the extracted air flows of a DAV extraction outlet at each simulation step. Copy reads
 * the outlet data once and precomputes several flows: unoccupied and occupied ZN flows, a CH flow
 * and a rafnoc pair. Each comes in two forms, one with the leak flow scaled by m_Ratfuitevc and
 * one with the full leak flow. Calcul_Debits_Volumiques picks among these values using the rafnoc
 * flag, the Ivent schedule and the groups in Groupe_List, and it records whether any group needs
 * heating or cooling. Calcul_Debit_Massique then adds this outlet's mass flow to a shared total,
 * so Copy must run before the per-step calls.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Croisement;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    internal class COMETH_Ventil_Specifique_Repris_DAV : COMETH_Ventil_Specifique_Base_Repris, IMoteur_Ventil_Specifique_Repris_DAV
    {
        //List de tous les groupes associés au DAV
        private COMETH_Groupe_Collection m_Groupe_List;

        private COMETH_Croisement_Emetteur_Rc m_Croisement_Emetteur;

        /// <summary>
        /// Slot 0 holds the unoccupied flow and slot 1 the occupied flow, each with the leak flow
        /// scaled by m_Ratfuitevc.
        /// </summary>
        protected double[] m_Qv_rep_tab;
        /// <summary>
        /// Three slots, unlike m_Qv_rep_tab: 0 and 1 are the ZN unoccupied and occupied flows, 2 is
        /// the CH flow, each with the full leak flow added.
        /// </summary>
        protected double[] m_Qv_rep_cond_tab;

        private bool m_Is_En_Besoin_Chaud;
        private bool m_Is_En_Besoin_Froid;

        private double m_Qv_rep_CH_cond;
        private double m_Qv_rep_ZN_cond;

        /// <summary>
        /// Time step seen by the previous Calcul_Debits_Volumiques call; it starts at 0, so the
        /// first call reads m_Ivent[0].
        /// </summary>
        private int m_TSimul_1;

        protected double m_Qv_rep_avec_rafnoc;
        private double m_Qv_rep_cond_avec_rafnoc;
        protected double m_C_vent_Qv;

        public double Qv_rep_max { get; set; }

        public COMETH_Ventil_Specifique_Repris_DAV(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
            :base(aBouche_Conduit)
        {
            m_Groupe_List = new COMETH_Groupe_Collection();
            m_Qv_rep_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            m_Qv_rep_cond_tab = new double[3];

            // Copy writes into both arrays, so it has to come after they are allocated.
            Copy(aBouche_Conduit);
        }

        public COMETH_Groupe_Collection Groupe_List
        {
            get { return m_Groupe_List; }
            set { m_Groupe_List = value; }
        }

        public COMETH_Croisement_Emetteur_Rc Croisement_Emetteur
        {
            get { return m_Croisement_Emetteur; }
            set { m_Croisement_Emetteur = value; }
        }

        public double Qv_rep_CH_cond
        {
            get { return m_Qv_rep_CH_cond; }
            set { m_Qv_rep_CH_cond = value; }
        }

        public double Qv_rep_ZN_cond
        {
            get { return m_Qv_rep_ZN_cond; }
            set { m_Qv_rep_ZN_cond = value; }
        }

        public double Qv_rep_avec_rafnoc
        {
            get { return m_Qv_rep_avec_rafnoc; }
            set { m_Qv_rep_avec_rafnoc = value; }
        }

        public double Qv_rep_cond_avec_rafnoc
        {
            get { return m_Qv_rep_cond_avec_rafnoc; }
            set { m_Qv_rep_cond_avec_rafnoc = value; }
        }

        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        public double Psys
        {
            get
            {
                // m_Croisement_Emetteur is not set by the constructor, so Croisement_Emetteur must
                // be assigned before Psys is read.
                return m_Croisement_Emetteur.Psys;
            }
        }

        public bool Is_En_Besoin_Chaud
        {
            get
            {
                return m_Is_En_Besoin_Chaud;
            }
        }

        public bool Is_En_Besoin_Froid
        {
            get
            {
                return m_Is_En_Besoin_Froid;
            }
        }

        public void Copy(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
        {
            Copie(aBouche_Conduit);

            // Example: Qrep_rafnoc 50, Qv_rep_fuites 10 and m_Ratfuitevc 0.5 give 55 here and 60
            // for the cond value below.
            m_Qv_rep_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_cond_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + aBouche_Conduit.Qv_rep_fuites;

            m_Qv_rep_cond_tab[0] = aBouche_Conduit.Qrep_rafnoc + aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_cond_tab[1] = aBouche_Conduit.Qrep_rafnoc + aBouche_Conduit.Qv_rep_fuites;

            m_Qv_rep_tab[0] = aBouche_Conduit.Qv_rep_ZN_dep_inocc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_tab[1] = aBouche_Conduit.Qv_rep_ZN_dep_occ + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;

            m_Qv_rep_cond_tab[0] = aBouche_Conduit.Qv_rep_ZN_dep_inocc + aBouche_Conduit.Qv_rep_fuites;
            m_Qv_rep_cond_tab[1] = aBouche_Conduit.Qv_rep_ZN_dep_occ + aBouche_Conduit.Qv_rep_fuites;

            m_Qv_rep_cond_tab[2] = aBouche_Conduit.Qv_rep_CH_dep + aBouche_Conduit.Qv_rep_fuites;
            Qv_rep_max = aBouche_Conduit.Qv_rep_CH_dep;

            // An exact zero flow becomes a tiny negative value and the leak term is dropped; it is
            // scaled by m_Ratfuitevc only when that is nonzero, so 0.5 gives -5e-7 while the cond
            // slot gets -1e-6.
            if (aBouche_Conduit.Qv_rep_ZN_dep_inocc == 0)
            {
                if(m_Ratfuitevc != 0) m_Qv_rep_tab[0] = m_Ratfuitevc * -Math.Pow(10, -6);
                else m_Qv_rep_tab[0] = -Math.Pow(10, -6);
                
                m_Qv_rep_cond_tab[0] = -Math.Pow(10, -6);
            }
            if (aBouche_Conduit.Qv_rep_ZN_dep_occ == 0)
            {
                if (m_Ratfuitevc != 0) m_Qv_rep_tab[1] = m_Ratfuitevc * -Math.Pow(10, -6);
                else m_Qv_rep_tab[1] = -Math.Pow(10, -6);
                m_Qv_rep_cond_tab[1] = -Math.Pow(10, -6);
            }
            // The CH slot follows the same zero rule but has no scaled counterpart.
            if (aBouche_Conduit.Qv_rep_CH_dep == 0) m_Qv_rep_cond_tab[2] = -Math.Pow(10, -6);
            m_Index_Systeme_Mecanique = aBouche_Conduit.Index_Systeme_Mecanique;
        }

        public void Calcul_Debits_Volumiques()
        {
            // With rafnoc active, the schedule and groups are ignored, and the need flags,
            // m_Ven_State and m_TSimul_1 keep their previous values.
            if (I_rafnoc_active == 1)
            {
                m_Qv_rep = m_Qv_rep_avec_rafnoc;
                m_Qv_rep_cond = m_Qv_rep_cond_avec_rafnoc;
            }
            else
            {
                m_Ven_State = 0;
                m_Is_En_Besoin_Chaud = false;
                m_Is_En_Besoin_Froid = false;
                // Every group is scanned with no early exit, so the heating and cooling flags
                // become true if any group needs them; an empty list leaves the state at 0 and
                // both flags false.
                foreach (COMETH_Groupe groupe in Groupe_List)
                {
                    // Reads as (previous step Ivent 0 and the group in need) or the group in
                    // relance, so a relance alone is enough.
                    if (m_Ivent[m_TSimul_1] == 0
                        && groupe.Croisement_Emetteur_Rc.Is_En_Besoin
                        || groupe.Relance.Irelance)
                    { 
                        m_Ven_State = 1;
                    }   
                    if (groupe.Croisement_Emetteur_Rc.Is_En_Besoin_Chaud) m_Is_En_Besoin_Chaud = true;
                    if (groupe.Croisement_Emetteur_Rc.Is_En_Besoin_Froid) m_Is_En_Besoin_Froid = true;
                }
                int TSimul = this.Cadenceur.T_Simul.Valeur;

                // Only the current Ivent value picks the flow slots; a group trigger raises
                // m_Ven_State but still leaves slot 0 in use when Ivent is 0.
                if (m_Ivent[TSimul] == 1)
                {
                    m_Qv_rep = m_Qv_rep_tab[1];
                    m_Qv_rep_ZN_cond = m_Qv_rep_cond_tab[1];
                    m_Qv_rep_CH_cond = m_Qv_rep_cond_tab[2];
                    m_Ven_State = 1;
                }
                else
                {
                    m_Qv_rep_ZN_cond = m_Qv_rep_cond_tab[0];
                    m_Qv_rep = m_Qv_rep_tab[0];
                    m_Qv_rep_CH_cond = m_Qv_rep_cond_tab[2];
                }
                // The single cond flow handed to the base class is the ZN one; the CH value stays
                // in its own property.
                m_Qv_rep_cond = m_Qv_rep_ZN_cond;
                m_TSimul_1 = TSimul;
            }
        }
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Adds rather than assigns. Qmaj is scaled by (1 + W) / (1 + W * 28.976 / 18) with W =
            // m_W_Int, so W = 0.01 gives about 0.994 times Qmaj.
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }
    }
}
