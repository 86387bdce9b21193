/*
 * Runs a heating time step for this wood appliance through its own chain of private steps instead
 * of the combustion sequence. Demand is divided by Data.Rdim and capped at Pn_Gen. It is then
 * turned into a load rate, losses, consumption and auxiliaries, and multiplied back by Rdim. The
 * steps share state through the m_ fields and must run in the order Run_Ch uses. Results go under
 * the wood and auxiliary entries and into the shared output object at the current simulation hour.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    class COMETH_Poele_Insert
        : COMETH_Generateur
        , IMoteur_Service_Chauffage
    {
        #region Member
        /// <summary>
        /// Nominal power; it caps the per-unit supply and is the denominator of the load rate.
        /// </summary>
        private Double m_Pn_Gen;

        private Double m_Eta_H_sys_N;

        private Double m_Pauxvent;
        #endregion

        #region Membres Calculés
        /// <summary>
        /// Loss at full load; the loss at zero load is fixed at zero, so losses grow linearly with
        /// load.
        /// </summary>
        private Double m_QH_sys_is_100 = 0;

        private Double m_QH_sys_is_0 = 0;

        private Double m_Qreqact = 0;

        private Double m_Qfouact = 0;

        private Double m_Phithrecact = 0;
        #endregion

        #region IMoteur_Service_Chauffage
        public Double Pn_Gen_Ch
        {
            get { return m_Pn_Gen; }
        }

        public Double Eta_H_sys_N
        {
            get { return m_Eta_H_sys_N; }
        }

        public Double Pauxvent
        {
            get { return m_Pauxvent; }
        }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        #endregion

        /// <summary>
        /// Passes 1 as the position. It marks the output object as belonging to this generator type
        /// and copies the wood fuel type to it.
        /// </summary>
        public COMETH_Poele_Insert(COMETH_Data_Generateur_Poele_Insert  aDataPoeleEtInsert
                                  ,COMETH_Data_Sortie_Generateur        aData_Sortie_Generateur
                                  ,Int32                                aId_raccord_reseau
                                  )
            : base(aDataPoeleEtInsert
                  ,aData_Sortie_Generateur
                  ,1
                  , aId_raccord_reseau
                  )
        {
            Copy(aDataPoeleEtInsert);
            Q_Cef_Ch                           = new RT_Consommations_Energies();

            m_Data_Sortie_Generateur.TypeCombustibleBois = aDataPoeleEtInsert.TypeCombustibleBois;
            m_Data_Sortie_Generateur.Is_Generateur_Poel  = true;
        }

        private void Copy(COMETH_Data_Generateur_Poele_Insert aDataPoeleEtInsert)
        {
            m_Pn_Gen = aDataPoeleEtInsert.Pn_Gen;

            m_Eta_H_sys_N = aDataPoeleEtInsert.Eta_H_sys_N;

            m_Pauxvent = aDataPoeleEtInsert.Pauxvent;
        }

        /// <summary>
        /// Example: aQreq 12, Rdim 3, Pn_Gen 5, Eta_H_sys_N 80 give a per-unit demand of 4, load
        /// 0.8 and full-load loss 1.25. The loss is then 1.0 and per-unit consumption 5, so 12 is
        /// supplied, 15 consumed and efficiency is 0.8.
        /// </summary>
        public Double Run_Ch(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
            Init_Variables();

            Calcul_Energie_Fournie_Par_Generateur(aQreq);

            Calcul_du_taux_de_charge();

            Calculs_des_pertes_de_l_appareil_de_chauffage();

            Calcul_de_la_consommation_de_l_appareil_de_chauffage();

            Energie_consommee_et_fournie();

            Calculs_consommation_auxiliaire();

            Calcul_des_pertes();

            Calcul_Eficacité();

            Calcul_Report();

            // Fuel always goes under the wood entry, whatever Id_En_Gen holds. Auxiliaries are
            // assigned here, not added.
            Q_Cef_Ch[E_Id_En_Gen.BOIS]                  = m_Q_cons;
            Q_Cef_Ch[E_Id_En_Gen.AUXILIAIRES_GENERALES] = bd;

            Calcul_Final_Donnees_Sortie(aQreq);

            Int32 aT = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[aT] += m_Q_fou;

            return (m_Q_fou);
        }

        private void Calcul_Energie_Fournie_Par_Generateur(Double aQreq)
        {
            // Per-unit demand; every value up to Energie_consommee_et_fournie stays per unit.
            m_Qreqact = aQreq / Data.Rdim;

            m_Qfouact = Math.Min(m_Qreqact, m_Pn_Gen);
        }

        private void Calcul_du_taux_de_charge()
        {
            m_Taux_Charge = m_Qfouact / m_Pn_Gen;
        }

        private void Calculs_des_pertes_de_l_appareil_de_chauffage()
        {
            // Full-load loss comes from the nominal efficiency in percent: 80 and Pn_Gen 5 give
            // 20/80·5 = 1.25.
            m_QH_sys_is_100 = (100 - m_Eta_H_sys_N) / m_Eta_H_sys_N * m_Pn_Gen;
            m_QH_sys_is_0 = 0.0;

            m_Phithrecact = m_Taux_Charge * m_QH_sys_is_100 + (1 - m_Taux_Charge) * m_QH_sys_is_0;
        }

        private void Calcul_de_la_consommation_de_l_appareil_de_chauffage()
        {
            m_Qconsact = m_Qfouact + m_Phithrecact;
        }

        private void Energie_consommee_et_fournie()
        {
            m_Q_fou  = Data.Rdim * m_Qfouact;
            m_Q_cons = Data.Rdim * m_Qconsact;
        }

        private void Calculs_consommation_auxiliaire()
        {
            // Auxiliary use scales with the load rate and Rdim: Rdim 3 and load 0.8 give 2.4 ×
            // Pauxvent.
            bd = Data.Rdim * m_Taux_Charge * m_Pauxvent;
        }

        private void Calcul_des_pertes()
        {
            m_Phi_vc = 0;
        }

        private void Calcul_Eficacité()
        {
            // Per-unit ratio. With zero demand both terms are zero and the result is 0/0.
            m_Eta_eff  = m_Qfouact / m_Qconsact;
        }

        private void Calcul_Report()
        {
            // Unmet demand, scaled back by Rdim. For example, aQreq 18, Rdim 3 and Pn_Gen 5 leave
            // 3×(6−5) = 3.
            m_Q_rest = Data.Rdim * (m_Qreqact - m_Qfouact);
        }
    }
}
