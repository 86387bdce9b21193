/*
 * Combines an electric heating sub-post and an electric cooling sub-post into one reversible heat
 * pump, exposed through the abstract reversible base. Run_Ch and Run_Fr clear both consumption
 * records and reset all variables. Each then runs only the matching sub-post with an
 * available-power ratio of 1 and remembers it as the last used post. Load rate, energies,
 * efficiency and rejection are derived from that post and written to this generator's output for
 * the current step. Each sub-post writes into its own private output object.
 */
using COMETH.Exceptions;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Generique;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible
{
    class COMETH_Generateur_Thermodynamique_Elec_Reversible : COMETH_Generateur_Thermodynamique_Reversible, IMoteur_Service_Chauffage, IMoteur_Service_Refroidissement
    {
        #region PUBLIC FIELDS
        /// <summary>
        /// Group identifier copied from input data by Copy and returned by IdGroupe.
        /// </summary>
        public int m_IdGroupe;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Refroidissement;
        #endregion

        #region PRIVATE FIELDS

        private COMETH_Generateur_Thermodynamique_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Generateur_Thermodynamique_Elec_Refroidissement m_Generateur_Thermo_Refroidissement;
        /// <summary>
        /// Sub-post of the latest Run call; Init_Variables nulls it, so it must be set before
        /// Calcul_Final_Donnees_Sortie reads from it.
        /// </summary>
        private COMETH_Generateur_Thermodynamique_Elec_MonoPoste m_Poste_Utilise_En_Dernier = null;

        #endregion

        #region CONSTRUCTORS
        public COMETH_Generateur_Thermodynamique_Elec_Reversible(COMETH_Data_Generateur_Thermodynamique_Elec_Reversible aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);

            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur(); 
            m_Data_Sortie_Thermo_Refroidissement = new COMETH_Data_Sortie_Generateur();

            // Each sub-post gets its own part of the reversible input data and its own output
            // object, and its Data is set to that part.
            m_Generateur_Thermo_Chauffage = new COMETH_Generateur_Thermodynamique_Elec_Chauffage(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage, m_Data_Sortie_Thermo_Chauffage, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage;
            m_Generateur_Thermo_Refroidissement = new COMETH_Generateur_Thermodynamique_Elec_Refroidissement(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Refroidissement, m_Data_Sortie_Thermo_Refroidissement, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Refroidissement.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Refroidissement;
        }

        #endregion

        #region PROPERTIES

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage { get { return m_Generateur_Thermo_Chauffage; } }
        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement { get { return m_Generateur_Thermo_Refroidissement; } }
        public override int IdGroupe { get { return m_IdGroupe; } }
        public double Pn_Gen_Ch { get { return m_Generateur_Thermo_Chauffage.Pn_Gen_Ch; } }
        public double Pn_Gen_Fr { get { return m_Generateur_Thermo_Refroidissement.Pn_Gen_Fr; } }
        public RT_Consommations_Energies Q_Cef_Ch { get { return m_Generateur_Thermo_Chauffage.Q_Cef_Ch; } }
        public RT_Consommations_Energies Q_Cef_Fr { get { return m_Generateur_Thermo_Refroidissement.Q_Cef_Fr; } }

        #endregion PROPERTIES

        #region METHODS

        #region PRIVATE METHODS

        private void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_Reversible aGenerateur_Thermodynamique_Algo_RT)
        {
            m_IdGroupe = aGenerateur_Thermodynamique_Algo_RT.Id_Groupe;
        }

        #endregion PRIVATE METHODS

        /// <summary>
        /// Initialisation des variable dans le générateur reversible
        /// </summary>
        /// <param name="aQreq">Besoin chauffage demandé [J]</param>
        /// <param name="aTheta_aval">Theta_aval</param>
        /// <param name="aRat_puiDispo">Ratio puissance disponible</param>
        /// <returns>Q_fou Quantité de chaleur fournie [J]</returns>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Both records are cleared, so the service not run this step holds no energy from an
            // earlier step.
            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Init_Variables();
            // The sub-post always runs with a ratio of 1, whatever aRat_puiDispo is.
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, 1);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;
            Calcul_Final_Donnees_Sortie(aQreq);
            // Q_Cef_Ch is the sub-post's record, so this overwrites its entry using this
            // generator's Rdim.
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Pabs_LR * this.Data.Rdim;

            int n = this.Cadenceur.T_Simul.Valeur;
            // Results for step n are assigned, so a repeated call in the same step replaces them.
            m_Data_Sortie_Generateur.O_Q_fou_Ch[n] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[n] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
            return m_Q_fou;
        }

        /// <summary>
        /// Mirror of Run_Ch for cooling: the cooling sub-post runs with ratio 1, and results go to
        /// the cooling columns.
        /// </summary>
        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Init_Variables();

            m_Generateur_Thermo_Refroidissement.Run_Fr(aQreq, aTheta_aval, 1);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Refroidissement;
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Fr[Id_En_Gen] = m_Generateur_Thermo_Refroidissement.Pabs_LR * this.Data.Rdim;

            int n = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Fr[n] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Fr[n] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.Refroidissement, Q_Cef_Fr);
            return m_Q_fou;
        }

        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // The load rate is the sub-post's part-load over full-load output, and 1 when
            // full-load output is zero; Pmax is taken as that full-load output.
            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0)
                m_Taux_Charge = 1;
            else
                m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;

            m_Pmax = m_Poste_Utilise_En_Dernier.Pfou_pc;
            // Energies are sub-post powers times Rdim: Pabs_LR 2 and Pfou_LR 6 with Rdim 3 give
            // Q_cons 6, Q_fou 18 and an efficiency of 3.
            m_Q_cons = Data.Rdim * m_Poste_Utilise_En_Dernier.Pabs_LR;
            m_Q_fou = Data.Rdim * m_Poste_Utilise_En_Dernier.Pfou_LR;
            m_Eta_eff = m_Q_fou / m_Q_cons;
            m_Q_rest = Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);

            // Recomputes the DHW share on the sub-post, then takes the sub-post's rejection as
            // this generator's.
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;

        }

        /// <summary>
        /// Resets the base state including rejection, both sub-posts and the last used post before
        /// every Run.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Generateur_Thermo_Chauffage.Init_Variables();
            m_Generateur_Thermo_Refroidissement.Init_Variables();
            m_Poste_Utilise_En_Dernier = null;
        }
    }
    #endregion METHODS
}
