/*
 * Solves a lumped resistance-capacitance thermal network for one building group at each simulation
 * step, turning heating or cooling power into star, air, mean radiant and operative temperatures.
 * Load_COMETH_Data connects the resistance, flux and equivalent-temperature calculators to the
 * group's envelope, windows, walls and inertia. Initialize then sets the starting temperatures and
 * conductances and allocates the result matrix. Each step, Calcul_Matrice_Thermique solves the
 * network for zero, purely convective and purely radiative reference power, and the two
 * Calcul_Temperatures methods blend those results linearly for the actual power.
 * Calcul_Temperatures_Finales also advances the slower mass layers and carries end-of-step values
 * into the next step.
 */
using System;
using System.Linq;

using RE2020.Extensions;
using RE2020.Extensions.Enums;

using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.RC.Flux;
using COMETH.Moteur.Bat.RC.Resistance;
using COMETH.Moteur.Bat.RC.Temperature;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Pertes_Recuperable;
using COMETH.Moteur.Ecl.Eclairage;

namespace COMETH.Moteur.Bat.RC
{
    /// <summary>
    /// Holds the network state between steps. The *_Ini fields carry the end of one step into the
    /// start of the next, so steps must run in time order on the same instance.
    /// </summary>
    internal class COMETH_Rc : COMETH_Objet
    {
        #region MEMBRE

        /// <summary>
        /// Raised near the end of Calcul_Temperatures_Finales, once every node temperature of the
        /// step is known and before the *_Ini fields are overwritten. It can also be raised on
        /// demand through Call_Broadcast_Ti_Event.
        /// </summary>
        internal event Broadcast_Ti Broadcast_Ti_Event;

        internal delegate void Broadcast_Ti(COMETH_Rc Asender);

        //Données
        private double m_Fs3; //facteur multiplicatif des apports solaires
        private double m_Fs2;
        private double m_Fs1;
        private double m_Einat;

        //Flux primaires
        private double m_Flux_m;
        private double m_Flux_s;
        private double m_Flux_i;
        /// <summary>
        /// Equivalent boundary temperatures, recomputed every step in Calcul_Matrice_Thermique by
        /// the three Calculer_T calculators.
        /// </summary>
        private double m_Temp_em;
        private double m_Temp_es;
        private double m_Temp_eieq;
        /// <summary>
        /// Combined conductances built by Calcul_Des_U from the four basic conductances; see that
        /// method for how they chain.
        /// </summary>
        private double m_U1;
        private double m_U2;
        private double m_U3;
        /// <summary>
        /// Mean of the start and end temperature of each mass layer over the step, written by the
        /// matching Calcul_Temp_moy_masse* method.
        /// </summary>
        private double m_Temp_mq_moy_h;
        private double m_Temp_ms_moy_h;
        private double m_Temp_ma_moy_h;
        /// <summary>
        /// Rolling window of the last 24 end-of-step instantaneous mass temperatures. Slot t is
        /// filled directly during the first 24 steps; after that, values shift left.
        /// </summary>
        private double[] m_Temp_mq_24h;
        /// <summary>
        /// Same rolling window over Nbj_seq days (Nbj_seq * 24 slots). It is sized in Initialize,
        /// so m_Nbj_seq must already be loaded by Load_COMETH_Data.
        /// </summary>
        private double[] m_Temp_mq_Nbj_seq;
        /// <summary>
        /// Running means of the two windows. They keep the value 19 set in Initialize until their
        /// window has filled once.
        /// </summary>
        private double m_Temp_mq_moy_24h;
        private double m_Temp_mq_moy_Nbj_seq;
        /// <summary>
        /// Total flux driving the instantaneous mass node. It is rebuilt from m_Flux_Nat for each
        /// power case rather than accumulated.
        /// </summary>
        private double m_Flux_mtot;
        /// <summary>
        /// Mass-node flux with no system power, from Calcul_Flux_Nat.
        /// </summary>
        private double m_Flux_Nat;

        //RE2020
        public double m_Hg_ei;
        public double m_Hg_is;
        public double m_Hg_es;
        public double m_Hg_ms;
        /// <summary>
        /// Conductances linking the instantaneous mass to the hourly and annual layers. Each is the
        /// reciprocal of a resistance difference computed in Initialize, or 0 when the two
        /// resistances are equal.
        /// </summary>
        public double m_Hg_ms_sq;
        public double m_Hg_ms_aq;
        public double m_Rms_q;
        public double m_Rms_s;
        public double m_Rms_a;
        public double m_Rms_sq;
        public double m_Hg_as;
        public double m_Rms_aq;
        public double m_Hg_sq;
        public double m_Hg_em;
        /// <summary>
        /// Weights of the star temperature in the operative and mean radiant temperatures.
        /// Initialize sets m_Ptrm above 1 and m_Ptop to half of it.
        /// </summary>
        public double m_Ptop;
        public double m_Ptrm;
        public double m_Agr; //surface du projet
        public double m_Pref; //référence de puissance du système associé (def RT2012)
        /// <summary>
        /// Shares of radiative system power sent to the mass node (m_Frm) and the star node
        /// (m_Frs). The d variants leave out window area and are handed to the flux calculators.
        /// </summary>
        private double m_Frm;
        private double m_Frs;
        private double m_Frsd;
        private double m_Frmd;
        /// <summary>
        /// Instantaneous mass capacity divided by 3.6 times the one-hour step; it is the capacity
        /// term of the update in Calcul_Temp_moy_masse.
        /// </summary>
        private double m_Delta_Cmq = 0;
        /// <summary>
        /// Capacity increments between successive mass layers: hourly minus instantaneous, then
        /// annual minus hourly.
        /// </summary>
        private double m_Cmsq;
        private double m_Cmas;
        private double m_Ams;
        private double m_Ama;
        /// <summary>
        /// Six rows by five columns. Even rows hold solves at the step-mean mass temperature and
        /// odd rows at the end-of-step mass temperature. Rows 0-1 have no system power, rows 2-3
        /// have Pref convective, and rows 4-5 have Pref radiative.
        /// </summary>
        private double[][] m_Mat_Rc;
        private double m_Psys = 0;

