namespace COMETH.Moteur.Sto.Eau_Chaude
{
    using System;
    using System.Collections.Generic;
    using RE2020.Extensions;
    using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
    using COMETH.Moteur.Sto.Echangeur_Ballon;
    using RE2020.Extensions.Enums;
    using RE2020.Extensions.Production_Stockage;
    using RE2020.Extensions.Boucle_Solaire;
    using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
    using COMETH.Moteur.Gen;
    using COMETH.Moteur.Gen.Generation;
    using COMETH.Moteur.Gen.Generateur;
    using COMETH.Exceptions;
    using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Generique;
    using COMETH.Data.Entree.Gen.Data_Generateur;
    using COMETH.Data.Sortie.Gen.Data_Generateur;

    /// <summary>
    /// Generic storage assembly with one or two tanks and one or two generator–exchanger pairs.
    /// Index 0 is the base and index 1 the appoint throughout. Each hour it runs the draw
    /// iterations, losses, required and supplied powers, and consumption attribution. The owner
    /// chooses which draw and attribution routines to use by setting the public delegates. The
    /// recoverable-loss routine is chosen in the constructor.
    /// </summary>
    class COMETH_Assemblage_Ballon_Generique : COMETH_Objet
    {
        /// <summary>
        /// Nb d'assemblage de ce type.
        /// </summary>
        int m_nb_assembl;

        /// <summary>
        /// Is_APPOINT_SEPARE
        /// </summary>
        protected bool m_Is_APPOINT_SEPARE = false;

        /// <summary>
        /// Θ_CW
        /// </summary>
        double m_Theta_CW;

        /// <summary>
        /// Id_Fou_Default : Pour les génerateurs MIXTES(chauffage et ECS), on ne connait pas la fonction du générateur au début de la simulation, il faut donc en attribuer 1 par défaut pour le premier calcul des consommations des générateur.
        /// </summary>
        RE2020.Extensions.E_Fonction_Generateur m_Id_Fou_Default_mixte;

        /// <summary>
        /// Nombre d'itérations de puisage.
        /// </summary>
        int m_nb_iter_vp;

        /// <summary>
        /// Volume puisé dans l'ECS (l).
        /// </summary>
        double m_vp_tot;

        /// <summary>
        /// θ_preleve
        /// </summary>
        double m_Theta_preleve;

        #region TRANSFERT DATA
        /// <summary>
        /// Z_max échangeur et Hrest de la base pour un ballon.
        /// </summary>
        double[] m_z_max_echangeur_et_hrest_base;

        /// <summary>
        /// Z_max échangeur et Hrest de l'appoint pour un ballon.
        /// </summary>
        double[] m_z_max_echangeur_et_hrest_appoint;

        /// <summary>
        /// z_retour_boucle_ECS
        /// </summary>
        int m_z_retour_boucle_ECS;

        /// <summary>
        /// Is retour boucle ECS séparé?
        /// </summary>
        bool m_Is_Retour_Boucle_Separe;
        #endregion

        #region CALCUL MOTEUR ATTRIBUTS
        /// <summary>
        /// Matrice des consommations de l'appoint.
        /// </summary>
        COMETH_Matrice_Consommation m_Phi_Cef_Appoint;

        /// <summary>
        /// Qw_req
        /// </summary>
        double m_Qw_req;

        /// <summary>
        /// Qw_report
        /// </summary>
        double m_Qw_report;

        /// <summary>
        /// Dernier ballon traité (base ou appoint).
        /// </summary>
        E_Ballon m_Ballon;

        /// <summary>
        /// Volume puisé par itération.
        /// </summary>
        double m_v_p_iter;

        /// <summary>
        /// Qw_sto,u,e,report
        /// </summary>
        protected double m_Qw_sto_unit_report_e;

        /// <summary>
        /// Qw_sto,u,e
        /// </summary>
        protected double m_Qw_sto_unit_e;

        /// <summary>
        /// Force l'arrêt des itérations de puisage.
        /// </summary>
        public bool ForceArretPuisage;
        #endregion

        /// <summary>
        /// Sauvegarde du générateur ordonné en générateur de base.
        /// </summary>
        IMoteur_Generateur m_Generateur_Base;

        /// <summary>
        /// Sauvegarde du  générateur ordonné en générateur d'appoint.
        /// </summary>
        IMoteur_Generateur m_Generateur_Appoint;

        /// <summary>
        /// Collection des ballons de stockage headers pour les calculs des températures et puissances fournies.
        /// </summary>
        COMETH_Ballon_Stockage_Collection m_Ballon_Stockage_Collection;

        /// <summary>
        /// Echangeur externe ECS.
        /// </summary>
        COMETH_Echangeur_Externe m_Echangeur_Externe_ECS;

        /// <summary>
        /// Echangeur interne ECS.
        /// </summary>
        COMETH_Echangeur_Interne m_Echangeur_Interne_ECS;

        /// <summary>
        /// Collection des assemblages générateurs échangeur appoint en fonction du Nb de ballons.
        /// </summary>
        List<IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon> m_Assemblage_Echangeur_Generateur_Ballon_Collection;

        /// <summary>
        /// Collection des gestions régulation thermostatique en fonction du Nb de ballons.
        /// </summary>
        List<COMETH_Gestion_Regulation_Thermostat_Ballon> m_Gestion_Regulation_Thermostat_Ballon_Collection;

        /// <summary>
        /// Gestion de la régulation de la boucle de chauffage pour SSC.
        /// </summary>
        COMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC m_Gestion_Regulation_Boucle_Chauffage_pour_SSC;

        /// <summary>
        /// Les variables à sortir.
        /// </summary>
        COMETH_Data_Sortie_Assemblage_Ballon_Generique m_Data_Sortie_Assemblage_Ballon_Generique;

        /// <summary>
        /// ρCp de l'eau.
        /// </summary>
        const double m_Rho_Cp_Eau = 1160.674;

        /// <summary>
        /// Durée d'un puisage moyen, exprimée en minutes.
        /// </summary>
        const double m_t_un_puisage_moyen = 8.0;

        /// <summary>
        /// Débit nominal.
        /// </summary>
        const double m_qv_nom_puisage = 6.0;

        #region EXTENSION

        #region CALCUL CONSO
        /// <summary>
        /// Nb de pas horaires ou le dimensionnement marche pas
        /// </summary>
        protected int m_nb_pas_de_temps_ss_dimension = 0;
        #endregion
        #endregion

        #region PRIVATE ATTRIBUTS
        /// <summary>
        /// Θ_amb : Température de la zone de mesure isolé dans laquelle se trouve le ballon 
        /// </summary>
        private double mTheta_amb;

        /// <summary>
        /// θ_cons_sortie
        /// </summary>
        private double mTheta_Cons_Sortie;

        /// <summary>
        /// θ_Eau_Entrante
        /// </summary>
        private double mTheta_Eau_Entrante;

        /// <summary>
        /// qv_aval
        /// </summary>
        private double m_qv_aval;

        /// <summary>
        /// Θ_Retour_Ch du pas précédent
        /// </summary>
        private double m_Theta_Retour_Ch_PREV;

        /// <summary>
        /// θ_cons_sortie_ch du pas précédent
        /// </summary>
        private double m_Theta_Cons_Sortie_Ch_PREV;

        /// <summary>
        /// qv_Ch du pas précédent
        /// </summary>
        private double m_qv_Ch_PREV;

        /// <summary>
        /// Θ_Retour_Ecs du pas précédent
        /// </summary>
        private double m_Theta_Retour_ECS_PREV;

        /// <summary>
        /// θ_cons_sortie_ecs du pas précédent
        /// </summary>
        private double m_Theta_Cons_Sortie_ECS_PREV;

        /// <summary>
        /// qv ECS du pas précédent
        /// </summary>
        private double m_qv_ECS_PREV;

        /// <summary>
        /// t_circulateur primaire du pas précédent
        /// </summary>
        private double m_t_circulateurprim_PREV;

        /// <summary>
        /// Temps de puisage ECS
        /// </summary>
        private double m_t_puis_Ecs;

        /// <summary>
        /// t_circulateur primaire
        /// </summary>
        private double m_t_circulateurprim;

        /// <summary>
        /// Is_Rechau_boucle
        /// </summary>
        private bool m_Is_Rechau_boucle;

        /// <summary>
        /// Puissance fournie par l'appoint
        /// </summary>
        private double m_Q_fou_app;

        /// <summary>
        /// Puissance fournie par l'appoint injectée dans le ballon
        /// </summary>
        private double m_Q_fou_app_ballon;

        /// <summary>
        /// Puissance fournie par la base
        /// </summary>
        private double m_Q_fou_base;

        /// <summary>
        /// Puissance fournie par la base injectée dans le ballon
        /// </summary>
        private double m_Q_fou_base_ballon;

        /// <summary>
        /// Phi_vc base et appoint
        /// </summary>
        private double[] m_Phi_vc_base_app;

        /// <summary>
        /// Q_fou base et appoint
        /// </summary>
        private double[] m_Q_fou;

        /// <summary>
        /// Q_fou_sto base et appoint
        /// </summary>
        private double[] m_Q_fou_sto;

        /// <summary>
        /// phi_perte_vc_sto
        /// </summary>
        private double m_phi_perte_vc_sto;

        /// <summary>
        /// Pertes déjà calculées pour la base et l'appoint
        /// </summary>
        private bool[] m_Pertes_Deja_Calculees;

        /// <summary>
        /// Waux
        /// </summary>
        private double m_Waux;

        /// <summary>
        /// Qw_rechauboucle non assuré au pas précédent
        /// </summary>
        private double m_Qw_rechauboucle_PREV = 0.0;
        #endregion

        #region ASSEMBLAGE DES ACTIONS BALLON ET ECS
        /// <summary>
        /// DCalcul_Volume_Puise
        /// </summary>
        public DCalcul_Volume_Puise Calcul_Volume_Puise;

        /// <summary>
        /// DCalcul_Consommation
        /// </summary>
        public DCalcul_Consommation Attribution_Consommations_Base;

        /// <summary>
        /// DCalcul_Consommation
        /// </summary>
        public DCalcul_Consommation Attribution_Consommations_Appoint;

        /// <summary>
        /// D_Calcul_Pertes_Stockage_Recuperable
        /// </summary>
        public D_Calcul_Pertes_Stockage_Recuperable Calcul_Pertes_Stockage_Recuperable;
        #endregion

        #region I ASSEMBLAGE BALLON SPECIFIQUE
        /// <summary>
        /// V_uw_h
        /// </summary>
        public double V_uw_h { get; set; }

        /// <summary>
        /// V_uw_h_report
        /// </summary>
        public double V_uw_h_report { get; set; }

        /// <summary>
        /// Evacuation_Eaux_Grise
        /// </summary>
        public bool Evacuation_Eaux_Grise { get; set; }

        /// <summary>
        /// V40_h
        /// </summary>
        public double[] V40_h { get; set; }

        /// <summary>
        /// Corr_em_e
        /// </summary>
        public double Corr_em_e { get; set; }
        #endregion

        #region I ASSEMBLAGE BALLON GENERIQUE
        /// <summary>
        /// θ_max des ballons de stockage
        /// </summary>
        public double m_theta_max { get; set; }

        /// <summary>
        /// Id_Fou_Gen
        /// </summary>
        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; set; }

        /// <summary>
        /// IdEcs_Seul
        /// </summary>
        public int IdEcs_Seul { get; set; }
        #endregion

        #region I ASSEMBLAGE BOITE A EAU CENTRALISE
        /// <summary>
        /// Is_CW_Prechauffee
        /// </summary>
        public bool Is_CW_Prechauffee { get; set; }

        /// <summary>
        /// Θ_Retour_Ch
        /// </summary>
        public double Theta_Retour_Ch { get; set; }

        /// <summary>
        /// θ_cons_sortie_ch
        /// </summary>
        public double Theta_Cons_Sortie_Ch { get; set; }

        /// <summary>
        /// Θ_Retour_Ecs
        /// </summary>
        public double Theta_Retour_Ecs { get; set; }

        /// <summary>
        /// Θ_cons_sortie_ecs
        /// </summary>
        public double Theta_Cons_Sortie_Ecs { get; set; }

        /// <summary>
        /// qv_boucle_Ecs
        /// </summary>
        public double qv_boucle_Ecs { get; set; }

        /// <summary>
        /// Qw_rechauboucle
        /// </summary>
        public double Qw_rechauboucle { get; set; }

        /// <summary>
        /// V_ef_Ecs
        /// </summary>
        public double V_ef_Ecs { get; set; }

        /// <summary>
        /// qv_ef_Ecs
        /// </summary>
        public double qv_ef_Ecs { get; set; }

        /// <summary>
        /// qv_Ch
        /// </summary>
        public double qv_Ch { get; set; }
        #endregion

        #region O SORTIE
        /// <summary>
        /// Qw_report
        /// </summary>
        public double Qw_report
        {
            get { return m_Qw_report; }
        }
        #endregion

        #region O ASSEMBLAGES BALLON GENERIQUE
        /// <summary>
        /// Ballon_Stockage
        /// </summary>
        public COMETH_Ballon_Stockage_Collection Ballon_Stockage { get { return m_Ballon_Stockage_Collection; } }

        /// <summary>
        /// Gestion_Regulation_Thermostat_Ballon
        /// </summary>
        public List<COMETH_Gestion_Regulation_Thermostat_Ballon> Gestion_Regulation_Thermostat_Ballon { get { return m_Gestion_Regulation_Thermostat_Ballon_Collection; } }

