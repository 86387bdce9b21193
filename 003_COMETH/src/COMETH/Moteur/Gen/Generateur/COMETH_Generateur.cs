/*
 * Abstract base for simulated generators, driven by the hourly clock `Cadenceur`. The constructor
 * subscribes each instance to two clock events: `COMETH_Generateur_OnNewHour` clears the hourly
 * accumulators, and `Injecte_Data_Sortie` writes the hour's results into the output record at
 * index `T_Simul`. Between those two events, a subclass's run methods set per-call values such as
 * `m_Q_fou`, `m_Phi_vc` and `m_Qprelec`, then call `Calcul_Final_Donnees_Sortie` to add them to
 * the hourly totals. `Injecte_Data_Sortie` then derives per-function load rates, total supplied
 * energy and consumption from those totals and from what the run methods wrote into the output
 * arrays.
 */
using System;
using System.ComponentModel.Composition;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Sto.Eau_Chaude;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;



namespace COMETH.Moteur.Gen.Generateur
{    
    /// <summary>
    ///   Ancètre des générateurs
    /// </summary>
 
    internal abstract class COMETH_Generateur : COMETH_Objet, IMoteur_Generateur, IMoteurProductionElectricite
    {
        /// <summary>
        /// Identifiant du fonctionnement généré par le générateur
        /// </summary>
        protected RT_Types_Fonctionnements_Generateur m_Id_Fou_Gen_Bas_App;

        internal int Pos_Gen { get; set; }

        protected E_Id_Fluide m_Id_Fl_Aval ;

        protected int m_Idraccord_Gnr;

        protected string m_Name_Generateur;
        
        
        public int Id_Parent_Production_Stockage { get; set; }
         
        protected int m_Id_relance;
        
        

        protected int m_IdEcs_Seul;

        protected int m_Id_Refroidi;

        /// <summary>
        /// Théta amont du fluide caloporteur
        /// </summary>
        protected double m_Theta_amb = 20.0;

        /// <summary>
        /// Puissance fournit par le Genérateur
        /// </summary>
        protected double m_Q_fou;

        /// <summary>
        /// Puissance restante que le générateur n'a pas pu fournir
        /// </summary>
        protected double m_Q_rest;

        /// <summary>
        /// Déperdition du fluide caloporteur entre le générateur et les émetteurs
        /// </summary>
        protected double m_Phi_vc;

        /// <summary>
        /// Taux de fonctionnement ECS (pour les eau chaudes avec appoints)
        /// </summary>
        protected double m_Rat_Fonct_ECS;

        /// <summary>
        /// Rendement effectif (pour les GV, GW, PAC...)
        /// </summary>
        public double m_Eta_eff ;

        /// <summary>
        /// Puissance électrique récupéré par les panneaux
        /// </summary>
        private double m_Qprelec_Gen;

        protected double m_Qprelec;

        protected double m_Pmax = 0.0;

        protected double m_Q_cons = 0.0;

        protected double bd;

        protected double m_Taux_Charge;

        protected double m_Waux = 0.0;

        protected double m_Paux = 0.0;

        protected double m_Phi_Rejet;

        protected double m_Phi_Vc_Gen;

        protected double m_Qconsact;

        protected double m_Pthrecact;

        protected double m_Preqsyst;

        internal COMETH_Data_Sortie_Generateur m_Data_Sortie_Generateur;

        /// <summary>
        /// Constructeur pour la classe virtuelle générateur
        /// </summary>
        protected COMETH_Generateur()
        {
            
            
        }

