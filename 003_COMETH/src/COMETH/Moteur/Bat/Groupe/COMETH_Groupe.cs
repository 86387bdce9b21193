/*
 * Builds and drives the hourly thermal simulation of one group inside a zone. The constructors
 * pick the season algorithm and the mode-specific delegates, then subscribe the group to the clock
 * (Cadenceur) and to the hall-calculation event. Transfert_Data turns the input group's iterators
 * into engine objects and their output records: baies with mobile-protection control, walls,
 * lighting, gains, emitters, inlets, bouches, aerations and brasseurs. For a real group, each new
 * hour resets accumulators and pushes the previous hour's state outward. Calcul_Horaire_Groupe
 * then runs the real or virtual calculation, and clock handlers write results into
 * COMETH_Data_Sortie_Groupe, while generators feed demand and consumption back through the
 * Receive_ methods.
 */
using System;
using System.Collections.Generic;
using COMETH.Exceptions;
using COMETH.Extensions.Enums;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Paroi_Opaque;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Ecl.Eclairage;
using COMETH.Moteur.Eex.Masque;
using COMETH.Moteur.Ein.Apport_Interne;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Emi.Emetteur_ECS;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Ven.Aeration;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Ven.Calcul_Ventil;
using COMETH.Moteur.Ven.Entree_Air;
using COMETH.Moteur.Ven.Permeabilite;
using RE2020.Extensions;
using COMETH.Data.Entree.Bat.Data_Paroi_Opaque;
using COMETH.Data.Entree.Ein.Data_Saison;
using RE2020.Extensions.Groupe;
using RE2020.Extensions.Ventilateur_Local;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Interfaces_Extension.Enums;
using COMETH.Data.Sortie.Bat.Data_Baie;
using COMETH.Data.Sortie.Bat.Data_Brasseur_Air;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Data.Sortie.Bat.Data_Paroi_Opaque;
using COMETH.Data.Sortie.Ecl.Data_Eclairage;
using COMETH.Data.Sortie.Emi.Data_Ventilateur_Local;
using COMETH.Data.Sortie.Ven.Grille;
using COMETH.Moteur.Bat.Croisement;
using COMETH.Moteur.Bat.Gestion_Auto_PM;
using COMETH.Moteur.Bat.Pertes_Recuperable;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Moteur.Emi.Bilan_Hydrique;
using COMETH.Moteur.Ein.Saisons;
using COMETH.Moteur.Ein.Relance;
using COMETH.Moteur.Event_Raiser;
using COMETH.Moteur.Ven.Grille;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using COMETH.Moteur.Bat.Baie.Gestion;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using COMETH.Moteur.Bat.Gestion_Ouverture;
using COMETH.Typologie;

namespace COMETH.Moteur.Bat.Groupe
{

    /// <summary>
    /// Most members are plain accessors. The behaviour lives in the constructors, Transfert_Data
    /// and the clock handlers, and the calculation order inside an hour is fixed by the delegates
    /// chosen in Choix_Mode_Calcul.
    /// </summary>
    internal class COMETH_Groupe : COMETH_Objet, IMoteur_Groupe
    {
        #region EventHandling

        /// <summary>
        /// Raised by Calcul_Ventilation_Mecanique at the start of each real hour, after every
        /// repris and souffle bouche has received the group's temperature, density, moisture and
        /// authorisations, so subscribers see this hour's inputs.
        /// </summary>
        public event EventHandler OnNewHour_Zone_Ventil_Meca;
        protected virtual void NewHour_Zone_Ventil_Meca(EventArgs e)
        {
            if (OnNewHour_Zone_Ventil_Meca != null)
                OnNewHour_Zone_Ventil_Meca(this, e);
        }

        public event EventHandler OnNewHour_Zone_Ven_Multi_Fonctions;
        protected virtual void NewHour_Zone_Multi_Fonctions(EventArgs e)
        {
            if (OnNewHour_Zone_Ven_Multi_Fonctions != null)
                OnNewHour_Zone_Ven_Multi_Fonctions(this, e);
        }

        /// <summary>
        /// Raised from Calcul_Groupe_Reel after MAJ_Ventilation_Mecanique has refreshed the bouches
        /// with the post-crossing air temperature, so handlers work on the updated bouche state.
        /// </summary>
        public event EventHandler OnEndHour_Zone_Ventil_Meca;
        protected virtual void EndHour_Zone_Ventil_Meca(EventArgs e)
        {
            if (OnEndHour_Zone_Ventil_Meca != null)
                OnEndHour_Zone_Ventil_Meca(this, e);
        }
        #endregion

        #region PrivateAttribute
        private double m_Atgr = 0;
        /// <summary>
        /// Hourly occupancy indexed by simulation hour; any value above zero is copied as 1 into
        /// the comfort and season objects, and zero stays 0.
        /// </summary>
        private double[] m_Ind_occ;
        /// <summary>
        /// Separate occupancy series handed to every mobile-protection controller built in
        /// Transfert_Data, independent of m_Ind_occ.
        /// </summary>
        private double[] m_Ind_occ_gpm;
        private double[] m_Ind_Ecl;
        private double m_Pderog;
        /// <summary>
        /// Starts at 0.5 but Copy overwrites it with the input group's value; Transfert_Data reads
        /// it for the window-opening and manual protection controllers, so Copy has to run before.
        /// </summary>
        private double m_Pocc = 0.5;
        private int m_Iheberge;
        #region Intermediaires
        /// <summary>
        /// Moisture carried across hours: each new hour copies m_Wi_fin into m_Wi_prev before
        /// anything is transmitted, so m_Wi_fin has to hold the end-of-hour value; 0.002 is the
        /// value the first hour starts from.
        /// </summary>
        private double m_Wi_prev = 0;

        private double m_Wi_fin = 0.002;

        /// <summary>
        /// Mixed-air results copied from m_Echange_Air_Souffle by Bilan_Echange_Air each real hour
        /// and written into the RC network before the emitter crossing.
        /// </summary>
        private double m_Weq = 0.002;

        private double m_Heq = 0;

        private double m_Meq = 0;

        private double m_Rho_Int;

        /// <summary>
        /// Set by Receive_Qrep from any positive relance report and handed to every souffle bouche
        /// before the post-crossing step; they keep their value until Receive_Qrep is called again.
        /// </summary>
        private bool m_Is_Gen_report_Ch_h_1 = false;
        private bool m_Is_Gen_report_Fr_h_1 = false;

        /// <summary>
        /// Magnitude of the brasseur temperature correction of the hour, written only to the C-mode
        /// output O_Dtheta_tot_BA.
        /// </summary>
        private double m_Dtheta_tot_BA = 0;

        private double m_Debit_Air_Neuf;
        private double m_Debit_Mas_Gr;
        private double m_Debit_Air_Traversant;
        /// <summary>
        /// Sum of the souffle flows of all aerations, rebuilt by Calcul_Aeration_Fenetres at each
        /// new hour and compared with the window-opening flow in Bilan_Echange_Air.
        /// </summary>
        private double m_Qm_Aeration;

        #endregion
        #region OutputConf
        private bool m_Is_Climatise;
        private bool m_Is_ClimFictive;
        private double m_Temp_air;
        private double m_O_Temp_op;
        private double m_Temp_air_moy;
        private double m_Temp_op_moy;
        private double m_O_Q_sys_lat;
        /// <summary>
        /// The Pro flags are booleans read from the season object in Transmet_Saison; the Eff
        /// authorisations are ints set by the season events and turned into booleans with != 0
        /// wherever they are passed on.
        /// </summary>
        private bool m_Aut_Fr_Pro;
        private bool m_Aut_Ch_Pro;
        private int m_Aut_Fr_Eff;
        private int m_Aut_Ch_Eff;
        /// <summary>
        /// Copies of the crossing object's effective authorisations, taken at the end of a real
        /// hour; Auth_fr is handed to each baie's window management at the next hour.
        /// </summary>
        private bool m_Auth_Fr;
        private bool m_Auth_Ch;
        #endregion

        #region OutputConso
        private double m_B_Ch_Horaire;
        private double m_B_Fr_Horaire;
        private double m_W_Ecl_Horaire;
        private double m_O_Psys;
        /// <summary>
        /// Consumption matrix that generators add into through Receive_Cef; OnNewHour_Init clears
        /// it and Bilan_Energies_Consommees copies it to the hourly output.
        /// </summary>
        private COMETH_Matrice_Consommation m_Q_Cef_gr;
        private double m_O_Qprelec;
        private double m_O_Cef_aux_dp;
        private double m_O_Cef_aux_ds;
        #endregion

        #region DTI
        /// <summary>
        /// Three rolling one-week windows (168 hourly conductances) filled by
        /// Calcul_Deperdition_Semaine and averaged by Calcul_DTI; Init_Objects pre-fills them with
        /// zeros so every Dequeue finds an element.
        /// </summary>
        private Queue<double> m_Hei_Semaine;
        private Queue<double> m_Hes_Semaine;
        private Queue<double> m_Hth_Semaine;
        private double m_DTI;
        #endregion
        #region OutputGroupeAtt
        /// <summary>
        /// Surfaces stored by the Calcul_Surface_* methods: m_O_AT_gr adds the opaque total from
        /// Calcul_Total_Surface_Parois to the baies, while m_O_AT_Perm_gr adds the vertical and
        /// horizontal opaque totals instead.
        /// </summary>
        private double m_O_AT_gr;
        private double m_O_AT_Perm_gr;
        private double m_O_Abaies_sud_gr;
        private double m_O_Aparoi_vert_gr;
        private double m_O_Aparoi_horiz_gr;
        private double m_O_Abaies_vert_gr;
        private double m_O_Abaies_horiz_gr;
        #endregion

        #region DataEntree
        private double m_At;

        private double m_V;

        private double m_S_H2O_eq;

        private double m_Fsa;

        /// <summary>
        /// Group area used to scale emitter shares (A_eff), lit areas and the brasseur surface cap;
        /// it is set by Copy and also read through the Agr property.
        /// </summary>
        public double m_Agr;

        private double[] m_Temp_Cons_Fr;

        private double[] m_Temp_Cons_Ch;

        private float[] m_IndChaud;

        private float[] m_IndFroid;
        private double[] m_Ind_Vac;
        /// <summary>
        /// Read by Choix_Mode_Calcul in the C and EC modes: zero subscribes the group to the season
        /// results, any other value calls TestOnNullEvent instead.
        /// </summary>
        private int m_Max_Id_Raccord_Reseau = 0;
        #endregion
        #region AuxiliaireVentil

        /// <summary>
        /// Lit-area ratios rebuilt by Calcul_EclEvent: the plain fields sum Ratio_ecl_nat ×
        /// Rat_local over lighting objects, split between T_LARGE volumes and all others, and the
        /// _gr fields are those sums times m_Agr.
        /// </summary>
        private double aAeclNat2_gr = 0;

        private double aAeclNat01_gr = 0;

        private double aAeclNat2 = 0;

        private double aAeclNat01 = 0;

        /// <summary>
        /// Per-area values computed in Calcul_EclEvent as a flux term divided by the matching _gr
        /// area; aEinat_GV_GVU is the sum of the GV and GVU values and is what the lighting objects
        /// and outputs receive.
        /// </summary>
        private double aEinatVN_grp = 0;

        private double aEinatGV_grp = 0;

        private double aEinatGVU_grp = 0;

        private double aEinat_GV_GVU = 0;

        /// <summary>
        /// Required heating and cooling demands summed over every Receive_Qreq_* call; only
        /// Init_Conso resets them, and the ThCE season feed pushes their current value each hour.
        /// </summary>
        private double m_Q_reqgr_ch = 0;
        private double m_Q_reqgr_fr = 0;
        #endregion
        #region CollectionAttribute
        private COMETH_Baie_Collection m_Baie_Collection;
        private COMETH_Lineaire_Collection m_Lineaire_Collection;
        private COMETH_Paroi_Opaque_Collection m_Paroi_Opaque_Collection;
        private COMETH_Croisement_Emetteur_Rc m_Croisement_Emetteur_Rc;
        private COMETH_Bilan_Hydrique m_Bilan_Hydrique;
        private COMETH_Eclairage_Collection m_Eclairage_Collection;
        private COMETH_Emetteur_Chaud_Collection m_Emetteur_chaud_Collection;
        private COMETH_Emetteur_Froid_Collection m_Emetteur_froid_Collection;
        private IMoteur_Ventilateur_Local_Collection m_Ventilateur_local_Collection;
        private COMETH_Emetteur_ECS_Collection m_Emetteur_ECS_Collection;
        private COMETH_Transparence_Enveloppe_Collection m_Transparence_Enveloppe_Collection;
        /// <summary>
        /// These two lists hold every repris and souffle bouche, aeration ones included, while the
        /// Base lists below receive only the DAV and plain variants; Transfert_Data fills all four.
        /// </summary>
        private List<IMoteur_Ventil_Specifique_Repris> m_Ventil_Specifique_Repris_Collection;
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Souffle_Collection;
        private List<COMETH_Ventil_Specifique_Base_Souffle> m_Ventil_Base_Souffle_Groupe = new List<COMETH_Ventil_Specifique_Base_Souffle>();
        private List<COMETH_Ventil_Specifique_Base_Repris> m_Ventil_Base_Repris_Groupe = new List<COMETH_Ventil_Specifique_Base_Repris>();
        private COMETH_Apport_Interne_Collection m_Apport_Interne_Collection;
        private IMoteur_Calcul_Pertes_Recuperable m_Pertes_Recuperable;
        private COMETH_Inertie m_Inertie;
        /// <summary>
        /// Air-exchange slots of the enclosure balance, sized either by Init_Echange_Air_Capacity
        /// or, for a non-hall group still unsized, by Transfert_Data with three slots plus one per
        /// bouche.
        /// </summary>
        private COMETH_Echange_Air_Collection m_Echange_Air_Souffle;
        private COMETH_Echange_Air_Collection m_Echange_Air_Repris;
        private COMETH_Ouverture_Baies m_Ouverture_Baies;
        private Boolean m_Is_Hall = false;
        private bool m_Is_Hall_Virtuel = false;
        private double m_R = 0;
        #endregion
        #region SaisonsRelance
        private COMETH_Indicateurs_Confort m_Indicateurs_Confort;
        private COMETH_Calcul_Confort_Dete m_Indicateurs_Confort_dete;
        private COMETH_Saison_Groupe m_Saison_Groupe;

        private COMETH_Relance m_Relance;
        #endregion

        #region InteretRes

        private COMETH_Aeration_Collection m_Aeration_Collection;
        private COMETH_Brasseur_Air_Collection m_Brasseur_Air_Collection;
        private IMoteur_Emission_Rafraichissement_Direct m_Em_Raf_Direct;

        private COMETH_Data_Sortie_Groupe m_Data_Sortie_Groupe;
        #endregion
        #region Delegues
        /// <summary>
        /// Delegates fixed at construction: Calcul_Groupe selects the real or virtual hour, the two
        /// Mode_Calcul delegates run before and after the emitter crossing,
        /// m_Transmet_Donnees_Saison feeds the 28-day season history and Injecte_Data writes the
        /// mode-specific outputs.
        /// </summary>
        private Delegate_Calcul_Groupe Calcul_Groupe;
        private Mode_Calcul Mode_Calcul_En_Cours_Post_Croisement;
        private Mode_Calcul Mode_Calcul_En_Cours_Relance;
        private D_Transmet_Donnees_Saison m_Transmet_Donnees_Saison;
        private D_Injection Injecte_Data;
        #endregion
        #endregion

        #region PublicProperty
        /// <summary>
        /// Recomputed at each new hour as 350.4 / (273 + RC air temperature); at 20 °C that is
        /// 350.4 / 293 ≈ 1.196.
        /// </summary>
        public double Rho_Int { get => m_Rho_Int; set => m_Rho_Int = value; }
        public double Debit_Air_Neuf { get => m_Debit_Air_Neuf; set => m_Debit_Air_Neuf = value; }
        public double Debit_Massique_Groupe { get => m_Debit_Mas_Gr; set => m_Debit_Mas_Gr = value; }
        public double Debit_Air_Traversant { get => m_Debit_Air_Traversant; set => m_Debit_Air_Traversant = value; }
        internal double Wi_prev { get => m_Wi_prev; set => m_Wi_prev = value; }
        internal double Wi_fin { get => m_Wi_fin; set => m_Wi_fin = value; }
        public double Weq { get => m_Weq; set => m_Weq = value; }
        public double Heq { get => m_Heq; set => m_Heq = value; }
        public double Meq { get => m_Meq; set => m_Meq = value; }

        public bool Aut_Fr_Pro { get => m_Aut_Fr_Pro; set => m_Aut_Fr_Pro = value; }
        public bool Aut_Ch_Pro { get => m_Aut_Ch_Pro; set => m_Aut_Ch_Pro = value; }
        public int Aut_Fr_Eff { get => m_Aut_Fr_Eff; set => m_Aut_Fr_Eff = value; }
        public int Aut_Ch_Eff { get => m_Aut_Ch_Eff; set => m_Aut_Ch_Eff = value; }
        /// <summary>
        /// Choix_Mode_Calcul reads this value only from the constructors, so setting it afterwards
        /// does not change the season subscriptions already made.
        /// </summary>
        public int Max_Id_Raccord_Reseau { get => m_Max_Id_Raccord_Reseau; set => m_Max_Id_Raccord_Reseau = value; }

        public double Temp_air
        {
            get { return m_Temp_air; }
        }
        public double Temp_op
        {
            get { return m_O_Temp_op; }
        }

        public bool Auth_fr
        {
            get { return m_Auth_Fr; }
        }

        public bool Auth_ch
        {
            get { return m_Auth_Ch; }
        }

        public double Temp_air_moy
        {
            get { return m_Temp_air_moy; }
        }
        public double Temp_op_moy
        {
            get { return m_Temp_op_moy; }
        }

        public double O_Q_sys_lat
        {
            get { return m_O_Q_sys_lat; }
            set { m_O_Q_sys_lat = value; }
        }
        public double O_AT_gr
        {
            get
            {
                return m_O_AT_gr;
            }
        }
        public double O_AT_Perm_gr
        {
            get
            {
                return m_O_AT_Perm_gr;
            }
        }
        public double O_Abaies_sud_gr
        {
            get
            {
                return m_O_Abaies_sud_gr;
            }
        }

        public double O_Aparoi_vert_gr
        {
            get
            {
                return m_O_Aparoi_vert_gr;
            }
        }

        public double O_Aparoi_horiz_gr
        {
            get
            {
                return m_O_Aparoi_horiz_gr;
            }
        }
        public double O_Abaies_vert_gr
        {
            get
            {
                return m_O_Abaies_vert_gr;
            }
        }

