/*
 * Models the domestic hot water (ECS) side of a gas absorption unit; it is also used as the ECS
 * half of the double-service generator. Gas consumption is derived from supplied power and the
 * full-load gas utilisation efficiency (GUE). The temperature limits can cut the output and send
 * all demand on as remaining need. When Is_Double_Service is set, the part-load step uses an
 * auxiliary-power formula that includes a shared idle term, Paux_commun. Run_Ecs runs one time
 * step and adds gas and auxiliary consumption to the output.
 */
using System;


using RE2020.Extensions;


using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Ecs
{
    // Specfique au double service 
    internal class COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs : COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste, IMoteur_Service_ECS
    {
        #region Attributs

        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;
        private bool m_Is_DoubleService;
        /// <summary>
        /// The idle auxiliary power shared with the heating unit in double-service mode. The
        /// double-service constructor sets it from the heating unit's Paux.
        /// </summary>
        private double m_Paux0_commun;

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        #endregion
        #region Constructeur
        public COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs aGenerateur_Thermodynamique_Gaz_Ecs, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
         : base(aGenerateur_Thermodynamique_Gaz_Ecs, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Gaz_Ecs);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Gaz_Ecs.Id_Parent_Production_Stockage;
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
        public double Paux_commun
        {
            get { return m_Paux0_commun; }
            set { m_Paux0_commun = value; }
        }
        #endregion
        
        #region Methodes 

        private void Copy(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs aGenerateur_Thermodynamique_Gaz)
        {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Gaz.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Gaz.Theta_Min_Am;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ecs.Clear();
            Init_Variables();
            Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            // Fonction complete du generateur
            Calcul_Final_Donnees_Sortie(aQreq);

            // Gas consumption is stored under the generator's energy type, and auxiliary
            // electricity under Auxiliaire.
            Q_Cef_Ecs[Id_En_Gen] = m_Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Ecs[E_Id_En_Gen.Auxiliaire] = Waux_Pro;
            int T_Simulation = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[T_Simulation].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            // Added to, not assigned, so supplied energy from several calls in the same time step
            // adds up.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[T_Simulation] += m_Q_fou;
            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo = 1)
        {
            m_Pfou_pc_Brut = m_Pgaz_Cons_pc * m_GUE_pc;
            if (m_Type_Lim_T == E_Type_Lim_T.Bon)   // Dessin 1
            {
                m_Pfou_pc = m_Pfou_pc_Brut;
                // With no limit, the remaining need is demand minus available capacity, floored at
                // 0. For example, aQreq 10, ratio 1 and Pfou_pc 7 give 3.
                m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
            }
            if (m_Type_Lim_T == E_Type_Lim_T.Moyen)   // Dessin 2
            {
                // If either limit is broken, the unit supplies nothing and all demand is passed on
                // as remaining need.
                if (m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av)
                {
                    m_Q_rest = aQreq; // J'intègre l'erreur en modifiant Qrest, continue le postramont avec le generateur aval suivant dans la liste
                    m_Pfou_pc = 0;
                }
                else {  m_Pfou_pc = m_Pfou_pc_Brut;  }
            }
            if (m_Type_Lim_T == E_Type_Lim_T.Inferieur)   // Dessin 3
            {
                // Only when both limits are broken at once does the unit drop out.
                if (m_Theta_amont < m_Theta_Min_Am && aTheta_aval > m_Theta_Max_Av)
                {
                    m_Q_rest = aQreq; // J'intègre l'erreur en modifiant Qrest
                    m_Pfou_pc = 0;
                }
                else {  m_Pfou_pc = m_Pfou_pc_Brut;  }
            }
        }
        protected override void Calcul_Performance_Charge_Partielle(double aRat_puiDispo) // pour pas uliser Calcul_Puissance_Fournie_Charge_Partielle
        {
            if (!m_Is_DoubleService)
                base.Calcul_Performance_Charge_Partielle(aRat_puiDispo);
            else
            {
                // Output is capped by the available full-load power, and the load rate is 0 when
                // that capacity is zero.
                m_Pfou_LR = Math.Min(Qreqact, aRat_puiDispo * m_Pfou_pc);
                m_LR = (aRat_puiDispo * m_Pfou_pc) == 0 ? 0 : m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc);
                m_Pgaz_LR = m_Pfou_LR / m_GUE_pc;        // même formule qi Calcul_Puissance_Absorbee_Charge_Partielle (m_Pgazma = 0) 

                m_Pgazma = 0;

                // For example, ratio 1, LR 0.5, Paux_pc 80, Paux_commun 60 and IdEcs_Seul 1 give
                // 40 + 30 = 70. With IdEcs_Seul 0 the idle term drops out and the result is 40.
                m_Paux = aRat_puiDispo * (m_LR * m_Paux_pc + IdEcs_Seul * (1.0 - m_LR) * m_Paux0_commun); //onduleur source primaire dispo On ou Off

                m_Pgaz_Cons_LR = m_Pgaz_LR + m_Pgazma;

                m_GUE_LR = m_Pgaz_Cons_LR == 0 ? 0 : m_Pfou_LR / m_Pgaz_Cons_LR;
                // With no capacity, both Pmax and the load rate are zero; otherwise the load rate
                // is output over available capacity, so 6 over 8 gives 0.75.
                if (m_Pfou_pc == 0)
                {
                    m_Taux_Charge = 0;
                    m_Pmax = 0;
                }
                else
                {
                    m_Pmax = aRat_puiDispo * m_Pfou_pc;
                    m_Taux_Charge = m_Pfou_LR / m_Pmax;
                }
            }
        }

        protected override void Calcul_Rejet()
        {
            // The result is never positive; any positive difference between gas used and heat
            // supplied becomes 0 before scaling by Rdim.
            m_Phi_Rejet = Math.Min(0, m_Pgaz_Cons_LR - m_Pfou_LR) * Data.Rdim;
        }

        // Spécifique ECS
        internal override void Calcul_Rat_Fonct_ECS()
        {
            // For this unit the ECS operating ratio is the same as the load rate from the
            // part-load step.
            m_Rat_Fonct_ECS = m_Taux_Charge;
        }
        #endregion

    }
}
