using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Entree.Dis;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Projet;
using COMETH.Data.Sortie.Data_Parking;
using COMETH.Data.Sortie.Emi.Data_Echangeur_EG;
using COMETH.Data.Sortie.Gen.Data_Generation;
using COMETH.Data.Sortie.Pv.Data_Onduleur;
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Sto.Data_PCAD;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.ExtensionsManager;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Pertes_Recuperable;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Cadenceur;
using COMETH.Moteur.Dis;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_CTA.Gestion_Regulation_CTA;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;
using COMETH.Moteur.Dis.Distribution_Groupe_ECS;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe_ECS;
using COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Emi.Emetteur_ECS;
using COMETH.Moteur.Eex.Meteo.Climat;
using COMETH.Moteur.Event_Raiser;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using COMETH.Moteur.Gen.Parking;
using COMETH.Moteur.Pv.Photovoltaique;
using COMETH.Moteur.Sto.Eau_Chaude;
using COMETH.Moteur.Sto.PCAD;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Projet
{
    /// <summary>
    /// Classe représentant le projet simulé : porte les bâtiments du moteur et les données d'entrée et de sortie du projet
    /// </summary>
    public class COMETH_Projet
    {
        #region ATTRIBUTS

        private COMETH_Data_Projet m_Data_Entree_Projet;
        /// <summary>
        /// Null until CompletedIntegratorStep hands it over.
        /// </summary>
        private COMETH_Data_Sortie_Projet m_Data_Sortie_Projet;
        /// <summary>
        /// The collections exist from construction and are filled by Transfert_Data.
        /// </summary>
        private COMETH_Batiment_Collection m_Batiment_Collection = new COMETH_Batiment_Collection();
        private COMETH_Generation_Collection m_Generation_Collection = new COMETH_Generation_Collection();
        private COMETH_PV_install_Collection m_PV_Install_Collection = new COMETH_PV_install_Collection();
        private COMETH_Parking_Collection m_Parking_Collection = new COMETH_Parking_Collection();
        private COMETH_PCAD_Collection m_PCAD_Collection = new COMETH_PCAD_Collection();
        private COMETH_CadenceurDuProjetCourant m_Cadenceur;
        private COMETH_Event_Raiser m_Event_Raiser;
        /// <summary>
        /// Key of every per-project pool: cadenceur, climate, near environment and extensions
        /// manager. Static accessors use the current thread id, so the project must run on the
        /// thread that created it.
        /// </summary>
        private int m_ManagedThreadId;

        #endregion

        #region CONSTRUCTEUR

        /// <summary>
        /// Le cadenceur du thread courant est créé avec le projet : les données de sortie en ont besoin dès leur construction
        /// </summary>
        public COMETH_Projet()
        {
            // Captured once here. Every pool registration and lookup below uses this id, not the
            // thread current at the time.
            m_ManagedThreadId = Thread.CurrentThread.ManagedThreadId;
            m_Cadenceur = new COMETH_CadenceurDuProjetCourant(E_Mode_de_calcul.REEL);
            // Index is the key under which the pool stores the cadenceur.
            m_Cadenceur.Index = m_ManagedThreadId;
            // Heure 0 : les objets créés avant Init lisent déjà les valeurs horaires (consignes de la gestion des ouvertures)
            m_Cadenceur.Reset();
            // Registered before any engine object is built, because those objects look it up from
            // the pool.
            COMETH_PoolDeCadenceur.AddCadenceur(m_Cadenceur);
        }

        #endregion

        #region ACCESSEURS

        /// <summary>
        /// Null until CompletedIntegratorStep has run.
        /// </summary>
        public COMETH_Data_Sortie_Projet Data_Sortie_Projet
        {
            get { return m_Data_Sortie_Projet; }
        }

        internal COMETH_Batiment_Collection Batiment_Collection
        {
            get { return m_Batiment_Collection; }
        }

        #endregion

        #region METHODES

        /// <summary>
        /// Simulation du projet à partir de ses données d'entrée ; les résultats sont écrits dans aData_Sortie_Projet
        /// </summary>
        public void CompletedIntegratorStep(COMETH_Data_Projet aData_Entree_Projet, COMETH_Data_Sortie_Projet aData_Sortie_Projet)
        {
            // Kept in fields because Init_Pools and Transfert_Data read them from there.
            m_Data_Entree_Projet = aData_Entree_Projet;
            m_Data_Sortie_Projet = aData_Sortie_Projet;

            // Pools first: the objects built by Transfert_Data fetch the climate, environment and
            // extensions manager by thread id.
            Init_Pools();
            Transfert_Data();

            // Pertes récupérables des groupes : calculées en début d'heure, avant les bilans, de ce que les systèmes leur ont envoyé l'heure précédente
            foreach (COMETH_Groupe lGroupe in Groupes())
                m_Cadenceur.OnNewHour += ((COMETH_Calcul_Pertes_Recuperables)lGroupe.Pertes_Recuperable).Run;

            // Le projet s'abonne en dernier : les objets ont préparé leur heure quand il lance les calculs
            m_Cadenceur.OnNewHour += Projet_OnNewHour;

            // Init comes after all subscriptions, so no handler is missing when the first hour
            // starts.
            m_Cadenceur.Init();
            // Steps until Get_Heure_Suivante returns true; the loop body is intentionally empty.
            while (!m_Cadenceur.Get_Heure_Suivante()) { }
        }

        /// <summary>
        /// Climat, environnement proche et gestionnaire d'extensions du thread de calcul
        /// </summary>
        private void Init_Pools()
        {
            // Sized from the cadenceur's simulation duration, which therefore has to be known at
            // this point.
            COMETH_ClimatDuProjetCourant lClimat = new COMETH_ClimatDuProjetCourant(m_Cadenceur.Duree_Simul.Valeur, false);
            lClimat.Index = m_ManagedThreadId;
            (lClimat.Mode as SortieMoteur<E_Mode_de_calcul>).Valeur = m_Data_Entree_Projet.Simu.Mode;
            lClimat.Cven = 1;
            // TAM, Delta_Ta and Temp_Base come from the static synthetic weather, not from the
            // project input.
            lClimat.TAM = COMETH_Meteo_Synthetique.TAM;
            lClimat.Delta_Ta = COMETH_Meteo_Synthetique.Delta_Ta;
            (lClimat.Temp_Base as SortieMoteur<double>).Valeur = COMETH_Meteo_Synthetique.Temp_Base;
            COMETH_PoolDeClimat.AddClimat(lClimat);
            m_Cadenceur.Attach(lClimat);

            COMETH_Environnement_ProcheDuProjetCourant lEnvironnement = new COMETH_Environnement_ProcheDuProjetCourant();
            lEnvironnement.Index = m_ManagedThreadId;
            // ToArray copies the orientation lists, so later changes to the input lists do not
            // reach the environment.
            lEnvironnement.Alpha = m_Data_Entree_Projet.Ori_Alpha.ToArray();
            lEnvironnement.Beta = m_Data_Entree_Projet.Ori_Beta.ToArray();
            COMETH_Environnement_Proche.AddEnvironnementProche(lEnvironnement);
            m_Cadenceur.Attach(lEnvironnement);

            // One extensions manager per thread id, later fetched by Transfert_Data and
            // Boucle_Solaire_PCAD.
            COMETH.ExtensionsManager.COMETH_Pool_ExtensionsManager.AddExtensionsManager(new COMETH.ExtensionsManager.ExtensionsManager(m_ManagedThreadId));

            // Created before Transfert_Data, which hands it to every building.
            m_Event_Raiser = new COMETH_Event_Raiser();
        }

        /// <summary>
        /// Création des objets moteur à partir des données d'entrée
        /// </summary>
        private void Transfert_Data()
        {
            // Order matters. Buildings come first because the recuperators, generations and PCAD
            // all resolve groups and ventilations from them.
            IEnumerator<ICOMETH_Batiment> lBatiment_iterator = m_Data_Entree_Projet.IBatiment_iterator;
            while (lBatiment_iterator.MoveNext())
            {
                // Output data takes the input's Index and Name, so results can be matched to
                // inputs.
                COMETH_Data_Sortie_Batiment lData_Sortie_Batiment = new COMETH_Data_Sortie_Batiment { Index = lBatiment_iterator.Current.Index, Name = lBatiment_iterator.Current.Name };
                COMETH_Batiment lBatiment = new COMETH_Batiment(lBatiment_iterator.Current, lData_Sortie_Batiment, this, m_ManagedThreadId);
                // The building and its outputs are registered before its own Transfert_Data runs.
                m_Batiment_Collection.Add(lBatiment);
                m_Data_Sortie_Projet.Data_Sortie_Batiment_Collection.Add(lData_Sortie_Batiment);
                lBatiment.Transfert_Data(lBatiment_iterator.Current, m_Event_Raiser);
            }
            // Runs after all buildings exist, so the extensions manager sees the whole project.
            COMETH.ExtensionsManager.COMETH_Pool_ExtensionsManager.get_ExtensionsManager(m_ManagedThreadId).AjouteParoisOpaquesAuMoteur(m_Data_Entree_Projet, this);
            // Needs the groups and their ECS emitters, so it comes after the buildings.
            Connexion_Recuperateurs_EG();

            // Every mechanical ventilation of every zone, gathered for the generations. Zones with
            // a null collection are skipped.
            COMETH_Ventilation_Mecanique_Collection lVentilation_Mecanique_Collection = new COMETH_Ventilation_Mecanique_Collection();
            foreach (COMETH_Batiment lBatiment in m_Batiment_Collection)
                foreach (COMETH_Zone lZone in lBatiment.Zone_Collection)
                    if (lZone.Ventilation_Mecanique_Collection != null) lVentilation_Mecanique_Collection.AddRange(lZone.Ventilation_Mecanique_Collection);

            IEnumerator<ICOMETH_Generation> lGeneration_iterator = m_Data_Entree_Projet.IGeneration_Iterator;
            while (lGeneration_iterator.MoveNext())
            {
                COMETH_Data_Sortie_Generation lData_Sortie_Generation = new COMETH_Data_Sortie_Generation { Index = lGeneration_iterator.Current.Index, Name = lGeneration_iterator.Current.Name };
                COMETH_Generation lGeneration = new COMETH_Generation(lGeneration_iterator.Current, lData_Sortie_Generation, this);
                m_Data_Sortie_Projet.Data_Sortie_Generation_Collection.Add(lData_Sortie_Generation);
                // Must precede Connexion_Generation_Groupes, which reads the distribution
                // collections this transfer fills.
                lGeneration.Transfert_Data(lGeneration_iterator.Current, lVentilation_Mecanique_Collection, m_Batiment_Collection);
                m_Generation_Collection.Add(lGeneration);
                Connexion_Generation_Groupes(lGeneration);
            }

            // PCAD : individuel (CESCI) ou collectif (CESCAI), avec sa boucle solaire et les groupes que servent les distributions de ses ballons
            IEnumerator<ICOMETH_PCAD> lPCAD_iterator = m_Data_Entree_Projet.IPCAD_Iterator;
            while (lPCAD_iterator.MoveNext())
            {
                COMETH_Data_Sortie_PCAD lData_Sortie_PCAD = new COMETH_Data_Sortie_PCAD { Index = lPCAD_iterator.Current.Index, Name = lPCAD_iterator.Current.Name };
                m_Data_Sortie_Projet.Data_Sortie_PCAD_Collection.Add(lData_Sortie_PCAD);
                COMETH_PCAD lPCAD;
                // Any type other than Collectif builds a CESCI.
                if (lPCAD_iterator.Current.Type_PCAD == E_Type_PCAD.Collectif)
                    lPCAD = new COMETH_PCAD_CESCAI(lPCAD_iterator.Current, lData_Sortie_PCAD, 0);
                else
                    lPCAD = new COMETH_PCAD_CESCI(lPCAD_iterator.Current, lData_Sortie_PCAD, 0);
                // Done before the solar loop is built, because Boucle_Solaire_PCAD reads
                // lPCAD.Pos_Gen.
                lPCAD.Transfert_Data(lPCAD_iterator.Current, 0);
                lPCAD.Boucle_solaire = Boucle_Solaire_PCAD(lPCAD_iterator.Current.IBoucle_solaire, lData_Sortie_PCAD, lPCAD.Pos_Gen);
                m_PCAD_Collection.Add(lPCAD);
                Connexion_PCAD_Groupes(lPCAD);
            }

            IEnumerator<ICOMETH_PV_install> lPV_install_iterator = m_Data_Entree_Projet.IPV_install_iterator;
            while (lPV_install_iterator.MoveNext())
            {
                // The PV install has no output data of its own; only its inverters do.
                COMETH_PV_install lPV_install = new COMETH_PV_install(lPV_install_iterator.Current);
                m_PV_Install_Collection.Add(lPV_install);
                IEnumerator<ICOMETH_Onduleur_PV> lOnduleur_iterator = lPV_install_iterator.Current.IOnduleur_PV_iterator;
                // Null inverter and sensor iterators are tolerated; the outer iterators are used
                // without a null check.
                while (lOnduleur_iterator != null && lOnduleur_iterator.MoveNext())
                {
                    COMETH_Data_Sortie_Onduleur lData_Sortie_Onduleur = new COMETH_Data_Sortie_Onduleur { Index = lOnduleur_iterator.Current.Index, Name = lOnduleur_iterator.Current.Name };
                    m_Data_Sortie_Projet.Data_Sortie_Onduleur_Collection.Add(lData_Sortie_Onduleur);
                    COMETH_Onduleur_PV lOnduleur = new COMETH_Onduleur_PV(lOnduleur_iterator.Current, lData_Sortie_Onduleur);
                    lPV_install.OnduleurPV_Collection.Add(lOnduleur);
                    IEnumerator<ICOMETH_Capteur_PV> lCapteur_iterator = lOnduleur_iterator.Current.ICapteur_PV_iterator;
                    while (lCapteur_iterator != null && lCapteur_iterator.MoveNext())
                    {
                        COMETH_Capteur_PV lCapteur = new COMETH_Capteur_PV(lCapteur_iterator.Current);
                        lOnduleur.CapteursPV_Collection.Add(lCapteur);
                        // Each sensor is also registered in this thread's near environment,
                        // besides its inverter.
                        COMETH_Environnement_Proche.get_Environnement_Proche(m_ManagedThreadId).CapteurPV_Collection.Add(lCapteur);
                    }
                }
            }

            IEnumerator<ICOMETH_Parking> lParking_iterator = m_Data_Entree_Projet.IParking_Iterator;
            while (lParking_iterator.MoveNext())
            {
                COMETH_Data_Sortie_Parking lData_Sortie_Parking = new COMETH_Data_Sortie_Parking { Index = lParking_iterator.Current.Index, Name = lParking_iterator.Current.Name };
                m_Data_Sortie_Projet.Data_Sortie_Parking_Collection.Add(lData_Sortie_Parking);
                m_Parking_Collection.Add(new COMETH_Parking(lParking_iterator.Current, lData_Sortie_Parking));
            }
        }

        /// <summary>
        /// Raccorde les distributions de groupe (chauffage, refroidissement, ECS) de la génération à leur groupe et à leur émetteur (Id_Gr, Id_Em),
        /// et ses distributions CTA chaud et froid aux groupes qu'elles servent ;
        /// les groupes desservis reçoivent les pertes et consommations des distributions intergroupes et de la génération
        /// </summary>
        private void Connexion_Generation_Groupes(COMETH_Generation aGeneration)
        {
            // The three primary collections hold the broadcast lists, indexed by distribution
            // Index, that Raccorde_Groupe appends to.
            COMETH_Gestion_Regulation_Generation lGestion_Generation = aGeneration.Gestion_Regulation_Generation;
            COMETH_Distribution_Intergroupe_Chaud_Collection lChaud = lGestion_Generation.Dist_Primaire_Chaud_Collection;
            COMETH_Distribution_Intergroupe_Froid_Collection lFroid = lGestion_Generation.Dist_Primaire_Froid_Collection;
            COMETH_Distribution_Intergroupe_ECS_Collection lEcs = lGestion_Generation.Dist_Primaire_ECS_Collection;
            // Sets, so a group served by several distributions gets each subscription only once
            // per generation.
            HashSet<COMETH_Groupe> lGroupes_Ch = new HashSet<COMETH_Groupe>();
            HashSet<COMETH_Groupe> lGroupes_Fr = new HashSet<COMETH_Groupe>();
            HashSet<COMETH_Groupe> lGroupes_Ecs = new HashSet<COMETH_Groupe>();

            foreach (IMoteur_Distribution_Intergroupe_Chaud lDist_Primaire in lChaud)
            {
                // The intergroup regulation must be a COMETH_Gestion_Regulation_Intergroupe, or
                // the cast throws.
                COMETH_Gestion_Regulation_Intergroupe lGestion_Primaire = (COMETH_Gestion_Regulation_Intergroupe)lDist_Primaire.Ges_Reg_Primaire_Chaud;
                List<Broadcast_Pertes> lPertes_vc_Prim = lChaud.Broadcast_Pertes_vc_Prim_Collection[lDist_Primaire.Index], lPertes_vc_Circ_Prim = lChaud.Broadcast_Pertes_vc_Circ_Prim_Collection[lDist_Primaire.Index];
                List<Broadcast_Conso> lConso_Prim = lChaud.Broadcast_Conso_Prim_Collection[lDist_Primaire.Index];
                foreach (IMoteur_Distribution_Groupe_Chaud lDist in lDist_Primaire.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                {
                    // A CTA distribution can serve several groups; any other secondary
                    // distribution serves exactly one.
                    if (lDist is COMETH_Distribution_CTA_Chaud lDist_CTA)
                        lGroupes_Ch.UnionWith(Connexion_Distribution_CTA(lDist_Primaire, lGestion_Primaire, lDist_CTA, (COMETH_Gestion_Regulation_CTA)lDist_CTA.Gestion_Regulation_Chaud, g => g.Emetteur_chaud_Collection,
                            lPertes_vc_Prim, lPertes_vc_Circ_Prim, lConso_Prim));
                    else
                        lGroupes_Ch.Add(Connexion_Distribution_Groupe(lDist_Primaire, lGestion_Primaire, (COMETH_Gestion_Regulation_Groupe)lDist.Gestion_Regulation_Chaud, (COMETH_Distribution_Groupe)lDist, g => g.Emetteur_chaud_Collection,
                            lPertes_vc_Prim, lPertes_vc_Circ_Prim, lConso_Prim));
                }
            }

            // Same wiring as for heat, on the cooling collections and the cooling emitters.
            foreach (COMETH_Distribution_Intergroupe_Froid lDist_Primaire in lFroid)
            {
                List<Broadcast_Pertes> lPertes_vc_Prim = lFroid.Broadcast_Pertes_vc_Prim_Collection[lDist_Primaire.Index], lPertes_vc_Circ_Prim = lFroid.Broadcast_Pertes_vc_Circ_Prim_Collection[lDist_Primaire.Index];
                List<Broadcast_Conso> lConso_Prim = lFroid.Broadcast_Conso_Prim_Collection[lDist_Primaire.Index];
                foreach (IMoteur_Distribution_Groupe_Froid lDist in lDist_Primaire.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection)
                    if (lDist is COMETH_Distribution_CTA_Froid lDist_CTA)
                        lGroupes_Fr.UnionWith(Connexion_Distribution_CTA(lDist_Primaire, lDist_Primaire.Ges_Reg_Primaire_Froid, lDist_CTA, (COMETH_Gestion_Regulation_CTA)lDist_CTA.Gestion_Regulation_Froid, g => g.Emetteur_froid_Collection,
                            lPertes_vc_Prim, lPertes_vc_Circ_Prim, lConso_Prim));
                    else
                        lGroupes_Fr.Add(Connexion_Distribution_Groupe(lDist_Primaire, lDist_Primaire.Ges_Reg_Primaire_Froid, (COMETH_Gestion_Regulation_Groupe)lDist.Gestion_Regulation_Froid, (COMETH_Distribution_Groupe)lDist, g => g.Emetteur_froid_Collection,
                            lPertes_vc_Prim, lPertes_vc_Circ_Prim, lConso_Prim));
            }

            // Connexion_Distribution_ECS wires every group distribution before returning, so the
            // loop only reads the result.
            foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Primaire in lEcs)
                foreach (COMETH_Distribution_Groupe_ECS lDist_Groupe in Connexion_Distribution_ECS(lDist_Primaire, lEcs.Broadcast_Pertes_vc_Prim_Collection[lDist_Primaire.Index], lEcs.Broadcast_Conso_Prim_Collection[lDist_Primaire.Index]))
                {
                    // température de production ECS, vers laquelle l'eau préchauffée par un récupérateur instantané est chauffée
                    ((COMETH_Emetteur_ECS)lDist_Groupe.Emetteur_ECS).Theta_Wm_Ecs = lGestion_Generation.Theta_Wm_Ecs;
                    // Groupe is set by Connexion_Distribution_ECS just before.
                    lGroupes_Ecs.Add((COMETH_Groupe)lDist_Groupe.Groupe);
                }

            // Besoins requis par service et saisons des groupes vers la génération ; production électrique répartie sur les groupes chauffés ou servis en ECS
            foreach (COMETH_Groupe lGroupe in lGroupes_Ch)
            {
                // Each group subscribes to the demand broadcast of the services it is served in.
                lGestion_Generation.Broadcast_Qreq_Ch += lGroupe.Receive_Qreq_Ch;
                lGroupe.Saison_Groupe.OnCalculSaison_Chaud += lGestion_Generation.Saison_Generation.Get_Autorisations_Chaud;
            }
            foreach (COMETH_Groupe lGroupe in lGroupes_Fr)
            {
                lGestion_Generation.Broadcast_Qreq_Fr += lGroupe.Receive_Qreq_Fr;
                lGroupe.Saison_Groupe.OnCalculSaison_Froid += lGestion_Generation.Saison_Generation.Get_Autorisations_Froid;
            }
            // Subscribed once per generation, so with several generations the collection handlers
            // hang on each generation's season calculation.
            lGestion_Generation.Saison_Generation.OnFinCalculAutorisationChaud += m_Generation_Collection.Calcul_Final_Autorisations_Ch;
            lGestion_Generation.Saison_Generation.OnFinCalculAutorisationFroid += m_Generation_Collection.Calcul_Final_Autorisations_Fr;
            // The union means a group both heated and served in ECS receives Qprelec only once.
            foreach (COMETH_Groupe lGroupe in lGroupes_Ch.Union(lGroupes_Ecs)) lGestion_Generation.Broadcast_Qprelec_Groupes += lGroupe.Receive_Qprelec;
            // Groupes desservis par service, que la génération lit dès son Init (la gestion d'une boucle d'eau avant celui de sa base)
            lGestion_Generation.List_Gr_Ch.AddRange(lGroupes_Ch.Select(g => g.Index));
            lGestion_Generation.List_Gr_Fr.AddRange(lGroupes_Fr.Select(g => g.Index));
            lGestion_Generation.List_Gr_ECS.AddRange(lGroupes_Ecs.Select(g => g.Index));
            // The union of all three services, so each group enters List_Gr and the Cef, Qrep and
            // ambient-loss broadcasts once.
            foreach (COMETH_Groupe lGroupe in lGroupes_Ch.Union(lGroupes_Ecs).Union(lGroupes_Fr))
            {
                aGeneration.List_Gr.Add(lGroupe.Index);
                lGestion_Generation.Broadcast_Cef += lGroupe.Receive_Cef;
                lGestion_Generation.Broadcast_Qrep += lGroupe.Receive_Qrep;
                aGeneration.Broadcast_Pertes_Gen_amb += ((COMETH_Calcul_Pertes_Recuperables)lGroupe.Pertes_Recuperable).Receive_Pertes_Gen_amb;
            }
        }

        /// <summary>
        /// Raccorde les distributions de groupe d'une distribution intergroupe ECS à leur groupe et à leur émetteur (Id_Gr, Id_Em) ; le groupe entre une fois
        /// dans la liste et les ratios de la distribution intergroupe et ses réceptions des pertes et consommations sont ajoutées aux listes données
        /// </summary>
        private IEnumerable<COMETH_Distribution_Groupe_ECS> Connexion_Distribution_ECS(IMoteur_Distribution_Intergroupe_ECS aDist_Primaire, List<Broadcast_Pertes> aPertes_vc_Prim, List<Broadcast_Conso> aConso_Prim)
        {
            // La collection des distributions de groupe remet à zéro et normalise les ratios des groupes de sa distribution intergroupe
            ((COMETH_Distribution_Groupe_ECS_Collection)aDist_Primaire.Dist_Second_ECS_Collection).List_Gr = aDist_Primaire.List_Gr;
            // Built as a list, so all connections are made when the method is called, not when the
            // result is enumerated.
            List<COMETH_Distribution_Groupe_ECS> lDist_Groupes = new List<COMETH_Distribution_Groupe_ECS>();
            foreach (COMETH_Distribution_Groupe_ECS lDist_Groupe in aDist_Primaire.Dist_Second_ECS_Collection)
            {
                // Throws a SimulationException if no group has this index.
                COMETH_Groupe lGroupe = Groupe(lDist_Groupe.Id_Gr);
                lDist_Groupe.Groupe = lGroupe;
                lDist_Groupe.Emetteur_ECS = lGroupe.Emetteur_ECS_Collection.Find(e => e.Index == lDist_Groupe.Id_Em);
                lDist_Groupes.Add(lDist_Groupe);

                // A group already listed keeps its ratios and gets no second receiver, but its
                // distribution is still connected above.
                if (aDist_Primaire.List_Gr.Contains(lGroupe.Index)) continue;
                aDist_Primaire.List_Gr.Add(lGroupe.Index);
                aDist_Primaire.Rat_Surf_Gr_Ecs[lGroupe.Index] = 0;
                aDist_Primaire.Rat_Bes_Gr_Ecs[lGroupe.Index] = 0;
                aPertes_vc_Prim.Add(((COMETH_Calcul_Pertes_Recuperables)lGroupe.Pertes_Recuperable).Receive_Pertes_vc_Prim_e);
                aConso_Prim.Add(lGroupe.Receive_Q_cef_aux_dp);
            }
            return lDist_Groupes;
        }

        /// <summary>
        /// Boucle solaire d'un PCAD, créée de ses données (ou par son extension) ; ses sorties sont celles du PCAD
        /// </summary>
        private IMoteur_Boucle_Solaire Boucle_Solaire_PCAD(ICOMETH_Data_Boucle_Solaire aData_Boucle_Solaire, COMETH_Data_Sortie_PCAD aData_Sortie_PCAD, int aPos_Gen)
        {
            // The output exists on both paths. Only the non-extension path also gets a
            // Data_Sortie_Generateur.
            aData_Sortie_PCAD.Data_Sortie_Boucle_Solaire = new COMETH_Data_Sortie_Boucle_Solaire { Index = aData_Boucle_Solaire.Index, Name = aData_Boucle_Solaire.Name };
            if (aData_Boucle_Solaire is IData_Boucle_Solaire_ProdCAD_Extension)
                return COMETH.ExtensionsManager.COMETH_Pool_ExtensionsManager.get_ExtensionsManager(m_ManagedThreadId).AjouteBoucleSolaireProdCADAuMoteur((IData_Boucle_Solaire_ProdCAD_Extension)aData_Boucle_Solaire, aData_Sortie_PCAD.Data_Sortie_Boucle_Solaire);

            aData_Sortie_PCAD.Data_Sortie_Generateur = new COMETH_Data_Sortie_Generateur { Index = aData_Boucle_Solaire.Index, Name = aData_Boucle_Solaire.Name };
            // Non-extension data must be a COMETH_Data_Boucle_Solaire, or the cast throws.
            COMETH_Boucle_Solaire lBoucle_Solaire = new COMETH_Boucle_Solaire((COMETH_Data_Boucle_Solaire)aData_Boucle_Solaire, aData_Sortie_PCAD.Data_Sortie_Generateur, aPos_Gen, 0);
            lBoucle_Solaire.Data_Sortie_Boucle_Solaire = aData_Sortie_PCAD.Data_Sortie_Boucle_Solaire;
            return lBoucle_Solaire;
        }

        /// <summary>
        /// Raccorde les distributions ECS et chauffage des ballons décentralisés d'un PCAD aux groupes qu'elles servent (List_Gr_ECS, List_Gr_Chaud) : ces groupes
        /// reçoivent les pertes et consommations des distributions intergroupes et des ballons, la consommation du PCAD et les pertes de sa boucle solaire ;
        /// les distributions ECS du ballon centralisé d'un PCAD collectif envoient elles-mêmes leurs pertes et consommations, comme celles d'une génération
        /// </summary>
        private void Connexion_PCAD_Groupes(COMETH_PCAD aPCAD)
        {
            foreach (COMETH_Ballon_Decentralise_PCAD lBallon in aPCAD.Ballon_Decentralise_PCAD_Collection)
            {
                // Fresh lists for each tank. The receivers collected here are subscribed to this
                // tank's own events, not to the collections' broadcast lists.
                List<Broadcast_Pertes> lPertes_Ecs = new List<Broadcast_Pertes>(), lPertes_Ch = new List<Broadcast_Pertes>();
                List<Broadcast_Conso> lConso_Ecs = new List<Broadcast_Conso>(), lConso_Ch = new List<Broadcast_Conso>();
                foreach (COMETH_Groupe lGroupe in Connexion_Distributions_ECS_Ballon(lBallon.Distribution_Intergroupe_ECS_Collection, lPertes_Ecs, lConso_Ecs))
                {
                    // The Contains check keeps List_Gr_ECS free of duplicates across tanks.
                    if (!aPCAD.List_Gr_ECS.Contains(lGroupe.Index)) aPCAD.List_Gr_ECS.Add(lGroupe.Index);
                    // The set returned holds each group once, so a group gets one subscription per
                    // tank.
                    lBallon.Broadcast_Pertes_PCAD_amb += Receive_Pertes_PCAD_amb(lGroupe);
                }

                COMETH_Distribution_Intergroupe_Chaud_Collection lChaud = lBallon.Distribution_Intergroupe_Chaud_Collection;
                foreach (IMoteur_Distribution_Intergroupe_Chaud lDist_Primaire in lChaud)
                    foreach (COMETH_Distribution_Groupe_Chaud lDist_Groupe in lDist_Primaire.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                    {
                        // Ambient and primary losses and consumptions go to the tank's lists,
                        // while circulation losses go to the collection's list.
                        COMETH_Groupe lGroupe = Connexion_Distribution_Groupe(lDist_Primaire, (COMETH_Gestion_Regulation_Intergroupe)lDist_Primaire.Ges_Reg_Primaire_Chaud, (COMETH_Gestion_Regulation_Groupe)lDist_Groupe.Gestion_Regulation_Chaud, lDist_Groupe, g => g.Emetteur_chaud_Collection,
                            lPertes_Ch, lChaud.Broadcast_Pertes_vc_Circ_Prim_Collection[lDist_Primaire.Index], lConso_Ch);
                        if (!aPCAD.List_Gr_Chaud.Contains(lGroupe.Index)) aPCAD.List_Gr_Chaud.Add(lGroupe.Index);
                    }

                // le ballon envoie lui-même les pertes et consommations de ses distributions intergroupes
                lPertes_Ecs.ForEach(p => lBallon.Broadcast_Pertes_vc_Prim_distri_ecs += p);
                lConso_Ecs.ForEach(c => lBallon.Broadcast_Conso_Prim_distri_ecs += c);
                lPertes_Ch.ForEach(p => lBallon.Broadcast_Pertes_vc_Prim_distri_chaud += p);
                lConso_Ch.ForEach(c => lBallon.Broadcast_Conso_Prim_distri_chaud += c);
            }

            COMETH_Ballon_Centralise_PCAD lCentralise = aPCAD.Ballon_Centralise_PCAD;
            // Null when the PCAD has no centralised tank.
            if (lCentralise != null)
            {
                COMETH_Distribution_Intergroupe_ECS_Collection lEcs = lCentralise.Distribution_Intergroupe_ECS_Collection;
                // With null lists, the receivers go to the collection's own broadcast lists
                // instead of the tank's events.
                foreach (COMETH_Groupe lGroupe in Connexion_Distributions_ECS_Ballon(lEcs, null, null))
                    lCentralise.Broadcast_Pertes_PCAD_amb += Receive_Pertes_PCAD_amb(lGroupe);
            }

            // consommation du PCAD vers les groupes servis, pertes de la boucle solaire vers les groupes servis en ECS
            foreach (int lIndex in aPCAD.List_Gr_ECS.Union(aPCAD.List_Gr_Chaud))
                aPCAD.Broadcast_Conso_PCAD += Groupe(lIndex).Receive_Cef;
            // These groups also hold one subscription per decentralised tank on that tank's event,
            // which is a separate event from this one.
            foreach (int lIndex in aPCAD.List_Gr_ECS)
                aPCAD.Broadcast_Pertes_PCAD_amb += Receive_Pertes_PCAD_amb(Groupe(lIndex));
        }

        /// <summary>
        /// Groupes, chacun une fois, que servent les distributions ECS d'un ballon de PCAD, raccordées ; leurs réceptions des pertes et consommations vont dans les listes
        /// données, ou à défaut dans celles de la collection
        /// </summary>
        private IEnumerable<COMETH_Groupe> Connexion_Distributions_ECS_Ballon(COMETH_Distribution_Intergroupe_ECS_Collection aEcs, List<Broadcast_Pertes> aPertes_vc_Prim, List<Broadcast_Conso> aConso_Prim)
        {
            // A set, so a group served by several ECS distributions of the tank appears once.
            HashSet<COMETH_Groupe> lGroupes = new HashSet<COMETH_Groupe>();
            // The ?? falls back to the collection's list for each distribution when no list is
            // given.
            foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Primaire in aEcs)
                foreach (COMETH_Distribution_Groupe_ECS lDist_Groupe in Connexion_Distribution_ECS(lDist_Primaire, aPertes_vc_Prim ?? aEcs.Broadcast_Pertes_vc_Prim_Collection[lDist_Primaire.Index], aConso_Prim ?? aEcs.Broadcast_Conso_Prim_Collection[lDist_Primaire.Index]))
                    lGroupes.Add((COMETH_Groupe)lDist_Groupe.Groupe);
            return lGroupes;
        }

        /// <summary>
        /// Réception des pertes d'un PCAD (ballon, boucle solaire) par un groupe
        /// </summary>
        private static Broadcast_Pertes Receive_Pertes_PCAD_amb(COMETH_Groupe aGroupe)
        {
            return ((COMETH_Calcul_Pertes_Recuperables)aGroupe.Pertes_Recuperable).Receive_Pertes_PCAD_amb;
        }

        /// <summary>
        /// Raccorde les récupérateurs de chaleur sur eaux grises des émetteurs ECS : ceux sans échangeur propre à la distribution intergroupe d'évacuation
        /// qu'ils désignent (Id_distribution_inter), créée ici avec ses données ; chaque échangeur reçoit ses sorties, dans celles du projet, et les groupes qu'il sert
        /// </summary>
        private void Connexion_Recuperateurs_EG()
        {
            // Keyed by Index; a later entry with the same Index replaces the earlier one.
            Dictionary<int, COMETH_Distribution_Evacuation_EG_Intergroupe> lIntergroupes = new Dictionary<int, COMETH_Distribution_Evacuation_EG_Intergroupe>();
            foreach (COMETH_Data_Distribution_Evacuation_EG_Intergroupe lData in m_Data_Entree_Projet.Distribution_Intergroupe_Evacuation_EG_Collection)
            {
                lIntergroupes[lData.Index] = new COMETH_Distribution_Evacuation_EG_Intergroupe();
                lIntergroupes[lData.Index].Transfert_Data(lData);
            }

            foreach (COMETH_Groupe lGroupe in Groupes())
                foreach (COMETH_Emetteur_ECS lEmetteur_ECS in lGroupe.Emetteur_ECS_Collection)
                {
                    COMETH_Recuperateur_EG lRecuperateur = lEmetteur_ECS.Evacuation_eg;
                    if (lRecuperateur == null) continue;
                    COMETH_Echangeur_EG lEchangeur = lRecuperateur.Echangeur;
                    if (lEchangeur == null)
                    {
                        // The dictionary indexer throws KeyNotFoundException if
                        // Id_distribution_inter names no evacuation distribution.
                        lEmetteur_ECS.Distribution_Evacuation_EG_Intergroupe = lIntergroupes[lRecuperateur.Id_distribution_inter];
                        lEmetteur_ECS.Distribution_Evacuation_EG_Intergroupe.Recuperateur_EG_Collection.Add(lRecuperateur);
                        lEchangeur = lEmetteur_ECS.Distribution_Evacuation_EG_Intergroupe.Echangeur;
                    }

                    // An exchanger shared by several recuperators gets a single output object,
                    // created on first use.
                    if (lEchangeur.Data_Sortie_Echangeur == null)
                    {
                        lEchangeur.Data_Sortie_Echangeur = new COMETH_Data_Sortie_Echangeur_EG { Index = lEchangeur.Index, Name = lEchangeur.Name };
                        m_Data_Sortie_Projet.Data_Sortie_Echangeur_EG_Collection.Add(lEchangeur.Data_Sortie_Echangeur);
                    }
                    // The Contains checks keep both link lists free of duplicates when several
                    // emitters of a group use the same exchanger.
                    if (!lEchangeur.Data_Sortie_Echangeur.Liste_Index_Groupes_Connectes.Contains(lGroupe.Index))
                        lEchangeur.Data_Sortie_Echangeur.Liste_Index_Groupes_Connectes.Add(lGroupe.Index);
                    if (!lGroupe.Data_Sortie_Groupe.Liste_Index_Echangeur_EG_connectes.Contains(lEchangeur.Index))
                        lGroupe.Data_Sortie_Groupe.Liste_Index_Echangeur_EG_connectes.Add(lEchangeur.Index);
                }
        }

        /// <summary>
        /// Raccorde une distribution de groupe chaud ou froid à son groupe et à son émetteur ; le groupe entre une fois dans la liste et les ratios
        /// de la distribution intergroupe et reçoit ses pertes et consommations
        /// </summary>
        private COMETH_Groupe Connexion_Distribution_Groupe(IMoteur_Distribution_Intergroupe aDist_Primaire, COMETH_Gestion_Regulation_Intergroupe aGestion_Primaire, COMETH_Gestion_Regulation_Groupe aGestion_Groupe, COMETH_Distribution_Groupe aDist_Groupe,
            Func<COMETH_Groupe, IEnumerable<COMETH_Emetteur>> aEmetteurs, List<Broadcast_Pertes> aPertes_vc_Prim, List<Broadcast_Pertes> aPertes_vc_Circ_Prim, List<Broadcast_Conso> aConso_Prim)
        {
            COMETH_Groupe lGroupe = Groupe(aDist_Groupe.Id_Gr);
            aGestion_Groupe.Groupe = lGroupe;
            // First throws InvalidOperationException if the group has no emitter with this Id_Em.
            aGestion_Groupe.Emetteur = aEmetteurs(lGroupe).First(e => e.Index == aDist_Groupe.Id_Em);
            // Added for every distribution, even when Raccorde_Groupe then finds the group already
            // listed.
            aGestion_Primaire.Adess += aGestion_Groupe.Emetteur.A_eff;
            return Raccorde_Groupe(aDist_Primaire, aGestion_Primaire, lGroupe, aPertes_vc_Prim, aPertes_vc_Circ_Prim, aConso_Prim);
        }

        /// <summary>
        /// Raccorde une distribution CTA aux groupes que ses données associent à sa ventilation (List_Id_Gr_Ven, groupe en premier) ; la distribution intergroupe
        /// compte la surface des émetteurs de ces groupes raccordés aux bouches de soufflage de la ventilation, comme celle de l'émetteur d'une distribution de groupe
        /// </summary>
        private IEnumerable<COMETH_Groupe> Connexion_Distribution_CTA(IMoteur_Distribution_Intergroupe aDist_Primaire, COMETH_Gestion_Regulation_Intergroupe aGestion_Primaire, COMETH_Distribution_CTA aDist_CTA, COMETH_Gestion_Regulation_CTA aGestion_CTA,
            Func<COMETH_Groupe, IEnumerable<COMETH_Emetteur>> aEmetteurs, List<Broadcast_Pertes> aPertes_vc_Prim, List<Broadcast_Pertes> aPertes_vc_Circ_Prim, List<Broadcast_Conso> aConso_Prim)
        {
            List<COMETH_Groupe> lGroupes = new List<COMETH_Groupe>();
            // Item1 is the group index; Item2 is not used here.
            foreach (Tuple<int, int> lId_Gr_Ven in aDist_CTA.List_Id_Gr_Ven)
            {
                COMETH_Groupe lGroupe = Groupe(lId_Gr_Ven.Item1);
                aGestion_CTA.Groupe_Collection.Add(lGroupe);
                // Only supply vents present in both the group and the CTA ventilation count. An
                // empty match adds 0.
                foreach (IMoteur_Ventil_Specifique_Souffle lBouche in lGroupe.Ventil_Specifique_Souffle_Collection.Intersect(aGestion_CTA.Ventilation_Mecanique.Ventil_Specifique_Soufflage_Collection))
                    aGestion_Primaire.Adess += aEmetteurs(lGroupe).Where(e => e.IsConnectedToBoucheConduit && e.IdBoucheConduit == lBouche.Index).Sum(e => e.A_eff);
                lGroupes.Add(Raccorde_Groupe(aDist_Primaire, aGestion_Primaire, lGroupe, aPertes_vc_Prim, aPertes_vc_Circ_Prim, aConso_Prim));
            }
            return lGroupes;
        }

        /// <summary>
        /// Le groupe entre une fois dans la liste et les ratios de la distribution intergroupe et reçoit ses pertes et consommations
        /// </summary>
        private COMETH_Groupe Raccorde_Groupe(IMoteur_Distribution_Intergroupe aDist_Primaire, COMETH_Gestion_Regulation_Intergroupe aGestion_Primaire, COMETH_Groupe aGroupe,
            List<Broadcast_Pertes> aPertes_vc_Prim, List<Broadcast_Pertes> aPertes_vc_Circ_Prim, List<Broadcast_Conso> aConso_Prim)
        {
            // A group already listed keeps its existing ratio entries and gets no second
            // receivers.
            if (aDist_Primaire.List_Gr.Contains(aGroupe.Index)) return aGroupe;
            aDist_Primaire.List_Gr.Add(aGroupe.Index);
            // Entries are created at 0 for every newly listed group.
            aGestion_Primaire.Rat_Surf_Gr[aGroupe.Index] = 0;
            aGestion_Primaire.Rat_Surf_Dess_Gr[aGroupe.Index] = 0;
            aGestion_Primaire.Rat_Bes_Gr[aGroupe.Index] = 0;
            COMETH_Calcul_Pertes_Recuperables lPertes = (COMETH_Calcul_Pertes_Recuperables)aGroupe.Pertes_Recuperable;
            aPertes_vc_Prim.Add(lPertes.Receive_Pertes_vc_Prim);
            aPertes_vc_Circ_Prim.Add(lPertes.Receive_Pertes_vc_Circ_Prim);
            aConso_Prim.Add(aGroupe.Receive_Q_cef_aux_dp);
            return aGroupe;
        }

        /// <summary>
        /// Groupe du projet d'index donné
        /// </summary>
        private COMETH_Groupe Groupe(int aIndex)
        {
            // Linear search over all groups on each call. Hall_Virtuel groups are skipped even
            // when their index matches.
            foreach (COMETH_Groupe lGroupe in Groupes())
                if (!lGroupe.Is_Hall_Virtuel && lGroupe.Index == aIndex) return lGroupe;
            // Reached for a distribution whose Id_Gr matches no real group.
            throw new COMETH.Exceptions.SimulationException("Le groupe " + aIndex + " desservi par une distribution n'existe pas");
        }

        /// <summary>
        /// Groupes des zones des bâtiments du projet
        /// </summary>
        private IEnumerable<COMETH_Groupe> Groupes()
        {
            // A lazy iterator that walks buildings and zones again on every enumeration.
            foreach (COMETH_Batiment lBatiment in m_Batiment_Collection)
                foreach (COMETH_Zone lZone in lBatiment.Zone_Collection)
                    foreach (COMETH_Groupe lGroupe in lZone.Groupe_Collection)
                        yield return lGroupe;
        }

        /// <summary>
        /// Calcul horaire du projet : éclairement, échanges d'air et bilans des groupes, générations, PCAD, parkings puis bilans des bâtiments
        /// </summary>
        private void Projet_OnNewHour(object sender, EventArgs e)
        {
            // Group-side events come first, so the generations run on this hour's group results.
            m_Event_Raiser.Raise_Eclairage_Eclairement();
            m_Event_Raiser.Raise_Calcul_Pib();
            m_Event_Raiser.Raise_Calcul_Groupe();

            // Reinitialised before the generations, PCAD and parkings run this hour.
            m_Batiment_Collection.Init_Conso_Gr();
            foreach (COMETH_Generation lGeneration in m_Generation_Collection)
                lGeneration.Run();
            m_PCAD_Collection.Run();

            foreach (COMETH_Parking lParking in m_Parking_Collection)
                lParking.Run();

            // Balances come last, after every producer and consumer of the hour has run.
            m_Batiment_Collection.Bilan_Energies_Consommees(m_Parking_Collection);
            m_Batiment_Collection.Bilan_Energies_Importees();
        }

        #endregion
    }

    /// <summary>
    /// Chemins où chercher les dll d'extensions du moteur
    /// </summary>
    public static class ExtensionSetup
    {
        public static string Path_Extension { get; set; }

        public static string Path_Extension_Integrated { get; set; }
    }

    /// <summary>
    /// Données d'une distribution de rafraîchissement direct fournie par une extension (l'objet moteur est retrouvé par le type de la donnée)
    /// </summary>
    public interface IData_Distribution_Rafraichissement_Direct_Extension
    {
    }
}
