/*
 * Models a PCAD set of decentralised storage tanks fed by a solar loop, as an abstract engine base
 * whose Run is supplied by derived classes. Transfert_Data builds one tank engine and one output
 * record per tank assembly. At the scheduler's initialisation event, Init prepares the tanks'
 * distribution engines and computes surface and storage-volume ratios. The protected hourly steps
 * then compute tank needs and need ratios per group, and Repartition_Conso splits the generator's
 * final energy among groups and broadcasts it. At each hour's end the ECS need ratios are written
 * to the output data.
 */
using COMETH.Data.Entree.Sto.Data_PCAD;
using COMETH.Data.Sortie;
using COMETH.Data.Sortie.Sto.Data_PCAD;
using COMETH.Exceptions;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Projet;
using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Sto.PCAD
{

    /// <summary>
    /// Holds per-group ratio dictionaries keyed by group index, shared by the initialisation and
    /// hourly steps, so a group must already have a key before any step reads or adds to it.
    /// </summary>
    internal abstract class COMETH_PCAD : COMETH_Objet
    {
        #region Events
        /// <summary>
        /// Carries one consumption matrix per group index, as filled by Repartition_Conso.
        /// </summary>
        public delegate void Broadcast_Conso(Dictionary<int, COMETH_Matrice_Consommation> aQ_cef);
        public event Broadcast_Conso Broadcast_Conso_PCAD;
        /// <summary>
        /// Raised by Send_Pertes_Solaires_Aux_Groupes with each ECS group's share of the solar loop
        /// losses.
        /// </summary>
        public event Broadcast_Pertes Broadcast_Pertes_PCAD_amb;
        #endregion

        #region Variables membres
        /// <summary>
        /// Passed to each tank's Transfert_Data for an individual PCAD and copied onto every tank
        /// at initialisation.
        /// </summary>
        protected int m_Pos_Gen;    // regulation

        protected E_Type_PCAD m_Type_PCAD;
        protected E_Type_Gestion_Chaud m_Type_Gest_Ch; // type de gestion Comptage ponctuel on par ECS
        protected double m_Theta_Wm_Ch;

        protected List<int> m_List_Gr_ECS;
        protected List<int> m_List_Gr_Chaud;

        /// <summary>
        /// Rebuilt on each call to Send_Pertes_Solaires_Aux_Groupes; the same dictionary instance
        /// is broadcast every time.
        /// </summary>
        protected Dictionary<int, double> m_Phi_gen_amb;

        /// <summary>
        /// Filled at initialisation and used as the fallback for the ECS need ratios when the total
        /// requested ECS need is zero.
        /// </summary>
        protected Dictionary<int, double> m_Rat_Surf_Gr_PCAD; // Ratio surfacique des groupes ECS 
        protected Dictionary<int, double> m_Rat_Surf_Gr_Ch_PCAD; // Ratio surfacique des groupes  Chaud
        protected Dictionary<int, double> m_Rat_Bes_Gr_PCAD; // Ratio Besoin des groupes ECS 
        protected Dictionary<int, double> m_Rat_Bes_Gr_Ch_PCAD; // Ratio Besoin des groupes Chaud
        /// <summary>
        /// Keyed by heating distribution index rather than group index; each value is that
        /// distribution's share of all heating distributions across every tank.
        /// </summary>
        private Dictionary<int, double> m_Rat_Bes_Gen_Ch;

        /// <summary>
        /// Keyed by tank index; each value is the tank's share of total stored volume, so the
        /// values sum to 1.
        /// </summary>
        protected Dictionary<int, double> m_Rat_PCAD; // Ratio entre PCAD si 2 assemblages par exemple

        /// <summary>
        /// Generator final energy that Repartition_Conso splits among groups; Init_Variables clears
        /// it.
        /// </summary>
        protected COMETH_Matrice_Consommation m_Q_Cef_Gen;
        protected COMETH_Matrice_Consommation m_Q_Cep;
        /// <summary>
        /// Created in Init for every ECS group; Repartition_Conso reads an entry for every group in
        /// both group lists.
        /// </summary>
        protected Dictionary<int, COMETH_Matrice_Consommation> m_Q_Cef_PCAD_gr;
        protected Dictionary<int, COMETH_Matrice_Consommation> m_Q_Cep_PCAD_gr;

        protected IMoteur_Boucle_Solaire m_Boucle_solaire;
        protected COMETH_Ballon_Decentralise_PCAD_Collection m_Ballon_Decentralise_PCAD_Collection;
        protected COMETH_Ballon_Centralise_PCAD m_Ballon_Centralise_PCAD;
        protected COMETH_Data_Sortie_PCAD m_Data_Sortie_PCAD;

        protected double m_Q_req_Ecs_Tot;
        protected double m_Q_req_Chaud_Tot;
        /// <summary>
        /// Set by Indicateur_Relance_Saison_Ch and read by
        /// Calcul_Temperatures_Fonctionnement_Appoint, so the indicator must run first to affect
        /// temperatures.
        /// </summary>
        private bool m_Irelance_Ch;
        public bool m_Aut_Ch;
        /// <summary>
        /// Holds the downstream heating temperature of the last tank that has a heating
        /// distribution.
        /// </summary>
        protected double m_Theta_aval_ch;
        #endregion

        #region Constructeur
        /// <summary>
        /// Copies the scalar settings first, then creates empty collections that Transfert_Data and
        /// Init fill later.
        /// </summary>
        protected COMETH_PCAD(ICOMETH_PCAD aPCAD, COMETH_Data_Sortie_PCAD aData_Sortie_PCAD, int aId_raccord_gnr)
        {
            m_Data_Sortie_PCAD = aData_Sortie_PCAD;
            Copy(aPCAD);

            m_List_Gr_ECS = new List<int>();
            m_List_Gr_Chaud = new List<int>();
            m_Phi_gen_amb = new Dictionary<int, double>();
            m_Rat_Surf_Gr_PCAD = new Dictionary<int, double>();
            m_Rat_Surf_Gr_Ch_PCAD = new Dictionary<int, double>();
            m_Rat_Bes_Gr_PCAD = new Dictionary<int, double>();
            m_Rat_Bes_Gr_Ch_PCAD = new Dictionary<int, double>();
            m_Rat_Bes_Gen_Ch = new Dictionary<int, double>();
            m_Rat_PCAD = new Dictionary<int, double>();
            m_Q_Cef_Gen = new COMETH_Matrice_Consommation();
            m_Q_Cep = new COMETH_Matrice_Consommation();
            m_Q_Cef_PCAD_gr = new Dictionary<int, COMETH_Matrice_Consommation>();
            m_Q_Cep_PCAD_gr = new Dictionary<int, COMETH_Matrice_Consommation>();
            m_Ballon_Decentralise_PCAD_Collection = new COMETH_Ballon_Decentralise_PCAD_Collection();

            // Hooks the engine to the scheduler: initialisation runs Init on tanks already added
            // by Transfert_Data, and each hour's end records the ECS need ratios.
            Cadenceur.OnInitialization += COMETH_PCAD_OnInitialization;
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
        }
        #endregion

        #region Propriétés
        public int Pos_Gen
        {
            get { return m_Pos_Gen; }
            set { m_Pos_Gen = value; }
        }
        public E_Type_PCAD Type_PCAD
        {
            get { return m_Type_PCAD; }
            set { m_Type_PCAD = value; }
        }
        public E_Type_Gestion_Chaud Type_Gest_Ch
        {
            get { return m_Type_Gest_Ch; }
            set { m_Type_Gest_Ch = value; }
        }

        public double Theta_Wm_Ch
        {
            get { return m_Theta_Wm_Ch; }
            set { m_Theta_Wm_Ch = value; }
        }
        public IMoteur_Boucle_Solaire Boucle_solaire
        {
            get { return m_Boucle_solaire; }
            set { m_Boucle_solaire = value; }
        }
        public COMETH_Ballon_Decentralise_PCAD_Collection Ballon_Decentralise_PCAD_Collection
        {
            get { return m_Ballon_Decentralise_PCAD_Collection; }
            set { m_Ballon_Decentralise_PCAD_Collection = value; }
        }
        public COMETH_Ballon_Centralise_PCAD Ballon_Centralise_PCAD
        {
            get { return m_Ballon_Centralise_PCAD; }
            set { m_Ballon_Centralise_PCAD = value; }
        }

        public Dictionary<int, double> Rat_Surf_Gr_PCAD { get { return m_Rat_Surf_Gr_PCAD; } }

        public List<int> List_Gr_ECS
        {
            get { return m_List_Gr_ECS; }
            set { m_List_Gr_ECS = value; }
        }

        public List<int> List_Gr_Chaud
        {
            get { return m_List_Gr_Chaud; }
            set { m_List_Gr_Chaud = value; }
        }

        public COMETH_Matrice_Consommation Q_Cef_Gen { get { return m_Q_Cef_Gen; } }
        #endregion

        #region Méthodes
        #region Méthodes privées
        /// <summary>
        /// Méthode permettant de copier les informations contenues dans l'interface ICOMETH_PCAD dans les membres de l'objet.
        /// </summary>
        /// <param name="aPCAD">Interface ICOMETH_PCAD</param>
        private void Copy(ICOMETH_PCAD aPCAD)
        {
            // Index comes from the input interface and becomes this engine's own index.
            Index = aPCAD.Index;
            m_Pos_Gen = aPCAD.Pos_Gen;
            m_Type_PCAD = aPCAD.Type_PCAD;
            m_Type_Gest_Ch = aPCAD.Type_Gest_Ch;
            m_Theta_Wm_Ch = aPCAD.Theta_Wm_Ch;
        }
        /// <summary>
        ///   <para>Methode permettant de transférer les différentes informations contenues dans le moteur PCAD DATA vers les moteurs PCAD</para>
        ///   <para>Le transfert des informations commence par les moteurs ballons décentralisés.</para>
        ///   <para>On vérifie le type et de l'interface de l'assemblage envoyé en paramètre pour lancer le bon transfert de données.</para>
        /// </summary>
        /// <param name="aPCAD">Moteur PCAD</param>
        /// <param name="aId_raccord_gnr">Raccord générateur</param>
        public virtual void Transfert_Data(ICOMETH_PCAD aPCAD, int aId_raccord_gnr)
        {
            // Transfert des ballons décentralisés
            var dballon = aPCAD.IAssemblage_Ballon_Decentralise_PCAD_Iterator;
            // Each assembly yields one output record and one tank engine, in iteration order.
            while (dballon.MoveNext())
            {
				COMETH_Data_Assemblage_Ballon_Decentralise_PCAD data_b;
                // Two kinds of assembly are accepted: a native data assembly is used as is, and
                // extension data is copied into a new native assembly; anything else throws.
                if (dballon.Current is COMETH_Data_Assemblage_Ballon_Decentralise_PCAD)
				{
                    data_b = dballon.Current as COMETH_Data_Assemblage_Ballon_Decentralise_PCAD;
                }
                else if (dballon.Current is IData_Ballon_Decentralise_Extension)
                {
                    data_b = new COMETH_Data_Assemblage_Ballon_Decentralise_PCAD();
                    data_b.Copy(dballon.Current);
                }
                else
                {
                    throw new SimulationException("L'assemblage PCAD n'est pas pris en charge");
                }
				// The output record takes the assembly's index and name, and its generator index
				// is the solar loop's index; it is registered before the tank engine that writes
				// to it is built.
				COMETH_Data_Sortie_Ballon_PCAD data_sortie_b = new COMETH_Data_Sortie_Ballon_PCAD();
				data_sortie_b.Index = data_b.Index;
				data_sortie_b.Data_Sortie_Generateur.Index = aPCAD.IBoucle_solaire.Index;
				data_sortie_b.Name = data_b.Name;
				m_Data_Sortie_PCAD.Data_Sortie_Ballon_Distribution_PCAD_Collection.Add(data_sortie_b);
				COMETH_Ballon_Decentralise_PCAD b;
                // The same type test picks the engine class; an extension tank also receives the
                // extension object that ExtensionsManager returns for the raw assembly.
                if (dballon.Current is COMETH_Data_Assemblage_Ballon_Decentralise_PCAD)
				{
					b = new COMETH_Ballon_Decentralise_PCAD(data_b, data_sortie_b, 0, aId_raccord_gnr);
                }
                else if (dballon.Current is IData_Ballon_Decentralise_Extension)
                {
                    b = new COMETH_Ballon_Decentralise_PCAD_Extension(data_b, data_sortie_b, 0, aId_raccord_gnr);
                    (b as COMETH_Ballon_Decentralise_PCAD_Extension).Extension = this.ExtensionsManager.AjouteBallonDecentralisePCADAuMoteur(dballon.Current);
                }
                else
                {
                    throw new SimulationException("Ce type d'assemblage n'est pas pris en charge");
                }

				// An individual PCAD passes its own generator position and a collective one passes
				// a fixed 1; for any other type, data transfer is skipped but the tank is still
				// added.
				if (m_Type_PCAD == E_Type_PCAD.Individuel)
					b.Transfert_Data(data_b, data_sortie_b, m_Pos_Gen, aId_raccord_gnr);
				else if (m_Type_PCAD == E_Type_PCAD.Collectif)
					b.Transfert_Data(data_b, data_sortie_b, 1, aId_raccord_gnr);

				m_Ballon_Decentralise_PCAD_Collection.Add(b);
			}           

		}
		/// <summary>
		/// Méthode permettant de récupérer les informations contenues dans les différents moteurs lors de l'événement 
		/// "OnInitialization de l'objet COMETH_PCAD".
		/// </summary>
		/// <param name="sender">Object sender</param>
		/// <param name="e">EventArgs</param>
		private void COMETH_PCAD_OnInitialization(object sender, EventArgs e)
        {
            // Init runs before the thermostat limits are set, because those limits read the ECS
            // distribution state that Init prepares.
            Init();

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
            {
                // The first thermostat's maximum ECS temperature is set to the first ECS
                // distribution's mean primary inlet temperature, so every tank needs at least one
                // of each.
                ballon.Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_ecs_max = ballon.Distribution_Intergroupe_ECS_Collection[0].theta_moy_prim_e;
                ballon.Pos_Gen = m_Pos_Gen;
            }
        }
        /// <summary>
        /// Methode d'initialisation. Les méthodes Init des moteurs DISTRIBUTION ECS et CHAUD sont appelées et permettent
        /// de récupérer les items nécessaires aux calculs. Sur les deux méthodes suivantes, les ratios des deux distributions sont 
        /// calculés.
        /// On rempli aussi le dictionnaire des matrices de consommations après les méthodes d'initialisation.
        /// </summary>
        private void Init()
        {
            // ECS distributions are always initialised; heating distributions only for tanks whose
            // generator works as Appoint or Appoint_ECS.
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
            {
                ballon.Distribution_Intergroupe_ECS_Collection.Init();
                if (ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Appoint || ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Appoint_ECS)
                    ballon.Distribution_Intergroupe_Chaud_Collection.Init();
            }
            // A collective PCAD also initialises the centralised tank's ECS distributions, so
            // m_Ballon_Centralise_PCAD must be set by then.
            if (m_Type_PCAD == E_Type_PCAD.Collectif)
                m_Ballon_Centralise_PCAD.Distribution_Intergroupe_ECS_Collection.Init();

            // The ECS surface ratios computed here later serve as the fallback in
            // Calcul_Ratio_Besoins_ECS.
            Calcul_Ratio_Repartition_Surfaciques_ECS();
            Calcul_Ratio_Repartition_Surfaciques_Chaud();
            Calcul_Ratio_Repartition_Ensemble();
            // Each ECS group gets empty final and primary energy matrices, and its index is
            // recorded in the output data.
            foreach (var item in m_List_Gr_ECS)
            {
                m_Q_Cef_PCAD_gr[item] = new COMETH_Matrice_Consommation();
                m_Q_Cep_PCAD_gr[item] = new COMETH_Matrice_Consommation();
                m_Data_Sortie_PCAD.O_List_Gr_Ecs.Add(item);
            }
        }
        /// <summary>
        /// Méthode permettant de calculer les ratios surfaciques ECS.
        /// On calcule aussi la surface des groupes ECS de chaque ballon. Cette surface et ce ratio sera utile 
        /// pour calculer le ratio de besoins ECS sur les moteurs Distribution ECS des ballons.
        /// </summary>
        private void Calcul_Ratio_Repartition_Surfaciques_ECS()
        {
            // Intialisation des ratios surfaciques de chaque groupe à 0
            double S_Gr_ECS_PCAD = 0; // Surface groupe ECS Total des PCAD
            // Keys are zeroed first so the later += works and a group served by several
            // distributions accumulates its shares.
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    foreach (var dist_couple_gr in dist.Dist_Second_ECS_Collection)
                        m_Rat_Surf_Gr_PCAD[dist_couple_gr.Groupe.Index] = 0;

            // Calculs des ratios surfaciques de chaque groupe
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    S_Gr_ECS_PCAD += dist.Adess_e;

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    foreach (var dist_couple_gr in dist.Dist_Second_ECS_Collection)
                    {
                        // The numerator is the group emitter area and the denominator the sum of
                        // the distributions' Adess_e; for example, with Adess_e totalling 100 and
                        // an emitter area of 30, the group gets 0.3.
                        m_Rat_Surf_Gr_PCAD[dist_couple_gr.Groupe.Index] += dist_couple_gr.Emetteur_ECS.Agr_em_e / S_Gr_ECS_PCAD;
                    }
        }
        /// <summary>
        /// Méthode permettant de calculer les ratios surfaciques pour le chauffage des ballons PCAD
        /// On calcule aussi la surface des groupes chauffage de chaque ballon. Cette surface et ce ratio sera utile 
        /// pour calculer le ratio de besoins chauffage sur les moteurs Distribution CHAUFFAGE des ballons.
        /// </summary>
        private void Calcul_Ratio_Repartition_Surfaciques_Chaud()
        {
            // Intialisation des ratios surfaciques de chaque groupe à 0
            double S_Gr_Ch_PCAD = 0; // Surface groupe chauffage Total des PCAD
            // Each group listed in a distribution's Rat_Bes_Gr is assigned that whole
            // distribution's area share, not scaled by its own ratio; with distributions of 60 and
            // 40, every group of the first gets 0.6, and a group under two distributions keeps the
            // last one assigned.
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                    S_Gr_Ch_PCAD += dist.Ges_Reg_Primaire_Chaud.Adess;

            // Calculs des ratios surfaciques de chaque groupe
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                    foreach (var c in dist.Ges_Reg_Primaire_Chaud.Rat_Bes_Gr)
                        m_Rat_Surf_Gr_Ch_PCAD[c.Key] = dist.Ges_Reg_Primaire_Chaud.Adess / S_Gr_Ch_PCAD;
        }
        /// <summary>
        /// Methode permettant de calculer les ratios des assemblages ballons (La somme des ratios des assemblages individuels doit etre egale a 1)
        /// </summary>
        private void Calcul_Ratio_Repartition_Ensemble()
        {
            // Each tank's stored volume is the volume at its thermostat layer z times its unit
            // count nb_sto_b.
            double S_Sto_Unit = 0; // Stockage total des ballons PCAD
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
            {
                int Pos_Br = ballon.Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z;
                S_Sto_Unit += ballon.Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[Pos_Br] * ballon.nb_sto_b;
            }

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
            {
                int Pos_Br = ballon.Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z;

                // For example, tank A at 0.2 × 10 units = 2 and tank B at 0.3 × 10 = 3 give ratios
                // of 0.4 and 0.6.
                m_Rat_PCAD[ballon.Index] = ballon.Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[Pos_Br] * ballon.nb_sto_b / S_Sto_Unit;
            }

        }

        #endregion
        #region Méthodes Protected

        protected void Init_Variables()
        {
            // Clears the generator matrix so the next hour's consumption starts from zero.
            m_Q_Cef_Gen.Clear();
        }
        protected void Calcul_Besoins_Ballon_Decentralise()
        {
            // Runs each tank's distributions and turns their primary power into a per-unit need
            // for that tank.
            foreach (var b in m_Ballon_Decentralise_PCAD_Collection)
            {
                b.Distribution_Intergroupe_ECS_Collection.Run();
                b.Send_Donnnes_Aux_Groupes_Distri_ECS();
                // The carried-over ECS need is added, then split per unit and reset; for example,
                // (500 + 100) / 4 units gives 150.
                b.Qw_sto_unit_e = (b.Distribution_Intergroupe_ECS_Collection[0].Phi_Sys_Prim_Ecs + b.Qw_report) / b.nb_sto_b;
                b.Qw_report = 0;

                // Heating is handled only for Appoint or Appoint_ECS tanks, matching the
                // initialisation in Init.
                if (b.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Appoint || b.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Appoint_ECS)
                {
                    b.Distribution_Intergroupe_Chaud_Collection.Run();
                    b.Send_Donnnes_Aux_Groupes_Distri_Chaud();
                    // The primary heating power is split per unit, then the previous hour's
                    // carried heating need is added undivided and reset.
                    b.Qreq_tot_ch = b.Distribution_Intergroupe_Chaud_Collection[0].Phi_Sys_Prim / b.nb_sto_b;
                    b.Qreq_tot_ch += b.Q_rep_Ch_h_1;
                    b.Q_rep_Ch_h_1 = 0;
                }
            }
        }
        protected void Calcul_Ratio_Besoins_ECS()
        {
            // The total and every group key are reset each call, so shares from a previous hour
            // never accumulate.
            m_Q_req_Ecs_Tot = 0;
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    foreach (var dist_couple_gr in dist.Dist_Second_ECS_Collection)
                        m_Rat_Bes_Gr_PCAD[dist_couple_gr.Groupe.Index] = 0;

            // The total is the sum of the requested secondary ECS power over all distributions.
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    m_Q_req_Ecs_Tot += dist.Dist_Second_ECS_Collection.Phi_ds_req_Ecs;

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_ECS_Collection)
                    foreach (var dist_couple_gr in dist.Dist_Second_ECS_Collection)
                    {
                        // With a positive total, each group adds its secondary power over the
                        // total; for example, 50 out of 200 gives 0.25. Otherwise the group takes
                        // its surface ratio by assignment.
                        if (m_Q_req_Ecs_Tot > 0)
                            m_Rat_Bes_Gr_PCAD[dist_couple_gr.Groupe.Index] += dist_couple_gr.Phi_Sys_2nd_Ecs / m_Q_req_Ecs_Tot;
                        else
                            m_Rat_Bes_Gr_PCAD[dist_couple_gr.Groupe.Index] = m_Rat_Surf_Gr_PCAD[dist_couple_gr.Groupe.Index];
                    }
        }
        protected void Calcul_Ratio_Besoins_Chaud()
        {
            // Heating ratios start at zero for every listed heating group before the weighting
            // below adds to them.
            m_Q_req_Chaud_Tot = 0;
            foreach (var gr in m_List_Gr_Chaud)
                m_Rat_Bes_Gr_Ch_PCAD[gr] = 0;

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                    m_Q_req_Chaud_Tot += dist.Ges_Reg_Primaire_Chaud.Phi_ds_req;

            // Each distribution's share is its primary power over the total requested power, and a
            // group adds its ratio within the distribution times that share; for example, 0.5
            // within a distribution whose share is 0.7 gives 0.35.
            if (m_Q_req_Chaud_Tot > 0)
            {
                foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                    foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                        m_Rat_Bes_Gen_Ch[dist.Index] = dist.Phi_Sys_Prim / m_Q_req_Chaud_Tot;

                foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                    foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                        foreach (var c in dist.Ges_Reg_Primaire_Chaud.Rat_Bes_Gr)
                            m_Rat_Bes_Gr_Ch_PCAD[c.Key] += c.Value * m_Rat_Bes_Gen_Ch[dist.Index];
            }
            else
            {
                // With no heating need, distribution shares come from their Adess areas, and group
                // ratios are copied from the surface ratios, so every listed heating group needs a
                // surface ratio key.
                double S_Gr_Ch = 0;
                foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                    foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                        S_Gr_Ch += dist.Ges_Reg_Primaire_Chaud.Adess;

                foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                    foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                        m_Rat_Bes_Gen_Ch[dist.Index] = dist.Ges_Reg_Primaire_Chaud.Adess / S_Gr_Ch;

                foreach (var gr in m_List_Gr_Chaud)
                    m_Rat_Bes_Gr_Ch_PCAD[gr] = m_Rat_Surf_Gr_Ch_PCAD[gr];
            }
        }
        /// <summary>
        /// Sets each tank's downstream heating temperature from its distributions and the heating
        /// control mode.
        /// </summary>
        public void Calcul_Temperatures_Fonctionnement_Appoint()
		{
            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
            {
                if (ballon.Distribution_Intergroupe_Chaud_Collection.Count > 0)
                {
                    // For a water primary, the temperature is the mean of the distributions'
                    // equivalent downstream air temperature, weighted by their need shares; for
                    // example, 0.6 × 40 + 0.4 × 50 = 44.
                    if (ballon.Distribution_Intergroupe_Chaud_Collection[0].Ges_Reg_Primaire_Chaud.Type_Prim == RT_Type_2nd.Eau)
                    {
                        ballon.Theta_Aval_Ch = 0;
                        foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                            ballon.Theta_Aval_Ch += m_Rat_Bes_Gen_Ch[dist.Index] * dist.Ges_Reg_Primaire_Chaud.Theta_air_aval_eq;
                    }
                    else
                    {
                        // A set-point variation mode uses the fixed Theta_Wm_Ch; otherwise a
                        // restart uses the maximum heating temperature, an hour with no need but
                        // carried heat keeps the last hour's value, and any other case uses the
                        // highest mean temperature.
                        if (m_Type_Gest_Ch == E_Type_Gestion_Chaud.Variation_Consigne)
                            ballon.Theta_Aval_Ch = m_Theta_Wm_Ch;
                        else
                        {
                            if (m_Irelance_Ch)
                                ballon.Theta_Aval_Ch = ballon.Distribution_Intergroupe_Chaud_Collection.Theta_Max_Ch;
                            else
                            {
                                if (ballon.Qreq_tot_ch == 0 && ballon.Q_rep_Ch_h_1 > 0)
                                    ballon.Theta_Aval_Ch = ballon.Theta_Aval_Ch_h_1;
                                else
                                    ballon.Theta_Aval_Ch = ballon.Distribution_Intergroupe_Chaud_Collection.Max_Theta_moy;
                            }
                        }
                        // The previous-hour value is stored only in this non-water branch, which
                        // is also the only branch that reads it.
                        ballon.Theta_Aval_Ch_h_1 = ballon.Theta_Aval_Ch;
                    }
                    // Runs for every tank with heating, so the field ends up with the last such
                    // tank's value.
                    m_Theta_aval_ch = ballon.Theta_Aval_Ch;
                }
            }
		}
        /// <summary>
        /// Both flags are reset and then set if any secondary heating distribution of any tank
        /// signals a restart or has a positive effective heating authorisation.
        /// </summary>
        protected void Indicateur_Relance_Saison_Ch()
        {
            m_Irelance_Ch = false;
            m_Aut_Ch = false;

            foreach (var ballon in m_Ballon_Decentralise_PCAD_Collection)
                foreach (var dist in ballon.Distribution_Intergroupe_Chaud_Collection)
                    foreach (var dist_gr in dist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                    {
                        if (dist_gr.Gestion_Regulation_Chaud.Irelance)
                        {
                            m_Irelance_Ch = true;
                        }
                        if (dist_gr.Gestion_Regulation_Chaud.Aut_Ch_Eff > 0)
                        {
                            m_Aut_Ch = true;
                        }
                    }
        }
        /// <summary>
        /// The base class does nothing here; derived engines run the hourly steps.
        /// </summary>
        public virtual void Run() { }
        protected void Repartition_Conso()
        {

            // Group matrices are cleared first, so a group in both lists ends up holding both its
            // ECS and its heating lines.
            foreach (var gr in m_List_Gr_ECS)
                m_Q_Cef_PCAD_gr[gr].Clear();
            foreach (var gr in m_List_Gr_Chaud)
                m_Q_Cef_PCAD_gr[gr].Clear();


            foreach (var gr in m_List_Gr_ECS)
            {
                // After the clear, the group's matrix receives the generator's ECS line and is
                // then scaled by the group's ECS need ratio, so the group shares add up to the
                // generator line when the ratios sum to 1.
                m_Q_Cef_Gen.AddLineTo(E_Fonction_Generateur.ECS, m_Q_Cef_PCAD_gr[gr]);
                m_Q_Cef_PCAD_gr[gr].Multiply_Line(E_Fonction_Generateur.ECS, m_Rat_Bes_Gr_PCAD[gr]);
            }
            foreach (var gr in m_List_Gr_Chaud)
            {
                // The heating line is handled the same way, using the heating need ratio.
                m_Q_Cef_Gen.AddLineTo(E_Fonction_Generateur.Chauffage, m_Q_Cef_PCAD_gr[gr]);
                m_Q_Cef_PCAD_gr[gr].Multiply_Line(E_Fonction_Generateur.Chauffage, m_Rat_Bes_Gr_Ch_PCAD[gr]);
            }

            // Subscribers receive the same dictionary instance, which the next call clears and
            // refills.
            Broadcast_Conso_PCAD(m_Q_Cef_PCAD_gr);
        }
        public void Send_Pertes_Solaires_Aux_Groupes()
        {
            // The solar loop's Phi_vc losses are split by ECS surface ratio; for example, 200 with
            // a ratio of 0.3 gives 60.
            foreach (var gr in m_List_Gr_ECS)
            {
                double rat = m_Rat_Surf_Gr_PCAD[gr];
                m_Phi_gen_amb[gr] = rat * Boucle_solaire.Phi_vc;
            }
            Broadcast_Pertes_PCAD_amb(m_Phi_gen_amb);
        }
        protected virtual void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // The ratios are stored under the current simulation step, one entry per ECS group.
            int t_simul = Cadenceur.T_Simul.Valeur;
            foreach (var gr in m_Rat_Bes_Gr_PCAD)
                m_Data_Sortie_PCAD.O_Rat_Bes_Gr_Ecs[t_simul].Add(gr.Key, gr.Value);
        }
        #endregion

        #endregion
    }
}
