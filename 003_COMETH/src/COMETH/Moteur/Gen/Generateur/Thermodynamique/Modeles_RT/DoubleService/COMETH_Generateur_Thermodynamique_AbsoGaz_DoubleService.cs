

/*
 * Models a gas absorption unit that serves both space heating and domestic hot water (ECS) by
 * holding one heating sub-generator and one ECS sub-generator. Each sub-generator writes to its
 * own output object. Run_Ch or Run_Ecs resets both sub-generators, runs only the matching one and
 * remembers it as the last unit used. Calcul_Final_Donnees_Sortie then copies that unit's powers,
 * load rate and losses into this object, which reports them as its own results. The upstream
 * source must be set through Source_Amont so that both sub-generators share it.
 */
using RE2020.Extensions;


using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.DoubleService
{
    internal class COMETH_Generateur_Thermodynamique_AbsoGaz_DoubleService : COMETH_Generateur
                                                                   , IMoteur_Generateur_Thermodynamique_Double_service
    {
        #region Attributs
        public int m_IdGroupe;
        protected IMoteur_Source_Amont mSourceAmont;
        protected double m_Theta_amont;
        protected double m_Waux_Am = 0;
        /// <summary>
        /// Output object handed to the heating sub-generator; it is separate from the
        /// m_Data_Sortie_Generateur given to the base class.
        /// </summary>
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_ECS;
        private Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage m_Generateur_Thermo_Chauffage;
        private Modeles_RT.Ecs.COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs m_Generateur_Thermo_Ecs;
        /// <summary>
        /// The sub-generator run in the current call. Calcul_Final_Donnees_Sortie reads every
        /// result from it, so it must be set before that method runs. Init_Variables sets it back
        /// to null.
        /// </summary>
        private COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste m_Poste_Utilise_En_Dernier = null;
        #endregion

        #region Constructeur
        public COMETH_Generateur_Thermodynamique_AbsoGaz_DoubleService(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
                        : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Algo_RT.Id_Parent_Production_Stockage;
            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_ECS = new COMETH_Data_Sortie_Generateur();
            m_Generateur_Thermo_Chauffage = new Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage, m_Data_Sortie_Thermo_Chauffage, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage;
            m_Generateur_Thermo_Ecs = new Modeles_RT.Ecs.COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Ecs, m_Data_Sortie_Thermo_ECS, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Ecs.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Ecs;
            // Mode DoubleService:
            m_Generateur_Thermo_Ecs.Paux_commun = m_Generateur_Thermo_Chauffage.Paux;
            // Makes the ECS unit use its double-service part-load formula, which uses Paux_commun,
            // instead of the base formula.
            m_Generateur_Thermo_Ecs.Is_Double_Service = true;
        }

        #endregion
        #region Accesseurs

        public double Pn_Gen_Ch { get { return m_Generateur_Thermo_Chauffage.Pn_Gen_Ch; } }
        public double Pn_Gen_Ecs { get { return m_Generateur_Thermo_Ecs.Pn_Gen_Ecs; } }
        public RT_Consommations_Energies Q_Cef_Ch { get { return m_Generateur_Thermo_Chauffage.Q_Cef_Ch; } }
        public RT_Consommations_Energies Q_Cef_Ecs { get { return m_Generateur_Thermo_Ecs.Q_Cef_Ecs; } }
        #endregion
        #region Accesseurs 
        // Accesseurs via l'interface IMoteur_Generateur_Thermodynamique
        virtual public double Phi_Rejet { get { return m_Phi_Rejet; } set { m_Phi_Rejet = value; } }
        virtual public double Theta_amont { get { return m_Theta_amont; } set { m_Theta_amont = value; } }
        public double Waux_Am { get { return m_Waux_Am; } set { m_Waux_Am = value; } }
        /// <summary>
        /// Writes the source to both sub-generators as well as to this object, so both use the same
        /// upstream source.
        /// </summary>
        public IMoteur_Source_Amont Source_Amont { get { return mSourceAmont; } set { mSourceAmont = value; m_Generateur_Thermo_Chauffage.Source_Amont = value; m_Generateur_Thermo_Ecs.Source_Amont = value; } }
        public IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage => m_Generateur_Thermo_Chauffage;
        public IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS => m_Generateur_Thermo_Ecs;
        #endregion
        #region Methodes 

        private void Copy(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService aGenerateur)
        {
            
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Resets both sub-generators and clears the last-used unit before each time step is
            // computed.
            Init_Variables();

            m_Generateur_Thermo_Chauffage.Theta_amb = Theta_amb;    // Modif Théta amb pour mode double service
            m_Generateur_Thermo_Ecs.IdEcs_Seul = IdEcs_Seul;
            // The ECS sub-generator records its own consumption and supplied energy in
            // m_Data_Sortie_Thermo_ECS.
            m_Generateur_Thermo_Ecs.Run_Ecs(aQreq, aTheta_aval, aRat_puiDispo);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Ecs;
            Calcul_Final_Donnees_Sortie(aQreq);
            // Q_Cef_Ecs forwards to the ECS sub-generator's own consumption object, so these two
            // writes change that object, which has already been added to the output.
            Q_Cef_Ecs[Id_En_Gen] = m_Generateur_Thermo_Ecs.Q_Cef_Ecs[Id_En_Gen];
            Q_Cef_Ecs[E_Id_En_Gen.Auxiliaire] = Waux_Pro;  
            return Q_fou;
        }
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Init_Variables();
            // Modif mode double service :
            m_Generateur_Thermo_Chauffage.Theta_amb = Theta_amb;
            // Only the heating sub-generator runs; the ECS one keeps the values set by
            // Init_Variables.
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Q_Cef_Ch[Id_En_Gen];
            Q_Cef_Ch[E_Id_En_Gen.Auxiliaire] = Waux_Pro;
            int T_Simulation = Cadenceur.T_Simul.Valeur;
            // On the heating path the outputs are written here, because
            // Calcul_Final_Donnees_Sortie writes outputs only when the ECS unit was the last one
            // used.
            m_Data_Sortie_Generateur.O_Q_fou_Ch[T_Simulation] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[T_Simulation] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[T_Simulation].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
            return Q_fou;
        }

        protected override sealed void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // When the full-load power is zero the load rate is set to 1, which avoids a division
            // by zero. For example, Pfou_LR 6 and Pfou_pc 8 give 0.75.
            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0) m_Taux_Charge = 1;
            else m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;
            m_Pmax = m_Poste_Utilise_En_Dernier.Pmax;
            m_Q_cons = m_Poste_Utilise_En_Dernier.Q_cons;
            m_Q_fou = m_Poste_Utilise_En_Dernier.Q_fou;
            // Effective efficiency is the supplied energy divided by the consumed energy of the
            // unit just run.
            m_Eta_eff = m_Q_fou / m_Q_cons;
            Waux_Pro = m_Poste_Utilise_En_Dernier.Waux_Pro;
            // The unmet demand is scaled by Rdim. For example, Rdim 2, Qreqact 10 and Pfou_LR 7
            // give m_Q_rest = 2 × 3 = 6.
            m_Q_rest = Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);
            // Lets the unit just run compute its own ECS operating ratio, which is then copied
            // here.
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();
            m_Rat_Fonct_ECS = m_Poste_Utilise_En_Dernier.R_fonctecs;
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;
            int T_Simulation = Cadenceur.T_Simul.Valeur;
            if (m_Poste_Utilise_En_Dernier == m_Generateur_Thermo_Ecs)
            {
                m_Data_Sortie_Generateur.O_Q_fou_Ecs[T_Simulation] = m_Q_fou;
                m_Data_Sortie_Generateur.O_Taux_Charge_Ecs[T_Simulation] = m_Taux_Charge;
                m_Data_Sortie_Generateur.O_Q_Cef[T_Simulation].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            }
        }

        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Phi_Rejet = 0;
            m_Generateur_Thermo_Chauffage.Init_Variables();
            m_Generateur_Thermo_Ecs.Init_Variables();
            // Set again after the resets, so the ECS unit has the current flag even if its
            // Init_Variables changed it.
            m_Generateur_Thermo_Ecs.IdEcs_Seul = IdEcs_Seul;
            m_Poste_Utilise_En_Dernier = null;
        }

        #endregion

    }
}
