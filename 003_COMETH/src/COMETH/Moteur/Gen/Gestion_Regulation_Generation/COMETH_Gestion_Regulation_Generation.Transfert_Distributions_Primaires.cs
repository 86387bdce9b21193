/*
 * Builds the engine objects for the primary (intergroup) distributions of the Froid, Chaud and ECS
 * networks from their input data and registers them with this generation regulation engine. Each
 * method walks an input enumerator and, for every input, first creates a distribution output
 * record that holds its regulation output record and appends it to the matching collection of
 * m_Data_Sortie_Gestion_Regulation_Generation. It then builds an engine, either directly from the
 * concrete COMETH input type or, for extension inputs, through ExtensionsManager. Every engine
 * added to an m_Dist_Primaire_* collection also gets empty broadcast lists registered under its
 * Index in that collection's maps. Mixte inputs are read from the ECS enumerator, and their Chaud
 * half is found in the Chaud enumerator by matching Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
 using C =  COMETH.Data.Entree;
 using G = COMETH.Data.Sortie;
 using Cx = RE2020.Extensions;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, RE2020.Extensions.EspaceTampon.IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        /// <summary>
        /// Consumes the enumerator from its current position to the end, so the caller must pass
        /// one positioned before the first element; nothing here resets it.
        /// </summary>
        private void TransfertDistributionsPrimairesFroid(IEnumerator<Dis.Distribution_Intergroupe.ICOMETH_Distribution_Intergroupe_Froid> lEnum_Dist_Primaire_Froid)
        {
            while (lEnum_Dist_Primaire_Froid.MoveNext())
            {
                // A fresh pair of output records is created for every input, so the output
                // collection and the engine collection grow in step, one entry each per input.
                G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe l_data_sortie_gestion_regulation = new G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe l_data_sortie_distribution = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe();
                // The distribution output owns its regulation output, and the same regulation
                // output instance is handed to the regulation engine below, so whatever that
                // engine writes lands inside this distribution's output record.
                l_data_sortie_distribution.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = l_data_sortie_gestion_regulation;
                // The record is appended before the engine is built, so the output collection
                // keeps the order of the input enumerator.
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Froid_Collection.Add(l_data_sortie_distribution);

                // The input is cast with as, so the engine receives the concrete COMETH Froid
                // input type; the same cast is repeated on the next two lines to reach its
                // Ges_Reg_Primaire_Froid child.
                Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Froid l_moteur_distribution = new Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Froid(((lEnum_Dist_Primaire_Froid.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Froid)), l_data_sortie_distribution);
                // Unlike the Chaud case, the Froid regulation engine also receives projet.
                l_moteur_distribution.Ges_Reg_Primaire_Froid = new Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Froid(((lEnum_Dist_Primaire_Froid.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Froid).Ges_Reg_Primaire_Froid), l_data_sortie_gestion_regulation, projet);
                // Transfert_Data is called with the same regulation input that was passed to the
                // constructor, after the engine is attached to the distribution.
                l_moteur_distribution.Ges_Reg_Primaire_Froid.Transfert_Data(((lEnum_Dist_Primaire_Froid.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Froid).Ges_Reg_Primaire_Froid));
                // The engine is added before its broadcast lists are registered, because those
                // lists are keyed by the engine's Index.
                m_Dist_Primaire_Froid_Collection.Add(l_moteur_distribution);
                // Each engine gets three fresh, empty lists under its Index: losses for the
                // primary, losses for the primary circuit, and consumption, so every engine in the
                // collection has an entry in all three maps.
                m_Dist_Primaire_Froid_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((l_moteur_distribution.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                m_Dist_Primaire_Froid_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add((l_moteur_distribution.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                m_Dist_Primaire_Froid_Collection.Broadcast_Conso_Prim_Collection.Add((l_moteur_distribution.Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
            }
        }


        /// <summary>
        /// Handles two kinds of Chaud input: the concrete COMETH type, built directly, and
        /// extension inputs, built through ExtensionsManager; an input that is neither still gets
        /// its output record but no engine.
        /// </summary>
        private void TransfertDistributionsPrimairesChaud(IEnumerator<Cx.Distribution_Intergroupe_Chaud.ICOMETH_Data_Distribution_Intergroupe_Chaud> lEnum_Dist_Primaire_Chaud)
        {
            while (lEnum_Dist_Primaire_Chaud.MoveNext())
            {
                // The output pair is created and appended before the type test, so it is added for
                // every input whatever branch follows.
                G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe l_data_sortie_gestion_regulation = new G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe l_data_sortie_distribution = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe();
                l_data_sortie_distribution.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = l_data_sortie_gestion_regulation;
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Chaud_Collection.Add(l_data_sortie_distribution);

                // The concrete type is tested first, so an input that is both a
                // COMETH_Data_Distribution_Intergroupe_Chaud and an extension takes this branch.
                if (lEnum_Dist_Primaire_Chaud.Current is C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Chaud)
                {
                    // The engine is held through the extension interface, which lets one
                    // m_Dist_Primaire_Chaud_Collection hold both built-in and extension engines.
                    Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud l_moteur_distribution = new Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Chaud(((lEnum_Dist_Primaire_Chaud.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Chaud)), l_data_sortie_distribution);
                    // Here the regulation engine is built without projet, and its input is cast
                    // again to the concrete regulation input type before being passed in.
                    l_moteur_distribution.Ges_Reg_Primaire_Chaud = new Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Chaud(((lEnum_Dist_Primaire_Chaud.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Chaud).Ges_Reg_Primaire_Chaud as C.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Gestion_Regulation_Intergroupe_Chaud), l_data_sortie_gestion_regulation);
                    (l_moteur_distribution.Ges_Reg_Primaire_Chaud as Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Chaud).Transfert_Data(((lEnum_Dist_Primaire_Chaud.Current as C.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Chaud).Ges_Reg_Primaire_Chaud as C.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Gestion_Regulation_Intergroupe_Chaud));
                    // As in the Froid method, the engine is added first, then its three broadcast
                    // lists are registered under its Index.
                    m_Dist_Primaire_Chaud_Collection.Add(l_moteur_distribution);
                    // Index lives on the base intergroup interface, so the engine is cast to it to
                    // read the key.
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution).Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution).Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Conso_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution).Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
                }
                else if (lEnum_Dist_Primaire_Chaud.Current is Cx.Distribution_Intergroupe_Chaud.IData_Distribution_Intergroupe_Chaud_Extension)
                {
                    // ExtensionsManager creates the engine from the extension input; the as cast
                    // gives the Chaud engine interface used for the setup below.
                    var l_moteur_distribution_extension = ExtensionsManager.AjouteDistributionIntergroupeChaudAuMoteur(lEnum_Dist_Primaire_Chaud.Current as Cx.Distribution_Intergroupe_Chaud.IData_Distribution_Intergroupe_Chaud_Extension) as RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud;
                    ((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution_extension).List_Gr = new List<int>();
                    // List_Gr, the secondary collection and the three ratio dictionaries are set
                    // to new empty instances so the extension engine starts with no groups and no
                    // ratios before Initialise runs.
                    l_moteur_distribution_extension.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection = new Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud_Collection();
                    ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)l_moteur_distribution_extension.Ges_Reg_Primaire_Chaud).Rat_Bes_Gr = new Dictionary<int, double>();
                    ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)l_moteur_distribution_extension.Ges_Reg_Primaire_Chaud).Rat_Surf_Dess_Gr = new Dictionary<int, double>();
                    ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)l_moteur_distribution_extension.Ges_Reg_Primaire_Chaud).Rat_Surf_Gr = new Dictionary<int, double>();

                    (l_moteur_distribution_extension as Cx.IMoteur_Extension).Initialise();

                    // The group distributions are read from the primary input's regulation part,
                    // not from the engine, and this loop runs after Initialise, so Initialise sees
                    // an empty secondary collection.
                    IEnumerator<Cx.Distribution_Groupe_Chaud.ICOMETH_Data_Distribution_Groupe_Chaud> lEnum_Dist_Second_Chaud = lEnum_Dist_Primaire_Chaud.Current.Ges_Reg_Primaire_Chaud.IDist_Second_Chaud_iterator;
                    while (lEnum_Dist_Second_Chaud.MoveNext())
                    {
                        G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe l_data_sortie_distribution_groupe = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe();
                        // Each group engine gets its own new output record, which is passed only
                        // to that engine's constructor.
                        COMETH.Moteur.Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud l_moteur_distribution_groupe = new Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud((lEnum_Dist_Second_Chaud.Current as C.Dis.Data_Distribution_Groupe.COMETH_Data_Distribution_Groupe_Chaud), l_data_sortie_distribution_groupe);
                        // The group regulation engine is built from the group input's
                        // Gestion_Regulation_Chaud and attached before the group engine is added
                        // to the extension's secondary collection.
                        l_moteur_distribution_groupe.Gestion_Regulation_Chaud = new Dis.Gestion_Regulation_Distribution_Groupe.COMETH_Gestion_Regulation_Chaud(((lEnum_Dist_Second_Chaud.Current as C.Dis.Data_Distribution_Groupe.COMETH_Data_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud));
                        ((l_moteur_distribution_extension as Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud).Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection as Cx.Distribution_Groupe_Chaud.IMoteur_Distribution_Groupe_Chaud_Collection).Add(l_moteur_distribution_groupe);

                    }

                    // The extension engine goes into the same collection as built-in engines and
                    // gets the same three broadcast lists under its Index.
                    m_Dist_Primaire_Chaud_Collection.Add(l_moteur_distribution_extension);
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution_extension).Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution_extension).Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_Chaud_Collection.Broadcast_Conso_Prim_Collection.Add((((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution_extension).Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
                }
            }
        }

        /// <summary>
        /// Takes the Chaud enumerator as well so that, for a Mixte input, the matching Chaud entry
        /// can be found and the Chaud half of the mixed engine built here.
        /// </summary>
        private void TransfertDistributionsPrimairesECS(IEnumerator<Cx.Distribution_Intergroupe_ECS.ICOMETH_Data_Distribution_Intergroupe_ECS> lEnum_Dist_Primaire_ECS,
            IEnumerator<Cx.Distribution_Intergroupe_Chaud.ICOMETH_Data_Distribution_Intergroupe_Chaud> lEnum_Dist_Primaire_Chaud)
        {
            // Like the other methods, it consumes the ECS enumerator from its current position to
            // the end.
            while (lEnum_Dist_Primaire_ECS.MoveNext())
            {
                G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe l_data_sortie_distribution = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe();
                G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe l_data_sortie_gestion_regulation = new G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                l_data_sortie_distribution.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = l_data_sortie_gestion_regulation;
                // The output record goes into the ECS output collection for every ECS input,
                // including Mixte ones; their Chaud half gets its own record in the Chaud output
                // collection further down.
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_ECS_Collection.Add(l_data_sortie_distribution);

                // Three branches are tested in order: the concrete COMETH ECS type, an ECS
                // extension, then a Mixte extension; an input matching none gets its output record
                // and nothing else.
                if (lEnum_Dist_Primaire_ECS.Current is COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS.COMETH_Data_Distribution_Intergroupe_ECS)
                {
                    // The built-in ECS engine is given its input and output record; Transfert_Data
                    // is then called on the same input.
                    Dis.Distribution_Intergroupe_ECS.COMETH_Distribution_Intergroupe_ECS l_moteur_distribution = new Dis.Distribution_Intergroupe_ECS.COMETH_Distribution_Intergroupe_ECS(((lEnum_Dist_Primaire_ECS.Current as C.Dis.Data_Distribution_Intergroupe_ECS.COMETH_Data_Distribution_Intergroupe_ECS)), l_data_sortie_distribution);
                    l_moteur_distribution.Transfert_Data((lEnum_Dist_Primaire_ECS.Current as C.Dis.Data_Distribution_Intergroupe_ECS.COMETH_Data_Distribution_Intergroupe_ECS));
                    m_Dist_Primaire_ECS_Collection.Add(l_moteur_distribution);
                    // ECS engines get only two broadcast lists, primary losses and consumption;
                    // there is no primary circuit loss map in the ECS collection.
                    m_Dist_Primaire_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((l_moteur_distribution.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_ECS_Collection.Broadcast_Conso_Prim_Collection.Add((l_moteur_distribution.Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
                }
                else if (lEnum_Dist_Primaire_ECS.Current is Cx.Distribution_Intergroupe_ECS.IData_Distribution_Intergroupe_ECS_Extension)
                {
                    // ExtensionsManager builds the ECS extension engine from the input, cast to
                    // the ECS engine interface.
                    var l_moteur_distribution_extension = ExtensionsManager.AjouteDistributionIntergroupeEcsAuMoteur(lEnum_Dist_Primaire_ECS.Current as Cx.Distribution_Intergroupe_ECS.IData_Distribution_Intergroupe_ECS_Extension) as RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS;
                    l_moteur_distribution_extension.List_Gr = new List<int>();
                    l_moteur_distribution_extension.Rat_Bes_Gr_Ecs = new Dictionary<int, double>();
                    l_moteur_distribution_extension.Rat_Surf_Gr_Ecs = new Dictionary<int, double>();
                    // The secondary ECS collection is set to a new empty collection and filled in
                    // the loop below, before Initialise, unlike the Chaud extension where groups
                    // are added after Initialise.
                    l_moteur_distribution_extension.Dist_Second_ECS_Collection = new Dis.Distribution_Groupe_ECS.COMETH_Distribution_Groupe_ECS_Collection();
                    // Each group input is wrapped in a COMETH ECS group engine built from the
                    // concrete group input type, with no output record of its own.
                    foreach (Cx.Distribution_Groupe_ECS.ICOMETH_Data_Distribution_Groupe_ECS l_data_distribution_groupe_ecs in lEnum_Dist_Primaire_ECS.Current.Dist_Second_ECS_Collection)
                        (l_moteur_distribution_extension.Dist_Second_ECS_Collection as Cx.Distribution_Groupe_ECS.IMoteur_Distribution_Groupe_ECS_Collection).Add(new Dis.Distribution_Groupe_ECS.COMETH_Distribution_Groupe_ECS(l_data_distribution_groupe_ecs as C.Dis.Data_Distribution_Groupe_ECS.COMETH_Data_Distribution_Groupe_ECS));
                    (l_moteur_distribution_extension as Cx.IMoteur_Extension).Initialise();
                    // The extension engine is registered with the same two ECS broadcast lists as
                    // a built-in ECS engine.
                    m_Dist_Primaire_ECS_Collection.Add(l_moteur_distribution_extension);
                    m_Dist_Primaire_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((l_moteur_distribution_extension.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_ECS_Collection.Broadcast_Conso_Prim_Collection.Add((l_moteur_distribution_extension.Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
                }
                else if (lEnum_Dist_Primaire_ECS.Current is Cx.Distribution_Intergroupe_Mixte.IData_Distribution_Intergroupe_Mixte_Extension)
                {
                    //Création de la partie ECS de la distribiution intergroupe mixte
                    var l_moteur_distribution_mixte_extension = ExtensionsManager.AjouteDistributionIntergroupeMixteAuMoteur(lEnum_Dist_Primaire_ECS.Current as Cx.Distribution_Intergroupe_Mixte.IData_Distribution_Intergroupe_Mixte_Extension) as RE2020.Extensions.Distribution_Intergroupe_Mixte.IMoteur_Distribution_Intergroupe_Mixte;
                    ((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).List_Gr = new List<int>();
                    ((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).Rat_Bes_Gr_Ecs = new Dictionary<int, double>();
                    ((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).Rat_Surf_Gr_Ecs = new Dictionary<int, double>();
                    ((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).Dist_Second_ECS_Collection = new Dis.Distribution_Groupe_ECS.COMETH_Distribution_Groupe_ECS_Collection();
                    // The ECS half of the Mixte engine is set up the same way as a standalone ECS
                    // extension: empty group list and ratios, secondary groups filled from the
                    // input, then Initialise on that half only.
                    foreach (Cx.Distribution_Groupe_ECS.ICOMETH_Data_Distribution_Groupe_ECS l_data_distribution_groupe_ecs in lEnum_Dist_Primaire_ECS.Current.Dist_Second_ECS_Collection)
                        (((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).Dist_Second_ECS_Collection as Cx.Distribution_Groupe_ECS.IMoteur_Distribution_Groupe_ECS_Collection).Add(new Dis.Distribution_Groupe_ECS.COMETH_Distribution_Groupe_ECS(l_data_distribution_groupe_ecs as C.Dis.Data_Distribution_Groupe_ECS.COMETH_Data_Distribution_Groupe_ECS));
                    ((Cx.IMoteur_Extension)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS).Initialise();
                    // Only the ECS half is placed in the ECS collection, keyed by that half's
                    // Index.
                    m_Dist_Primaire_ECS_Collection.Add((Cx.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS)l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS);
                    m_Dist_Primaire_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                    m_Dist_Primaire_ECS_Collection.Broadcast_Conso_Prim_Collection.Add((l_moteur_distribution_mixte_extension.Distrib_Intergp_ECS.Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());

                    //Création de la partie Chaud de la distribiution intergroupe mixte
                    lEnum_Dist_Primaire_Chaud.Reset();
                    // After Reset, the whole Chaud enumerator is scanned from the start for each
                    // Mixte ECS input, so this costs one full pass per Mixte input.
                    while (lEnum_Dist_Primaire_Chaud.MoveNext())
                    {

                        // A Chaud entry is taken as this Mixte's Chaud half when it is a Mixte
                        // extension with the same Index as the current ECS input; for example, an
                        // ECS Mixte with Index 4 pairs only with a Chaud Mixte with Index 4.
                        if (lEnum_Dist_Primaire_Chaud.Current is Cx.Distribution_Intergroupe_Mixte.IData_Distribution_Intergroupe_Mixte_Extension
                            && ((Cx.Base.ICOMETH_Data_Base)lEnum_Dist_Primaire_Chaud.Current).Index == lEnum_Dist_Primaire_ECS.Current.Index)
                        {
                            // The Chaud half gets its own output pair, appended to the Chaud
                            // output collection, so a Mixte input yields one record in each of the
                            // ECS and Chaud output collections.
                            G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe l_data_gestion_regul_inter = new G.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                            G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe l_data_sortie_distribution_inter = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe();
                            l_data_sortie_distribution_inter.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = l_data_gestion_regul_inter;
                            m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Chaud_Collection.Add(l_data_sortie_distribution_inter);

                            ((Cx.Distribution_Intergroupe.IMoteur_Distribution_Intergroupe)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).List_Gr = new List<int>();
                            ((Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection = new Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud_Collection();
                            ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)((Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).Ges_Reg_Primaire_Chaud).Rat_Bes_Gr = new Dictionary<int, double>();
                            ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)((Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).Ges_Reg_Primaire_Chaud).Rat_Surf_Dess_Gr = new Dictionary<int, double>();
                            ((Cx.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)((Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).Ges_Reg_Primaire_Chaud).Rat_Surf_Gr = new Dictionary<int, double>();

                            // As with the Chaud extension, group distributions come from the
                            // matching Chaud input's regulation part and are added to the Chaud
                            // half's secondary collection.
                            IEnumerator<Cx.Distribution_Groupe_Chaud.ICOMETH_Data_Distribution_Groupe_Chaud> lEnum_Dist_Second_Chaud = lEnum_Dist_Primaire_Chaud.Current.Ges_Reg_Primaire_Chaud.IDist_Second_Chaud_iterator;
                            while (lEnum_Dist_Second_Chaud.MoveNext())
                            {
                                G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe l_data_sortie_distribution_groupe = new G.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe();
                                COMETH.Moteur.Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud l_moteur_distribution_groupe = new Dis.Distribution_Groupe.COMETH_Distribution_Groupe_Chaud((lEnum_Dist_Second_Chaud.Current as C.Dis.Data_Distribution_Groupe.COMETH_Data_Distribution_Groupe_Chaud), l_data_sortie_distribution_groupe);
                                l_moteur_distribution_groupe.Gestion_Regulation_Chaud = new Dis.Gestion_Regulation_Distribution_Groupe.COMETH_Gestion_Regulation_Chaud(((lEnum_Dist_Second_Chaud.Current as C.Dis.Data_Distribution_Groupe.COMETH_Data_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud));
                                ((l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud as Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud).Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection as Cx.Distribution_Groupe_Chaud.IMoteur_Distribution_Groupe_Chaud_Collection).Add(l_moteur_distribution_groupe);

                            }
                            ((Cx.IMoteur_Extension)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud).Initialise();

                            (l_moteur_distribution_mixte_extension as Cx.IMoteur_Extension).Initialise();

                            // Initialise runs on the Chaud half, then on the whole Mixte engine,
                            // only when a matching Chaud entry is found; the Chaud half is then
                            // registered with the same three broadcast lists as any Chaud engine.
                            m_Dist_Primaire_Chaud_Collection.Add((Cx.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud)l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud);
                            m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                            m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add((l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud.Index), new List<COMETH.Moteur.Projet.Broadcast_Pertes>());
                            m_Dist_Primaire_Chaud_Collection.Broadcast_Conso_Prim_Collection.Add((l_moteur_distribution_mixte_extension.Distrib_Intergp_Chaud.Index), new List<COMETH.Moteur.Projet.Broadcast_Conso>());
                        }
                    }
                    // Reset after the scan leaves the Chaud enumerator back at its start, so the
                    // next Mixte input, or a later caller walking it, starts from the first
                    // element again.
                    lEnum_Dist_Primaire_Chaud.Reset();
                }
            }
        }
    }
}
