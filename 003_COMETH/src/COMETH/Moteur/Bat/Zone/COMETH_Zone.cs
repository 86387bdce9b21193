/*
 * Models one building zone in the simulation: it builds the zone's groups, natural hybrid
 * ventilations, mechanical ventilation units and hydraulic and climatic wells from the input
 * interfaces, links each unit to the group terminals whose system index matches its own, and
 * writes per-step results into a zone output record. Setup runs in a fixed order: a constructor,
 * then Transfert_Data (groups, hall, natural ventilation, surfaces), then Transfert_Data_Ven_Meca
 * (mechanical units and wells), which reuses the groups, m_Ind_Vent and the mechanical collection
 * that Transfert_Data created. During simulation, the hourly events of the last real group drive
 * the wells and units, the calculation's Pib event drives natural ventilation, and
 * Cadenceur.OnEndHour fills the output record at the step given by Cadenceur.T_Simul.
 * Bilan_Energies_Consommees and then Bilan_Energies_Importees aggregate group, parking and
 * common-area consumption for a step and split it into self-produced and imported electricity.
 */
using COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique;
using COMETH.Data.Entree.Ven.Data_Ventilation_Naturelle_Hybride;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Data.Sortie.Ven.Data_Puits_Climatique;
using COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using COMETH.Exceptions;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Eex.Masque;
using COMETH.Moteur.Gen.Parking;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Moteur.Ven.Puits_Hydraulique;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using COMETH.Typologie;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System;
using System.Linq;
using System.Collections.Generic;
using RE2020.Extensions.Enums;
using System.Dynamic;

namespace COMETH.Moteur.Bat.Zone
{
    /// <summary>
    /// Classe représentant une zone
    /// </summary>
    internal class COMETH_Zone : COMETH_Objet
    {
        #region Membres

        /// <summary>
        /// Ceiling height starts at 0 and is overwritten by Copy; Af_zone and At_zone are read and
        /// written here only through their properties.
        /// </summary>
        private double m_Af_zone, m_At_zone, m_Hauteur_Plafond = 0;
        /// <summary>
        /// Per-step ventilation index array taken from the typology in Transfert_Data. Ind_Vent
        /// reads it at the current step, and DAC, DAV and extension units receive the same array
        /// reference through Ivent, so it has to be loaded before Transfert_Data_Ven_Meca runs.
        /// </summary>
        private int[] m_Ind_Vent;
        /// <summary>
        /// Position of the hall group inside m_Groupe_Collection, set by the scan at the end of
        /// group construction in Transfert_Data; until then it keeps its default of 0, so Hall
        /// points at the first position.
        /// </summary>
        private int m_Hall_Index;
        /// <summary>
        /// Cached results of the two wall-surface sums, written by Calcul_Surfaces_Zone at the end
        /// of Transfert_Data and exposed read-only through O_AT_z and O_AT_Perm_z; both stay 0
        /// until that first calculation.
        /// </summary>
        private double m_O_AT_z;
        private double m_O_AT_Perm_z;

        internal Moteur.Ven.Ventilation_Mecanique.COMETH_Centrale_Double_Flux_DAC lCTA_DAC;
        internal Moteur.Ven.Ventilation_Mecanique.COMETH_Centrale_Double_Flux_DAV lCTA_DAV;

        // Data_Ventilation
        internal Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique lData_Sortie_Ventilation;

        /// <summary>
        /// Collection des groupes de la zone
        /// </summary>
        private COMETH_Groupe_Collection m_Groupe_Collection;

        private COMETH.Data.Sortie.Bat.Data_Projet.COMETH_Data_Sortie_Projet m_Data_Sortie_Projet;

        /// <summary>
        /// Fournie le calcul ventil associé
        /// </summary>
        private COMETH.Moteur.Ven.Calcul_Ventil.COMETH_Calcul_Ventil m_Calcul_Ventil;

        /// <summary>
        /// Fournie la typologie associée à la zone
        /// </summary>
        private COMETH.Typologie.Typologie_Base m_Typologie;

        #region Ventilation
        /// <summary>
        /// Collection de ventilation méchanique 
        /// </summary>
        private COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Collection m_Ventilation_Mecanique_Collection;

        /// <summary>
        /// Collection des ventilation naturelle hybride
        /// </summary>
        private Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride_Collection m_Ventilation_Naturelle_Hybride_Collection;

        /// <summary>
        /// Collection de ventilation méchanique multi fonctions
        /// </summary>
        private Moteur.Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Collection m_Ventilation_Mecanique_Multi_fonctions_Collection;

        /// <summary>
        /// Collection de puits climatique
        /// </summary>
        private Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique_Collection m_Puits_Climatique_Collection;

        /// <summary>
        /// Collection de puits Hydraulique
        /// </summary>
        private Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique_Collection m_Puits_Hydraulique_Collection;

        #endregion

        /// <summary>
        /// Zone output record received from the caller: the constructor names it, Transfert_Data
        /// stores Az and appends one record per group, Transfert_Data_Ven_Meca appends ventilation
        /// and well records, and the end-of-hour handler and the two balance methods write the
        /// current step's values into it.
        /// </summary>
        private COMETH.Data.Sortie.Bat.Data_Zone.COMETH_Data_Sortie_Zone m_Data_Sortie_Zone;

        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur paramétré
        /// </summary>
        public COMETH_Zone(ICOMETH_Zone aICOMETH_Zone, COMETH.Data.Sortie.Bat.Data_Zone.COMETH_Data_Sortie_Zone aData_Sortie_Zone)
        {
            // All collections are created empty here; Transfert_Data later replaces the group and
            // mechanical ventilation collections with new instances, so anything added to those
            // two in between is discarded.
            m_Groupe_Collection = new COMETH_Groupe_Collection();

            // The label passed to the ventilation calculation is built from the zone index; for
            // index 3 it reads "Zone :", a line break, then "Index : 3".
            m_Calcul_Ventil = new COMETH.Moteur.Ven.Calcul_Ventil.COMETH_Calcul_Ventil("Zone :\nIndex : " + aICOMETH_Zone.Index.ToString());

            m_Ventilation_Mecanique_Collection = new COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Collection();

            m_Ventilation_Naturelle_Hybride_Collection = new COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride_Collection();

            m_Puits_Climatique_Collection = new COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique_Collection();

            m_Puits_Hydraulique_Collection = new COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique_Collection();

            // Copy runs once the collections exist and before the output record is attached; it
            // reads only the index, ceiling height and typology from the input.
            this.Copy(aICOMETH_Zone);
            // The output record is held by reference and renamed after the input zone, so every
            // value written later lands in the caller's object.
            m_Data_Sortie_Zone = aData_Sortie_Zone;
            m_Data_Sortie_Zone.Name = aICOMETH_Zone.Name;
            // The handler stays attached to Cadenceur.OnEndHour, so each constructed zone writes
            // its output at every end of hour, whichever constructor built it.
            Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie);
        }


