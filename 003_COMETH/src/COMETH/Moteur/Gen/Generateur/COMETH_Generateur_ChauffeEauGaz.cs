/*
 * Models an individual gas water heater that serves only domestic hot water. It has no part-load
 * model: hot water runs at the nominal efficiency and power. The heating overrides are empty or
 * unused, as the base class requires them. Each run clears and refills the consumption vector,
 * then records it at the current simulation step.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Corps de chauffe eau gaz individuel
    /// </summary>
    internal class COMETH_Generateur_ChauffeEauGaz : COMETH_Generateur_Combustion, IMoteur_Service_ECS
    {
        /// <summary>
        /// Only the consumption vector is built; no slopes or measurement temperatures are copied.
        /// </summary>
        public COMETH_Generateur_ChauffeEauGaz(COMETH_Data_Generateur_ChauffeEauGaz aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr) : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr) 
        {
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }


        public double Pn_Gen_Ecs
        {
            get
            {
                return m_Pn_Gen;
            }
        }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }


        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Clearing first makes the auxiliary += start from empty on each step.
            Q_Cef_Ecs.Clear();
            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_ECS(aQreq, aRat_puiDispo); // Spécificité : Chaudière gaz, fioul, PAC ont

            Post_Calculs_Communs_Tous_Postes(aQreq);


            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ecs[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ecs[E_Id_En_Gen.Elec_Auxiliaire] += bd;

            // The hot-water consumption and supplied energy are recorded at the simulation step
            // from Cadenceur.
            int t = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[t].Add(E_Fonction_Generateur.Ecs, Q_Cef_Ecs);
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[t] += m_Q_fou;
            return m_Q_fou;
        }

        protected override void PertesChargeNulle()
        {
            if (m_Theta_aval_corr < m_Theta_amb)
                m_Qp0 = 0;
            else
                m_Qp0 = (m_Qpo30 / (m_Rpn / 100)) * Math.Pow(((m_Theta_aval_corr - m_Theta_amb) / 30), 1.25);
        }
        protected override void RendementEnCharge_Chauffage()
        {
            m_Rpn_theta = Math.Min(Rpnom_max, m_Rpn + m_a_nom * (m_Theta_mes_nom - m_Theta_aval_corr));
            m_Rpint_theta = Math.Min(Rpint_max, m_Rpint + m_a_int * (m_Theta_mes_int - m_Theta_aval_corr));
        }
        /// <summary>
        /// Efficiency and maximum power stay at their nominal values, with no temperature
        /// correction.
        /// </summary>
        protected override void RendementEnCharge_ECS()
        {
            m_ETAeff_pc = m_Rpn;
            m_Pmax = m_Pn_Gen;
        }
        /// <summary>
        /// These heating steps are empty because the heater provides no heating service.
        /// </summary>
        protected override void PuissanceMaximale_Chauffage(double aRat_puiDispo) { }
        protected override void EnergieFournie_Chauffage() { }
        protected override void PertesEtRendementReel_Chauffage(double aRat_puiDispo) { }
    }
}
