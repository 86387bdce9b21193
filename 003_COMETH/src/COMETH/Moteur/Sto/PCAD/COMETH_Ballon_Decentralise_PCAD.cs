/*
 * Simulates the decentralised storage tanks of a PCAD installation, all with the same tank count
 * per zone, by running one representative tank through a generic tank assembly and scaling its
 * results by nb_sto_b. The constructor copies the input data and hooks the end-of-hour output
 * writer. Transfert_Data must run next, before any calculation method, because it builds the
 * generic assembly and the ECS intergroup distribution, adds a heating intergroup distribution for
 * heating or mixed generators, and chooses how the ambient temperature is read. The hourly methods
 * then hand losses, base and top-up power, draw-off and consumption over to the generic assembly.
 * Per-group losses and auxiliary consumption go out through the events as dictionaries keyed by
 * group index.
 */
using COMETH.Data.Entree.Sto.Data_PCAD;
using COMETH.Data.Sortie.Sto.Data_PCAD;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Exceptions;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe_ECS;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Sto.Eau_Chaude;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Groupe_ECS;
using RE2020.Extensions.Production_Stockage;
using System;
using System.Collections.Generic;
using System.Linq;
using COMETH.Moteur.Projet;

namespace COMETH.Moteur.Sto.PCAD
{
    class COMETH_Ballon_Decentralise_PCAD : COMETH_Generateur
    {
        #region CHAMPS
        
        /// <summary>
        /// Multiplier applied to consumption, ambient losses and Qw_report to turn the single
        /// simulated tank into the whole set.
        /// </summary>
        private int m_nb_sto_b;      //Nombre de ballons (le même pour chaque zone)
        
        /// <summary>
        /// Base power for one tank, set either by Injection_Puissance_Requise_dans_la_base(double)
        /// or by Calcul_Energie_Fournie_Ballon_Decentralise, and written to O_P_sol at every end of
        /// hour.
        /// </summary>
        private double m_Q_sol_fou_unit;
        /// <summary>
        /// Per-tank value handed to Calcul_Volume_Puise by the collection and to the heating
        /// consumption attribution.
        /// </summary>
        private double m_Qw_sto_unit_e;
        /// <summary>
        /// Heating requirement passed to Run_Ch and, if the top-up has no capacity left, copied
        /// whole into m_Q_rep_Ch.
        /// </summary>
        private double m_Qreq_tot_ch;

        private double m_Q_rep_Ch_h_1;
        /// <summary>
        /// Set by Calcul_Puissance_Chauffage; any positive value counts as one under-sized hour in
        /// Sous_Dimensionnement_Ch.
        /// </summary>
        private double m_Q_rep_Ch;       //Reliquat de chaleur des ballons en charge qui n'a pas pu être stocké dans les ballons, sur un ballon
        /// <summary>
        /// Keyed by group index; Send_Pertes_Aux_Groupes zeroes and refills it on each call, and
        /// the same instance is handed to every listener.
        /// </summary>
        private Dictionary<int, double> m_Phi_gen_amb = new Dictionary<int, double>(0);
		private List<Double> m_List_Gr = new List<Double>();
		

        private double m_phi_perte_vc_sto = 0.0; //Puissance perdue par la distribution primaire requise sur les circulations en volume chauffé, sur un ballon
        /// <summary>
        /// Downstream heating temperature given to Run_Ch.
        /// </summary>
        private double m_Theta_Aval_Ch;
        private double m_Theta_Aval_Ch_h_1;