        /// <summary>
        /// Variant that links the zone to its building and that building's project first;
        /// Bilan_Energies_Consommees reaches the project's buildings through ParentProjet to
        /// compute the parking share.
        /// </summary>
        public COMETH_Zone(ICOMETH_Zone aICOMETH_Zone, COMETH.Data.Sortie.Bat.Data_Zone.COMETH_Data_Sortie_Zone aData_Sortie_Zone,
            COMETH.Moteur.Bat.Batiment.COMETH_Batiment aCOMETH_Batiment, int managedThreadID)
        {
            this.ParentBatiment = aCOMETH_Batiment;
            this.ParentProjet = aCOMETH_Batiment.ParentProjet;
            m_Groupe_Collection = new COMETH_Groupe_Collection();

            m_Calcul_Ventil = new COMETH.Moteur.Ven.Calcul_Ventil.COMETH_Calcul_Ventil("Zone :\nIndex : " + aICOMETH_Zone.Index.ToString());

            // This constructor creates the multi-function collection instead of
            // m_Ventilation_Mecanique_Collection; the latter is created by Transfert_Data, which
            // therefore has to run before Ventilation_Mecanique_Collection is read or filled.
            m_Ventilation_Mecanique_Multi_fonctions_Collection = new COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Collection();

            m_Ventilation_Naturelle_Hybride_Collection = new COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride_Collection();

            m_Puits_Climatique_Collection = new COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique_Collection();

            m_Puits_Hydraulique_Collection = new COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique_Collection();

            this.Copy(aICOMETH_Zone);
            m_Data_Sortie_Zone = aData_Sortie_Zone;
            m_Data_Sortie_Zone.Name = aICOMETH_Zone.Name;
            Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie);
        }



        #endregion

        #region Proprietés

        /// <summary>
        /// Donne ou définit la collection des groupes
        /// </summary>
        public COMETH.Moteur.Bat.Groupe.COMETH_Groupe_Collection Groupe_Collection
        {
            // The setter swaps the whole collection without recomputing m_Hall_Index, so Hall then
            // reads the new collection at the old position.
            get { return m_Groupe_Collection; }
            set { m_Groupe_Collection = value; }
        }

        /// <summary>
        /// Fournie le groupe hall de la zone
        /// </summary>
        public COMETH_Groupe Hall
        {
            // Returns the group at m_Hall_Index, which is the last group found with Is_Hall during
            // Transfert_Data.
            get { return m_Groupe_Collection[m_Hall_Index]; }
        }

        /// <summary>
        /// Fournie le calcul ventil associé
        /// </summary>
        public COMETH.Moteur.Ven.Calcul_Ventil.COMETH_Calcul_Ventil Calcul_Ventil
        {
            // The setter replaces the calculation that aCalcul_PibEvent,
            // Calcul_Ventilation_Naturelle_Hybride and Injecte_Data_Sortie read through
            // m_Calcul_Ventil.
            get { return m_Calcul_Ventil; }
            set { m_Calcul_Ventil = value; }
        }

        #region Ventilation

        /// <summary>
        /// Collection de ventilation méchanique 
        /// </summary>
        public COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Collection Ventilation_Mecanique_Collection
        {
            // Filled by Transfert_Data_Ven_Meca; both hourly ventilation handlers iterate it, so
            // every unit it holds at that time is initialised and run.
            get { return m_Ventilation_Mecanique_Collection; }
            set { m_Ventilation_Mecanique_Collection = value; }
        }

        /// <summary>
        /// Collection des ventilation naturelle hybride
        /// </summary>
        public Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride_Collection Ventilation_Naturelle_Hybride_Collection
        {
            // Filled by Transfert_Data; its order fixes which C_Vent row each ventilation writes
            // in Injecte_Data_Sortie.
            get { return m_Ventilation_Naturelle_Hybride_Collection; }
            set { m_Ventilation_Naturelle_Hybride_Collection = value; }
        }

        /// <summary>
        /// Collection de puits climatique
        /// </summary>
        public Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique_Collection Puits_Climatique_Collection
        {
            // Holds only climatic wells matched by at least one unit; only these are run by the
            // hourly handlers.
            get { return m_Puits_Climatique_Collection; }
            set { m_Puits_Climatique_Collection = value; }
        }

        /// <summary>
        /// Collection de puits Hydraulique
        /// </summary>
        public Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique_Collection Puits_Hydraulique_Collection
        {
            // Holds only hydraulic wells matched by at least one unit, once per matching unit;
            // Injecte_Data_Sortie sums their electricity from this list.
            get { return m_Puits_Hydraulique_Collection; }
            set { m_Puits_Hydraulique_Collection = value; }
        }

        #endregion

        public COMETH.Data.Sortie.Bat.Data_Zone.COMETH_Data_Sortie_Zone Data_Sortie_Zone
        {
            // Replacing the record redirects all later writes, including those of the end-of-hour
            // handler already subscribed.
            get { return m_Data_Sortie_Zone; }
            set { m_Data_Sortie_Zone = value; }
        }

        /// <summary>
        /// Hauteur plafond
        /// </summary>
        public double Hauteur_Plafond { get => m_Hauteur_Plafond; set => m_Hauteur_Plafond = value; }

        /// <summary>
        /// Donne ou définit la surface de la zone
        /// </summary>
        public double Azone { get; set; }

        public double Af_zone { get => m_Af_zone; set => m_Af_zone = value; }

        public double At_zone { get => m_At_zone; set => m_At_zone = value; }

        /// <summary>
        /// Taken from the input zone in Transfert_Data.
        /// </summary>
        public RT_Usage Usage { get; set; }

        #region Données d'entrée

        /// <summary>
        /// Value of the ventilation index array at the current simulation step, e.g. m_Ind_Vent[10]
        /// at step 10; the array is assigned in Transfert_Data, so reading earlier dereferences a
        /// null array.
        /// </summary>
        public double Ind_Vent { get { return m_Ind_Vent[Cadenceur.T_Simul.Valeur]; } }
        #endregion

        #region Données d'entrée inter-lots
        /// <summary>
        /// Cached by Calcul_Surface_Parois_Dep_Zone; reads 0 before Calcul_Surfaces_Zone has run.
        /// </summary>
        public double O_AT_z
        {
            get { return m_O_AT_z; }
        }
        /// <summary>
        /// Low-floor counterpart cached by Calcul_Surface_Parois_Dep_Plancher_Bas_Zone; also 0
        /// before the first surface calculation.
        /// </summary>
        public double O_AT_Perm_z
        {
            get { return m_O_AT_Perm_z; }
        }
        #endregion

        #endregion

        #region Méthodes

        /// <summary>
        /// Takes only the identity, ceiling height and typology from the input; everything else is
        /// loaded by Transfert_Data, which reads IndVentZone through the input's typology rather
        /// than through m_Typologie.
        /// </summary>
        public void Copy(ICOMETH_Zone aICOMETH_Zone)
        {
            // checked : Pas d'impact lié à l'optimisation du code spécifique aux indices
            this.ba = aICOMETH_Zone.Index;
            this.m_Hauteur_Plafond= aICOMETH_Zone.Hauteur_Zone;
            // The typology kept here feeds group Transfert_Data, the occupancy value in
            // Injecte_Data_Sortie and the furniture line of the consumption balance.
            m_Typologie = aICOMETH_Zone.Typologie;
        }

        /// <summary>
        /// Méthode de transfert de données
        /// </summary>
        /// <param name="aICOMETH_Zone"></param>
        public void Transfert_Data(ICOMETH_Zone aICOMETH_Zone, COMETH_Masque_Collection aMasque_Collection, Event_Raiser.COMETH_Event_Raiser aCalcul, Moteur.Bat.Gestion_Auto_PM.COMETH_Gestion_Auto_PM_Collection aCOMETH_Gestion_Auto_PM_Collection)
        {
            // attention : problème de conception, on ne prend en compte qu'1 seul IndVentZone pour deux puits hydrauliques. Les paramètres transmis sont liés à la température ext. arrêt ventilateur et pas cohérent pour 2 éléments distincts
            m_Ind_Vent = aICOMETH_Zone.Typologie.IndVentZone;

            // Az is written to the output at once, so the parking share in
            // Bilan_Energies_Consommees can use it even though the surfaces are computed only at
            // the end of this method.
            this.Azone = aICOMETH_Zone.Azone;
            // Sauvegarde de la surface
            m_Data_Sortie_Zone.Az = Azone;

            // Copied from the input zone.
            this.Usage = aICOMETH_Zone.Usage;

            #region Construction des sous groupes

            // Both collections are rebuilt, so a second call drops the groups and mechanical units
            // of the first, whereas group records already appended to the output record stay and
            // new ones are appended after them; the natural hybrid collection is not rebuilt.
            m_Groupe_Collection = new COMETH_Groupe_Collection();
            m_Ventilation_Mecanique_Collection = new COMETH_Ventilation_Mecanique_Collection();

            // The group enumerator is read twice: this first pass creates each group with its
            // output record, the second pass after Reset loads their data. A null enumerator
            // leaves the zone without groups and skips hall handling entirely.
            IEnumerator<ICOMETH_Groupe> lGroupe_Iterator = aICOMETH_Zone.IGroupe_iterator;
            if (lGroupe_Iterator != null)
            {
                while (lGroupe_Iterator.MoveNext())
                {
                    ICOMETH_Groupe aGroupe = lGroupe_Iterator.Current;
                    COMETH_Data_Sortie_Groupe aData_Sortie_Groupe = new COMETH.Data.Sortie.Bat.Data_Groupe.COMETH_Data_Sortie_Groupe();
                    // Each group is created with the zone as parent and its new output record,
                    // which then takes the group's Index and the input name.
                    COMETH_Groupe aCOMETH_Groupe = new COMETH_Groupe(aGroupe, aData_Sortie_Groupe, aCalcul, this);
                    aData_Sortie_Groupe.Index = aCOMETH_Groupe.Index;
                    aData_Sortie_Groupe.Name = aGroupe.Name;

                    // Records and engine groups are appended in the same order, so position k in
                    // Data_Sortie_Groupe_Collection matches position k in m_Groupe_Collection for
                    // the groups created here.
                    m_Data_Sortie_Zone.Data_Sortie_Groupe_Collection.Add(aData_Sortie_Groupe);
                    m_Groupe_Collection.Add(aCOMETH_Groupe);

                }
            }
            // Construction ventilation naturelle hybride
            IEnumerator<ICOMETH_Ventilation_Naturelle_Hybride> lVentilation_Naturelle_Hybride_Iterator = aICOMETH_Zone.IVentilation_Naturelle_Hybride_Iterator;
            // Natural hybrid ventilation is built after the groups because each conduit looks up
            // its group by Groupe_Index in m_Groupe_Collection; its output record is added to the
            // same list that receives mechanical ventilation records.
            if (lVentilation_Naturelle_Hybride_Iterator != null)
            {
                while (lVentilation_Naturelle_Hybride_Iterator.MoveNext())
                {
                    COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride.ICOMETH_Ventilation_Naturelle_Hybride aVentilation_Naturelle_Hybride = lVentilation_Naturelle_Hybride_Iterator.Current;
                    COMETH_Data_Sortie_Ventilation_Naturelle_Hybride aData_Sortie_Ventilation_Naturelle_Hybride = new COMETH_Data_Sortie_Ventilation_Naturelle_Hybride();
                    aData_Sortie_Ventilation_Naturelle_Hybride.Index = aVentilation_Naturelle_Hybride.Index;
                    m_Data_Sortie_Zone.Data_Ventilation_Mecanique_Sortie_Collection.Add(aData_Sortie_Ventilation_Naturelle_Hybride);

                    COMETH_Ventilation_Naturelle_Hybride aCOMETH_Ventilation_Naturelle_Hybride = new COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride(aVentilation_Naturelle_Hybride, aData_Sortie_Ventilation_Naturelle_Hybride);
                    // Each conduit yields one extraction and one supply specific ventilation, both
                    // set from the conduit's Ratfuite_vc; they are registered in the target group
                    // and also stored on the conduit, so group and conduit share the same objects.
                    IEnumerator<ICOMETH_Conduit_Ventilation_Naturelle_Hybride> lConduit_Iterator = aVentilation_Naturelle_Hybride.IConduit_iterator;
                    while (lConduit_Iterator.MoveNext())
                    {
                        ICOMETH_Conduit_Ventilation_Naturelle_Hybride aConduit_Ventilation_Naturelle_Hybride = lConduit_Iterator.Current;
                        COMETH_Conduit_Ventilation_Naturelle_Hybride aCOMETH_Conduit_Ventilation_Naturelle_Hybride = new COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Conduit_Ventilation_Naturelle_Hybride(aConduit_Ventilation_Naturelle_Hybride, aVentilation_Naturelle_Hybride.id_type_vent);

                        // Construction des ventilations spécifiques
                        COMETH.Moteur.Bat.Groupe.COMETH_Groupe lCOMETH_Zone_Groupe = m_Groupe_Collection.Find(COMETH_Search<COMETH.Moteur.Bat.Groupe.COMETH_Groupe>.AtIndex(aConduit_Ventilation_Naturelle_Hybride.Groupe_Index));

                        // The group found for the conduit's Groupe_Index is dereferenced directly,
                        // so each conduit's Groupe_Index must match a group created in the first
                        // pass.
                        COMETH.Moteur.Ven.Ventilation_Specifique.COMETH_Ventil_Specifique_Repris_Ven_Nat lVentil_Specifique_Repris_Ven_Nat = new COMETH_Ventil_Specifique_Repris_Ven_Nat();
                        lVentil_Specifique_Repris_Ven_Nat.Ratfuitevc = aConduit_Ventilation_Naturelle_Hybride.Ratfuite_vc;
                        COMETH.Moteur.Ven.Ventilation_Specifique.COMETH_Ventil_Specifique_Souffle_Ven_Nat lVentil_Specifique_Souffle_Ven_Nat = new COMETH_Ventil_Specifique_Souffle_Ven_Nat();
                        lVentil_Specifique_Souffle_Ven_Nat.Ratfuitevc = aConduit_Ventilation_Naturelle_Hybride.Ratfuite_vc;

                        lCOMETH_Zone_Groupe.Ventil_Specifique_Repris_Collection.Add(lVentil_Specifique_Repris_Ven_Nat);

                        lCOMETH_Zone_Groupe.Ventil_Specifique_Souffle_Collection.Add(lVentil_Specifique_Souffle_Ven_Nat);


                        aCOMETH_Conduit_Ventilation_Naturelle_Hybride.Ventil_Specifique_Repris_Ven_Nat = lVentil_Specifique_Repris_Ven_Nat;
                        aCOMETH_Conduit_Ventilation_Naturelle_Hybride.Ventil_Specifique_Souffle_Ven_Nat = lVentil_Specifique_Souffle_Ven_Nat;

                        // A conduit joins its ventilation only after its two specific ventilations
                        // are wired, and the ventilation joins the zone collection once all its
                        // conduits are in.
                        aCOMETH_Ventilation_Naturelle_Hybride.Conduit_Ventilation_Naturelle_Hybride_Collection.Add(aCOMETH_Conduit_Ventilation_Naturelle_Hybride);
                    }
                    m_Ventilation_Naturelle_Hybride_Collection.Add(aCOMETH_Ventilation_Naturelle_Hybride);
                }
            }

            // Reset rewinds the same enumerator for the second pass; this requires an enumerator
            // that supports Reset and yields groups in the same order, because the loop below
            // pairs the k-th input with m_Groupe_Collection[k].
            lGroupe_Iterator?.Reset();

            //Gestion du Hall
            int i = 0;
            if (lGroupe_Iterator != null)
            {
                bool lExisteHall = false;
                // Group data is loaded only now, after natural ventilation has added its specific
                // ventilations to the groups; every group receives the zone typology and the
                // shared m_Ind_Vent array.
                while (lGroupe_Iterator.MoveNext())
                {
                    ICOMETH_Groupe aICOMETH_Groupe = lGroupe_Iterator.Current;
                    m_Groupe_Collection[i].Transfert_Data(aICOMETH_Groupe, aMasque_Collection, aCalcul, m_Typologie, m_Ind_Vent, aCOMETH_Gestion_Auto_PM_Collection);
                    // Is_Hall is read after the group's Transfert_Data; a single true among the
                    // inputs is enough to skip the virtual hall.
                    lExisteHall |= m_Groupe_Collection[i].Is_Hall;
                    ++i;
                }

                // Without a real hall, a virtual hall group is created, loaded through
                // Transfert_Data_Hall_Virtuel and appended last; Transfert_Data_Ven_Meca relies on
                // that last position when it chooses the group for the hourly subscription.
                if (!lExisteHall)
                {
                    COMETH_Groupe lGroupe_Virtuel = new COMETH_Groupe(aCalcul, this);
                    lGroupe_Virtuel.ParentZone = this;
                    lGroupe_Virtuel.Transfert_Data_Hall_Virtuel(aCalcul);
                    m_Groupe_Collection.Add(lGroupe_Virtuel);
                    // A virtual hall whose Rc network is still null after loading aborts the setup
                    // with a SimulationException.
                    if (lGroupe_Virtuel.Croisement_Emetteur_Rc.Rc == null)
                        throw new SimulationException("Le réseau RC du groupe virtuel n'est pas instancié");
                }
            }
            // This scan covers every group, the virtual hall included; if several groups report
            // Is_Hall, m_Hall_Index ends on the last of them and each one gets its exchange
            // capacities initialised.
            for (int j = 0; j < m_Groupe_Collection.Count; ++j)
            {
                if (m_Groupe_Collection[j].Is_Hall)
                {
                    m_Hall_Index = j;
                    // Example: with 4 groups in the collection and 2 supply specific ventilations
                    // on the hall, the supply capacity is 4 - 1 + 3 + 2 = 8; the extraction
                    // capacity uses the hall's extraction list the same way.
                    int Echange_Air_Souffle_Capacity = m_Groupe_Collection.Count - 1 + 3 + Hall.Ventil_Specifique_Souffle_Collection.Count; //+3 pour le hall virtuel, ventil nat, Ref
                    int Echange_Air_Repris_Capacity = m_Groupe_Collection.Count - 1 + 3 + Hall.Ventil_Specifique_Repris_Collection.Count;//+3 pour le hall virtuel, ventil nat, Ref
                    Hall.Init_Echange_Air_Capacity(Echange_Air_Souffle_Capacity, Echange_Air_Repris_Capacity);
                }
                // A hall's capacities are set earlier in the same iteration, so its output arrays
                // are sized with them; virtual hall groups get no exchange dimensions, and each
                // other group's arrays span Duree_Simul steps.
                if (!m_Groupe_Collection[j].Is_Hall_Virtuel)
                    m_Groupe_Collection[j].Data_Sortie_Groupe.SetAirEchangeDim(m_Groupe_Collection[j].Echange_Air_Souffle.Capacity, m_Groupe_Collection[j].Echange_Air_Repris.Capacity, Cadenceur.Duree_Simul.Valeur);
            }
            #endregion Construction des sous groupes


            #region Construction ventilation mécanique multi fonctions

            // The ventilation calculation loads its data from the zone once groups and natural
            // ventilations exist.
            Calcul_Ventil.Load_Data_Ventil(this);

            // Each call of Transfert_Data adds one more subscription of aCalcul_PibEvent to the
            // calculation's Pib event.
            aCalcul.Calcul_PibEvent += new COMETH.Moteur.Event_Raiser.COMETH_Event_Raiser.Calcul_PibEventHandler(aCalcul_PibEvent);
            #endregion


            // Surfaces come last because the group sums need the group data loaded above; the
            // results land in m_O_AT_z and m_O_AT_Perm_z.
            Calcul_Surfaces_Zone();
        }

        /// <summary>
        /// Méthode de transfert de données du moteur ventil
        /// </summary>
        /// <param name="aZone"></param>
        public void Transfert_Data_Ven_Meca(ICOMETH_Zone aZone, COMETH_Groupe_Collection allGroupes_Collection)
        {


            #region Construction ventilation mécanique multi fonctions

            // Construction des ventilations mécaniques
            IEnumerator<ICOMETH_Data_Ventilation_Mecanique> lVentilation_Mecanique_Iterator = aZone.IVentilation_Mecanique_Iterator;
            // Requires Transfert_Data to have run, since it uses m_Groupe_Collection, m_Ind_Vent
            // and the mechanical collection created there. Most branches scan
            // allGroupes_Collection, which can differ from this zone's own groups, while the
            // heat-exchanger branch scans only m_Groupe_Collection.
            if (lVentilation_Mecanique_Iterator != null)
            {
            while (lVentilation_Mecanique_Iterator.MoveNext())
            {
                ICOMETH_Data_Ventilation_Mecanique aData_Ventilation_Meca = lVentilation_Mecanique_Iterator.Current;
                // The output field is cleared for each input and then set to a Lorvolia record for
                // double-flux, DAC and DAV inputs; the branches for those types cast it to that
                // subtype, so this test and the branch tests have to stay aligned.
                lData_Sortie_Ventilation = null;

                if(aData_Ventilation_Meca is ICOMETH_VMC_Double_Flux || aData_Ventilation_Meca is ICOMETH_Centrale_Double_Flux_DAC || aData_Ventilation_Meca is ICOMETH_Centrale_Double_Flux_DAV)
                {
                    lData_Sortie_Ventilation = new COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia();
                }
                else
                {
                    lData_Sortie_Ventilation = new COMETH_Data_Sortie_Ventilation_Mecanique();
                }
                
                // Every mechanical input gets an output record keyed by its Index, even when no
                // branch below builds an engine for it.
                lData_Sortie_Ventilation.Index = aData_Ventilation_Meca.Index;
                m_Data_Sortie_Zone.Data_Ventilation_Mecanique_Sortie_Collection.Add(lData_Sortie_Ventilation);

                #region Cfe

                // Type tests run in this order, so an input matching several interfaces takes the
                // first branch. For the heat exchanger, one engine is built per non-virtual group
                // of this zone, all sharing one output record; three such groups yield three
                // exchangers, even for a group with no terminal pointing at this system.
                if(aData_Ventilation_Meca is ICOMETH_Echangeur_BBIO lICOMETH_Echangeur_BBIO)
                {
                    foreach(COMETH_Groupe lCOMETH_Groupe in m_Groupe_Collection)
                    {
                        if(!lCOMETH_Groupe.Is_Hall_Virtuel)
                        {
                            COMETH_Echangeur_BBIO lCOMETH_Echangeur_BBIO = new COMETH_Echangeur_BBIO(lICOMETH_Echangeur_BBIO, lData_Sortie_Ventilation);

                            // Only terminals whose Index_Systeme_Mecanique equals the input's
                            // Index are attached; every branch below uses the same matching rule.
                            foreach(IMoteur_Ventil_Specifique_Repris lMoteur_Ventil_Specifique_Repris in lCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                            {
                                if(aData_Ventilation_Meca.Index == lMoteur_Ventil_Specifique_Repris.Index_Systeme_Mecanique)
                                {
                                    lCOMETH_Echangeur_BBIO.Ventil_Specifique_Repris_Collection.Add(lMoteur_Ventil_Specifique_Repris);
                                }
                            }
                        
                            foreach(IMoteur_Ventil_Specifique_Souffle lMoteur_Ventil_Specifique_Souffle in lCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                            {
                                if(aData_Ventilation_Meca.Index == lMoteur_Ventil_Specifique_Souffle.Index_Systeme_Mecanique)
                                {
                                    lCOMETH_Echangeur_BBIO.Ventil_Specifique_Soufflage_Collection.Add(lMoteur_Ventil_Specifique_Souffle);
                                }
                            }
                        
                            m_Ventilation_Mecanique_Collection.Add(lCOMETH_Echangeur_BBIO);

                        }

                    }
                }
                else if(aData_Ventilation_Meca is ICOMETH_VMC_Simple_Flux)
                {

                    // Extraction and supply halves are created lazily on the first matching
                    // extraction or supply terminal; a system with only extraction terminals
                    // produces just the extraction engine, and one with no matching terminal
                    // produces neither and raises no error.
                    COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_VMC_Simple_Flux_Extraction aVMC_Simple_Flux_Extraction = null;           
                    COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_VMC_Simple_Flux_Insufflation aVMC_Simple_Flux_Insufflation = null;


                    foreach(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in allGroupes_Collection)
                    {
                        if(!aCOMETH_Groupe.Is_Hall_Virtuel)
                        {
                            foreach(IMoteur_Ventil_Specifique_Repris aVentil_Specifique_Repris in aCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                            {
                                if(aData_Ventilation_Meca.Index == aVentil_Specifique_Repris.Index_Systeme_Mecanique)
                                {
                                    if(aVMC_Simple_Flux_Extraction == null)
                                    {
                                        aVMC_Simple_Flux_Extraction = new COMETH_VMC_Simple_Flux_Extraction((ICOMETH_VMC_Simple_Flux)aData_Ventilation_Meca, lData_Sortie_Ventilation);
                                    }
                                    aVMC_Simple_Flux_Extraction.Ventil_Specifique_Repris_Collection.Add(aVentil_Specifique_Repris);
                                }
                            }

                            foreach(IMoteur_Ventil_Specifique_Souffle aVentil_Specifique_Souffle in aCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                            {
                                if(aData_Ventilation_Meca.Index == aVentil_Specifique_Souffle.Index_Systeme_Mecanique)
                                {
                                    if(aVMC_Simple_Flux_Insufflation == null)
                                    {
                                        aVMC_Simple_Flux_Insufflation = new COMETH_VMC_Simple_Flux_Insufflation((ICOMETH_VMC_Simple_Flux)aData_Ventilation_Meca, lData_Sortie_Ventilation);
                                    }
                                    aVMC_Simple_Flux_Insufflation.Ventil_Specifique_Soufflage_Collection.Add(aVentil_Specifique_Souffle);
                                }
                            }
                        }
                    }

                    if(aVMC_Simple_Flux_Extraction != null)
                    {
                        m_Ventilation_Mecanique_Collection.Add(aVMC_Simple_Flux_Extraction);
                    }

                
                    // Only the supply half receives the exchanger type, well synchronisation and
                    // Pch and Pfr; the input is cast to the concrete data class, so when a supply
                    // half exists the input must be a COMETH_Data_VMC_Simple_Flux.
                    if(aVMC_Simple_Flux_Insufflation != null)
                    {
                        m_Ventilation_Mecanique_Collection.Add(aVMC_Simple_Flux_Insufflation);
                        COMETH_Data_VMC_Simple_Flux lICOMETH_VMC_Simple_Flux = (COMETH_Data_VMC_Simple_Flux)aData_Ventilation_Meca;
                        aVMC_Simple_Flux_Insufflation.Type_eff_echangeur = lICOMETH_VMC_Simple_Flux.Type_eff_echangeur;
                        aVMC_Simple_Flux_Insufflation.Synchro_Surventil_Puits = lICOMETH_VMC_Simple_Flux.Synchro_Surventil_Puits;
                        aVMC_Simple_Flux_Insufflation.Pch = lICOMETH_VMC_Simple_Flux.Pch;
                        aVMC_Simple_Flux_Insufflation.Pfr = lICOMETH_VMC_Simple_Flux.Pfr;
                    }

                }

            #endregion

                else if(aData_Ventilation_Meca is ICOMETH_VMC_Double_Flux)
                {
                // A single double-flux engine collects both extraction and supply terminals; it is
                // created on whichever kind matches first, with the zone as parent, and the cast
                // of the output record relies on the Lorvolia choice made above.
                COMETH_VMC_Double_Flux aVMC_Double_Flux = null;
                foreach(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in allGroupes_Collection)
                {
                    if(!aCOMETH_Groupe.Is_Hall_Virtuel)
                    {
                        foreach(IMoteur_Ventil_Specifique_Repris aVentil_Specifique_Repris in aCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                        {
                            if(aData_Ventilation_Meca.Index == aVentil_Specifique_Repris.Index_Systeme_Mecanique)
                            {
                                if(aVMC_Double_Flux == null)
                                {
                                    aVMC_Double_Flux = new COMETH_VMC_Double_Flux((ICOMETH_VMC_Double_Flux)aData_Ventilation_Meca, (COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)lData_Sortie_Ventilation);
                                    aVMC_Double_Flux.ParentZone = this;
                                }
                                aVMC_Double_Flux.Ventil_Specifique_Repris_Collection.Add(aVentil_Specifique_Repris);
                            }
                        }

                        foreach(IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                        {
                            if(aData_Ventilation_Meca.Index == aCOMETH_Ventil_Specifique_Souffle.Index_Systeme_Mecanique)
                            {
                                if(aVMC_Double_Flux == null)
                                {
                                    aVMC_Double_Flux = new COMETH_VMC_Double_Flux((ICOMETH_VMC_Double_Flux)aData_Ventilation_Meca, (COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)lData_Sortie_Ventilation);
                                    aVMC_Double_Flux.ParentZone = this;
                                }
                                aVMC_Double_Flux.Ventil_Specifique_Soufflage_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                            }
                        }
                    }
                }

                    // The engine is null only when no terminal of either kind matched; the next
                    // test rejects an engine without any supply terminal, so a unit passes with
                    // supply terminals alone.
                    if(aVMC_Double_Flux == null)
                    {
                        throw new SimulationException("Une double flux a été créé sans conduit + bouche de repris.");
                    }

                    if(aVMC_Double_Flux.Ventil_Specifique_Soufflage_Collection.Count == 0)
                    {
                        throw new SimulationException("Une double flux a été créé sans conduit + bouche de soufflage.");
                    }

                    // Parameters are copied from the concrete data class, and the adiabatic
                    // cooling consistency check runs before the engine joins the zone collection.
                    COMETH_Data_VMC_Double_Flux lICOMETH_VMC_Double_Flux = (COMETH_Data_VMC_Double_Flux)aData_Ventilation_Meca;
                    aVMC_Double_Flux.Type_eff_echangeur = lICOMETH_VMC_Double_Flux.Type_eff_echangeur;
                    aVMC_Double_Flux.Pch = lICOMETH_VMC_Double_Flux.Pch;
                    aVMC_Double_Flux.Pfr = lICOMETH_VMC_Double_Flux.Pfr;
                    aVMC_Double_Flux.Synchro_Surventil_Puits = lICOMETH_VMC_Double_Flux.Synchro_Surventil_Puits;
                    aVMC_Double_Flux.Check_Coherence_Rafraichissement_Adiab();                    
                    m_Ventilation_Mecanique_Collection.Add(aVMC_Double_Flux);
                
                }

            #region Cfe
                else if(aData_Ventilation_Meca is ICOMETH_Centrale_Double_Flux_DAC lICOMETH_Centrale_Double_Flux_DAC)
                {
                    // A DAC unit is created only by a matching extraction terminal, and a group's
                    // supply terminals are scanned only once the unit exists, so groups enumerated
                    // before the first group with a matching extraction add no supply terminal.
                    // The served-group list gains a group once per qualifying terminal, so a group
                    // can appear more than once.
                    COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Centrale_Double_Flux_DAC lCOMETH_Centrale_Double_Flux_DAC = null;
                    COMETH.Moteur.Bat.Groupe.COMETH_Groupe_Collection lCOMETH_Groupe_Collection = new COMETH.Moteur.Bat.Groupe.COMETH_Groupe_Collection();
                    foreach(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in allGroupes_Collection)
                    {
                        if(!aCOMETH_Groupe.Is_Hall_Virtuel)
                        {
                            foreach(IMoteur_Ventil_Specifique_Repris aVentil_Specifique_Repris in aCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                            {
                                if(lICOMETH_Centrale_Double_Flux_DAC.Index == aVentil_Specifique_Repris.Index_Systeme_Mecanique)
                                {
                                    if(lCOMETH_Centrale_Double_Flux_DAC == null)
                                    {
                                        lCOMETH_Centrale_Double_Flux_DAC = new COMETH_Centrale_Double_Flux_DAC(lICOMETH_Centrale_Double_Flux_DAC, (COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)lData_Sortie_Ventilation);
                                        lCOMETH_Centrale_Double_Flux_DAC.ParentZone = this;
                                    }
                                    // Emitter-type extraction terminals and DAV supply terminals
                                    // mark their group as served.
                                    if(aVentil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_Emetteur)
                                    {
                                        lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);
                                    }
                                    lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Repris_Collection.Add(aVentil_Specifique_Repris);
                                }
                            }

                            if(lCOMETH_Centrale_Double_Flux_DAC != null)
                            {
                                foreach(IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                                {
                                    if(lICOMETH_Centrale_Double_Flux_DAC.Index == aCOMETH_Ventil_Specifique_Souffle.Index_Systeme_Mecanique)
                                    {
                                        if(aCOMETH_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_DAV)
                                        {
                                            lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);
                                        }
                                        lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Soufflage_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                                    }
                                }
                            }
                        }
                    }

                    if(lCOMETH_Centrale_Double_Flux_DAC == null)
                    {
                        throw new SimulationException("Une CTA DAC a été créé sans conduit + bouche de repris.");
                    }

                    // Every DAV extraction and DAV supply terminal of the unit receives the same
                    // served-group collection instance.
                    foreach(IMoteur_Ventil_Specifique_Repris aMoteur_Ventil_Specifique_Repris in lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Repris_Collection)
                    {
                        if(aMoteur_Ventil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_DAV aCOMETH_Ventil_Specifique_Repris_DAV)
                        {
                            aCOMETH_Ventil_Specifique_Repris_DAV.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }

                    foreach(IMoteur_Ventil_Specifique_Souffle aIMoteur_Ventil_Specifique_Souffle in lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Soufflage_Collection)
                    {
                        if(aIMoteur_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_DAV aCOMETH_Ventil_Specifique_Souffle_DAV)
                        {
                            aCOMETH_Ventil_Specifique_Souffle_DAV.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }

                    // The supply check comes after the group lists are assigned, so a unit
                    // rejected here has already set its terminals' Groupe_List.
                    if(lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Soufflage_Collection.Count == 0)
                    {
                        throw new SimulationException("Une CTA DAC a été créé sans conduit + bouche de soufflage.");
                    }

                    COMETH_Data_Centrale_Double_Flux_DAC lICOMETH_VMC_Double_Flux = (COMETH_Data_Centrale_Double_Flux_DAC)aData_Ventilation_Meca;
                    lCOMETH_Centrale_Double_Flux_DAC.Type_eff_echangeur = lICOMETH_VMC_Double_Flux.Type_eff_echangeur;
                    lCOMETH_Centrale_Double_Flux_DAC.Pch = lICOMETH_VMC_Double_Flux.Pch;
                    lCOMETH_Centrale_Double_Flux_DAC.Pfr = lICOMETH_VMC_Double_Flux.Pfr;
                    lCOMETH_Centrale_Double_Flux_DAC.Synchro_Surventil_Puits = lICOMETH_VMC_Double_Flux.Synchro_Surventil_Puits;
                    lCOMETH_Centrale_Double_Flux_DAC.Check_Coherence_Rafraichissement_Adiab();
                    // Ivent shares the zone's ventilation index array with the unit by reference.
                    lCOMETH_Centrale_Double_Flux_DAC.Ivent = m_Ind_Vent;
                    m_Ventilation_Mecanique_Collection.Add(lCOMETH_Centrale_Double_Flux_DAC);
                }
                else if(aData_Ventilation_Meca is ICOMETH_Centrale_Double_Flux_DAV lICOMETH_Centrale_Double_Flux_DAV)
                {
                    // Built like the DAC branch, except that served groups are marked by DAV
                    // extraction and DAV supply terminals and no adiabatic cooling check runs
                    // before the unit joins the zone collection.
                    COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Centrale_Double_Flux_DAV lCOMETH_Centrale_Double_Flux_DAV = null;
                    COMETH.Moteur.Bat.Groupe.COMETH_Groupe_Collection lCOMETH_Groupe_Collection = new COMETH.Moteur.Bat.Groupe.COMETH_Groupe_Collection();
                    foreach(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in allGroupes_Collection)
                    {
                        if(!aCOMETH_Groupe.Is_Hall_Virtuel)
                        {
                            foreach(IMoteur_Ventil_Specifique_Repris aVentil_Specifique_Repris in aCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                            {
                                if(lICOMETH_Centrale_Double_Flux_DAV.Index == aVentil_Specifique_Repris.Index_Systeme_Mecanique)
                                {
                                    if(lCOMETH_Centrale_Double_Flux_DAV == null)
                                    {
                                        lCOMETH_Centrale_Double_Flux_DAV = new COMETH_Centrale_Double_Flux_DAV(lICOMETH_Centrale_Double_Flux_DAV, (COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)lData_Sortie_Ventilation);
                                        lCOMETH_Centrale_Double_Flux_DAV.ParentZone = this;
                                    }
                                    if(aVentil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_DAV)
                                    {
                                        lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);

                                    }
                                    lCOMETH_Centrale_Double_Flux_DAV.Ventil_Specifique_Repris_Collection.Add(aVentil_Specifique_Repris);
                                }
                            }

                            if(lCOMETH_Centrale_Double_Flux_DAV != null)
                            {
                                foreach(IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                                {
                                    if(lICOMETH_Centrale_Double_Flux_DAV.Index == aCOMETH_Ventil_Specifique_Souffle.Index_Systeme_Mecanique)
                                    {
                                        if(aCOMETH_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_DAV)
                                        {
                                            lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);

                                        }
                                        lCOMETH_Centrale_Double_Flux_DAV.Ventil_Specifique_Soufflage_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                                    }
                                }
                            }


                        }
                    }

                    if(lCOMETH_Centrale_Double_Flux_DAV == null)
                    {
                        throw new SimulationException("Une CTA DAV a été créé sans conduit + bouche de repris.");
                    }

                    foreach(IMoteur_Ventil_Specifique_Repris aMoteur_Ventil_Specifique_Repris in lCOMETH_Centrale_Double_Flux_DAV.Ventil_Specifique_Repris_Collection)
                    {
                        if(aMoteur_Ventil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_DAV aICOMETH_Ventil_Specifique_Repris_DAV)
                        {
                            aICOMETH_Ventil_Specifique_Repris_DAV.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }

                    foreach(IMoteur_Ventil_Specifique_Souffle aIMoteur_Ventil_Specifique_Souffle in lCOMETH_Centrale_Double_Flux_DAV.Ventil_Specifique_Soufflage_Collection)
                    {
                        if(aIMoteur_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_DAV aICOMETH_Ventil_Specifique_Souffle_DAV)
                        {
                            aICOMETH_Ventil_Specifique_Souffle_DAV.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }

                    if(lCOMETH_Centrale_Double_Flux_DAV.Ventil_Specifique_Soufflage_Collection.Count == 0)
                    {
                        throw new SimulationException("Une CTA DAV a été créé sans conduit + bouche de soufflage.");
                    }

                    COMETH_Data_Centrale_Double_Flux_DAV lICOMETH_VMC_Double_Flux = (COMETH_Data_Centrale_Double_Flux_DAV)aData_Ventilation_Meca;
                    lCOMETH_Centrale_Double_Flux_DAV.Type_eff_echangeur = lICOMETH_VMC_Double_Flux.Type_eff_echangeur;
                    lCOMETH_Centrale_Double_Flux_DAV.Pch = lICOMETH_VMC_Double_Flux.Pch;
                    lCOMETH_Centrale_Double_Flux_DAV.Pfr = lICOMETH_VMC_Double_Flux.Pfr;
                    lCOMETH_Centrale_Double_Flux_DAV.Synchro_Surventil_Puits = lICOMETH_VMC_Double_Flux.Synchro_Surventil_Puits;
                    lCOMETH_Centrale_Double_Flux_DAV.Ivent = m_Ind_Vent;
                    m_Ventilation_Mecanique_Collection.Add(lCOMETH_Centrale_Double_Flux_DAV);
                }

                else if (aData_Ventilation_Meca is IData_Ventilation_Mecanique_Extension extentionVentilationMec)
                {
                    // Extension units are created through ExtensionsManager on the first matching
                    // terminal of either kind and receive the output record chosen above. Groups
                    // are marked by emitter terminals, and supply terminals are scanned in every
                    // group whether or not the unit already exists.
                    IMoteur_Ventilation_Mecanique aMoteur_Ventilation_Mecanique = null;
                    COMETH_Groupe_Collection lCOMETH_Groupe_Collection = new COMETH_Groupe_Collection();
                    foreach (COMETH.Moteur.Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in allGroupes_Collection)
                    {
                        if (!aCOMETH_Groupe.Is_Hall_Virtuel)
                        {
                            foreach (IMoteur_Ventil_Specifique_Repris aVentil_Specifique_Repris in aCOMETH_Groupe.Ventil_Specifique_Repris_Collection)
                            {
                                if (extentionVentilationMec.Index == aVentil_Specifique_Repris.Index_Systeme_Mecanique)
                                {
                                    if (aMoteur_Ventilation_Mecanique == null)
                                    {
                                        aMoteur_Ventilation_Mecanique = this.ExtensionsManager.AjouteVentilationMecaniqueAuMoteur(aData_Ventilation_Meca as IData_Ventilation_Mecanique_Extension, lData_Sortie_Ventilation);
                                    }
                                    if (aVentil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_Emetteur)
                                    {
                                        lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);
                                    }
                                    aMoteur_Ventilation_Mecanique.Ventil_Specifique_Repris_Collection.Add(aVentil_Specifique_Repris);
                                }
                            }

                            foreach (IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aCOMETH_Groupe.Ventil_Specifique_Souffle_Collection)
                            {
                                if (extentionVentilationMec.Index == aCOMETH_Ventil_Specifique_Souffle.Index_Systeme_Mecanique)
                                {
                                    if (aMoteur_Ventilation_Mecanique == null)
                                    {
                                        aMoteur_Ventilation_Mecanique = this.ExtensionsManager.AjouteVentilationMecaniqueAuMoteur(aData_Ventilation_Meca as IData_Ventilation_Mecanique_Extension, lData_Sortie_Ventilation);
                                    }
                                    if (aCOMETH_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_Emetteur)
                                    {
                                        lCOMETH_Groupe_Collection.Add(aCOMETH_Groupe);
                                    }
                                    aMoteur_Ventilation_Mecanique.Ventil_Specifique_Soufflage_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                                }
                            }
                        }
                    }


                    // The unit is null only when no terminal of either kind matched, which aborts
                    // the setup.
                    if (aMoteur_Ventilation_Mecanique == null)
                    {
                        throw new SimulationException("Une Ventilation mécanique (developpée en E.D) a été créé sans conduit + bouche de repris.");
                    }

                    #region Groupe DAC/DAV

                    // Emitter terminals receive the shared served-group list before the unit's
                    // Initialise runs, so the extension starts with its terminals and group lists
                    // already wired.
                    foreach (IMoteur_Ventil_Specifique_Repris aMoteur_Ventil_Specifique_Repris in aMoteur_Ventilation_Mecanique.Ventil_Specifique_Repris_Collection)
                    {
                        if (aMoteur_Ventil_Specifique_Repris is COMETH_Ventil_Specifique_Repris_Emetteur aVentil_Specifique_Repris_Emetteur)
                        {
                            aVentil_Specifique_Repris_Emetteur.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }

                    foreach (IMoteur_Ventil_Specifique_Souffle aIMoteur_Ventil_Specifique_Souffle in aMoteur_Ventilation_Mecanique.Ventil_Specifique_Soufflage_Collection)
                    {
                        if (aIMoteur_Ventil_Specifique_Souffle is COMETH_Ventil_Specifique_Souffle_Emetteur aVentil_Specifique_Souffle_Emetteur)
                        {
                            aVentil_Specifique_Souffle_Emetteur.Groupe_List = lCOMETH_Groupe_Collection;
                        }
                    }
                    (aMoteur_Ventilation_Mecanique as IMoteur_Extension).Initialise();

                    #endregion

                    // Inputs marked IRT_Data_Ventil_Meca_Partie_I are built, wired and initialised
                    // but left out of the zone collection, so the hourly handlers and well linking
                    // never reach them.
                    aMoteur_Ventilation_Mecanique.Ivent = m_Ind_Vent;
                    if (!(aData_Ventilation_Meca is IRT_Data_Ventil_Meca_Partie_I))
                    { 
                        m_Ventilation_Mecanique_Collection.Add(aMoteur_Ventilation_Mecanique);
                    }
                }

            #endregion

            }

            // Abonnement au cadenceur
            if(!m_Groupe_Collection[m_Groupe_Collection.Count-1].Is_Hall_Virtuel)
            {
                // The hourly handlers hang on the last group, or on the one before it when the
                // last is the virtual hall appended by Transfert_Data. This block sits inside the
                // enumerator test, so with a null mechanical enumerator no handler is attached and
                // the wells built below are never run.
                m_Groupe_Collection[m_Groupe_Collection.Count-1].OnNewHour_Zone_Ventil_Meca += new EventHandler(Zone_OnNewHour_Ven_Meca);
                m_Groupe_Collection[m_Groupe_Collection.Count-1].OnEndHour_Zone_Ventil_Meca += new EventHandler(Zone_OnEndHour_Ven_Meca);
            }
            else
            {
                m_Groupe_Collection[m_Groupe_Collection.Count-2].OnNewHour_Zone_Ventil_Meca += new EventHandler(Zone_OnNewHour_Ven_Meca);
                m_Groupe_Collection[m_Groupe_Collection.Count-2].OnEndHour_Zone_Ventil_Meca +=new EventHandler(Zone_OnEndHour_Ven_Meca);
            }
            }

            #endregion

            #region Puits Hydraulique


            // Wells are linked after all mechanical units exist, because matching uses each unit's
            // Id_Puits_Hydraulique; every well gets an output record, but only wells matched by at
            // least one unit enter m_Puits_Hydraulique_Collection and are run hourly.
            IEnumerator<COMETH.Data.Entree.Ven.Data_Puits_Hydraulique.COMETH_Data_Puits_Hydraulique> lPuits_Hydraulique_Iterator = aZone.IPuits_Hydraulique_Iterator;
            while (lPuits_Hydraulique_Iterator.MoveNext())
            {
                COMETH.Data.Entree.Ven.Data_Puits_Hydraulique.COMETH_Data_Puits_Hydraulique aPuits_Hydraulique = lPuits_Hydraulique_Iterator.Current;
                COMETH_Data_Sortie_Puits_Hydraulique lData_Sortie_Puits_Hydraulique = null;

                lData_Sortie_Puits_Hydraulique = new COMETH_Data_Sortie_Puits_Hydraulique();

                m_Data_Sortie_Zone.Data_Puits_Hydraulique_Sortie_Collection.Add(lData_Sortie_Puits_Hydraulique);

                Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique aCOMETH_Puits_Hydraulique = new Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique(aPuits_Hydraulique, lData_Sortie_Puits_Hydraulique);

                // The well is added to the zone collection once per matching unit: a well named by
                // two units appears twice and runs twice in each pass of the hourly handlers.
                foreach (COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Base_Ventilation_Mecanique aVentilation_Mecanique in m_Ventilation_Mecanique_Collection)
                {
                    if (aVentilation_Mecanique is COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_VMC_Simple_Flux_Insufflation)
                    {
                        if (((COMETH_VMC_Simple_Flux_Insufflation)aVentilation_Mecanique).Id_Puits_Hydraulique == aCOMETH_Puits_Hydraulique.Index)
                        {
                            ((COMETH_VMC_Simple_Flux_Insufflation)aVentilation_Mecanique).Puits_Hydraulique = aCOMETH_Puits_Hydraulique;
                            aCOMETH_Puits_Hydraulique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);

                            m_Puits_Hydraulique_Collection.Add(aCOMETH_Puits_Hydraulique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_VMC_Double_Flux)
                    {
                        if (((COMETH_VMC_Double_Flux)aVentilation_Mecanique).Id_Puits_Hydraulique == aCOMETH_Puits_Hydraulique.Index)
                        {
                            ((COMETH_VMC_Double_Flux)aVentilation_Mecanique).Puits_Hydraulique = aCOMETH_Puits_Hydraulique;
                            aCOMETH_Puits_Hydraulique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);

                            m_Puits_Hydraulique_Collection.Add(aCOMETH_Puits_Hydraulique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH_Centrale_Double_Flux_DAC lCOMETH_Centrale_Double_Flux_DAC)
                    {
                        if (lCOMETH_Centrale_Double_Flux_DAC.Id_Puits_Hydraulique == aCOMETH_Puits_Hydraulique.Index)
                        {
                            lCOMETH_Centrale_Double_Flux_DAC.Puits_Hydraulique = aCOMETH_Puits_Hydraulique;
                            aCOMETH_Puits_Hydraulique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);

                            m_Puits_Hydraulique_Collection.Add(aCOMETH_Puits_Hydraulique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH_Centrale_Double_Flux_DAV lCOMETH_Centrale_Double_Flux_DAV)
                    {
                        if (lCOMETH_Centrale_Double_Flux_DAV.Id_Puits_Hydraulique == aCOMETH_Puits_Hydraulique.Index)
                        {
                            lCOMETH_Centrale_Double_Flux_DAV.Puits_Hydraulique = aCOMETH_Puits_Hydraulique;
                            aCOMETH_Puits_Hydraulique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);

                            m_Puits_Hydraulique_Collection.Add(aCOMETH_Puits_Hydraulique);
                        }
                    }
                }

                // Stop temperatures and management type are copied after linking, whether or not
                // any unit matched.
                aCOMETH_Puits_Hydraulique.Theta_ext_arret_PH_hiver = aPuits_Hydraulique.Theta_ext_arret_PH_hiver;
                aCOMETH_Puits_Hydraulique.Theta_ext_arret_PH_ete = aPuits_Hydraulique.Theta_ext_arret_PH_ete;
                aCOMETH_Puits_Hydraulique.Type_gestion_PH = aPuits_Hydraulique.Type_gestion_PH;
            }
            #endregion
            #region Puits Climatique


            // Linking follows the hydraulic rules; in addition the well collects the supply
            // terminals of each matched unit.
            IEnumerator<COMETH.Moteur.Ven.Puits_Climatique.ICOMETH_Puits_Climatique> lPuits_Climatique_Iterator = aZone.IPuits_Climatique_Iterator;
            while (lPuits_Climatique_Iterator.MoveNext())
            {
                COMETH.Moteur.Ven.Puits_Climatique.ICOMETH_Puits_Climatique aPuits_Climatique = lPuits_Climatique_Iterator.Current;
                COMETH_Data_Sortie_Puits_Climatique lData_Sortie_Puits_Climatique = null;

                lData_Sortie_Puits_Climatique = new COMETH.Data.Sortie.Ven.Data_Puits_Climatique.COMETH_Data_Sortie_Puits_Climatique();

                m_Data_Sortie_Zone.Data_Puits_Climatique_Sortie_Collection.Add(lData_Sortie_Puits_Climatique);

                Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique aCOMETH_Puits_Climatique = new Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique(aPuits_Climatique, lData_Sortie_Puits_Climatique);

                // This loop iterates over the interface, so extension units are visited too, but
                // only the four concrete unit types can match.
                foreach (IMoteur_Ventilation_Mecanique aVentilation_Mecanique in m_Ventilation_Mecanique_Collection)
                {
                    if (aVentilation_Mecanique is COMETH_VMC_Simple_Flux_Insufflation)
                    {
                        if (((COMETH_VMC_Simple_Flux_Insufflation)aVentilation_Mecanique).Id_Puits_Climatique == aCOMETH_Puits_Climatique.Index)
                        {
                            aCOMETH_Puits_Climatique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);
                            ((COMETH_VMC_Simple_Flux_Insufflation)aVentilation_Mecanique).Puits_Climatique = aCOMETH_Puits_Climatique;
                            foreach (IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aVentilation_Mecanique.Ventil_Specifique_Soufflage_Collection)
                            {
                                aCOMETH_Puits_Climatique.Ventil_Specifique_Souffle_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                            }
                            m_Puits_Climatique_Collection.Add(aCOMETH_Puits_Climatique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_VMC_Double_Flux)
                    {
                        if (((COMETH_VMC_Double_Flux)aVentilation_Mecanique).Id_Puits_Climatique == aCOMETH_Puits_Climatique.Index)
                        {
                            aCOMETH_Puits_Climatique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);
                            ((COMETH_VMC_Double_Flux)aVentilation_Mecanique).Puits_Climatique = aCOMETH_Puits_Climatique;
                            foreach (IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aVentilation_Mecanique.Ventil_Specifique_Soufflage_Collection)
                            {
                                aCOMETH_Puits_Climatique.Ventil_Specifique_Souffle_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                            }
                            m_Puits_Climatique_Collection.Add(aCOMETH_Puits_Climatique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH_Centrale_Double_Flux_DAC lCOMETH_Centrale_Double_Flux_DAC)
                    {
                        if (lCOMETH_Centrale_Double_Flux_DAC.Id_Puits_Climatique == aCOMETH_Puits_Climatique.Index)
                        {
                            aCOMETH_Puits_Climatique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);
                            lCOMETH_Centrale_Double_Flux_DAC.Puits_Climatique = aCOMETH_Puits_Climatique;
                            // A DAC contributes only its Ventil_Specifique_Soufflage_AN terminal
                            // to the well, not its whole supply list.
                            aCOMETH_Puits_Climatique.Ventil_Specifique_Souffle_Collection.Add(lCOMETH_Centrale_Double_Flux_DAC.Ventil_Specifique_Soufflage_AN);
                            m_Puits_Climatique_Collection.Add(aCOMETH_Puits_Climatique);
                        }
                    }
                    else if (aVentilation_Mecanique is COMETH_Centrale_Double_Flux_DAV lCOMETH_Centrale_Double_Flux_DAV)
                    {
                        if (lCOMETH_Centrale_Double_Flux_DAV.Id_Puits_Climatique == aCOMETH_Puits_Climatique.Index)
                        {
                            aCOMETH_Puits_Climatique.Ventilation_Mecanique_Collection.Add(aVentilation_Mecanique);
                            lCOMETH_Centrale_Double_Flux_DAV.Puits_Climatique = aCOMETH_Puits_Climatique;
                            foreach (IMoteur_Ventil_Specifique_Souffle aCOMETH_Ventil_Specifique_Souffle in aVentilation_Mecanique.Ventil_Specifique_Soufflage_Collection)
                            {
                                aCOMETH_Puits_Climatique.Ventil_Specifique_Souffle_Collection.Add(aCOMETH_Ventil_Specifique_Souffle);
                            }
                            m_Puits_Climatique_Collection.Add(aCOMETH_Puits_Climatique);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs both wall-surface sums and caches them behind O_AT_z and O_AT_Perm_z;
        /// Transfert_Data calls it once group data is loaded.
        /// </summary>
        public void Calcul_Surfaces_Zone()
        {
            Calcul_Surface_Parois_Dep_Zone();
            Calcul_Surface_Parois_Dep_Plancher_Bas_Zone();
        }

        /// <summary>
        /// Méthode de Calcul_Surface_Parois_Dep_Zone
        /// </summary>
        /// <returns></returns>
        public double Calcul_Surface_Parois_Dep_Zone()
        {
            m_O_AT_z = m_Groupe_Collection.Calcul_Surface_Parois_Dep_Groupes();
            return m_O_AT_z;
        }
        /// <summary>
        /// Méthode de Calcul_Surface_Parois_Dep_Plancher_Bas_Zone
        /// </summary>
        /// <returns></returns>
        public double Calcul_Surface_Parois_Dep_Plancher_Bas_Zone()
        {
            m_O_AT_Perm_z = m_Groupe_Collection.Calcul_Surface_Parois_Dep_Plancher_Bas_Groupes();
            return m_O_AT_Perm_z;
        }

        /// <summary>
        /// Methode Calcul_Surface_Utile_Zone
        /// </summary>
        /// <returns></returns>
        public double Calcul_Surface_Utile_Zone()
        {
            // The surface methods here delegate to the group collection without caching, so each
            // result reflects the groups at call time.
            return m_Groupe_Collection.Calcul_Surface_Utile_Groupes();
        }

        public double Calcul_Surface_Baies_Sud_Zone()
        {
            return m_Groupe_Collection.Calcul_Surface_Baies_Sud_Groupes();
        }

        /// <summary>
        /// Methode Calcul_Total_Surface_Baies_Vitree_Zone
        /// </summary>
        /// <returns></returns>
        public double Calcul_Total_Surface_Baies_Vitree_Zone()
        {
            // Summed group by group, the virtual hall included; with no groups the total is 0.
            double lTotalSurfaceBaieVitree = 0;
            foreach (COMETH_Groupe aGroupe in m_Groupe_Collection)
            {
                lTotalSurfaceBaieVitree += aGroupe.Calcul_Total_Surface_Baies_Vitree();
            }
            return lTotalSurfaceBaieVitree;
        }

        /// <summary>
        /// Methode Calcul_Total_Surface_Parois_Zone
        /// </summary>
        /// <returns></returns>
        public double Calcul_Total_Surface_Parois_Zone()
        {
            return m_Groupe_Collection.Calcul_Total_Surface_Parois_Groupes();
        }

        public double Calcul_Longueur_Total_Zone()
        {
            return m_Groupe_Collection.Calcul_Longueur_Total_Groupes();
        }

        /// <summary>
        /// Goes through the public property, so a collection assigned by the setter is the one
        /// initialised.
        /// </summary>
        public void Init_Conso_Gr()
        {
            Groupe_Collection.Init_Conso();
        }

        /// <summary>
        /// Handler subscribed in Transfert_Data: natural hybrid ventilations run with the Pib value
        /// held before this call, then Calcul_Pib is handed that same value together with the event
        /// sender.
        /// </summary>
        public void aCalcul_PibEvent(COMETH.Moteur.Event_Raiser.COMETH_Event_Raiser aSender)
        {
            Calcul_Ventilation_Naturelle_Hybride();
            m_Calcul_Ventil.Calcul_Pib(m_Calcul_Ventil.Pib, aSender);
        }

        /// <summary>
        /// Subscribed to the last real group's new-hour event. Wells run before the units' Init and
        /// again after it, and the units' Run comes last, so the final well computation of this
        /// phase precedes Run.
        /// </summary>
        private void Zone_OnNewHour_Ven_Meca(object sender, EventArgs e)
        {
            foreach (COMETH_Puits_Hydraulique aCOMETH_Puits_Hydraulique in m_Puits_Hydraulique_Collection)
            {
                aCOMETH_Puits_Hydraulique.Run_Puits_Hydraulique();
            }

            foreach (Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique aCOMETH_Puits_Climatique in m_Puits_Climatique_Collection)
            {
                aCOMETH_Puits_Climatique.Run();
            }
            
            foreach (IMoteur_Ventilation_Mecanique aCOMETH_Base_Ventilation_Mecanique in m_Ventilation_Mecanique_Collection)
            {
                aCOMETH_Base_Ventilation_Mecanique.Init();
            }

            foreach (COMETH_Puits_Hydraulique aCOMETH_Puits_Hydraulique in m_Puits_Hydraulique_Collection)
            {
                aCOMETH_Puits_Hydraulique.Run_Puits_Hydraulique();
            }

            foreach (Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique aCOMETH_Puits_Climatique in m_Puits_Climatique_Collection)
            {
                aCOMETH_Puits_Climatique.Run();
            }


            foreach (IMoteur_Ventilation_Mecanique aCOMETH_Base_Ventilation_Mecanique in m_Ventilation_Mecanique_Collection)
            {
                aCOMETH_Base_Ventilation_Mecanique.Run();
            }
        }

        /// <summary>
        /// End-of-hour counterpart: units prepare their second part, climatic wells then run before
        /// hydraulic ones (the reverse of the new-hour order), and units finish with
        /// Run_PartieII_Run.
        /// </summary>
        private void Zone_OnEndHour_Ven_Meca(object sender, EventArgs e)
        {
            foreach (IMoteur_Ventilation_Mecanique lIMoteur_Ventilation_Mecanique in m_Ventilation_Mecanique_Collection)
            {
                lIMoteur_Ventilation_Mecanique.Run_PartieII_Init();
            }

            foreach (COMETH_Puits_Climatique lCOMETH_Puits_Climatique in m_Puits_Climatique_Collection)
            {
                lCOMETH_Puits_Climatique.Run();
            }

            foreach(COMETH_Puits_Hydraulique aCOMETH_Puits_Hydraulique in m_Puits_Hydraulique_Collection)
            {
                aCOMETH_Puits_Hydraulique.Run_Puits_Hydraulique();
            }

            foreach (IMoteur_Ventilation_Mecanique lIMoteur_Ventilation_Mecanique in m_Ventilation_Mecanique_Collection)
            {
                lIMoteur_Ventilation_Mecanique.Run_PartieII_Run();
            }
        }
        /// <summary>
        /// Runs each natural hybrid ventilation with the current Pib; within this class it is
        /// reached only through aCalcul_PibEvent.
        /// </summary>
        private void Calcul_Ventilation_Naturelle_Hybride()
        {
            foreach (Moteur.Ven.Ventilation_Naturelle_Hybride.COMETH_Ventilation_Naturelle_Hybride aVentilation_Naturelle_Hybride in m_Ventilation_Naturelle_Hybride_Collection)
            {
                aVentilation_Naturelle_Hybride.Run(m_Calcul_Ventil.Pib);
            }
        }

        /// <summary>
        /// Méthode de Bilan Energies Consommées Zone
        /// </summary>
        public void Bilan_Energies_Consommees(Moteur.Gen.Parking.COMETH_Parking_Collection Parking_Collection)
        {
            // Consumption balance for the current step; most results are added with +=, so calling
            // it twice for one step adds the group, parking and common-area shares twice.
            int lTsimul = Cadenceur.T_Simul.Valeur;

            #region Collecte des infos moteurs des groupes vers les data de sortie
            foreach (Bat.Groupe.COMETH_Groupe aCOMETH_Groupe in Groupe_Collection)
            {
                // Groups without an output record are skipped; each other group first fills its
                // own record, which the zone sums just below.
                if (aCOMETH_Groupe.Data_Sortie_Groupe != null)
                      {
                    // copie des sous collections des moteurs des groupes vers les data de sortie
                    aCOMETH_Groupe.Bilan_Energies_Consommees();
                }
            }
            #endregion
            // La totalité du mobilier est attribuée à la zone
            Data_Sortie_Zone.O_W_usages_mobiliers[lTsimul] = m_Typologie.Consommation_autres_equipements[lTsimul];

            //Injection des données de chaque groupe de la zone dans les data sortie
            Data_Sortie_Zone.Data_Sortie_Groupe_Collection.ForEach(sortie_groupe =>
            {
                //Consommations d'énergie finale
                sortie_groupe.O_Q_Cef[lTsimul].AddTo(Data_Sortie_Zone.O_Q_Cef[lTsimul]);

                //Consommation electrique des groupes
                sortie_groupe.O_Welec_Cons[lTsimul].AddTo(Data_Sortie_Zone.O_Welec_Cons[lTsimul]);

                //Eelec produite coge (Consommation COGE)
                Data_Sortie_Zone.O_Eelec_Prod_Coge[lTsimul] += sortie_groupe.O_Eelec_Prod_Coge[lTsimul];
            });

            // Each parking's lighting and ventilation electricity is shared by area, zone Az over
            // the summed Abat of all buildings in the project. Example: Az 500, total 2000 and 8
            // kWh of parking lighting add 8 × 500 / 2000 = 2 kWh to the Parking post. A zero total
            // makes the double division give infinity or NaN.
            foreach (Moteur.Gen.Parking.COMETH_Parking leCOMETH_Parking in Parking_Collection)
            {

                double lO_Asdp_Total = this.ParentProjet.Data_Sortie_Projet.Data_Sortie_Batiment_Collection.Sum(i => i.Abat);
                double lO_Az_Cumul = (double)this.m_Data_Sortie_Zone.Az;
                Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.Parking] += (leCOMETH_Parking.m_Data_Sortie_Parking.O_Wecl_parking[lTsimul] * lO_Az_Cumul / lO_Asdp_Total);
                Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.Parking] += (leCOMETH_Parking.m_Data_Sortie_Parking.O_Wvent_parking[lTsimul] * lO_Az_Cumul / lO_Asdp_Total);
            }

            // Common-area lighting goes to ParttiesCommunesInterieur, lifts and escalators are
            // added to the Parking post, and furniture use goes to PiecesVie.
            Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.ParttiesCommunesInterieur] += Data_Sortie_Zone.O_Wecl_parties_communes[lTsimul];
            Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.Parking] += Data_Sortie_Zone.O_Wascenseurs[lTsimul];
            Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.Parking] += Data_Sortie_Zone.O_Wescalators[lTsimul];
            Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.PiecesVie] += Data_Sortie_Zone.O_W_usages_mobiliers[lTsimul];

            // Sums every post except the last index into O_Welec_hors_mobilier; with Taille 6,
            // posts 0 to 4 are added. The all-uses total then adds the PiecesVie post on top of
            // that sum.
            for (int i = 0; i < Data_Sortie_Zone.O_Welec_Cons[lTsimul].Taille - 1; i++)
            {
                Data_Sortie_Zone.O_Welec_hors_mobilier[lTsimul] += Data_Sortie_Zone.O_Welec_Cons[lTsimul][i];
            }
            Data_Sortie_Zone.O_Welec_tous_usages[lTsimul] = Data_Sortie_Zone.O_Welec_hors_mobilier[lTsimul] + Data_Sortie_Zone.O_Welec_Cons[lTsimul][RT_TypesPosteConsommation.PiecesVie];
        }



        /// <summary>
        /// Méthode de Bilan des énergies importées et énergie autoproduite
        /// </summary>
        /// <param name="aTAP">Facteur d'autoproduction</param>
        /// <param name="aTAC">facteur d'autoconsomation</param>
        public void Bilan_Energies_Importees(double aTAP, double aTAC)
        {
            // Must follow Bilan_Energies_Consommees for the same step, since it reads O_Welec_Cons
            // and O_Eelec_Prod_Coge; aTAC scales PV and cogeneration production into their
            // self-consumed parts.
            int lTsimul = Cadenceur.T_Simul.Valeur;

            Data_Sortie_Zone.O_Eelec_Prod_PV_AC[lTsimul] = aTAC * (Data_Sortie_Zone.O_Eelec_Prod_PV[lTsimul]);
            Data_Sortie_Zone.O_Eelec_Prod_Coge_AC[lTsimul] = aTAC * (Data_Sortie_Zone.O_Eelec_Prod_Coge[lTsimul]);

            // Each post splits into a self-produced part, aTAP times consumption, and the imported
            // rest: 10 kWh with aTAP 0.3 gives 3 kWh self-produced and 7 kWh imported, so the two
            // always add back to the consumption.
            for (int i = 0; i < Data_Sortie_Zone.O_Welec_Cons[lTsimul].Taille; i++)
            {
                Data_Sortie_Zone.O_EF_Poste_Elec_AP[lTsimul][i] = Data_Sortie_Zone.O_Welec_Cons[lTsimul][i] * (aTAP);
                Data_Sortie_Zone.O_W_elec_imp[lTsimul][i] = Data_Sortie_Zone.O_Welec_Cons[lTsimul][i] - (Data_Sortie_Zone.O_EF_Poste_Elec_AP[lTsimul][i]);
            }

            // Totals are added onto whatever the cells hold, and they cover every post, including
            // the last index that O_Welec_hors_mobilier leaves out.
            for (int i = 0; i < Data_Sortie_Zone.O_Welec_Cons[lTsimul].Taille; i++)
            {
                //total électricité autoproduite 
                Data_Sortie_Zone.O_Welec_tous_usages_AP[lTsimul] += Data_Sortie_Zone.O_EF_Poste_Elec_AP[lTsimul][i];

                //total électricité importé
                Data_Sortie_Zone.O_Welec_tous_usages_IMP[lTsimul] += Data_Sortie_Zone.O_W_elec_imp[lTsimul][i];
            }
        }
        /// <summary>
        /// Méthode d'injection des data relatifs aux zones vers data_sortie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // End-of-hour handler attached in both constructors; it records the step index, the
            // occupancy index truncated to int, and the Pib held at the end of the hour.
            int lTsimul = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Zone.O_Tsimul[lTsimul] = lTsimul;
            m_Data_Sortie_Zone.O_Iocc_zone[lTsimul] = (int)m_Typologie.IndOccZone[lTsimul];

            #region Ventilation

            #region zone.Data_Sortie_Zone;

            m_Data_Sortie_Zone.O_Pib[lTsimul] = m_Calcul_Ventil.Pib;
            #endregion

            // C_Vent rows follow the order of the natural hybrid collection, so row i belongs to
            // the i-th ventilation and C_Vent needs at least as many rows as there are
            // ventilations.
            for (int i = 0; i < m_Ventilation_Naturelle_Hybride_Collection.Count; i++)
            {
                m_Data_Sortie_Zone.C_Vent[i][lTsimul] = m_Ventilation_Naturelle_Hybride_Collection[i].C_vent_Qv;
            }

            #region Calcul H_vent_Sensible

            // Ventilation heat coefficients are recorded only in the two REF 2020 modes and when
            // IMOIS is 2 or less; at other steps H_vent and H_v_def are left unchanged.
            if (this.Climat.Mode.Valeur == E_Mode_de_calcul.REF_Nationale_2020 || this.Climat.Mode.Valeur == E_Mode_de_calcul.REF_Locale_2020)
            {
                
                if ((int)Cadenceur.IMOIS.Valeur <= 2)
                {
                    foreach (IMoteur_Ventilation_Mecanique aVentilation_Mecanique in m_Ventilation_Mecanique_Collection)
                    {
                        m_Data_Sortie_Zone.H_vent[lTsimul] += aVentilation_Mecanique.H_vent;
                    }

                    foreach (COMETH_Groupe aGroupe in m_Groupe_Collection)
                    {
                        // For each group, the H_v_def values of its permeability elements are
                        // summed first and the absolute value of that sum is added: -3 and 1 give
                        // 2, not 4.
                        double lH_v_def = 0;
                        foreach (Ven.Entree_Air.I_COMETH_Transparence_Enveloppe lTransparence_Enveloppe in aGroupe.Transparence_Enveloppe_Collection)
                        {
                            if (lTransparence_Enveloppe is Moteur.Ven.Permeabilite.COMETH_Permeabilite)
                            {
                                lH_v_def += ((Moteur.Ven.Permeabilite.COMETH_Permeabilite)lTransparence_Enveloppe).H_v_def;
                            }
                        }
                        m_Data_Sortie_Zone.H_v_def[lTsimul]+= Math.Abs(lH_v_def);
                    }
                }
             }
            #endregion
            // Well electricity is summed over the zone collection, so a well listed for two units
            // contributes twice.
            foreach (COMETH_Puits_Hydraulique aCOMETH_Puits_Hydraulique in Puits_Hydraulique_Collection)
            {
                m_Data_Sortie_Zone.O_Wcirc_PH[lTsimul] += aCOMETH_Puits_Hydraulique.W_PH_elec;              
            }            

            #endregion

        }
        #endregion
    }
}
