/*
 * Drives one electric heat pump serving both heating and DHW by delegating each call to a heating
 * sub-post or a DHW sub-post, each writing to its own private output object. Run_Ch and Run_Ecs
 * check that the chosen sub-post has an upstream source, reset every variable, run the sub-post
 * and record it as the last used post. From that post they derive this generator's load rate,
 * energies, efficiency and rejection, and write them to its own output for the current step. The
 * upstream source is set once here and passed to both sub-posts, and the DHW sub-post takes the
 * heating sub-post's Waux_0.
 */
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.ECS;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Exceptions;
using RE2020.Extensions;
using COMETH.Moteur.Generique;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.DoubleService
{
    class COMETH_Generateur_Thermodynamique_Elec_DoubleService : COMETH_Generateur, IMoteur_Generateur_Thermodynamique_Double_service
    {
        #region PUBLIC FIELDS

        public int m_IdGroupe;
        /// <summary>
        /// Private outputs of the sub-posts, separate from the generator output that this class
        /// fills.
        /// </summary>
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_ECS;

        #endregion

        #region PROTECTED FIELDS
        /// <summary>
        /// Upstream source, handed on to both sub-posts through Source_Amont.
        /// </summary>
        protected IMoteur_Source_Amont mSourceAmont;

        protected double m_Theta_amont;
        #endregion

        #region PRIVATE FIELDS
        private COMETH_Generateur_Thermodynamique_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Generateur_Thermodynamique_Elec_ECS m_Generateur_Thermo_Ecs;

        public IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage { get { return m_Generateur_Thermo_Chauffage; } }
        public IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS { get { return m_Generateur_Thermo_Ecs; } }
        #endregion

        #region PRIVATE FIELDS

        protected double m_Waux_Am = 0;
        /// <summary>
        /// Sub-post run by the latest Run call. Init_Variables nulls it, and
        /// Calcul_Final_Donnees_Sortie reads every result from it, so each Run must set it between
        /// those two calls.
        /// </summary>
        private COMETH_Generateur_Thermodynamique_Elec_MonoPoste m_Poste_Utilise_En_Dernier = null;

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructeur de la classe COMETH_Generateur_Thermodynamique_Elec_DoubleService
        /// </summary>
        public COMETH_Generateur_Thermodynamique_Elec_DoubleService(COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base((COMETH_Data_Generateur)aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Algo_RT.Id_Parent_Production_Stockage;

            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_ECS = new COMETH_Data_Sortie_Generateur();
            // Each sub-post is built from its own part of the double-service input data, and its
            // Data is then set to that same part.
            m_Generateur_Thermo_Chauffage = new COMETH_Generateur_Thermodynamique_Elec_Chauffage(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage, m_Data_Sortie_Thermo_Chauffage, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Chauffage;
            m_Generateur_Thermo_Ecs = new COMETH_Generateur_Thermodynamique_Elec_ECS(aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Ecs, m_Data_Sortie_Thermo_ECS, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Ecs.Data = aGenerateur_Thermodynamique_Algo_RT.IGenerateur_Thermo_Ecs;

            // The DHW sub-post takes the heating sub-post's Waux_0 and is flagged as part of a
            // double-service machine.
            m_Generateur_Thermo_Ecs.Waux_0 = m_Generateur_Thermo_Chauffage.Waux_0;
            m_Generateur_Thermo_Ecs.Is_Double_Service = true;
        }

        #endregion

        #region PROPERTIES
        public double Pn_Gen_Ch { get { return m_Generateur_Thermo_Chauffage.Pn_Gen_Ch; } }
        public double Pn_Gen_Ecs { get { return m_Generateur_Thermo_Ecs.Pn_Gen_Ecs; } }
        public RT_Consommations_Energies Q_Cef_Ch { get { return m_Generateur_Thermo_Chauffage.Q_Cef_Ch; } }
        public RT_Consommations_Energies Q_Cef_Ecs { get { return m_Generateur_Thermo_Ecs.Q_Cef_Ecs; } }

        /// <summary>
        /// La puissance Rejeté
        /// </summary>
        public virtual double Phi_Rejet { get { return m_Phi_Rejet; } set { m_Phi_Rejet = value; } }
        public virtual double Theta_amont { get { return m_Theta_amont; } set { m_Theta_amont = value; } }
        public double Waux_Am { get { return m_Waux_Am; } set { m_Waux_Am = value; } }

        #endregion
        public IMoteur_Source_Amont Source_Amont
        {
            get
            {
                return mSourceAmont;
            }
            // Setting the source updates both sub-posts; the Run methods check the sub-post's
            // source before running.
            set
            {
                mSourceAmont = value;
                m_Generateur_Thermo_Chauffage.Source_Amont = value;
                m_Generateur_Thermo_Ecs.Source_Amont = value;
            }
        }
        #region METHODS

        #region PRIVATE METHODS

        void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService aGenerateur)
        {

        }

        #endregion PRIVATE METHODS

        #endregion METHODS

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Throws a SimulationException when no upstream source has been linked.
            if (Generateur_Thermo_Chauffage.Source_Amont == null)
                throw new SimulationException("Le générateur de chauffage n'est relié à aucune source amont de la génération");

            Init_Variables();

            // The sub-post receives the available-power ratio and books into its own output; only
            // the values derived below reach this generator's output.
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;

            Calcul_Final_Donnees_Sortie(aQreq);
            // Q_Cef_Ch is the sub-post's own record, so this rewrites the entry the sub-post just
            // wrote, using this generator's Rdim.
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Pabs_LR * this.Data.Rdim;

            int n = this.Cadenceur.T_Simul.Valeur;
            // Values for step n are assigned, not added, so a second call in the same step
            // replaces the first.
            m_Data_Sortie_Generateur.O_Q_fou_Ch[n] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[n] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
            return m_Q_fou;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Same check, run sequence and output writing as Run_Ch, applied to the DHW sub-post
            // and the DHW columns.
            if (Generateur_Thermo_ECS.Source_Amont == null)
                throw new SimulationException("Le générateur d'Ecs n'est relié à aucune source amont de la génération");
            Init_Variables();
            m_Generateur_Thermo_Ecs.Run_Ecs(aQreq, aTheta_aval, aRat_puiDispo);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Ecs;
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Ecs[Id_En_Gen] = m_Generateur_Thermo_Ecs.Pabs_LR * this.Data.Rdim;

            int n = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[n] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ecs[n] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            return m_Q_fou;
        }
        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // The load rate is part-load over full-load output, e.g. 3 / 6 = 0.5, and 1 when
            // full-load output is zero.
            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0)
                m_Taux_Charge = 1;
            else
                m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;

            // Energies are the sub-post's powers scaled by Rdim; the remaining need is the
            // sub-post's actual request minus what it supplied.
            m_Pmax = m_Poste_Utilise_En_Dernier.Pmax;
            m_Q_cons = Data.Rdim * m_Poste_Utilise_En_Dernier.Pabs_LR;
            m_Q_fou = Data.Rdim * m_Poste_Utilise_En_Dernier.Pfou_LR;
            m_Eta_eff = m_Q_fou / m_Q_cons;
            m_Q_rest = Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);

            // The DHW share is recomputed on the sub-post, then it and the rejection are copied
            // before the base class finishes the outputs.
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();
            m_Rat_Fonct_ECS= m_Poste_Utilise_En_Dernier.R_fonctecs;
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;
            base.Calcul_Final_Donnees_Sortie(aQreq);
        }

        /// <summary>
        /// Resets the base state, the rejection, both sub-posts and the last used post, and passes
        /// IdEcs_Seul to the DHW sub-post, so each Run starts from clean values.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Phi_Rejet = 0;
            m_Generateur_Thermo_Chauffage.Init_Variables();

            m_Generateur_Thermo_Ecs.Init_Variables();
            m_Generateur_Thermo_Ecs.IdEcs_Seul = IdEcs_Seul;

            m_Poste_Utilise_En_Dernier = null;
        }
    }
}