        // Temperature
        private double m_Temp_s; //Température correspondant à Theta_Star (en °C)
        private double m_Temp_air;	//température de l'air du bâtiment
        private double m_Temp_mq; //température de la masse instantanée
        private double m_Temp_ms; //température de la masse horaire
        private double m_Temp_ma; //température de la masse annuelle
        private double m_Temp_op_fin; //température opérative
        private double m_Temp_rm; //température de rayonnement moyen
        private double m_Temp_mq_moy; //température de la masse instantanée
        private double m_Temp_s_moy;
        private double m_Temp_air_moy;
        private double m_Temp_rm_moy;
        private double m_Temp_op_moy;
        private double m_Flux_ms; //différence entre température de masse instantanée et température de masse horaire
        private double m_Flux_ma; //différence entre température de masse horaire et température de masse annuelle
        /// <summary>
        /// Starting mass temperatures for the three power cases. Initialize and
        /// Calcul_Temperatures_Finales always set all three to the same value.
        /// </summary>
        private double m_Temp_mq_Ini0_0;
        private double m_Temp_mq_Ini10_0;
        private double m_Temp_mq_Ini0_10;
        private double m_Temp_ms_Ini;
        private double m_Temp_ma_Ini;
        /// <summary>
        /// Fluxes from the hourly and annual layers at the end of the previous step.
        /// Calcul_Temp_moy_masse adds them to the instantaneous mass balance.
        /// </summary>
        private double m_Flux_ms_Ini;
        private double m_Flux_ma_Ini;
        /// <summary>
        /// Number of days in the slow rolling window, copied from the inertia in Load_COMETH_Data.
        /// </summary>
        private int m_Nbj_seq;

        //Classes
        private COMETH_Enveloppe m_COMETH_Enveloppe;
        private COMETH_Inertie m_COMETH_Inertie;

        /// <summary>
        /// Resistance calculators, created in the constructor and configured in Load_COMETH_Data.
        /// Initialize and Calcul_Matrice_Thermique read conductances and resistances from them.
        /// </summary>
        private COMETH_IResistance m_COMETH_Res;
        private COMETH_IResistance m_COMETH_Rem;
        private COMETH_IResistance m_COMETH_Rei;
        private COMETH_IResistance m_COMETH_Rms_q;
        private COMETH_IResistance m_COMETH_Rms_s;
        private COMETH_IResistance m_COMETH_Rms_a;
        private COMETH_IResistance m_COMETH_Ris;

        /// <summary>
        /// Flux calculators. They are created in Load_COMETH_Data from the group area and are null
        /// until it has run.
        /// </summary>
        private COMETH_IFlux m_COMETH_Flux_m;
        private COMETH_IFlux m_COMETH_Flux_s;
        private COMETH_IFlux m_COMETH_Flux_i;
        /// <summary>
        /// Equivalent-temperature calculators. Load_COMETH_Data replaces the constructor's
        /// instances with fresh configured ones.
        /// </summary>
        private COMETH_ITemperature m_COMETH_Temp_eieq;
        private COMETH_ITemperature m_COMETH_Temp_em;
        private COMETH_ITemperature m_COMETH_Temp_es;
        #endregion

        /// <summary>
        /// Raises Broadcast_Ti_Event with this instance as sender; does nothing when no handler is
        /// attached.
        /// </summary>
        public void Call_Broadcast_Ti_Event()
        {
            if (Broadcast_Ti_Event != null)
            {
                Broadcast_Ti_Event(this);
            }
        }
        #region GETTEUR / SETTERS
        public COMETH_Inertie Inertie
        {
            get { return m_COMETH_Inertie; }
            set { m_COMETH_Inertie = value; }
        }

        /// <summary>
        /// The casts rely on each field still holding the concrete type built in the constructor or
        /// in Load_COMETH_Data.
        /// </summary>
        public COMETH_Rei Rei { get { return (COMETH_Rei)this.m_COMETH_Rei; } }
        /// <summary>
        /// Fsa - Temperature équivalente d’une paroi donnant sur un local chauffé ou local voisin par des facteurs de ventilation et d’isolation
        /// </summary>
        public COMETH_Temp_eieq Temp_eieq { get { return (COMETH_Temp_eieq)this.m_COMETH_Temp_eieq; } }
        public COMETH_Rms_q COMETH_Rms_q { get { return (COMETH_Rms_q)this.m_COMETH_Rms_q; } }

        public double Frm
        {
            get { return this.m_Frm; }
            set { this.m_Frm = value; }
        }

        public double Frmd
        {
            get { return this.m_Frmd; }
            set { this.m_Frmd = value; }
        }

        /// <summary>
        /// Returns the live internal array, so callers see, and can alter, the rolling window
        /// itself.
        /// </summary>
        public double[] Temp_mq_24h
        {
            get { return this.m_Temp_mq_24h; }
        }

        public double[] Temp_mq_Nbj_seq
        {
            get { return this.m_Temp_mq_Nbj_seq; }
        }

        public int Nbj_seq
        {
            get { return this.m_Nbj_seq; }
        }
        #endregion

        #region CONSTRUCTEUR

        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Rc()
        {
            // Resistance and equivalent-temperature calculators are built here. The flux
            // calculators wait for Load_COMETH_Data because they need the group area.
            m_COMETH_Rms_q = new COMETH_Rms_q();
            m_COMETH_Rms_s = new COMETH_Rms_s();
            m_COMETH_Rms_a = new COMETH_Rms_a();
            this.m_COMETH_Rem = new COMETH_Rem();
            this.m_COMETH_Ris = new COMETH_Ris();
            m_COMETH_Rei = new COMETH_Rei();
            m_COMETH_Res = new COMETH_Res();
            m_COMETH_Temp_eieq = new COMETH_Temp_eieq();
            m_COMETH_Temp_em = new COMETH_Temp_em();
            m_COMETH_Temp_es = new COMETH_Temp_es();
            // Twenty-four slots, one per step of the short rolling window; the long window is
            // sized in Initialize.
            m_Temp_mq_24h = new double[24];
        }
        /// <summary>
        /// On finalization, drops the references to the calculators and windows, then calls Clear.
        /// </summary>
        ~COMETH_Rc()
        {
            m_COMETH_Rms_q = null;
            m_COMETH_Rms_s = null;
            m_COMETH_Rms_a = null;
            m_COMETH_Rem = null;
            m_COMETH_Ris = null;
            m_COMETH_Rei = null;
            m_COMETH_Res = null;
            m_COMETH_Temp_eieq = null;
            m_COMETH_Temp_em = null;
            m_COMETH_Temp_es = null;
            m_Temp_mq_24h = null;
            this.Clear();
        }


        public double Temp_air
        {
            set
            {
                this.m_Temp_air = value;
            }
            get
            {
                return this.m_Temp_air;
            }
        }