        /// <summary>
        /// Count of consecutive hours with unmet heating, compared against 6 and 72 in
        /// Sous_Dimensionnement_Ch.
        /// </summary>
        private int m_Nbsousdim_Ch = 0;
        private Boolean m_Idsousdim_Court_Ch = false;
        private Boolean m_Idsousdim_Long_Ch = false;
        /// <summary>
        /// Null until Transfert_Data creates it, so every calculation method needs Transfert_Data
        /// to have run first.
        /// </summary>
        private COMETH_Assemblage_Ballon_Generique m_Assemblage_Ballon_Generique;
        /// <summary>
        /// Created empty in the constructor; Transfert_Data adds exactly one ECS distribution.
        /// </summary>
        private COMETH_Distribution_Intergroupe_ECS_Collection m_Distribution_Intergroupe_ECS_Collection;
        /// <summary>
        /// Stays empty unless Id_Fou_Gen is CHAUFFAGE or MIXTE_CHAUD_FROID, in which case
        /// Transfert_Data adds one heating distribution.
        /// </summary>
        private COMETH_Distribution_Intergroupe_Chaud_Collection m_Distribution_Intergroupe_Chaud_Collection;

        #endregion
        #region Delegates
        public delegate void Calcul_Demande_energie_par_groupe();
        private delegate void D_Recupere_Theta_amb();
        #endregion
        #region Delegates Instances
        public Calcul_Demande_energie_par_groupe Calcul_Demande_energie_par_groupe_ecs = null;

        /// <summary>
        /// Set by Transfert_Data from aPos_Gen; aPos_Gen must be 0 or 1, otherwise it stays unset
        /// and Calcul_Pertes has nothing to call.
        /// </summary>
        private D_Recupere_Theta_amb Recupere_Theta_amb;
        #endregion
        #region Evenements
        /// <summary>
        /// Raised without a null check, so a subscriber must be attached before the matching Send
        /// method runs.
        /// </summary>
        public event Broadcast_Pertes Broadcast_Pertes_PCAD_amb;
        public event Broadcast_Pertes Broadcast_Pertes_vc_Prim_distri_ecs;
        public event Broadcast_Conso Broadcast_Conso_Prim_distri_ecs;
        public event Broadcast_Pertes Broadcast_Pertes_vc_Prim_distri_chaud;
        public event Broadcast_Conso Broadcast_Conso_Prim_distri_chaud;
        #endregion
        #region Propriétés

        public int nb_sto_b
        {
            get { return m_nb_sto_b; }
            set { m_nb_sto_b = value; }
        }
        
        public double Theta_Aval_Ch
        {
            get { return m_Theta_Aval_Ch; }
            set { m_Theta_Aval_Ch = value; }
        }

        public double Theta_Aval_Ch_h_1
        {
            get { return m_Theta_Aval_Ch_h_1; }
            set { m_Theta_Aval_Ch_h_1 = value; }
        }

        public double Qw_report { get; set; }

        public COMETH_Assemblage_Ballon_Generique Assemblage_Ballon_Generique
        {
            get { return m_Assemblage_Ballon_Generique; }
            set { m_Assemblage_Ballon_Generique = value; }
        }

        public COMETH_Distribution_Intergroupe_ECS_Collection Distribution_Intergroupe_ECS_Collection
        {
            get { return m_Distribution_Intergroupe_ECS_Collection; }
            set { m_Distribution_Intergroupe_ECS_Collection = value; }
        }

        public COMETH_Distribution_Intergroupe_Chaud_Collection Distribution_Intergroupe_Chaud_Collection
        {
            get { return m_Distribution_Intergroupe_Chaud_Collection; }
            set { m_Distribution_Intergroupe_Chaud_Collection = value; }
        }

        /// <summary>
        /// Whole-set ECS consumption, refilled by Calcul_Consommation_ECS and already multiplied by
        /// the tank count.
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        public double phi_perte_vc_sto
        {
            get { return m_phi_perte_vc_sto; }
        }

        public double Qw_sto_unit_e
        {
            get { return m_Qw_sto_unit_e; }
            set { m_Qw_sto_unit_e = value; }
        }

        public double Qreq_tot_ch
        {
            get { return m_Qreq_tot_ch; }
            set { m_Qreq_tot_ch = value; }
        }

        public double Q_rep_Ch_h_1
        {
            get { return m_Q_rep_Ch_h_1; }
            set { m_Q_rep_Ch_h_1 = value; }
        }