        /// <summary>
        /// Constructeur pour la classe générateur
        /// </summary>
        protected COMETH_Generateur(COMETH_Data_Generateur aCOMETHGenerateur, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aIdraccord_Gnr)
        {
            // Because these handlers are registered here, every constructed generator is reset and
            // injected each hour without any explicit call from its owner.
            Cadenceur.OnNewHour += COMETH_Generateur_OnNewHour;
            Pos_Gen = aPos_Gen;
            m_Idraccord_Gnr = aIdraccord_Gnr;
            Copy(aCOMETHGenerateur);
            Cadenceur.OnEndHour += Injecte_Data_Sortie;

            m_Data_Sortie_Generateur = aData_Sortie_Generateur;
            m_Data_Sortie_Generateur.O_Id_En_Gen = Id_En_Gen;
            m_Data_Sortie_Generateur.Id_Fou_Gen = aCOMETHGenerateur.Id_Fou_Gen;

            // Inside a base constructor `this` already has the concrete subclass type, so these
            // `is` tests see the actual generator kind.
            if (this is IMoteur_Boucle_Solaire) m_Data_Sortie_Generateur.IsBoucleSolaire = true;
            else m_Data_Sortie_Generateur.IsBoucleSolaire = false;

            if (this is COMETH_Generateur_Combustion)
            {
                // The cast throws `InvalidCastException` unless a combustion generator is built
                // with `COMETH_Data_Generateur_Combustion` input.
                m_Data_Sortie_Generateur.Is_Cogeneration = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).Is_Cogeneration;
                m_Data_Sortie_Generateur.Pn_th_coge = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).Pn_th_coge;
                m_Data_Sortie_Generateur.Pn_Gen = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).Pn_Gen;
                m_Data_Sortie_Generateur.R_activ_Prelec = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).R_activ_Prelec;
                m_Data_Sortie_Generateur.Id_app_inte = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).Id_app_inte;
                // The gas flag and fuel are set only for these six combustion subtypes; for other
                // combustion generators `IsChaudiereGaz` keeps its existing value.
                if (this is COMETH_Generateur_ChaudiereGaz || this is COMETH_Generateur_ChauffeEauGaz || this is COMETH_Generateur_AccumulateurGaz || this is COMETH_Generateur_RadiateurGaz || this is COMETH_Generateur_TubeRadiantGaz
                    || this is COMETH_Generateur_PanneauRadiantGaz)
                {
                    m_Data_Sortie_Generateur.IsChaudiereGaz = true;
                    m_Data_Sortie_Generateur.Combustible_Gaz = ((COMETH_Data_Generateur_Combustion)aCOMETHGenerateur).Combustible_Gaz;
                }

            }

        }

        /// <summary>
        /// `Data` is not assigned by either constructor; the electric subclass reads `Data.Rdim` in
        /// its `Run`, so `Data` must be set before that runs.
        /// </summary>
        public ICOMETH_Data_Generateur Data { get; set; }
        /// <summary>
        /// Température du local dans lequel se trouve les canalisations amont
        /// </summary>
        public virtual double Theta_amb
        {
            get { return m_Theta_amb; }
            set { m_Theta_amb = value; }
            
        }

        public virtual int IdEcs_Seul
        {
            get { return m_IdEcs_Seul; }
            set { m_IdEcs_Seul = value; }
        }
        public virtual int Id_Refroidi
        {
            get { return m_Id_Refroidi; }
            set { m_Id_Refroidi = value; }
        }
        /// <summary>
        /// Identifiant du fonctionnement généré par le genérateur
        /// </summary>
        public virtual RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; set; }

        /// <summary>
        /// Puissance fournie par le générateur
        /// </summary>
        public double Q_fou
        {
            get { return m_Q_fou; }
            set { m_Q_fou = value; }
        }

        /// <summary>
        /// Puissance restante que le générateur n'a pas pu fournir
        /// </summary>
        public virtual double Qrest { get { return m_Q_rest; } }


        /// <summary>
        /// Déperditions du fluide caloporteur entre le générateur et les émetteurs
        /// </summary>
        public virtual double Phi_vc { get { return m_Phi_vc; } }
        /// <summary>
        /// Rapport du fonctionnement ECS par rapport au taux de charge pour les eaux chaudes
        /// </summary>
        public virtual double R_fonctecs { get { return m_Rat_Fonct_ECS; } }


        public double Paux { get { return m_Paux; } }
        /// <summary>
        /// Returns the hourly accumulated `m_Qprelec_Gen`, not the per-call `m_Qprelec` set by a
        /// run.
        /// </summary>
        public virtual double Qprelec { get { return m_Qprelec_Gen; } }

        /// <summary>
        /// Backed by `bd`, which is cleared each new hour, so the value reflects only the current
        /// hour.
        /// </summary>
        public virtual double Waux_Pro { get { return bd; } protected set { bd = value; } }

        /// <summary>
        /// Equals the input `Pn_Gen`, set by `Copy`.
        /// </summary>
        public virtual double Pmax { get { return m_Pmax; } }

        public virtual double Q_cons { get { return m_Q_cons; } }

        public E_Id_En_Gen Id_En_Gen { get; set; }

        public virtual double Taux_Charge { get { return m_Taux_Charge; } }

        public double Phi_Vc_Gen { get { return m_Phi_Vc_Gen; } }

        public string ProdElecName { get; set; }

        public double ProdElecEcs { get; set; }

        public double ProdElecCh { get; set; }

        public double ProdElecFr { get; set; }

        public double theta_max { get; set; }


        /// <summary>
        /// Called only from the data constructor, so a generator built with the parameterless
        /// constructor keeps default values for these members.
        /// </summary>
        private void Copy(COMETH_Data_Generateur aCOMETHGenerateur)
        {
            Index=aCOMETHGenerateur.Index;
            m_Name_Generateur = aCOMETHGenerateur.Name;
            Id_Fou_Gen = aCOMETHGenerateur.Id_Fou_Gen;
            m_Pmax = aCOMETHGenerateur.Pn_Gen;
            Id_En_Gen = aCOMETHGenerateur.Id_En_Gen;
        }

        /// <summary>
        /// Calcul final réalisé en fin de cadencement
        /// </summary>
        protected virtual void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // Adds the per-call values into hourly totals, so a generator run several times in one
            // hour sums its requests. For example, calls with `aQreq` 2 and 3 leave `m_Preqsyst`
            // at 5 when the hour ends.
            m_Phi_Vc_Gen += m_Phi_vc;
            
            m_Preqsyst += aQreq;

            m_Qprelec_Gen += m_Qprelec;
       
           
        }

        /// <summary>
        /// Clears only per-call values; hourly totals are untouched, so subclasses can call this at
        /// the start of each run without losing earlier runs in the same hour.
        /// </summary>
        public virtual void Init_Variables()
        {
                m_Q_cons=0.0;
                m_Phi_vc = 0.0;
                m_Phi_Rejet =0.0;
          

        }

        protected virtual void COMETH_Generateur_OnNewHour(Object sender, EventArgs e)
        {
            
            // Zeroes the hourly accumulators used by `Calcul_Final_Donnees_Sortie` and
            // `Injecte_Data_Sortie`. `m_Q_cons`, `m_Phi_vc`, `m_Phi_Rejet` and `m_Paux` are not
            // cleared here.
            m_Q_fou = 0.0;
            m_Q_rest = 0.0;
            m_Qprelec = 0.0;
            m_Rat_Fonct_ECS = 0.0;
            bd = 0.0;
            m_Eta_eff = 0.0;
            m_Qprelec_Gen = 0.0;
            m_Qconsact = 0.0;
            m_Waux = 0.0;
            m_Taux_Charge =0.0;
            m_Phi_Vc_Gen = 0.0;
            m_Preqsyst = 0.0;
           

        }

        protected virtual void Injecte_Data_Sortie(Object sender, EventArgs e)
        {
            // Every output array below is indexed by the current simulation step.
            int i = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Waux_Pro[i] = Waux_Pro;
            m_Data_Sortie_Generateur.O_Qprelec[i] = Qprelec;
            m_Data_Sortie_Generateur.O_Taux_Charge[i] = Taux_Charge;

            // This flag is only ever set to true here, never back to false.
            if (this is IMoteur_Generateur_Thermodynamique || this is COMETH_Generateur_Thermodynamique_Reversible)
                m_Data_Sortie_Generateur.O_IsGen_Thermo = true;

            // Calcul des taux de charges pour chaque fonction
            if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage)
            {
                // The heating-only case treats the whole load rate as heating.
                m_Data_Sortie_Generateur.O_Taux_Charge_Ch[i] = Taux_Charge;
            }
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement && (this as IMoteur_Service_Refroidissement).Id_Refroidi == 0)
            {
                // A heating/cooling generator whose `Id_Refroidi` is 0 is counted as heating this
                // hour. This test needs the generator to implement
                // `IMoteur_Service_Refroidissement`; otherwise the `as` gives null.
                m_Data_Sortie_Generateur.O_Taux_Charge_Ch[i] = Taux_Charge;
            }
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Combine_ECS_Instantane)
            {
                // Removes the ECS share from the total rate and rescales to the remaining
                // capacity. For example, `Taux_Charge` 0.6 with ECS ratio 0.2 gives
                // (0.6−0.2)/(1−0.2) = 0.5. An ECS ratio of 1 or more would divide by zero or a
                // negative number, so heating is set to 0.
                if (m_Rat_Fonct_ECS < 1.0)
                    m_Data_Sortie_Generateur.O_Taux_Charge_Ch[i] = (Taux_Charge - m_Rat_Fonct_ECS) / (1 - m_Rat_Fonct_ECS);
                else
                    m_Data_Sortie_Generateur.O_Taux_Charge_Ch[i] = 0;
            }
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement && (this as IMoteur_Service_Refroidissement).Id_Refroidi == 1)
            {
                // A heating/cooling generator in cooling mode reports no heating load.
                m_Data_Sortie_Generateur.O_Taux_Charge_Ch[i] = 0;
            }


            // Chauffage-only and ECS-only generators match none of these branches, so their
            // cooling slot at `i` is left unwritten.
            if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement)
            {
                m_Data_Sortie_Generateur.O_Taux_Charge_Fr[i] = Taux_Charge;
            }
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement && (this as IMoteur_Service_Refroidissement).Id_Refroidi == 1)
            {
                m_Data_Sortie_Generateur.O_Taux_Charge_Fr[i] = Taux_Charge;
            }
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement && (this as IMoteur_Service_Refroidissement).Id_Refroidi == 0)
            {
                m_Data_Sortie_Generateur.O_Taux_Charge_Fr[i] = 0;
            }

            // For the combined instantaneous case, the ECS load rate is the ECS ratio itself
            // rather than a share of `Taux_Charge`.
            if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                m_Data_Sortie_Generateur.O_Taux_Charge_Ecs[i] = Taux_Charge;
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_Combine_ECS_Instantane)
            {
                m_Data_Sortie_Generateur.O_Taux_Charge_Ecs[i] = m_Rat_Fonct_ECS;
            }



            // Holds the total of all requests received this hour, gathered by
            // `Calcul_Final_Donnees_Sortie`.
            m_Data_Sortie_Generateur.O_Qreq[i] = m_Preqsyst;
            m_Data_Sortie_Generateur.ProdElecName = ProdElecName;
            m_Data_Sortie_Generateur.ProdElecCh[i] = ProdElecCh;
            m_Data_Sortie_Generateur.ProdElecEcs[i] = ProdElecEcs;
            m_Data_Sortie_Generateur.ProdElecFr[i] = ProdElecFr;

            // For a tank assembly, `theta_max` is taken from the generic assembly. When
            // `Qw_report` is positive, each generator output in the assembly's collection has
            // `NbReports_ECS` incremented once per end-of-hour call.
            if (this is COMETH_Assemblage_Ballon)
            {
                COMETH_Assemblage_Ballon_Generique elemtmp = ((COMETH_Assemblage_Ballon)this).Assemblage_Ballon_Generique;
                theta_max = elemtmp.m_theta_max;

                theta_max = elemtmp.m_theta_max;

                if (elemtmp.Qw_report > 0)
                    foreach (COMETH_Data_Sortie_Generateur Item2 in elemtmp.Data_Sortie_Assemblage_Ballon_Generique.Data_Generateur_Ballon_Collection)
                        Item2.NbReports_ECS++;
            }

            m_Data_Sortie_Generateur.O_Phi_Vc_Gen[i] = m_Phi_Vc_Gen;
            // Sums the per-function supplied amounts that run methods added during the hour, so it
            // must run after all runs of the hour.
            m_Data_Sortie_Generateur.O_Qfou[i] = m_Data_Sortie_Generateur.O_Q_fou_Ch[i] + m_Data_Sortie_Generateur.O_Q_fou_Fr[i] + m_Data_Sortie_Generateur.O_Q_fou_Ecs[i];
            // `O_Qcons` is rebuilt from zero. It adds the consumption entry, for this generator's
            // energy `Id_En_Gen`, of each service interface the generator implements.
            m_Data_Sortie_Generateur.O_Qcons[i] = 0;
            if (this is IMoteur_Service_Chauffage)
                m_Data_Sortie_Generateur.O_Qcons[i] += m_Data_Sortie_Generateur.O_Q_Cef[i][E_Fonction_Generateur.Chauffage, Id_En_Gen];

            if (this is IMoteur_Service_Refroidissement)
                m_Data_Sortie_Generateur.O_Qcons[i] += m_Data_Sortie_Generateur.O_Q_Cef[i][E_Fonction_Generateur.Refroidissement, Id_En_Gen];

            if (this is IMoteur_Service_ECS)
                m_Data_Sortie_Generateur.O_Qcons[i] += m_Data_Sortie_Generateur.O_Q_Cef[i][E_Fonction_Generateur.ECS, Id_En_Gen];






            // For thermodynamic generators this value is replaced below by `Waux_Pro` plus
            // `Waux_Am`.
            m_Data_Sortie_Generateur.O_Waux[i] = m_Waux;
            m_Data_Sortie_Generateur.O_Phi_Rejet[i] = m_Phi_Rejet;


            if (this is IMoteur_Generateur_Thermodynamique)
            {
                // The reversible test comes first. Reversible sums heating and cooling, double
                // service sums ECS and heating, and triple sums all three; if none matches,
                // `O_Waux_Am[i]` keeps its existing value.
                if (this is IMoteur_Generateur_Thermodynamique_Reversible)
                {
                    m_Data_Sortie_Generateur.O_Waux_Am[i] = (this as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Chauffage.Waux_Am + (this as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Refroidissement.Waux_Am;
                }
                else if (this is IMoteur_Generateur_Thermodynamique_Double_service)
                {
                    m_Data_Sortie_Generateur.O_Waux_Am[i] = (this as IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_ECS.Waux_Am + (this as IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_Chauffage.Waux_Am;
                }
                else if (this is IMoteur_Generateur_Thermodynamique_Triple_service)
                {
                    m_Data_Sortie_Generateur.O_Waux_Am[i] = (this as IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_ECS.Waux_Am + (this as IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Chauffage.Waux_Am + (this as IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Refroidissement.Waux_Am;
                }

                m_Data_Sortie_Generateur.O_Waux[i] = m_Data_Sortie_Generateur.O_Waux_Pro[i] + m_Data_Sortie_Generateur.O_Waux_Am[i];
            }



        }

        

    }
}