        /// <summary>
        /// T - Température moyenne de la masse instantanée
        /// </summary>
        public double Temp_mq
        {
            get
            {
                return this.m_Temp_mq;
            }
        }

        /// <summary>
        /// T - Température moyenne de la masse horaire
        /// </summary>
        public double Temp_ms
        {
            get
            {
                return this.m_Temp_ms;
            }
        }

        /// <summary>
        /// T - Température moyenne de la masse annuelle
        /// </summary>
        public double Temp_ma
        {
            get
            {
                return this.m_Temp_ma;
            }
        }

        /// <summary>
        /// T - Température opérative
        /// </summary>
        public double Temp_op
        {
            get
            {
                return this.m_Temp_op_fin;
            }
        }

        /// <summary>
        /// T - Température Theta_star
        /// </summary>
        public double Temp_s
        {
            get
            {
                return this.m_Temp_s;
            }
        }

        /// <summary>
        /// T - Température de rayonnement moyen
        /// </summary>
        public double Temp_rm
        {
            get
            {
                return this.m_Temp_rm;
            }
        }

        /// <summary>
        /// T - Température moyenne de l'air
        /// </summary>
        public double Temp_air_moy
        {
            get
            {
                return this.m_Temp_air_moy;
            }
        }

        /// <summary>
        /// T - Température moyenne de la masse instantanée
        /// </summary>
        public double Temp_mq_moy
        {
            get
            {
                return this.m_Temp_mq_moy;
            }
        }

        /// <summary>
        /// T - Température opérative moyenne
        /// </summary>
        public double Temp_op_moy
        {
            get
            {
                return this.m_Temp_op_moy;
            }
        }

        /// <summary>
        /// T - Température moyenne de l'enveloppe
        /// </summary>
        public double Temp_s_moy
        {
            get
            {
                return this.m_Temp_s_moy;
            }
        }

        /// <summary>
        /// T - Température moyenne de rayonnement moyen
        /// </summary>
        public double Temp_rm_moy
        {
            get
            {
                return this.m_Temp_rm_moy;
            }
        }

        /// <summary>
        /// Returns the matrix array itself rather than a copy.
        /// </summary>
        public double[][] Mat_Rc
        {
            get
            {
                return this.m_Mat_Rc;
            }
        }

        public double Temp_em
        {
            get
            {
                return this.m_Temp_em;
            }
        }

        public double Temp_es
        {
            get
            {
                return this.m_Temp_es;
            }
        }

        public double TempD_eieq
        {
            get
            {
                return this.m_Temp_eieq;
            }
        }

        public double Hg_ei
        {
            get
            {
                return this.m_Hg_ei;
            }
        }

        public double Hg_es
        {
            get
            {
                return this.m_Hg_es;
            }
        }

        public double Hg_em
        {
            get
            {
                return this.m_Hg_em;
            }
        }

        public double Hg_is
        {
            get
            {
                return this.m_Hg_is;
            }
        }

        public double Hg_ms
        {
            get
            {
                return this.m_Hg_ms;
            }
        }

        public double U1
        {
            get
            {
                return this.m_U1;
            }
        }

        public double U2
        {
            get
            {
                return this.m_U2;
            }
        }

        public double U3
        {
            get
            {
                return this.m_U3;
            }
        }

        public double Flux_sh
        {
            get
            {
                return ((COMETH_Temp_em)this.m_COMETH_Temp_em).Phi_sh;
            }
        }

        public double Fs3
        {
            get
            {
                return this.m_Fs3;
            }
            set
            {
                this.m_Fs3 = value;
            }
        }

        public double Fs2
        {
            get
            {
                return this.m_Fs2;
            }
            set
            {
                this.m_Fs2 = value;
            }
        }

        public double Fs1
        {
            get
            {
                return this.m_Fs1;
            }
            set
            {
                this.m_Fs1 = value;
            }
        }

        public double Flux_m
        {
            get
            {
                return this.m_Flux_m;
            }
            set
            {
                this.m_Flux_m = value;
            }
        }

        public double Flux_s
        {
            get
            {
                return this.m_Flux_s;
            }
            set
            {
                this.m_Flux_s = value;
            }
        }

        public double Flux_i
        {
            get
            {
                return this.m_Flux_i;
            }
            set
            {
                this.m_Flux_i = value;
            }
        }

        public double Einat
        {
            get
            {
                return this.m_Einat;
            }
            set
            {
                this.m_Einat = value;
            }
        }

        /// <summary>
        /// Holds the value left by the last Calcul_Flux_chaleur_Psys call. After
        /// Calcul_Matrice_Thermique it reflects the radiative reference case, not the no-power
        /// case.
        /// </summary>
        internal double Flux_mtot
        {
            get
            {
                return this.m_Flux_mtot;
            }
        }



        internal double Flux_Nat
        {
            get
            {
                return this.m_Flux_Nat;
            }
        }



        /// <summary>
        /// Bounds checked against the star temperature in Calcul_Temperature. These auto-properties
        /// start at 0, so both must be set before the first solve; otherwise any nonzero star
        /// temperature throws.
        /// </summary>
        internal double TempAirMax
        {
            set;
            get;
        }

        internal double TempAirMin
        {
            set;
            get;
        }

        /// <summary>
        /// Within this class it is updated only by Calcul_Temperatures_Finales outside the three
        /// excluded modes; otherwise it keeps its default 0.
        /// </summary>
        public double Flux_ms
        {
            get
            {
                return m_Flux_ms;
            }
        }

        public double Flux_ma
        {
            get
            {
                return m_Flux_ma;
            }
        }
        #endregion