        public double Q_rep_Ch
        {
            get { return m_Q_rep_Ch; }
            set { m_Q_rep_Ch = value; }
        }

        public List<Double> List_Gr
        {
            get { return m_List_Gr; }
            set { m_List_Gr = value; }
        }

        public double Q_sol_fou_unit
        {
            get { return m_Q_sol_fou_unit; }
        }
        #endregion
        private COMETH_Data_Sortie_Ballon_PCAD m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD = null;
        /// <summary>
        /// The base generator receives only the generator part of the output data, while the full
        /// PCAD output is kept for Transfert_Data and the end-of-hour writer. Subscribing to
        /// Cadenceur.OnEndHour makes Injecte_Data_Sortie run once per simulated hour.
        /// </summary>
        public COMETH_Ballon_Decentralise_PCAD(COMETH_Data_Assemblage_Ballon_Decentralise_PCAD aAssemblage_Ballon, COMETH_Data_Sortie_Ballon_PCAD aData_Sortie_Assemblage_Ballon_D_PCAD, int aPos_Gen, int aId_raccord_gnr) : base(aAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_D_PCAD.Data_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            m_Distribution_Intergroupe_ECS_Collection = new COMETH_Distribution_Intergroupe_ECS_Collection();
            m_Distribution_Intergroupe_Chaud_Collection = new COMETH_Distribution_Intergroupe_Chaud_Collection();
            m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD = aData_Sortie_Assemblage_Ballon_D_PCAD;
            Copy(aAssemblage_Ballon);
            
            Q_Cef_Ecs = new RT_Consommations_Energies();
            Q_Cef_Ch = new RT_Consommations_Energies();
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
        }
        public void Copy(ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD aAssemblage_Ballon)
        {
            ba = aAssemblage_Ballon.Index;
            m_nb_sto_b = aAssemblage_Ballon.nb_sto_b;
            Id_Fou_Gen = aAssemblage_Ballon.Id_Fou_Gen;
        }
        public void Transfert_Data(COMETH_Data_Assemblage_Ballon_Decentralise_PCAD aAssemblage_Ballon, COMETH_Data_Sortie_Ballon_PCAD aData_Sortie_Assemblage_Ballon_Decentralise_PCAD, int aPos_Gen, int aId_raccord_gnr)
        {
            
            m_Assemblage_Ballon_Generique = new COMETH_Assemblage_Ballon_Generique(aAssemblage_Ballon.Assemblage_Ballon, aData_Sortie_Assemblage_Ballon_Decentralise_PCAD.Data_Sortie_Assemblage_Ballon_Generique, aPos_Gen, aId_raccord_gnr,false);

            // Single-station attribution and single-tank draw-off, because only one tank is
            // simulated and the results are scaled afterwards.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = new COMETH_Assemblage_Ballon_Generique.DCalcul_Consommation(m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Monoposte);
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = new COMETH_Assemblage_Ballon_Generique.DCalcul_Volume_Puise(m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Un_Seul_Ballon);
            
            // Each generator feeding the tank is marked as ECS-only; each one must implement
            // IMoteur_Service_ECS, otherwise the cast yields null.
            foreach (IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon aGen in m_Assemblage_Ballon_Generique.Generateur_Ballon)
            {
                (aGen.Generateur_Pour_Stockage as IMoteur_Service_ECS).IdEcs_Seul = 1;
            }
            COMETH_Data_Sortie_Distribution_Intergroupe lData_Sortie_Distri = null;
            COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe lData_Sortie_Ges_Reg_Distri_ecs;
            
            COMETH.Moteur.Dis.Distribution_Intergroupe_ECS.COMETH_Distribution_Intergroupe_ECS lDistri_inter_groupe_ecs;

            lData_Sortie_Distri = new COMETH_Data_Sortie_Distribution_Intergroupe();
            lData_Sortie_Ges_Reg_Distri_ecs = new COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
            
            lData_Sortie_Distri = new COMETH_Data_Sortie_Distribution_Intergroupe();
            lData_Sortie_Distri.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = lData_Sortie_Ges_Reg_Distri_ecs;
            // The output object is registered in the PCAD output before the distribution engine is
            // built on it, so both share the same instance.
            m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD.Data_Sortie_Distribution_Intergroupe_ECS_Collection.Add(lData_Sortie_Distri);
            lDistri_inter_groupe_ecs = new COMETH.Moteur.Dis.Distribution_Intergroupe_ECS.COMETH_Distribution_Intergroupe_ECS(aAssemblage_Ballon.Distribution_Intergroupe_ECS, lData_Sortie_Distri);
            lDistri_inter_groupe_ecs.Transfert_Data(aAssemblage_Ballon.Distribution_Intergroupe_ECS);
            m_Distribution_Intergroupe_ECS_Collection.Add(lDistri_inter_groupe_ecs);
            // Empty broadcast lists keyed by the distribution index; a second Transfert_Data on
            // the same instance would add the same key again and Dictionary.Add would throw.
            m_Distribution_Intergroupe_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add(lDistri_inter_groupe_ecs.Index, new List<Broadcast_Pertes>());
            m_Distribution_Intergroupe_ECS_Collection.Broadcast_Conso_Prim_Collection.Add(lDistri_inter_groupe_ecs.Index, new List<Broadcast_Conso>());

            Id_Fou_Gen = aAssemblage_Ballon.Id_Fou_Gen;
            if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CHAUFFAGE || Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.MIXTE_CHAUD_FROID)
            {
                COMETH_Data_Sortie_Distribution_Intergroupe lData_Sortie_Distri_Chaud = null;
                COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe lData_Sortie_Ges_Reg_Distri_ecs2;
                
                lData_Sortie_Ges_Reg_Distri_ecs2 = new COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();

                lData_Sortie_Distri_Chaud = new COMETH_Data_Sortie_Distribution_Intergroupe();
                lData_Sortie_Distri_Chaud.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = lData_Sortie_Ges_Reg_Distri_ecs2;
                m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD.Data_Sortie_Distribution_Intergroupe_Chaud_Collection.Add(lData_Sortie_Distri_Chaud);

                COMETH.Moteur.Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Chaud lDistri_inter_groupe_ch;
                lDistri_inter_groupe_ch = new COMETH.Moteur.Dis.Distribution_Intergroupe.COMETH_Distribution_Intergroupe_Chaud(aAssemblage_Ballon.Distribution_Intergroupe_Chaud, lData_Sortie_Distri_Chaud);
                
                // The regulation engine is built from the input cast to the heating regulation
                // type, then receives its own data just below.
                lDistri_inter_groupe_ch.Ges_Reg_Primaire_Chaud = new COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Chaud(aAssemblage_Ballon.Distribution_Intergroupe_Chaud.Ges_Reg_Primaire_Chaud as COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe.COMETH_Data_Gestion_Regulation_Intergroupe_Chaud, lData_Sortie_Ges_Reg_Distri_ecs2);

                COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Chaud lgrdic = lDistri_inter_groupe_ch.Ges_Reg_Primaire_Chaud as COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe.COMETH_Gestion_Regulation_Intergroupe_Chaud;
                lgrdic.Transfert_Data(aAssemblage_Ballon.Distribution_Intergroupe_Chaud.Ges_Reg_Primaire_Chaud);
                m_Distribution_Intergroupe_Chaud_Collection.Add(lDistri_inter_groupe_ch);
                m_Distribution_Intergroupe_Chaud_Collection.Broadcast_Pertes_vc_Prim_Collection.Add(lDistri_inter_groupe_ch.Index, new List<Broadcast_Pertes>());
                m_Distribution_Intergroupe_Chaud_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add(lDistri_inter_groupe_ch.Index, new List<Broadcast_Pertes>());
                m_Distribution_Intergroupe_Chaud_Collection.Broadcast_Conso_Prim_Collection.Add(lDistri_inter_groupe_ch.Index, new List<Broadcast_Conso>());
            }
            // Position 0 (outside the heated volume) follows the outdoor temperature each hour;
            // position 1 uses a fixed 20.
            if (aPos_Gen == 0)
            {
                Recupere_Theta_amb = Recupere_Theta_amb_Hors_Chauffe;
            }
            else if (aPos_Gen == 1)
            {
                Recupere_Theta_amb = Recupere_Theta_amb_Volume_Chauffe;
            }
        }
        private void Recupere_Theta_amb_Volume_Chauffe()
        {
            m_Theta_amb = 20.0;
        }
        private void Recupere_Theta_amb_Hors_Chauffe()
        {
            m_Theta_amb = Climat.Theta_ext.Valeur;
        }
    