        /// <summary>
        /// Collection des assemblages générateurs échangeurs pour ballon(base et appoint).
        /// </summary>
        public List<IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon> Generateur_Ballon { get { return m_Assemblage_Echangeur_Generateur_Ballon_Collection; } }

        /// <summary>
        /// Gestion de la régulation de la boucle de chauffage pour SSC.
        /// </summary>
        public COMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC Gestion_Regulation_Boucle_Chauffage_pour_SSC { get { return m_Gestion_Regulation_Boucle_Chauffage_pour_SSC; } }

        /// <summary>
        /// Data_Sortie_Assemblage_Ballon_Generique
        /// </summary>
        public COMETH_Data_Sortie_Assemblage_Ballon_Generique Data_Sortie_Assemblage_Ballon_Generique
        {
            get { return m_Data_Sortie_Assemblage_Ballon_Generique; }
            set { m_Data_Sortie_Assemblage_Ballon_Generique= value; }
        }
        #endregion

        #region O ASSEMBLAGES ECHANGEUR ECSS
        /// <summary>
        /// Échangeur externe ECS.
        /// </summary>
        public COMETH_Echangeur_Externe Echangeur_Externe_ECS
        {
            get { return m_Echangeur_Externe_ECS; }
        }

        /// <summary>
        /// Echangeur interne ECS.
        /// </summary>
        public COMETH_Echangeur_Interne Echangeur_Interne_ECS
        {
            get { return m_Echangeur_Interne_ECS; }
        }
        #endregion

        #region O CALCUL MOTEUR
        /// <summary>
        /// nb_assembl
        /// </summary>
        public int nb_assembl
        {
            get { return m_nb_assembl; }
            set { m_nb_assembl = value; }
        }

        /// <summary>
        /// Puissance fournie par le générateur d'appoint
        /// </summary>
        public double Q_fou_app { get { return m_Q_fou_app; } }

        /// <summary>
        /// Puissance fournie par le générateur de base
        /// </summary>
        public double P_base { get { return m_Q_fou_base; } }

        /// <summary>
        /// Phi_perte_vc_sto
        /// </summary>
        public double Phi_perte_vc_sto { get { return m_phi_perte_vc_sto; } }

        /// <summary>
        /// Waux
        /// </summary>
        public double Waux { get { return m_Waux; } }

        /// <summary>
        /// Θ_CW
        /// </summary>
        public double Theta_CW
        {
            get { return m_Theta_CW; }
            set { m_Theta_CW = value; }
        }
        #endregion

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="aAssemblage_Ballon">la donnée en entrée pour les assemblages des ballons</param>
        /// <param name="aData_Sortie_Assemblage_Ballon_Generique">pour récupérer la sortie pour les assemblages des ballons</param>
        /// <param name="aPos_Gen">Position du générateur qu'on veut créer</param>
        /// <param name="aId_raccord_gnr">Id raccord générateur</param>
        /// <param name="aIs_APPOINT_SEPARE">pour savoir s'il s'agit du cas séparé</param>
        public COMETH_Assemblage_Ballon_Generique(ICOMETH_Assemblage_Ballon aAssemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_Generique aData_Sortie_Assemblage_Ballon_Generique, int aPos_Gen, int aId_raccord_gnr, bool aIs_APPOINT_SEPARE = false)
        {
            #region I ASSEMBLAGE BALLON GENERIQUE
            Index = aAssemblage_Ballon.Index;
            Name = aAssemblage_Ballon.Name;
            #endregion

            #region O ASSEMBLAGES BALLON GENERIQUE
            m_Data_Sortie_Assemblage_Ballon_Generique = aData_Sortie_Assemblage_Ballon_Generique;
            // The end-of-hour handler writes into m_Data_Sortie_Assemblage_Ballon_Generique, so
            // that object must be assigned before the subscription.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            #endregion

            #region CONSTRUCTEUR PAR COPIE
            /*Copie les valeurs de l'objet passé en argument*/
            Copy(aAssemblage_Ballon);
            #endregion

            #region CALCUL MOTEUR
            // The flag must be set before Transfert_Data, because the exchangers built there
            // receive it.
            m_Is_APPOINT_SEPARE = aIs_APPOINT_SEPARE;
            // Position 1 makes recoverable storage losses count as nb_assembl × p_e. Any other
            // position makes them zero.
            if (aPos_Gen == 1)
                Calcul_Pertes_Stockage_Recuperable = Calcul_Pertes_Stockage_Recuperable_En_Volume_Chauffe;
            else
                Calcul_Pertes_Stockage_Recuperable = Calcul_Pertes_Stockage_Recuperable_Hors_Volume_Chauffe;

            // Default function used when an hour has no request: CH gives heating, and CH_ECS or
            // INST_ECS gives ECS. Any other mode leaves the field at its default value.
            if (aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CH)
                m_Id_Fou_Default_mixte = E_Fonction_Generateur.Chauffage;
            else if (aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CH_ECS || aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.INST_ECS)
                m_Id_Fou_Default_mixte = E_Fonction_Generateur.ECS;

            m_Phi_Cef_Appoint = new COMETH_Matrice_Consommation();

            // Fills the tank, generator and regulation collections. The iteration count and
            // exchanger geometry below read them, so this call must come first.
            Transfert_Data(aAssemblage_Ballon, aPos_Gen, aId_raccord_gnr);

            /*Nombre d'itérations*/
            if (m_Ballon_Stockage_Collection.Count == 1 && m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count == 1)
            {
                // One tank with one generator allows at most 4 draw iterations per hour.
                m_nb_iter_vp = 4;
            }
            else if (m_Ballon_Stockage_Collection.Count == 1 && m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count == 2)
            {
                // One tank with base and appoint gives floor(2 / min(f_aux, 1 - f_aux)). Example:
                // f_aux 0.25 gives 8 and f_aux 0.5 gives 4. f_aux must lie strictly between 0 and
                // 1, otherwise the divisor is zero.
                m_nb_iter_vp = (int)Math.Floor(2.0 / Math.Min(aAssemblage_Ballon.f_aux, 1.0 - aAssemblage_Ballon.f_aux));
            }
            else if (m_Ballon_Stockage_Collection.Count == 2 && m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count == 2)
            {
                // Two tanks give the total volume divided by a quarter of the smaller tank.
                // Example: 200 and 100 give 300 / 25 = 12, and two equal tanks give 8.
                m_nb_iter_vp = (int)Math.Floor((m_Ballon_Stockage_Collection[0].v_tot + m_Ballon_Stockage_Collection[1].v_tot) / Math.Min(m_Ballon_Stockage_Collection[0].v_tot / 4.0, m_Ballon_Stockage_Collection[1].v_tot / 4.0));
            }
            else
            {
                // Only the three layouts above are supported. Two tanks with a single generator,
                // or any larger count, stop the simulation.
                throw new SimulationException("Assemblage ballon non pris en compte");
            }

            /*On calcule z_max et Hrest de l'échangeur de base en sortie*/
            m_z_max_echangeur_et_hrest_base = m_Ballon_Stockage_Collection[0].Calcul_Z_max_echangeur_et_Hrest(m_Ballon_Stockage_Collection[0].hech_base, ((List<ICOMETH_Gestion_Regulation_Thermostat_Ballon>)aAssemblage_Ballon.Gestion_Regulation_Thermostat_Ballon_Collection)[0].z);

            // The base generator is always pair 0. The appoint exists only with a second pair;
            // otherwise m_Generateur_Appoint stays null and the appoint routines cannot be used.
            // Both exchanger geometries are computed on tank 0, with regulation 0 for the base and
            // regulation 1 for the appoint.
            m_Generateur_Base = m_Assemblage_Echangeur_Generateur_Ballon_Collection[0].Generateur_Pour_Stockage;
            if (m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count > 1)
            {
                /*Machine d'appoint*/
                m_Generateur_Appoint = m_Assemblage_Echangeur_Generateur_Ballon_Collection[1].Generateur_Pour_Stockage;
                /*On calcule Z_max et Hrest de l'échangeur d'appoint en sortie*/
                m_z_max_echangeur_et_hrest_appoint = m_Ballon_Stockage_Collection[0].Calcul_Z_max_echangeur_et_Hrest(m_Ballon_Stockage_Collection[0].hech_appoint, ((List<ICOMETH_Gestion_Regulation_Thermostat_Ballon>)aAssemblage_Ballon.Gestion_Regulation_Thermostat_Ballon_Collection)[1].z);
            }

            /*On récupère Is_Retour_Boucle_Separe et z_retour_boucle*/
            if (m_Echangeur_Externe_ECS != null)
            {
                // When both exchangers exist, the external one supplies the loop-return settings.
                // With neither, the return is not separate and its zone stays 0.
                m_Is_Retour_Boucle_Separe = m_Echangeur_Externe_ECS.Is_Retour_Boucle_Separe;
                m_z_retour_boucle_ECS = m_Echangeur_Externe_ECS.z_retour_boucle;
            }
            else if (m_Echangeur_Interne_ECS != null)
            {
                m_Is_Retour_Boucle_Separe = m_Echangeur_Interne_ECS.Is_Retour_Boucle_Separe;
                m_z_retour_boucle_ECS = m_Echangeur_Interne_ECS.z_retour_boucle;
            }
            #endregion
        }

        /// <summary>
        /// copie les valeurs de l'objet passé en argument.
        /// </summary>
        /// <param name="aAssemblage_Ballon"></param>
        public void Copy(ICOMETH_Assemblage_Ballon aAssemblage_Ballon)
        {
            m_nb_assembl = aAssemblage_Ballon.nb_assembl;
        }

