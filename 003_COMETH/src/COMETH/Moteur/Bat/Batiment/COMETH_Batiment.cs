/*
 * Builds a building's engine model from its input data and runs its hourly energy balances. The
 * main constructor stores the project, creates the automatic mobile-protection collection and
 * chooses the output-injection delegate through Copy. It also subscribes to the Cadenceur clock:
 * OnNewHour runs the buffer spaces and OnEndHour injects outputs. Transfert_Data must be called
 * after construction. It builds the masks, zones, lifts, escalators, PV installations and buffer
 * spaces, links them to EnvironnementProcheDuProjet and computes the surface totals. At each step,
 * Bilan_Energies_Consommees fills the building's consumption totals, which
 * Bilan_Energies_Importees then reads to split production between self-consumed and imported
 * electricity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMETH.Data.Entree.Gen;
using COMETH.Data.Entree.Bat.Data_Batiment;
using COMETH.Moteur.Gen;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Zone;
using COMETH.Moteur.Bat.Paroi_Opaque;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Projet;
using COMETH.Data.Entree.Bat.Data_Groupe;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Bat.Gestion_Auto_PM;
using COMETH.Moteur.Eex.Masque;
using COMETH.Data.Sortie.Bat.Data_Espace_Tampon;
using COMETH.Moteur.Bat.Espace_Tampon;
using COMETH.Moteur.Bat.Espace_Tampon.Solarise;
using COMETH.Moteur.Bat.Espace_Tampon.Non_Solarise;
using COMETH.Data.Entree.Bat.Data_Espace_Tampon;
using COMETH.Moteur.Pv.Photovoltaique;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Ascenseur;
using COMETH.Data.Sortie.Bat.Data_Ascenseur;
using COMETH.Data.Sortie.Bat.Data_Escalator;
using COMETH.Moteur.Bat.Escalator;
using COMETH.Data.Sortie.Pv.Data_Onduleur;
using COMETH.Moteur.Gen.Parking;
using COMETH.Moteur.Event_Raiser;
using RE2020.Extensions.Enums;
using RE2020.Extensions.PlugOut;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Base;
using RE2020.Extensions.EspaceTampon;


namespace COMETH.Moteur.Bat.Batiment
{
    /// <summary>
    /// Every collection except Gestion_Auto_PM_Collection stays null until Transfert_Data runs, so
    /// the Calcul_* methods and the balances must not be called before it.
    /// </summary>
    class COMETH_Batiment : COMETH_Objet
    {
        #region Constructeurs
        /// <summary>
        /// Creates no collection, leaves Injecte_Data unset and subscribes to no clock event.
        /// </summary>
        public COMETH_Batiment()
        { }
        /// <summary>
        /// The order matters: Copy must choose Injecte_Data before OnEndHour can call it, and
        /// Data_Sortie_Batiment must be set before Transfert_Data adds child output records to it.
        /// </summary>
        public COMETH_Batiment(
            ICOMETH_Batiment aBatiment,
            COMETH_Data_Sortie_Batiment aData_Sortie_Batiment,
            COMETH_Projet aCOMETH_Projet,
            int managedThreadID
            )
        {
            ParentProjet = aCOMETH_Projet;

            // Created here rather than in Transfert_Data because that method fills it first and
            // then hands it to every zone.
            Gestion_Auto_PM_Collection = new COMETH_Gestion_Auto_PM_Collection();

            // Sets Index and picks the delegate that Injecte_Data_Sortie invokes at the end of
            // each hour.
            Copy(aBatiment);

            // At the start of every hour the buffer spaces are run and their reduction
            // coefficients are pushed to the connected envelope and system elements.
            Cadenceur.OnNewHour += COMETH_Batiment_init_pas_en_cours;

            // Transfert_Data adds the zone, lift, escalator, inverter and buffer-space output
            // records into the collections of this object.
            Data_Sortie_Batiment = aData_Sortie_Batiment;

            // Fires after each hour's calculations and calls whichever delegate Copy selected.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;

        }
        #endregion

        #region attribut
        /// <summary>
        /// Assigned once in Copy according to Climat.Mode and invoked with no arguments from
        /// Injecte_Data_Sortie.
        /// </summary>
        D_Injection Injecte_Data;

        /// <summary>
        /// This and the other m_O_* fields are written only by the matching Calcul_* methods. They
        /// stay zero until Calcul_Surfaces_Batiment runs at the end of Transfert_Data.
        /// </summary>
        double m_O_AT_Bat;
        /// <summary>
        /// Calcul de la surface des parois deperditives du batiment (en contact direct avec l'exterieur)
        /// </summary>
        public double O_AT_Bat
        {
            get
            {
                return m_O_AT_Bat;
            }
        }
        double m_O_AT_Perm_Bat;
        /// <summary>
        /// Surface totale des parois deperditives plancher bas du batiment
        /// </summary>
        public double O_AT_Perm_Bat
        {
            get
            {
                return m_O_AT_Perm_Bat;
            }
        }
        double m_O_Abaies_sud_Bat;
        /// <summary>
        /// Surface vitrée exposée a 182.5° par rapport au nord
        /// </summary>
        public double O_Abaies_sud_Bat
        {
            get
            {
                return m_O_Abaies_sud_Bat;
            }
        }

        double m_O_Abaies_Bat;
        /// <summary>
        /// Surface total de vitrée du batiment
        /// </summary>
        public double O_Abaies_Bat
        {
            get
            {
                return m_O_Abaies_Bat;
            }
        }

        double m_O_Aparoi_Bat;
        /// <summary>
        /// Surface totale de parois opaques deperditives du batiment
        /// </summary>
        public double O_Aparoi_Bat
        {
            get
            {
                return m_O_Aparoi_Bat;
            }
        }

        double m_O_Ll_Bat;
        /// <summary>
        /// Longueur totale des liaisons lineaires du batiment
        /// </summary>
        public double O_Ll_Bat
        {
            get
            {
                return m_O_Ll_Bat;
            }
        }
        /// <summary>
        /// Production photovoltaique pondérée du batiment
        /// </summary>
        public double Ep_O_Pro_PV { get; private set; }
        /// <summary>
        /// Contient la liste des data zone du batiment.
        /// </summary>
        public COMETH_Zone_Collection Zone_Collection { get; private set; }
        /// <summary>
        /// liste des ascenceurs du batiment
        /// </summary>
        public COMETH_Ascenseur_Collection Ascenseur_Collection { get; private set; }
        /// <summary>
        /// liste des escalators du batiment
        /// </summary>
        public COMETH_Escalator_Collection Escalator_Collection { get; private set; }
        /// <summary>
        /// Liste des masques du batiment
        /// </summary>
        public COMETH_Masque_Collection Masque_Collection { get; private set; }
        /// <summary>
        /// Gestion auto de protections mobiles du batiment
        /// </summary>
        public COMETH_Gestion_Auto_PM_Collection Gestion_Auto_PM_Collection { get; private set; }
        /// <summary>
        /// Liste de l'ensemble des installations photovoltaique du batiment
        /// </summary>
        public COMETH_PV_install_Collection PV_Install_Collection { get; private set; }
        /// <summary>
        /// Liste de l'ensemble des espaces tampons du batiment
        /// </summary>
        public COMETH_Espace_Tampon_Collection Espace_Tampon_Collection { get; private set; }
        /// <summary>
        /// Liste de l'ensemble des parois extérieurs des espaces tampons solarisé
        /// </summary>
        public IMoteur_Paroi_Ext_Espace_Tampon_Collection Paroi_Ext_Espace_Tampon_Collection { get; private set; }
        /// <summary>
        /// Liste de l'enseble des parois exterieurs de tout les espaces tampons
        /// </summary>
        public IMoteur_Paroi_Ext_Espace_Tampon_Collection Global_Paroi_Ext_Espace_Tampon_Collection { get; private set; }
        /// <summary>
        /// Data sortie batiment
        /// </summary>
        public COMETH_Data_Sortie_Batiment Data_Sortie_Batiment { get; private set; }

        #endregion

        #region Methodes
        /// <summary>
        /// Forwards to the zones, so it needs Zone_Collection, which Transfert_Data builds.
        /// </summary>
        public void Init_Conso_Gr()
        {
            Zone_Collection.Init_Conso_Gr();
        }
        /// <summary>
        /// Copy of COMETH_Batiment attributes in the current COMETH_Batiment
        /// </summary>
        /// <param name="aBatiment">Data of COMETH_Batiment will be copy in the current COMETH_Batiment</param>
        public void Copy(ICOMETH_Batiment aBatiment)
        {
            // Zones, lifts and escalators are matched elsewhere by Index, so the engine object
            // keeps the input's value.
            Index = aBatiment.Index;

            // RE2020 mode selects Injecte_Data_C, and any other mode selects Injecte_Data_Autre.
            if(Climat.Mode.Valeur == E_Mode_de_calcul.RE2020)
            {
                Injecte_Data = Injecte_Data_C;
            }
            else
            {
                Injecte_Data = Injecte_Data_Autre;
            }
        }

        /// <summary>
        /// enregistre l'ensemble des éléments constructif dans les collections de l'objet batiment
        /// </summary>
        /// <param name="aBatiment">Batiment Data lib</param>
        /// <param name="aCalcul"></param>
        public void Transfert_Data(ICOMETH_Batiment aBatiment, COMETH_Event_Raiser aCalcul)
        {
            // j is incremented once per buffer-space input and indexes Espace_Tampon_Collection to
            // reach the entry added in the same iteration. This relies on every earlier input
            // having added exactly one entry.
            int j = 0;

            IEnumerator<ICOMETH_Data_Masque> Masque_iterator = aBatiment.IMasque_iterator;
            IEnumerator<ICOMETH_Ascenseur> Ascenseur_iterator = aBatiment.IAscenseur_iterator;
            IEnumerator<ICOMETH_Escalator> Escalator_iterator = aBatiment.IEscalator_iterator;
            IEnumerator<ICOMETH_Zone> Zone_iterator = aBatiment.IZone_iterator;
            IEnumerator<ICOMETH_PV_install> PV_Install_iterator = aBatiment.IPV_install_iterator;
            IEnumerator<ICOMETH_Data_Espace_Tampon> Espace_Tampon_iterator = aBatiment.IEspace_Tampon_iterator;
            IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension> Gestion_Auto_PM_Iterator = aBatiment.IGestion_Auto_PM_Iterator;

            // Each automatic mobile-protection input is turned into an engine object by
            // ExtensionsManager. This happens before the zones are built, because every zone
            // receives the filled collection.
            if (aBatiment.IGestion_Auto_PM_Iterator!=null)
            {

                IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension> Gestion_Auto_PM_Iterator2 = aBatiment.IGestion_Auto_PM_Iterator;
                while (Gestion_Auto_PM_Iterator2.MoveNext())
                {
                    IMoteur_CTRL_Gestion_Auto_PM_Extension Gestion_Auto_PM = this.ExtensionsManager.AjouteUneGestionAutoProtectionMobile(Gestion_Auto_PM_Iterator2.Current);
                    Gestion_Auto_PM_Collection.Add(Gestion_Auto_PM);
                }
            }

            #region Transfert masque
            Masque_Collection = new COMETH_Masque_Collection();
            // Reset puts the mask iterator at its start before the single pass below.
            if (Masque_iterator != null) Masque_iterator.Reset();
            if (Masque_iterator != null)
            {
                while (Masque_iterator.MoveNext())
                {
                    // Each known mask input type is wrapped in its matching engine class. An input
                    // of any other type adds nothing to Masque_Collection, but its Index is still
                    // recorded below.
                    if (Masque_iterator.Current is ICOMETH_Masque_Horizontal)
                    {
                        Masque_Collection.Add(new COMETH_Masque_Horizontal((ICOMETH_Masque_Horizontal)Masque_iterator.Current));
                    }
                    else if (Masque_iterator.Current is ICOMETH_Masque_Vert_Droite)
                    {
                        Masque_Collection.Add(new COMETH_Masque_Vert_Droite((ICOMETH_Masque_Vert_Droite)Masque_iterator.Current));
                    }
                    else if (Masque_iterator.Current is ICOMETH_Masque_Vert_Gauche)
                    {
                        Masque_Collection.Add(new COMETH_Masque_Vert_Gauche((ICOMETH_Masque_Vert_Gauche)Masque_iterator.Current));
                    }
                    else if (Masque_iterator.Current is ICOMETH_Masque_Lointain_Azimutal)
                    {
                        Masque_Collection.Add(new COMETH_Masque_Lointain_Azimutal((ICOMETH_Masque_Lointain_Azimutal)Masque_iterator.Current));
                    }
                    else if (Masque_iterator.Current is ICOMETH_Masque_Lointain_Vertical)
                    {
                        Masque_Collection.Add(new COMETH_Masque_Lointain_Vertical((ICOMETH_Masque_Lointain_Vertical)Masque_iterator.Current));
                    }
                    // Mat_Mask_Data keeps the Index of every mask input in reading order.
                    // Connexion_Batiment_Env_Proche hands it to the environment through
                    // Add_Mat_Masque.
                    Masque_Collection.Mat_Mask_Data.Add(Masque_iterator.Current.Index);
                }
            }
            #endregion

                // Zones are read in two passes. The first builds every zone and gathers all groups
                // of all zones into groupe_collection. The second transfers mechanical
                // ventilation, which needs that complete group list.
                Zone_Collection = new COMETH_Zone_Collection();
                if (Zone_iterator != null)
                {
                    COMETH_Groupe_Collection groupe_collection = new COMETH_Groupe_Collection();

                    while (Zone_iterator.MoveNext())
                    {
                        // Each zone gets its own output record, sized from the simulation duration
                        // and created with the clock index.
                        COMETH_Data_Sortie_Zone Data_Sortie_Zone = new COMETH_Data_Sortie_Zone(Cadenceur.Duree_Simul.Valeur, Cadenceur.Index);

                        // The zone receives this building as its parent, and the record is filled
                        // with the input's Typologie and the zone's Index.
                        COMETH_Zone Zone = new COMETH_Zone(Zone_iterator.Current, Data_Sortie_Zone, this, Cadenceur.Index);
                        
                        Data_Sortie_Zone.Typologie = Zone_iterator.Current.Typologie;
                        Data_Sortie_Zone.Index = Zone.Index;
                        
                        // The engine zone and its output record are added in the same order, so
                        // both collections list zones in reading order.
                        Zone_Collection.Add(Zone);
                        Data_Sortie_Batiment.Data_Sortie_Zone_Collection.Add(Data_Sortie_Zone);
                        //bulid Zone collection
                        Zone.Transfert_Data(Zone_iterator.Current, Masque_Collection, aCalcul, Gestion_Auto_PM_Collection);

                        // Must follow Zone.Transfert_Data, because that call fills
                        // Ventilation_Naturelle_Hybride_Collection, whose count sizes the hybrid
                        // natural-ventilation outputs.
                        Data_Sortie_Zone.InitVnatHybride(Zone.Ventilation_Naturelle_Hybride_Collection.Count, Cadenceur.Duree_Simul.Valeur);
                        
                        //bulid Group collection
                        foreach (COMETH_Groupe groupe in Zone.Groupe_Collection)
                        {
                            groupe_collection.Add(groupe);
                        }

                        // Recomputed after each zone as the sum of Azone over the zones added so
                        // far. For zones of 100 and 250, Abat becomes 100 and then 350, and the
                        // last value is the building total.
                        Data_Sortie_Batiment.Abat = Zone_Collection.Sum(i => i.Azone);
                    }
                    // Rewinds the zone iterator for the second pass over the same inputs.
                    Zone_iterator.Reset();

                    //Transfert data VMC
                    while (Zone_iterator.MoveNext())
                    {
                        // Finds the engine zone built in the first pass that has the same Index as
                        // the input zone.
                        COMETH_Zone aZone = Zone_Collection.Find(COMETH_Search<COMETH_Zone>.AtIndex(Zone_iterator.Current.Index));
                        aZone.Transfert_Data_Ven_Meca(Zone_iterator.Current, groupe_collection);
                    }
                
                }

                // Created even when the iterator is null, so the linking loop below and the
                // balances see an empty collection instead of null.
                Ascenseur_Collection = new COMETH_Ascenseur_Collection();
                if (Ascenseur_iterator != null)
                {
                    while (Ascenseur_iterator.MoveNext())
                    {
                        // Each lift gets its own output record, stored both in the lift and in the
                        // building's lift output collection.
                        COMETH_Data_Sortie_Ascenseur Data_Sortie_Ascenseur = new COMETH_Data_Sortie_Ascenseur();

                        COMETH_Ascenseur Ascenseur = new COMETH_Ascenseur(Ascenseur_iterator.Current, Data_Sortie_Ascenseur);

                        Data_Sortie_Ascenseur.Index = Ascenseur.Index;
                        Ascenseur_Collection.Add(Ascenseur);
                        Data_Sortie_Batiment.Data_Sortie_Ascenseur_Collection.Add(Data_Sortie_Ascenseur);
                    }
                }
                //Et connection avec les zones
                foreach (COMETH_Ascenseur ascenseur in Ascenseur_Collection)
                {
                    // Links each lift to the output record of every zone whose Index appears in
                    // its ZonesConnect list. The check is made for every lift and zone pair.
                    foreach (COMETH_Zone zone in Zone_Collection)
                    {
                        if (ascenseur.Data.ZonesConnect.Exists(n => n.Index == zone.Index))
                        {
                            ascenseur.Data_Sortie_Zone.Add(zone.Data_Sortie_Zone);
                        }
                    }
                }


                // Escalators follow the same pattern as lifts: one output record each, then links
                // to the connected zones' output records by Index.
                Escalator_Collection = new COMETH_Escalator_Collection();
                if (Escalator_iterator != null)
                {
                    while (Escalator_iterator.MoveNext())
                    {
                        COMETH_Data_Sortie_Escalator Data_Sortie_Escalator = new COMETH_Data_Sortie_Escalator();

                        COMETH_Escalator Escalator = new COMETH_Escalator(Escalator_iterator.Current, Data_Sortie_Escalator);

                        Data_Sortie_Escalator.Index = Escalator.Index;
                        Escalator_Collection.Add(Escalator);
                        Data_Sortie_Batiment.Data_Sortie_Escalator_Collection.Add(Data_Sortie_Escalator);
                    }
                }
                //Et connection avec les zones
                foreach (COMETH_Escalator escalator in Escalator_Collection)
                {
                    foreach (COMETH_Zone zone in Zone_Collection)
                    {
                        if (escalator.Data.ZonesConnect.Exists(n => n.Index == zone.Index))
                        {
                            escalator.Data_Sortie_Zone.Add(zone.Data_Sortie_Zone);
                        }
                    }
                }

            
            #region Transfert installation photovoltaique
            int k = 0;
            PV_Install_Collection = new COMETH_PV_install_Collection();
            if (PV_Install_iterator != null)
            {
                while (PV_Install_iterator.MoveNext())
                {
                    // Each installation is appended first, so Count - 1 below always designates
                    // the installation whose inverters are being read.
                    PV_Install_Collection.Add(new COMETH_PV_install(PV_Install_iterator.Current));

                    IEnumerator<ICOMETH_Onduleur_PV> PV_Onduleur_iterator= PV_Install_iterator.Current.IOnduleur_PV_iterator;
                    if (PV_Onduleur_iterator != null)
                    {
                        while (PV_Onduleur_iterator.MoveNext())
                        {
                            // Each inverter gets its own output record, appended to the building's
                            // inverter collection in reading order across all installations.
                            COMETH_Data_Sortie_Onduleur Data_Sortie_Ondeleur = new COMETH_Data_Sortie_Onduleur();
                            Data_Sortie_Batiment.Data_Sortie_Onduleur_Collection.Add(Data_Sortie_Ondeleur);
                            PV_Install_Collection[PV_Install_Collection.Count - 1].OnduleurPV_Collection.Add(new COMETH_Onduleur_PV(PV_Onduleur_iterator.Current, Data_Sortie_Ondeleur));
                            k += 1;
                            IEnumerator<ICOMETH_Capteur_PV> PV_Capteur_iterator = PV_Onduleur_iterator.Current.ICapteur_PV_iterator;
                            
                            if (PV_Capteur_iterator != null)
                            {
                                while (PV_Capteur_iterator.MoveNext())
                                {
                                    // Sensors are attached to the last inverter of the last
                                    // installation, which is the inverter created in the current
                                    // loop pass.
                                    PV_Install_Collection[PV_Install_Collection.Count - 1].OnduleurPV_Collection[PV_Install_Collection[PV_Install_Collection.Count - 1].OnduleurPV_Collection.Count - 1].CapteursPV_Collection.Add(new COMETH_Capteur_PV(PV_Capteur_iterator.Current));
                                }
                            }
                        }
                    }
                }
            }
            #endregion


            // Paroi_Ext_Espace_Tampon_Collection gathers the exterior walls of both native and
            // extension solarised buffer spaces.
            Espace_Tampon_Collection = new COMETH_Espace_Tampon_Collection();
            Global_Paroi_Ext_Espace_Tampon_Collection = new COMETH_Paroi_Ext_Espace_Tampon_Collection();
            Paroi_Ext_Espace_Tampon_Collection = new COMETH_Paroi_Ext_Espace_Tampon_Collection();
            if (Espace_Tampon_iterator != null)
            {
                while (Espace_Tampon_iterator.MoveNext())
                {
                    COMETH_Data_Sortie_Espace_Tampon Data_Sortie_Espace_Tampon=null;


                    
                    // One output record is created and registered for every buffer-space input
                    // before its type is examined.
                    Data_Sortie_Espace_Tampon = new COMETH_Data_Sortie_Espace_Tampon();
                        
                    Data_Sortie_Batiment.Data_Sortie_Espace_Tampon_Collection.Add(Data_Sortie_Espace_Tampon);

                    // The concrete non-solarised data class is tested first and the solarised
                    // class second. The extension interface is only considered when neither
                    // concrete class matches.
                    if(Espace_Tampon_iterator.Current is COMETH_Data_Espace_Tampon_Non_Solarise)
                    {
                        Espace_Tampon_Collection.Add(new COMETH_Espace_Tampon_Non_Solarise((COMETH_Data_Espace_Tampon_Non_Solarise)Espace_Tampon_iterator.Current, Data_Sortie_Espace_Tampon));
                    }
                    else if (Espace_Tampon_iterator.Current is COMETH_Data_Espace_Tampon_Solarise)
                    {
                        Espace_Tampon_Collection.Add(new COMETH_Espace_Tampon_Solarise((COMETH_Data_Espace_Tampon_Solarise)Espace_Tampon_iterator.Current, Data_Sortie_Espace_Tampon));
                        // Each exterior wall is wrapped once, and the same object goes both into
                        // the buffer space's own list and into the building-wide list.
                        foreach (ICOMETH_Data_Paroi_Ext_Espace_Tampon aParoi_Ext_Spe_Tampon in ((ICOMETH_Data_Espace_Tampon_Solarise)Espace_Tampon_iterator.Current).Paroi_Ext_Espace_Tampon_Collection)
                        {
                            COMETH_Paroi_Ext_Espace_Tampon aParoi = new COMETH_Paroi_Ext_Espace_Tampon(aParoi_Ext_Spe_Tampon);
                            ((IMoteur_Espace_Tampon_Solarise)Espace_Tampon_Collection[j]).Paroi_Ext_Espace_Tampon_Collection.Add(aParoi);
                            Paroi_Ext_Espace_Tampon_Collection.Add(aParoi);
                            
                        }
                        // Init runs only after all exterior walls are attached, so the buffer
                        // space reads its complete wall list.
                        Espace_Tampon_Collection[j].Init();
                    }
                    else if(Espace_Tampon_iterator.Current is IData_Espace_Tampon_Extension)
                    {
                        // For extensions, the input's solarised interface decides the expected
                        // kind. A component from ExtensionsManager whose kind differs makes the
                        // simulation stop with a SimulationException.
                        IMoteur_Espace_Tampon aEspace_Tampon;
                        if (Espace_Tampon_iterator.Current is ICOMETH_Data_Espace_Tampon_Solarise)
                        {
                            aEspace_Tampon = ExtensionsManager.AjouteEspaceTamponAuMoteur(Espace_Tampon_iterator.Current as IData_Espace_Tampon_Extension);
                            if (!(aEspace_Tampon is IMoteur_Espace_Tampon_Solarise))
                            {
                                throw new SimulationException("Incohérence entre le type de l'espace de tampon dans le jeu donnée d'entrée de l'E.D (solarise) et celui dans le composant moteur de cette dernière (non solarise)");
                            }

                            // Both connection lists start empty here. Transmet_Coef_Espace_Tampon
                            // iterates them every hour, so they must not be null.
                            aEspace_Tampon.Elements_Enveloppe_Connectes_Collection = new List<IMoteur_Element_Enveloppe_Connecte_EspaceTampon>();
                            aEspace_Tampon.Elements_Systeme_Connectes_Collection = new List<IMoteur_Element_Systeme_Connecte_Espace_Tampon>();
                            ((IMoteur_Espace_Tampon_Solarise)aEspace_Tampon).Paroi_Ext_Espace_Tampon_Collection = new COMETH_Paroi_Ext_Espace_Tampon_Collection();
                            foreach (ICOMETH_Data_Paroi_Ext_Espace_Tampon aParoi_Ext_Spe_Tampon in ((ICOMETH_Data_Espace_Tampon_Solarise)Espace_Tampon_iterator.Current).Paroi_Ext_Espace_Tampon_Collection)
                            {
                                COMETH_Paroi_Ext_Espace_Tampon aParoi = new COMETH_Paroi_Ext_Espace_Tampon(aParoi_Ext_Spe_Tampon);
                                ((IMoteur_Espace_Tampon_Solarise)aEspace_Tampon).Paroi_Ext_Espace_Tampon_Collection.Add(aParoi);
                                Paroi_Ext_Espace_Tampon_Collection.Add(aParoi);
                            }
                            //Le composant doit se lire et calculer ses champs de sortie
                            aEspace_Tampon.Init();

                            //un fois l'espace tampon lu, on ajoute le composant a notre liste
                            Espace_Tampon_Collection.Add(aEspace_Tampon);
                        }
                        else
                        {
                            aEspace_Tampon = ExtensionsManager.AjouteEspaceTamponAuMoteur(Espace_Tampon_iterator.Current as IData_Espace_Tampon_Extension);
                            if (aEspace_Tampon is IMoteur_Espace_Tampon_Solarise)
                                throw new SimulationException("Incohérence entre le type de l'espace de tampon dans le jeu donnée d'entrée de l'E.D (non solarise) et celui dans le composant moteur de cette dernière (solarise)");

                            aEspace_Tampon.Elements_Enveloppe_Connectes_Collection = new List<IMoteur_Element_Enveloppe_Connecte_EspaceTampon>();
                            aEspace_Tampon.Elements_Systeme_Connectes_Collection = new List<IMoteur_Element_Systeme_Connecte_Espace_Tampon>();
                            //Le composant doit se lire et calculer ses champs de sortie
                            aEspace_Tampon.Init();

                            //un fois l'espace tampon lu, on ajoute le composant a notre liste
                            Espace_Tampon_Collection.Add(aEspace_Tampon);
                        }
                    }
                    // Incremented for every input, whichever branch ran.
                    j = j + 1;
                }
            }
            // Runs only after every collection exists, because linking and the surface totals walk
            // zones, groups, masks, PV and buffer spaces.
            Connexion_Batiment_Env_Proche(aBatiment);
            Calcul_Surfaces_Batiment();
        }
        /// <summary>
        /// Connexion du batiment avec son environement proche
        /// </summary>
        /// <param name="aBatiment">Batiment</param>
        public void Connexion_Batiment_Env_Proche(ICOMETH_Batiment aBatiment)
        {
            // Registers every window, opaque wall with its Id_Ori, and linear of every group of
            // every zone in the project's near environment.
            foreach (COMETH_Zone zone in Zone_Collection)
            {
                foreach (COMETH_Groupe groupe in zone.Groupe_Collection)
                {
                    foreach (COMETH_Baie baie in groupe.Baie_Collection)
                    {
                        EnvironnementProcheDuProjet.Baie_Collection.Add(baie);
                    }
                    foreach (COMETH_Paroi_Opaque paroi in groupe.Paroi_Opaque_Collection)
                    {
                        EnvironnementProcheDuProjet.IdOriParoiOpaques.Add(paroi, paroi.Id_Ori);
                    }
                    foreach (COMETH_Lineaire Ligne in groupe.Lineaire_Collection)
                    {
                        EnvironnementProcheDuProjet.Lineare_Collection.Add(Ligne); 
                    }
                    //Connexion des parois, baies et liaisons du groupe a l'espace tampon sur lequel elles donnent, et du groupe a cet espace tampon
                    IEnumerable<IMoteur_Element_Enveloppe_Connecte_EspaceTampon> lElements = groupe.Paroi_Opaque_Collection.OfType<IMoteur_Element_Enveloppe_Connecte_EspaceTampon>().Concat(groupe.Baie_Collection).Concat(groupe.Lineaire_Collection);
                    // Only buffer spaces of class COMETH_Espace_Tampon are matched here. An
                    // element is connected when its Id_Et equals the buffer space's Index. For
                    // example, if two of a group's three walls have Id_Et 5, both are connected to
                    // buffer space 5 and the group is added to it once.
                    foreach (COMETH_Espace_Tampon aEspace_Tampon in Espace_Tampon_Collection.OfType<COMETH_Espace_Tampon>())
                    {
                        List<IMoteur_Element_Enveloppe_Connecte_EspaceTampon> lConnectes = lElements.Where(e => e.Id_Et == aEspace_Tampon.Index).ToList();
                        foreach (IMoteur_Element_Enveloppe_Connecte_EspaceTampon aElement in lConnectes)
                            aEspace_Tampon.Elements_Enveloppe_Connectes_Collection.Add(aElement);
                        if (lConnectes.Count > 0)
                            aEspace_Tampon.Groupe_Collection.Add(groupe);
                    }
                }
            }
            //Connection Soleil masque
            EnvironnementProcheDuProjet.Masque_Collection.Add_Mat_Masque(Masque_Collection.Mat_Mask_Data);
            // The masks themselves are registered after their index list, in the order they were
            // read.
            foreach (IMoteur_Masque aMasque in Masque_Collection)
            {
                EnvironnementProcheDuProjet.Masque_Collection.Add(aMasque);
            }

            //Connexion PV
            foreach (COMETH_PV_install install in PV_Install_Collection)
            {
                foreach (COMETH_Onduleur_PV onduleur in install.OnduleurPV_Collection)
                {
                    foreach (COMETH_Capteur_PV capteur in onduleur.CapteursPV_Collection)
                    {
                        EnvironnementProcheDuProjet.CapteurPV_Collection.Add(capteur);
                    }
                }
            }

            //Connexion Paroi exterieurs
            foreach (IMoteur_Espace_Tampon aEspace_Tampon in Espace_Tampon_Collection)
            {
                // Only solarised buffer spaces have exterior walls, so others are skipped.
                if (aEspace_Tampon is IMoteur_Espace_Tampon_Solarise)
                {
                    foreach (IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon in ((IMoteur_Espace_Tampon_Solarise)aEspace_Tampon).Paroi_Ext_Espace_Tampon_Collection)
                    {
                        EnvironnementProcheDuProjet.Paroi_Ext_Espace_Tampon_Collection.Add(aParoi_Ext_Espace_Tampon);
                    }
                }

            }
        }
        /// <summary>
        /// Global COMETH_Simulation setup
        /// </summary>
        void COMETH_Batiment_init_pas_en_cours(object sender, System.EventArgs e)
        {
            // Runs every buffer space once per hour before that hour's other calculations use the
            // coefficients.
            Calcul_Espace_Tampon();
        }
        #region surface calculateur
        /// <summary>
        /// Calcule la surface des parois deperditives du batiment
        /// </summary>
        /// <returns>Surface des parois deperditives</returns>
        public double Calcul_Surface_Parois_Dep_Batiment()
        {

            // The zone collection computes this total itself, while the sums below add one
            // per-zone value at a time.
            m_O_AT_Bat = Zone_Collection.Calcul_Surface_Parois_Dep_Zones();

            return m_O_AT_Bat;
        }
        /// <summary>
        /// Calcule la surface des parois deperditives plancher bas du batiment
        /// </summary>
        /// <returns>Surface totale des parois deperditives plancher bas</returns>
        public double Calcul_Surface_Parois_Dep_Plancher_Bas_Batiment()
        {

            m_O_AT_Perm_Bat = Zone_Collection.Calcul_Surface_Parois_Dep_Plancher_Bas_Zones();

            return m_O_AT_Perm_Bat;
        }
        /// <summary>
        /// Calcule de la surface vitrée sud orienté à 182.5° par rapport au nord
        /// </summary>
        /// <returns>Surface de baies oriente 182.5° par rapport au nord</returns>
        public double Calcul_Surface_Baies_Sud_Batiment()
        {

            m_O_Abaies_sud_Bat = Zone_Collection.Sum(z => z.Calcul_Surface_Baies_Sud_Zone());

            return m_O_Abaies_sud_Bat;
        }
        /// <summary>
        /// Calcule de la surface vitrée du batiment
        /// </summary>
        /// <returns>Surface totale de baies vitrées</returns>
        public double Calcul_Total_Surface_Baies_Vitree_Batiment()
        {

            m_O_Abaies_Bat = Zone_Collection.Sum(z => z.Calcul_Total_Surface_Baies_Vitree_Zone());

            return m_O_Abaies_Bat;
        }
        /// <summary>
        /// Calcule de la surface de parois opaques deperditives du batiment
        /// </summary>
        /// <returns>Surface totale de parois opaques deperditives</returns>
        public double Calcul_Total_Surface_Parois_Batiment()
        {

            m_O_Aparoi_Bat = Zone_Collection.Sum(z => z.Calcul_Total_Surface_Parois_Zone());

            return m_O_Aparoi_Bat;
        }
        /// <summary>
        /// Calcule de la longueur total des liaisons lineaires du batiment
        /// </summary>
        /// <returns>longueur total des lineaires</returns>
        public double Calcul_Longueur_Total_Batiment()
        {

            m_O_Ll_Bat = Zone_Collection.Sum(z => z.Calcul_Longueur_Total_Zone());

            return m_O_Ll_Bat;
        }
        /// <summary>
        /// Regroupe l'ensemble des fonction de calcules de surfaces du batiment
        /// </summary>
        public void Calcul_Surfaces_Batiment()
        {
            // Each call writes only its own field, so the order does not matter. All of them need
            // Zone_Collection to exist.
            Calcul_Surface_Parois_Dep_Batiment();
            Calcul_Surface_Parois_Dep_Plancher_Bas_Batiment();
            Calcul_Surface_Baies_Sud_Batiment();
            Calcul_Total_Surface_Baies_Vitree_Batiment();
            Calcul_Total_Surface_Parois_Batiment();
            Calcul_Longueur_Total_Batiment();
        }
        #endregion

        #region Calculs (ombrages, espace tampon, ponderations...)

        

        /// <summary>
        /// Each buffer space pushes its coefficients immediately after running. An element
        /// connected to two buffer spaces therefore keeps the values of the one processed later.
        /// </summary>
        public void Calcul_Espace_Tampon()
        {
            foreach (IMoteur_Espace_Tampon aEspace_Tampon in Espace_Tampon_Collection)
            {
                aEspace_Tampon.Run();

                Transmet_Coef_Espace_Tampon(aEspace_Tampon);
            }
        }
        /// <summary>
        /// Ajout des facteur de reduction calculé dans l'espace tampon aux éléments connecté
        /// </summary>
        /// <param name="aEspace_Tampon">Espace_Tampon</param>
        private void Transmet_Coef_Espace_Tampon(IMoteur_Espace_Tampon aEspace_Tampon)
        {
            // Envelope elements get the thermal, solar and lighting factors. System elements get
            // only the thermal factor, as B2nd.
            foreach (IMoteur_Element_Enveloppe_Connecte_EspaceTampon aElement_Enveloppe_Connecte in aEspace_Tampon.Elements_Enveloppe_Connectes_Collection)
            {
                aElement_Enveloppe_Connecte.Bther = aEspace_Tampon.b_therm;
                aElement_Enveloppe_Connecte.Bsol = aEspace_Tampon.b_solaire;
                aElement_Enveloppe_Connecte.Becl = aEspace_Tampon.b_ecl;
            }
            foreach(IMoteur_Element_Systeme_Connecte_Espace_Tampon aElement_Systeme_Connecte in aEspace_Tampon.Elements_Systeme_Connectes_Collection)
            {
                aElement_Systeme_Connecte.B2nd = aEspace_Tampon.b_therm;
            }
        }
        #endregion

        #region Calculs sur la production electrique
        /// <summary>
        /// Resets and then sums Pond over all installations. For Pond values of 3.0 and 1.5 the
        /// result is 4.5, and it is also kept in Ep_O_Pro_PV.
        /// </summary>
        private double Calcul_Photovoltaique()
        {
            /*
             * Somme des productions pondérées des installations photovoltaiques.
             */

            Ep_O_Pro_PV = 0;

            foreach (COMETH_PV_install aCOMETH_PV_install in PV_Install_Collection)
            {
                Ep_O_Pro_PV += aCOMETH_PV_install.Pond;
            }

            return Ep_O_Pro_PV; 
        }
        #endregion

        /// <summary>
        /// OnEndHour handler that forwards to the delegate chosen in Copy.
        /// </summary>
        void Injecte_Data_Sortie(object sender, System.EventArgs e)
        {
            Injecte_Data();
        }

        void Injecte_Data_Autre()
        {
           
        }

        void Injecte_Data_C()
        {
           
        }
        /// <summary>
        /// i is the current step index. Every lift and escalator is run first, and the escalator
        /// power for step i is then summed from their output records.
        /// </summary>
        public void Bilan_Energies_Consommees(COMETH_Parking_Collection Parking_Collection)
        {
            int i = Cadenceur.T_Simul.Valeur;

            #region ascenseur
            foreach (COMETH_Ascenseur ascenseur in Ascenseur_Collection)
            {
                ascenseur.Run();
            }
            #endregion
            #region Escalator
            foreach (COMETH_Escalator esc in Escalator_Collection)
            {
                esc.Run();
            }
            Data_Sortie_Batiment.O_Pesc_h[i] = Data_Sortie_Batiment.Data_Sortie_Escalator_Collection.Sum(esc => esc.O_Pesc_h[i]);
            #endregion

            foreach (COMETH_Zone zone in Zone_Collection)
            {
                #region consommation EFCEF MOINS PAD ET MPE
                // Each zone computes its own consumption with access to the parkings, before its
                // step-i values are carried into the building's entries.
                zone.Bilan_Energies_Consommees(Parking_Collection);

                zone.Data_Sortie_Zone.O_Q_Cef[i].AddTo(Data_Sortie_Batiment.O_Q_Cef[i]);
                zone.Data_Sortie_Zone.O_Welec_Cons[i].AddTo(Data_Sortie_Batiment.O_Welec_Cons[i]);

                // += accumulates across zones without a reset here, so the building's step-i entry
                // must start at zero.
                Data_Sortie_Batiment.O_Welec_tous_usages[i] += zone.Data_Sortie_Zone.O_Welec_tous_usages[i];

                #endregion
            }
        }

        /// <summary>
        /// Must run after Bilan_Energies_Consommees for the same step, because it divides by the
        /// building's O_Welec_tous_usages[i].
        /// </summary>
        public void Bilan_Energies_Importees()
        {
            int i = Cadenceur.T_Simul.Valeur;

            #region Production

            Data_Sortie_Batiment.O_Eelec_Prod_PV_integre[i] = Calcul_Photovoltaique();

            // Total PV is the integrated production plus the parcel production already stored for
            // step i.
            Data_Sortie_Batiment.O_Eelec_Prod_PV[i] = Data_Sortie_Batiment.O_Eelec_Prod_PV_integre[i] + Data_Sortie_Batiment.O_Eelec_Prod_PV_parcelle[i];

            foreach(COMETH_Data_Sortie_Zone Zone in Data_Sortie_Batiment.Data_Sortie_Zone_Collection)
            {
                var item = Data_Sortie_Batiment.Data_Sortie_Zone_Collection.Find(z => z.Index == Zone.Index);

                // Each zone's PV share is proportional to its all-usage electricity. With building
                // PV 10, building use 40 and zone use 10, the zone gets 2.5. When building use is
                // zero, every zone gets 0.
                if (Data_Sortie_Batiment.O_Welec_tous_usages[i] > 0) item.O_Eelec_Prod_PV[i] = Data_Sortie_Batiment.O_Eelec_Prod_PV[i] * Zone.O_Welec_tous_usages[i] / Data_Sortie_Batiment.O_Welec_tous_usages[i];
                else item.O_Eelec_Prod_PV[i] = 0;
                // Cogeneration is accumulated with +=, so the building's step-i entry must start
                // at zero.
                Data_Sortie_Batiment.O_Eelec_Prod_Coge[i] += Zone.O_Eelec_Prod_Coge[i];
            }

            Data_Sortie_Batiment.O_Eelec_prod_Tot[i] = Data_Sortie_Batiment.O_Eelec_Prod_Coge[i] + Data_Sortie_Batiment.O_Eelec_Prod_PV[i];

            #endregion

            #region Tapap
            // Self-consumed electricity is the smaller of production and use. For production 10
            // and use 40: AC 10, TAP 0.25, TAC 1, imported 30. For production 30 and use 20: AC
            // 20, TAP 1, TAC about 0.667, imported 0.
            Data_Sortie_Batiment.O_Eelec_prod_AC[i] = Math.Min(Data_Sortie_Batiment.O_Eelec_prod_Tot[i], Data_Sortie_Batiment.O_Welec_tous_usages[i]);

            // Both ratios are set to 0 when their divisor is zero, so they stay between 0 and 1.
            if (Data_Sortie_Batiment.O_Welec_tous_usages[i] > 0) Data_Sortie_Batiment.O_TAP[i] = Data_Sortie_Batiment.O_Eelec_prod_AC[i] / Data_Sortie_Batiment.O_Welec_tous_usages[i];
            else Data_Sortie_Batiment.O_TAP[i] = 0;

            if (Data_Sortie_Batiment.O_Eelec_prod_Tot[i] > 0) Data_Sortie_Batiment.O_TAC[i] = Data_Sortie_Batiment.O_Eelec_prod_AC[i] / Data_Sortie_Batiment.O_Eelec_prod_Tot[i];
            else Data_Sortie_Batiment.O_TAC[i] = 0;

            Data_Sortie_Batiment.O_Eelec_Prod_PV_AC[i] = Data_Sortie_Batiment.O_TAC[i] * Data_Sortie_Batiment.O_Eelec_Prod_PV[i];
            Data_Sortie_Batiment.O_Eelec_Prod_Coge_AC[i] = Data_Sortie_Batiment.O_TAC[i] * Data_Sortie_Batiment.O_Eelec_Prod_Coge[i];

            Data_Sortie_Batiment.O_Welec_tous_usages_IMP[i] = Data_Sortie_Batiment.O_Welec_tous_usages[i] - Data_Sortie_Batiment.O_Eelec_prod_AC[i];

            // Each usage is split with the same TAP. A usage of 8 at TAP 0.25 gives 2
            // self-produced and 6 imported.
            for (int u = 0; u < Data_Sortie_Batiment.O_Welec_Cons[i].Taille; u++)
            {
                Data_Sortie_Batiment.O_EF_Poste_Elec_AP[i][u] = Data_Sortie_Batiment.O_Welec_Cons[i][u] * Data_Sortie_Batiment.O_TAP[i];

                Data_Sortie_Batiment.O_EF_Poste_Elec_IMP[i][u] = Data_Sortie_Batiment.O_Welec_Cons[i][u] - Data_Sortie_Batiment.O_EF_Poste_Elec_AP[i][u];
            }
            #endregion

            #region Bilan Energie importé pour chaque groupe (ED_Batiment_24)

            foreach (COMETH_Zone zone in Zone_Collection)
            {
                // Zones receive the building-level ratios and split their own consumption with
                // them.
                zone.Bilan_Energies_Importees(Data_Sortie_Batiment.O_TAP[i], Data_Sortie_Batiment.O_TAC[i]);
            }
            #endregion
        }
        #endregion 

        #region Delegates
        /// <summary>
        /// Signature of the end-of-hour injection methods stored in Injecte_Data.
        /// </summary>
        delegate void D_Injection();
        #endregion
    }
}
