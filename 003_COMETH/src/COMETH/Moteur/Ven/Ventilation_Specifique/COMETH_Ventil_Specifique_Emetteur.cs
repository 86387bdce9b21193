using Math_GARTARA;
using COMETH.Moteur.Ven.Bouche_Conduit;
using RE2020.Extensions;
using COMETH.Moteur.Cad;
using COMETH.Moteur.Bat.Groupe;
using static Math_GARTARA.COMETH_Math_GARTARA;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    /// <summary>
    /// Ventilation spécifique d'Emetteur soufflages
    /// </summary>
    class COMETH_Ventil_Specifique_Souffle_Emetteur :
        COMETH_Ventil_Specifique_Base_Souffle,IMoteur_Ventil_Specifique_Souffle
    {
        private COMETH_Groupe_Collection m_Groupe_List;
        protected double[] m_Qv_souf_tab;
        protected double[] m_Qv_souf_cond_tab;
        protected double m_C_vent_Qv;
        private int m_TSimul_1;
        protected double m_Qv_souf_avec_rafnoc;
        private double m_Qv_souf_cond_avec_rafnoc;
        private double m_Qv_souf_max;

        /// <summary>
        /// The flow tables are sized to the number of E_Mode_Fonctionnement values before Copy
        /// fills them by mode index.
        /// </summary>
        public COMETH_Ventil_Specifique_Souffle_Emetteur(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
            : base(aBouche_Conduit)
        {
            Groupe_List = new COMETH_Groupe_Collection();
            m_Qv_souf_tab = new double[System.Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            m_Qv_souf_cond_tab = new double[System.Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            Copy(aBouche_Conduit);
        }

        ~COMETH_Ventil_Specifique_Souffle_Emetteur()
        {
            Groupe_List = null;
            m_Qv_souf_tab = null;
            m_Qv_souf_cond_tab = null;
        }

        /// <summary>
        /// Caractéristiques :                 Liste des groupes desservi par les ventilations spécifiques.
        /// </summary>
        public COMETH_Groupe_Collection Groupe_List
        {
            get { return m_Groupe_List; }
            set { m_Groupe_List = value; }
        }

        /// <summary>
        /// Caractéristique : 	pourcentage du Qv sortant multiplié par le Qv auquel vaut le flux d'air entrant par les menuiseries
        /// </summary>
        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        /// <summary>
        /// Caractéristique : Maximum des débits d'air soufflés des émetteurs.
        /// </summary>
        public double Qv_souf_max
        {
            get { return m_Qv_souf_max; }
            set { m_Qv_souf_max = value; }
        }

        /// <summary>
        /// The tables include leakage scaled by m_Ratfuitevc, while the duct tables include the
        /// full leakage. With dep_occ = 100, fuites = 10 and ratio 0.5, this gives Occupe 105 and
        /// duct 110.
        /// </summary>
        public void Copy(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
        {
            Copie(aBouche_Conduit);

            // Les débits d'air soufflés sont modifiés par le ratio de fuite à la VC
            m_Qv_souf_avec_rafnoc = aBouche_Conduit.Qsouf_rafnoc + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;
            m_Qv_souf_cond_avec_rafnoc = aBouche_Conduit.Qsouf_rafnoc + aBouche_Conduit.Qv_souf_fuites;

            m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Inoccupe] = aBouche_Conduit.Qv_souf_dep_inocc + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;
            m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Occupe] = aBouche_Conduit.Qv_souf_dep_occ + m_Ratfuitevc * aBouche_Conduit.Qv_souf_fuites;

            m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Inoccupe] = aBouche_Conduit.Qv_souf_dep_inocc + aBouche_Conduit.Qv_souf_fuites;
            m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Occupe] = aBouche_Conduit.Qv_souf_dep_occ + aBouche_Conduit.Qv_souf_fuites;

            // The maximum is the occupied design flow, without leakage.
            m_Qv_souf_max = aBouche_Conduit.Qv_souf_dep_occ;
            // A zero design flow is replaced by 1e-6, scaled by m_Ratfuitevc when that is nonzero
            // (ratio 0.5 gives 5e-7). The leakage term is dropped in this case, so the flow stays
            // small but never exactly zero.
            if (aBouche_Conduit.Qv_souf_dep_inocc == 0)
            {
                if (m_Ratfuitevc != 0)
                    m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Inoccupe] = m_Ratfuitevc * System.Math.Pow(10, -6);
                else
                    m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Inoccupe] = System.Math.Pow(10, -6);

                m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Inoccupe] = System.Math.Pow(10, -6);
            }

            if (aBouche_Conduit.Qv_souf_dep_occ == 0)
            {
                if (m_Ratfuitevc != 0)
                    m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Occupe] = m_Ratfuitevc * System.Math.Pow(10, -6);
                else
                    m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Occupe] = System.Math.Pow(10, -6);

                m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Occupe] = System.Math.Pow(10, -6);
            }

            m_Index_Systeme_Mecanique = aBouche_Conduit.Index_Systeme_Mecanique;
        }

        /// <summary>
        /// Calcul le débit volumique global pour les émetteurs en partie sortante (soufflés et primaire de VMC)
        /// </summary>
        public void Calcul_Debits_Volumiques()
        {
            // This branch updates neither m_Ven_State nor m_TSimul_1.
            if (I_rafnoc_active == 1) // Calcul sans renouvellement d'air
            {
                m_Qv_souf = m_Qv_souf_avec_rafnoc;
                m_Qv_souf_cond = m_Qv_souf_cond_avec_rafnoc;
            }
            else
            {
                m_Ven_State = (int)E_Etat_Mecanique_Ventilateur.Eteint;
                // A group forces the fan on if it needs it while m_Ivent was 0 at the previous
                // step m_TSimul_1, or if it is in relance. The first group that matches ends the
                // search.
                foreach (COMETH_Groupe lGrp in m_Groupe_List)
                {
                    /*SDE2021 si le souffleur est desservi par un ou plusieurs composants en besoin alors le souffleur est allumé
                     * de part la logique il est normal que le tableau soit en dur, il représente l'état d'un groupe il ne sert 
                     * pas a etendre a un type d'état qui n'as pas vocation a etre calculé dans un noeud de Branche*/
                    if ((m_Ivent[m_TSimul_1] == 0 && lGrp.Croisement_Emetteur_Rc.Is_En_Besoin) || lGrp.Relance.Irelance)
                    {
                        m_Ven_State = (int)E_Etat_Mecanique_Ventilateur.Allume;
                        break;
                    }
                }

                int ActualCadenceStep = this.Cadenceur.T_Simul.Valeur;
                // Occupied flows are used when m_Ivent is on at this step or a group forced the
                // fan. Inoccupied flows are used only when both are off.
                if (m_Ivent[ActualCadenceStep] == 0 && m_Ven_State == 0)  //Pas de ventilation mécanique occupation et non occupation temps de simulation actuel
                {
                    m_Qv_souf = m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Inoccupe];
                    m_Qv_souf_cond = m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Inoccupe];
                }
                else //Ventilation mécanique en occupation et en non occupation
                {
                    m_Qv_souf = m_Qv_souf_tab[(int)E_Mode_Fonctionnement.Occupe];
                    m_Qv_souf_cond = m_Qv_souf_cond_tab[(int)E_Mode_Fonctionnement.Occupe];
                    m_Ven_State = (int)E_Etat_Mecanique_Ventilateur.Allume;
                }
                // Keeps this step so the next call's group test reads m_Ivent at the previous
                // step.
                m_TSimul_1 = ActualCadenceStep;
            }
        }

        #region Méthodes


        /// <summary>
        /// Calcul le débit masique des adducteurs
        /// </summary>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // The total is accumulated with +=, so the caller resets it. With m_W_Int = 0.01 the
            // factor is 1.01 / (1 + 0.01 × 28.976 / 18) ≈ 0.994.
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }
        #endregion
    }
}
