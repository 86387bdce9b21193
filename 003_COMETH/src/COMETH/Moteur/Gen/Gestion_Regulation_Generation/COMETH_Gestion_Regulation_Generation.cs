/*
 * Holds the state of the generation management and builds it. The constructor copies the input,
 * creates empty collections, dictionaries and lists, and subscribes to the clock's initialization,
 * new-hour and end-of-hour events. It sets the per-group demand delegates to their inactive
 * variants and picks an interior or exterior ambiance from m_Pos_Gen. At initialization, the
 * largest ECS and heating temperatures of the distributions are pushed to each tank assembly's
 * regulation. Each new hour clears the accumulators and recomputes the ECS-only flag of every ECS
 * generator.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;


using Moteur = COMETH.Moteur;

using Saison_Generation = COMETH.Moteur.Ein.Saisons.COMETH_Saison_Generation;
using Distribution_Intergroupe_ECS_Collection = COMETH.Moteur.Dis.Distribution_Intergroupe_ECS.COMETH_Distribution_Intergroupe_ECS_Collection;
using Distribution_Intergroupe_Chaud_Collection = COMETH.Moteur.Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Chaud_Collection;
using Distribution_Intergroupe_Froid_Collection = COMETH.Moteur.Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Froid_Collection;
using COMETH.Moteur.Gen.Generateur;
using Source_Amont_Collection = COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont_Collection;


using Data_Sortie_Gestion_Regulation_Generation = COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation.COMETH_Data_Sortie_Gestion_Regulation_Generation;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    internal partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        /// <summary>
        /// Null when there is no direct cooling distribution; Run checks for null before using it.
        /// </summary>
        protected IMoteur_Distribution_Rafraichissement_Direct m_Dist_Raf_Direct;
        /// <summary>
        /// Aut_eff_gen_ch and Aut_eff_gen_fr gate heating and cooling dispatch and are copied to
        /// the outputs every hour.
        /// </summary>
        protected Saison_Generation m_Saison_Generation;
 
        protected Source_Amont_Collection m_Source_Amont_Collection;
        /// <summary>
        /// Indexed by the positions stored in the m_List_Pos_Gen_* lists during dispatch.
        /// </summary>
        protected COMETH_Generateur_Collection m_Generateur_Collection;
        protected COMETH_Generateur_Collection m_Generateur_sous_Heliopac_Collection;
        /// <summary>
        /// Read in Ajout_Consos_Generateurs_Dans_Generation to redirect ECS consumption of
        /// generators whose parent is one of these systems.
        /// </summary>
        public COMETH_Generateur_Collection m_t5_HELIOPAC_Geopacsystem_Collection;


        protected Distribution_Intergroupe_ECS_Collection m_Dist_Primaire_ECS_Collection;
        protected Distribution_Intergroupe_Chaud_Collection m_Dist_Primaire_Chaud_Collection;
        protected Distribution_Intergroupe_Froid_Collection m_Dist_Primaire_Froid_Collection;
        /// <summary>
        /// Per-key demands for cooling, ECS and heating; created empty in the constructor.
        /// </summary>
        protected Dictionary<int, double> m_Q_req_fr;
        protected Dictionary<int, double> m_Q_req_ecs;
        protected Dictionary<int, double> m_Q_req_ch;


        private Moteur.Projet.COMETH_Projet projet;


        private int m_Pos_Gen;
        private int m_Id_Bat;
        private E_Type_Gestion_Chaud m_Type_Gest_Ch;
        private E_Type_Gestion_Froid m_Type_Gest_Fr;
        private double m_Theta_Wm_Ch;
        private double m_Theta_Wm_Fr;
        private double m_Theta_Wm_Ecs;
        private E_Type_Priorite m_Type_Priorite;
        private int m_Idraccord_Gnr;
        /// <summary>
        /// Number of steps a generator stays engaged after demand reaches its switching threshold.
        /// </summary>
        private int m_Nbasculement;
        private int m_Id_Et;

        private ICOMETH_Ambiance mAmbiance;

        private Dictionary<int, double> m_Rat_Surf_Dess_Ch;
        private Dictionary<int, double> m_Rat_Surf_Dess_Fr;
        private Dictionary<int, double> m_Rat_Surf_Dess_Ecs;

        protected Dictionary<int, double> m_Rat_Bes_gr_Ecs;
        protected Dictionary<int, double> m_Rat_Bes_gr_Ch;
        protected Dictionary<int, double> m_Rat_Bes_gr_Fr;
        protected Dictionary<int, double> m_Rat_Bes_gr_Ch_Ecs; // Contient les données reelles en distribution simple Chauffage
        protected List<int> m_List_Gr;
        protected List<int> m_List_Gr_ECS;
        protected List<int> m_List_Gr_Ch;
        protected List<int> m_List_Gr_Fr;
        protected List<int> m_List_Gr_Ch_Ecs;

        protected double m_A_dess_Ch_ECS;
        /// <summary>
        /// Uncovered demand left after dispatch in each service.
        /// </summary>
        protected double m_Q_rep_Ch;
        protected double m_Q_rep_Fr;
        private double m_Q_rep_Ecs;
        /// <summary>
        /// Previous-hour uncovered demands, set at the end of Run.
        /// </summary>
        protected double m_Q_rep_Ch_h_1;
        protected double m_Q_rep_Fr_h_1;
        private double m_Q_rep_Ecs_h_1;
        /// <summary>
        /// Relaunch hours are excluded from the heating undersizing count.
        /// </summary>
        private bool m_Irelance_Ch;
        private bool m_Irelance_Fr;
        protected double m_Theta_Aval_Ch;
        private double m_Theta_Aval_Ch_h_1;
        protected double m_Theta_Aval_Fr;
        private double m_Theta_Aval_Fr_h_1;
        private double m_Theta_Aval_Ecs;
        protected double m_Theta_Retour_Ecs;
        protected double m_Theta_Depart_Ecs;
        protected double  m_qv_boucle_e;
        protected double  m_Qw_rechauboucle;
        protected double  m_V_ef_ECS;

        /// <summary>
        /// Consecutive hours of heating shortfall, with its previous-hour value.
        /// </summary>
        private int m_Nbsousdim_Ch;
        private int m_Nbsousdim_Ch_h_1;

        private int m_Nbsousdim_Fr;
        private int m_Nbsousdim_Fr_h_1;

        private double m_Theta_Max_Ch_dp;
        private double m_Theta_Min_Fr_dp;
        protected double m_Pngen_Tot_Ch;
        protected double m_Pngen_Tot_Fr;
        private double m_Pngen_Tot_Ecs;
        /// <summary>
        /// Shares of total demand per generator position, used by the no-priority split.
        /// </summary>
        protected Dictionary<int, double> m_Rat_Pngen_Ch;
        protected Dictionary<int, double> m_Rat_Pngen_Fr;
        protected Dictionary<int, double> m_Rat_Pngen_Ecs;
        private List<int> m_List_Pos_Gen_Fr;
        private List<int> m_List_Pos_Gen_Ecs;
        private List<int> m_List_Pos_Gen_Ch_Ecs;
        private List<int> m_List_Pos_Gen_Fr_Ecs;
        /// <summary>
        /// Switching thresholds read at index + 1 of each generator's place in its list.
        /// </summary>
        private double[] m_Pngen_Ch_Ecs;
        private double[] m_Pngen_Fr_Ecs;
        private double[] m_Pngen_Ch;
        private double[] m_Pngen_Fr;
        private double[] m_Pngen_Ecs;
        /// <summary>
        /// Generators that ran in cooling this hour; cleared in OnNewHour.
        /// </summary>
        protected List<IMoteur_Generateur> m_generateurs_en_froid;
        private double m_Q_fou_gnr_fr;
        protected double m_Q_req_Ch_Tot_SR;
        protected double m_Q_req_Fr_Tot_SR;
        protected double m_Q_req_Ecs_Tot_SR;
        protected double m_Q_req_Ch_Tot_AR;
        protected double m_Q_req_Fr_Tot_AR;
        protected double m_Q_req_Ecs_Tot_AR;
        /// <summary>
        /// Cleared each hour, filled after dispatch, copied to output at end of hour.
        /// </summary>
        protected COMETH_Matrice_Consommation m_Q_Cef_Gen;
        private double m_Sum_Agr_Gen;
        private Dictionary<int, double> m_Rat_Surf_Gen;
        private Dictionary<int, double> m_Rat_Bes_Gen_Ch;
        private Dictionary<int, double> m_Rat_Bes_Gen_Fr;
        private Dictionary<int, double> m_Rat_Bes_Gen_Ecs;
        /// <summary>
        /// Hourly accumulators added to by every generator run and reset in OnNewHour.
        /// </summary>
        protected double m_Phi_Vc_Tot;
        protected double m_Qprelec_Tot;
        /// <summary>
        /// Undersizing flags; once set they are not reset by the class.
        /// </summary>
        private bool m_Idsousdim_Court_Ch;
        private bool m_Idsousdim_Long_Ch;
        private bool m_Idsousdim_Court_Fr;
        private bool m_Idsousdim_Long_Fr;
        /// <summary>
        /// One consumption matrix per group id, cleared and refilled in Repartition_Conso.
        /// </summary>
        private Dictionary<int, COMETH_Matrice_Consommation> m_Q_Cef_gr;
        private Dictionary<int, double> m_Q_prelec_gr;
        private List<IMoteur_Generateur> m_Generateurs_Base_Appoint_ECS;
        private List<IMoteur_Generateur> m_Generateurs_Base_Appoint_CH;
        protected COMETH_Generateur_Collection m_Assemblage_Ballon_Collection;
        /// <summary>
        /// Assembly count per generator; an absent key means 1.
        /// </summary>
        private Dictionary<IMoteur_Generateur, int> m_Nb_Assemblage_Generateurs_Base_Appoint;
        /// <summary>
        /// Remaining switching steps per generator, read and written by the alternating dispatch.
        /// </summary>
        private Dictionary<IMoteur_Generateur, int> m_Nb_Basculements_Generateurs;
        private const double m_Rho_Cp_Eau = 1160.674; //Wh/(m³·K)

        // Pour sorties
        protected Data_Sortie_Gestion_Regulation_Generation m_Data_Sortie_Gestion_Regulation_Generation;

        public Run_Dist_Primaire_ECS m_Calcul_Dist_Primaire_ECS;
        private Calcul_Ratio_Besoins_Ecs m_Calcul_Ratio_Besoins_Ecs;
        protected Run_Dist_Primaire_Chaud m_Calcul_Dist_Primaire_Chaud;
        protected Calcul_Ratio_Besoins_Chaud m_Calcul_Ratio_Besoins_Chaud;
        protected Run_Dist_Primaire_Froid m_Calcul_Dist_Primaire_Froid;
        protected Calcul_Ratio_Besoins_Froid m_Calcul_Ratio_Besoins_Froid;
        /// <summary>
        /// Dispatch strategy invoked through Gestion_Priorite_Fonctionnement_Gen.
        /// </summary>
        public Gestion_Priorite_Fonctionnement_Generateur m_Gestion_Priorite_Fonctionnement_Generateur;
        protected Calcul_Temperatures_Fonctionnement_Generation_Chaud m_Calcul_Temperatures_Fonctionnement_Generation_Chaud;
        protected Calcul_Temperatures_Fonctionnement_Generation_Froid m_Calcul_Temperatures_Fonctionnement_Generation_Froid;
        private Gestion_Sans_Priorite_Avec_Sans_Chauffage m_Gestion_Sans_Priorite_Avec_Sans_Chauffage;
        private Gestion_Sans_Priorite_Avec_Sans_Refroidissement m_Gestion_Sans_Priorite_Avec_Sans_Refroidissement;
        private Gestion_Sans_Priorite_Avec_Sans_Ecs m_Gestion_Sans_Priorite_Avec_Sans_Ecs;
        private Gestion_Cascade_Avec_Sans_Chauffage m_Gestion_Cascade_Avec_Sans_Chauffage;
        private Gestion_Cascade_Avec_Sans_Refroidissement m_Gestion_Cascade_Avec_Sans_Refroidissement;
        private Gestion_Cascade_Avec_Sans_Ecs m_Gestion_Cascade_Avec_Sans_Ecs;
        private Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste m_Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste;
        private Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste m_Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste;
        private Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste m_Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste;
        /// <summary>
        /// Set to their inactive handlers in the constructor.
        /// </summary>
        internal Calcul_Demande_energie_par_groupe Calcul_Demande_energie_par_groupe_Chaud;
        internal Calcul_Demande_energie_par_groupe Calcul_Demande_energie_par_groupe_Froid;
        internal Calcul_Demande_energie_par_groupe Calcul_Demande_energie_par_groupe_Ecs;
        private List<int> m_List_Prio_Gen;
        protected COMETH_Generateur_Collection m_Generateur_Collection_2018;
        protected COMETH_Generateur_Collection m_Generateur_Instantanne_Collection_2018;

        // Stockage des Broadcast
        internal event Broadcast_Qreq Broadcast_Qreq_Ch;
        internal event Broadcast_Qreq Broadcast_Qreq_Fr;
        internal event Broadcast_Qprelec Broadcast_Qprelec_Groupes;
        internal event Broadcast_Qrep_Ch_Fr Broadcast_Qrep;
        internal event Broadcast_Matrice_Conso Broadcast_Cef;


        /// <summary>
        /// Heating generator positions used by cascade, split and alternating dispatch.
        /// </summary>
        private List<int> m_List_Pos_Gen_Ch { get; set; }
        /// <summary>
        /// Per-key undersizing counters and flags; the four Idsousdim_*_BE dictionaries are written
        /// to the output each hour.
        /// </summary>
        protected Dictionary<int, int> Nbsousdim_Ch_BE { get; set; }
        protected Dictionary<int, int> Nbsousdim_Ch_h_1_BE { get; set; }

        protected Dictionary<int, int> Nbsousdim_Fr_BE { get; set; }
        protected Dictionary<int, int> Nbsousdim_Fr_h_1_BE { get; set; }
        public Dictionary<int, Boolean> Idsousdim_Court_Ch_BE { get; set; }
        public Dictionary<int, Boolean> Idsousdim_Long_Ch_BE { get; set; }
        public Dictionary<int, Boolean> Idsousdim_Court_Fr_BE { get; set; }
        public Dictionary<int, Boolean> Idsousdim_Long_Fr_BE { get; set; }



        private double m_Btherm = 0;
        /// <summary>
        /// Subscriptions to OnEndHour, OnInitialization and OnNewHour tie this instance to the
        /// clock for the whole simulation.
        /// </summary>
        public COMETH_Gestion_Regulation_Generation(ICOMETH_Gestion_Regulation_Generation aCOMETH_Gestion_Regulation_Generation, Data_Sortie_Gestion_Regulation_Generation aData_Sortie_Gestion_Regulation_Generation, int aId_Gen , COMETH.Moteur.Projet.COMETH_Projet projet)
        {

            // Stockage du projet
            this.projet = projet;

            //contient les données de sortie de ce système
            m_Data_Sortie_Gestion_Regulation_Generation = aData_Sortie_Gestion_Regulation_Generation;
            
            //abonnement à l'évènement de stockage des résultats du système en fin d'heure.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            
            // Copy runs before any collection is created. m_Pos_Gen, tested below to choose the
            // ambiance, is not assigned anywhere else in this constructor.
            Copy(aCOMETH_Gestion_Regulation_Generation);

            m_Generateur_Collection = new COMETH_Generateur_Collection();
            m_Generateur_sous_Heliopac_Collection = new COMETH_Generateur_Collection();
            m_t5_HELIOPAC_Geopacsystem_Collection = new COMETH_Generateur_Collection();
            m_Dist_Primaire_ECS_Collection = new Distribution_Intergroupe_ECS_Collection();

            // Season state is built from the same input and generation id, giving the heating and
            // cooling authorizations.
            m_Saison_Generation = new Saison_Generation(aCOMETH_Gestion_Regulation_Generation, aId_Gen);
            m_Dist_Primaire_Chaud_Collection = new Distribution_Intergroupe_Chaud_Collection();
            m_Dist_Primaire_Froid_Collection = new Distribution_Intergroupe_Froid_Collection();

            m_Source_Amont_Collection = new Source_Amont_Collection();


            m_Q_req_fr = new Dictionary<int, double>();
            m_Q_req_ecs = new Dictionary<int, double>();
            m_Q_req_ch = new Dictionary<int, double>();

            m_Q_Cef_Gen = new COMETH_Matrice_Consommation();
            m_List_Gr = new List<int>();
            m_Q_Cef_gr = new Dictionary<int, COMETH_Matrice_Consommation>();
            m_Q_prelec_gr = new Dictionary<int, double>();


            // Created with capacity 0; filled later.
            m_Rat_Bes_Gen_Ch = new Dictionary<int, double>(0);
            m_Rat_Bes_Gen_Ecs = new Dictionary<int, double>(0);
            m_Rat_Bes_Gen_Fr = new Dictionary<int, double>(0);
            m_Rat_Surf_Gen = new Dictionary<int, double>(0);


            m_Rat_Surf_Dess_Ch = new Dictionary<int, double>(0);
            m_Rat_Surf_Dess_Ecs = new Dictionary<int, double>(0);
            m_Rat_Surf_Dess_Fr = new Dictionary<int, double>(0);

            m_Rat_Pngen_Ch = new Dictionary<int, double>(0);
            m_Rat_Pngen_Fr = new Dictionary<int, double>(0);
            m_Rat_Pngen_Ecs = new Dictionary<int, double>(0);

            m_List_Gr_ECS = new List<int>();
            m_List_Gr_Ch = new List<int>();
            m_List_Gr_Fr = new List<int>();
            m_List_Gr_Ch_Ecs = new List<int>();
            m_Rat_Bes_gr_Ecs = new Dictionary<int, double>();
            m_Rat_Bes_gr_Ch = new Dictionary<int, double>();
            m_Rat_Bes_gr_Fr = new Dictionary<int, double>();
            m_Rat_Bes_gr_Ch_Ecs = new Dictionary<int, double>();

            m_List_Pos_Gen_Ch = new List<int>();
            m_List_Pos_Gen_Fr = new List<int>();
            m_List_Pos_Gen_Ecs = new List<int>();
            m_List_Pos_Gen_Ch_Ecs = new List<int>();
            m_List_Pos_Gen_Fr_Ecs = new List<int>();
            

            m_Nbsousdim_Ch_h_1 = 0; 
            m_Nbsousdim_Fr_h_1 = 0;
            m_Idsousdim_Court_Ch = false;
            m_Idsousdim_Long_Ch = false;
            m_Idsousdim_Court_Fr = false;
            m_Idsousdim_Long_Fr = false;
            Nbsousdim_Ch_h_1_BE = new Dictionary<int, int>(0);
            Nbsousdim_Ch_BE = new Dictionary<int, int>(0);
            Idsousdim_Court_Ch_BE = new Dictionary<int, bool>(0);
            Idsousdim_Long_Ch_BE = new Dictionary<int, bool>(0);


            Nbsousdim_Fr_h_1_BE = new Dictionary<int, int>(0);
            Nbsousdim_Fr_BE = new Dictionary<int, int>(0);
            Idsousdim_Court_Fr_BE = new Dictionary<int, bool>(0);
            Idsousdim_Long_Fr_BE = new Dictionary<int, bool>(0);


            //abonnement à l'évènement d'initialisation
            Cadenceur.OnInitialization += COMETH_Gestion_Regulation_Generation_OnInitialization;



            Cadenceur.OnNewHour += COMETH_Gestion_Regulation_Generation_OnNewHour;
            // Inactive defaults, so Repartition_Conso can call all three handlers even when a
            // service has no group demand.
            Calcul_Demande_energie_par_groupe_Chaud = new Calcul_Demande_energie_par_groupe(Calcul_Demande_energie_par_groupe_chaud_Inactive);
            Calcul_Demande_energie_par_groupe_Ecs = new Calcul_Demande_energie_par_groupe(Calcul_Demande_energie_par_groupe_ecs_Inactive);
            Calcul_Demande_energie_par_groupe_Froid = new Calcul_Demande_energie_par_groupe(Calcul_Demande_energie_par_groupe_froid_Inactive);

            m_Btherm = 1.0;

            // Position 1 selects the interior ambiance, any other value the exterior one. Both
            // receive this instance.
            if (m_Pos_Gen == 1)
                mAmbiance = new COMETH_AmbianceInterieurePourGeneration(this);
            else
                mAmbiance = new COMETH_AmbianceExterieurePourGeneration(this);

            // Created here because OnNewHour clears it and the dispatch helpers add to it.
            m_generateurs_en_froid = new List<IMoteur_Generateur>();
            m_Generateurs_Base_Appoint_ECS = new List<IMoteur_Generateur>();
            m_Generateurs_Base_Appoint_CH = new List<IMoteur_Generateur>();
            m_Nb_Basculements_Generateurs = new Dictionary<IMoteur_Generateur, int>();
            m_Nb_Assemblage_Generateurs_Base_Appoint = new Dictionary<IMoteur_Generateur, int>();
            m_Assemblage_Ballon_Collection = new COMETH_Generateur_Collection();

            m_Generateur_Collection_2018 = new COMETH_Generateur_Collection();
        }

        /// <summary>
        /// On initialization, each tank assembly gets the largest ECS temperature on its ECS
        /// thermostats. Two-thermostat types get it at indices 0 and 1. The largest heating
        /// temperature goes to thermostat 0, or for SSC types to the heating loop regulation. A
        /// value is written only when the matching distribution collection is not empty. Cooling
        /// generators get Id_Refroidi 0.
        /// </summary>
        private void COMETH_Gestion_Regulation_Generation_OnInitialization(object sender, EventArgs e)
        {

            //On récupère pour chaque ballon la plus grande consigne d'ECS liée
            foreach (var gen in m_Generateur_Collection)
            {
                //initialisation des valeurs max de température d'arrêt de charge pour les ballons en fonction des valeurs recalculées des distributions ECS et Chaud.
                if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_BaseSeule)
                {
                    // An empty ECS distribution collection leaves the thermostat value unchanged.
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_BaseSeule).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                    }
                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_BaseSeule).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;
                    }
                }
                else if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_Base_et_Appoint)
                {
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[1].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                    }
                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;
                    }

                }
                else if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Instantane)
                {
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Instantane).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;

                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Instantane).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;

                }
                else if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Ballon)
                {
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[1].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                    }
                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;
                }
                else if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Independant)
                {
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[1].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                    }
                    // SSC types take the heating maximum on the boiler loop regulation, not on a
                    // thermostat.
                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Theta_gen_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;
                }
                else if (gen is Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde)
                {
                    if (m_Dist_Primaire_ECS_Collection.Count > 0)
                    {
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[1].theta_ecs_max = m_Dist_Primaire_ECS_Collection.Max_Theta_moy;
                    }
                    if (m_Dist_Primaire_Chaud_Collection.Count > 0)
                        (gen as Sto.Eau_Chaude.COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Theta_gen_ch_max = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;
                }
                else if (gen is IMoteur_Service_Refroidissement)
                {
                    (gen as IMoteur_Service_Refroidissement).Id_Refroidi = 0;
                }
 
            }
        }


        /// <summary>
        /// Resets at the start of each hour, so values from the previous hour never carry over:
        /// accumulators, consumption matrix, per-group values and cooling list. Each ECS
        /// generator's ECS-only flag is then recomputed from its operating mode and the season
        /// authorizations.
        /// </summary>
        private void COMETH_Gestion_Regulation_Generation_OnNewHour(object sender, EventArgs e)
        {

            //Initialisation à 0 du delta PHI Réenchauffage du BMD2
            m_Phi_Vc_Tot = 0;
            //Initialisation à 0 du P réel du préchauffage ECS dans les systèmes NTHE
            m_Qprelec_Tot = 0;

            // Cleared here so Ajout_Consos_Generateurs_Dans_Generation accumulates only this
            // hour's values.
            m_Q_Cef_Gen.Clear();
            m_Q_prelec_gr.Clear();

            //Initialisation de la liste des générateurs en froid pour ce pas horaire
            m_generateurs_en_froid.Clear();

            //Pour chaque générateur
            foreach (var gen in m_Generateur_Collection)
            {

                //dans le cas ou ca peut desservir la production d'ECS
                if (gen is IMoteur_Service_ECS)
                {
                    (gen as IMoteur_Service_ECS).IdEcs_Seul = 0;

                    //alors on verifie son état de fonctionnement
                    // ECS Seul
                    if (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)

                        (gen as IMoteur_Service_ECS).IdEcs_Seul = 1;

                    // Base + Appoint pour le pilotage asservi la pompe de boucle se desactive elle meme pour modifier la conso du SAC
                    // mais le pilotage priotaire et appoint prioritaire peuvent tout de meme desservir le froid 
                    else if (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.BASE_ET_APPOINT && m_Saison_Generation.Aut_eff_gen_ch == 0)
                        (gen as IMoteur_Service_ECS).IdEcs_Seul = 1;

                    // BASE_EN_ECS_APPOINT_EN_CHAUFFAGE
                    else if (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.BASE_EN_ECS_APPOINT_EN_CHAUFFAGE && m_Saison_Generation.Aut_eff_gen_ch == 0 && m_Saison_Generation.Aut_eff_gen_fr == 0)
                        (gen as IMoteur_Service_ECS).IdEcs_Seul = 1;
                }

                //Dans le cas ou ca peut desservir le froid
                if (gen is IMoteur_Service_Refroidissement)
                {   
                    //on met une valeur par defaut, non indispensable
                    (gen as IMoteur_Service_Refroidissement).Id_Refroidi = 0;
                }
            }

        }


        // Propriétés du Moteur 

        public IMoteur_Distribution_Rafraichissement_Direct Dist_Raf_Direct
        {
            get
            {
                return m_Dist_Raf_Direct;
            }
            set
            {
                m_Dist_Raf_Direct = value;
            }
        }


        /// <summary>
        /// Replacing the collection changes what OnInitialization, OnNewHour and dispatch iterate.
        /// </summary>
        public COMETH_Generateur_Collection Generateur_Collection
        {
            get
            {
                return m_Generateur_Collection;
            }
            set
            {
                m_Generateur_Collection = value;
            }
        }

        internal Moteur.Gen.Source_Amont.COMETH_Source_Amont_Collection Source_Amont_Collection
        {
            get
            {
                return m_Source_Amont_Collection;
            }
            set
            {
                m_Source_Amont_Collection = value;
            }
        }



        /// <summary>
        /// Count, Max_Theta_moy, Id_encl_e and W_rechauf_e are read from whatever instance is set
        /// here.
        /// </summary>
        public Distribution_Intergroupe_ECS_Collection Dist_Primaire_ECS_Collection
        {
            get
            {
                return m_Dist_Primaire_ECS_Collection;
            }
            set
            {
                m_Dist_Primaire_ECS_Collection = value;
            }
        }


        /// <summary>
        /// Replacing this object changes the authorizations read by dispatch and written to output.
        /// </summary>
        public Saison_Generation Saison_Generation
        {
            get
            {
                return m_Saison_Generation;
            }
            set
            {
                m_Saison_Generation = value;
            }
        }

        public Distribution_Intergroupe_Chaud_Collection Dist_Primaire_Chaud_Collection
        {
            get
            {
                return m_Dist_Primaire_Chaud_Collection;
            }
            set
            {
                m_Dist_Primaire_Chaud_Collection = value;
            }
        }
    }
}