        /// <summary>
        /// Transfert de data.
        /// </summary>
        /// <param name="aAssemblage_Ballon">l'assemblage ballon passée en argument.</param>
        /// <param name="aPos_Gen">position du générateur à créer</param>
        /// <param name="aId_raccord_gnr">Identifiant du raccordement dans lequel il transmet</param>
        void Transfert_Data(ICOMETH_Assemblage_Ballon aAssemblage_Ballon, int aPos_Gen, int aId_raccord_gnr)
        {
            // Per-hour resets are subscribed here. The arrays they clear are created at the end of
            // this method, before any hour can fire.
            Cadenceur.OnNewHour += OnNewHour;

            m_Ballon_Stockage_Collection = new COMETH_Ballon_Stockage_Collection();
            IEnumerator<ICOMETH_Data_Ballon_Stockage> iterateur_ballon = aAssemblage_Ballon.IBallon_Stockage_iterator;
            while (iterateur_ballon.MoveNext())
            {
                COMETH_Ballon_Stockage ballon_stockage = new COMETH_Ballon_Stockage(iterateur_ballon.Current);
                // m_theta_max ends up as the theta_max of the last tank read. Every generator pair
                // below receives that value, so tanks must be built before generators.
                m_theta_max = ballon_stockage.theta_max;
                m_Ballon_Stockage_Collection.Add(ballon_stockage);
                ballon_stockage.Init();
            }

            m_Assemblage_Echangeur_Generateur_Ballon_Collection = new List<IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon>();
            IEnumerator<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> iterateur_assemblage = aAssemblage_Ballon.IAssemblage_Echangeur_Generateur_Ballon_Iterateur;
            // i indexes the input's generator list in step with the iterator, so both must list
            // pairs in the same order.
            int i = 0;
            while (iterateur_assemblage.MoveNext())
            {
                ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon ag_echa_data = iterateur_assemblage.Current;
                COMETH_Data_Sortie_Generateur Sortie_generateur_ECS = new COMETH_Data_Sortie_Generateur();
                Sortie_generateur_ECS.Name = ag_echa_data.IGenerateur_ECS.Name;
                Sortie_generateur_ECS.Index = ag_echa_data.IGenerateur_ECS.Index;
                // One output record per generator, added in pair order, so output index i matches
                // pair index i.
                m_Data_Sortie_Assemblage_Ballon_Generique.Data_Generateur_Ballon_Collection.Add(Sortie_generateur_ECS);

                /*Si les composants sont connectés en aval, alors le débit traversant les composants entrants dans le ballon est égal au débit total*/
                bool Is_Aval_ECS = false;
                if (aAssemblage_Ballon.Assemblage_Echangeur_Generateur_Ballon_Collection[i].Type_Raccordement_Generateur_Ballon == RT_Raccordement_Generateur_Ballon.Aval)
                    Is_Aval_ECS = true;
                IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon ag_ba_moteur = new COMETH_Fabrique_Generateur_ECS().Create_Generateur_Production_Stockage_ECS(ag_echa_data, Sortie_generateur_ECS, aPos_Gen, aId_raccord_gnr, false, Is_Aval_ECS, m_theta_max);

                // Hard cast: the factory must return a
                // COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon, or an InvalidCastException
                // is thrown.
                COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon assemblage_generateur = (COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon)ag_ba_moteur;
                assemblage_generateur.m_theta_max = m_theta_max;

                m_Assemblage_Echangeur_Generateur_Ballon_Collection.Add(ag_ba_moteur);
                /*Associer une boucle solaire si active dans le cas d'un Gen_appoint dans la collection g_echa_data_coll*/
                if(ag_echa_data.IGenerateur_ECS is ICOMETH_Data_Boucle_Solaire)
                {
                    // There is a single solar-loop output slot, so a later solar generator
                    // replaces the record of an earlier one.
                    COMETH_Data_Sortie_Boucle_Solaire sortie_boucle = new COMETH_Data_Sortie_Boucle_Solaire();
                    sortie_boucle.Name = ag_echa_data.IGenerateur_ECS.Name;
                    sortie_boucle.Index = ag_echa_data.IGenerateur_ECS.Index;
                    m_Data_Sortie_Assemblage_Ballon_Generique.Data_Sortie_Boucle_Solaire = sortie_boucle;
                    // A built-in solar loop gets theta_max and the output record directly. Any
                    // other solar generator is treated as an extension, and its ratio getter is
                    // picked from its operating mode; a mode other than CH, FR, INST_ECS or CH_ECS
                    // stops the simulation.
                    if (ag_echa_data.IGenerateur_ECS is COMETH_Data_Boucle_Solaire)
                    {
                        COMETH_Boucle_Solaire boucle_solaire = (COMETH_Boucle_Solaire)m_Assemblage_Echangeur_Generateur_Ballon_Collection[m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count - 1].Generateur_Pour_Stockage;
                        boucle_solaire.theta_max = m_theta_max;
                        boucle_solaire.Data_Sortie_Boucle_Solaire = sortie_boucle;
                    }
                    else
                    {
                        // as yields null when the generator does not implement
                        // IMoteur_Boucle_Solaire.
                        sortie_boucle.Boucle_Solaire_Extension_Associe = m_Assemblage_Echangeur_Generateur_Ballon_Collection[m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count - 1].Generateur_Pour_Stockage as IMoteur_Boucle_Solaire;
                        sortie_boucle.IsAssociatedToBoucleSolaireExtension = true;
                        switch (m_Assemblage_Echangeur_Generateur_Ballon_Collection[m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count - 1].Generateur_Pour_Stockage.Id_Fou_Gen)
                        {
                            case RT_Types_Fonctionnements_Generateur.CH:
                                sortie_boucle.GetRatio = sortie_boucle.GetRatioCh; break;
                            case RT_Types_Fonctionnements_Generateur.FR:
                                sortie_boucle.GetRatio = sortie_boucle.GetRatioFr; break;
                            case RT_Types_Fonctionnements_Generateur.INST_ECS:
                                sortie_boucle.GetRatio = sortie_boucle.GetRatioECS; break;
                            case RT_Types_Fonctionnements_Generateur.CH_ECS:
                                sortie_boucle.GetRatio = sortie_boucle.GetRatioChECS; break;
                            default:
                                throw new SimulationException("La boucle solaire ne connait pas ce mode de fonctionnement générateur");
                        }
                    }
                    sortie_boucle.nb_assembl = aAssemblage_Ballon.nb_assembl;
                }
                i = checked(i + 1);
            }

            m_Gestion_Regulation_Thermostat_Ballon_Collection = new List<COMETH_Gestion_Regulation_Thermostat_Ballon>();
            IEnumerator<ICOMETH_Gestion_Regulation_Thermostat_Ballon> iterateur_gestion = aAssemblage_Ballon.IGestion_Regulation_Thermostat_Ballon_iterator;
            // One engine regulation per input regulation, in input order. Regulation 0 drives the
            // base and regulation 1 the appoint, through their zone z. An extension is attached
            // only when the input carries one.
            while (iterateur_gestion.MoveNext())
            {
                IMoteur_Gestion_Regulation_Thermostat_Ballon gestion_extension = null;
                if (iterateur_gestion.Current is ICOMETH_Gestion_Regulation_Thermostat_Ballon_AS_Instantane)
                {
                    ICOMETH_Gestion_Regulation_Thermostat_Ballon_AS_Instantane gestion_instantane = iterateur_gestion.Current as ICOMETH_Gestion_Regulation_Thermostat_Ballon_AS_Instantane;
                    if (gestion_instantane.Data_Gestion_Regulation_Thermostat_Ballon_Extension != null)
                        gestion_extension = ExtensionsManager.AjouteGestionRegulationThermostatBallonAuMoteur(gestion_instantane.Data_Gestion_Regulation_Thermostat_Ballon_Extension.Element);
                }
                else
                {
                    ICOMETH_Gestion_Regulation_Thermostat_Ballon gestion_ballon_generique = iterateur_gestion.Current;
                    if (gestion_ballon_generique.Data_Gestion_Regulation_Thermostat_Ballon_Extension != null)
                        gestion_extension = ExtensionsManager.AjouteGestionRegulationThermostatBallonAuMoteur(gestion_ballon_generique.Data_Gestion_Regulation_Thermostat_Ballon_Extension.Element);
                }
                m_Gestion_Regulation_Thermostat_Ballon_Collection.Add(new COMETH_Gestion_Regulation_Thermostat_Ballon(iterateur_gestion.Current, gestion_extension));
            }
            
            // The SSC heating-loop regulation is created only when v_z is given. Otherwise it
            // stays null, and Calcul_Energie_Puise_Boucle_Chauffage_SSC cannot be called. It
            // reuses the extension of the first tank regulation.
            if(aAssemblage_Ballon.IGestion_Regulation_Boucle_Chauffage_pour_SSC.v_z != null)
            {
                IMoteur_Gestion_Regulation_Thermostat_Ballon gestion_extension_ssc = null;
                if (aAssemblage_Ballon.Gestion_Regulation_Thermostat_Ballon_Collection != null && ((List<ICOMETH_Gestion_Regulation_Thermostat_Ballon>)aAssemblage_Ballon.Gestion_Regulation_Thermostat_Ballon_Collection).Count > 0)
                {
                    ICOMETH_Gestion_Regulation_Thermostat_Ballon premiere_gestion = ((List<ICOMETH_Gestion_Regulation_Thermostat_Ballon>)aAssemblage_Ballon.Gestion_Regulation_Thermostat_Ballon_Collection)[0];
                    if (premiere_gestion.Data_Gestion_Regulation_Thermostat_Ballon_Extension != null)
                        gestion_extension_ssc = ExtensionsManager.AjouteGestionRegulationThermostatBallonAuMoteur(premiere_gestion.Data_Gestion_Regulation_Thermostat_Ballon_Extension.Element);
                }
                m_Gestion_Regulation_Boucle_Chauffage_pour_SSC = new COMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC(aAssemblage_Ballon.IGestion_Regulation_Boucle_Chauffage_pour_SSC, gestion_extension_ssc);
            }

            /*Indice de la fonction ECS dans les tableaux de zones d'injection et de puisage*/
            int zinj_ecs_EES = 2;

            /*θ_c ECS : au moins 55°C*/
            double theta_c_ecs = Math.Max(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].theta_c, 55.0);

            // Exchangers are built only from the concrete input type. theta_c_ecs is the first
            // regulation's setpoint raised to at least 55: a setpoint of 50 gives 55, and 60 stays
            // 60.
            if (aAssemblage_Ballon is COMETH_Data_Assemblage_Ballon)
            {
                if((aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).Data_Echangeur_Externe_ECS != null)
                    m_Echangeur_Externe_ECS = new COMETH_Echangeur_Externe((aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).Data_Echangeur_Externe_ECS, m_Is_APPOINT_SEPARE, theta_c_ecs);

                // The internal exchanger gets the zone count, zone volumes and total volume of the
                // first input tank.
                if ((aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).Data_Echangeur_Interne_ECS != null)
                    m_Echangeur_Interne_ECS = new COMETH_Echangeur_Interne((aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).Data_Echangeur_Interne_ECS, m_Is_APPOINT_SEPARE, ((List<ICOMETH_Data_Ballon_Stockage>)aAssemblage_Ballon.Ballon_Stockage_Collection)[0].n_zone, ((List<ICOMETH_Data_Ballon_Stockage>)aAssemblage_Ballon.Ballon_Stockage_Collection)[0].v_z, (((List<ICOMETH_Data_Ballon_Stockage>)aAssemblage_Ballon.Ballon_Stockage_Collection)[0] as COMETH_Data_Ballon_Stockage).v_tot, theta_c_ecs);
            }

            /*Cas d'un seul ballon*/
            if (m_Ballon_Stockage_Collection.Count < 2)
            {
                // Slot 2 of z_inj and z_p holds the ECS zones. These reads have no type test, so
                // the input must be a COMETH_Data_Assemblage_Ballon here.
                m_Ballon_Stockage_Collection[0].z_inj[zinj_ecs_EES] = (aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).zinj_ecs;
                m_Ballon_Stockage_Collection[0].z_p[zinj_ecs_EES] = (aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).zp_ecs;
            }
            else
            {
                // Two tanks in series: the base tank receives cold water at zinj_ecs and feeds the
                // appoint from zone 4. The appoint tank receives at zone 1, and users draw from
                // its zp_ecs.
                m_Ballon_Stockage_Collection[0].z_inj[zinj_ecs_EES] = (aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).zinj_ecs;
                m_Ballon_Stockage_Collection[0].z_p[zinj_ecs_EES] = 4;
                m_Ballon_Stockage_Collection[1].z_inj[zinj_ecs_EES] = 1;
                m_Ballon_Stockage_Collection[1].z_p[zinj_ecs_EES] = (aAssemblage_Ballon as COMETH_Data_Assemblage_Ballon).zp_ecs;
            }