        #region Methodes Publique
        /// <summary>
        /// Must run after Load_COMETH_Data, which supplies the envelope, the inertia of the
        /// mass-resistance calculators and m_Nbj_seq. Must run before Calcul_Matrice_Thermique,
        /// which writes into the matrix allocated here.
        /// </summary>
        public void Initialize(double aTempInit)
        {
            //Température du mur (masse équivalente) - maison sans Psys
            m_Temp_mq_Ini0_0 = aTempInit;

            //Température du mur (masse équivalente) - il fait 10° constant fait -> 1 * Pref
            m_Temp_mq_Ini0_10 = aTempInit;

            //Température du mur (masse équivalente) - il fait 0° constant fait -> 1 * Pref
            m_Temp_mq_Ini10_0 = aTempInit;

            m_Temp_mq = aTempInit;
            m_Temp_mq_moy = aTempInit;

            // The running means start at 19, not at aTempInit, and keep that value until their
            // windows have filled once.
            m_Temp_mq_moy_24h = 19;
            m_Temp_mq_Nbj_seq = new double[m_Nbj_seq * 24];
            m_Temp_mq_moy_Nbj_seq = 19;

            m_Temp_ms_Ini = aTempInit;
            m_Temp_ma_Ini = aTempInit;

            m_Flux_ms_Ini = 0;
            m_Flux_ma_Ini = 0;

            m_Temp_s = aTempInit;
            m_Temp_air = aTempInit;
            this.m_Temp_op_fin = aTempInit;
            m_Temp_rm = aTempInit;

            m_Temp_s_moy = aTempInit;
            m_Temp_air_moy = aTempInit;
            m_Temp_rm_moy = aTempInit;
            m_Temp_op_moy = aTempInit;

            // These weights are fixed here. Because m_Ptrm is above 1, air temperature gets a
            // negative weight in the mean radiant temperature.
            m_Ptrm = 1.378787878787879;
            m_Ptop = 0.5 * m_Ptrm;

            //Colonne : Temperature masse équivalence, Temperature de l'enveloppe, Temperature de l'air, Temperature de radiante moyenne , Temperature operative
            m_Mat_Rc = new double[6][];
            for (int i = 0; i < m_Mat_Rc.Length; i++)
            {
                m_Mat_Rc[i] = new double[5];
            }

            // The star-to-air and mass-to-star conductances are computed once here. The other
            // three conductances are refreshed every step in Calcul_Matrice_Thermique.
            this.m_Hg_is = m_COMETH_Ris.Calculer_H(m_COMETH_Enveloppe);
            this.m_Hg_ms = m_COMETH_Rms_q.Calculer_H(m_COMETH_Enveloppe);


            //R masse vers enveloppe
            m_Rms_q = m_COMETH_Rms_q.Calculer_R(m_COMETH_Enveloppe);
            m_Rms_s = m_COMETH_Rms_s.Calculer_R(m_COMETH_Enveloppe);
            // Layers are chained through resistance differences. For example, Rms_s 0.05 and Rms_q
            // 0.01 give a difference of 0.04 and Hg_ms_sq 25. Equal resistances give 0, so no flux
            // then flows from the hourly layer.
            m_Rms_sq = m_Rms_s - m_Rms_q;
            if (m_Rms_sq != 0)
            {
                m_Hg_ms_sq = 1 / m_Rms_sq;
            }
            else
            {
                m_Hg_ms_sq = 0;
            }

            //R masse annuelle vers enveloppe
            m_Rms_a = m_COMETH_Rms_a.Calculer_R(m_COMETH_Enveloppe);
            // Same rule for the annual layer, measured from the instantaneous mass resistance.
            m_Rms_aq = m_Rms_a - m_Rms_q;
            if (m_Rms_aq != 0)
            {
                m_Hg_ms_aq = 1 / m_Rms_aq;
            }
            else
            {
                m_Hg_ms_aq = 0;
            }

        }

        /// <summary>
        /// Releases only the long rolling window; Initialize allocates it again.
        /// </summary>
        public void Clear()
        {
            if (this.m_Temp_mq_Nbj_seq != null)
            {
                this.m_Temp_mq_Nbj_seq = null;
            }
        }

        /// <summary>
        /// Writes one matrix row. Column 0 is the mass temperature the solve used; columns 1-4 are
        /// the star, air, mean radiant and operative results left by the latest Calcul_Temperature.
        /// </summary>
        public void Save_Result_Rc(double aTemp, int ligne)
        {   // Précalcul les résultats
            m_Mat_Rc[ligne][0] = aTemp;
            m_Mat_Rc[ligne][1] = this.m_Temp_s;//Temperature Espace Deperditive
            m_Mat_Rc[ligne][2] = m_Temp_air;
            m_Mat_Rc[ligne][3] = this.m_Temp_rm;
            m_Mat_Rc[ligne][4] = m_Temp_op_fin;
        }

        /// <summary>
        /// Rebuilds the per-step network and solves it six times. Conductances, fluxes and
        /// equivalent temperatures are refreshed first because Calcul_Des_U and Calcul_Flux_Nat
        /// read them.
        /// </summary>
        public void Calcul_Matrice_Thermique()
        {
            m_Hg_ei = m_COMETH_Rei.Calculer_H(m_COMETH_Enveloppe); //Version RT2012_v3
            m_Hg_es = m_COMETH_Res.Calculer_H(m_COMETH_Enveloppe); //Version RT2012_v3
            m_Hg_em = m_COMETH_Rem.Calculer_H(m_COMETH_Enveloppe); //Version RT2012_v3

            // Frs is recomputed each step from the current Hg_es and pushed to the star flux
            // calculator before that calculator runs, so this line must stay ahead of its
            // Calculer_Flux call.
            m_Frs = (m_COMETH_Enveloppe.A_totale_parois_deperditives - m_COMETH_Inertie.Amq - m_Hg_es / 9.1) / m_COMETH_Enveloppe.A_totale_parois_deperditives;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Frs = m_Frs;

            //phi_m
            m_Flux_m = m_COMETH_Flux_m.Calculer_Flux(m_COMETH_Enveloppe);

            //phi_s
            m_Flux_s = m_COMETH_Flux_s.Calculer_Flux(m_COMETH_Enveloppe);

            //phi_i
            m_Flux_i = m_COMETH_Flux_i.Calculer_Flux(m_COMETH_Enveloppe);


            //Temp_em
            m_Temp_em = m_COMETH_Temp_em.Calculer_T(m_COMETH_Enveloppe);

            //Temp_es
            m_Temp_es = m_COMETH_Temp_es.Calculer_T(m_COMETH_Enveloppe);

            //Temp_eieq
            m_Temp_eieq = m_COMETH_Temp_eieq.Calculer_T(m_COMETH_Enveloppe);


            //U1, U2, U3
            this.Calcul_Des_U();

            this.Calcul_Flux_Nat();
            // The first case has no system power, so the mass flux is the natural flux alone.
            m_Flux_mtot = m_Flux_Nat;


            /////////////////////////   CALCUL TEMPERATURE sans PSYS //////////////////////////
            this.Calcul_Temp_moy_masse(m_Temp_mq_Ini0_0);
            this.Calcul_Temperature(0, 0, m_Temp_mq_moy_h);
            this.Save_Result_Rc(m_Temp_mq_moy_h, 0);

            this.Calcul_Temperature(0, 0, m_Temp_mq);
            this.Save_Result_Rc(m_Temp_mq, 1);


            //////////////////////////   CALCUL TEMPERATURE associé à PSYS CONV //////////////////////////
            this.Calcul_Flux_chaleur_Psys(m_Pref, 0);

            this.Calcul_Temp_moy_masse(m_Temp_mq_Ini10_0);
            this.Calcul_Temperature(m_Pref, 0, m_Temp_mq_moy_h);
            this.Save_Result_Rc(m_Temp_mq_moy_h, 2);

            this.Calcul_Temperature(m_Pref, 0, m_Temp_mq);
            this.Save_Result_Rc(m_Temp_mq, 3);


            //////////////////////////  CALCUL TEMPERATURE associé à PSYS RAD //////////////////////////
            this.Calcul_Flux_chaleur_Psys(0, m_Pref);

            this.Calcul_Temp_moy_masse(m_Temp_mq_Ini0_10);
            this.Calcul_Temperature(0, m_Pref, m_Temp_mq_moy_h);
            this.Save_Result_Rc(m_Temp_mq_moy_h, 4);

            this.Calcul_Temperature(0, m_Pref, m_Temp_mq);
            this.Save_Result_Rc(m_Temp_mq, 5);

        }

