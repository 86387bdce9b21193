/*
 * Runs heating and ECS time steps for a wood-fuelled boiler through the combustion base sequence,
 * with a separate consumption table for each service. The constructor copies the wood fuel type
 * onto both the generator and the output object. Run_Ch and Run_Ecs follow the same order of
 * steps. They differ only in the service-specific step, the table they fill and the output series
 * and key they add to.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Contexte de calcul d'un générateur à combusible bois moteur
    /// </summary>
    class COMETH_Generateur_ChaudiereBois
        : COMETH_Generateur_Combustion
        , IMoteur_Service_Chauffage
        , IMoteur_Service_ECS
    {
        #region Membres

        /// <summary>
        /// Wood fuel type read from the input data in the constructor and also written to the
        /// output object.
        /// </summary>
        public RT_TypesCombustiblesBois TypeCombustibleBois { get; set; }

        #region IMoteur_Service_Chauffage
        public Double Pn_Gen_Ch
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        #endregion
        #region IMoteur_Service_ECS
        public Double Pn_Gen_Ecs
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        #endregion

        #endregion

        public COMETH_Generateur_ChaudiereBois(COMETH_Data_Generateur_ChaudiereBois aGenerateur_Combustion
                                              ,COMETH_Data_Sortie_Generateur        aData_Sortie_Generateur
                                              ,Int32                                aPos_Gen
                                              ,Int32                                Id_raccord_gnr)
            : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, Id_raccord_gnr)
        {          
            TypeCombustibleBois                          = aGenerateur_Combustion.TypeCombustibleBois;
            m_Data_Sortie_Generateur.TypeCombustibleBois = TypeCombustibleBois;

            Q_Cef_Ch  = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        /// <summary>
        /// Order matters: variables are reset, then come the common pre-calculations at the
        /// downstream temperature, the heating step and the common post-calculations. Last is the
        /// final output step, whose m_Q_cons and bd are recorded.
        /// </summary>
        public Double Run_Ch(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_Chauffage(aQreq, aRat_puiDispo);

            Post_Calculs_Communs_Tous_Postes(aQreq);

            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ch[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ch[E_Id_En_Gen.AUXILIAIRES_GENERALES] += bd;

            int aT = this.Cadenceur.T_Simul.Valeur;
            // Heating results go under the CHAUFFAGE key and into O_Q_fou_Ch. They stay apart from
            // the ECS results that Run_Ecs records under its own key and series.
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[aT] += m_Q_fou;

            return m_Q_fou;
        }

        public Double Run_Ecs(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_ECS(aQreq, aRat_puiDispo);

            Post_Calculs_Communs_Tous_Postes(aQreq);

            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ecs[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ecs[E_Id_En_Gen.AUXILIAIRES_GENERALES] += bd;

            int aT = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[aT] += m_Q_fou;

            return m_Q_fou;
        }

        protected override void PertesChargeNulle()
        {
            // Stand-by loss is taken directly from Qpo30, with no temperature correction.
            m_Qp0 = m_Qpo30;
        }

        protected override void PuissanceMaximale_Chauffage(Double aRat_puiDispo)
        {
            // Unlike the warm-air generator, maximum power is scaled by aRat_puiDispo: 0.5 × 40
            // gives 20.
            m_Pmax = aRat_puiDispo * m_Pn_Gen;
        }

        protected override void EnergieFournie_Chauffage()
        {
            m_Qfouact = Math.Min(m_Qreqact, m_Pmax);

            m_Taux_Charge = m_Qfouact / m_Pmax;

        }

        /// <summary>
        /// Below Pint, losses combine the minimum-power loss weighted by Fx and the stand-by loss
        /// weighted by 1−Fx. At or above Pint, efficiency falls linearly from Rpint at
        /// aRat_puiDispo·Pint to Rpn at Pmax.
        /// </summary>
        protected override void PertesEtRendementReel_Chauffage(Double aRat_puiDispo)
        {
            Double chargePartielle = m_Qreqact / aRat_puiDispo;
            if (chargePartielle >= 0 & chargePartielle < m_Pint)
            {
                m_Qpmini = (100 - m_Rpint / m_PCSI) * (m_Pint * m_PCSI / m_Rpint);
                    
                // Fx is the load as a fraction of the intermediate power. Qreqact 15,
                // aRat_puiDispo 1 and Pint 30 give 0.5, so only half the stand-by loss is kept
                // next.
                m_Fx = m_Qreqact / (aRat_puiDispo * m_Pint);

                m_Qparret = (1 - m_Fx) * m_Qp0;

                m_Qpx = aRat_puiDispo * (m_Fx * m_Qpmini + m_Qparret);

                m_ETAeff_pc = m_Qreqact / (m_Qreqact + m_Qpx) * m_PCSI * 100.0;
            }
            else if (m_Pint <= chargePartielle)
            {
                // Rectification à partir de la v 3.0 pour que les calculs soient realisés à l'intérieur du domaine de puissance du générateur
                m_ETAeff_pc = m_Rpint - (aRat_puiDispo * m_Pint - m_Qfouact) * ((m_Rpint - m_Rpn) / (aRat_puiDispo * m_Pint - m_Pmax));

            }

                // This runs after either branch, so the Qpx from the low-load branch is replaced
                // by one derived from the efficiency. With PCSI 1, efficiency 87.5 and Qfouact 65,
                // Qpx = 12.5·65/87.5 ≈ 9.3.
                m_Qpx = (100.0 - m_ETAeff_pc / m_PCSI) * m_Qfouact * m_PCSI / m_ETAeff_pc;

        }

        protected override void RendementEnCharge_Chauffage()
        {
        }

        protected override void RendementEnCharge_ECS()
        {
            // ECS uses the nominal efficiency Rpn and the full Pn_Gen, ignoring aRat_puiDispo.
            m_ETAeff_pc = m_Rpn;
            m_Pmax = m_Pn_Gen; 
            
        }

    }
}