            /*Initialisation des tableaux*/
            m_Pertes_Deja_Calculees = new bool[2];
            // Index 0 is the base and index 1 the appoint. They are reset every hour in OnNewHour.
            m_Phi_vc_base_app = new double[2];
            m_Q_fou_sto = new double[2];
            m_Q_fou = new double[2];
        }

        /// <summary>
        /// Lorsqu'une nouvelle heure advient, les variables du moteur de calcul prennent leurs valeurs initiales.
        /// </summary>
        /// <param name="sender">pour récupérer ce qui sollicite l'écouteur</param>
        /// <param name="e">argument</param>
        public void OnNewHour(Object sender, EventArgs e)
        {
            // Loss flags are cleared so each tank's losses are computed once per hour. The
            // cold-water temperature is refreshed from the climate. m_Qw_rechauboucle_PREV is not
            // reset here: unserved loop reheating carries across hours.
            m_phi_perte_vc_sto = 0.0;
            m_Waux = 0.0;
            m_vp_tot = 0.0;
            m_Theta_preleve = 0.0;
            m_Pertes_Deja_Calculees[0] = false;
            m_Pertes_Deja_Calculees[1] = false;
            m_Theta_CW = Climat.Teau.Valeur;
            m_Phi_vc_base_app[0] = 0.0;
            m_Phi_vc_base_app[1] = 0.0;
            m_Q_fou_sto[0] = 0.0;
            m_Q_fou_sto[1] = 0.0;
            m_Q_fou[0] = 0.0;
            m_Q_fou[1] = 0.0;

            /*A chaque début d'heure, on doit explicitement réinitialiser les variables du ballon passé en header*/
            m_Ballon_Stockage_Collection[0].Init_Piz();
            // Injection and loss profiles of each tank are cleared, so this hour's injections and
            // losses do not add onto the previous hour's.
            m_Ballon_Stockage_Collection[0].Init_Pez();

            if (m_Ballon_Stockage_Collection.Count > 1)
            {
                m_Ballon_Stockage_Collection[1].Init_Piz();
                m_Ballon_Stockage_Collection[1].Init_Pez();
            }
        }

        /// <summary>
        /// Communiquer l'identifiant des ECS principales seules
        /// </summary>
        public void Communiquer_Id_Ecs_Seule()
        {
            /*ici, l'information passé de l'assemblage au générateur n'est pas de la donnée d'entrée, mais bien un résultat intermédiaire du calcul*/

            if (Generateur_Ballon[0].Generateur_Pour_Stockage.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.INST_ECS)
                (Generateur_Ballon[0].Generateur_Pour_Stockage as IMoteur_Service_ECS).IdEcs_Seul = 1;
            else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CH_ECS)
                (Generateur_Ballon[0].Generateur_Pour_Stockage as IMoteur_Service_ECS).IdEcs_Seul = IdEcs_Seul;

        }

        #region CALCUL_CONSO P1 - 1 ballon
        /// <summary>
        /// Affectation des energies consommees à la source froide, le terme source, la portion de consommation et les fois de fonctionnement dans le cas d'un seul ballon en base.
        /// </summary>
        /// <param name="aQ_req_ch">qrch requis.</param>
        /// <param name="aQ_req_ecs">qrw requis.</param>
        /// <param name="aQ_Cef_Ch">les consommations en énergie du chauffage.</param>
        /// <param name="aQ_Cef_Ecs">les consommations en énergie de l'ECs.</param>
        /// <param name="aQ_fou">Q_fou.</param>
        /// <param name="aPhi_vc">Phi_vc.</param>
        /// <param name="aQprelec">Qprelec.</param>
        public void Attribution_Consommations_Base_Monoposte
        (
            double aQ_req_ch,
            double aQ_req_ecs,
            RT_Consommations_Energies aQ_Cef_Ch,
            RT_Consommations_Energies aQ_Cef_Ecs,
            ref double aQ_fou,
            ref double aPhi_vc,
            ref double aQprelec
        )
        {
            // Mono-post attribution: the whole consumption goes to heating if aQ_Cef_Ch is given,
            // otherwise to DHW. When both are null, only the ref totals and outputs are updated.
            int actualHour = Cadenceur.T_Simul.Valeur;
            
            E_Id_En_Gen key_id_en_gen = m_Generateur_Base.Id_En_Gen;
            if(aQ_Cef_Ch != null)
            {
                // Generator figures are per assembly, so they are scaled by nb_assembl. Auxiliary
                // energy always goes to the electricity entry.
                aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons;
                aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro;
            }
            else if(aQ_Cef_Ecs != null)
            {
                aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons;
                aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro;
            }

            aQ_fou += m_Q_fou_base;
            // Recoverable storage losses are added with the base only, so they count once when the
            // appoint is attributed too.
            aPhi_vc += m_phi_perte_vc_sto + m_Generateur_Base.Phi_vc;
            aQprelec += m_Generateur_Base.Qprelec;
       
            /*Ecriture des variables intermédiaires:*/
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qconsact_base[actualHour] = m_Generateur_Base.Q_cons;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qprelec_base[actualHour] = m_Generateur_Base.Qprelec;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Waux_base[actualHour] = m_Generateur_Base.Waux_Pro;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Waux_Pro_base[actualHour] = m_Generateur_Base.Waux_Pro;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Phi_Vc_Gen_base[actualHour] = m_Generateur_Base.Phi_vc;
            if (aQ_Cef_Ch != null) m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_fou_Ch_base[actualHour] = m_Q_fou_base;
            else if (aQ_Cef_Ecs != null) m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_fou_Ecs_base[actualHour] = m_Q_fou_base;
        }

        /// <summary>
        /// Affectation des energies consommees à la source froide, le terme source, la portion de consommation et les fois de fonctionnement dans le cas d'un seul ballon en appoint.
        /// </summary>
        /// <param name="aQ_req_ch">qrch requis.</param>
        /// <param name="aQ_req_ecs">qrw requis.</param>
        /// <param name="aQ_Cef_Ch">les consommations en énergie du chauffage.</param>
        /// <param name="aQ_Cef_Ecs">les consommations en énergie de l'ECs.</param>
        /// <param name="aQ_fou">Q_fou.</param>
        /// <param name="aPhi_vc">Phi_vc.</param>
        /// <param name="aQprelec">Qprelec.</param>
        public void Attribution_Consommations_Appoint_Monoposte
        (
            double aQ_req_ch,
            double aQ_req_ecs,
            RT_Consommations_Energies aQ_Cef_Ch,
            RT_Consommations_Energies aQ_Cef_Ecs,
            ref double aQ_fou,
            ref double aPhi_vc,
            ref double aQprelec
        )
        {
            int actualHour = Cadenceur.T_Simul.Valeur;
            
            E_Id_En_Gen key_id_en_gen = m_Generateur_Appoint.Id_En_Gen;
            if (aQ_Cef_Ch != null)
            {
                aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons;
                aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro;
            }
            else if (aQ_Cef_Ecs != null)
            {
                aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons;
                aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro;
            }

            aQ_fou += m_Q_fou_app;
            // No storage loss term here; it is carried by the base attribution.
            aPhi_vc += m_Generateur_Appoint.Phi_vc;
            aQprelec += m_Generateur_Appoint.Qprelec;

            /*Ecriture des variables intermédiaires:*/
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qconsact_ap[actualHour] = m_Generateur_Appoint.Q_cons;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qprelec_appoint[actualHour] = m_Generateur_Appoint.Qprelec;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Waux_ap[actualHour] = m_Generateur_Appoint.Waux_Pro;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Waux_Pro_ap[actualHour] = m_Generateur_Appoint.Waux_Pro;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Phi_Vc_Gen_ap[actualHour] = m_Generateur_Appoint.Phi_vc;
            if (aQ_Cef_Ch != null) m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_fou_Ch_ap[actualHour] = m_Q_fou_app;
            else if (aQ_Cef_Ecs != null) m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_fou_Ecs_ap[actualHour] = m_Q_fou_app;
        }

        #endregion

        #region CALCUL_CONSO P2 - 2 ballons
        /// <summary>
        /// Affectation des energies consommees à la source froide, le terme source, la portion de consommation et les fois de fonctionnement dans le cas d'un deux ballons en base.
        /// </summary>
        /// <param name="aQ_req_ch">qrch requis.</param>
        /// <param name="aQ_req_ecs">qrw requis.</param>
        /// <param name="aQ_Cef_Ch">les consommations en énergie du chauffage.</param>
        /// <param name="aQ_Cef_Ecs">les consommations en énergie de l'ECs.</param>
        /// <param name="aQ_fou">Q_fou.</param>
        /// <param name="aPhi_vc">Phi_vc.</param>
        /// <param name="aQprelec">Qprelec.</param>
        public void Attribution_Consommations_Base_Multiposte
        (
            double aQ_req_ch,
            double aQ_req_ecs,
            RT_Consommations_Energies aQ_Cef_Ch,
            RT_Consommations_Energies aQ_Cef_Ecs,
            ref double aQ_fou,
            ref double aPhi_vc,
            ref double aQprelec
        )
        {
            E_Id_En_Gen key_id_en_gen = m_Generateur_Base.Id_En_Gen;

            // Multi-post attribution splits each generator's consumption in proportion to the
            // requests. Example: heating 3, ECS 1, Q_cons 8 and nb_assembl 2 give heating 12 and
            // ECS 4. Both tables must be non-null.
            double aQ_req_ch_ecs = aQ_req_ch + aQ_req_ecs;
            if (aQ_req_ch_ecs == 0.0)
            {
                // With no request at all, consumption goes wholly to the default function chosen
                // in the constructor.
                if (m_Id_Fou_Default_mixte == E_Fonction_Generateur.Chauffage)
                {
                    aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons;
                    aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro;
                }
                else
                {
                    aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons;
                    aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro;
                }
            }
            else
            {
                aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons * aQ_req_ecs / aQ_req_ch_ecs;
                aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro * aQ_req_ecs / aQ_req_ch_ecs;
                aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Base.Q_cons * aQ_req_ch / aQ_req_ch_ecs;
                aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Base.Waux_Pro * aQ_req_ch / aQ_req_ch_ecs;
            }
            aQ_fou += m_Q_fou_base;
            // The base Phi_vc comes from m_Phi_vc_base_app[0], which is written only when the 2018
            // power routine actually runs the base generator. Otherwise it keeps its hourly reset
            // value or an earlier value from this hour.
            aPhi_vc += m_phi_perte_vc_sto + m_Phi_vc_base_app[0];
            aQprelec += m_Generateur_Base.Qprelec;
        }

        /// <summary>
        /// Affectation des energies consommees à la source froide, le terme source, la portion de consommation et les fois de fonctionnement dans le cas d'un deux ballons en appoint.
        /// </summary>
        /// <param name="aQ_req_ch">qrch requis.</param>
        /// <param name="aQ_req_ecs">qrw requis.</param>
        /// <param name="aQ_Cef_Ch">les consommations en énergie du chauffage.</param>
        /// <param name="aQ_Cef_Ecs">les consommations en énergie de l'ECs.</param>
        /// <param name="aQ_fou">Q_fou.</param>
        /// <param name="aPhi_vc">Phi_vc.</param>
        /// <param name="aQprelec">Qprelec.</param>
        public void Attribution_Consommations_Appoint_Multiposte
        (
            double aQ_req_ch,
            double aQ_req_ecs,
            RT_Consommations_Energies aQ_Cef_Ch,
            RT_Consommations_Energies aQ_Cef_Ecs,
            ref double aQ_fou,
            ref double aPhi_vc,
            ref double aQprelec
        )
        {
            E_Id_En_Gen key_id_en_gen = m_Generateur_Appoint.Id_En_Gen;

            double aQ_req_ch_ecs = aQ_req_ch + aQ_req_ecs;
            if (aQ_req_ch_ecs == 0.0)
            {
                if (m_Id_Fou_Default_mixte == E_Fonction_Generateur.Chauffage)
                {
                    aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons;
                    aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro;
                }
                else
                {
                    aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons;
                    aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro;
                }
            }
            else
            {
                aQ_Cef_Ecs[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons * aQ_req_ecs / aQ_req_ch_ecs;
                aQ_Cef_Ecs[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro * aQ_req_ecs / aQ_req_ch_ecs;
                aQ_Cef_Ch[key_id_en_gen] += nb_assembl * m_Generateur_Appoint.Q_cons * aQ_req_ch / aQ_req_ch_ecs;
                aQ_Cef_Ch[E_Id_En_Gen.elec] += nb_assembl * m_Generateur_Appoint.Waux_Pro * aQ_req_ch / aQ_req_ch_ecs;
            }
            aQ_fou += m_Q_fou_app;
            aPhi_vc += m_Phi_vc_base_app[1];
            aQprelec += m_Generateur_Appoint.Qprelec;
        }
        #endregion

        #region UNE ITERATION DE PUISAGE
        /// <summary>
        /// Effectue une itération de puisage générique.
        /// </summary>
        /// <param name="aTheta_Cons_Sortie">Température de consigne en sortie.</param>
        /// <param name="aTheta_Eau_Entrant">Température de l'eau entrante.</param>
        /// <param name="azp">z de puisage</param>
        /// <param name="aPrincipal_Ou_Appoint">Si le puisage doit être eximé sur le ballon de base ou d'appoint.</param>
        public void Une_Iteration_De_Puisage_Generique(double aTheta_Cons_Sortie, double aTheta_Eau_Entrant, int azp = 4, E_Ballon aPrincipal_Ou_Appoint = E_Ballon.Base)
        {
            /*volume minimal entre θz,min et θz,max*/
            double aVz_basic = m_Ballon_Stockage_Collection[(int)aPrincipal_Ou_Appoint].v_zone_min;
            // azp is 1-based; the default 4 reads the fourth zone. The temperature is the one left
            // by the previous iteration.
            double aΘ_bz_iter_prec = m_Ballon_Stockage_Collection[(int)aPrincipal_Ou_Appoint].Theta_bz_iter_prec[azp - 1];

            double aqv = 0.0;

            m_v_p_iter = 0.0;
            ForceArretPuisage = false;
            // Energy left over from the previous iteration is added before sizing this one.
            // m_Qw_sto_unit_e is cleared at the end, so only the leftover carries forward.
            m_Qw_sto_unit_e += m_Qw_sto_unit_report_e;
            // A zone hotter than the setpoint is drawn at its own temperature. The volume needed
            // is Q / (ρCp × (θ_zone − θ_cold)), capped by the smallest zone volume. Example: Q
            // 5804, θ 60, cold 10 give about 0.1. A cap of 0.05 leaves 2902.3 carried over, and
            // V_uw_h_report is halved. The cold reference is the climate water temperature, not
            // aTheta_Eau_Entrant.
            if (aΘ_bz_iter_prec > aTheta_Cons_Sortie)
            {
                /*ici en factorisant Rho et Cp on a  : qrw*/
                aqv = m_Qw_sto_unit_e / (m_Rho_Cp_Eau * ((aΘ_bz_iter_prec) - Climat.Teau.Valeur));
                /*Vp,iter = min(qv , Vz) eq. 424 min(qrw , Vz)*/
                m_v_p_iter = Math.Min(aqv, aVz_basic);
                /*Qrw_sto,u,e,report = Qrw_sto,u,e - Vp,iter*/
                m_Qw_sto_unit_report_e = m_Qw_sto_unit_e - (m_v_p_iter * m_Rho_Cp_Eau * (aΘ_bz_iter_prec - Climat.Teau.Valeur));
                if (m_Qw_sto_unit_report_e > 0)
                {
                    V_uw_h_report = (V_uw_h_report * m_Qw_sto_unit_report_e) / m_Qw_sto_unit_e;
                }
                else
                {
                    V_uw_h_report = 0.0;
                }
            }
            else if (m_Is_APPOINT_SEPARE && (Climat.Teau.Valeur <= aΘ_bz_iter_prec && aΘ_bz_iter_prec <= aTheta_Cons_Sortie))
            {
                /* calcul de qv : on tire plus d'eau bouillante_que prévu, alors on sauvegarde (pour le nouvel appoint) le rapport : Qrw,Report/Qrw_tot_nec.*/
                aqv = m_Qw_sto_unit_e / (m_Rho_Cp_Eau * (aTheta_Cons_Sortie - Climat.Teau.Valeur));
                /*Vp,iter = min(qv , Vz)*/
                m_v_p_iter = Math.Min(aqv, aVz_basic);
                /*Qrw_sto,u,e,report = Qrw_sto,u,e - Vp,iter*/
                m_Qw_sto_unit_report_e = m_Qw_sto_unit_e - (m_v_p_iter * m_Rho_Cp_Eau * (aΘ_bz_iter_prec - Climat.Teau.Valeur));
                // In appoint-separate mode, with the zone between cold water and setpoint, the
                // volume is sized at setpoint but energy is removed at the cooler zone
                // temperature. The shortfall is left for the appoint, and drawing stops after this
                // iteration.
                ForceArretPuisage = true;
                if (m_Qw_sto_unit_report_e > 0)
                {
                    V_uw_h_report = (V_uw_h_report * m_Qw_sto_unit_report_e) / m_Qw_sto_unit_e;
                }
                else
                {
                    V_uw_h_report = 0.0;
                }
            }
            else
            {
                // Zone too cold to draw from: nothing is taken and all energy carries over. With
                // grey-water evacuation, this hour's V40 × Corr_em_e is added to the carried
                // volume.
                m_v_p_iter = 0.0;
                m_Qw_sto_unit_report_e = m_Qw_sto_unit_e;
                if (Evacuation_Eaux_Grise.Equals(true))
                    V_uw_h_report += V40_h[Cadenceur.Htsmd.Valeur] * Corr_em_e;
            }
            m_Qw_sto_unit_e = 0.0;
            // Remainders below 1e-3 are set to zero, so the caller's test for a non-zero remainder
            // ends the loop.
            if (m_Qw_sto_unit_report_e < 1e-3)
            {
                m_Qw_sto_unit_report_e = 0.0;
            }
            /*Vp,tot= Somme(Vp,iter) . Calcul de la température moyenne du puisage : θpréleve*/
            m_vp_tot += m_v_p_iter;
            // θ_preleve accumulates a volume-weighted sum. The caller divides it by m_vp_tot once
            // the loop ends.
            m_Theta_preleve += m_v_p_iter * aΘ_bz_iter_prec;
        }

        /// <summary>
        /// Effectue une itération de puisage générique dans le cas d'un échangeur externe.
        /// </summary>
        /// <param name="aEchangeur_Externe">Echangeur externe ECS.</param>
        /// <param name="aTheta_Cons_Sortie">Température de consigne en sortie.</param>
        /// <param name="aTheta_Eau_Entrant">Température de l'eau entrante.</param>
        /// <param name="aqv_aval">qv_aval</param>
        /// <param name="at_circulateur">t_circulateur</param>
        /// <param name="azp">z de puisage</param>
        /// <param name="aPrincipal_Ou_Appoint">Si le puisage doit être eximé sur le ballon de base ou d'appoint.</param>
        public void Une_Iteration_De_Puisage_Generique_Echangeur_Externe
        (COMETH_Echangeur_Externe aEchangeur_Externe, double aTheta_Cons_Sortie, double aTheta_Eau_Entrant, double aqv_aval, double at_circulateur, int azp = 4, E_Ballon aPrincipal_Ou_Appoint = E_Ballon.Base)
        {
            /*volume minimal entre θz,min et θz,max*/
            double aVz_basic = m_Ballon_Stockage_Collection[(int)aPrincipal_Ou_Appoint].v_zone_min;
            double aΘ_bz_iter_prec = m_Ballon_Stockage_Collection[(int)aPrincipal_Ou_Appoint].Theta_bz_iter_prec[azp - 1];

            m_v_p_iter = 0.0;
            ForceArretPuisage = false;
            m_Qw_sto_unit_e += m_Qw_sto_unit_report_e;

            /*Mise du Θamb sur l'échangeur externe de la valeur de Θamb du ballon*/
            aEchangeur_Externe.Theta_amb = mTheta_amb;
            
            // The exchanger is run only while energy remains. Otherwise the volume stays zero, and
            // the previous remainder and stop flag are kept.
            if (m_Qw_sto_unit_e > 0.0)
            {
                m_Qw_sto_unit_report_e = aEchangeur_Externe.Run_Generique(aTheta_Cons_Sortie, Climat.Teau.Valeur, aΘ_bz_iter_prec, m_Qw_sto_unit_e, aVz_basic, aqv_aval, at_circulateur);
                m_v_p_iter = aEchangeur_Externe.Vp_iter;

                if (m_v_p_iter > 0.0)
                {
                    if (m_Qw_sto_unit_report_e > 0)
                    {
                        V_uw_h_report = (V_uw_h_report * m_Qw_sto_unit_report_e) / m_Qw_sto_unit_e;
                    }
                    else
                    {
                        V_uw_h_report = 0.0;
                    }
                }
                else
                {
                    if (Evacuation_Eaux_Grise.Equals(true))
                        V_uw_h_report += V40_h[Cadenceur.Htsmd.Valeur] * Corr_em_e;
                }
            }

            // The stop flag is taken from the exchanger after its run, overriding the reset made
            // at entry.
            ForceArretPuisage = aEchangeur_Externe.ForceArretPuisage;
            m_Qw_sto_unit_e = 0.0;
            if (m_Qw_sto_unit_report_e < 1e-3)
            {
                m_Qw_sto_unit_report_e = 0.0;
            }
            /*Vp,tot= Somme(Vp,iter) . Calcul de la température moyenne du puisage : θpréleve*/
            m_vp_tot += m_v_p_iter;
            // Weighted by the outlet setpoint, since the external exchanger delivers at that
            // temperature.
            m_Theta_preleve += m_v_p_iter * aTheta_Cons_Sortie;
        }

        /// <summary>
        /// Effectue une itération de puisage générique dans le cas d'un échangeur interne.
        /// </summary>
        /// <param name="aEchangeur_Interne">Echangeur interne ECS.</param>
        /// <param name="aTheta_Cons_Sortie">Température de consigne en sortie.</param>
        /// <param name="aTheta_Eau_Entrant">Température de l'eau entrante.</param>
        /// <param name="aqv_aval">qv_aval</param>
        /// <param name="aPrincipal_Ou_Appoint">Si le puisage doit être eximé sur le ballon de base ou d'appoint.</param>
        public void Une_Iteration_De_Puisage_Generique_Echangeur_Interne
        (COMETH_Echangeur_Interne aEchangeur_Interne, double aTheta_Cons_Sortie, double aTheta_Eau_Entrant, double aqv_aval, E_Ballon aPrincipal_Ou_Appoint = E_Ballon.Base)
        {
            m_v_p_iter = 0.0;
            ForceArretPuisage = false;
            m_Qw_sto_unit_e += m_Qw_sto_unit_report_e;

            /*Mise du Θamb sur l'échangeur externe de la valeur de Θamb du ballon*/
            aEchangeur_Interne.Theta_amb = mTheta_amb;
            
            if (m_Qw_sto_unit_e > 0.0)
            {
                // The internal exchanger receives the whole zone temperature array of the chosen
                // tank, not a single zone.
                m_Qw_sto_unit_report_e = aEchangeur_Interne.Run_Generique(aTheta_Cons_Sortie, Climat.Teau.Valeur, m_Ballon_Stockage_Collection[(int)aPrincipal_Ou_Appoint].Theta_bz_iter_prec, m_Qw_sto_unit_e, aqv_aval);
                m_v_p_iter = aEchangeur_Interne.Vp_iter;

                if (m_v_p_iter > 0.0)
                {
                    if (m_Qw_sto_unit_report_e > 0)
                    {
                        V_uw_h_report = (V_uw_h_report * m_Qw_sto_unit_report_e) / m_Qw_sto_unit_e;
                    }
                    else
                    {
                        V_uw_h_report = 0.0;
                    }
                }
                else
                {
                    if (Evacuation_Eaux_Grise.Equals(true))
                        V_uw_h_report += V40_h[Cadenceur.Htsmd.Valeur] * Corr_em_e;
                }
            }

            ForceArretPuisage = aEchangeur_Interne.ForceArretPuisage;
            m_Qw_sto_unit_e = 0.0;
            if (m_Qw_sto_unit_report_e < 1e-3)
            {
                m_Qw_sto_unit_report_e = 0.0;
            }
            /*Vp,tot= Somme(Vp,iter) . Calcul de la température moyenne du puisage : θpréleve*/
            m_vp_tot += m_v_p_iter;
            // Weighted by the exchanger's tank outlet temperature.
            m_Theta_preleve += m_v_p_iter * aEchangeur_Interne.T_sortie_ballon_i;
        }
        #endregion

        #region CALCUL CONDITIONS FONCTIONNEMENT ECS ET CHAUFFAGE
        /// <summary>
        /// Calcul_Conditions_Fonctionnement_ECS
        /// </summary>
        private void Calcul_Conditions_Fonctionnement_ECS()
        {
            // Defaults: ECS setpoint from regulation 0, inlet at the cold-water temperature.
            mTheta_Cons_Sortie = Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max;
            mTheta_Eau_Entrante = Theta_CW;

            if (m_Echangeur_Interne_ECS != null || m_Echangeur_Externe_ECS != null)
            {
                // With an exchanger, the distribution must have supplied a non-negative volume and
                // setpoint; negative values stop the simulation.
                if (V_ef_Ecs < 0.0 || Theta_Cons_Sortie_Ecs < 0.0)
                    throw new COMETH.Exceptions.SimulationException("Production_Stockage (nom: " + Name + "): les accumulateurs ECS en eau technique ne peuvent pas être utilisés en association avec des Titre V extensions dynamiques de type distribution intergroupes ECS.");
                
                mTheta_Cons_Sortie = Theta_Cons_Sortie_Ecs;
                // Must run before m_qv_aval is read, because it computes qv_ef_Ecs.
                Calcul_Debit_ECS_Moyen();
                m_qv_aval = qv_ef_Ecs;
            }
        }

        /// <summary>
        /// Calcul_Conditions_Fonctionnement_Chauffage
        /// </summary>
        private void Calcul_Conditions_Fonctionnement_Chauffage()
        {
            mTheta_Cons_Sortie = Gestion_Regulation_Thermostat_Ballon[0].theta_ch_max;
            // In heating mode the inlet is the heating return, not cold water.
            mTheta_Eau_Entrante = Theta_Retour_Ch;
        }
        #endregion

        #region REBOUCLAGE ECS
        /// <summary>
        /// Calcul_Rechauffage_Boucle_ECS_Un_Seul_Ballon
        /// </summary>
        public void Calcul_Rechauffage_Boucle_ECS_Un_Seul_Ballon(int az_retour_boucle, E_Ballon aBallon = E_Ballon.Base)
        {
            // Loop reheating draws from zone 4 only when that zone is at least at the outlet
            // setpoint. Energy used is the smaller of the request and what zone 4 can give down to
            // the return temperature. Example: 2321.348 with zone 4 at 60 and return at 50 draws
            // 0.2.
            if (Qw_rechauboucle > 0.0)
            {
                double Θ_b4 = m_Ballon_Stockage_Collection[(int)aBallon].Theta_bz_iter_prec[3];
                double aQmaxDispo = m_Ballon_Stockage_Collection[(int)aBallon].Calcul_Q_Maximale_Dispo(Theta_Retour_Ecs, 4, 4);
                double Qu = 0.0;

                if (Θ_b4 >= mTheta_Cons_Sortie)
                {
                    Qu = Math.Min(aQmaxDispo, Qw_rechauboucle);
                    m_Ballon_Stockage_Collection[(int)aBallon].v_p = (Qu) / (m_Rho_Cp_Eau * (Θ_b4 - Theta_Retour_Ecs));
                }
                else
                {
                    m_Ballon_Stockage_Collection[(int)aBallon].v_p = 0.0;
                }

                // Unserved reheating is stored for the next draw, and also added to this hour's
                // carried-over energy.
                m_Qw_rechauboucle_PREV = Qw_rechauboucle - Qu;
                m_Qw_sto_unit_report_e += m_Qw_rechauboucle_PREV;
                /*Nouveaux calculs du Theta_Bz prenant en compte le reboulage et les injections multiples de type infini sur la base*/
                m_Ballon_Stockage_Collection[(int)aBallon].Calcul_Temperature_Pendant_Puisage(Theta_Retour_Ecs, az_retour_boucle, 4);
            }
        }

        /// <summary>
        /// Calcul_Rechauffage_Boucle_ECS_Deux_Ballons
        /// </summary>
        public void Calcul_Rechauffage_Boucle_ECS_Deux_Ballons()
        {
            if (Qw_rechauboucle > 0.0)
            {
                /*Base*/
                double Θ_b4 = m_Ballon_Stockage_Collection[1].Theta_bz_iter_prec[3];
                // Zone 4 of the base tank is read before the base tank is recomputed below. The
                // appoint tank then receives the pre-reheating temperature.
                double T_bz4 = m_Ballon_Stockage_Collection[0].Theta_bz_iter_prec[3];

                double aQmaxDispo = m_Ballon_Stockage_Collection[1].Calcul_Q_Maximale_Dispo(Theta_Retour_Ecs, 4, 4);
                double Qu = 0.0;

                if (Θ_b4 >= mTheta_Cons_Sortie)
                {
                    Qu = Math.Min(aQmaxDispo, Qw_rechauboucle);
                    m_Ballon_Stockage_Collection[1].v_p = (Qu) / (m_Rho_Cp_Eau * (Θ_b4 - Theta_Retour_Ecs));
                    // Both tanks in series move the same volume. Zone 4 of the appoint tank
                    // decides whether anything is drawn.
                    m_Ballon_Stockage_Collection[0].v_p = m_Ballon_Stockage_Collection[1].v_p;
                }
                else
                {
                    m_Ballon_Stockage_Collection[0].v_p = 0.0;
                    m_Ballon_Stockage_Collection[1].v_p = 0.0;
                }

                m_Qw_rechauboucle_PREV = Qw_rechauboucle - Qu;
                m_Qw_sto_unit_report_e += m_Qw_rechauboucle_PREV;

                /*Nouveaux calculs du Theta_Bz prenant en compte le reboulage et les injections multiples de type infini sur la base*/
                m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Puisage(Theta_Retour_Ecs, 1, 4);
                // The base tank receives the loop return at zone 1, and the appoint tank receives
                // the earlier base zone 4 temperature at zone 1.
                m_Ballon_Stockage_Collection[1].Calcul_Temperature_Pendant_Puisage(T_bz4, 1, 4);
            }
        }
        #endregion

        #region CALCUL VOLUME PUISE
        /// <summary>
        /// Calcul du puisage dans le cas d'un seul ballon.
        /// </summary>
        /// <param name="aQw_req">qrw required</param>
        /// <param name="aId_fonction">Id_Fonction</param>
        public void Calcul_Volume_Puise_Un_Seul_Ballon(double aQw_req, RT_Types_Fonctionnements_Generateur aId_fonction)
        {
            /*Initialisation*/
            m_Qw_req = aQw_req;
            // Calcul Rechauboucle lorsqu'il y a un échangeur externe dans l'assemblage
            if (!m_Is_APPOINT_SEPARE)
                Qw_rechauboucle += m_Qw_rechauboucle_PREV;
            // Unserved loop reheating from the previous call is folded into Qw_rechauboucle only
            // outside appoint-separate mode. It is then cleared in every case.
            m_Qw_rechauboucle_PREV = 0.0;
            // With an exchanger in instant-ECS mode, loop reheating is taken out of the draw
            // request and handled after the loop. Example: a request of 10 with 3 for reheating
            // leaves 7 to draw.
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && (m_Echangeur_Interne_ECS != null || m_Echangeur_Externe_ECS != null) && Qw_rechauboucle > 0)
                m_Qw_req -= Qw_rechauboucle;

            // Per-assembly share, so nb_assembl must be non-zero. Example: 10 over 2 assemblies
            // gives 5 each.
            m_Qw_sto_unit_e = m_Qw_req / m_nb_assembl;
            m_Qw_sto_unit_report_e = 0.0;

            /*On attribue la valeur* : .*/
            m_Ballon_Stockage_Collection[0].p_e_z_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].p_e_z, 0);
            // Copies the tank's previous-step state into its regulations. Array.CopyTo throws when
            // a regulation array is shorter than the tank's.
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].theta_z_prec, 0);
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].theta_z_prec_h_2, 0);
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].Theta_bz_iter_prec, 0);
            
            // An appoint on the same tank reads the same tank 0 temperatures as the base.
            if (m_Gestion_Regulation_Thermostat_Ballon_Collection.Count > 1)  // cas d'un ballon avec appoint
            {
                m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec, 0);
                m_Ballon_Stockage_Collection[0].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec_h_2, 0);
                m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].Theta_bz_iter_prec, 0);
            }
            //On récupere θsortie_ecs, θend_ecs et mprim_ecs .Calcul de la température de sortie θsortie ,le debit calule est le debit theorique du  ECS
            //qv=qrw/((θend_ecs-Θ_CWff)*ρ*Cp)  
            //q= min(qv*Δt,V) en L
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.CH)
                Calcul_Conditions_Fonctionnement_Chauffage();
            else
                Calcul_Conditions_Fonctionnement_ECS();

            // Starting at 1 means nb_iter_vp is the maximum number of passes, for example at most
            // 4.
            int it_vol_puis = 1;
            bool end_loop = false;
            double Θ_bz4_prec_puis = -99.0;

            /*zone de puisage du balon base*/
            int zp = m_Ballon_Stockage_Collection[0].z_p[unchecked((int)aId_fonction) - 1];
            /*zone d'injection du balon base*/
            int zinj = m_Ballon_Stockage_Collection[0].z_inj[unchecked((int)aId_fonction) - 1];

            /*nombre d'itération de puisage en temps normal*/
            int nb_iter_vp = m_nb_iter_vp;
            /*Boucle jusqu'à convergence θ_b,sortie != θ_cons_ECS && q_w_sto,u_e > 0*/
            while (!end_loop)
            {
                /*si il y a un échangeur externe ECS associé au ballon d'appoint, où un échangeur interne ECS associé au ballon d'appoint*/
                if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && m_Echangeur_Externe_ECS != null)
                {
                    /*On calcule le v_p_iter */
                    Une_Iteration_De_Puisage_Generique_Echangeur_Externe(m_Echangeur_Externe_ECS, mTheta_Cons_Sortie, mTheta_Eau_Entrante, m_qv_aval, m_t_puis_Ecs, zp);
                    /*θ_R*/
                    Θ_bz4_prec_puis = m_Echangeur_Externe_ECS.T_retour_ballon;
                    /*m_v_p_iter à m_v_p*/
                    m_Ballon_Stockage_Collection[0].v_p = m_v_p_iter;
                    // The external exchanger's return temperature is injected as the inflow to the
                    // tank.
                    m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Puisage(Θ_bz4_prec_puis, zinj, zp);
                    // Exchanger cases lift the limit to 99. The loop then ends on remainder, zero
                    // volume or the exchanger's stop flag.
                    nb_iter_vp = 99;
                }
                else if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && m_Echangeur_Interne_ECS != null)
                {
                    Une_Iteration_De_Puisage_Generique_Echangeur_Interne(m_Echangeur_Interne_ECS, mTheta_Cons_Sortie, mTheta_Eau_Entrante, m_qv_aval);
                    Θ_bz4_prec_puis = mTheta_Eau_Entrante;

                    /*m_v_p_iter à m_v_p*/
                    m_Ballon_Stockage_Collection[0].v_p = m_v_p_iter;
                    // With an internal coil, the tank is updated by heat exchange between the
                    // coil's zones instead of by draw-and-inject.
                    m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Echange_Thermique(m_Echangeur_Interne_ECS.mQpreleve, m_Echangeur_Interne_ECS.z_ech_bas, m_Echangeur_Interne_ECS.z_ech_haut);
                    nb_iter_vp = 99;
                }
                else
                {
                    /*Une_Iteration_De_Puisage_Generique*/
                    Une_Iteration_De_Puisage_Generique(mTheta_Cons_Sortie, mTheta_Eau_Entrante);
                    /*Θ_R pour la première fois*/
                    Θ_bz4_prec_puis = mTheta_Eau_Entrante;

                    /*m_v_p_iter à m_v_p*/
                    m_Ballon_Stockage_Collection[0].v_p = m_v_p_iter;
                    m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Puisage(Θ_bz4_prec_puis, zinj, zp);
                }

                /*θ_bz_itr_prec = θ_bz,s(t-1)*/
                m_Ballon_Stockage_Collection[0].Theta_bz_iter_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].Theta_bz_iter_prec, 0);

                /*calcul de la fin de boucle*/
                if (m_Qw_sto_unit_report_e != 0.0 && it_vol_puis < nb_iter_vp && m_v_p_iter != 0.0 && !ForceArretPuisage)
                {
                    // Another pass only while energy is left, the limit is not reached, something
                    // was drawn and no stop was forced.
                    end_loop = false;
                    it_vol_puis = checked(it_vol_puis + 1);
                }
                else
                {
                    end_loop = true;
                }
            }

            /*Calcul θpreleve : Température de puisage générique ( moy des v_p_iter)*/
            if (m_vp_tot > 0.0)
                m_Theta_preleve /= m_vp_tot;
            
            // Reheating runs after the draws so it sees their temperatures. Next, in separate
            // mode, the internal exchanger's unserved energy is added. The remainder is then
            // scaled back by nb_assembl: 0.5 per assembly with 2 assemblies gives 1.
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && (m_Echangeur_Interne_ECS != null || m_Echangeur_Externe_ECS != null) && Qw_rechauboucle > 0) //rebouclage
                Calcul_Rechauffage_Boucle_ECS_Un_Seul_Ballon(m_z_retour_boucle_ECS);

            /*Traite les variables reportées pour l'EES*/
            if (m_Is_APPOINT_SEPARE && m_Echangeur_Interne_ECS != null)
                m_Qw_sto_unit_report_e += m_Echangeur_Interne_ECS.Q_nonassuree;

            // Calcul du report total en sortie
            m_Qw_report = m_Qw_sto_unit_report_e * m_nb_assembl;
            
            /*---------------------------------*/
            /*mise à jour des consommations*/
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && m_Echangeur_Externe_ECS != null)
            {
                // Circulator consumption exists only for an external exchanger in instant-ECS
                // mode. It adds to m_Waux, which is reset each hour.
                m_Echangeur_Externe_ECS.Calcul_Conso_Circulateur();
                m_Waux += m_Echangeur_Externe_ECS.W_circ_prim;
            }
            /*------------------------------*/

            /*Test du sous-dimmensionnement sur 24 heures consécutives en rafale sur le stockage*/
            if (!m_Is_APPOINT_SEPARE)
                Test_sous_dimensionnement(aId_fonction);
        }

        /// <summary>
        /// Calcul du puisage dans le cas de deux ballons.
        /// </summary>
        /// <param name="aQw_req">qrw required</param>
        /// <param name="aId_fonction">Id_Fonction</param>
        public void Calcul_Volume_Puise_Deux_Ballons(double aQw_req, RT_Types_Fonctionnements_Generateur aId_fonction)
        {
            m_Qw_req = aQw_req;

            // Unlike the single-tank routine, leftover reheating is always folded in here.
            Qw_rechauboucle += m_Qw_rechauboucle_PREV;
            m_Qw_rechauboucle_PREV = 0.0;
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && (m_Echangeur_Interne_ECS != null || m_Echangeur_Externe_ECS != null) && Qw_rechauboucle > 0)
                m_Qw_req -= Qw_rechauboucle;

            m_Qw_sto_unit_e = m_Qw_req / m_nb_assembl;

            m_Qw_sto_unit_report_e = 0.0;

            /*On attribue la valeur* : .*/
            m_Ballon_Stockage_Collection[0].p_e_z_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].p_e_z, 0);
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].theta_z_prec, 0);
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].theta_z_prec_h_2, 0);
            m_Ballon_Stockage_Collection[0].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].Theta_bz_iter_prec, 0);

            // With two tanks, regulation i reads tank i.
            m_Ballon_Stockage_Collection[1].p_e_z_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].p_e_z, 0);
            m_Ballon_Stockage_Collection[1].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec, 0);
            m_Ballon_Stockage_Collection[1].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec_h_2, 0);
            m_Ballon_Stockage_Collection[1].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].Theta_bz_iter_prec, 0);

            //On récupere θsortie_ecs, θend_ecs et mprim_ecs .Calcul de la température de sortie θsortie ,le debit calule est le debit theorique du  ECS
            //qv=qrw/((θend_ecs-Θ_CWff)*ρ*Cp)  
            //q= min(qv*Δt,V) en L
            if (aId_fonction == RT_Types_Fonctionnements_Generateur.CH)
                Calcul_Conditions_Fonctionnement_Chauffage();
            else
                Calcul_Conditions_Fonctionnement_ECS();

            int it_vol_puis = 1;
            bool end_loop = false;

            int nb_iter_vp = m_nb_iter_vp;
            double Θ_bz4_prec_puis = -99.0;

            /*Sauvegarde les zones d'injection du balon principal et plus particulièrement du dernier*/
            int zp = m_Ballon_Stockage_Collection[0].z_p[unchecked((int)aId_fonction) - 1];
            // The operating mode's integer value minus one selects the zone slot, so mode values
            // used here must be at least 1.
            int zinj = m_Ballon_Stockage_Collection[0].z_inj[unchecked((int)aId_fonction) - 1];
            /*Sauvegarde les zones d'injection du balon appoint et plus particulièrement du dernier*/
            int zp_app1 = m_Ballon_Stockage_Collection[1].z_p[unchecked((int)aId_fonction) - 1];
            int zinj_app1 = m_Ballon_Stockage_Collection[1].z_inj[unchecked((int)aId_fonction) - 1];

            /*Boucle jusqu'à convergence θ_b,sortie != θ_cons_ECS*/
            while (end_loop == false)
            {
                // The external exchanger draws from the appoint tank. Its return enters the base
                // tank, and base zone 4 then feeds the appoint. The base must be recomputed first
                // so the appoint gets the updated temperature.
                if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && m_Echangeur_Externe_ECS != null)
                {
                    /*θ_R*/
                    /*On calcule le v_p_iter : volume puisé par itération*/
                    Une_Iteration_De_Puisage_Generique_Echangeur_Externe(m_Echangeur_Externe_ECS, mTheta_Cons_Sortie, mTheta_Eau_Entrante, m_qv_aval, m_t_puis_Ecs, zp_app1, E_Ballon.Appoint);
                    Θ_bz4_prec_puis = m_Echangeur_Externe_ECS.T_retour_ballon;

                    m_Ballon_Stockage_Collection[0].v_p = m_v_p_iter;
                    /*Initialisations du moteur de calcul, il faut injecter Θ_R dans la dernière zone d'injection du ballon principal*/
                    m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Puisage(Θ_bz4_prec_puis, zinj, zp);

                    m_Ballon_Stockage_Collection[1].v_p = m_v_p_iter;
                    m_Ballon_Stockage_Collection[1].Calcul_Temperature_Pendant_Puisage(m_Ballon_Stockage_Collection[0].Theta_bz[3], zinj_app1, zp_app1);

                    /*on outrepasse le nombre d'itérations normal de puisage, car le puisage a lieu sur l'un des 2 volumes*/
                    nb_iter_vp = 99;
                }
                else
                {
                    if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && m_Echangeur_Interne_ECS != null)
                    {
                        // An internal coil with two tanks is refused. The check runs on the first
                        // pass, before any draw.
                        throw new COMETH.Exceptions.SimulationException("Production_stockage (nom:" + Name + "): un assemblage à appoint dans un second ballon séparé n'est pas compatible avec la mise en place d'un échangeur serpentin de production ECS.");
                    }
                    /*On calcule le v_p_iter : volume puisé par itération*/
                    Une_Iteration_De_Puisage_Generique(mTheta_Cons_Sortie, mTheta_Eau_Entrante, zp_app1, E_Ballon.Appoint);
                    /*θ_R*/
                    Θ_bz4_prec_puis = mTheta_Eau_Entrante;

                    m_Ballon_Stockage_Collection[0].v_p = m_v_p_iter;
                    /*Initialisations du moteur de calcul, il faut injecter Θ_R dans la dernière zone d'injection du ballon base*/
                    m_Ballon_Stockage_Collection[0].Calcul_Temperature_Pendant_Puisage(Θ_bz4_prec_puis, zinj, zp);
                    m_Ballon_Stockage_Collection[1].v_p = m_v_p_iter;
                    // Same series order as above: base first, then the appoint fed from base zone
                    // 4.
                    m_Ballon_Stockage_Collection[1].Calcul_Temperature_Pendant_Puisage(m_Ballon_Stockage_Collection[0].Theta_bz[3], zinj_app1, zp_app1);

                    /*θ_bz_itr_prec = θ_bz,s(t-1 m_Gestion_Regulation_Thermostat_Ballon_Collection) car appel par référence //s = 4 initial*/
                    m_Ballon_Stockage_Collection[0].Theta_bz_iter_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].Theta_bz_iter_prec, 0);
                    m_Ballon_Stockage_Collection[1].Theta_bz_iter_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].Theta_bz_iter_prec, 0);
                }

                // Same exit rule as the single-tank loop.
                if (m_Qw_sto_unit_report_e != 0.0 && it_vol_puis < nb_iter_vp && m_v_p_iter != 0.0 && !ForceArretPuisage)
                {
                    end_loop = false;
                    it_vol_puis = checked(it_vol_puis + 1);
                }
                else
                {
                    end_loop = true;
                }
            }

            /*Calcul θpreleve : Température de puisage générique ( moy des v_p_iter) mélanges de deux puisages*/
            if (m_vp_tot > 0.0)
                m_Theta_preleve /= m_vp_tot;

            if (aId_fonction == RT_Types_Fonctionnements_Generateur.INST_ECS && (m_Echangeur_Interne_ECS != null || m_Echangeur_Externe_ECS != null) && Qw_rechauboucle > 0) //rebouclage
            {
                // With a separate return, only the appoint tank is reheated, from zone 1.
                // Otherwise both tanks in series are reheated.
                if (m_Is_Retour_Boucle_Separe == true)
                    Calcul_Rechauffage_Boucle_ECS_Un_Seul_Ballon(1, E_Ballon.Appoint);
                else
                    Calcul_Rechauffage_Boucle_ECS_Deux_Ballons();
            }

            // Calcul du report total en sortie
            m_Qw_report = m_Qw_sto_unit_report_e * m_nb_assembl;

            /*Test du sous-dimmensionnement sur 24 heures consécutives en rafale sur le stockage*/
            Test_sous_dimensionnement(aId_fonction);
        }

        /// <summary>
        /// Calcul du puisage ballon ECS seul générique.
        /// </summary>
        /// <param name="aQreq_ch">ballon</param>
        /// <param name="aTheta_amb">ballon</param>
        public void Calcul_Energie_Puise_Boucle_Chauffage_SSC(double aQreq_ch, ref double aTheta_amb)
        {
            m_Ballon_Stockage_Collection[0].Theta_bz.CopyTo(m_Gestion_Regulation_Boucle_Chauffage_pour_SSC.Theta_bz_iter_prec, 0);
            m_Gestion_Regulation_Boucle_Chauffage_pour_SSC.Q_req_ch = aQreq_ch;
            m_Gestion_Regulation_Boucle_Chauffage_pour_SSC.Theta_amb = aTheta_amb;
            m_Gestion_Regulation_Boucle_Chauffage_pour_SSC.Calcul_Energie_Puise_et_Restante();
        }

        /// <summary>
        /// Effectue un test de sous-dimensionnement des ballons.
        /// On considère alors que le générateur ne peut plus chauffer correctement les ballons, ce qui implique le remplissage du ballon d'ECS en pull & draw.
        /// </summary>
        /// <param name="Id_fonction">chauffage ou ECS</param>
        private void Test_sous_dimensionnement(RT_Types_Fonctionnements_Generateur Id_fonction)
        {
            // Counts consecutive draws that leave at least 1e-3 carried over. A smaller remainder
            // resets the count: draws leaving 2, 3 and 0 give 1, 2 and 0.
            if (m_Qw_report < 1e-3)
            {
                m_nb_pas_de_temps_ss_dimension = 0;
            }
            else
            {
                m_nb_pas_de_temps_ss_dimension = checked(m_nb_pas_de_temps_ss_dimension + 1);
            }
        }
        #endregion

        #region CALCUL_CONSO RECALCUL DE LA PUISSANCE REQUISE lors du multi-puisage - 1 ballon***
        /// <summary>
        /// Calcul_Puissance_Requise_et_Fournie_par_la_base_Ecs
        /// </summary>
        public void Calcul_Puissance_Requise_et_Fournie_par_la_base_Ecs(E_Ballon aBallon, double aTheta_b_moy_ech, double aRat_puiDispo)
        {
            // The chosen tank's loss profile feeds regulation 0 before its required power is
            // computed.
            m_Ballon_Stockage_Collection[(int)aBallon].p_e_z.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].p_e_z, 0);
            m_Gestion_Regulation_Thermostat_Ballon_Collection[0].vp_tot = m_vp_tot;
            m_Gestion_Regulation_Thermostat_Ballon_Collection[0].Calcul_fp_et_Puissance_Requise(true);

            // The supplied power is kept separately so it can be injected into the tank later.
            m_Q_fou_base = m_Assemblage_Echangeur_Generateur_Ballon_Collection[0].Run_Ecs(m_Gestion_Regulation_Thermostat_Ballon_Collection[0].p_req_sto, aTheta_b_moy_ech, aRat_puiDispo);
            m_Phi_vc_base_app[0] = m_Assemblage_Echangeur_Generateur_Ballon_Collection[0].Generateur_Pour_Stockage.Phi_vc;
            /*Avant tout calcul, il faut préparer les Q_fou pour les reports en multi-puisage sur la base et recopier la zinj dans un variable*/
            m_Q_fou_base_ballon = m_Q_fou_base;
        }
        /// <summary>
        /// Injection_Puissance_Fournie_Zone
        /// </summary>
        public void Injection_Puissance_Fournie_Zone(E_Ballon aBallon, double aP_base, int Zone)
        {
            // All injections are cleared first, so only the given zone holds power afterwards.
            m_Ballon_Stockage_Collection[(int)aBallon].Init_Piz();
            /*Injection des données physiques de stockage eau chaude dans balon*/
            m_Ballon_Stockage_Collection[(int)aBallon].p_iz[Zone] = aP_base;
        }
        /// <summary>
        /// Injection_Puissance_Fournie_dans_la_base
        /// </summary>
        public void Injection_Puissance_Fournie_dans_la_base(E_Ballon aBallon)
        {
            Injection_Puissance_Fournie_Zone(aBallon, m_Q_fou_base_ballon, m_Gestion_Regulation_Thermostat_Ballon_Collection[0].z);
        }
        /// <summary>
        /// Calcul_Temperature_Apres_Multi_Puisage
        /// </summary>
        public void Calcul_Temperature_Apres_Multi_Puisage(E_Ballon aBallon)
        {
            m_Ballon_Stockage_Collection[(int)aBallon].Calcul_Temperature_Apres_Multi_Puisage();
            m_Ballon = aBallon;
        }
        /**Cette routine peut être utilisée s'il y a un preneur non connecté sur un ballon (EAU TECHNIQUE ETC.)
        on peut calculer les vrais pertes sans tenir compte de la puissance utilisée en appoint.
        Donc l'appoint ne doit jouer aucun rôle sur le tableau des pertes sur le ballon.
        Si l'appoint vient "effacer" du tableau des pertes des valeurs de pertes pour 2 zones,
        les pertes recalculés pour les deux volumes seront légérement supérieurs aux pertes en appoint initiales
        cela occasionnera des Qinstecs,2=0 etc . cela doit être évité; -> Il nous faut donc deux tableau de pertes*/
        public void Annule_Pertes_Appoint()
        {
            /*Injection des pertes dans le DATA pour la sortie*/
            Injecte_Pertes_Data_Sortie();
            /*et on le remet à zéro pour une injection de perte sans prise en compte de l appoint*/
            m_Ballon_Stockage_Collection[0].Init_Pez();
        }
        #endregion

        #region CALCUL_CONSO RECALCUL DE LA PUISSANCE REQUISE lors du multi-puisage - 2 ballons***
        /// <summary>
        /// Calcul_Puissance_Requise_et_Fournie_par_lappoint_Ecs
        /// </summary>
        public void Calcul_Puissance_Requise_et_Fournie_par_lappoint_Ecs(E_Ballon aBallon, double aTheta_b_moy_ech, double aRat_puiDispo)
        {
            // The injection at the base zone is removed before the appoint is sized. Regulation 1
            // then reads current temperatures rather than the previous-step ones.
            m_Ballon_Stockage_Collection[(int)aBallon].p_iz[m_Gestion_Regulation_Thermostat_Ballon_Collection[0].z] = 0.0;
            /*Next is theta_bz_t_prec_2 for the appoint*/
            m_Ballon_Stockage_Collection[(int)aBallon].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec_h_2, 0);
            m_Ballon_Stockage_Collection[(int)aBallon].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].theta_z_prec, 0);
            m_Ballon_Stockage_Collection[(int)aBallon].Theta_bz.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].Theta_bz_iter_prec, 0);
            m_Gestion_Regulation_Thermostat_Ballon_Collection[1].vp_tot = m_vp_tot;
            m_Gestion_Regulation_Thermostat_Ballon_Collection[1].Calcul_fp_et_Puissance_Requise(false);

            m_Q_fou_app = m_Assemblage_Echangeur_Generateur_Ballon_Collection[1].Run_Ecs(m_Gestion_Regulation_Thermostat_Ballon_Collection[1].p_req_sto, aTheta_b_moy_ech, aRat_puiDispo);
            m_Phi_vc_base_app[1] = m_Assemblage_Echangeur_Generateur_Ballon_Collection[1].Generateur_Pour_Stockage.Phi_vc;
            m_Q_fou_app_ballon = m_Q_fou_app;
        }

        /// <summary>
        /// Injection_Puissance_Fournie_dans_lappoint
        /// </summary>
        public void Injection_Puissance_Fournie_dans_lappoint(E_Ballon aBallon, double aQ_fou_app)
        {
            // This overload adds to the zone's injection, while the one below overwrites it with
            // the stored appoint power.
            m_Ballon_Stockage_Collection[(int)aBallon].p_iz[m_Gestion_Regulation_Thermostat_Ballon_Collection[1].z] += aQ_fou_app;
        }

        /// <summary>
        /// Injection_Puissance_Fournie_dans_lappoint
        /// </summary>
        public void Injection_Puissance_Fournie_dans_lappoint(E_Ballon aBallon)
        {
            m_Ballon_Stockage_Collection[(int)aBallon].p_iz[m_Gestion_Regulation_Thermostat_Ballon_Collection[1].z] = m_Q_fou_app_ballon;
        }
        #endregion

        #region CALCUL_CONSO PERTES ET PERTES RECUPERABLES
        /// <summary>
        /// Calcul_Pertes
        /// </summary>
        public void Calcul_Pertes(E_Ballon aBallon, double aTheta_amb)
        {
            /*il faut empécher ce calcul d'être redistribué une secnd fois
            puisqu'il y a 2 générateurs qui prennent tour à tour la main*/
            if (!m_Pertes_Deja_Calculees[(int)aBallon])
            {
                // Only the first call per tank per hour counts. The ambient temperature of later
                // calls in the same hour is ignored.
                mTheta_amb = aTheta_amb;
                m_Ballon_Stockage_Collection[(int)aBallon].Calcul_pertes(aTheta_amb);
                // Holds the recoverable losses of the last tank whose losses were computed this
                // hour.
                m_phi_perte_vc_sto = Calcul_Pertes_Stockage_Recuperable(aBallon);
                m_Pertes_Deja_Calculees[(int)aBallon] = true;
            }
        }

        /// <summary>
        /// p_e*v_donne*nombre_assemblage
        /// </summary>
        /// <param name="aBallon">Base ou Appoint</param>
        /// <returns>pertes</returns>
        double Calcul_Pertes_Stockage_Recuperable_En_Volume_Chauffe(E_Ballon aBallon)
        {
            return this.nb_assembl * m_Ballon_Stockage_Collection[(int)aBallon].p_e;
        }

        /// <summary>
        /// 0 si aucun assemblage ballon n'est dans un endroit chauffé.
        /// </summary>
        /// <param name="aBallon">Base ou Appoint</param>
        /// <returns>0</returns>
        double Calcul_Pertes_Stockage_Recuperable_Hors_Volume_Chauffe(E_Ballon aBallon)
        {
            return 0.0;
        }
        #endregion

        #region CALCUL CONSO - 2018***
        /// <summary>
        /// Calcul_Puissance_Requise_et_Fournie_Generateur_2018
        /// </summary>
        public void Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon aBallon, double aQ_req_ECS, double aQ_req_CH, RT_Gen_Ballon Gen_Ballon)
        {
            // Clears this generator's injection zone before sizing it, then passes the tank's
            // current temperatures and losses to the matching regulation.
            m_Ballon_Stockage_Collection[(int)aBallon].p_iz[m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].z] = 0.0;
            /*Next is theta_bz_t_prec_2 for the appoint*/
            m_Ballon_Stockage_Collection[(int)aBallon].theta_bz_t_prec_2.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].theta_z_prec_h_2, 0);
            m_Ballon_Stockage_Collection[(int)aBallon].theta_bz_t_prec.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].theta_z_prec, 0);
            m_Ballon_Stockage_Collection[(int)aBallon].Theta_bz.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].Theta_bz_iter_prec, 0);
            m_Ballon_Stockage_Collection[(int)aBallon].p_e_z.CopyTo(m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].p_e_z, 0);
            m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].vp_tot = m_vp_tot;

            // The starting value is always replaced by one of the two branches below.
            double aTheta_b_moy_ech = 99.0;

            if (Gen_Ballon == RT_Gen_Ballon.Base)
            {
                m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].Calcul_fp_et_Puissance_Requise(true);
                aTheta_b_moy_ech = Recoit_Temperature_Echangeur_Base();
            }
            else
            {
                m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].Calcul_fp_et_Puissance_Requise(false);
                aTheta_b_moy_ech = Recoit_Temperature_Echangeur_Appoint();
            }

            /*Attribution de la puissance requise en entrée du bouclage avant prise en compte des besoins ECS*/
            double aQ_req_ECS_avant_prio = m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].p_req_sto;
            /*R_fonctecs_base_app.Qbs=1 et pas 0 (conformément au a) en page 341 (Q_b,z/Q_nec/Q_r).*/
            double aRat_puiDispo = 1.0;

            // Both appoint supplied-power fields are zeroed on every call, for the base as well as
            // the appoint.
            m_Q_fou_app = 0.0;
            m_Q_fou_app_ballon = 0.0;


            /**********************************************************************************************************/
            /**************************B - Calcul de la puissance fournie par générateur echangeur**********************/
            /**********************************************************************************************************/
            if (IdEcs_Seul == 1 || aQ_req_ECS > 0) //ECS est privilégié ou ECS en mode instantané (on privilégie l'ECS comme si la condition d'activation était respectée aux 1/3 du débit nominal)
            {
                /**********************************************************************************************************/
                /**************************Première itération de calcul des puissances fournies par la base et de l'appoint*/
                /**********************************************************************************************************/
                m_Q_fou[(int)Gen_Ballon] += m_Assemblage_Echangeur_Generateur_Ballon_Collection[(int)Gen_Ballon].Run_Ecs(aQ_req_ECS_avant_prio, aTheta_b_moy_ech, aRat_puiDispo);
                // The generator runs only when ECS has priority or there is an ECS request.
                // Supplied and stored power are accumulated until OnNewHour resets them.
                m_Q_fou_sto[(int)Gen_Ballon] += m_Q_fou[(int)Gen_Ballon];
                m_Phi_vc_base_app[(int)Gen_Ballon] = m_Assemblage_Echangeur_Generateur_Ballon_Collection[(int)Gen_Ballon].Generateur_Pour_Stockage.Phi_vc;

                /*Première itération : besoin requis en entrée du gnr = requis avant prise en compte bouclage*/
                aQ_req_ECS_avant_prio -= m_Q_fou[(int)Gen_Ballon];
                aRat_puiDispo -= (m_Assemblage_Echangeur_Generateur_Ballon_Collection[(int)Gen_Ballon].Generateur_Pour_Stockage as IMoteur_Service_ECS).R_fonctecs;
            }
        }

        /// <summary>
        /// Injection_Puissance_Fournie
        /// </summary>
        public void Injection_Puissance_Fournie_2018(E_Ballon aBallon, RT_Gen_Ballon Gen_Ballon)
        {
            // An injection-type connection sets temperatures from direct injection at the
            // regulation setpoint, then mixes and caps them. Otherwise the stored power is placed
            // in the regulation zone and the multi-draw temperatures are recomputed.
            if ((m_Assemblage_Echangeur_Generateur_Ballon_Collection[(int)Gen_Ballon] as COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon).Echangeur_Ballon is COMETH_Connexion_Injection)
            {
                double theta_c_regulation = m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].theta_c;
                m_Ballon_Stockage_Collection[(int)aBallon].Calcul_Temperature_Apres_Injection_2018(theta_c_regulation, m_Q_fou_sto[(int)Gen_Ballon]);
                m_Ballon_Stockage_Collection[(int)aBallon].Melange_Et_Ecrete_Temperatures();
            }
            else
            {
                /*attribution de q_fou_sto en multipuisage infini*/
                m_Ballon_Stockage_Collection[(int)aBallon].Init_Piz();
                /*Injection des données physiques de stockage eau chaude dans balon*/
                m_Ballon_Stockage_Collection[(int)aBallon].p_iz[m_Gestion_Regulation_Thermostat_Ballon_Collection[(int)Gen_Ballon].z] += m_Q_fou_sto[(int)Gen_Ballon];
                m_Ballon_Stockage_Collection[(int)aBallon].Calcul_Temperature_Apres_Multi_Puisage();
            }
            // Records the tank last heated. Injecte_Pertes_Data_Sortie reads its losses.
            m_Ballon = aBallon;
        }
        /// <summary>
        /// Recoit_Temperature_Echangeur_Base
        /// </summary>
        /// <returns></returns>
        public double Recoit_Temperature_Echangeur_Base()
        {
            // Mean temperature seen by the base exchanger. The zone limit is stored as a double
            // and truncated to int here.
            return m_Ballon_Stockage_Collection[0].Calcul_Temperature_Moyenne_Vue_Par_Un_Echangeur(m_Ballon_Stockage_Collection[0].hech_base,
                                                                                                   m_Gestion_Regulation_Thermostat_Ballon_Collection[0].z,
                                                                                                   (int)m_z_max_echangeur_et_hrest_base[0],
                                                                                                   m_z_max_echangeur_et_hrest_base[1]);
        }

        /// <summary>
        /// Recoit_Temperature_Echangeur_Appoint
        /// </summary>
        /// <returns></returns>
        public double Recoit_Temperature_Echangeur_Appoint()
        {
            return m_Ballon_Stockage_Collection[0].Calcul_Temperature_Moyenne_Vue_Par_Un_Echangeur(m_Ballon_Stockage_Collection[0].hech_appoint,
                                                                                                   m_Gestion_Regulation_Thermostat_Ballon_Collection[1].z,
                                                                                                   (int)m_z_max_echangeur_et_hrest_appoint[0],
                                                                                                   m_z_max_echangeur_et_hrest_appoint[1]);
        }
        #endregion
        #region Recoit des variables
        /// <summary>
        /// Recoit_Variables_Distribution_Chauffage
        /// </summary>
        /// <param name="aTheta_Retour_Ch"></param>
        /// <param name="aTheta_Depart_Ch"></param>
        /// <param name="aqv"></param>
        /// <param name="aV"></param>
        public void Recoit_Variables_Distribution_Chauffage(double aTheta_Retour_Ch, double aTheta_Depart_Ch, double aqv, double aV)
        {
            /*Ce recoit des variable de la distribution chauffage*/
            Theta_Cons_Sortie_Ch = aTheta_Depart_Ch;
            Theta_Retour_Ch = aTheta_Retour_Ch;
            qv_Ch = aqv;
        }

        /// <summary>
        /// Recoit_Variables_Distribution_ECS
        /// </summary>
        /// <param name="aTheta_Retour_ECS"></param>
        /// <param name="aTheta_Depart_ECS"></param>
        /// <param name="aqv_boucle"></param>
        /// <param name="aVef"></param>
        /// <param name="aQw_rechauboucle"></param>
        public void Recoit_Variables_Distribution_ECS(double aTheta_Retour_ECS, double aTheta_Depart_ECS, double aqv_boucle, double aVef, double aQw_rechauboucle)
        {
            /*Ce recoit des variable de la distribution ECS*/
            Theta_Cons_Sortie_Ecs = aTheta_Depart_ECS;
            Theta_Retour_Ecs = aTheta_Retour_ECS;
            qv_boucle_Ecs = aqv_boucle;
            V_ef_Ecs = aVef;
            Qw_rechauboucle = aQw_rechauboucle;
        }
        #endregion
        #region MOTEUR
        /// <summary>
        /// Calcul_Debit_ECS_Moyen
        /// </summary>
        public void Calcul_Debit_ECS_Moyen() 
        {
            // φ is the hot-water fraction that gives 40 °C when mixed with cold water. The outlet
            // setpoint must differ from the cold-water temperature. Example: cold 10 and setpoint
            // 55 give φ 0.667 and Vtura 0.032.
            double φ = (40.0 - m_Theta_CW) / (Theta_Cons_Sortie_Ecs - m_Theta_CW);
            double Vtura = 0.048 * φ;
            /*Interval de soutirage dans la pratique N=Votopo/Vtura 	
            Le 1/3 du débit nominal est vérifié en débit réel de robinet sur les cycles M puisage type 64L/min*/
            double N = 0.0;
            if (V_ef_Ecs > 0.0)
            {
                // Rounded to the nearest whole draw and at least 1; Math.Round rounds halves to
                // even. Example: 0.16 / 0.032 gives N = 5. With no volume, N stays 0, and the flow
                // and time become 0.
                N = Math.Max(1.0, Math.Round(V_ef_Ecs / Vtura));
            }
            /*Dans cette mesure N est un nombre de puisage total et non le nombre n par tranche de puisage horaire (Entier >=1)*/
            double φ1 = 1.0;
            /*calcul du débit de robinet*/
            qv_ef_Ecs = 0.06 * N * m_qv_nom_puisage * φ;
            if (N > 1)
            {
                // Several draws are not simultaneous, so flow is reduced by 0.8 / √(N − 1).
                // Example: N = 5 gives φ1 0.4, flow 0.48 and tap time min(1, 5 × 8 / 60 × 0.4) ≈
                // 0.267.
                φ1 = 0.8 / Math.Sqrt(N - 1);
                qv_ef_Ecs = 0.06 * N * m_qv_nom_puisage * φ * φ1;
            }
            /*temps de fonctionnement du robinet limité à N*8 l/min*/
            m_t_puis_Ecs = Math.Min(1.0, N * m_t_un_puisage_moyen / 60.0 * φ1);
        }
        #endregion

        #region DATA SORTIE
        /// <summary>
        /// Injecte_Data_Sortie
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // Runs at the end of each hour. It records the draw request after loop reheating has
            // been removed.
            int actualHour = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qw_report[actualHour] = m_Qw_report;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Qw_sto_unit_e[actualHour] = m_Qw_req;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_v_puise[actualHour] = m_vp_tot;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_theta_preleve[actualHour] = m_Theta_preleve;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Theta_cw[actualHour] = Climat.Teau.Valeur;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_req_sto[0, actualHour] = m_Gestion_Regulation_Thermostat_Ballon_Collection[0].p_req_sto;
            m_Data_Sortie_Assemblage_Ballon_Generique.O_fp[actualHour] = m_Gestion_Regulation_Thermostat_Ballon_Collection[0].F_p;
            if (m_Generateur_Base is IMoteur_Boucle_Solaire)  // cas boucle solaire ECS déportée
            {
                m_Data_Sortie_Assemblage_Ballon_Generique.O_P_sol[actualHour] = (m_Generateur_Base as IMoteur_Boucle_Solaire).p_sol;
                m_Data_Sortie_Assemblage_Ballon_Generique.O_Isr_star[actualHour] = (m_Generateur_Base as IMoteur_Boucle_Solaire).Isr_star;
            }
                        
            COMETH_Ballon_Stockage tmp = m_Ballon_Stockage_Collection[0];
            for (int zonectr = 0; zonectr < tmp.n_zone; zonectr = checked(zonectr + 1))
                m_Data_Sortie_Assemblage_Ballon_Generique.O_theta_bz[zonectr, actualHour] = tmp.Theta_bz_t[zonectr];
            if (m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count == 2)
            {
                m_Data_Sortie_Assemblage_Ballon_Generique.O_Q_req_sto[1, actualHour] = m_Gestion_Regulation_Thermostat_Ballon_Collection[1].p_req_sto;
                // With two generators, F_p of the appoint replaces the base value written above.
                m_Data_Sortie_Assemblage_Ballon_Generique.O_fp[actualHour] = m_Gestion_Regulation_Thermostat_Ballon_Collection[1].F_p;
            }
            if (m_Ballon_Stockage_Collection.Count == 2)
            {
                // Four zones are copied, so the appoint tank must have at least 4.
                for (int zonectr2 = 0; zonectr2 < 4; zonectr2 = checked(zonectr2 + 1))
                    m_Data_Sortie_Assemblage_Ballon_Generique.O_theta_bz_appoint[zonectr2, actualHour] = m_Ballon_Stockage_Collection[1].Theta_bz_t[zonectr2];
            }
            m_Data_Sortie_Assemblage_Ballon_Generique.O_P_ap[actualHour] = m_Q_fou_app;
        }

        /// <summary>
        /// Injection des pertes pour Data_Sortie
        /// </summary>
        public void Injecte_Pertes_Data_Sortie()
        {
            // Writes the first 4 zone losses of the tank last recorded in m_Ballon, so that tank
            // needs at least 4 zones.
            int h = Cadenceur.T_Simul.Valeur;
            for (int i = 0; i < 4; i = checked(i + 1))
            {
                m_Data_Sortie_Assemblage_Ballon_Generique.O_Pez[i, h] = m_Ballon_Stockage_Collection[(int)m_Ballon].p_e_z[i];
            }
        }
        #endregion

        #region DELEGATE DE CALCUL CONSO
        /// <summary>
        /// DCalcul_Volume_Puise.
        /// </summary>
        /// <param name="aQw_req"></param>
        /// <param name="Id_fonction"></param>
        public delegate void DCalcul_Volume_Puise(double aQw_req, RT_Types_Fonctionnements_Generateur Id_fonction);

        /// <summary>
        /// DCalcul_Consommation.
        /// </summary>
        /// <param name="aQ_req_ch">aQ_req_ch.</param>
        /// <param name="aQ_req_ecs">aQ_req_ecs.</param>
        /// <param name="aQ_Cef_Ch">aQ_Cef_Ch.</param>
        /// <param name="aQ_Cef_Ecs">aQ_Cef_Ecs.</param>
        /// <param name="aQ_fou">aQ_fou.</param>
        /// <param name="aPhi_vc">aPhi_vc.</param>
        /// <param name="aQprelec">aQprelec.</param>
        public delegate void DCalcul_Consommation
        (
            double aQ_req_ch,
            double aQ_req_ecs,
            RT_Consommations_Energies aQ_Cef_Ch,
            RT_Consommations_Energies aQ_Cef_Ecs,
            ref double aQ_fou,
            ref double aPhi_vc,
            ref double aQprelec
        );

        /// <summary>
        /// D_Calcul_Pertes_Stockage_Recuperable
        /// </summary>
        /// <param name="aBallon"></param>
        /// <returns></returns>
        public delegate double D_Calcul_Pertes_Stockage_Recuperable(E_Ballon aBallon);

        #endregion
    }
}
