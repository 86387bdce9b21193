/*
 * Models an electric heat pump that produces domestic hot water (ECS). It reads full-load COP and
 * absorbed power from two performance matrices by bilinear interpolation. The supplied power is
 * capped by what the upstream source can give, and it is cut to zero when the temperature limits
 * are broken. When Is_Double_Service is set, the part-load calculation uses its own formula in
 * place of the inherited one. Run_Ecs runs the whole calculation for one time step and adds the
 * electric consumption and supplied energy to the output.
 */
using System;

using RE2020.Extensions;


using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs;
using COMETH.Data.Sortie.Gen.Data_Generateur;


namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.ECS
{
    internal class COMETH_Generateur_Thermodynamique_Elec_ECS : COMETH_Generateur_Thermodynamique_Elec_MonoPoste, IMoteur_Service_ECS
    {
        #region Attributs

        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;
        /// <summary>
        /// False by default, so the inherited part-load model is used unless a caller sets
        /// Is_Double_Service.
        /// </summary>
        private bool m_Is_DoubleService;
        private double m_Paux_commun;

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        #endregion
        #region Constructeur
        public COMETH_Generateur_Thermodynamique_Elec_ECS(COMETH_Data_Generateur_Thermodynamique_Elec_ECS aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
         : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Algo_RT.Id_Parent_Production_Stockage;
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        #endregion
        #region Accesseurs 

        // Spécifique ECS
        public double Theta_Max_Av { get { return m_Theta_Max_Av; } }
        public double Theta_Min_Am { get { return m_Theta_Min_Am; } }
        public double Pn_Gen_Ecs { get { return m_Pn_Gen; } }
        public bool Is_Double_Service
        {
            get { return m_Is_DoubleService; }
            set { m_Is_DoubleService = value; }
        }
        #endregion

        #region Methodes 

        private void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_ECS aGenerateur_Thermodynamique_Algo_RT)
        {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Algo_RT.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Algo_RT.Theta_Min_Am;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ecs.Clear();
            Init_Variables();
            // Calcul_Differencie is given an availability ratio of 1 here, not aRat_puiDispo.
            Calcul_Differencie(aQreq, aTheta_aval, 1);
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Ecs[Id_En_Gen] = m_Pabs_LR * Data.Rdim;
            int T_Simulation = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[T_Simulation].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            // Adds to the time-step value rather than overwriting it, so several calls in the same
            // step sum up.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[T_Simulation] += m_Q_fou;
            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aTheta_aval, double aRat_puiDispo)
        {
            // The raw figure is the product of availability, absorbed power and COP. For example,
            // 1 × 2 × 3 gives 6.
            m_Pfou_pc_brut = aRat_puiDispo * m_Pabs_pc * m_COP_pc;
            // The source limit is queried with COP/(COP-1), which is 1.5 for a COP of 3. The
            // smaller of the machine's power and the source's power is then scaled by
            // availability.
            m_Pfou_pc = aRat_puiDispo * Math.Min(m_Pabs_pc * m_COP_pc, mSourceAmont.Calcul_Puissance_Fournie_Maximale(Data.Rdim, m_COP_pc / (m_COP_pc - 1), RT_Types_Fonctionnements_Generateur.Chauffage));
            // Moyen stops the unit if either limit is broken: upstream below its minimum or
            // downstream above its maximum.
            if (m_Type_Lim_T == E_Type_Lim_T.Moyen)
            {
                if (m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av)
                {
                    m_Pfou_pc = 0.0;
                }
            }
            // Inferieur stops the unit only when both limits are broken at once.
            if (m_Type_Lim_T == E_Type_Lim_T.Inferieur)
            {
                if (m_Theta_amont < m_Theta_Min_Am && aTheta_aval > m_Theta_Max_Av)
                {
                    m_Pfou_pc = 0.0;
                }
            }
        }

        protected override void Calcul_Performance_Pleine_Charge_Final()
        {
            // Bilinear weights between the two bracketing rows and columns; the indexes are
            // 1-based, hence the -1. For example, CTheta_Av 0.25 and CTheta_Am 0.5 give weights
            // 0.375, 0.375, 0.125 and 0.125, which add up to 1.
            double p_A = 1.0 - m_CTheta_Av;
            double p_B = 1.0 - m_CTheta_Am;
            m_COP_pc = p_A * p_B * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                       p_A * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                       m_CTheta_Av * p_B * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                       m_CTheta_Av * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        protected override void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            double p_A = 1.0 - m_CTheta_Av;
            double p_B = 1.0 - m_CTheta_Am;
            m_Pabs_pc = p_A * p_B * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                        p_A * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                        m_CTheta_Av * p_B * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                        m_CTheta_Av * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        // Pour service_multiple seulement
        protected override void Calcul_Performance_Charge_Partielle(double aRat_puiDispo)
        {
            if (!m_Is_DoubleService)
                base.Calcul_Performance_Charge_Partielle(aRat_puiDispo);
            else
            {
                // Auxiliary power and compressor power at full load are both scaled by
                // availability, and the auxiliary part is taken off the absorbed power.
                m_Paux = aRat_puiDispo * m_Waux_0;
                m_Pcomp_pc = aRat_puiDispo * (m_Pabs_pc - m_Paux);       //onduleur source primaire dispo On ou Off
                m_Pfou_LR = Math.Min(Qreqact, m_Pfou_pc);
                // With zero full-load power m_LR is not updated, so it keeps the value it already
                // had.
                if (m_Pfou_pc != 0) { m_LR = m_Pfou_LR / m_Pfou_pc; }
                m_Pcomp_LR = m_LR * m_Pcomp_pc;                   //onduleur source primaire dispo On ou Off
                m_Pcompma_LR = 0.0;

                // Auxiliaries run in proportion to the load, plus the idle share when IdEcs_Seul
                // is 1. For example, LR 0.4 and Paux 100 give 100 with IdEcs_Seul 1, and 40 with
                // IdEcs_Seul 0.
                m_Paux = m_LR * m_Paux + IdEcs_Seul * (1.0 - m_LR) * m_Paux;  //onduleur source primaire dispo On ou Off

                m_Pabs_LR = m_Pcomp_LR + m_Paux + m_Pcompma_LR;
            }
        }

        protected override void Calcul_Rejet()
        {
            // The result is never positive. For example, Pcomp 2, Pfou 6 and Rdim 1 give -4, and
            // any positive difference gives 0.
            m_Phi_Rejet = Math.Min(0, (m_Pcomp_LR + m_Pcompma_LR - m_Pfou_LR) * Data.Rdim);
        }

        // Spécifique ECS
        internal override void Calcul_Rat_Fonct_ECS()
        {
            m_Pmax = m_Pfou_pc;
            // The ratio of supplied energy to full-load power, or 0 when the unit has no capacity.
            m_Rat_Fonct_ECS = (m_Pmax != 0) ? m_Q_fou / m_Pmax : 0.0;
        }

        #endregion

    }
}
