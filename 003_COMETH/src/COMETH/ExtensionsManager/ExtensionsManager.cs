/*
 * Builds engine-side calculation objects for extension data types and wires them into one thread's
 * simulation. The constructor uses MEF to gather exports from this assembly and from two optional
 * extension folders. Each Ajoute method finds the export whose DataType metadata equals the full
 * runtime type name of the data object, creates a fresh instance of that export's type, gives it
 * the data, injects calendar and climate values through AjouteEntreesExtension, and subscribes it
 * to the cadenceur's hourly and finalization events. The cadenceur, climate and near-environment
 * objects come from pools keyed by a managed thread id, and every object registered through one
 * manager shares them. Opaque walls and solar-loop masks are also merged into the shared near
 * environment, where identical wall orientations share one slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using COMETH.Data.Entree.Bat;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using COMETH.Exceptions;
using COMETH.Moteur.Cadenceur;
using COMETH.Moteur.Eex.Masque;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Moteur.Eex.Meteo.Climat;
using COMETH.Moteur.Projet;
using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_Mixte;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Emetteur_Froid;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.ExtensionsManager
{
    /// <summary>
    /// Holds one MEF catalog of engine extensions and acts as the factory that turns extension data
    /// objects into engine objects registered on one pooled clock, climate and near environment.
    /// </summary>
    internal class ExtensionsManager
    {
        /// <summary>
        /// Kept for the manager's lifetime because the Lazy imports below are resolved through this
        /// container when their Value is first read.
        /// </summary>
        private readonly CompositionContainer _container;

        /// <summary>
        /// ComposeParts fills each ImportMany field with every export of its contract found in the
        /// catalogs. Exports are not created until Value is read. Their DataType metadata is
        /// compared with the full type name of the data object passed to the matching Ajoute
        /// method.
        /// </summary>
        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Paroi_Opaque, IMoteur_Paroi_Opaque_Metadata>>
            paroiOpaqueExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Generateur_Extension, IMoteur_Generateur_Extension_Metadata>>
            generateurExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Source_Amont_Extension, IMoteur_Source_Amont_Extension_Metadata>>
            sourcesAmontExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Ventilation_Mecanique_Extension, IMoteur_Ventilation_Mecanique_Extension_Metadata>>
            ventilationMecaniqueExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Distribution_Intergroupe_ECS_Extension, IMoteur_Distribution_Intergroupe_ECS_Extension_Metadata>>
            distributionsIntergroupeEcsExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Espace_Tampon_Extension, IMoteur_Espace_Tampon_Extension_Metadata>>
            espaceTamponExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Distribution_Intergroupe_Chaud_Extension, IMoteur_Distribution_Intergroupe_Chaud_Extension_Metadata>>
            distributionsIntergroupeChaudExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Distribution_Intergroupe_Mixte_Extension, IMoteur_Distribution_Intergroupe_Mixte_Extension_Metadata>>
            distributionsIntergroupeMixteExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Production_Stockage_Extension, IMoteur_Production_Stockage_Extension_Metadata>>
            productionsStockageExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Boucle_Solaire_ProdCAD_Extension, IMoteur_Boucle_Solaire_ProdCAD_Extension_Metadata>>
            bouclesSolairesProdCadExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Gestion_Regulation_Thermostat_Ballon_Extension, IMoteur_Gestion_Regulation_Thermostat_Ballon_Metadata>>
            gestionRegulationThermostatBallonExtension;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_CTRL_Gestion_Auto_PM_Extension, IMoteur_CTRL_Gestion_Auto_PM_Extension_Metadata>>
            gestionAutoProtectionMobileExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Ballon_Decentralise_PCAD_Extension,
            IMoteur_Ballon_Decentralise_PCAD_Metadata>> ballonsDecentralisesPCADExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Distribution_Rafraichissement_Direct_Extension,
            IMoteur_Distribution_Rafraichissement_Direct_Extension_Metadata>> DistributionRafDirectExtensions;

        [ImportMany]
        private IEnumerable<Lazy<IMoteur_Emission_Rafraichissement_Direct_Extension,
            IMoteur_Emission_Rafraichissement_Direct_Extension_Metadata>> EmissionRafDirectExtensions;

        /// <summary>
        /// Pooled climate for this manager's thread id; AjouteEntreesExtension reads it to fill
        /// properties tagged RT_SortieClimat.
        /// </summary>
        internal COMETH_ClimatDuProjetCourant mClimat;
        /// <summary>
        /// Pooled near environment that gathers wall orientations (Alpha and Beta), solar loops and
        /// masks from every object added here.
        /// </summary>
        internal COMETH_Environnement_ProcheDuProjetCourant mEnvironnementProcheDuProjet;
        /// <summary>
        /// Pooled clock whose OnInitialization, OnNewHour and OnFinalization events drive the
        /// registered engine objects, and whose properties feed RT_SortieCalendrier inputs.
        /// </summary>
        internal COMETH_CadenceurDuProjetCourant mCadenceur;
        public EventHandler LoadDataGenerateurExtensions;


        /// <summary>
        /// The thread id is the key used to fetch the pooled clock, climate and environment, so
        /// every object built by this manager is wired into the state found under that key.
        /// </summary>
        internal ExtensionsManager(int managedThreadId)
        {
            mCadenceur = COMETH_PoolDeCadenceur.get_Cadenceur(managedThreadId);
            mClimat = COMETH_PoolDeClimat.get_Climat(managedThreadId);
            mEnvironnementProcheDuProjet = COMETH_Environnement_Proche.get_Environnement_Proche(managedThreadId);

            // The catalog always includes this assembly, so exports defined next to the manager
            // are found even when neither extension folder exists.
            var catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new AssemblyCatalog(GetType().Assembly));

            // Each folder is added only when it exists; a DirectoryCatalog loads the assemblies
            // (*.dll by default) found in that folder.
            if (Directory.Exists(ExtensionSetup.Path_Extension))
            {
                catalog.Catalogs.Add(new DirectoryCatalog(ExtensionSetup.Path_Extension));
            }

            if (Directory.Exists(ExtensionSetup.Path_Extension_Integrated))
            {
                catalog.Catalogs.Add(new DirectoryCatalog(ExtensionSetup.Path_Extension_Integrated));
            }

            _container = new CompositionContainer(catalog);

            // Composition errors are written to the console and not rethrown, so construction
            // completes even when composition fails.
            try
            {
                _container.ComposeParts(this);
            }
            catch (CompositionException compositionException)
            {
                Console.WriteLine(compositionException.ToString());
            }
        }

        /// <summary>
        /// Builds the thermostat tank-regulation engine object. The export found by DataType is
        /// used only for its runtime type. Activator.CreateInstance makes a new instance through
        /// that type's public parameterless constructor, so each call yields a separate object even
        /// when the same data type is registered twice.
        /// </summary>
        public IMoteur_Gestion_Regulation_Thermostat_Ballon AjouteGestionRegulationThermostatBallonAuMoteur(
            IData_Gestion_Regulation_Thermostat_Ballon_Extension unGestionRegulationThermostatBallonExtension)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unGestionRegulationThermostatBallonExtension.GetType().Name);

            // FirstOrDefault takes the first matching export when several declare the same
            // DataType, and yields null when none does.
            var csPost = gestionRegulationThermostatBallonExtension
                .Where(extension => extension.Metadata.DataType ==
                                    unGestionRegulationThermostatBallonExtension.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var gestionRegulationThermostatBallon =
                    (IMoteur_Gestion_Regulation_Thermostat_Ballon_Extension) Activator.CreateInstance(csPost
                        .GetType());
                // Data is assigned before Initialise, so Initialise runs with the data in place.
                // Calendar and climate properties are only injected after it returns.
                gestionRegulationThermostatBallon.Data = unGestionRegulationThermostatBallonExtension;
                gestionRegulationThermostatBallon.Initialise();
                AjouteEntreesExtension(gestionRegulationThermostatBallon);
                // Subscribing to the clock is what makes the object take part in the run:
                // Init_OnNewHour runs on every hourly tick, and Termine runs at finalization.
                mCadenceur.OnNewHour +=
                    gestionRegulationThermostatBallon.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    gestionRegulationThermostatBallon.Termine;
                return gestionRegulationThermostatBallon;
            }
            else
            {
                // Here a data type with no matching export is an error.
                // AjouteUneGestionAutoProtectionMobile returns null in the same situation instead.
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unGestionRegulationThermostatBallonExtension.GetType()
                                                       .ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Follows the same lookup and instantiation path for instantaneous generators, and also
        /// links the generator to its output record.
        /// </summary>
        public IMoteur_Generateur AjouteGenerateurInstantaneAuMoteur(IData_Generateur_Instantane_Extension unDataGenerateur,
            ICOMETH_Data_Sortie_Generateur aData_Sortie_Generateur)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataGenerateur.GetType().Name);

            // The match uses the exact runtime type name. For example, data of type A.B.Gen only
            // matches an export whose DataType is the string A.B.Gen. Data of a subclass of
            // A.B.Gen does not match it.
            var csPost = generateurExtensions
                .Where(extension => extension.Metadata.DataType == unDataGenerateur.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                // The export's runtime type must implement IMoteur_Generateur_Extension and have a
                // public parameterless constructor. Otherwise the cast or Activator.CreateInstance
                // throws.
                var generateur = (IMoteur_Generateur_Extension) Activator.CreateInstance(csPost.GetType());
                generateur.Data = unDataGenerateur;
                generateur.Initialise();
                AjouteEntreesExtension(generateur);
                // The output record receives a reference to the generator, a flag marking it as
                // extension-backed, and the generator's Id_En_Gen as read after Initialise.
                aData_Sortie_Generateur.Generateur_Extension_Associe = generateur;
                aData_Sortie_Generateur.IsAssociatedToGenerateurExtension = true;
                aData_Sortie_Generateur.O_Id_En_Gen = generateur.Id_En_Gen;
                mCadenceur.OnNewHour +=
                    generateur.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    generateur.Termine;

                return generateur;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataGenerateur.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// This tank-source variant also searches generateurExtensions, so tank sources and
        /// generators share one export pool keyed by data type.
        /// </summary>
        public IMoteur_Generateur AjouteSourceBallonAuMoteur(IData_Source_Ballon_Base_Extension unDataGenerateur,
            ICOMETH_Data_Sortie_Generateur aData_Sortie_Generateur)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataGenerateur.GetType().Name);

            var csPost = generateurExtensions
                .Where(extension => extension.Metadata.DataType == unDataGenerateur.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var generateur = (IMoteur_Generateur_Extension) Activator.CreateInstance(csPost.GetType());
                generateur.Data = unDataGenerateur;
                // The parent production-storage id is copied from the data onto the engine object
                // before Initialise, so it is already set while initialisation runs.
                generateur.Id_Parent_Production_Stockage = generateur.Data.Id_Parent_Production_Stockage;
                generateur.Initialise();
                AjouteEntreesExtension(generateur);
                aData_Sortie_Generateur.Generateur_Extension_Associe = generateur;
                aData_Sortie_Generateur.IsAssociatedToGenerateurExtension = true;
                aData_Sortie_Generateur.O_Id_En_Gen = generateur.Id_En_Gen;
                mCadenceur.OnNewHour +=
                    generateur.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    generateur.Termine;

                return generateur;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataGenerateur.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }


        /// <summary>
        /// Overload for the PlugOut appoint data type. It takes the same steps as the base-tank
        /// overload, except that it copies no parent production-storage id.
        /// </summary>
        public IMoteur_Generateur AjouteSourceBallonAuMoteur(RE2020.Extensions.PlugOut.IData_Source_Ballon_Appoint_Extension unDataGenerateur,
            ICOMETH_Data_Sortie_Generateur aData_Sortie_Generateur)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataGenerateur.GetType().Name);

            var csPost = generateurExtensions
                .Where(extension => extension.Metadata.DataType == unDataGenerateur.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var generateur = (IMoteur_Generateur_Extension) Activator.CreateInstance(csPost.GetType());
                generateur.Data = unDataGenerateur;
                generateur.Initialise();
                AjouteEntreesExtension(generateur);
                aData_Sortie_Generateur.Generateur_Extension_Associe = generateur;
                aData_Sortie_Generateur.IsAssociatedToGenerateurExtension = true;
                aData_Sortie_Generateur.O_Id_En_Gen = generateur.Id_En_Gen;
                mCadenceur.OnNewHour +=
                    generateur.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    generateur.Termine;

                return generateur;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataGenerateur.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Upstream sources are not attached to any output record. The returned object is the
        /// caller's handle to them, apart from the clock subscriptions.
        /// </summary>
        public IMoteur_Source_Amont AjouteSourceAmontAuMoteur(
            IData_Source_Amont_Extension unDataSourceAmont)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataSourceAmont.GetType().Name);

            var csPost = sourcesAmontExtensions
                .Where(extension => extension.Metadata.DataType == unDataSourceAmont.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var sourceAmont = (IMoteur_Source_Amont_Extension) Activator.CreateInstance(csPost.GetType());
                sourceAmont.Data = unDataSourceAmont;
                sourceAmont.Initialise();
                AjouteEntreesExtension(sourceAmont);
                mCadenceur.OnNewHour +=
                    sourceAmont.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    sourceAmont.Termine;
                return sourceAmont;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataSourceAmont.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Ventilation objects are linked to their output record by reference and flag only. Unlike
        /// generators, no identifier is copied onto the record.
        /// </summary>
        public IMoteur_Ventilation_Mecanique AjouteVentilationMecaniqueAuMoteur(
            IData_Ventilation_Mecanique_Extension unDataVentilationMecanique,
            ICOMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilateur_Mecanique)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataVentilationMecanique.GetType().Name);

            var csPost = ventilationMecaniqueExtensions
                .Where(extension => extension.Metadata.DataType ==
                                    unDataVentilationMecanique.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var ventilationMecanique = (IMoteur_Ventilation_Mecanique_Extension) Activator.CreateInstance(
                    csPost
                        .GetType());
                ventilationMecanique.Data = unDataVentilationMecanique;
                AjouteEntreesExtension(ventilationMecanique);
                aData_Sortie_Ventilateur_Mecanique.Ventilation_Mecanique_Extension_Associe = ventilationMecanique;
                aData_Sortie_Ventilateur_Mecanique.IsAssociatedToVentilationMecaniqueExtension = true;
                mCadenceur.OnNewHour +=
                    ventilationMecanique.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    ventilationMecanique.Termine;
                return ventilationMecanique;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataVentilationMecanique.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Intergroup hot-water distribution: standard lookup, data assignment, input injection and
        /// clock subscription, with no output record.
        /// </summary>
        public IMoteur_Distribution_Intergroupe_ECS AjouteDistributionIntergroupeEcsAuMoteur(
            IData_Distribution_Intergroupe_ECS_Extension unDataDistributionIntergroupeEcs)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataDistributionIntergroupeEcs.GetType().Name);

            var csPost = distributionsIntergroupeEcsExtensions.Where(extension =>
                    extension.Metadata.DataType ==
                    unDataDistributionIntergroupeEcs.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var distributionIntergroupeEcs =
                    (IMoteur_Distribution_Intergroupe_ECS_Extension) Activator.CreateInstance(csPost
                        .GetType());
                distributionIntergroupeEcs.Data = unDataDistributionIntergroupeEcs;
                distributionIntergroupeEcs.Index = distributionIntergroupeEcs.Index;
                AjouteEntreesExtension(distributionIntergroupeEcs);
                mCadenceur.OnNewHour +=
                    distributionIntergroupeEcs.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    distributionIntergroupeEcs.Termine;
                return distributionIntergroupeEcs;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataDistributionIntergroupeEcs.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Buffer-space objects take the same path as the distributions, without an output record.
        /// </summary>
        public IMoteur_Espace_Tampon AjouteEspaceTamponAuMoteur(
            IData_Espace_Tampon_Extension unDataEspaceTampon)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataEspaceTampon.GetType().Name);
            var csPost = espaceTamponExtensions
                .Where(extension => extension.Metadata.DataType == unDataEspaceTampon.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var espaceTampon =
                    (IMoteur_Espace_Tampon_Extension) Activator.CreateInstance(csPost.GetType());
                espaceTampon.Data = unDataEspaceTampon;
                AjouteEntreesExtension(espaceTampon);
                mCadenceur.OnNewHour +=
                    espaceTampon.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    espaceTampon.Termine;
                return espaceTampon;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataEspaceTampon.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Intergroup heating distribution, with the same steps as the hot-water variant.
        /// </summary>
        public IMoteur_Distribution_Intergroupe_Chaud AjouteDistributionIntergroupeChaudAuMoteur(
            IData_Distribution_Intergroupe_Chaud_Extension unDataDistributionIntergroupeChaud)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataDistributionIntergroupeChaud.GetType().Name);
            var csPost = distributionsIntergroupeChaudExtensions.Where(extension =>
                    extension.Metadata.DataType == unDataDistributionIntergroupeChaud.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var distributionIntergroupeChaud =
                    (IMoteur_Distribution_Intergroupe_Chaud_Extension) Activator.CreateInstance(csPost
                        .GetType());
                distributionIntergroupeChaud.Data = unDataDistributionIntergroupeChaud;
                distributionIntergroupeChaud.Index = distributionIntergroupeChaud.Index;
                AjouteEntreesExtension(distributionIntergroupeChaud);
                mCadenceur.OnNewHour +=
                    distributionIntergroupeChaud.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    distributionIntergroupeChaud.Termine;
                return distributionIntergroupeChaud;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataDistributionIntergroupeChaud.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Intergroup mixed distribution; the object is registered with data, inputs and clock
        /// subscriptions.
        /// </summary>
        public IMoteur_Distribution_Intergroupe_Mixte AjouteDistributionIntergroupeMixteAuMoteur(
            IData_Distribution_Intergroupe_Mixte_Extension unDataDistributionIntergroupeMixte)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataDistributionIntergroupeMixte.GetType().Name);
            var csPost = distributionsIntergroupeMixteExtensions.Where(extension =>
                    extension.Metadata.DataType == unDataDistributionIntergroupeMixte.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var distributionIntergroupeMixte =
                    (IMoteur_Distribution_Intergroupe_Mixte_Extension) Activator.CreateInstance(csPost
                        .GetType());
                distributionIntergroupeMixte.Data = unDataDistributionIntergroupeMixte;
                AjouteEntreesExtension(distributionIntergroupeMixte);
                mCadenceur.OnNewHour +=
                    distributionIntergroupeMixte.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    distributionIntergroupeMixte.Termine;
                return distributionIntergroupeMixte;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataDistributionIntergroupeMixte.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Production-storage objects are initialised with their data before input injection, as
        /// generators are.
        /// </summary>
        public IMoteur_Production_Stockage AjouteProductionStockageAuMoteur(
            IData_Production_Stockage_Extension unDataProduction_Stockage)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataProduction_Stockage.GetType().Name);

            var csPost = productionsStockageExtensions
                .Where(extension => extension.Metadata.DataType == unDataProduction_Stockage.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var production_stockage = (IMoteur_Production_Stockage_Extension) Activator.CreateInstance(csPost
                    .GetType());
                production_stockage.Data = unDataProduction_Stockage;
                production_stockage.Initialise();
                AjouteEntreesExtension(production_stockage);
                mCadenceur.OnNewHour +=
                    production_stockage.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    production_stockage.Termine;
                return production_stockage;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataProduction_Stockage.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Solar loop for central production. Besides the usual wiring, it chooses which ratio
        /// method the output record exposes through GetRatio, based on the generator operating mode
        /// in the data.
        /// </summary>
        public IMoteur_Boucle_Solaire AjouteBoucleSolaireProdCADAuMoteur(
            IData_Boucle_Solaire_ProdCAD_Extension unDataBoucleSolaire,
            ICOMETH_Data_Sortie_Boucle_Solaire aData_Sortie_Boucle_Solaire)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataBoucleSolaire.GetType().Name);

            var csPost = bouclesSolairesProdCadExtensions
                .Where(extension => extension.Metadata.DataType == unDataBoucleSolaire.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var boucleSolaire = (IMoteur_Boucle_Solaire_ProdCAD_Extension) Activator.CreateInstance(csPost
                    .GetType());
                boucleSolaire.Data = unDataBoucleSolaire;
                AjouteEntreesExtension(boucleSolaire);
                // The output record is linked to the loop before the operating mode is checked.
                aData_Sortie_Boucle_Solaire.Boucle_Solaire_Extension_Associe = boucleSolaire;
                aData_Sortie_Boucle_Solaire.IsAssociatedToBoucleSolaireExtension = true;

                // aData_Sortie_Boucle_Solaire must be a COMETH_Data_Sortie_Boucle_Solaire, or the
                // cast throws InvalidCastException. For example, Id_Fou_Gen equal to Froid binds
                // GetRatio to GetRatioFr, so later calls to GetRatio run GetRatioFr.
                if (unDataBoucleSolaire.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage)
                {
                    ((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire).GetRatio =
                        new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire)
                            .GetRatioCh);
                }
                else if (unDataBoucleSolaire.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Froid)
                {
                    ((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire).GetRatio =
                        new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire)
                            .GetRatioFr);
                }
                else if (unDataBoucleSolaire.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                {
                    ((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire).GetRatio =
                        new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire)
                            .GetRatioECS);
                }
                else if (unDataBoucleSolaire.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ChECS)
                {
                    ((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire).GetRatio =
                        new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(((COMETH_Data_Sortie_Boucle_Solaire) aData_Sortie_Boucle_Solaire)
                            .GetRatioChECS);
                }
                else
                {
                    // Any other mode throws here, after the output record has been linked to the
                    // new loop but before any clock handler is added, so the loop is never
                    // stepped.
                    throw new CoreCompositionException(
                        "La boucle solaire ne connait pas ce mode de fonctionnement générateur");
                }

                mCadenceur.OnNewHour +=
                    boucleSolaire.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    boucleSolaire.Termine;
                return boucleSolaire;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataBoucleSolaire.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Copies the masks held in a solar loop's data into new engine mask objects, stores them
        /// on the loop and merges them into the shared near environment.
        /// </summary>
        public void AjoutMasquesBoucleSolaire(IMoteur_Boucle_Solaire aBoucleSolaire,
            ICOMETH_Data_Boucle_Solaire unDataBoucleSolaire)
        {
            COMETH_Status.Status.Declenche_Status("Ajout des masques à l'objet moteur de : " +
                                                  unDataBoucleSolaire.GetType().Name);

            aBoucleSolaire.Id_Ori = unDataBoucleSolaire.Id_Ori;
            // The mask id array is cloned, so later edits to the data's array do not reach the
            // engine object. A null Id_Mas throws here.
            aBoucleSolaire.Id_Mas = (int[]) unDataBoucleSolaire.Id_Mas.Clone();
            // This replaces any earlier collection on the loop. If the method is called twice for
            // one loop, the loop keeps only the second set, while the environment receives both.
            aBoucleSolaire.Masque_Collection = new COMETH_Masque_Collection();

            foreach (var unMasque in unDataBoucleSolaire.COMETH_Masque_Collection)
            {
                // The type checks run in this order, and the first interface that matches decides
                // the copy type. A mask that implements none of the five is not copied into the
                // collection.
                if (unMasque is ICOMETH_Masque_Horizontal)
                {
                    aBoucleSolaire.Masque_Collection.Add(
                        new COMETH_Masque_Horizontal((ICOMETH_Masque_Horizontal) unMasque));
                }
                else if (unMasque is ICOMETH_Masque_Vert_Droite)
                {
                    aBoucleSolaire.Masque_Collection.Add(
                        new COMETH_Masque_Vert_Droite((ICOMETH_Masque_Vert_Droite) unMasque));
                }
                else if (unMasque is ICOMETH_Masque_Vert_Gauche)
                {
                    aBoucleSolaire.Masque_Collection.Add(
                        new COMETH_Masque_Vert_Gauche((ICOMETH_Masque_Vert_Gauche) unMasque));
                }
                else if (unMasque is ICOMETH_Masque_Lointain_Azimutal)
                {
                    aBoucleSolaire.Masque_Collection.Add(
                        new COMETH_Masque_Lointain_Azimutal((ICOMETH_Masque_Lointain_Azimutal) unMasque));
                }
                else if (unMasque is ICOMETH_Masque_Lointain_Vertical)
                {
                    aBoucleSolaire.Masque_Collection.Add(
                        new COMETH_Masque_Lointain_Vertical((ICOMETH_Masque_Lointain_Vertical) unMasque));
                }

                // The index is recorded for every mask, including ones that matched no type above,
                // so Mat_Mask_Data can hold more entries than the collection.
                aBoucleSolaire.Masque_Collection.Mat_Mask_Data.Add(unMasque.Index);
            }

            // The loop and its masks go to the environment only after the local collection is
            // complete, so the environment receives the finished matrix and the full set of
            // copies.
            mEnvironnementProcheDuProjet.Boucle_Solaire_Collection.Add(aBoucleSolaire);
            mEnvironnementProcheDuProjet.Masque_Collection.Add_Mat_Masque(aBoucleSolaire.Masque_Collection
                .Mat_Mask_Data);

            // The same mask instances are shared by the loop's collection and the environment's
            // collection.
            foreach (var boucleMasque in aBoucleSolaire.Masque_Collection)
            {
                mEnvironnementProcheDuProjet.Masque_Collection.Add(boucleMasque);
            }
        }


        /// <summary>
        /// Walks the data project's buildings, zones and groups. For each opaque wall whose data is
        /// an extension type with a matching export, it creates an engine wall and registers it.
        /// unProjet must have the same nesting and counts as unDataProjet, because target positions
        /// are addressed with the counters iBat, iZ and iGr.
        /// </summary>
        public void AjouteParoisOpaquesAuMoteur(COMETH_Data_Projet unDataProjet,
            COMETH_Projet unProjet)
        {
            COMETH_Status.Status.Declenche_Status("Ajout des parois opaques au moteur");
            var iBat = 0;
            foreach (var unBat in unDataProjet.Batiment_Collection)
            {
                var iZ = 0;
                foreach (var uneZone in unBat.Zone_Collection)
                {
                    var iGr = 0;
                    foreach (var unGr in uneZone.Groupe_Collection)
                    {
                        foreach (var uneDataParoi in unGr.Paroi_Opaque_Collection)
                        {
                            // Walls whose data is not an extension type are skipped. Extension
                            // walls without a matching export are skipped too, and unlike the
                            // other Ajoute methods nothing is thrown.
                            if (uneDataParoi is IData_Paroi_Opaque_Extension)
                            {
                                var csPost = paroiOpaqueExtensions
                                    .Where(extension => extension.Metadata.DataType ==
                                                        uneDataParoi.GetType().ToString())
                                    .Select(extension => extension.Value).FirstOrDefault();

                                if (csPost != null)
                                {
                                    // The engine wall is a fresh instance of the export's type,
                                    // not the export object itself.
                                    var paroiOpaque = (IMoteur_Paroi_Opaque) Activator.CreateInstance(csPost.GetType());
                                    paroiOpaque.Data = uneDataParoi;
                                    // For example, a wall found in building 2, zone 0, group 1 of
                                    // the data project is appended to the Paroi_Opaque_Collection
                                    // of the group at those same indices in unProjet.
                                    unProjet.Batiment_Collection[iBat].Zone_Collection[iZ].Groupe_Collection[iGr]
                                        .Paroi_Opaque_Collection.Add(paroiOpaque);
                                    // Initialise is not called directly. It runs later, when the
                                    // clock raises OnInitialization.
                                    AjouteParoiOpaqueAEnvironnementProche(paroiOpaque);
                                    AjouteParoiOpaqueAuCadenceur(paroiOpaque);
                                    AjouteEntreesExtension(paroiOpaque);
                                }
                            }
                        }

                        // The counters advance for every group, zone and building, including those
                        // with no extension walls, so they stay aligned with unProjet.
                        iGr++;
                    }

                    iZ++;
                }

                iBat++;
            }
        }

        /// <summary>
        /// Unlike the other engine objects, walls are initialised through the clock's
        /// OnInitialization event and compute each hourly step in CalculPasDeTemps.
        /// </summary>
        void AjouteParoiOpaqueAuCadenceur(IMoteur_Paroi_Opaque nouvelleParoi)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : paroiOpaque");

            mCadenceur.OnInitialization +=
                nouvelleParoi.Initialise;
            mCadenceur.OnNewHour +=
                nouvelleParoi.CalculPasDeTemps;
            mCadenceur.OnFinalization +=
                nouvelleParoi.Termine;
        }

        /// <summary>
        /// Maps the wall to an orientation slot in the environment's parallel Alpha and Beta
        /// arrays, adding a slot when the pair is new. For example, with Alpha [0, 90] and Beta
        /// [90, 90], a wall with Alpha 90 and Beta 90 maps to slot 1 and the arrays stay unchanged.
        /// A wall with Alpha 180 and Beta 90 finds no slot, so the arrays become [0, 90, 180] and
        /// [90, 90, 90] and the wall maps to slot 2.
        /// </summary>
        void AjouteParoiOpaqueAEnvironnementProche(IMoteur_Paroi_Opaque paroiOpaque)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : paroiOpaque");

            var alphaArray = mEnvironnementProcheDuProjet.Alpha;
            var betaArray = mEnvironnementProcheDuProjet.Beta;
            var isContainAlphaBeta = false;

            // Beta must be at least as long as Alpha, because both are indexed up to Alpha's
            // length. Matching uses exact double equality, so 90 and 89.9999 get separate slots.
            for (var i = 0; i < alphaArray.Length; i++)
            {
                if (alphaArray[i] == paroiOpaque.Data.Alpha && betaArray[i] == paroiOpaque.Data.Beta)
                {
                    mEnvironnementProcheDuProjet.IdOriParoiOpaques.Add(paroiOpaque,
                        i);
                    isContainAlphaBeta = true;
                }
            }

            if (!isContainAlphaBeta)
            {
                // Arrays cannot grow, so they are copied into lists, extended and reassigned as
                // new arrays. Code that kept references to the old arrays still sees the old
                // contents.
                var unTmpListAlpha = new List<double>(alphaArray);
                var unTmpListBeta = new List<double>(betaArray);

                unTmpListAlpha.Add(paroiOpaque.Data.Alpha);
                unTmpListBeta.Add(paroiOpaque.Data.Beta);

                mEnvironnementProcheDuProjet.Alpha = unTmpListAlpha.ToArray();
                mEnvironnementProcheDuProjet.Beta = unTmpListBeta.ToArray();
                // The new pair sits at the end of both lists, so its slot is Count - 1.
                mEnvironnementProcheDuProjet.IdOriParoiOpaques.Add(paroiOpaque,
                    unTmpListAlpha.Count - 1);
            }
        }

        /// <summary>
        /// Looks up a mobile-protection automatic-management object. When no export matches, it
        /// returns null rather than throwing, so callers must check the result.
        /// </summary>
        public IMoteur_CTRL_Gestion_Auto_PM_Extension AjouteUneGestionAutoProtectionMobile(
            IData_Gestion_Auto_Protection_Mobile_Extension aData_Gestion_Auto_PM_extension)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  aData_Gestion_Auto_PM_extension.GetType().Name);

            var csPost = gestionAutoProtectionMobileExtensions
                .Where(extension =>
                    extension.Metadata.DataType ==
                    aData_Gestion_Auto_PM_extension.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var gestionAutomatique =
                    (IMoteur_CTRL_Gestion_Auto_PM_Extension) Activator.CreateInstance(csPost.GetType());
                // In this method the inputs are injected before Data is assigned, and Initialise
                // runs last, after the clock subscriptions.
                AjouteEntreesExtension(gestionAutomatique);
                gestionAutomatique.Data = aData_Gestion_Auto_PM_extension;
                mCadenceur.OnNewHour +=
                    gestionAutomatique.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    gestionAutomatique.Termine;
                gestionAutomatique.Initialise();
                return gestionAutomatique;
            }

            return null;
        }


        /// <summary>
        /// Decentralised tank objects receive data, injected inputs and clock subscriptions. This
        /// method makes no Initialise call.
        /// </summary>
        public IMoteur_Ballon_Decentralise_PCAD_Extension AjouteBallonDecentralisePCADAuMoteur(
            ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD unDataBallon)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataBallon.GetType().Name);

            var csPost = ballonsDecentralisesPCADExtensions
                .Where(extension => extension.Metadata.DataType == unDataBallon.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();


            if (csPost != null)
            {
                var aMoteurDataBallon =
                    (IMoteur_Ballon_Decentralise_PCAD_Extension) Activator.CreateInstance(csPost.GetType());
                aMoteurDataBallon.Data = unDataBallon;
                AjouteEntreesExtension(aMoteurDataBallon);
                mCadenceur.OnNewHour +=
                    aMoteurDataBallon.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    aMoteurDataBallon.Termine;
                return aMoteurDataBallon;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataBallon.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }

            return csPost;
        }

        /// <summary>
        /// Direct-cooling distribution objects are initialised with their data before input
        /// injection, then subscribed to the clock.
        /// </summary>
        public IMoteur_Distribution_Rafraichissement_Direct AjouteDistributionRafraichissementDirectAuMoteur(
            IData_Distribution_Rafraichissement_Direct_Extension unDataDistributionRafDirect)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataDistributionRafDirect.GetType().Name);

            var csPost = DistributionRafDirectExtensions
                .Where(extension =>
                    extension.Metadata.DataType == unDataDistributionRafDirect.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var distributionRafraichissementDirect =
                    (IMoteur_Distribution_Rafraichissement_Direct_Extension) Activator.CreateInstance(
                        csPost.GetType());
                distributionRafraichissementDirect.Data =
                    unDataDistributionRafDirect;
                distributionRafraichissementDirect.Initialise();
                AjouteEntreesExtension(distributionRafraichissementDirect);
                mCadenceur.OnNewHour +=
                    distributionRafraichissementDirect.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    distributionRafraichissementDirect.Termine;
                return distributionRafraichissementDirect;
            }
            else
            {
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataDistributionRafDirect.GetType().ToString() +
                                                   " a généré une erreur !\n");
            }
        }

        /// <summary>
        /// Direct-cooling emission follows the same steps as the direct-cooling distribution.
        /// </summary>
        public IMoteur_Emission_Rafraichissement_Direct AjouteEmissionRafraichissementDirectAuMoteur(
            IData_Emission_Rafraichissement_Direct_Extension unDataEmissionRafDirect)
        {
            COMETH_Status.Status.Declenche_Status("Chargement de l'objet moteur de : " +
                                                  unDataEmissionRafDirect.GetType().Name);

            var csPost = EmissionRafDirectExtensions
                .Where(extension =>
                    extension.Metadata.DataType == unDataEmissionRafDirect.GetType().ToString())
                .Select(extension => extension.Value).FirstOrDefault();

            if (csPost != null)
            {
                var emissionRafraichissementDirect =
                    (IMoteur_Emission_Rafraichissement_Direct_Extension) Activator.CreateInstance(
                        csPost.GetType());
                emissionRafraichissementDirect.Data =
                    unDataEmissionRafDirect;
                emissionRafraichissementDirect.Initialise();
                AjouteEntreesExtension(emissionRafraichissementDirect);
                mCadenceur.OnNewHour +=
                    emissionRafraichissementDirect.Init_OnNewHour;
                mCadenceur.OnFinalization +=
                    emissionRafraichissementDirect.Termine;
                return emissionRafraichissementDirect;
            }
            else
                throw new CoreCompositionException("L'invocation de l'objet moteur de : " +
                                                   unDataEmissionRafDirect.GetType().ToString() +
                                                   " a généré une erreur !\n");
        }

        #region Communication inter objet interface Exportée à Traduire

        /// <summary>
        /// Fills the new object's public properties tagged RT_SortieCalendrier or RT_SortieClimat
        /// with values read by reflection from the pooled clock or climate. The attribute's Sortie,
        /// as a string, must be the exact name of a public property of the clock or climate class.
        /// Otherwise GetProperty returns null and the next call throws NullReferenceException.
        /// </summary>
        private void AjouteEntreesExtension(object nouvelObjet)
        {
            COMETH_Status.Status.Declenche_Status("Transmission des données à : " + nouvelObjet.GetType().Name);

            var nouvelObjetType = nouvelObjet.GetType();
            // GetProperties returns only public properties, so tagged non-public properties are
            // never filled.
            PropertyInfo[] proprietesOfNewObjects = nouvelObjetType.GetProperties();

            foreach (var propertyInfo in proprietesOfNewObjects)
            {
                var attributes = Attribute.GetCustomAttributes(propertyInfo);
                // A property with several of these attributes is set once for each of them, so the
                // last one processed decides its value. Other attribute types are ignored.
                foreach (var attribute in attributes)
                {
                    if (attribute is RT_SortieCalendrier)
                    {
                        var value = (attribute as RT_SortieCalendrier).Sortie.ToString();
                        var unSchemaPropertyInfo =
                            typeof(COMETH_CadenceurDuProjetCourant).GetProperty(value);
                        // The value is read at the moment of registration. For example, a property
                        // tagged with a calendar output named X receives mCadenceur.X as it stands
                        // during this call.
                        propertyInfo.SetValue(nouvelObjet,
                            unSchemaPropertyInfo.GetValue(mCadenceur, null),
                            null);
                    }
                    else if (attribute is RT_SortieClimat)
                    {
                        var value = (attribute as RT_SortieClimat).Sortie.ToString();
                        var unSchemaPropertyInfo =
                            typeof(COMETH_ClimatDuProjetCourant).GetProperty(value);
                        // Climate values come from mClimat, the climate fetched for this manager's
                        // thread id.
                        propertyInfo.SetValue(nouvelObjet,
                            unSchemaPropertyInfo.GetValue(mClimat, null),
                            null);
                    }
                }
            }
        }

        #endregion
    }
}