        public double O_Abaies_horiz_gr
        {
            get
            {
                return m_O_Abaies_horiz_gr;
            }

        }
        public COMETH_Matrice_Consommation Q_Cef
        {
            get { return m_Q_Cef_gr; }
            set { m_Q_Cef_gr = value; }
        }
        public double O_CeF_aux_ds
        {
            get { return m_O_Cef_aux_ds; }
            set { m_O_Cef_aux_ds = value; }
        }

        public Queue<double> Hei_Semaine
        {
            get { return m_Hei_Semaine; }
            set { m_Hei_Semaine = value; }
        }
        public Queue<double> Hes_Semaine
        {
            get { return m_Hes_Semaine; }
            set { m_Hes_Semaine = value; }
        }
        public Queue<double> Hth_Semaine
        {
            get { return m_Hth_Semaine; }
            set { m_Hth_Semaine = value; }
        }
        public double DTI
        {
            get { return m_DTI; }
        }

        private double At
        {
            get
            {
                return m_At;
            }
        }

        public double V
        {
            get
            {
                return m_V;
            }
        }

        public double S_H2O_eq
        {
            get
            {
                return m_S_H2O_eq;
            }
        }

        public double Fsa
        {
            get
            {
                return m_Fsa;
            }
        }

        public double Agr
        {
            get
            {
                return m_Agr;
            }
        }

        public double[] Temp_Cons_Fr
        {
            get
            {
                return m_Temp_Cons_Fr;
            }
        }

        public double[] Temp_Cons_Ch
        {
            get
            {
                return m_Temp_Cons_Ch;
            }

        }

        public Boolean Is_Hall
        {
            get
            {
                return m_Is_Hall;
            }
        }

        public Boolean Is_Hall_Virtuel
        {
            get
            {
                return m_Is_Hall_Virtuel;
            }
        }

        internal double R
        {
            get { return m_R; }
        }

        internal double Atgr
        {
            get { return m_Atgr; }
        }

        public double Pocc
        {
            get { return m_Pocc; }
        }
        public bool Is_climatise
        {
            get { return m_Is_Climatise; }
        }
        public bool Is_climfictive
        {
            get { return m_Is_ClimFictive; }
        }


        public double[] Ind_occ
        {
            get { return m_Ind_occ; }
        }
        public double[] Ind_occ_gpm
        {
            get { return m_Ind_occ_gpm; }
        }   
		public double[] Ind_Vac 
        {
            get { return m_Ind_Vac; }
        }

        public double[] Ind_Ecl
        {
            get { return m_Ind_Ecl; }
        }
        public double Pderog
        {
            get { return m_Pderog; }
        }

        public int Iheberge
        {
            get { return m_Iheberge; }
            set { m_Iheberge = value; }
        }

        public float[] IndChaud
        {
            get { return m_IndChaud; }
            set { m_IndChaud = value; }
        }
        public float[] IndFroid
        {
            get { return m_IndFroid; }
            set { m_IndFroid = value; }
        }

        public List<COMETH_Ventil_Specifique_Base_Souffle> Ventil_Base_Souffle_Groupe
        {
            get { return m_Ventil_Base_Souffle_Groupe; }
            set { m_Ventil_Base_Souffle_Groupe = value; }
        }
        public List<COMETH_Ventil_Specifique_Base_Repris> Ventil_Base_Repris_Groupe
        {
            get { return m_Ventil_Base_Repris_Groupe; }
            set { m_Ventil_Base_Repris_Groupe = value; }
        }

        public COMETH_Croisement_Emetteur_Rc Croisement_Emetteur_Rc
        {
            get { return m_Croisement_Emetteur_Rc; }
            set { m_Croisement_Emetteur_Rc = value; }
        }

        public COMETH_Bilan_Hydrique Bilan_Hydrique
        {
            get { return m_Bilan_Hydrique; }
            set { m_Bilan_Hydrique = value; }
        }
        public COMETH_Eclairage_Collection Eclairage_Collection
        {
            get { return m_Eclairage_Collection; }
            set { m_Eclairage_Collection = value; }
        }
        public COMETH_Baie_Collection Baie_Collection
        {
            get { return m_Baie_Collection; }
            set { m_Baie_Collection = value; }
        }
        public COMETH_Paroi_Opaque_Collection Paroi_Opaque_Collection
        {
            get { return m_Paroi_Opaque_Collection; }
            set { m_Paroi_Opaque_Collection = value; }
        }
        public COMETH_Lineaire_Collection Lineaire_Collection
        {
            get { return m_Lineaire_Collection; }
            set { m_Lineaire_Collection = value; }
        }
        public COMETH_Emetteur_Chaud_Collection Emetteur_chaud_Collection
        {
            get { return m_Emetteur_chaud_Collection; }
            set { m_Emetteur_chaud_Collection = value; }
        }
        public IMoteur_Ventilateur_Local_Collection Ventilateur_local_Collection
        {
            get { return m_Ventilateur_local_Collection; }
            set { m_Ventilateur_local_Collection = value; }
        }
        public COMETH_Emetteur_Froid_Collection Emetteur_froid_Collection
        {
            get { return m_Emetteur_froid_Collection; }
            set { m_Emetteur_froid_Collection = value; }
        }
        public COMETH_Emetteur_ECS_Collection Emetteur_ECS_Collection
        {
            get { return m_Emetteur_ECS_Collection; }
            set { m_Emetteur_ECS_Collection = value; }
        }
        public COMETH_Transparence_Enveloppe_Collection Transparence_Enveloppe_Collection
        {
            get { return m_Transparence_Enveloppe_Collection; }
            set { m_Transparence_Enveloppe_Collection = value; }
        }

        public List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection
        {
            get { return m_Ventil_Specifique_Repris_Collection; }
            set { m_Ventil_Specifique_Repris_Collection = value; }
        }
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Souffle_Collection
        {
            get { return m_Ventil_Specifique_Souffle_Collection; }
            set { m_Ventil_Specifique_Souffle_Collection = value; }
        }
        public COMETH_Apport_Interne_Collection Apport_Interne_Collection
        {
            get { return m_Apport_Interne_Collection; }
            set { m_Apport_Interne_Collection = value; }
        }
        public IMoteur_Calcul_Pertes_Recuperable Pertes_Recuperable
        {
            get { return m_Pertes_Recuperable; }
            set { m_Pertes_Recuperable = value; }
        }
        public COMETH_Inertie Inertie
        {
            get { return m_Inertie; }
            set { m_Inertie = value; }
        }
        public COMETH_Echange_Air_Collection Echange_Air_Souffle
        {
            get { return m_Echange_Air_Souffle; }
            set { m_Echange_Air_Souffle = value; }
        }
        public COMETH_Echange_Air_Collection Echange_Air_Repris
        {
            get { return m_Echange_Air_Repris; }
            set { m_Echange_Air_Repris = value; }
        }

        public COMETH_Indicateurs_Confort Indicateurs_Confort
        {
            get { return m_Indicateurs_Confort; }
            set { m_Indicateurs_Confort = value; }
        }

        public COMETH_Calcul_Confort_Dete indicateurs_Confort_dete
        {
            get { return m_Indicateurs_Confort_dete; }
            set { m_Indicateurs_Confort_dete = value; }
        }

        public COMETH_Saison_Groupe Saison_Groupe
        {
            get { return m_Saison_Groupe; }
            set { m_Saison_Groupe = value; }
        }
        /// <summary>
        /// m_Relance is assigned only in Transfert_Data, so the initialization and hourly handlers
        /// that read it need that call to have happened first.
        /// </summary>
        public COMETH_Relance Relance
        {
            get { return m_Relance; }
        }

        public COMETH_Aeration_Collection Aeration_Collection
        {
            get { return m_Aeration_Collection; }
            set { m_Aeration_Collection = value; }
        }

        public COMETH_Brasseur_Air_Collection Brasseur_Air_Collection
        {
            get { return m_Brasseur_Air_Collection; }
            set { m_Brasseur_Air_Collection = value; }
        }

        public IMoteur_Emission_Rafraichissement_Direct Em_Raf_Direct
        {
            get { return m_Em_Raf_Direct; }
            set { m_Em_Raf_Direct = value; }
        }

        public COMETH_Data_Sortie_Groupe Data_Sortie_Groupe
        {
            get { return m_Data_Sortie_Groupe; }
            set { m_Data_Sortie_Groupe = value; }
        }
        #endregion

        /// <summary>
        /// Constructeur d'un groupe virtuel : le groupe est abonné au calcul du hall.
        /// </summary>
        /// <param name="aCalcul"></param> Cadenceur déclenchant le calcul du hall
        /// <param name="aCOMETH_Zone"></param> Zone parente
        public COMETH_Groupe(COMETH_Event_Raiser aCalcul, COMETH_Zone aCOMETH_Zone)
        {
            ParentZone = aCOMETH_Zone;
            ParentBatiment = aCOMETH_Zone.ParentBatiment;
            ParentProjet = aCOMETH_Zone.ParentProjet;
            Init_Objects();
            // The virtual group always uses the hall season algorithm; it has to exist before
            // Choix_Mode_Calcul, which subscribes to its events.
            m_Saison_Groupe = new COMETH_Saisons_Groupe_AlgoHallVirtuel();
            Calcul_Groupe = Calcul_Groupe_Virtuel;
            // A virtual group only shifts its moisture at each new hour; it gets no
            // OnNewHour_Init, so its consumption accumulators, ventilation and aeration are not
            // driven from here.
            Cadenceur.OnNewHour += Groupe_Virtuel_init_pas_en_cours;
            Cadenceur.OnInitialization += COMETH_Groupe_Initialize;
            // Subscribed unconditionally, so every hall calculation event runs
            // Calcul_Groupe_Virtuel, the hydric balance, for this group.
            aCalcul.Calcul_Hall_Event += Calcul_Horaire_Groupe;
            Choix_Mode_Calcul();
        }

        /// <summary>
        /// Constructeur d'un groupe réel : copie des propriétés du groupe d'entrée et initialisation du calcul des saisons.
        /// </summary>
        /// <param name="aGroupe"></param> Groupe d'entrée copié
        /// <param name="aData_Sortie_Groupe"></param> Sorties du groupe
        /// <param name="aCalcul"></param> Cadenceur déclenchant le calcul du hall
        /// <param name="aCOMETH_Zone"></param> Zone parente
        public COMETH_Groupe(ICOMETH_Groupe aGroupe, COMETH_Data_Sortie_Groupe aData_Sortie_Groupe, COMETH_Event_Raiser aCalcul, COMETH_Zone aCOMETH_Zone)
        {
            ParentZone = aCOMETH_Zone;
            ParentBatiment = aCOMETH_Zone.ParentBatiment;
            ParentProjet = aCOMETH_Zone.ParentProjet;
            Init_Objects();
            // Copie des propriétés de l'instance COMETH_Groupe
            Copy(aGroupe);
            // Initialisation des objets composant le groupe
            // initialisation du calcul des saisons
            if (aGroupe.ISaison is COMETH_Data_Saison_Groupe_Algo2012)
                m_Saison_Groupe = new COMETH_Saisons_Groupe_Algo2012();
            else if (aGroupe.ISaison is COMETH_Data_Saison_Groupe_Algo2014)
                m_Saison_Groupe = new COMETH_Saisons_Groupe_Algo2014();
            else throw new NotSupportedException("Type de calcul des saisons inconnu");
            // Copy above set m_Is_Hall, which decides the hall subscription below, and the season
            // object created just before has to exist when Choix_Mode_Calcul subscribes to it; an
            // ISaison of any other type stops construction with NotSupportedException.
            Calcul_Groupe = Calcul_Groupe_Reel;
            Cadenceur.OnInitialization += COMETH_Groupe_Initialize;
            // OnNewHour_Init resets accumulators and pushes the previous hour's state each hour;
            // Groupe_init_jour_en_cours runs the season algorithm once per day.
            Cadenceur.OnNewHour += OnNewHour_Init;
            Cadenceur.OnNewDay += Groupe_init_jour_en_cours; // A la fin de l'ajout du groupe virtuel, on laisse le groupe virtuel abonner le groupe à ses propres méthodes inhérentes à l'algo de Hall
            // Only a group copied with Is_Hall set is driven by the hall calculation event here;
            // otherwise this constructor leaves Calcul_Horaire_Groupe unsubscribed.
            if (m_Is_Hall) aCalcul.Calcul_Hall_Event += Calcul_Horaire_Groupe;
            Choix_Mode_Calcul();


            // Assignation aux sorties du groupe
           m_Indicateurs_Confort_dete = new COMETH_Calcul_Confort_Dete(aGroupe, ParentZone.Usage);
            // The summer-comfort calculator and the output record are set here, after the mode
            // choice; Transfert_Data reads both when it builds baies and output collections.
            m_Data_Sortie_Groupe = aData_Sortie_Groupe;
            // dateTime
            m_Data_Sortie_Groupe.O_Tic_Start = aGroupe.Tic_Start;
            m_Data_Sortie_Groupe.O_Tic_End = aGroupe.Tic_End;


            // Hourly outputs are written at each end of hour and summary outputs at finalization,
            // both into the m_Data_Sortie_Groupe assigned just above.
            Cadenceur.OnEndHour += Injecte_Data_Sortie_Horaire;
            Cadenceur.OnFinalization += Injecte_Data_Sortie_Final;
        }

        /// <summary>
        /// Creates empty collections so Transfert_Data can add to them; both constructors call it
        /// right after setting the parents and before anything else touches the collections.
        /// </summary>
        private void Init_Objects()
        {
            m_Eclairage_Collection = new COMETH_Eclairage_Collection();
            m_Baie_Collection = new COMETH_Baie_Collection();
            m_Paroi_Opaque_Collection = new COMETH_Paroi_Opaque_Collection();
            m_Lineaire_Collection = new COMETH_Lineaire_Collection();
            m_Emetteur_chaud_Collection = new COMETH_Emetteur_Chaud_Collection();
            m_Emetteur_froid_Collection = new COMETH_Emetteur_Froid_Collection();
            m_Emetteur_ECS_Collection = new COMETH_Emetteur_ECS_Collection();
            m_Transparence_Enveloppe_Collection = new COMETH_Transparence_Enveloppe_Collection();
            m_Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>();
            m_Ventil_Specifique_Souffle_Collection = new List<IMoteur_Ventil_Specifique_Souffle>();
            m_Ventilateur_local_Collection = new COMETH_Ventilateur_Local_Collection();
            m_Apport_Interne_Collection = new COMETH_Apport_Interne_Collection();
            m_Pertes_Recuperable = new COMETH_Calcul_Pertes_Recuperables();
            m_Indicateurs_Confort = new COMETH_Indicateurs_Confort();
            m_Croisement_Emetteur_Rc = new COMETH_Croisement_Emetteur_Rc();
            m_Aeration_Collection = new COMETH_Aeration_Collection();
            m_Brasseur_Air_Collection = new COMETH_Brasseur_Air_Collection();
            m_Q_Cef_gr = new COMETH_Matrice_Consommation();
            // Initialisation des objets liés au calcul du DTI
            m_Hei_Semaine = new Queue<double>(168);
            m_Hes_Semaine = new Queue<double>(168);
            m_Hth_Semaine = new Queue<double>(168);
            // Each weekly window gets 168 zeros; Calcul_Deperdition_Semaine dequeues before it
            // enqueues, so the length stays 168, which is the count Calcul_DTI reads.
            for (int i = 0; i < 168; i++)
            {
                m_Hei_Semaine.Enqueue(0);
                m_Hes_Semaine.Enqueue(0);
                m_Hth_Semaine.Enqueue(0);
            }
        }

        /// <summary>
        /// Chooses from the climate mode the starting authorisations and the delegates for the pre-
        /// and post-crossing steps, the season-history feed and the hourly output injection; any
        /// other mode throws NotSupportedException. Season events subscribed here call
        /// Get_Resultat_CalculSaison_*, which overwrite m_Aut_*_Eff.
        /// </summary>
        private void Choix_Mode_Calcul()
        {
            if (Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV_HYD)
            {
                // GV modes, with or without the hydric variant, start with heating effective and
                // prospective and cooling off; their pre- and post-crossing steps do nothing and
                // the season history follows ThB.
                m_Aut_Ch_Eff = 1;
                m_Aut_Fr_Eff = 0;
                m_Aut_Ch_Pro = true;
                m_Aut_Fr_Pro = false;

                Mode_Calcul_En_Cours_Post_Croisement = Calcul_BBIO_Post_Croisement;
                Mode_Calcul_En_Cours_Relance = Calcul_BBIO_Pre_Croisement;
                // 0 - Algo BBIO (1)
                m_Transmet_Donnees_Saison = m_Transmet_Donnees_Saison_ThB;
                // Chauffage
                m_Saison_Groupe.OnCalculSaison_Chaud += Get_Resultat_CalculSaison_Chaud;
                // Froid
                m_Saison_Groupe.OnCalculSaison_Froid += Get_Resultat_CalculSaison_Froid;

                Injecte_Data = Injecte_Data_Sortie_B;

            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD)
            {
                // C modes share those starting authorisations; before the crossing the relance set
                // points are computed, after it the local fans run, and the season history records
                // required demands and Psys (ThCE).
                m_Aut_Ch_Eff = 1;
                m_Aut_Fr_Eff = 0;
                m_Aut_Ch_Pro = true;
                m_Aut_Fr_Pro = false;

                Mode_Calcul_En_Cours_Post_Croisement = Calcul_C_Post_Croisement;
                Mode_Calcul_En_Cours_Relance = Calcul_C_Pre_Croisement;
                // 0 - Algo C (1)
                m_Transmet_Donnees_Saison = m_Transmet_Donnees_Saison_ThCE;
                // Connectage des évènements inhérents à l'algo C
                if (m_Max_Id_Raccord_Reseau == 0)
                {
                    // Chauffage
                    m_Saison_Groupe.OnCalculSaison_Chaud += Get_Resultat_CalculSaison_Chaud;
                    // Froid
                    m_Saison_Groupe.OnCalculSaison_Froid += Get_Resultat_CalculSaison_Froid;
                }
                else
                {
                    m_Saison_Groupe.TestOnNullEvent();
                }
                Injecte_Data = Injecte_Data_Sortie_C;
            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_EB_ANAH || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGL_VENT)
            {
                // EB and REGL_VENT start with neither heating nor cooling effective and cooling
                // prospective; after the crossing the weekly conductances are stored, and the E
                // injection computes the DTI from them.
                m_Aut_Ch_Eff = 0;
                m_Aut_Fr_Eff = 0;
                m_Aut_Ch_Pro = false;
                m_Aut_Fr_Pro = true;

                Mode_Calcul_En_Cours_Post_Croisement = Calcul_EB_Post_Croisement;
                Mode_Calcul_En_Cours_Relance = Calcul_EB_Pre_Croisement;
                // 1 - Algo BBIO (0)
                m_Transmet_Donnees_Saison = m_Transmet_Donnees_Saison_ThB;
                // Chauffage
                m_Saison_Groupe.OnCalculSaison_Chaud += Get_Resultat_CalculSaison_Chaud;
                // Froid
                m_Saison_Groupe.OnCalculSaison_Froid += Get_Resultat_CalculSaison_Froid;
                Injecte_Data = Injecte_Data_Sortie_E;
            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_EC_ANAH)
            {
                // EC takes the EB authorisations and outputs, but adds the relance before the
                // crossing and the local fans plus weekly conductances after it.
                m_Aut_Ch_Eff = 0;
                m_Aut_Fr_Eff = 0;
                m_Aut_Ch_Pro = false;
                m_Aut_Fr_Pro = true;

                Mode_Calcul_En_Cours_Post_Croisement = Calcul_EC_Post_Croisement;
                Mode_Calcul_En_Cours_Relance = Calcul_EC_Pre_Croisement;
                // 1 - Algo C (0)
                m_Transmet_Donnees_Saison = m_Transmet_Donnees_Saison_ThCE;
                // Connectage des évènements inhérents à l'algo C
                if (m_Max_Id_Raccord_Reseau == 0)
                {
                    // Chauffage
                    m_Saison_Groupe.OnCalculSaison_Chaud += Get_Resultat_CalculSaison_Chaud;
                    // Froid
                    m_Saison_Groupe.OnCalculSaison_Froid += Get_Resultat_CalculSaison_Froid;
                }
                else
                {
                    m_Saison_Groupe.TestOnNullEvent();
                }
                Injecte_Data = Injecte_Data_Sortie_E;
            }
            else throw new NotSupportedException("Mode de calcul non supporté");
        }

