/*
 * Runs an ECS time step for a combustion generator that serves only that service. It reuses the
 * combustion base-class sequence and overrides two of its steps. Run_Ecs clears its consumption
 * table and runs the base steps in a fixed order. It then records consumption and supplied energy
 * in the shared output object at the current simulation hour.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur
{
    class COMETH_Generateur_AccumulateurGaz
        : COMETH_Generateur_Combustion
        , IMoteur_Service_ECS
    {
        public COMETH_Generateur_AccumulateurGaz(COMETH_Data_Generateur_AccumulateurGaz aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, Int32 aPos_Gen, Int32 aId_raccord_gnr)
            : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        #region IMoteur_Service_ECS

        public Double Pn_Gen_Ecs
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        /// <summary>
        /// Init_Variables comes first, then the common pre-calculations at the downstream
        /// temperature. The consumption entries are written only after Calcul_Final_Donnees_Sortie,
        /// so they use that step's m_Q_cons and bd.
        /// </summary>
        public Double Run_Ecs(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
            Q_Cef_Ecs.Clear();

            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_ECS(aQreq, aRat_puiDispo);

            Post_Calculs_Communs_Tous_Postes(aQreq);

            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ecs[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ecs[E_Id_En_Gen.AUXILIAIRES_GENERALES] += bd;

            int aT = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            // O_Q_fou_Ecs is accumulated with +=, so several calls in the same simulation hour add
            // up.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[aT] += m_Q_fou;

            return m_Q_fou;
        }
        #endregion

        /// <summary>
        /// Stand-by loss is zero when the corrected downstream temperature is below ambient.
        /// Otherwise Qpo30 is divided by Rpn as a fraction and scaled by (gap/30)^1.25. For
        /// example, Qpo30 200, Rpn 90 and a gap of 60 give 200/0.9·2^1.25 ≈ 528.
        /// </summary>
        protected override void PertesChargeNulle()
        {
            if (m_Theta_aval_corr < m_Theta_amb)
            {
                m_Qp0 = 0;
            }
            else
            {
                m_Qp0 = m_Qpo30 / (m_Rpn / 100) * Math.Pow((m_Theta_aval_corr - m_Theta_amb) / 30.0, 1.25);
            }
        }

        /// <summary>
        /// For ECS the efficiency is fixed at Rpn and the maximum power at Pn_Gen, whatever
        /// aRat_puiDispo is.
        /// </summary>
        protected override void RendementEnCharge_ECS()
        {
            m_ETAeff_pc = m_Rpn;
            m_Pmax = m_Pn_Gen; 
        }
    }
}