        /// <summary>
        /// Blends the odd rows linearly by each power's ratio to Pref, which works because each row
        /// is linear in system power. For example, Agr 100 gives Pref 1000; a convective power of
        /// 500 gives ratio 0.5, so row 1 air at 18 and row 3 air at 22 yield 20.
        /// </summary>
        public void Calcul_Temperatures_Finales(double aPsys_Conv, double aPsys_Rad, double aDeltaT)
        {

            // t is the step index from the global clock. The window logic below treats it as an
            // hour count starting at 0.
            int t = Cadenceur.T_Simul.Valeur;
            double aRapPsys_Conv = aPsys_Conv / m_Pref;
            double aRapPsys_Rad = aPsys_Rad / m_Pref;

            m_Temp_mq = m_Mat_Rc[1][0] + ((aRapPsys_Conv) * (m_Mat_Rc[3][0] - m_Mat_Rc[1][0]) + (aRapPsys_Rad) * (m_Mat_Rc[5][0] - m_Mat_Rc[1][0]));
            m_Temp_s = m_Mat_Rc[1][1] + ((aRapPsys_Conv) * (m_Mat_Rc[3][1] - m_Mat_Rc[1][1]) + (aRapPsys_Rad) * (m_Mat_Rc[5][1] - m_Mat_Rc[1][1]));
            m_Temp_air = m_Mat_Rc[1][2] + ((aRapPsys_Conv) * (m_Mat_Rc[3][2] - m_Mat_Rc[1][2]) + (aRapPsys_Rad) * (m_Mat_Rc[5][2] - m_Mat_Rc[1][2]));
            m_Temp_rm = m_Mat_Rc[1][3] + ((aRapPsys_Conv) * (m_Mat_Rc[3][3] - m_Mat_Rc[1][3]) + (aRapPsys_Rad) * (m_Mat_Rc[5][3] - m_Mat_Rc[1][3]));
            // Only the operative temperature is shifted by aDeltaT.
            m_Temp_op_fin = m_Mat_Rc[1][4] + ((aRapPsys_Conv) * (m_Mat_Rc[3][4] - m_Mat_Rc[1][4]) + (aRapPsys_Rad) * (m_Mat_Rc[5][4] - m_Mat_Rc[1][4])) - aDeltaT;

            // In the three listed modes the slower mass layers are not advanced, so Temp_ms,
            // Temp_ma and their fluxes keep their previous values.
            if (Climat.Mode.Valeur != E_Mode_de_calcul.RE2020_RT2012SHON &&
                 Climat.Mode.Valeur != E_Mode_de_calcul.RT2012_Monozone &&
                 Climat.Mode.Valeur != E_Mode_de_calcul.RT2012_RE2020SHAB)
            {

                // During the first 24 steps the slot equals t, and the mean is taken once, when
                // the last slot fills at t == 23.
                if (t <= 23)
                {
                    this.m_Temp_mq_24h[t] = m_Temp_mq;
                    if (t == 23)
                        this.m_Temp_mq_moy_24h = m_Temp_mq_24h.Average();
                }
                else
                {
                    // After that, the oldest value is dropped by shifting left and the mean is
                    // updated incrementally. For example, mean 19, new value 21 and dropped value
                    // 18 give 19 + 3/24 = 19.125.
                    double aretirer = m_Temp_mq_24h[0];
                    for (int i = 0; i < 23; i++)
                        this.m_Temp_mq_24h[i] = this.m_Temp_mq_24h[i + 1];
                    this.m_Temp_mq_24h[23] = m_Temp_mq;
                    m_Temp_mq_moy_24h = m_Temp_mq_moy_24h + ((m_Temp_mq - aretirer) / (24));
                }

                // The hourly layer uses the 24-hour mean just updated, so these calls must follow
                // the window update.
                this.Calcul_Temp_moy_masse_seq(m_Temp_ms_Ini);
                this.Calcul_Flux_chaleur_Seq();

                // Same scheme over Nbj_seq * 24 slots. For 7 days the mean is first taken at t ==
                // 167.
                int taille = m_Nbj_seq * 24;
                if (t <= taille-1)
                {
                    this.m_Temp_mq_Nbj_seq[t] = m_Temp_mq;
                    if (t == taille-1)
                        this.m_Temp_mq_moy_Nbj_seq = m_Temp_mq_Nbj_seq.Average();
                }
                else
                {
                    double aretirer = m_Temp_mq_Nbj_seq[0];
                    for (int i = 0; i < taille - 1; i++)
                        this.m_Temp_mq_Nbj_seq[i] = m_Temp_mq_Nbj_seq[i + 1];
                    m_Temp_mq_Nbj_seq[taille - 1] = m_Temp_mq;
                    m_Temp_mq_moy_Nbj_seq = m_Temp_mq_moy_Nbj_seq + ((m_Temp_mq - aretirer) / (taille));
                }


                // The annual layer is driven by the long-window mean in the same way.
                this.Calcul_Temp_moy_masse_Ann(m_Temp_ma_Ini);
                this.Calcul_Flux_chaleur_Ann();
            }

            if (Broadcast_Ti_Event != null)
            {
                Broadcast_Ti_Event(this);
            }

            // End-of-step values become the starting state of the next step; the three power cases
            // share one starting mass temperature.
            m_Temp_mq_Ini0_10 = m_Temp_mq;
            m_Temp_mq_Ini10_0 = m_Temp_mq;
            m_Temp_mq_Ini0_0 = m_Temp_mq;
            m_Temp_ms_Ini = m_Temp_ms;
            m_Temp_ma_Ini = m_Temp_ma;

            m_Flux_ms_Ini = m_Flux_ms;
            m_Flux_ma_Ini = m_Flux_ma;
        }