        // Méthode copiant les propriétés de la même classe ainsi codée dans le groupe virtuel.
        public void Copy(ICOMETH_Groupe aGroupe)
        {
            // The input index stored here keys every Receive_ dictionary lookup and tags each
            // bouche built in Transfert_Data.
            ba = aGroupe.Index;

            m_At = aGroupe.At;
            m_Fsa = aGroupe.Fsa;
            m_Agr = aGroupe.Agr;

            m_Temp_Cons_Fr = aGroupe.Temp_Cons_Fr;
            m_Temp_Cons_Ch = aGroupe.Temp_Cons_Ch;

            m_Ind_occ = aGroupe.Ind_occ;
            m_Ind_occ_gpm = aGroupe.Ind_occ_gpm;
            m_Ind_Ecl = aGroupe.Ind_Ecl;

            m_V = aGroupe.V;

            m_S_H2O_eq = aGroupe.S_H2O_eq;

            m_R = aGroupe.R;

            // Decides in the real constructor whether the hall event drives this group, and in
            // Transfert_Data whether the air-exchange slots are allocated.
            m_Is_Hall = aGroupe.Is_Hall;

            m_Pocc = aGroupe.Pocc;
            m_Is_Climatise = aGroupe.Is_Climatise;
            m_Is_ClimFictive = aGroupe.Is_ClimFictive;
            m_Pderog = aGroupe.Pderog;


            m_IndChaud = aGroupe.IndChaud;
            m_IndFroid = aGroupe.IndFroid;

            m_Ind_Vac = aGroupe.Ind_vac;

            m_Iheberge = aGroupe.Iheberge;

            // The air temperature limits go straight into the RC network of the crossing object
            // made by Init_Objects, so Init_Objects has to run before Copy.
            m_Croisement_Emetteur_Rc.Rc.TempAirMax = aGroupe.TempAirMax;
            m_Croisement_Emetteur_Rc.Rc.TempAirMin = aGroupe.TempAirMin;
        }