        /// <summary>
        /// The ambient temperature is read again first because the outdoor temperature changes from
        /// hour to hour.
        /// </summary>
        public void Calcul_Pertes()
        {
            Recupere_Theta_amb();
            m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.UNIQUE, m_Theta_amb);
        }
        public void Injection_Puissance_Requise_dans_la_base(double aQ_sol_unit)
        {
            m_Q_sol_fou_unit = aQ_sol_unit;
            Injection_Puissance_Requise_dans_la_base();
        } 
        public void Injection_Puissance_Requise_dans_la_base()
        {
            // Injects the stored base power into zone z of the first thermostat.
            m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_Zone(E_Ballon.UNIQUE, m_Q_sol_fou_unit, m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z);
        }
        public void Calcul_Temperature_Apres_Puisage()
        {
            m_Assemblage_Ballon_Generique.Calcul_Temperature_Apres_Multi_Puisage(E_Ballon.UNIQUE);
        }
        public void Annule_Pertes_Appoint()
        {
            m_Assemblage_Ballon_Generique.Annule_Pertes_Appoint();
        }
        public void Calcul_Puissance_Requise_et_Fournie_par_lappoint(double aRat_puiDispo)
        {
            // The top-up power is computed from the temperature the top-up exchanger returns at
            // the moment of the call.
            m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_par_lappoint_Ecs(E_Ballon.UNIQUE, m_Assemblage_Ballon_Generique.Recoit_Temperature_Echangeur_Appoint(), aRat_puiDispo);
        }
        /// <summary>
        /// Uses the second generator of the assembly as the heating top-up. Its capacity left after
        /// ECS is 1 − Taux_Charge: with Taux_Charge 0.7, Run_Ch gets 0.3 and the unmet rest comes
        /// from Qrest. With Taux_Charge 1 or more, the whole heating requirement is unmet.
        /// </summary>
        public void Calcul_Puissance_Chauffage()
        {
            COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon lAss_2 = (COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon)m_Assemblage_Ballon_Generique.Generateur_Ballon[1];
            Double lRat = (1.0 - lAss_2.Generateur_Pour_Stockage.Taux_Charge);
            if (lRat > 0)
            {
                lAss_2.Run_Ch(m_Qreq_tot_ch, m_Theta_Aval_Ch, lRat);
                m_Q_rep_Ch = lAss_2.Generateur_Pour_Stockage.Qrest;
            }
            else
            {
                m_Q_rep_Ch = m_Qreq_tot_ch;
            }
        }
        public void Injection_Puissance_Fournie_dans_lappoint()
        {
            m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_dans_lappoint(E_Ballon.UNIQUE, m_Assemblage_Ballon_Generique.Q_fou_app);
        }
        public void Calcul_Consommation_ECS()
        {
            // ECS attribution with zero heating inputs and no heating output; m_Q_fou, m_Phi_vc
            // and m_Qprelec are updated through ref for use in later steps.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Monoposte(0.0, 0.0, null, Q_Cef_Ecs, ref m_Q_fou, ref m_Phi_vc, ref m_Qprelec);
            // Scales one tank to all tanks, for example 2 for one tank becomes 6 with three tanks.
            Q_Cef_Ecs.Multiply(m_nb_sto_b);
        }
        public void Calcul_Consommation_Ch()
        {
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Monoposte(m_Qreq_tot_ch, m_Qw_sto_unit_e, Q_Cef_Ch, null, ref m_Q_fou, ref m_Phi_vc, ref m_Qprelec);
            Q_Cef_Ch.Multiply(m_nb_sto_b);
        }

        /// <summary>
        /// The base exchanger temperature is weighted by this tank's main-zone volume over the
        /// collection total. With Te 50, a volume of 100 and a total of 400, the value passed is
        /// 12.5. The total comes from the collection's Init and must be non-zero.
        /// </summary>
        public void Calcul_Puissance_Requise_et_Fournie_par_la_base(double v_sto_z_base_total, double aRat_puiDispo)
        {
            double lTe_ssz = m_Assemblage_Ballon_Generique.Recoit_Temperature_Echangeur_Base();
            double lv_sto_z = m_Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z];
            m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_par_la_base_Ecs(E_Ballon.UNIQUE, lTe_ssz * lv_sto_z / v_sto_z_base_total, aRat_puiDispo);
        }

        /// <summary>
        /// Splits the ECS primary distribution losses by group surface ratio and its auxiliary
        /// consumption by group requirement ratio. The indexer overwrites, so a group listed in
        /// several distributions keeps the last value.
        /// </summary>
        public void Send_Donnnes_Aux_Groupes_Distri_ECS()
        {
            Dictionary<int, double> lPhi_Pertes_vc_Ss = new Dictionary<int, double>(0);
            Dictionary<int, double> lW_Aux_Ss = new Dictionary<int, double>(0);

            foreach (IMoteur_Distribution_Intergroupe_ECS lDis in m_Distribution_Intergroupe_ECS_Collection)
            {
                foreach (int lGr in lDis.List_Gr)
                {
                    lPhi_Pertes_vc_Ss[lGr] = lDis.Rat_Surf_Gr_Ecs[lGr] * lDis.phi_pertes_vc_prim_e;
                    lW_Aux_Ss[lGr] = lDis.Rat_Bes_Gr_Ecs[lGr] * lDis.W_aux_e;
                }
            }

            Broadcast_Pertes_vc_Prim_distri_ecs(lPhi_Pertes_vc_Ss);
            Broadcast_Conso_Prim_distri_ecs(lW_Aux_Ss);

        }

        /// <summary>
        /// Same split for the heating primary distribution; with no heating distribution both
        /// dictionaries go out empty.
        /// </summary>
        public void Send_Donnnes_Aux_Groupes_Distri_Chaud()
        {
            Dictionary<int, double> lPhi_Pertes_vc_Ss = new Dictionary<int, double>(0);
            Dictionary<int, double> lW_Aux_Ss = new Dictionary<int, double>(0);

            foreach (IMoteur_Distribution_Intergroupe_Chaud lDis in m_Distribution_Intergroupe_Chaud_Collection)
            {
                foreach (int lGr in lDis.List_Gr)
                {
                    lPhi_Pertes_vc_Ss[lGr] = lDis.Ges_Reg_Primaire_Chaud.Rat_Surf_Gr[lGr] * lDis.Phi_Pertes_Vc;
                    lW_Aux_Ss[lGr] = lDis.Ges_Reg_Primaire_Chaud.Rat_Bes_Gr[lGr] * lDis.Waux;
                }
            }

            Broadcast_Pertes_vc_Prim_distri_chaud(lPhi_Pertes_vc_Ss);
            Broadcast_Conso_Prim_distri_chaud(lW_Aux_Ss);
        }



        /// <summary>
        /// The first pass zeroes every group so that the += in the second pass neither keeps last
        /// hour's values nor meets a missing key. A group reached through several secondary
        /// distributions adds up their shares. Example: ratio 0.5, 4 tanks, tank losses 30 plus
        /// m_Phi_vc 10 gives 80.
        /// </summary>
        public void Send_Pertes_Aux_Groupes()
        {

            foreach (IMoteur_Distribution_Intergroupe_ECS lIg in m_Distribution_Intergroupe_ECS_Collection)
            {
                foreach (IMoteur_Distribution_Groupe_ECS lDist_GR in lIg.Dist_Second_ECS_Collection)
                {
                    m_Phi_gen_amb[lDist_GR.Groupe.Index] = 0;
                }
            }

            foreach (IMoteur_Distribution_Intergroupe_ECS lIg in m_Distribution_Intergroupe_ECS_Collection)
            {
                foreach (IMoteur_Distribution_Groupe_ECS lDist_GR in lIg.Dist_Second_ECS_Collection)
                {
                    m_Phi_gen_amb[lDist_GR.Groupe.Index] += lIg.Rat_Surf_Gr_Ecs[lDist_GR.Groupe.Index] * m_nb_sto_b * (m_Assemblage_Ballon_Generique.Phi_perte_vc_sto + m_Phi_vc);
                }
            }
            Broadcast_Pertes_PCAD_amb(m_Phi_gen_amb);

        }

        /// <summary>
        /// Sums over the first four zones the volume times the gap between the first ECS
        /// distribution's mean primary temperature and the zone temperature of the previous
        /// iteration. The sum is scaled by the constant and capped at aQ_dispo_unit. Zones hotter
        /// than the primary give a negative sum, which is clamped to 0, so no power is supplied.
        /// </summary>
        public void Calcul_Energie_Fournie_Ballon_Decentralise(double aQ_dispo_unit)
        {

            double lTheta_Diff_Ballon = 0.0;

            double theta_moy_prim_e = m_Distribution_Intergroupe_ECS_Collection[0].theta_moy_prim_e;
            for (int lK = 0; lK < 4; lK++)
            {
                lTheta_Diff_Ballon = lTheta_Diff_Ballon + m_Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[lK] * (theta_moy_prim_e - m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz_iter_prec[lK]);
            }
            m_Q_sol_fou_unit = Math.Min(aQ_dispo_unit, 1160.674 * Math.Max(0.0, lTheta_Diff_Ballon));

        }

        public void Calcul_Qw_report()
        {
            // Scales the assembly's per-tank value to the whole set.
            Qw_report = nb_sto_b * Assemblage_Ballon_Generique.Qw_report;

        }

        /// <summary>
        /// Counts only consecutive hours: one hour with nothing unmet resets the counter to 0. The
        /// 7th hour in a row sets the short flag, and the 73rd sets the long flag and throws
        /// SimulationException, which stops the simulation. Neither flag is set back to false here.
        /// </summary>
        public void Sous_Dimensionnement_Ch()
        {
            if (m_Q_rep_Ch > 0.0)
                m_Nbsousdim_Ch++;
            else
                m_Nbsousdim_Ch = 0;
            // Test à 3h
            if (m_Nbsousdim_Ch > 6)
                m_Idsousdim_Court_Ch = true;
            // Test à 36h
            if (m_Nbsousdim_Ch > 72)
            {
                m_Idsousdim_Long_Ch = true;
                throw new SimulationException("Le générateur d'appoint du ballon décentralisé de la PCAD est sous-dimensionné par rapport aux besoins de chauffage");

            }

        }
        protected override void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            base.Injecte_Data_Sortie(sender, e);
            // The base power is stored at the current hour index, while the two flags hold a
            // single value for the whole run.
            int lt_simul = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD.O_P_sol[lt_simul] = m_Q_sol_fou_unit;
            m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD.O_Idsousdim_Court_Ch = m_Idsousdim_Court_Ch;
            m_Data_Sortie_Assemblage_Ballon_Decentralise_PCAD.O_Idsousdim_Long_Ch = m_Idsousdim_Long_Ch;
        }

        public void Injecte_Pertes_Data_Sortie()
        {
            m_Assemblage_Ballon_Generique.Injecte_Pertes_Data_Sortie();
        }
    }
}