        /// <summary>
        /// Same blend as Calcul_Temperatures_Finales but over the even rows, giving step-mean
        /// temperatures. It writes only the *_moy fields.
        /// </summary>
        public void Calcul_Temperatures_Moyennes(double aPsys_Conv, double aPsys_Rad, double aDeltaT)
        {
            //Caclul moyen des données opérative / Air / Radiant'
            double aRapPsys_Conv = aPsys_Conv / m_Pref;
            double aRapPsys_Rad = aPsys_Rad / m_Pref;

            m_Temp_mq_moy = m_Mat_Rc[0][0] + ((aRapPsys_Conv) * (m_Mat_Rc[2][0] - m_Mat_Rc[0][0]) + (aRapPsys_Rad) * (m_Mat_Rc[4][0] - m_Mat_Rc[0][0]));
            m_Temp_s_moy = m_Mat_Rc[0][1] + ((aRapPsys_Conv) * (m_Mat_Rc[2][1] - m_Mat_Rc[0][1]) + (aRapPsys_Rad) * (m_Mat_Rc[4][1] - m_Mat_Rc[0][1]));
            m_Temp_air_moy = m_Mat_Rc[0][2] + ((aRapPsys_Conv) * (m_Mat_Rc[2][2] - m_Mat_Rc[0][2]) + (aRapPsys_Rad) * (m_Mat_Rc[4][2] - m_Mat_Rc[0][2]));
            m_Temp_rm_moy = m_Mat_Rc[0][3] + ((aRapPsys_Conv) * (m_Mat_Rc[2][3] - m_Mat_Rc[0][3]) + (aRapPsys_Rad) * (m_Mat_Rc[4][3] - m_Mat_Rc[0][3]));
            m_Temp_op_moy = m_Mat_Rc[0][4] + ((aRapPsys_Conv) * (m_Mat_Rc[2][4] - m_Mat_Rc[0][4]) + (aRapPsys_Rad) * (m_Mat_Rc[4][4] - m_Mat_Rc[0][4])) - aDeltaT;

        }

        /// <summary>
        /// Advances the instantaneous mass node with an averaged update: aTemp times (C minus half
        /// of U3 + Hg_em), plus the total flux, divided by (C plus that half). For example, C 100,
        /// U3 + Hg_em 20, aTemp 20 and flux 400 leave the temperature at 20.
        /// </summary>
        public void Calcul_Temp_moy_masse(double aTemp)
        {
            double afluxmtot = m_Flux_mtot;

            // Adds the previous step's fluxes from the hourly and annual layers.
            afluxmtot = afluxmtot + m_Flux_ms_Ini + m_Flux_ma_Ini;

            m_Temp_mq = ((aTemp * (m_Delta_Cmq - 0.5 * (m_U3 + m_Hg_em))) + afluxmtot) / (m_Delta_Cmq + 0.5 * (m_U3 + m_Hg_em));
            // Step mean of the start and end values. The Temp_mq property returns the value just
            // written.
            m_Temp_mq_moy_h = (Temp_mq + aTemp) / 2;
        }

        /// <summary>
        /// Same averaged update for the hourly layer, driven by the 24-hour mean through Hg_ms_sq.
        /// A zero denominator sets the temperature to 0 instead of dividing.
        /// </summary>
        public void Calcul_Temp_moy_masse_seq(double aTemp)
        {

            if (((m_Cmsq) / 3.6 + (0.5 * m_Hg_ms_sq)) != 0)
                m_Temp_ms = (((m_Cmsq / 3.6) - (0.5 * m_Hg_ms_sq)) * aTemp + (m_Hg_ms_sq * m_Temp_mq_moy_24h)) / ((m_Cmsq / 3.6) + (0.5 * m_Hg_ms_sq));
            else
                m_Temp_ms = 0;

            m_Temp_ms_moy_h = (m_Temp_ms + aTemp) / 2;

        }

        /// <summary>
        /// Annual-layer counterpart, driven by the Nbj_seq-day mean through Hg_ms_aq.
        /// </summary>
        public void Calcul_Temp_moy_masse_Ann(double aTemp)
        {
            if (((m_Cmas) / 3.6 + (0.5 * m_Hg_ms_aq)) != 0)
                m_Temp_ma = (((m_Cmas / 3.6) - (0.5 * m_Hg_ms_aq)) * aTemp + (m_Hg_ms_aq * m_Temp_mq_moy_Nbj_seq)) / ((m_Cmas / 3.6) + (0.5 * m_Hg_ms_aq));
            else
                m_Temp_ma = 0;

            m_Temp_ma_moy_h = (m_Temp_ma + aTemp) / 2;

        }