        #region Transfert_Data_B_C
        /// <summary>
        /// Méthode invoquée lors que le transfert des données du ou des générateur(s) vers les extensions du moteur est terminé. On entre alors dnas le processus global du calcul du besoin et de la consommation à l'échelle horaire.
        /// </summary>
        private void COMETH_Groupe_Initialize(object sender, EventArgs e)
        {
            // At clock initialization the surfaces are recomputed from the loaded baies and walls;
            // for a non-virtual group the RC network is then loaded with the first-hour heating
            // set point, m_Temp_Cons_Ch[0].
            Calcul_Surface_Parois_Dep_Groupe();
            Calcul_Surface_Parois_Dep_Plancher_Bas_Groupe();
            Calcul_Surface_Baies_Sud_Groupe();
            // Le réseau RC du groupe est chargé une fois toutes ses parois connues, à sa température de consigne de chauffage initiale
            if (!Is_Hall_Virtuel) m_Croisement_Emetteur_Rc.Load_COMETH_Data(this, m_Temp_Cons_Ch[0]);
            // Pushes the authorisations set by Choix_Mode_Calcul to the crossing, baies, brasseurs
            // and relance before the first hour; a virtual hall group skips both this and the RC
            // load.
            if (!Is_Hall_Virtuel) Transmet_Saison();
        }
        /// <param name="aGroupe"></param>Groupe faisant l'objet du calcul
        /// <param name="aMasque_Collection"></param>Liste des masques connectés au moteur
        /// <param name="aCalcul"></param>Cadenceur assurant le transfert des prop. du COMETH_Groupe vers les autres sous-objets du moteurs
        /// <param name="lTypo"></param> Typologie transférée
        /// <param name="aInd_Vent"></param> Indicateur ventilateur
        /// <param name="aCOMETH_Gestion_Auto_PM_Collection"></param> Collection contenant les extensions de gestion des PM automatique
        public void Transfert_Data(ICOMETH_Groupe aGroupe,
            COMETH_Masque_Collection aMasque_Collection,
            COMETH_Event_Raiser aCalcul,
            global::COMETH.Typologie.Typologie_Base lTypo,
            int[] aInd_Vent,
            COMETH_Gestion_Auto_PM_Collection aCOMETH_Gestion_Auto_PM_Collection
            )
        {
            // i counts the protections of the current baie; iI tracks the position of the baie
            // just added, which matches mB only if m_Baie_Collection was empty when the call
            // started.
            int i = 0;
            int iI = 0;
            IEnumerator<ICOMETH_Lineaire> mLin_Enum = aGroupe.ILineaire_iterator;
            IEnumerator<COMETH_Data_Paroi_Opaque> mPO_Enum = aGroupe.IParoi_Opaque_iterator;
            IEnumerator<ICOMETH_Apport_Interne> mAI_Enum = aGroupe.IApport_interne_iterator;
            IEnumerator<ICOMETH_Baie> mB_Enum = aGroupe.IBaie_iterator;
            IEnumerator<ICOMETH_Base_Bouche_Conduit> mBC_Enum = aGroupe.IBouche_Conduit_iterator;
            IEnumerator<ICOMETH_Permeabilite> mP_Enum = aGroupe.IPermeabilite_iterator;
            IEnumerator<ICOMETH_Entree_Air> mAE_Enum = aGroupe.IEntree_Air_iterator;
            IEnumerator<ICOMETH_Grille> mG_Enum = aGroupe.IGrille_iterator;
            IEnumerator<ICOMETH_Emetteur> mEM_Enum = aGroupe.IEmetteur_chaud_iterator;
            IEnumerator<ICOMETH_Emetteur> mEF_Enum = aGroupe.IEmetteur_froid_iterator;
            IEnumerator<ICOMETH_Emetteur_ECS> mEECS_Enum = aGroupe.IEmetteur_ECS_iterator;
            IEnumerator<ICOMETH_Eclairage> mECL_Enum = aGroupe.IEclairage_iterator;
            IEnumerator<ICOMETH_Protection_Mobile> mPM_Enum = null;
            IEnumerator<ICOMETH_Aeration> mA_Enum = aGroupe.IAeration_Iterator;
            IEnumerator<ICOMETH_Ventilateur_Local> mVL_Enum = aGroupe.IVentilateur_Local_iterator;
            IEnumerator<ICOMETH_Brasseur_Air> mBrasAir_Enum = aGroupe.IBrasseur_Air_iterator;

            // The direct cooling emission exists only when the input group has one; the auxiliary
            // sums later test Em_Raf_Direct for null.
            if (aGroupe.Em_Raf_Direct != null)
                m_Em_Raf_Direct = ExtensionsManager.AjouteEmissionRafraichissementDirectAuMoteur(aGroupe.Em_Raf_Direct as IData_Emission_Rafraichissement_Direct_Extension);

            // Each baie gets its own output record whose Index is copied from the engine baie, so
            // the output can be matched to the input.
            while (mB_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Baie mSB = null;

                mSB = new COMETH_Data_Sortie_Baie();
                COMETH_Baie mB = new COMETH_Baie(mB_Enum.Current, mSB);
                mSB.Index = mB.Index;

                m_Data_Sortie_Groupe.Data_Sortie_Baie_Collection.Add(mSB);
                m_Baie_Collection.Add(mB);
                //Création objet gestion d'ouverture des fenêtres
                m_Baie_Collection[m_Baie_Collection.Count - 1].Gestion_Ouverture = new COMETH_Gestion_Ouverture_Baies(mB_Enum.Current.IGestion_Ouverture, lTypo, m_Pocc, m_Ind_occ, m_Is_Climatise, aGroupe.IRelance.Theta_iifr, lTypo.IndFroid, m_Indicateurs_Confort_dete);
                //Création des objets gestion des PM des baies
                mPM_Enum = mB_Enum.Current.IProtection_Mobile_iterator;
                //Initialisation
                Object mFPM = null;
                // Defaults for a baie without a first protection. When several protections of the
                // same kind exist, the last one read sets mtype_PM, the management type and mFPM.
                E_Type_GPM_SE_V PM_GPM_SE_V = E_Type_GPM_SE_V.NON_DEFINI;
                E_Type_GPM_SV PM_GPM_SV = E_Type_GPM_SV.NON_DEFINI;
                global::COMETH.Extensions.Enums.Bat.E_Type_PM mtype_PM = global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_NO_MOBILE_SHADING_DEVICE;
                ICOMETH_Second_Protection_Mobile mSPM = null;
                if (mPM_Enum != null)
                {
                    i = 0;
                    while (mPM_Enum.MoveNext())
                    {
                        // Autre protections take their type from the input, while Vénitien ones
                        // force T_PM_OUTER_SHUTTER_BLINDS; a second protection only records mSPM
                        // for the manual controllers and leaves mtype_PM unchanged.
                        if (mPM_Enum.Current is ICOMETH_First_Protection_Mobile_Autre)
                        {
                            m_Baie_Collection[iI].Protection_Mobile_Collection.Add(new COMETH_Protection_Mobile_Autre(mPM_Enum.Current as ICOMETH_First_Protection_Mobile_Autre, mB.Id_Ori));
                            mtype_PM = (mPM_Enum.Current as ICOMETH_First_Protection_Mobile_Autre).Type_PM;
                            PM_GPM_SE_V = (mPM_Enum.Current as ICOMETH_First_Protection_Mobile_Autre).Type_GPM_SE_V;
                            mFPM = mPM_Enum.Current;
                        }
                        if (mPM_Enum.Current is ICOMETH_First_Protection_Mobile_Venitien)
                        {
                            m_Baie_Collection[iI].Protection_Mobile_Collection.Add(new COMETH_Protection_Mobile_Venitien(mPM_Enum.Current as ICOMETH_First_Protection_Mobile_Venitien, mB_Enum.Current.Id_Ori));
                            mtype_PM = global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_OUTER_SHUTTER_BLINDS;
                            PM_GPM_SV = (mPM_Enum.Current as ICOMETH_First_Protection_Mobile_Venitien).Type_GPM_SV;
                            mFPM = mPM_Enum.Current;
                        }
                        if (mPM_Enum.Current is ICOMETH_Second_Protection_Mobile)
                        {
                            m_Baie_Collection[iI].Protection_Mobile_Collection.Add(new COMETH_Second_Protection_Mobile(mPM_Enum.Current as ICOMETH_Second_Protection_Mobile));
                            mSPM = mPM_Enum.Current as ICOMETH_Second_Protection_Mobile;
                        }
                        i++;
                    }
                }
                // Advances once per baie, after its protections were added through the indexer.
                iI++;
                //Attribution de la gestion des PM aux baies
                if (mB.Protection_Mobile_Collection.Count > 0)
                {
                    // Built only for baies with at least one protection. Example: one Vénitien
                    // protection whose type is not BACKUP and no auto extension gives an auto SV
                    // controller plus a manual SV controller that, without a second protection,
                    // gets false, a one-element array and 0.
                    mB.Gestion_Protection_Mobile = new COMETH_CTRL_Assemblage_Gestion_PM(mtype_PM, PM_GPM_SE_V, PM_GPM_SV, mB.PM2, m_Ind_occ_gpm);
                    COMETH_CTRL_Assemblage_Gestion_PM aGPMFROID = mB.Gestion_Protection_Mobile; // needed for 'invalid subscription' compilation error. This intermediate is mandatory !
                    // A positive Id_Gestion_Auto_PM links to an external extension matched on
                    // Data.Index; an empty extension collection throws SimulationException, while
                    // a non-empty one with no match leaves the auto controller unset though
                    // Is_Auto is already true.
                    if (mB_Enum.Current.Id_Gestion_Auto_PM > 0)
                    {
                        //Gestion auto existante
                        aGPMFROID.Is_Auto = true;
                        //On cherche l'instance du Groupe
                        if (aCOMETH_Gestion_Auto_PM_Collection.Count == 0)
                            throw new SimulationException(string.Format("Une extension de gestion de protection mobile est manquante pour la baie {0}", mB_Enum.Current.Name));
                        foreach (IMoteur_CTRL_Gestion_Auto_PM_Extension lM_CGA_PM in aCOMETH_Gestion_Auto_PM_Collection)
                        {
                            if (lM_CGA_PM.Data.Index == mB_Enum.Current.Id_Gestion_Auto_PM)
                            {
                                aGPMFROID.COMETH_CTRL_Gestion_Auto = lM_CGA_PM;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without an extension the auto controller depends on the first-protection
                        // type; a manual controller is built for every handled type except the
                        // no-device case, using second-protection data when mSPM is set.
                        switch (mtype_PM)
                        {
                            case global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_INTEGRATED_SHADING_DEVISE:
                                // For integrated and undefined devices an automatic controller
                                // exists only when the management type is VOLET_ROULANT; any other
                                // value keeps manual control alone.
                                if (PM_GPM_SE_V == E_Type_GPM_SE_V.VOLET_ROULANT)
                                {
                                    aGPMFROID.COMETH_CTRL_Gestion_Auto = new COMETH_CTRL_Gestion_Auto_PM_V(mFPM as ICOMETH_CTRL_Gestion_Auto_PM_V, mB.Prot_Ext, m_Ind_occ_gpm, mB_Enum.Current.Id_Ori);
                                    aGPMFROID.Is_Auto = true;
                                }
                                if (mSPM != null)
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_V(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_V, mB.Prot_Ext, m_Ind_occ_gpm, m_Pocc, m_Pderog, mB.PM2, mSPM.M_Ecl2_Occ, mSPM.Rprot_Occ0);
                                else
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_V(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_V, mB.Prot_Ext, m_Ind_occ_gpm, m_Pocc, m_Pderog, false, new double[1], 0);
                                break;
                            case global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_UNDEFINED_DEVISE:
                                if (PM_GPM_SE_V == E_Type_GPM_SE_V.VOLET_ROULANT)
                                {
                                    aGPMFROID.COMETH_CTRL_Gestion_Auto = new COMETH_CTRL_Gestion_Auto_PM_SE(mFPM as ICOMETH_CTRL_Gestion_Auto_PM_SE, mB.Prot_Ext, m_Ind_occ_gpm, mB_Enum.Current.Id_Ori);
                                    aGPMFROID.Is_Auto = true;
                                }
                                if (mSPM != null)
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_SE(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_SE, mB.Prot_Ext, m_Ind_occ_gpm, m_Pocc, m_Pderog, mB.PM2, mSPM.M_Ecl2_Occ, mSPM.Rprot_Occ0);
                                else
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_SE(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_SE, mB.Prot_Ext, m_Ind_occ_gpm, m_Pocc, m_Pderog, false, new double[1], 0);
                                break;
                            case global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_OUTER_SHUTTER_BLINDS:
                                //Gestion auto pour VR
                                if (PM_GPM_SV != E_Type_GPM_SV.BACKUP)
                                {
                                    aGPMFROID.Is_Auto = true;
                                    aGPMFROID.COMETH_CTRL_Gestion_Auto = new COMETH_CTRL_Gestion_Auto_PM_SV(mFPM as ICOMETH_CTRL_Gestion_Auto_PM_SV, mB.Prot_Ext, m_Ind_occ_gpm, mB_Enum.Current.Id_Ori);
                                }
                                if (mSPM != null)
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_SV(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_SV, mB.Prot_Ext, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Dir, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Dif, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Ref, m_Ind_occ_gpm, m_Pocc, m_Pderog, mB_Enum.Current.Id_Ori, mB.PM2, mSPM.M_Ecl2_Occ, mSPM.Rprot_Occ0);
                                else
                                    aGPMFROID.COMETH_CTRL_Gestion_Manu = new COMETH_CTRL_Gestion_Manu_PM_SV(mFPM as ICOMETH_CTRL_Gestion_Manu_PM_SV, mB.Prot_Ext, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Dir, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Dif, (mFPM as ICOMETH_First_Protection_Mobile_Venitien).Tl_Ref, m_Ind_occ_gpm, m_Pocc, m_Pderog, mB_Enum.Current.Id_Ori, false, new double[1], 0);
                                break;
                            case global::COMETH.Extensions.Enums.Bat.E_Type_PM.T_PM_NO_MOBILE_SHADING_DEVICE:
                                break;
                            // Any other type value stops the transfer with SimulationException.
                            default:
                                throw new SimulationException("Cas gestion PM non prévu");
                        }
                    }

                }
            }

            m_Baie_Collection.Httf = aGroupe.Httf;

            // Opaque walls, like baies, get an output record sharing the engine object's Index.
            while (mPO_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Paroi_Opaque mSPO = null;
                mSPO = new COMETH_Data_Sortie_Paroi_Opaque();
                COMETH_Paroi_Opaque mPO = new COMETH_Paroi_Opaque(mPO_Enum.Current, mSPO);
                mSPO.Index = mPO.Index;
                m_Data_Sortie_Groupe.Data_Sortie_Paroi_Opaque_Collection.Add(mSPO);
                m_Paroi_Opaque_Collection.Add(mPO);
            }

            while (mLin_Enum.MoveNext())
            {
                m_Lineaire_Collection.Add(new COMETH_Lineaire(mLin_Enum.Current));
            }

            // Lighting objects receive m_Baie_Collection, already filled by the baie loop above.
            while (mECL_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Eclairage mSECL = new COMETH_Data_Sortie_Eclairage();
                COMETH_Eclairage mECL = new COMETH_Eclairage(mECL_Enum.Current, mSECL, m_Baie_Collection);
                mSECL.Index = mECL.Index;
                m_Data_Sortie_Groupe.Data_Sortie_Eclairage_Collection.Add(mSECL);
                m_Eclairage_Collection.Add(new COMETH_Eclairage(mECL_Enum.Current, mSECL, m_Baie_Collection));
            }
            // Ajout des apports-internes puis des éclairages à la collection d'apport-interne du moteur
            while (mAI_Enum.MoveNext())
            {
                // Each internal gain receives the typology and the group's RatGr right after being
                // added; lighting objects are appended afterwards, so iterating the internal-gain
                // collection also visits lighting.
                COMETH_Apport_Interne mAI = new COMETH_Apport_Interne(mAI_Enum.Current);
                m_Apport_Interne_Collection.Add(mAI);
                mAI.Transfert_Data(lTypo, aGroupe.RatGr);
            }
            foreach (global::COMETH.Moteur.Ecl.Eclairage.COMETH_Eclairage lM_Ecl in m_Eclairage_Collection)
            {
                m_Apport_Interne_Collection.Add(lM_Ecl);
            }

            /// Initialisation intertie
            m_Inertie = new COMETH_Inertie(aGroupe.IInertie);

            // Only fixed and self-regulating inlets are kept; any other inlet type is skipped.
            // Grilles get an output record and permeabilities do not, and all three kinds share
            // the transparency collection later summed for O_Qtraversant.
            while (mAE_Enum.MoveNext())
            {
                if (mAE_Enum.Current is ICOMETH_Entree_Air_Fixe)
                {
                    m_Transparence_Enveloppe_Collection.Add(new COMETH_Entree_Air_Fixe(mAE_Enum.Current as ICOMETH_Entree_Air_Fixe));
                }
                else if (mAE_Enum.Current is ICOMETH_Entree_Air_AutoReglable)
                {
                    m_Transparence_Enveloppe_Collection.Add(new COMETH_Entree_Air_AutoReglable(mAE_Enum.Current as ICOMETH_Entree_Air_AutoReglable));
                }
            }
            while (mG_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Grille mSG = new COMETH_Data_Sortie_Grille();
                m_Data_Sortie_Groupe.Data_Sortie_Grille_Collection.Add(mSG);
                m_Transparence_Enveloppe_Collection.Add(new COMETH_Grille(mG_Enum.Current, mSG));
            }
            while (mP_Enum.MoveNext())
            {
                m_Transparence_Enveloppe_Collection.Add(new COMETH_Permeabilite(mP_Enum.Current));
            }

            // Connectage des scalars permettant de renvoyer les indicateurs (température dans la zone, flux vers la zone, etc.) aux groupes virtuels. Ex : Hall, Sous-toiture.
            m_Relance = new COMETH_Relance(aGroupe.IRelance);
            // The relance receives the heating and cooling indicators and the air-conditioned flag
            // set by Copy.
            m_Relance.Set_Indicateur_Consigne(m_IndChaud, m_IndFroid, m_Is_Climatise);

            double lSomme = 0;

            // After each emitter is added, every emitter so far gets Rat_eff = Rat_em / running
            // sum and A_eff = Agr × Rat_eff, so the final shares are relative to the total.
            // Example: Rat_em 0.6 and 0.4 with Agr 100 end at Rat_eff 0.6 and 0.4, A_eff 60 and
            // 40.
            int lNb_Emetteurs = 0;
            while (mEM_Enum.MoveNext())
            {
                lNb_Emetteurs++;
                m_Emetteur_chaud_Collection.Add(new COMETH_Emetteur_Chaud(mEM_Enum.Current, aGroupe));

                lSomme += mEM_Enum.Current.Rat_em;
                foreach (COMETH_Emetteur_Chaud e in m_Emetteur_chaud_Collection)
                {
                    e.Rat_eff = e.Rat_em / lSomme;
                    e.A_eff = m_Agr * e.Rat_eff;
                }
            }
            // The check rounds to three decimals and applies only with two or more emitters: a
            // single emitter with Rat_em 1.2 passes, while 0.7 + 0.4 = 1.1 throws. The
            // collection's Calcul_Rat_eff then runs on the shares set above.
            if (lNb_Emetteurs > 1 && Math.Round(lSomme, 3) > 1)
                throw new SimulationException("La somme des ratios de répartition des besoins de chauffage définis au niveau des émetteurs (Rat,ch,em) doit être inférieure ou égale à 1 pour le groupe " + Index.ToString());
            m_Emetteur_chaud_Collection.Calcul_Rat_eff();


            lSomme = 0;
            lNb_Emetteurs = 0;
            // Cooling emitters follow the same share rule and sum check as heating ones.
            while (mEF_Enum.MoveNext())
            {

                lNb_Emetteurs++;
                m_Emetteur_froid_Collection.Add(new COMETH_Emetteur_Froid(mEF_Enum.Current, aGroupe));
                lSomme += mEF_Enum.Current.Rat_em;
                foreach (COMETH_Emetteur_Froid e in m_Emetteur_froid_Collection)
                {
                    e.Rat_eff = e.Rat_em / lSomme;
                    e.A_eff = m_Agr * e.Rat_eff;
                }
            }
            if (lNb_Emetteurs > 1 && Math.Round(lSomme, 3) > 1)
                throw new SimulationException("La somme des ratios de répartition des besoins de refroidissement définis au niveau des émetteurs (Rat,fr,em) doit être inférieure ou égale à 1 pour le groupe " + Index.ToString());    
			m_Emetteur_froid_Collection.Calcul_Rat_eff();


            // Each local fan receives the group itself and an output record whose Index matches
            // the engine fan.
            while (mVL_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Ventilateur_Local mSVL = new COMETH_Data_Sortie_Ventilateur_Local();
                m_Data_Sortie_Groupe.Data_Sortie_Ventilateur_Local_Collection.Add(mSVL);
                RE2020.Extensions.Ventilateur_Local.IMoteur_Ventilateur_Local mVL = new COMETH_Ventilateur_Local(mVL_Enum.Current, this, mSVL);
                mSVL.Index = mVL.Index;
                m_Ventilateur_local_Collection.Add(new COMETH_Ventilateur_Local(mVL_Enum.Current, this, mSVL));
            }

            // The hydric balance is built after emitters and fans, with the whole group;
            // Transfert_Data_Hall_Virtuel can replace it afterwards.
            m_Bilan_Hydrique = new COMETH_Bilan_Hydrique(this);



            // Bouches are split by direction, by Index_Aeration and by Is_CTA_Connected: with
            // Index_Aeration zero, CTA-connected ones become DAV variants sharing the crossing
            // object and others plain variants, both also added to the Base lists; a non-zero
            // Index_Aeration gives an aeration variant kept only in the main collections.
            while (mBC_Enum.MoveNext())
            {
                if (mBC_Enum.Current is ICOMETH_Bouche_Conduit_Repris)
                {
                    if (((ICOMETH_Bouche_Conduit_Repris)mBC_Enum.Current).Index_Aeration == 0)
                    {
                        if (((ICOMETH_Base_Bouche_Conduit)mBC_Enum.Current).Is_CTA_Connected)
                        {
                            COMETH_Ventil_Specifique_Repris_DAV mRep = new COMETH_Ventil_Specifique_Repris_DAV((ICOMETH_Bouche_Conduit_Repris)mBC_Enum.Current);
                            mRep.Index_Groupe = ba;
                            mRep.Ivent = aInd_Vent;
                            mRep.Croisement_Emetteur = m_Croisement_Emetteur_Rc;
                            m_Ventil_Specifique_Repris_Collection.Add(mRep);
                            m_Ventil_Base_Repris_Groupe.Add(mRep);
                        }
                        else
                        {
                            COMETH_Ventil_Specifique_Repris mRep = new COMETH_Ventil_Specifique_Repris((ICOMETH_Bouche_Conduit_Repris)mBC_Enum.Current);
                            mRep.Index_Groupe = ba;
                            mRep.Ivent = aInd_Vent;
                            m_Ventil_Specifique_Repris_Collection.Add(mRep);
                            m_Ventil_Base_Repris_Groupe.Add(mRep);
                        }
                    }
                    else
                    {
                        COMETH_Ventil_Specifique_Repris_Aeration mRep = new COMETH_Ventil_Specifique_Repris_Aeration((ICOMETH_Bouche_Conduit_Repris)mBC_Enum.Current);
                        mRep.Index_Groupe = ba;
                        mRep.Ivent = aInd_Vent;
                        m_Ventil_Specifique_Repris_Collection.Add(mRep);
                    }
                }
                else
                {
                    // Every input that is not a repris bouche is cast to a soufflage bouche here;
                    // a type that is neither throws InvalidCastException.
                    if (((ICOMETH_Base_Bouche_Conduit)mBC_Enum.Current).Index_Aeration == 0)
                    {
                        if (((ICOMETH_Base_Bouche_Conduit)mBC_Enum.Current).Is_CTA_Connected)
                        {
                            COMETH_Ventil_Specifique_Souffle_DAV mSouff = new COMETH_Ventil_Specifique_Souffle_DAV((ICOMETH_Bouche_Conduit_Soufflage)mBC_Enum.Current);
                            mSouff.ParentGroupe = this;
                            mSouff.ParentGroupe = this;
                            mSouff.Index_Groupe = ba;
                            mSouff.Ivent = aInd_Vent;
                            mSouff.Croisement_Emetteur = m_Croisement_Emetteur_Rc;
                            m_Ventil_Specifique_Souffle_Collection.Add(mSouff);
                            m_Ventil_Base_Souffle_Groupe.Add(mSouff);
                        }
                        else
                        {
                            COMETH_Ventil_Specifique_Souffle mSouff = new COMETH_Ventil_Specifique_Souffle((ICOMETH_Bouche_Conduit_Soufflage)mBC_Enum.Current);
                            mSouff.ParentGroupe = this;
                            mSouff.Index_Groupe = ba;
                            mSouff.Ivent = aInd_Vent;
                            m_Ventil_Specifique_Souffle_Collection.Add(mSouff);
                            m_Ventil_Base_Souffle_Groupe.Add(mSouff);
                        }
                    }
                    else
                    {
                        COMETH_Ventil_Specifique_Souffle_Aeration mSouff = new COMETH_Ventil_Specifique_Souffle_Aeration((ICOMETH_Bouche_Conduit_Soufflage)mBC_Enum.Current);
                        mSouff.Index_Groupe = ba;
                        mSouff.Ivent = aInd_Vent;
                        m_Ventil_Specifique_Souffle_Collection.Add(mSouff);
                    }
                }
            }

            // Si le Groupe comporte des aérations on les ajoute à la collection
            while (mA_Enum.MoveNext())
            {
                // Each aeration is linked to the first aeration repris and souffle bouche whose
                // Index_Aeration equals its Index; without a match that link stays as the
                // COMETH_Aeration constructor left it.
                COMETH_Aeration mAera = new COMETH_Aeration(mA_Enum.Current);
                foreach (IMoteur_Ventil_Specifique_Repris m_VSR in m_Ventil_Specifique_Repris_Collection)
                {
                    if (m_VSR is COMETH_Ventil_Specifique_Repris_Aeration)
                    {
                        if (mAera.Index == (m_VSR as COMETH_Ventil_Specifique_Repris_Aeration).Index_Aeration)
                        {
                            mAera.Ventil_Specifique_Repris = m_VSR as COMETH_Ventil_Specifique_Repris_Aeration;
                            break;
                        }
                    }
                }
                foreach (IMoteur_Ventil_Specifique_Souffle m_VSS in m_Ventil_Specifique_Souffle_Collection)
                {
                    if (m_VSS is COMETH_Ventil_Specifique_Souffle_Aeration)
                    {
                        if (mAera.Index == (m_VSS as COMETH_Ventil_Specifique_Souffle_Aeration).Index_Aeration)
                        {
                            mAera.Ventil_Specifique_Souffle = m_VSS as COMETH_Ventil_Specifique_Souffle_Aeration;
                            break;
                        }
                    }
                }

                m_Aeration_Collection.Add(mAera);
            }


            // Si le groupe comporte des brasseurs d'air, on les ajoute à la collection
            while (mBrasAir_Enum.MoveNext())
            {
                COMETH_Data_Sortie_Brasseur_Air mSBA = null;
                mSBA = new COMETH_Data_Sortie_Brasseur_Air();
                // Brasseurs receive the volume and the group; their output records are added in
                // the same order as the engine objects.
                COMETH_Brasseur_Air mBrasAir = new COMETH_Brasseur_Air(mBrasAir_Enum.Current, m_V, mSBA, this);
                m_Brasseur_Air_Collection.Add(mBrasAir);
                m_Data_Sortie_Groupe.Data_Sortie_Brasseur_Air_Collection.Add(mSBA);
            }

            // Si le groupe n'est pas virtuel
            if (!m_Is_Hall)
            {
                // Initialisation des élément du bilan d'enceinte
                if (m_Echange_Air_Souffle == null)
                {
                    // Three slots plus one per souffle (then repris) bouche, each holding a fresh
                    // exchange; skipped when Init_Echange_Air_Capacity already sized them, and a
                    // hall group gets no slots here.
                    m_Echange_Air_Souffle = new COMETH_Echange_Air_Collection(3 + m_Ventil_Specifique_Souffle_Collection.Count);
                    for (int i11 = 0; i11 < 3 + m_Ventil_Specifique_Souffle_Collection.Count; i11++)
                    {
                        m_Echange_Air_Souffle[i11] = new COMETH_Echange_Air();
                    }
                }

                if (m_Echange_Air_Repris == null)
                {
                    m_Echange_Air_Repris = new COMETH_Echange_Air_Collection(3 + m_Ventil_Specifique_Repris_Collection.Count);
                    for (int i1 = 0; i1 < 3 + m_Ventil_Specifique_Repris_Collection.Count; i1++)
                    {
                        m_Echange_Air_Repris[i1] = new COMETH_Echange_Air();
                    }
                }
            }
            // Gestion ouverture des fenêtres
            m_Ouverture_Baies = new COMETH_Ouverture_Baies(aGroupe, m_Baie_Collection);
            // Enregistrement de l'occupation et des données nécessaires au algo de l'intermittance
            int lDuree_simulation = Cadenceur.Duree_Simul.Valeur;
            // Copies one value per simulated hour into the comfort indicators, so the occupancy
            // and set-point series need at least Duree_Simul entries. Example: m_Ind_occ[h] = 0.3
            // becomes 1, and 0 stays 0.
            for (int h = 0; h < lDuree_simulation; h++)
            {

                m_Indicateurs_Confort.ind_occ[h] = m_Ind_occ[h] > 0 ? 1 : 0;
                m_Indicateurs_Confort.temp_cons_ch[h] = m_Temp_Cons_Ch[h];
                m_Indicateurs_Confort.temp_cons_fr[h] = m_Temp_Cons_Fr[h];
            }

            // The season object gets its inputs and binary occupancy here; the daily handler's Run
            // works on this data.
            m_Saison_Groupe.Copy(aGroupe.ISaison, aGroupe.Agr, ba,m_Is_Climatise);
            m_Pertes_Recuperable.Copy(ba);
            for (int hr = 0; hr < lDuree_simulation; hr++)
            {
                m_Saison_Groupe.Ind_Occ[hr] =  m_Ind_occ[hr] > 0 ? 1 : 0;
            }
            
            
            // Initialisation Emetteurs ECS
            m_Emetteur_ECS_Collection = new COMETH_Emetteur_ECS_Collection();
            // The ECS collection is replaced, discarding the one from Init_Objects; each emitter
            // receives the group.
            while (mEECS_Enum.MoveNext())
            {
                m_Emetteur_ECS_Collection.Add(new COMETH_Emetteur_ECS(mEECS_Enum.Current, this));
            }
            // From here each lighting event runs Calcul_EclEvent, and the surfaces are computed
            // from the baies and walls just loaded.
            aCalcul.Calcul_EclEvent += Calcul_EclEvent;
            Calcul_Surfaces_Groupe();
        }
        #endregion

        // Méthode permettant de transférer les données du groupe virtuel à la classe COMETH_Groupe. Cette méthode n'est appelée que si le groupe possède un groupe virtuel.
        #region Transfert_Data_Hall
        public void Transfert_Data_Hall_Virtuel(COMETH_Event_Raiser aCalcul)
        {
            // Marks the group as hall and virtual hall: the virtual flag skips the RC load and
            // season push at initialization, and Is_Hall skips slot allocation in Transfert_Data.
            // If Transfert_Data ran after this, it would replace the virtual hydric balance with a
            // plain one again.
            m_Is_Hall = true;
            m_Is_Hall_Virtuel = true;
            //On remplace juste le bilan hydrique pour ne plus qu'il prenne en compte la CTA
            m_Bilan_Hydrique = new COMETH_Bilan_Hydrique_Virtuel(this);
        }
        #endregion

        /// <summary>
        /// Recomputes the baie light flux, then the lit-area ratios and per-area values, and hands
        /// them to every lighting object. Example: a T_LARGE volume with Ratio_ecl_nat 0.5 and
        /// Rat_local 0.8 gives aAeclNat2 = 0.4; with Agr 100 that is 40, and F_vn 2000 gives
        /// aEinatVN_grp = 2000 / 40 = 50.
        /// </summary>
        private void Calcul_EclEvent(object sender)
        {
            if (m_Baie_Collection != null)
            {
                aAeclNat2 = 0;
                aAeclNat01 = 0;
                m_Baie_Collection.Calcul_flux_lumineux_RE2020();
                foreach (COMETH_Eclairage mECL in m_Eclairage_Collection)
                {
                    if (mECL.Type_volume == E_Type_volume.T_LARGE)
                    {
                        aAeclNat2 = aAeclNat2 + mECL.Ratio_ecl_nat * mECL.Rat_local;
                    }
                    else
                    {
                        aAeclNat01 = aAeclNat01 + mECL.Ratio_ecl_nat * mECL.Rat_local;
                    }
                }

                // A temporary lighting object built from the total baie flux supplies F_vn, F_gv
                // and F_gvu.
                COMETH_Eclairage ECLE = new COMETH_Eclairage(m_Baie_Collection.m_Total_Flt);
                aAeclNat2_gr = aAeclNat2 * m_Agr;
                aAeclNat01_gr = aAeclNat01 * m_Agr;
                // Each division is skipped when its area is zero, and the field then keeps the
                // value of the previous event.
                if (aAeclNat2_gr != 0)
                {
                    aEinatVN_grp = 1 / aAeclNat2_gr * ECLE.F_vn;
                }
                if (aAeclNat01_gr != 0)
                {
                    aEinatGV_grp = 1 / aAeclNat01_gr * ECLE.F_gv;
                    aEinatGVU_grp = 1 / aAeclNat01_gr * ECLE.F_gvu;
                }
                aEinat_GV_GVU = aEinatGV_grp + aEinatGVU_grp;
                if (m_Eclairage_Collection != null)
                {
                    foreach (COMETH_Eclairage m_ECL in m_Eclairage_Collection)
                    {
                        m_ECL.CalculEinat(aAeclNat2, aAeclNat01, aEinatVN_grp, aEinat_GV_GVU);
                    }
                }
            }
        }

        // Méthode permettant de dimensionner le bilan d'enceinte.
        public void Init_Echange_Air_Capacity(int aCapacitySouffle, int aCapacityRepris)
        {
            // Replaces both slot collections with the given sizes, each slot a fresh exchange;
            // called before Transfert_Data, it prevents the three-plus-bouches sizing there.
            m_Echange_Air_Souffle = new COMETH_Echange_Air_Collection(aCapacitySouffle);
            for (int i11 = 0; i11 < aCapacitySouffle; i11++)
            {
                m_Echange_Air_Souffle[i11] = new COMETH_Echange_Air();
            }

            m_Echange_Air_Repris = new COMETH_Echange_Air_Collection(aCapacityRepris);
            for (int i1 = 0; i1 < aCapacityRepris; i1++)
            {
                m_Echange_Air_Repris[i1] = new COMETH_Echange_Air();
            }
        }

        // Viens à la suite de tous les transfert
        public void Calcul_Surfaces_Groupe()
        {
            // Order matters: the permeability surface reuses the baie totals that
            // Calcul_Surface_Parois_Dep_Groupe stores.
            Calcul_Surface_Parois_Dep_Groupe();
            Calcul_Surface_Parois_Dep_Plancher_Bas_Groupe();
            Calcul_Surface_Baies_Sud_Groupe();
        }

        // Méthode calculant la surface des parois déperditives donnant sur l'extérieur. Utilisé pour le calcul du DTI et de la surface du groupe.
        public double Calcul_Surface_Parois_Dep_Groupe()
        {
            // Vertical baies have a tilt Beta between 60 and 90 inclusive and horizontal ones
            // below 60, looked up by orientation index; a Beta above 90 counts in neither.
            m_O_Abaies_vert_gr = Calcul_Total_Surface_Baies_Vertical();
            m_O_Abaies_horiz_gr = Calcul_Total_Surface_Baies_Horizontal();
            m_O_AT_gr = m_O_Abaies_vert_gr + m_O_Abaies_horiz_gr + m_Paroi_Opaque_Collection.Calcul_Total_Surface_Parois();
            return m_O_AT_gr;
        }

        // Méthode calculant la surface des parois déperditives sur l'exterieur et donnant sur les plancher bas. Utilisé pour déterminer la surface A10 de la monozone.
        public double Calcul_Surface_Parois_Dep_Plancher_Bas_Groupe()
        {
            m_O_Aparoi_horiz_gr = m_Paroi_Opaque_Collection.Calcul_Total_Surface_Parois_Horizontal();
            m_O_Aparoi_vert_gr = m_Paroi_Opaque_Collection.Calcul_Total_Surface_Parois_Vertical();

            // Example: 12 m² vertical and 3 m² horizontal baies with 80 m² vertical and 40 m²
            // horizontal walls give 135 m².
            m_O_AT_Perm_gr = m_O_Abaies_vert_gr + m_O_Abaies_horiz_gr + m_O_Aparoi_vert_gr + m_O_Aparoi_horiz_gr;
            return m_O_AT_Perm_gr;
        }

        // Méthode permettant de déterminer la surface des baies tournées vers le sud à plus ou moins 45°.
        public double Calcul_Surface_Baies_Sud_Groupe()
        {
            // Ratio of south-facing baie area (normalised azimuth within 45° of 0, both bounds
            // included, any tilt) over all baie area, applied to the vertical plus horizontal
            // total. Example: 10 m² at azimuth 0 and 30 m² at 180, both vertical, give 10/40 × 40
            // = 10 m²; with no baie area the ratio is 0.
            double ldenom = 0;
            double lnumer = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                // Normalises Alpha into [0, 360): -30 gives (-30 % 360 + 360) % 360 = 330, and 400
                // gives 40.
                double lAlpha = EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] < 0 ? (EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360 + 360) % 360 : EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360;

                if (lAlpha <= 45 || 315 <= lAlpha)
                    lnumer += lB.Ab;
                ldenom += lB.Ab;
            }
            double lRatio = ldenom != 0 ? lnumer / ldenom : 0;
            m_O_Abaies_sud_gr = lRatio * Calcul_Total_Surface_Baies_Vitree();
            return m_O_Abaies_sud_gr;
        }

        //Méthode permettant de déterminer la surface des baies horizontales et verticales entre 60 et 90°.
        public double Calcul_Total_Surface_Baies_Vitree()
        {
            return this.Calcul_Total_Surface_Baies_Horizontal() + this.Calcul_Total_Surface_Baies_Vertical();
        }

        //Méthode permettant de déterminer la surface des baies verticales (inclinaison entre 60 et 90°).
        private double Calcul_Total_Surface_Baies_Vertical()
        {
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if ((60 <= EnvironnementProcheDuProjet.Beta[lB.Id_Ori] && EnvironnementProcheDuProjet.Beta[lB.Id_Ori] <= 90))
                {
                    lsomme = lsomme + lB.Ab;
                }
            }
            return lsomme;
        }

        private double Calcul_Total_Surface_Baies_Horizontal()
        {
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if (EnvironnementProcheDuProjet.Beta[lB.Id_Ori] < 60)
                {
                    lsomme = lsomme + lB.Ab;
                }
            }
            return lsomme;
        }


        // Méthodes permettant de déterminer les surfaces baies et parois opaque verticales et horizontales. Utilisées pour le calcul de l'humidité relative maximale.
        public double Calcul_Surface_Parois_Dep_Vert_Groupe()
        {
            // Both sums read values stored by the surface methods above, so they stay zero until
            // Calcul_Surfaces_Groupe or initialization has run.
            return m_O_Abaies_vert_gr + m_O_Aparoi_vert_gr;
        }

        public double Calcul_Surface_Parois_Dep_Horiz_Plancher_Bas_Groupe()
        {
            return m_O_Abaies_horiz_gr + m_O_Aparoi_horiz_gr;
        }

        // Méthodes permettant une transmission des besoins requis en chauffage et refroidissement de la part des générators.
        public void Receive_Qreq_Ch(Dictionary<int, double> aQreq_Ch)
        {
            // Each Receive_ method reads the entry keyed by this group's index and adds it to a
            // running total; a dictionary without that key throws KeyNotFoundException. These
            // demand totals are reset only by Init_Conso, the others at each new hour.
            m_Q_reqgr_ch += aQreq_Ch[ba];
        }

        // Prise de connaissance des besoins relances 
        public void Receive_Qrep(double aQrep_Ch, double aQrep_Fr)
        {
            // Only the sign is kept: any positive report sets the flag later passed to every
            // souffle bouche in Calcul_Groupe_Reel.
            m_Is_Gen_report_Ch_h_1 = aQrep_Ch > 0;
            m_Is_Gen_report_Fr_h_1 = aQrep_Fr > 0;
        }

        public void Receive_Qreq_Fr(Dictionary<int, double> aQreq_Fr)
        {
            m_Q_reqgr_fr += aQreq_Fr[ba];
        }

        // Prise de connaissance des CeF par les générateurs. Calcul de la partie appartenant au générateur.
        public void Receive_Cef(Dictionary<int, COMETH_Matrice_Consommation> aQCef)
        {
            // The generator's matrix for this group is added into m_Q_Cef_gr, which is cleared at
            // each new hour.
            aQCef[ba].AddTo(m_Q_Cef_gr);
        }

        // Prise de connaissance des CeF en provenance des eenrgies renouvelables (panneaux Photovoltaïque et autres) par les générateurs. Calcul de la partie appartenant au générateur.
        public void Receive_Qprelec(Dictionary<int, double> aQprelec)
        {
            m_O_Qprelec += aQprelec[ba];
        }

        public void Receive_Q_cef_aux_dp(Dictionary<int, double> aConso)
        {
            m_O_Cef_aux_dp += aConso[ba];
        }

        // Méthode permettant d'initialiser les groupes virtuels
        private void Groupe_Virtuel_init_pas_en_cours(object sender, EventArgs e)
        {
            // Virtual groups only carry the final moisture of the previous hour into m_Wi_prev.
            m_Wi_prev = m_Wi_fin;
        }
        // Méthodes liées aux abonnements de l'horloge appelée à chaque horaires. Ces méthodes permettent de transférer les propriétés des différentes objets du groupe vers les extensions.
        private void OnNewHour_Init(object sender, EventArgs e)
        {
            // 1)Init Conso Aux
            m_O_Cef_aux_dp = 0;
            // Hourly accumulators are zeroed first so this hour's Receive_ calls start from
            // nothing; then the previous-hour state is transmitted, the relance delegate runs, and
            // ventilation and aeration are computed from that state.
            m_O_Cef_aux_ds = 0;
            // 2)Init Conso prod elec COGE et PV
            m_O_Qprelec = 0;
            // 4)Init conso Gen 
            m_Q_Cef_gr.Clear();

            // Wi_prev takes last hour's final moisture, and the density uses the RC air
            // temperature still holding last hour's result.
            m_Wi_prev = m_Wi_fin;
            m_Rho_Int = 350.4 / (273 + m_Croisement_Emetteur_Rc.Rc.Temp_air);

            // Transmission des températures consignes et des besoins des émetteurs au croisement émetteur_RC pour les calculs de frontaies
            // Transmission des consignes théoriques (et non pas celles corrigées en délestage).
            Transmet_Donnees_Du_Groupe();
            // Calcul des consignes de relance à transmettre au croisement de frontaie.
            Mode_Calcul_En_Cours_Relance();

            // Calcul de la ventilation mécanique
            Calcul_Ventilation_Mecanique();

            // Calcul de l'aération
            Calcul_Aeration_Fenetres();

        }
        
        
        // Méthodes liées aux abonnements de l'horloge appelée à chaque jours. Ces méthodes permettent de transférer les propriétés des différentes objets du groupe vers les extensions et inversement.
        private void Groupe_init_jour_en_cours(object sender, EventArgs e)
        {
            // The current effective heating authorisation is given to the season object before
            // Run; Run can raise the season events that overwrite m_Aut_*_Eff, and Transmet_Saison
            // then spreads the result.
            m_Saison_Groupe.Aut_Ch_Eff = Aut_Ch_Eff;
            m_Saison_Groupe.Run();
            Transmet_Saison();
        }

        // Méthode qui calcul la ventilation mécanique
        private void Calcul_Ventilation_Mecanique()
        {
            // Calcul DAV
            foreach (IMoteur_Ventil_Specifique_Repris mVSR in m_Ventil_Specifique_Repris_Collection)
            {
                // Each bouche receives the previous-hour air temperature, this hour's density, the
                // moisture, the effective authorisations and the relance state; among prospective
                // flags only the cooling one is passed.
                mVSR.Temp_Int = m_Croisement_Emetteur_Rc.Rc.Temp_air;
                mVSR.Rho_Int = m_Rho_Int;
                mVSR.W_Int = m_Wi_fin;
                mVSR.Aut_Ch_Int = m_Aut_Ch_Eff;
                mVSR.Aut_Fr_Int = m_Aut_Fr_Eff;
                
                mVSR.Aut_Fr_Int_pro = m_Aut_Fr_Pro ;
                mVSR.Irelance = m_Relance.Irelance;

            }
            foreach (IMoteur_Ventil_Specifique_Souffle mVS2 in m_Ventil_Specifique_Souffle_Collection)
            {
                mVS2.Temp_Int = m_Croisement_Emetteur_Rc.Rc.Temp_air;
                mVS2.Rho_Int = m_Rho_Int;
                mVS2.W_Int = m_Wi_fin;
                mVS2.Irelance = m_Relance.Irelance;
                mVS2.Aut_Ch_Int = m_Aut_Ch_Eff;
                mVS2.Aut_Fr_Int = m_Aut_Fr_Eff;
                mVS2.Aut_Fr_Int_pro = m_Aut_Fr_Pro;
            }
            // Déclenche le calcul de l'état de dégradation des DAV pour une valeur horaire 
            NewHour_Zone_Ventil_Meca(new EventArgs());
        }
        private void Calcul_Aeration_Fenetres()
        {
            // Runs each aeration with the previous-hour air temperature, moisture and density,
            // then sums its souffle flow, which requires every aeration to have its
            // Ventil_Specifique_Souffle link.
            m_Qm_Aeration = 0;
            foreach (COMETH_Aeration lA in this.Aeration_Collection)
            {
                lA.Run(this.Croisement_Emetteur_Rc.Rc.Temp_air, this.Wi_fin, this.Rho_Int);
                m_Qm_Aeration = m_Qm_Aeration + lA.Ventil_Specifique_Souffle.Qm;
            }
        }
        // Méthodes liées aux abonnements de l'horloge appelée à chaque heure. Ces méthodes permettent de transférer les propriétés des différentes objets du groupe vers les extensions.

        internal void Calcul_Horaire_Groupe(object aSender)
        {
            // Méthode qui choisi si le groupe est un hall ou non puis définie le choix du mode de calcul
            try
            {
                // Calcul_Groupe is Calcul_Groupe_Reel or Calcul_Groupe_Virtuel, fixed by the
                // constructor used.
                Calcul_Groupe();

            }
            catch (SimulationException aE)
            {
                // Only that exact message is replaced by one naming this group and the inputs to
                // check; any other SimulationException is rethrown unchanged, and other exception
                // types are not caught.
                if (aE.Message == "Erreur dans le jeu de données d'entrée: \nTheta_star aberrant\n")
                    throw new SimulationException("Groupe " + Index.ToString() + ": le paramètrage actuel conduit à des températures intérieures aberrantes. Vérifier la pertinence du découpage en groupe adopté (pas de groupes de tailles trop petite), la saisie des paramètres des composants d'enveloppe du groupe et la saisie des constantes d'inertie.");
                else throw;
            }
        }


        // Méthode permettant de calculer les besoins et consommations horaires  
        private void Calcul_Brasseur_Air()
        {
            // Each brasseur first runs with m_Temp_air as stored at the end of the previous real
            // hour, the RC Temp_rm, the current-hour cooling set point and the adaptive comfort
            // offset.
            foreach (COMETH_Brasseur_Air mBA in m_Brasseur_Air_Collection)
            {
                mBA.Run(m_Temp_air, m_Croisement_Emetteur_Rc.Rc.Temp_rm, m_Temp_Cons_Fr[Cadenceur.T_Simul.Valeur], m_Indicateurs_Confort_dete.Delta_Theta_Conf_Adap);
            }

            double lHeure = Cadenceur.Heure_Legal.Valeur;
            double lDtheta_op_Tot_BA = 0;
            double lCmn = 0;
            double lRat_us_nuit = 0;
            double lRat_us_jour = 0;
            double lRat_us_jour_et_nuit = 0;
            double lRat_surf_nuit = 0;
            double lRat_surf_jour = 0;
            double lRat_surf_jour_et_nuit = 0;
            double lNb_BA_nuit = 0;
            double lNb_BA_jour = 0;
            double lNb_BA_jour_et_nuit = 0;


            //Test sur coherence des valeurs rentrees par l'utilisateur
            foreach (COMETH_Brasseur_Air mBA in m_Brasseur_Air_Collection)
            {
                // Checked every hour: within one usage (nuit, jour, jour-nuit) all brasseurs need
                // the same non-zero Rat_Us or an Exception is thrown; a usage's summed Rat_surf
                // may not exceed its Rat_Us, and jour-nuit brasseurs cannot be mixed with jour or
                // nuit ones.
                if (mBA.Us == E_Jour_Nuit.NUIT)
                {
                    lNb_BA_nuit++;
                    lRat_surf_nuit += mBA.Rat_surf;

                    if (mBA.Rat_Us != 0)
                    {
                        if (mBA.Rat_Us != lRat_us_nuit && lRat_us_nuit != 0)
                            throw new Exception(string.Format("Deux brasseurs usage nuit ne peuvent avoir des valeurs différentes de Rat_Us : {0} et {1}", mBA.Rat_Us, lRat_us_nuit));
                        lRat_us_nuit = mBA.Rat_Us;
                    }
                    else
                    {
                        throw new Exception("Pas de surface de type nuit pour cette typologie de bâtiment.");
                    }
                }
                if (mBA.Us == E_Jour_Nuit.JOUR)
                {
                    lNb_BA_jour++;
                    lRat_surf_jour += mBA.Rat_surf;

                    if (mBA.Rat_Us != 0)
                    {
                        if (mBA.Rat_Us != lRat_us_jour && lRat_us_jour != 0)
                            throw new Exception(string.Format("Deux brasseurs usage jour ne peuvent avoir des valeurs différentes de Rat_Us : {0} et {1}", mBA.Rat_Us, lRat_us_jour));
                        lRat_us_jour = mBA.Rat_Us;
                    }
                    else
                    {
                        throw new Exception("Un brasseur ne peut avoir un Rat_Us nul !");
                    }
                }
                if (mBA.Us == E_Jour_Nuit.JOUR_NUIT)
                {
                    lNb_BA_jour_et_nuit++;
                    lRat_surf_jour_et_nuit += mBA.Rat_surf;
                    if (mBA.Rat_Us != 0)
                    {
                        if (mBA.Rat_Us != lRat_us_jour_et_nuit && lRat_us_jour_et_nuit != 0)
                            throw new Exception(string.Format("Deux brasseurs d'usage jour et nuit ne peuvent avoir des valeurs différentes de Rat_Us : {0} et {1}", mBA.Rat_Us, lRat_us_jour_et_nuit));
                        lRat_us_jour_et_nuit = mBA.Rat_Us;
                    }
                    else
                    {
                        throw new Exception("Un brasseur ne peut avoir un Rat_Us nul !");
                    }
                }
            }
            // Example: two jour brasseurs with Rat_Us 0.5 and Rat_surf 0.3 each sum to 0.6 > 0.5
            // and throw.
            if (lRat_surf_nuit > lRat_us_nuit)
            {
                throw new Exception(string.Format("La somme des Rat_Surf nuit {0} ne peut être supérieure au Rat_Us nuit {1} !", lRat_surf_nuit, lRat_us_nuit));
            }
            if (lRat_surf_jour > lRat_us_jour)
            {
                throw new Exception(string.Format("La somme des Rat_Surf jour {0} ne peut être supérieure au Rat_Us jour {1} !", lRat_surf_jour, lRat_us_jour));
            }
            if (lRat_surf_jour_et_nuit > lRat_us_jour_et_nuit)
            {
                throw new Exception(string.Format("La somme des Rat_Surf jour et nuit {0} ne peut être supérieure au Rat_Us jour et nuit {1} !", lRat_surf_jour_et_nuit, lRat_us_jour_et_nuit));
            }
            if (lNb_BA_jour_et_nuit > 0 && (lNb_BA_jour > 0 || lNb_BA_nuit > 0))
            {
                throw new Exception(string.Format("En présence de brasseur d'usage jour et nuit aucun autre brasseur d'un usage différent ne peut être toléré !", Array.Empty<object>()));
            }
            //Plafonnement des rat_surface en fonction du nombre de BA de meme type (max : 15 BA de 10W par tranche de 75m²)
            foreach (COMETH_Brasseur_Air mBA in m_Brasseur_Air_Collection)
            {
                // Caps each Rat_surf at 15 × Nb / Agr; with Nb 2 and Agr 100 the cap is 0.3, so
                // 0.4 becomes 0.3. The capped value is written back and checked again the next
                // hour.
                mBA.Rat_surf = Math.Min(15 * mBA.Nb / Agr, mBA.Rat_surf);
            }
            // Legal hours after 6 and up to 22 use jour and jour-nuit brasseurs, the other hours
            // nuit and jour-nuit ones; lCmn takes the Rat_Us of the usage encountered.
            if (lHeure > 6 && lHeure <= 22)
            {
                foreach (COMETH_Brasseur_Air mBA in m_Brasseur_Air_Collection)
                {
                    if (mBA.Us == E_Jour_Nuit.JOUR)
                    {
                        lDtheta_op_Tot_BA += mBA.Rat_surf * mBA.Dtheta_op;
                        lCmn = lRat_us_jour;
                    }
                    if (mBA.Us == E_Jour_Nuit.JOUR_NUIT)
                    {
                        lDtheta_op_Tot_BA += mBA.Rat_surf * mBA.Dtheta_op;
                        lCmn = lRat_us_jour_et_nuit;
                    }
                }
            }
            else
            {
                foreach (COMETH_Brasseur_Air mBA in m_Brasseur_Air_Collection)
                {
                    if (mBA.Us == E_Jour_Nuit.NUIT)
                    {
                        lDtheta_op_Tot_BA += mBA.Rat_surf * mBA.Dtheta_op;
                        lCmn = lRat_us_nuit;
                    }
                    if (mBA.Us == E_Jour_Nuit.JOUR_NUIT)
                    {
                        lDtheta_op_Tot_BA += mBA.Rat_surf * mBA.Dtheta_op;
                        lCmn = lRat_us_jour_et_nuit;
                    }
                }
            }
            // The weighted sum is divided by that Rat_Us, or set to 0 when no brasseur of the
            // active usage exists. Example: jour brasseurs with Rat_surf 0.3 and 0.2, Dtheta_op -1
            // and -2, Rat_Us 0.5 give (-0.3 - 0.4) / 0.5 = -1.4.
            if (lCmn != 0)
            {
                lDtheta_op_Tot_BA = lDtheta_op_Tot_BA / lCmn;
            }
            else
            {
                lDtheta_op_Tot_BA = 0;
            }
            // The magnitude is kept for output, while the signed value is added to the comfort
            // correction; the recoverable losses receive the collection's Phi_th_BA_vc.
            m_Dtheta_tot_BA = Math.Abs(lDtheta_op_Tot_BA);
            m_Indicateurs_Confort_dete.DTheta_Op_Corr_Sys += lDtheta_op_Tot_BA;
            m_Pertes_Recuperable.Phi_th_BA_vc = m_Brasseur_Air_Collection.Phi_th_BA_vc;
        }

       

        // Méthodes détaillées de la pondération des besoins et consommations par les équipements utilisateurs.
        internal void Calcul_Groupe_Reel()
        {
            // Calcul du bilan enthalpique lié au bilan d'enceinte
            Bilan_Echange_Air();
            // Croisement émetteur-volume RE2020v3
            m_Croisement_Emetteur_Rc.Croisement_Emetteur_Rc();

            // The crossing above used the Meq, Weq and Heq written by Bilan_Echange_Air, so the
            // enclosure balance has to come first. The resulting emitter Psys are then summed per
            // souffle bouche and the generator-report flags passed before the mode-specific post
            // step.
            Transmission_besoins_bouches_conduits();
            Transmission_Is_Gen_report_bouches_soufflage();
            // Nothing in GV modes, local fans in C and EC, and the weekly conductance window in EB
            // and EC.
            Mode_Calcul_En_Cours_Post_Croisement();
            // Brasseurs, the hydric balance and the bouche refresh follow;
            // EndHour_Zone_Ventil_Meca lets DAV consumers compute, and emitter Psys are then
            // rebuilt from each bouche's Qsys.
            Calcul_Brasseur_Air();
            // Calcul du bilan hydrique
            m_Bilan_Hydrique.Bilan_hydrique();
            // MAJ des vantilations mecaniques 
            MAJ_Ventilation_Mecanique();
            // Calcul Conso des DAV 
            EndHour_Zone_Ventil_Meca(new EventArgs());
            Transmission_besoins_recalcules_emetteurs();
            // Calculs d'indicateurs de confort à l'échelle horaire : PPD, Ecart op_inc et DH. Le reste des indicateurs sont calculés à l'échelle journalière.
            m_Indicateurs_Confort_dete.theta_op = m_Croisement_Emetteur_Rc.Rc.Temp_op;
            Calcul_Indicateurs_Confort();

            // Assigner à des variable les temperature de sortie
            m_Temp_air = m_Croisement_Emetteur_Rc.Rc.Temp_air;
            // Hourly results are copied from the crossing object only here, at the very end, so
            // earlier in this method m_Temp_air and the other copies still hold the previous
            // hour's values.
            m_O_Temp_op = m_Croisement_Emetteur_Rc.Rc.Temp_op;
            m_O_Psys = m_Croisement_Emetteur_Rc.Psys;
            m_Auth_Ch = m_Croisement_Emetteur_Rc.Aut_Ch_Eff;
            m_Auth_Fr = m_Croisement_Emetteur_Rc.Aut_Fr_Eff;
            m_Temp_op_moy = m_Croisement_Emetteur_Rc.Rc.Temp_op_moy;
            m_Temp_air_moy = m_Croisement_Emetteur_Rc.Rc.Temp_air_moy;
        }

        
        private void Transmission_besoins_bouches_conduits()
        {
            // Calcul DAV
            foreach (IMoteur_Ventil_Specifique_Souffle mVS2 in m_Ventil_Specifique_Souffle_Collection)
            {
                // For each souffle bouche, sums the Psys of heating and cooling emitters whose
                // IdBoucheConduit equals the bouche Index; a bouche with no connected emitter gets
                // 0.
                double lPsys_BC_ch = 0;
                foreach (COMETH_Emetteur_Chaud mECh in m_Emetteur_chaud_Collection)
                {
                    if (mECh.IsConnectedToBoucheConduit)
                    {              
                        if (mECh.IdBoucheConduit == mVS2.Index)
                            lPsys_BC_ch += mECh.Psys;
                    }  
                }              
                mVS2.Qsys_ch = lPsys_BC_ch;
                double lPsys_BC_fr = 0;
                foreach (COMETH_Emetteur_Froid mEFr in m_Emetteur_froid_Collection)
                {
                    if (mEFr.IsConnectedToBoucheConduit)
                    {                      
                        if (mEFr.IdBoucheConduit == mVS2.Index)
                            lPsys_BC_fr += mEFr.Psys;
                    }                               
                }              
                mVS2.Qsys_fr = lPsys_BC_fr;                
            }
        }

        private void MAJ_Ventilation_Mecanique()
        {
            // Calcul DAV
            foreach (IMoteur_Ventil_Specifique_Repris mVSR in m_Ventil_Specifique_Repris_Collection)
            {
                mVSR.Temp_Int = m_Croisement_Emetteur_Rc.Rc.Temp_air;
                // Density is recomputed from the post-crossing air temperature with the same 350.4
                // / (273 + T) rule, without being stored back into m_Rho_Int.
                mVSR.Rho_Int = 350.4 / (273 + m_Croisement_Emetteur_Rc.Rc.Temp_air);
                mVSR.W_Int =  m_Wi_fin;

            }
            foreach (IMoteur_Ventil_Specifique_Souffle mVS2 in m_Ventil_Specifique_Souffle_Collection)
            {
                mVS2.Temp_Int = m_Croisement_Emetteur_Rc.Rc.Temp_air;
                mVS2.Rho_Int = 350.4 / (273 + m_Croisement_Emetteur_Rc.Rc.Temp_air);
                mVS2.W_Int = m_Wi_fin;

            }
            
        }

        private void Transmission_besoins_recalcules_emetteurs()
        {
            // Recalcul des besoin émetteurs en fonction du psys des BC
            foreach (IMoteur_Ventil_Specifique_Souffle mVS2 in m_Ventil_Specifique_Souffle_Collection)
            {
                // Redistributes each bouche's Qsys to its connected emitters in proportion to
                // Rat_eff. Example: Rat_eff 0.3 and 0.1 with Qsys_ch 400 give Psys 300 and 100. An
                // emitter is only rewritten when it matches the bouche, so its own share is in the
                // denominator.
                double lDenoRatChBC = 0;
                double lDenoRatFrBC = 0;
                foreach (COMETH_Emetteur_Chaud mEMCh in Emetteur_chaud_Collection)
                {
                    if (mEMCh.IsConnectedToBoucheConduit)
                    {
                        if (mEMCh.IdBoucheConduit == mVS2.Index)
                            lDenoRatChBC += mEMCh.Rat_eff;
                    }
                }
                foreach (COMETH_Emetteur_Froid mEMFr in Emetteur_froid_Collection)
                {
                    if (mEMFr.IsConnectedToBoucheConduit)
                    {
                        if (mEMFr.IdBoucheConduit == mVS2.Index)
                            lDenoRatFrBC += mEMFr.Rat_eff;
                    }
                }
                foreach (COMETH_Emetteur_Chaud mEMCh in Emetteur_chaud_Collection)
                {
                    if (mEMCh.IsConnectedToBoucheConduit)
                    {
                        if (mEMCh.IdBoucheConduit == mVS2.Index)
                            mEMCh.Psys = mEMCh.Rat_eff / lDenoRatChBC * mVS2.Qsys_ch;

                    }
                }
                foreach (COMETH_Emetteur_Froid mEMFr in Emetteur_froid_Collection)
                {
                    if (mEMFr.IsConnectedToBoucheConduit)
                    {
                        if (mEMFr.IdBoucheConduit == mVS2.Index)
                            mEMFr.Psys = mEMFr.Rat_eff / lDenoRatFrBC * mVS2.Qsys_fr;

                    }
                }
            }
        }
        private void Transmission_Is_Gen_report_bouches_soufflage()
        {
            foreach (IMoteur_Ventil_Specifique_Souffle mBCSR in m_Ventil_Specifique_Souffle_Collection)
            {
                mBCSR.Is_Gen_report_Ch_h_1 = m_Is_Gen_report_Ch_h_1;
                mBCSR.Is_Gen_report_Fr_h_1 = m_Is_Gen_report_Fr_h_1;
            }
        }
        //Méthode déterminant le bilan d'enceinte au sein du groupe.
        private void Bilan_Echange_Air()
        {
            // The window-opening flow and the aeration flow are not both counted: when aeration is
            // at least as large, ties included, the window's Qmaj is zeroed; otherwise every
            // aeration souffle flow is zeroed. Example: window 0.05 and aeration 0.08 keep the
            // aeration.
            m_Echange_Air_Souffle.Current = m_Ouverture_Baies.Calcul_Air_Entrant();
            //On sépare le débit relance de l'ouverture des fenêtres, pour le bilan d'enceinte    
            if (m_Echange_Air_Souffle.Current.Qmaj != 0)
            {
                //L'ouverture de la fenêtre a le même impact thermique que l'aération, la plus forte est conservée
                if (Math.Max(m_Echange_Air_Souffle.Current.Qmaj, m_Qm_Aeration) == m_Qm_Aeration)
                    m_Echange_Air_Souffle.Current.Qmaj = 0;
                else
                {
                    foreach (COMETH_Aeration lA in this.Aeration_Collection)
                        lA.Ventil_Specifique_Souffle.Qm = 0;
                }
            }
            // The mix is computed once the window entry is stored; Meq, Weq and Heq are then
            // written into both Rei and Temp_eieq of the RC network for the crossing.
            m_Echange_Air_Souffle.MoveNext();

            //Calcul des paramètres du bilan d'enceinte
            m_Echange_Air_Souffle.Melange_Air();
            m_Meq = m_Echange_Air_Souffle.Meq;
            m_Weq = m_Echange_Air_Souffle.Weq;
            m_Heq = m_Echange_Air_Souffle.Heq;
            //Ajout du besoin de relance dans le bilan d'enceinte
            m_Croisement_Emetteur_Rc.Rc.Rei.Meq = m_Meq;
            m_Croisement_Emetteur_Rc.Rc.Rei.Weq = m_Weq;
            m_Croisement_Emetteur_Rc.Rc.Temp_eieq.Weq = m_Weq;
            m_Croisement_Emetteur_Rc.Rc.Temp_eieq.Heq = m_Heq;
        }

        // Méthode permettant de calculer les besoins et consommations horaires d'un groupe virtuel
        internal void Calcul_Groupe_Virtuel()
        {
            // A virtual group computes only its hydric balance each hall event, with no crossing
            // or output injection.
            m_Bilan_Hydrique.Bilan_hydrique();
        }

        //Méthode permettant de calculer les indicateurs de disconfort + Délestage
        private void Calcul_Indicateurs_Confort()
        {
            m_Indicateurs_Confort.Run();

            m_Indicateurs_Confort_dete.Run();
        }
        
        //Méthode de transmission de l'ensemble des groups jusqu'aux fonction d'envoi des données.
        private void Transmet_Donnees_Du_Groupe()
        {
            // Runs at the start of the hour, so the RC temperatures here are last hour's results;
            // occupancy is the current simulation hour's value and Wi_prev was refreshed just
            // before.
            m_Croisement_Emetteur_Rc.Ind_occ = Ind_occ[Cadenceur.T_Simul.Valeur];
            m_Croisement_Emetteur_Rc.Irelance = Relance.Irelance;
            m_Croisement_Emetteur_Rc.Wi_fin_prev = Wi_prev;
            // Each baie receives last hour's operative temperature and the cooling authorisation
            // copied at the end of the previous real hour.
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                lB.Update_Temperature(m_Croisement_Emetteur_Rc.Rc.Temp_op);
                lB.Gestion_Ouverture.Recoit_Nouvelle_Info(m_Croisement_Emetteur_Rc.Rc.Temp_op);
                lB.Gestion_Ouverture.Auth_fr = Auth_fr;
            }
            m_Ouverture_Baies.Recoit_Nouvelle_Temperature(m_Croisement_Emetteur_Rc.Rc.Temp_air);
        

            foreach (IMoteur_Ventil_Specifique_Repris mVS in Ventil_Specifique_Repris_Collection)
                mVS.Theta_op_h_1 = m_Croisement_Emetteur_Rc.Rc.Temp_op;
            foreach (IMoteur_Ventil_Specifique_Souffle mVSi in Ventil_Specifique_Souffle_Collection)
                mVSi.Theta_op_h_1 = m_Croisement_Emetteur_Rc.Rc.Temp_op;
         

            foreach (I_COMETH_Transparence_Enveloppe mTE in Transparence_Enveloppe_Collection)
            {
                mTE.Rho_Int = m_Rho_Int;
                mTE.W_Int = m_Wi_fin;
            }
            
            // Column 4 of the first Mat_Rc row feeds the mean operative temperature; outside
            // temperature goes into a 24-slot ring at T_Simul % 24, so hour 25 overwrites slot 1.
            m_Indicateurs_Confort.temp_operative_moy = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[0][4];
            m_Indicateurs_Confort.temp_ext_jprec[Cadenceur.T_Simul.Valeur % 24] = Climat.Theta_ext.Valeur;
            // The season history is fed each hour through the mode's delegate; local fans then
            // receive the effective authorisations as booleans.
            m_Transmet_Donnees_Saison();
            foreach (RE2020.Extensions.Ventilateur_Local.IMoteur_Ventilateur_Local mVL in m_Ventilateur_local_Collection)
            {
                mVL.Aut_ch_eff = m_Aut_Ch_Eff != 0;
                mVL.Aut_fr_eff = m_Aut_Fr_Eff != 0;
                mVL.Rho_Int = m_Rho_Int;
            }
            // Transmission des paramètres nécessaires pour les BA
            foreach (COMETH_Brasseur_Air lBA in m_Brasseur_Air_Collection)
            {
                // Brasseurs keep a two-hour history: the old h_1 moves to h_2 before h_1 takes the
                // RC operative temperature.
                lBA.Theta_op_h_2 = lBA.Theta_op_h_1;
                lBA.Theta_op_h_1 = m_Croisement_Emetteur_Rc.Rc.Temp_op;
                lBA.Ind_occ_gr = m_Ind_occ[Cadenceur.T_Simul.Valeur];
            }
        }

        private void m_Transmet_Donnees_Saison_ThB()
        {
            // Rolling 672-hour windows (28 × 24): once full, the oldest entry of each queue is
            // dropped before the new hour is appended. Only the cooling-gap queue count is tested,
            // and all four queues are enqueued together.
            if (m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Count == 672)
            {
                m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Dequeue();
                m_Saison_Groupe.ecart_op_inc_cons_ch_28jprec.Dequeue();
                m_Saison_Groupe.Phi_crois_chaud_28jprec.Dequeue();
                m_Saison_Groupe.Phi_crois_froid_28jprec.Dequeue();
            }
            // Records the cooling gap for the group's ambience category, the heating gap, and the
            // heating and cooling needs of the last output injection (m_B_*_Horaire).
            m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Enqueue(m_Indicateurs_Confort.ecart_op_inc_fr[m_Saison_Groupe.cat_amb]);
            m_Saison_Groupe.ecart_op_inc_cons_ch_28jprec.Enqueue(m_Indicateurs_Confort.ecart_op_inc_cons_ch);
            m_Saison_Groupe.Phi_crois_chaud_28jprec.Enqueue(m_B_Ch_Horaire);
            m_Saison_Groupe.Phi_crois_froid_28jprec.Enqueue(m_B_Fr_Horaire);
        }

        private void m_Transmet_Donnees_Saison_ThCE()
        {
            // Same 28-day window, holding instead the generator-required demands accumulated by
            // Receive_Qreq_* and the Psys summed over heating and cooling emitters.
            if (m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Count == 672)
            {
                m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Dequeue();
                m_Saison_Groupe.ecart_op_inc_cons_ch_28jprec.Dequeue();
                m_Saison_Groupe.Phi_sys_prim_chaud_28jprec.Dequeue();
                m_Saison_Groupe.Phi_sys_prim_froid_28jprec.Dequeue();
                m_Saison_Groupe.Psys_ch_28jprec.Dequeue();
                m_Saison_Groupe.Psys_fr_28jprec.Dequeue();
            }
            m_Saison_Groupe.ecart_op_inc_cons_fr_28jprec.Enqueue(m_Indicateurs_Confort.ecart_op_inc_fr[m_Saison_Groupe.cat_amb]);
            m_Saison_Groupe.ecart_op_inc_cons_ch_28jprec.Enqueue(m_Indicateurs_Confort.ecart_op_inc_cons_ch);
            m_Saison_Groupe.Phi_sys_prim_chaud_28jprec.Enqueue(m_Q_reqgr_ch);
            m_Saison_Groupe.Phi_sys_prim_froid_28jprec.Enqueue(m_Q_reqgr_fr);
            double lPsys_CH = 0;
            foreach (COMETH_Emetteur_Chaud mEch in m_Emetteur_chaud_Collection) lPsys_CH += mEch.Psys;
            m_Saison_Groupe.Psys_ch_28jprec.Enqueue(lPsys_CH);
            double lPsys_Fr = 0;
            foreach (COMETH_Emetteur_Froid mEfr in m_Emetteur_froid_Collection) lPsys_Fr += mEfr.Psys;
            m_Saison_Groupe.Psys_fr_28jprec.Enqueue(lPsys_Fr);
        }
        private void Get_Resultat_CalculSaison_Chaud(int aAutCh,int aIdGr)
        {
            // The group id passed by the season event is ignored; the value simply replaces the
            // effective authorisation.
            m_Aut_Ch_Eff = aAutCh;
        }
        private void Get_Resultat_CalculSaison_Froid(int aAutFr,int aIdGr)
        {
            m_Aut_Fr_Eff = aAutFr;
        }

        // Méthode disposant des informations relatives à la saison du bâtiment.
        public void Transmet_Saison()
        {
            // Turns the season's prospective flags and the effective ints into booleans, then
            // passes the season to every baie's window control and, when present, protection
            // control, the prospective cooling flag to brasseurs and the effective ints to the
            // relance.
            m_Aut_Ch_Pro = (m_Saison_Groupe.Aut_ch_pro != 0);
            m_Aut_Fr_Pro = (m_Saison_Groupe.Aut_fr_pro != 0);
            m_Croisement_Emetteur_Rc.Aut_Ch_Eff = (m_Aut_Ch_Eff != 0);
            m_Croisement_Emetteur_Rc.Aut_Fr_Eff = (m_Aut_Fr_Eff != 0);

            // Injection de la saison pour l'ouverture des fenêtres et le calcul des protections mobiles connectés aux baies.
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if (lB.Gestion_Protection_Mobile != null)
                    lB.Gestion_Protection_Mobile.SaisonGroupe = m_Saison_Groupe.saison_propre_au_groupe;
                lB.Gestion_Ouverture.Saison = m_Saison_Groupe.saison_propre_au_groupe;
            }
            // Transmission saison pour les brasseurs d'air
            foreach (COMETH_Brasseur_Air lBA in m_Brasseur_Air_Collection)
            {
                lBA.Aut_fr_pro = m_Aut_Fr_Pro;
            }
            m_Relance.Aut_Ch_Eff = m_Aut_Ch_Eff;
            m_Relance.Aut_Fr_Eff = m_Aut_Fr_Eff;

        }

     
        #region Calculs_Pre_Croisemment_RelancePr_Et_Relance_Algo

        /// <summary>
        /// GV modes run nothing before or after the crossing.
        /// </summary>
        private void Calcul_BBIO_Pre_Croisement()
        {
        }

        private void Calcul_BBIO_Post_Croisement()
        {
        }

        public void Init_Conso()
        {
            // The only reset of the required demand totals; without it they keep growing across
            // Receive_Qreq_* calls.
            m_Q_reqgr_ch = 0;
            m_Q_reqgr_fr = 0;
        }

        private void Calcul_C_Post_Croisement()
        {
            // Runs the local fans after the crossing and passes their heat to the recoverable
            // losses.
            m_Ventilateur_local_Collection.Run();
            m_Pertes_Recuperable.Phi_Vent_loc_amb = m_Ventilateur_local_Collection.Phi_Vent_Loc_vc;
        }

        private void Calcul_C_Pre_Croisement()
        {
            // Détermine les consignes des émetteurs utilisables dans la suite du calcul du besoin.
            m_Relance.Determination_Temperatures_Consigne_Relance();
            // The relance set points are passed to the crossing, and each local fan receives the
            // relance state and mean air temperature.
            m_Croisement_Emetteur_Rc.Theta_iich_relance = m_Relance.Theta_iich_re;
            m_Croisement_Emetteur_Rc.Theta_iifr_relance = m_Relance.Theta_iifr_re;
            foreach (RE2020.Extensions.Ventilateur_Local.IMoteur_Ventilateur_Local mVL in m_Ventilateur_local_Collection)
            {
                mVL.Irelance = m_Relance.Irelance;
                mVL.Temp_air_moy = m_Croisement_Emetteur_Rc.Rc.Temp_air_moy;
            }

        }
        private double Calcul_Conso_Aux_Ventilation_Groupe()
        {
            // Sums C_vent_Qv of every bouche, aeration ones included, then the local fans'
            // W_vent_loc, the brasseurs' W_abs_BA and, when present, the direct cooling emission's
            // W_aux_vent.
            double lSomme = 0;

            foreach (IMoteur_Ventil_Specifique_Repris mVSR in m_Ventil_Specifique_Repris_Collection)
            {
                lSomme = lSomme + mVSR.C_vent_Qv;
            }
            foreach (IMoteur_Ventil_Specifique_Souffle mVS2 in m_Ventil_Specifique_Souffle_Collection)
            {
                lSomme = lSomme + mVS2.C_vent_Qv;
            }
            // Consommation du ventilateur local intégré aux émetteurs à air pulsé local
            lSomme = lSomme + m_Ventilateur_local_Collection.W_vent_loc;
            // Consommation des brasseurs d'air
            lSomme = lSomme + m_Brasseur_Air_Collection.W_abs_BA;
            //émission de rafraichissement local par système en extraction mécanique contrôlé
            if (Em_Raf_Direct != null)
            {
                lSomme += Em_Raf_Direct.W_aux_vent;
            }
            return lSomme;
        }

        private double Calcul_Conso_Aux_Distribution_Groupe()
        {
            // Primary and secondary distribution totals plus the relevage consumption of each ECS
            // emitter and, when present, W_aux_dis.
            double retour = m_O_Cef_aux_dp + m_O_Cef_aux_ds;
            // pompes de relevage des récupérateurs de chaleur sur eaux grises des émetteurs ECS
            foreach (COMETH_Emetteur_ECS b in m_Emetteur_ECS_Collection)
                retour += b.Q_relevage;
            if (Em_Raf_Direct != null)
            {
                retour += Em_Raf_Direct.W_aux_dis;
            }
            return retour;
        }

        // Méthode Calculant les besoins horaires et consommations des différents composants du moteur pour l'algorithme EB (méthode horaire en cours). Mode de calcul ne connaissant pas la relance.
        private void Calcul_EB_Pre_Croisement()
        {
        }

        private void Calcul_EB_Post_Croisement()
        {
            // EB only stores this hour's conductances after the crossing.
            Calcul_Deperdition_Semaine();
        }

        // Méthode Calculant les besoins horaires et consommations des différents composants du moteur pour l'algorithme EC (méthode horaire en cours). Mode de calcul connaissant la relance.
        private void Calcul_EC_Pre_Croisement()
        {
            // Détermine les consignes des émetteurs utilisables dans la suite du calcul du besoin.
            m_Relance.Determination_Temperatures_Consigne_Relance();
            m_Croisement_Emetteur_Rc.Theta_iich_relance = m_Relance.Theta_iich_re;
            m_Croisement_Emetteur_Rc.Theta_iifr_relance = m_Relance.Theta_iifr_re;
            foreach (RE2020.Extensions.Ventilateur_Local.IMoteur_Ventilateur_Local mVL in m_Ventilateur_local_Collection)
            {
                mVL.Irelance = m_Relance.Irelance;
                mVL.Temp_air_moy = m_Croisement_Emetteur_Rc.Rc.Temp_air_moy;
            }
        }
        private void Calcul_EC_Post_Croisement()
        {
            m_Ventilateur_local_Collection.Run();
            m_Pertes_Recuperable.Phi_Vent_loc_amb = m_Ventilateur_local_Collection.Phi_Vent_Loc_vc;

            Calcul_Deperdition_Semaine();
        }

        public void Calcul_Deperdition_Semaine()
        {
            // One dequeue then one enqueue keeps 168 entries. Hth is the series combination of
            // Hg_em and Hg_ms: 200 and 300 give 1 / (1/200 + 1/300) = 120.
            m_Hei_Semaine.Dequeue();
            m_Hes_Semaine.Dequeue();
            m_Hth_Semaine.Dequeue();
            m_Hei_Semaine.Enqueue(m_Croisement_Emetteur_Rc.Rc.Hg_ei);
            m_Hes_Semaine.Enqueue(m_Croisement_Emetteur_Rc.Rc.Hg_es);
            m_Hth_Semaine.Enqueue(1 / (1 / m_Croisement_Emetteur_Rc.Rc.Hg_em + 1 / m_Croisement_Emetteur_Rc.Rc.Hg_ms));
        }

        public void Calcul_DTI()
        {
            double lSomme_hei = 0;
            double lSomme_hes = 0;
            double lSomme_hth = 0;
            double[] Hei_Array = Hei_Semaine.ToArray();
            double[] Hes_Array = Hes_Semaine.ToArray();
            double[] Hth_Array = Hth_Semaine.ToArray();
            // Hadj_moy is the week mean of Hg_ei + Hg_es + Hth.
            for (int i = 0; i < 168; i++)
            {
                lSomme_hei += Hei_Array[i];
                lSomme_hes += Hes_Array[i];
                lSomme_hth += Hth_Array[i];
            }
            double Hadj_moy = (lSomme_hei + lSomme_hes + lSomme_hth) / 168;

            double lQreq_moy = m_Croisement_Emetteur_Rc.Rc.COMETH_Rms_q.R;
            double lCms = m_Inertie.Cms;

            // Example: Hadj_moy 100 and Cms 36000 give tau_BM ≈ 100.1 and alpha_IW ≈ 4.77; with
            // Qreq_moy × Hadj_moy = 1, x = 0.5, the root term is √(2.19 / 5.77) ≈ 0.616, so DTI ≈
            // 0.75 × Eseq × 0.384 ≈ 0.288 × Eseq. A zero Hadj_moy gives infinity or NaN, not an
            // exception.
            double x = 1 / (1 + lQreq_moy * Hadj_moy);
            double tau_BM = 0.278 * lCms / Hadj_moy;
            double alpha_IW = 4.76 * Math.Pow(10, -4) * Math.Pow(tau_BM, 2);
            m_DTI = 0.75 * Climat.Eseq * (1 - Math.Pow((1 + alpha_IW * Math.Pow(1 - x, 2)) / (1 + alpha_IW), 0.5));
        }

        private delegate void Mode_Calcul();

        #endregion//Calculs_Pre_Croisemment_RelancePr_Et_Relance_Algo

        #region Injecte_Data_Sortie

        private delegate void D_Transmet_Donnees_Saison();

        #region commun_B_C_E_ReglVent_hyd

        /// <summary>
        /// Méthode injectant les donnéesx de sortie dans l'instance COMETH_Data_Sortie_Groupe. Cetté méthode est appelée à l'issue de chaque heure. Les attributs de l'objet ainsi injecté sont tous inscrits dans les fichiers de sorties liés au groupe.
        /// Si des spécificités apparaissent dans les prochaines versions du moteurs, il faudra sûrement modifier les sorties en conséquence.
        /// </summary>
        private void Injecte_Data_Sortie_Horaire(object sender, EventArgs e)
        {
            // The mode-specific injection runs first, then the shared outputs at index T_Simul;
            // input series are read at the same hour, so they need to cover the simulated
            // duration.
            int lHeure = Cadenceur.T_Simul.Valeur;
            Injecte_Data();
            m_Data_Sortie_Groupe.O_Ind_Ecl[lHeure] = m_Ind_Ecl[lHeure];

            //Outputs Confort d'été            
            m_Data_Sortie_Groupe.Theta_op_conf_ch[lHeure] = m_Indicateurs_Confort_dete.Theta_op_conf_ch;
            m_Data_Sortie_Groupe.Theta_op_conf_ch_corr[lHeure] = m_Indicateurs_Confort_dete.Theta_op_conf_ch_corr;
            m_Data_Sortie_Groupe.DTheta_op_conf_adapt[lHeure] = m_Indicateurs_Confort_dete.Delta_Theta_Conf_Adap;
            m_Data_Sortie_Groupe.Ppd[lHeure] = m_Indicateurs_Confort_dete.Ppd;
            m_Data_Sortie_Groupe.DiesHoraire[lHeure] = m_Indicateurs_Confort_dete.DiesHoraire;
            m_Data_Sortie_Groupe.NbDegresHeures[lHeure] = m_Indicateurs_Confort_dete.DH;

            m_Data_Sortie_Groupe.O_Ind_occ[lHeure] = m_Ind_occ[lHeure];
            m_Data_Sortie_Groupe.O_Relance[lHeure] = m_Relance.Irelance;
            m_Data_Sortie_Groupe.O_Temp_ext[lHeure] = Climat.Theta_ext.Valeur;
            m_Data_Sortie_Groupe.O_Vvent[lHeure] = Climat.Vent.Valeur;
            m_Data_Sortie_Groupe.O_Temp_Cons_Init_Ch[lHeure] = m_Temp_Cons_Ch[lHeure];
            m_Data_Sortie_Groupe.O_Temp_Cons_Init_Fr[lHeure] = m_Temp_Cons_Fr[lHeure];
            m_Data_Sortie_Groupe.O_Heq[lHeure] = m_Heq;
            m_Data_Sortie_Groupe.O_Hgei[lHeure] = m_Croisement_Emetteur_Rc.Rc.Hg_ei;
            m_Data_Sortie_Groupe.O_Hges[lHeure] = m_Croisement_Emetteur_Rc.Rc.Hg_es;
            m_Data_Sortie_Groupe.O_Hgem[lHeure] = m_Croisement_Emetteur_Rc.Rc.Hg_em;
            m_Data_Sortie_Groupe.O_Hgis[lHeure] = m_Croisement_Emetteur_Rc.Rc.Hg_is;
            m_Data_Sortie_Groupe.O_Hgms[lHeure] = m_Croisement_Emetteur_Rc.Rc.Hg_ms;
            m_Data_Sortie_Groupe.O_Meq[lHeure] = m_Meq;
            m_Data_Sortie_Groupe.O_Phi_i[lHeure] = m_Croisement_Emetteur_Rc.Rc.Flux_i;
            m_Data_Sortie_Groupe.O_Phi_s[lHeure] = m_Croisement_Emetteur_Rc.Rc.Flux_s;
            m_Data_Sortie_Groupe.O_Phi_m[lHeure] = m_Croisement_Emetteur_Rc.Rc.Flux_m;
            m_Data_Sortie_Groupe.O_Phi_sh[lHeure] = m_Croisement_Emetteur_Rc.Rc.Flux_sh;
            m_Data_Sortie_Groupe.O_Fs1[lHeure] = m_Baie_Collection.Calcul_Total_Flux_s1();
            m_Data_Sortie_Groupe.O_Fs2[lHeure] = m_Baie_Collection.Calcul_Total_Flux_s2();
            m_Data_Sortie_Groupe.O_Fs3[lHeure] = m_Baie_Collection.Calcul_Total_Flux_s3();
            m_Data_Sortie_Groupe.O_Ftvc[lHeure] = m_Baie_Collection.Calcul_Total_Flux_tvc();
            m_Data_Sortie_Groupe.O_Qv_surv[lHeure] = m_Ouverture_Baies.Qv_surv;
            m_Data_Sortie_Groupe.O_Fsh_s_pt[lHeure] = m_Lineaire_Collection.Calcul_Flux_sh_s_Total();
            m_Data_Sortie_Groupe.O_Fsh_vc_pt[lHeure] = m_Lineaire_Collection.Calcul_Flux_sh_vc_Total();
            m_Data_Sortie_Groupe.O_Fsh_s_po[lHeure] = m_Paroi_Opaque_Collection.Calcul_Flux_sh_s_Total();
            m_Data_Sortie_Groupe.O_Fsh_vc_po[lHeure] = m_Paroi_Opaque_Collection.Calcul_Flux_sh_vc_Total();


            // Internal-gain outputs accumulate with += over the gain collection, lighting
            // included, so each hour's slot has to start at zero; the lighting flux outputs below
            // work the same way.
            foreach (I_COMETH_Apport_Interne mAI in m_Apport_Interne_Collection)
            {
                m_Data_Sortie_Groupe.O_Phiint_rad[lHeure] += mAI.Phi_Int_Rad;
                m_Data_Sortie_Groupe.O_Phiint_conv[lHeure] += mAI.Phi_Int_Conv;
            }
            m_Data_Sortie_Groupe.O_Phiint_rad_Occ[lHeure] = m_Apport_Interne_Collection.Flux_interne_radiatif_Occ;
            m_Data_Sortie_Groupe.O_Phiint_conv_Occ[lHeure] = m_Apport_Interne_Collection.Flux_interne_convectif_Occ;
            m_Data_Sortie_Groupe.O_Omegaint_Occ[lHeure] = m_Apport_Interne_Collection.Omega_interne_Occ;

            m_Data_Sortie_Groupe.O_Phiint_rad_Proc[lHeure] = m_Apport_Interne_Collection.Flux_interne_radiatif_Proc;
            m_Data_Sortie_Groupe.O_Phiint_conv_Proc[lHeure] = m_Apport_Interne_Collection.Flux_interne_convectif_Proc;
            m_Data_Sortie_Groupe.O_Omegaint_Proc[lHeure] = m_Apport_Interne_Collection.Omega_interne_Proc;

            foreach (COMETH_Eclairage mECL in m_Eclairage_Collection)
            {
                m_Data_Sortie_Groupe.O_Fecl_conv[lHeure] += mECL.Fecl_c;
                m_Data_Sortie_Groupe.O_Fecl_rad[lHeure] += mECL.Fecl_r;
            }
            // The as-cast expects the COMETH_Calcul_Pertes_Recuperables created by Init_Objects;
            // another object set through the property gives null and a NullReferenceException.
            m_Data_Sortie_Groupe.O_Pertes_Recup_Rad[lHeure] = (m_Pertes_Recuperable as COMETH_Calcul_Pertes_Recuperables).Phi_int_rad;
            m_Data_Sortie_Groupe.O_Pertes_Recup_Conv[lHeure] = (m_Pertes_Recuperable as COMETH_Calcul_Pertes_Recuperables).Phi_int_conv;
            m_Data_Sortie_Groupe.O_Psys[lHeure] = m_Croisement_Emetteur_Rc.Psys;
            m_Data_Sortie_Groupe.O_Temp_air_moy[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_air_moy;
            m_Data_Sortie_Groupe.O_Temp_air[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_air;
            m_Data_Sortie_Groupe.O_Temp_m_moy[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_mq_moy;
            m_Data_Sortie_Groupe.O_Temp_rm_moy[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_rm_moy;
            m_Data_Sortie_Groupe.O_Temp_s_moy[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_s_moy;
            m_Data_Sortie_Groupe.O_Temp_m[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_mq;
            m_Data_Sortie_Groupe.O_Temp_ms[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_ms;
            m_Data_Sortie_Groupe.O_Temp_ma[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_ma;
            m_Data_Sortie_Groupe.O_Temp_op[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_op;
            m_Data_Sortie_Groupe.O_Temp_rm[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_rm;
            m_Data_Sortie_Groupe.O_Temp_s[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_s;
            m_Data_Sortie_Groupe.O_Temp_eieq[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_eieq.Temp_eieq;
            m_Data_Sortie_Groupe.O_Temp_em[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_em;
            m_Data_Sortie_Groupe.O_Temp_es[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_es;
            m_Data_Sortie_Groupe.O_U1[lHeure] = m_Croisement_Emetteur_Rc.Rc.U1;
            m_Data_Sortie_Groupe.O_U2[lHeure] = m_Croisement_Emetteur_Rc.Rc.U2;
            m_Data_Sortie_Groupe.O_U3[lHeure] = m_Croisement_Emetteur_Rc.Rc.U3;
            // Temp_mq_24h is read at T_Simul % 24 and Temp_mq_Nbj_seq at T_Simul modulo Nbj_seq ×
            // 24; with Nbj_seq 7, hour 200 reads slot 32.
            m_Data_Sortie_Groupe.O_Temp_mq_24h[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_mq_24h[lHeure % 24];
            m_Data_Sortie_Groupe.O_Temp_mq_Nbj_seq[lHeure] = m_Croisement_Emetteur_Rc.Rc.Temp_mq_Nbj_seq[lHeure % (m_Croisement_Emetteur_Rc.Rc.Nbj_seq * 24)];
            m_Data_Sortie_Groupe.O_Weq[lHeure] = m_Weq;
            m_Data_Sortie_Groupe.O_Wmoy[lHeure] = m_Wi_fin;
            m_Data_Sortie_Groupe.O_Q_sys_lat[lHeure] = m_Bilan_Hydrique.Q_sys_lat;
            m_Data_Sortie_Groupe.O_HR[lHeure] = m_Bilan_Hydrique.HR;

            // One row per Mat_Rc row up to O_Theta_m.Length, columns 0 to 4 giving the m, s, i, rm
            // and op temperatures.
            for (int i = 0; i < m_Data_Sortie_Groupe.O_Theta_m.Length; i++)
            {
                m_Data_Sortie_Groupe.O_Theta_m[i][lHeure] = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[i][0];
                m_Data_Sortie_Groupe.O_Theta_s[i][lHeure] = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[i][1];
                m_Data_Sortie_Groupe.O_Theta_i[i][lHeure] = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[i][2];
                m_Data_Sortie_Groupe.O_Theta_rm[i][lHeure] = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[i][3];
                m_Data_Sortie_Groupe.O_Theta_op[i][lHeure] = m_Croisement_Emetteur_Rc.Rc.Mat_Rc[i][4];
            }
            // One output row per air-exchange slot, so the output arrays need as many rows as the
            // slot collections.
            for (int i = 0; i < m_Echange_Air_Souffle.Count; i++)
            {
                m_Data_Sortie_Groupe.O_Type_aj_Souffe[i][lHeure] = m_Echange_Air_Souffle[i].Type_aj.ToString();
                m_Data_Sortie_Groupe.O_Qmaj_Souffle[i][lHeure] = m_Echange_Air_Souffle[i].Qmaj;
                m_Data_Sortie_Groupe.O_Taj_Souffle[i][lHeure] = m_Echange_Air_Souffle[i].Taj;
                m_Data_Sortie_Groupe.O_Wj_Souffle[i][lHeure] = m_Echange_Air_Souffle[i].Wj;
            }
            for (int i = 0; i < m_Echange_Air_Repris.Count; i++)
            {
                m_Data_Sortie_Groupe.O_Type_aj_Repris[i][lHeure] = m_Echange_Air_Repris[i].Type_aj.ToString();
                m_Data_Sortie_Groupe.O_Qmaj_Repris[i][lHeure] = m_Echange_Air_Repris[i].Qmaj;
                m_Data_Sortie_Groupe.O_Taj_Repris[i][lHeure] = m_Echange_Air_Repris[i].Taj;
                m_Data_Sortie_Groupe.O_Wj_Repris[i][lHeure] = m_Echange_Air_Repris[i].Wj;
            }
            // Only negative flows are summed: 0.3, -0.2 and -0.1 give -0.3.
            m_Data_Sortie_Groupe.O_Qtraversant[lHeure] = 0;
            for (int i = 0; i < m_Transparence_Enveloppe_Collection.Count; i++)
            {
                m_Data_Sortie_Groupe.O_Qtraversant[lHeure] += Math.Min(m_Transparence_Enveloppe_Collection[i].Qm, 0);
            }
            m_Data_Sortie_Groupe.O_Nbre_Souffle[lHeure] = m_Echange_Air_Souffle.Count;
            m_Data_Sortie_Groupe.O_Nbre_Repris[lHeure] = m_Echange_Air_Repris.Count;
            m_Data_Sortie_Groupe.O_Saison[lHeure] = m_Saison_Groupe.saison_propre_au_groupe;
            m_Data_Sortie_Groupe.O_Auth_ch[lHeure] = Aut_Ch_Eff;
            m_Data_Sortie_Groupe.O_Auth_fr[lHeure] = Aut_Fr_Eff;

        }
        private void Injecte_Data_Sortie_Final(object sender, EventArgs e)
        {
            // For lit volumes with Ratio_ecl_nat above zero, O_Taux_eclnat is set, not summed, to
            // the group's two ratios and the local-depth rate is summed; volumes with ratio zero
            // add their Rat_local to O_Taux_pas_eclnat.
            if (m_Eclairage_Collection != null)
            {
                foreach (COMETH_Eclairage mECL in m_Eclairage_Collection)
                {
                    // volume connecté aux fenêtres
                    if (mECL.Ratio_ecl_nat > 0)
                    {
                        m_Data_Sortie_Groupe.O_Taux_eclnat = aAeclNat01 + aAeclNat2;
                        m_Data_Sortie_Groupe.O_Taux_fond_local += mECL.Calcul_Taux_Fond_local();
                    }
                    else if (mECL.Ratio_ecl_nat == 0)
                    {
                        m_Data_Sortie_Groupe.O_Taux_pas_eclnat += mECL.Rat_local;
                    }
                }
            }
            // Orientation areas are computed once, at finalization.
            m_Data_Sortie_Groupe.O_Surf_baies_verti_nord = Calcul_Total_Surface_Baies_Verticales_Nord();
            m_Data_Sortie_Groupe.O_Surf_baies_verti_sud = Calcul_Total_Surface_Baies_Verticales_Sud();
            m_Data_Sortie_Groupe.O_Surf_baies_verti_est = Calcul_Total_Surface_Baies_Verticales_Est();
            m_Data_Sortie_Groupe.O_Surf_baies_verti_ouest = Calcul_Total_Surface_Baies_Verticales_Ouest();
            m_Data_Sortie_Groupe.O_Surf_baies_horiz = Calcul_Total_Surface_Baies_Horizontal();
            if (m_Indicateurs_Confort_dete != null)
            {
                // Air-conditioned groups report zero discomfort hours whatever the summer-comfort
                // calculator counted.
                if (m_Is_Climatise)
                {
                    m_Data_Sortie_Groupe.Nb_h_inconf = 0;
                    m_Data_Sortie_Groupe.Nb_h_inconf_1 = 0;
                    m_Data_Sortie_Groupe.Nb_h_inconf_2 = 0;
                }
                else
                {
                    m_Data_Sortie_Groupe.Nb_h_inconf = m_Indicateurs_Confort_dete.Nb_h_inconf;
                    m_Data_Sortie_Groupe.Nb_h_inconf_1 = m_Indicateurs_Confort_dete.Nb_h_inconf_1;
                    m_Data_Sortie_Groupe.Nb_h_inconf_2 = m_Indicateurs_Confort_dete.Nb_h_inconf_2;
                } 

            }
        }
        #endregion //commun_B_C_E_ReglVent_hyd
        /// <summary>
        /// Méthode injectant les données à l'échelle horaire pour l'algorithme BBIO.
        /// </summary>
        private void Injecte_Data_Sortie_B()
        {

            int lHeure = Cadenceur.T_Simul.Valeur;
            //On raporte les résultats de chaque émetteur pour chaque collection, avant d'aspirer les données globales pour l'algo B
            m_B_Ch_Horaire = m_Emetteur_chaud_Collection.Puis_Req_Emet_Total();
            m_B_Fr_Horaire = -m_Emetteur_froid_Collection.Puis_Req_Emet_Total();
            m_W_Ecl_Horaire = 0;
            if (m_Eclairage_Collection != null)
            {
                foreach (COMETH_Eclairage mECL in m_Eclairage_Collection)
                {
                    m_W_Ecl_Horaire += mECL.Calcul_Cecl();
                }
            }

            m_Data_Sortie_Groupe.O_Einat[lHeure] = aEinat_GV_GVU + aEinatVN_grp;
            m_Data_Sortie_Groupe.O_Temp_op_moy[lHeure] = m_Temp_op_moy;

            // B.4 Conso efs
            m_Data_Sortie_Groupe.O_W_Ecl_Horaire[lHeure] = m_W_Ecl_Horaire;
            //B.5 Besoin brut des Emetteur chaud amont RC
            m_Data_Sortie_Groupe.O_B_Ch_Horaire[lHeure] = m_B_Ch_Horaire;
            //B.6 Besoin brut des Emetteur froid amont RC
            m_Data_Sortie_Groupe.O_B_Fr_Horaire[lHeure] = m_B_Fr_Horaire;
            // Surface des ouvertures   
            m_Data_Sortie_Groupe.O_AT_Perm = m_O_AT_Perm_gr;
            // Indicateurs spécifique à la méthode ThB
            if ((int)this.Cadenceur.IMOIS.Valeur <= 2)
            {
                // Written only while IMOIS cast to int is 2 or less.
                m_Data_Sortie_Groupe.O_Hg_es[lHeure] = m_Baie_Collection.Coef_Trans_Ther();
            }
        }
        /// <summary>
        /// Méthode injectant les données à l'échelle horaire pour l'algorithme CE (privatif)
        /// </summary>
        //Fonction d'injection pour les sorties caractérisant l'algo C
        private void Injecte_Data_Sortie_C()
        {
            int lHeure = Cadenceur.T_Simul.Valeur;
            //On raporte les résultats de chaque émetteur pour chaque collection, avant d'aspirer les données globales pour l'algo BC
            m_B_Ch_Horaire = m_Emetteur_chaud_Collection.Puis_Req_Emet_Total();
            m_B_Fr_Horaire = -m_Emetteur_froid_Collection.Puis_Req_Emet_Total();

            // Injection dans les sorties nécessaires au calcul de l'algoC

            m_Data_Sortie_Groupe.O_Einat[lHeure] = this.aEinat_GV_GVU + this.aEinatVN_grp;
            // Remonte la consommaton des puisages primaire des systèmes en kWh : Agrège la consommation d'auxiliaire des échangeurs primaire et secondaire.
            m_Data_Sortie_Groupe.O_Q_Cef_aux_distribution_Primaire[lHeure] = m_O_Cef_aux_dp;
            m_Data_Sortie_Groupe.O_W_Ecl_Horaire[lHeure] = m_W_Ecl_Horaire;
            m_Data_Sortie_Groupe.O_B_Ch_Horaire[lHeure] = m_B_Ch_Horaire;
            m_Data_Sortie_Groupe.O_B_Fr_Horaire[lHeure] = m_B_Fr_Horaire;
            // Température operative moyenne
            m_Data_Sortie_Groupe.O_Temp_op_moy[lHeure] = m_Temp_op_moy;

            // Ajout des sorties sur l'occupation
            m_Data_Sortie_Groupe.O_Ind_occ[lHeure] = m_Ind_occ[lHeure];

            //ecs
            foreach (COMETH_Emetteur_ECS b in m_Emetteur_ECS_Collection)
            {
                // Water volumes add up over ECS emitters, while V_uw is assigned each time, so the
                // last emitter's value remains.
                m_Data_Sortie_Groupe.O_B_Qw_bruts_Horaire[lHeure] += b.qw_brut;
                m_Data_Sortie_Groupe.O_B_Qw_Horaire[lHeure] += b.qw;
                m_Data_Sortie_Groupe.O_V_uw[lHeure] = b.V_uw_h;
            }
            // Datas de sorties BA
            m_Data_Sortie_Groupe.O_Q_Cef_BA[lHeure] = m_Brasseur_Air_Collection.W_abs_BA;
            m_Data_Sortie_Groupe.O_Dtheta_tot_BA[lHeure] = m_Dtheta_tot_BA;

            m_Data_Sortie_Groupe.O_Theta_rm_J[lHeure] = Climat.Theta_rm_J;
            m_Data_Sortie_Groupe.O_Is_Conf_Adapt[lHeure] = Convert.ToInt16(Climat.Is_Conf_Adapt);
        }
        #endregion //Injecte_Data_Sortie

        #region Bilan_conso_systeme_En_Energie_Primaire

        public void Bilan_Energies_Consommees()
        {
            // Copies the consumption matrix, then fills the electricity posts: heating, cooling
            // and ECS from the Elec column of that matrix, lighting recomputed here, and the two
            // auxiliary sums.
            int lHeure = Cadenceur.T_Simul.Valeur;
            //Sortie horaire du groupe
            m_Q_Cef_gr.CopyTo(m_Data_Sortie_Groupe.O_Q_Cef[lHeure]);
            //Calcul de l'éclairage
            m_W_Ecl_Horaire = 0;
            if (m_Eclairage_Collection != null)
            {
                foreach (COMETH_Eclairage mECL in m_Eclairage_Collection)
                {
                    m_W_Ecl_Horaire += mECL.Calcul_Cecl();
                }
            }

            //Consommation horaire du groupe
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.Chauffage]        = m_Data_Sortie_Groupe.O_Q_Cef[lHeure][E_Fonction_Generateur.Chauffage,       E_Id_En_Gen.Elec];
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.Refroidissement]  = m_Data_Sortie_Groupe.O_Q_Cef[lHeure][E_Fonction_Generateur.Refroidissement, E_Id_En_Gen.Elec];
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.ECS]              = m_Data_Sortie_Groupe.O_Q_Cef[lHeure][E_Fonction_Generateur.ECS,              E_Id_En_Gen.Elec];
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.Eclairage]        = m_W_Ecl_Horaire;
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.Aux_vent]         = Calcul_Conso_Aux_Ventilation_Groupe();
            m_Data_Sortie_Groupe.O_Welec_Cons[lHeure][RT_TypesPosteConsommation.Aux_dist]         = Calcul_Conso_Aux_Distribution_Groupe();
            m_Data_Sortie_Groupe.O_Eelec_Prod_Coge[lHeure] = m_O_Qprelec;


        }
        public double Calcul_Total_Surface_Baies_Verticales_Ouest()
        {
            // Vertical baies with azimuth strictly between 45 and 135. With the other three
            // methods, 45 and 315 go to sud and 135 and 225 to nord, so each vertical baie lands
            // in exactly one orientation.
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if ((60 <= EnvironnementProcheDuProjet.Beta[lB.Id_Ori] && EnvironnementProcheDuProjet.Beta[lB.Id_Ori] <= 90))
                {
                    double lAlpha = EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] < 0 ? (EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360 + 360) % 360 : EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360;
                    if ((45 < lAlpha && lAlpha < 135))
                        lsomme += lB.Ab;
                }
            }
            return lsomme;
        }

        public double Calcul_Total_Surface_Baies_Verticales_Est()
        {
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if ((60 <= EnvironnementProcheDuProjet.Beta[lB.Id_Ori] && EnvironnementProcheDuProjet.Beta[lB.Id_Ori] <= 90))
                {
                    double lAlpha = EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] < 0 ? (EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360 + 360) % 360 : EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360;
                    // Vertical baies with azimuth strictly between 225 and 315.
                    if ((225 < lAlpha && lAlpha < 315))
                        lsomme += lB.Ab;
                }
            }
            return lsomme;
        }

        public double Calcul_Total_Surface_Baies_Verticales_Sud()
        {
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if ((60 <= EnvironnementProcheDuProjet.Beta[lB.Id_Ori] && EnvironnementProcheDuProjet.Beta[lB.Id_Ori] <= 90))
                {
                    double lAlpha = EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] < 0 ? (EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360 + 360) % 360 : EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360;
                    // Vertical baies with azimuth up to 45 or from 315, both bounds included.
                    if (lAlpha <= 45 || 315 <= lAlpha)
                        lsomme += lB.Ab;
                }
            }
            return lsomme;
        }

        public double Calcul_Total_Surface_Baies_Verticales_Nord()
        {
            double lsomme = 0;
            foreach (COMETH_Baie lB in m_Baie_Collection)
            {
                if ((60 <= EnvironnementProcheDuProjet.Beta[lB.Id_Ori] && EnvironnementProcheDuProjet.Beta[lB.Id_Ori] <= 90))
                {
                    double lAlpha = EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] < 0 ? (EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360 + 360) % 360 : EnvironnementProcheDuProjet.Alpha[lB.Id_Ori] % 360;
                    // Vertical baies with azimuth from 135 to 225 inclusive.
                    if (135 <= lAlpha && lAlpha <= 225)
                        lsomme += lB.Ab;
                }
            }
            return lsomme;
        }
        #endregion //Bilan_conso_systeme_En_Energie_Primaire

        private delegate void D_Injection();

        private delegate void Delegate_Calcul_Groupe();

        #region Algo_E

        /// <summary>
        /// Méthode injectant les donnéesx de sortie dans l'instance COMETH_Data_Sortie_Groupe. Cetté méthode est appelée à l'issue de chaque heure. Les attributs de l'objet ainsi injecté sont tous inscrits dans les fichiers de sorties liés au groupe.
        /// Si des spécificités apparaissent dans les prochaines versions du moteurs, il faudra sûrement modifier les sorties en conséquence.
        /// </summary>
        private void Injecte_Data_Sortie_E()
        {
            // The DTI is recomputed every hour over the current week window, and O_DTI is
            // overwritten each time, so the final output holds the last hour's value.
            int lHeure = Cadenceur.T_Simul.Valeur;
            Calcul_DTI();
            m_Data_Sortie_Groupe.O_Temp_op_moy[lHeure] = m_Temp_op_moy;
            m_Data_Sortie_Groupe.O_Ind_occ[lHeure] = m_Ind_occ[lHeure];

            m_Data_Sortie_Groupe.O_DTI = m_DTI;
        }
        #endregion //Algo_E
    }
}