        /// <summary>
        /// Solves the star node for a given mass temperature and system power, then the air node
        /// from it. The star balance weighs the mass, envelope and air-path (U1) conductances.
        /// Convective power reaches the star through U1 divided by Hg_ei.
        /// </summary>
        public void Calcul_Temperature(double aPsys_Conv, double aPsys_Rad, double aTemp)
        {
            // U1 is 0 when Hg_ei or Hg_is is 0 (see Calcul_Des_U). This branch avoids dividing the
            // air-side terms by Hg_ei in that case.
            if (this.m_U1 != 0)
            {
                m_Temp_s = (m_Hg_ms * aTemp + this.m_Flux_s + Calcul_Psys_Rads(aPsys_Rad) + m_Hg_es * m_Temp_es + this.m_U1 * (m_Temp_eieq + (this.m_Flux_i + Calcul_Psys_Conv(aPsys_Conv)) / m_Hg_ei)) / (m_Hg_ms + this.m_Hg_es + this.m_U1);
            }
            else
            {
                m_Temp_s = (m_Hg_ms * aTemp + this.m_Flux_s + Calcul_Psys_Rads(aPsys_Rad) + m_Hg_es * m_Temp_es) / (m_Hg_ms + this.m_Hg_es + this.m_U1);
            }


            // Air node: star and equivalent temperatures weighted by their conductances, plus
            // internal and convective power, all over Hg_is + Hg_ei.
            m_Temp_air = (m_Hg_is * m_Temp_s + m_Hg_ei * m_Temp_eieq + this.m_Flux_i + Calcul_Psys_Conv(aPsys_Conv)) / (m_Hg_is + m_Hg_ei);

            // Throws SimulationException when the star temperature is NaN or outside
            // TempAirMin..TempAirMax.
            if ((this.m_Temp_s > (this.TempAirMax)) || (this.m_Temp_s < (this.TempAirMin)) || (Double.IsNaN(m_Temp_s)))
            {
                throw new COMETH.Exceptions.SimulationException("Theta_star aberrant");
            }

            // Example with star 20 and air 21: mean radiant 1.3788*20 - 0.3788*21 ≈ 19.62, and
            // operative 0.6894*20 + 0.3106*21 ≈ 20.31.
            this.m_Temp_rm = this.m_Ptrm * m_Temp_s + (1 - this.m_Ptrm) * m_Temp_air;
            this.m_Temp_op_fin = this.m_Ptop * m_Temp_s + (1 - this.m_Ptop) * m_Temp_air;

        }

        /// <summary>
        /// Mass-node flux without system power: the direct mass flux and envelope term, plus the
        /// star-side sources passed through U3/U2. Those sources are the star flux, the envelope
        /// term, and the air-side flux through U1.
        /// </summary>
        private void Calcul_Flux_Nat()
        {
            // The fallbacks drop the terms that would divide by a zero Hg_ei or U2.
            if (m_Hg_ei != 0)
            {
                this.m_Flux_Nat = m_Flux_m + m_Hg_em * m_Temp_em + this.m_U3 * (m_Flux_s + m_Hg_es * m_Temp_es + this.m_U1 * ((m_Flux_i / m_Hg_ei) + m_Temp_eieq)) / this.m_U2;
            }
            else
            {
                if (this.m_U2 != 0)
                {
                    this.m_Flux_Nat = m_Flux_m + m_Hg_em * m_Temp_em + this.m_U3 * (m_Flux_s + m_Hg_es * m_Temp_es + this.m_U1 * m_Temp_eieq) / this.m_U2;
                }
                else
                {
                    this.m_Flux_Nat = m_Flux_m + m_Hg_em * m_Temp_em;
                }
            }
        }

        /// <summary>
        /// Adds system power to the natural mass flux. The radiative share Frm goes straight to the
        /// mass; the radiative share Frs and the convective power (through U1/Hg_ei) go via U3/U2,
        /// as in Calcul_Flux_Nat.
        /// </summary>
        internal void Calcul_Flux_chaleur_Psys(double aPsys_Conv, double aPsys_Rad)
        {

            // When either divisor is 0, only the direct radiative share is kept.
            if ((this.m_U2 != 0) && (m_Hg_ei != 0))
            {
                this.m_Flux_mtot = m_Flux_Nat + this.Calcul_Psys_Radm(aPsys_Rad) + m_U3 * (this.Calcul_Psys_Rads(aPsys_Rad) + this.m_U1 * (this.Calcul_Psys_Conv(aPsys_Conv) / m_Hg_ei)) / this.m_U2;
            }
            else
            {
                m_Flux_mtot = m_Flux_Nat + this.Calcul_Psys_Radm(aPsys_Rad);
            }
        }

        /// <summary>
        /// Flux from the hourly layer back to the instantaneous mass: conductance times the
        /// difference between the layer's step-mean temperature and the 24-hour mean.
        /// </summary>
        internal void Calcul_Flux_chaleur_Seq()
        {
            m_Flux_ms = m_Hg_ms_sq * (m_Temp_ms_moy_h - m_Temp_mq_moy_24h);
        }

        internal void Calcul_Flux_chaleur_Ann()
        {
            m_Flux_ma = m_Hg_ms_aq * (m_Temp_ma_moy_h - m_Temp_mq_moy_Nbj_seq);
        }

        /// <summary>
        /// Identity: convective power enters the air balance unchanged.
        /// </summary>
        public double Calcul_Psys_Conv(double aPsys)
        {
            return aPsys;
        }

        public double Calcul_Psys_Radm(double aPsys_Rad)
        {
            return this.m_Frm * aPsys_Rad; ;
        }

        public double Calcul_Psys_Rads(double aPsys_Rad)
        {
            return this.m_Frs * aPsys_Rad;
        }

        /// <summary>
        /// Series and parallel combination: U1 puts Hg_ei and Hg_is in series, U2 adds Hg_es in
        /// parallel, and U3 puts U2 in series with Hg_ms. For example, 100 and 300 give U1 75;
        /// adding 25 gives U2 100; with Hg_ms 100, U3 is 50. A zero Hg_ei yields U1 0 through
        /// floating-point infinity.
        /// </summary>
        public void Calcul_Des_U()
        {
            m_U1 = 1.0 / (1.0 / m_Hg_ei + 1.0 / m_Hg_is);
            m_U2 = m_U1 + m_Hg_es;
            m_U3 = 1.0 / (1.0 / m_U2 + 1.0 / m_Hg_ms);
        }

        /// <summary>
        /// Builds the calculators for one group and derives its capacities and power shares; must
        /// run before Initialize.
        /// </summary>
        public void Load_COMETH_Data(COMETH_Groupe aGroupe)
        {

            this.m_Agr = aGroupe.Agr;
            m_COMETH_Flux_m = new COMETH_Flux_m(m_Agr);
            m_COMETH_Flux_s = new COMETH_Flux_s(m_Agr);
            m_COMETH_Flux_i = new COMETH_Flux_i(m_Agr);

            m_COMETH_Enveloppe = new COMETH_Enveloppe(m_Agr);
            // Sums window areas and seeds each window's previous operative temperature with the
            // current m_Temp_op_fin.
            foreach (COMETH_Baie aBaie in aGroupe.Baie_Collection)
            {
                m_COMETH_Enveloppe.A_totale_baie = m_COMETH_Enveloppe.A_totale_baie + aBaie.Ab;
                aBaie.Temp_op_h_1 = this.m_Temp_op_fin;
            }

            foreach (IMoteur_Paroi_Opaque aParoiOpaque in aGroupe.Paroi_Opaque_Collection)
            {
                m_COMETH_Enveloppe.A_totale_paroi_opaque = m_COMETH_Enveloppe.A_totale_paroi_opaque + aParoiOpaque.Data.Ak;
            }

            // Reference power of 10 per unit of Agr; the Calcul_Temperatures_* methods express
            // actual power as a ratio of it.
            m_Pref = 10 * m_Agr; // (Def : RT2012_v3) référence de puissance du système associé

            m_COMETH_Inertie = aGroupe.Inertie;
            // One-hour step, used only for m_Delta_Cmq.
            double aDeltaT = 1;

            //Paramètres ad hoc
            m_Delta_Cmq = m_COMETH_Inertie.Cmq / (3.6 * aDeltaT);
            m_Cmsq = m_COMETH_Inertie.Cms - m_COMETH_Inertie.Cmq;
            m_Cmas = m_COMETH_Inertie.Cma - m_COMETH_Inertie.Cms;
            m_Ams = m_COMETH_Inertie.Ams;
            m_Ama = m_COMETH_Inertie.Ama;
            m_Nbj_seq = m_COMETH_Inertie.Nbj_seq;

            // Radiative shares: Frm is taken over all loss surfaces; Frsd and Frmd over loss
            // surfaces minus windows.
            m_Frm = m_COMETH_Inertie.Amq / m_COMETH_Enveloppe.A_totale_parois_deperditives;
            m_Frsd = (m_COMETH_Enveloppe.A_totale_parois_deperditives - m_COMETH_Inertie.Amq - m_COMETH_Enveloppe.A_totale_baie) / (m_COMETH_Enveloppe.A_totale_parois_deperditives - m_COMETH_Enveloppe.A_totale_baie);
            m_Frmd = m_COMETH_Inertie.Amq / (m_COMETH_Enveloppe.A_totale_parois_deperditives - m_COMETH_Enveloppe.A_totale_baie);

            ((COMETH_Rms_q)this.m_COMETH_Rms_q).Inertie = aGroupe.Inertie;
            ((COMETH_Rms_s)this.m_COMETH_Rms_s).Inertie = aGroupe.Inertie;
            ((COMETH_Rms_a)this.m_COMETH_Rms_a).Inertie = aGroupe.Inertie;

            ((COMETH_Res)this.m_COMETH_Res).Baie_Collection = aGroupe.Baie_Collection;

            ((COMETH_Rem)this.m_COMETH_Rem).Lineare_Collection = aGroupe.Lineaire_Collection;
            ((COMETH_Rem)this.m_COMETH_Rem).Paroi_Opaque_Collection = aGroupe.Paroi_Opaque_Collection;
            ((COMETH_Rem)this.m_COMETH_Rem).Rms = (COMETH_Rms_q)this.m_COMETH_Rms_q;

            // One instance of each solar flux calculator is shared by the calculators below;
            // lFlux_sd goes to all three primary flux calculators.
            COMETH_Flux_sh lFlux_sh = new COMETH_Flux_sh()
            {
                Lineare_Collection = aGroupe.Lineaire_Collection,
                Paroi_Opaque_Collection = aGroupe.Paroi_Opaque_Collection
            };

            COMETH_Flux_svl lFlux_svl = new COMETH_Flux_svl()
            {
                Baie_Collection = aGroupe.Baie_Collection
            };
            COMETH_Flux_sl lFlux_sl = new COMETH_Flux_sl
            {
                Baie_Collection = aGroupe.Baie_Collection
            };
            COMETH_Flux_sd lFlux_sd = new COMETH_Flux_sd
            {
                Baie_Collection = aGroupe.Baie_Collection
            };

            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Apport_Interne = aGroupe.Apport_Interne_Collection;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Enveloppe = m_COMETH_Enveloppe;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Inertie = aGroupe.Inertie;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Flux_sd = lFlux_sd;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Fsa = aGroupe.Fsa;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Frm = m_Frm;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Frmd = m_Frmd;
            ((COMETH_Flux_m)this.m_COMETH_Flux_m).Pertes_Recuperable = aGroupe.Pertes_Recuperable as COMETH_Calcul_Pertes_Recuperables;

            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Apport_Interne = aGroupe.Apport_Interne_Collection;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Inertie = aGroupe.Inertie;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Res = (COMETH_Res)this.m_COMETH_Res;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Enveloppe = m_COMETH_Enveloppe;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Eclairage_Collection = new COMETH_Eclairage_Collection();
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Flux_sd = lFlux_sd;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Fsa = aGroupe.Fsa;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Frsd = m_Frsd;
            ((COMETH_Flux_s)this.m_COMETH_Flux_s).Pertes_Recuperable = aGroupe.Pertes_Recuperable as COMETH_Calcul_Pertes_Recuperables;

            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Flux_svl = lFlux_svl;
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Apport_Interne = aGroupe.Apport_Interne_Collection;
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Enveloppe = m_COMETH_Enveloppe;
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Pertes_Reccuperable = aGroupe.Pertes_Recuperable as COMETH_Calcul_Pertes_Recuperables;
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Eclairage_Collection = new COMETH_Eclairage_Collection();
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Flux_sd = lFlux_sd;
            ((COMETH_Flux_i)this.m_COMETH_Flux_i).Fsa = aGroupe.Fsa;

            // Replaces the constructor's instance, so a reference obtained earlier through
            // Temp_eieq still points to the old object.
            m_COMETH_Temp_eieq = new COMETH_Temp_eieq();
            ((COMETH_Temp_eieq)this.m_COMETH_Temp_eieq).Heq = aGroupe.Heq;
            ((COMETH_Temp_eieq)this.m_COMETH_Temp_eieq).Weq = aGroupe.Wi_fin;

            m_COMETH_Temp_em = new COMETH_Temp_em();
            ((COMETH_Temp_em)this.m_COMETH_Temp_em).Rem = (COMETH_Rem)this.m_COMETH_Rem;
            ((COMETH_Temp_em)this.m_COMETH_Temp_em).Rms = (COMETH_Rms_q)this.m_COMETH_Rms_q;
            ((COMETH_Temp_em)this.m_COMETH_Temp_em).Flux_sh = lFlux_sh;

            m_COMETH_Temp_es = new COMETH_Temp_es();
            ((COMETH_Temp_es)this.m_COMETH_Temp_es).Res = (COMETH_Res)this.m_COMETH_Res;
            ((COMETH_Temp_es)this.m_COMETH_Temp_es).Flux_sl = lFlux_sl;

        }
        #endregion
    }
}
