/*
 * Simulates, hour by hour, a generator that burns fuel to deliver heat for hot water (ECS) and
 * space heating while also yielding electricity, with start-up phases, idle losses and a standby
 * state. Each hour Init_OnNewHour clears the totals, then Run_Ecs and Run_Ch each work out one
 * service. Both go through Performance_En_Fonctionnement or Pas_De_Fonctionnement, then add the
 * service figures into the public hourly totals via Remplissage_Sorties. Run_Ch relies on the ECS
 * request that Run_Ecs stored in the same hour, so Run_Ecs must come first. On/off, standby and
 * start-up state persist across hours through the Etat setter, Gestion_Demarrage_Arret and
 * ParamDemarrage.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;
namespace COMETH.Moteur.Gen.Generateur
{
    internal class COMETH_Generateur_Pile_Combustible : COMETH_Generateur, IMoteur_Service_ECS, IMoteur_Service_Chauffage
    {
        private double m_Pn_Gen_Ch;

        private double m_Pn_Gen_Ecs;

        /// <summary>
        /// The fields ending in _service hold the figures for the service currently being run (ECS
        /// or heating); Remplissage_Sorties adds them into the public hourly totals, and
        /// Init_OnNewHour zeroes them.
        /// </summary>
        internal double m_Q_th_service;

        public double m_Tnom;

        internal double R_th;

        internal double R_elec;

        internal double R_global;

        public E_Position_Gen m_Id_Pos_Gen;

        public double m_p_Qpg;

        private double m_Qfou_service;

        private double m_Taux_Charge_service;

        private double m_Qprelec_service;

        private double m_Qcons_service;

        private double m_Phi_vc_service;

        private double m_Phi_th_stab_service;

        private double m_Waux_Pro_service;

        private double m_alpha_P_th;

        private double m_alpha_R_th;

        private double m_alpha_R_elec;

        private double m_Pwaux_nom;

        private double m_Pwaux_0;

        private double m_Phi_th_stab_30;

        private double m_t_dem_1;

        private double m_t_dem_cur_1;

        private double m_t_dem_2;

        private double m_t_dem_cur_2;

        private double m_Pcons_gaz_dem_1;

        private double m_Welec_dem_1;

        private double m_P_th_dem_1;

        private double m_Pcons_gaz_dem_2;

        private double m_Welec_dem_2;

        private double m_P_th_dem_2;

        private double m_Pprelec_dem_2;

        private double m_P_th_nom;

        private double m_R_th_nom;

        private double m_R_elec_nom;

        private Dictionary<int, double> m_Qcons_gaz_prelec;

        private Dictionary<int, int> m_demarrage;

        private Dictionary<int, int> m_veille;

        private Dictionary<int, int> m_Etat;

        private Dictionary<int, double> m_Qcons_ecs;

        private Dictionary<int, double> m_Qcons_ch;

        private Dictionary<int, int> m_aut_ecs;

        private Dictionary<int, int> m_aut_ch;

        private Dictionary<int, double> O_Waux;

        /// <summary>
        /// Counts calls of Gestion_Demarrage_Arret that saw no demand, since the unit was last
        /// switched on or off; the Etat setter puts it back to 0.
        /// </summary>
        private int _T_arret;

        /// <summary>
        /// Once _T_arret reaches this count, the unit is marked as in standby, and the next
        /// switch-on then goes through the start-up phases.
        /// </summary>
        private double _t_arret_seuil;

        /// <summary>
        /// Set by Run_Ecs and read by Run_Ch in the same hour; Init_OnNewHour does not reset it.
        /// </summary>
        private double _Qreq_ECS;

        private double _Qreq_Ch;

        private bool mIsFirstHour;

        private bool _MiseEnVeille;

        private bool _Etat;

        private bool mDemarrage;

        /// <summary>
        /// Limits ParamDemarrage to one advance per hour even though both services call
        /// Performance_En_Fonctionnement; Init_OnNewHour clears it.
        /// </summary>
        private bool mIsDemarrageParam;

        private bool m_is_phase1;

        private bool m_is_phase2;

        public double Rat_Fonct_ECS
        {
            get;
            private set;
        }

        public bool Etat
        {
            get
            {
                return this._Etat;
            }
            // Switching on from off while in standby starts the start-up sequence, and any
            // switch-on clears standby and the stop counter. Switching off from on resets the stop
            // counter and both start-up phase counters, and turning off always cancels start-up.
            private set
            {
                if (value)
                {
                    if (!this.Etat)
                    {
                        if (this._MiseEnVeille)
                        {
                            this.mDemarrage = true;
                        }
                    }
                    this._MiseEnVeille = false;
                    this._T_arret = 0;
                }
                else
                {
                    if (this.Etat)
                    {
                        this._T_arret = 0;
                        this.m_t_dem_cur_1 = 0.0;
                        this.m_t_dem_cur_2 = 0.0;
                    }
                    this.mDemarrage = false;
                }
                this._Etat = value;
            }
        }

        public double Pn_Gen_Ecs
        {
            get
            {
                return this.m_Pn_Gen_Ecs;
            }
        }

        public double Pn_Gen_Ch
        {
            get
            {
                return this.m_Pn_Gen_Ch;
            }
        }

        public RT_Consommations_Energies Q_Cef_Ch
        {
            get;
            private set;
        }

        public RT_Consommations_Energies Q_Cef_Ecs
        {
            get;
            private set;
        }

        internal double PCSI = 1.11;

        /// <summary>
        /// Books fuel consumption under E_Id_En_Gen.ENERGIE_ENV and creates the per-service
        /// consumption maps that Run_Ecs and Run_Ch fill each hour.
        /// </summary>
        public COMETH_Generateur_Pile_Combustible(COMETH_Data_Generateur_Pile_Combustible aGenerateur_Pile_Combustible, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr) : base(aGenerateur_Pile_Combustible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr)
        {
            this.Id_En_Gen = E_Id_En_Gen.ENERGIE_ENV;
            this.Copy(aGenerateur_Pile_Combustible);
            this.Q_Cef_Ch = new RT_Consommations_Energies();
            this.Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        public ICOMETH_Data_Generateur Data
        {
            get;
            set;
        }

        [RT_SortieCalendrier(RT_Types_SortiesCalendrier.HEURE)]
        public ISortieMoteur<int> Tsimul
        {
            get;
            set;
        }

        [RT_SortieCalendrier(RT_Types_SortiesCalendrier.MOIS)]
        public ISortieMoteur<RT_Mois> IMOIS
        {
            get;
            set;
        }

        public double Theta_amb
        {
            get;
            set;
        }

        public int IdEcs_Seul
        {
            get;
            set;
        }

        public double Q_fou
        {
            get;
            private set;
        }

        public double Qrest
        {
            get;
            private set;
        }

        public double Phi_vc
        {
            get;
            private set;
        }

        public double Qprelec
        {
            get;
            private set;
        }

        public double Waux_Pro
        {
            get;
            private set;
        }

        public double Pmax
        {
            get;
            private set;
        }

        public double Q_cons
        {
            get;
            private set;
        }

        public double Taux_Charge
        {
            get;
            private set;
        }

        public double Eta_eff
        {
            get;
            private set;
        }

        public double Eta_el
        {
            get;
            private set;
        }

        public double R_fonctecs
        {
            get
            {
                return this.Rat_Fonct_ECS;
            }
        }

        /// <summary>
        /// Copies the characteristics from the input data; both the heating and ECS nominal powers
        /// take P_th_nom.
        /// </summary>
        private void Copy(COMETH_Data_Generateur_Pile_Combustible aGenerateur_Pile_Combustible)
        {
            this.m_Pn_Gen_Ch = aGenerateur_Pile_Combustible.P_th_nom;
            this.m_Pn_Gen_Ecs = aGenerateur_Pile_Combustible.P_th_nom;
            this._t_arret_seuil = aGenerateur_Pile_Combustible._t_arret_seuil;
            this.m_t_dem_1 = aGenerateur_Pile_Combustible.t_dem_1;
            this.m_t_dem_cur_1 = aGenerateur_Pile_Combustible.t_dem_cur_1;
            this.m_t_dem_2 = aGenerateur_Pile_Combustible.t_dem_2;
            this.m_t_dem_cur_2 = aGenerateur_Pile_Combustible.t_dem_cur_2;
            this.m_Pcons_gaz_dem_1 = aGenerateur_Pile_Combustible.Pcons_gaz_dem_1;
            this.m_Welec_dem_1 = aGenerateur_Pile_Combustible.Welec_dem_1;
            this.m_P_th_dem_1 = aGenerateur_Pile_Combustible.P_th_dem_1;
            this.m_Pcons_gaz_dem_2 = aGenerateur_Pile_Combustible.Pcons_gaz_dem_2;
            this.m_Welec_dem_2 = aGenerateur_Pile_Combustible.Welec_dem_2;
            this.m_P_th_dem_2 = aGenerateur_Pile_Combustible.P_th_dem_2;
            this.m_Pprelec_dem_2 = aGenerateur_Pile_Combustible.Pprelec_dem_2;
            this.m_Tnom = aGenerateur_Pile_Combustible.Tnom;
            this.m_alpha_P_th = aGenerateur_Pile_Combustible.alpha_P_th;
            this.m_alpha_R_th = aGenerateur_Pile_Combustible.alpha_R_th;
            this.m_alpha_R_elec = aGenerateur_Pile_Combustible.alpha_R_elec;
            this.m_P_th_nom = aGenerateur_Pile_Combustible.P_th_nom;
            this.m_R_th_nom = aGenerateur_Pile_Combustible.R_th_nom;
            this.m_R_elec_nom = aGenerateur_Pile_Combustible.R_elec_nom;
            this.m_Phi_th_stab_30 = aGenerateur_Pile_Combustible.Phi_th_stab_30;
            this.m_Id_Pos_Gen = aGenerateur_Pile_Combustible.Id_Pos_Gen;
            this.m_p_Qpg = aGenerateur_Pile_Combustible.p_Qpg;
        }

        /// <summary>
        /// Must run at the start of each hour, before Run_Ecs and Run_Ch, because those methods
        /// only add to the totals cleared here.
        /// </summary>
        public void Init_OnNewHour(object sender, EventArgs e)
        {
            this.Q_Cef_Ch.Clear();
            this.Q_Cef_Ecs.Clear();
            this.mIsDemarrageParam = false;
            this.Q_fou = 0.0;
            this.Q_cons = 0.0;
            this.Qrest = 0.0;
            this.Waux_Pro = 0.0;
            this.Phi_vc = 0.0;
            this.Eta_eff = 0.0;
            this.Qprelec = 0.0;
            this.Taux_Charge = 0.0;
            this.Rat_Fonct_ECS = 0.0;
            this.m_Q_th_service = 0.0;
            this.m_Qfou_service = 0.0;
            this.m_Qcons_service = 0.0;
            this.m_Qprelec_service = 0.0;
            this.m_Phi_vc_service = 0.0;
            this.m_Waux_Pro_service = 0.0;
            this.m_Taux_Charge_service = 0.0;
            this.R_th = 0.0;
            this.R_elec = 0.0;
            this.R_global = 0.0;
        }

        /// <summary>
        /// Decides the state carried into the next hour. When neither service had a demand, the
        /// unit is switched off and the idle count grows; the idle state stays on while demand is
        /// absent.
        /// </summary>
        private void Gestion_Demarrage_Arret(double aQecs, double aQch)
        {
            if (this.mIsFirstHour)
            {
                this.Etat = true;
                this.mDemarrage = true;
                this.mIsFirstHour = false;
            }
            else
            {
                if (aQch <= 0.0 && aQecs <= 0.0)
                {
                    this.Etat = false;
                    // Example with a threshold of 3: the first idle call switches off and resets
                    // the count to 0, then makes it 1; the next two idle calls make it 2 and 3,
                    // and at 3 standby is set.
                    this._T_arret = checked(this._T_arret + 1);
                    if ((double)this._T_arret >= this._t_arret_seuil)
                    {
                        this._MiseEnVeille = true;
                    }
                }
            }
            // Recreated on every call, so each dictionary holds only the current hour's entry.
            this.m_demarrage = new Dictionary<int, int>();
            this.m_veille = new Dictionary<int, int>();
            this.m_Etat = new Dictionary<int, int>();
            int valeur = base.Cadenceur.T_Simul.Valeur;
            this.m_demarrage[valeur] = Convert.ToInt32(this.mDemarrage);
            this.m_veille[valeur] = Convert.ToInt32(this._MiseEnVeille);
            this.m_Etat[valeur] = Convert.ToInt32(this.Etat);
        }

        /// <summary>
        /// Moves the start-up sequence forward by one hour. Example with t_dem_1 = 2 and t_dem_2 =
        /// 1: hours one and two are phase 1, hour three is phase 2, and in hour four neither phase
        /// applies, so start-up ends and both counters go back to 0.
        /// </summary>
        private void ParamDemarrage()
        {
            if (!this.mIsDemarrageParam)
            {
                if (this.m_t_dem_cur_1 < this.m_t_dem_1)
                {
                    this.m_t_dem_cur_1 += 1.0;
                    this.m_is_phase1 = true;
                }
                else
                {
                    this.m_is_phase1 = false;
                    if (this.m_t_dem_cur_2 < this.m_t_dem_2)
                    {
                        this.m_t_dem_cur_2 += 1.0;
                        this.m_is_phase2 = true;
                    }
                    else
                    {
                        this.m_is_phase2 = false;
                        this.mDemarrage = false;
                        this.m_t_dem_cur_1 = 0.0;
                        this.m_t_dem_cur_2 = 0.0;
                    }
                }
                this.mIsDemarrageParam = true;
            }
        }

        /// <summary>
        /// Applies a linear correction in percent per degree. Example: Yref = 1000, alpha = -0.5,
        /// Taval = 50, Tref = 40 gives 1000 × (1 − 0.05) = 950.
        /// </summary>
        private double Loi_Variation_Taval(double alpha, double Yref, double Taval, double Tref)
        {
            return Yref * (1.0 + alpha / 100.0 * (Taval - Tref));
        }

        /// <summary>
        /// Solves Loi_Variation_Taval for alpha; with Y = 950, Yref = 1000, T = 50 and Tref = 40 it
        /// returns -0.5.
        /// </summary>
        private double CalculAlpha(double Y, double Yref, double T, double Tref)
        {
            return 1.0 / Yref * (Y - Yref) / (T - Tref) * 100.0;
        }

        /// <summary>
        /// Computes the service's delivered heat, fuel use, electricity output and losses for one
        /// call. aId_Compt_Pertes scales the idle-loss terms: 1 counts them and 0 leaves them out.
        /// </summary>
        private void Performance_En_Fonctionnement(double aQreq, double aTheta_aval, double aRat_puiDispo, int aId_Compt_Pertes = 1)
        {
            this.Etat = true;
            if (this.mDemarrage)
            {
                this.ParamDemarrage();
            }
            // Checked again because ParamDemarrage may have just ended start-up, in which case
            // this hour already uses steady operation.
            if (this.mDemarrage)
            {
                if (this.m_is_phase1)
                {
                    // In phase 1 each hour gets an equal share of the phase totals (total divided
                    // by duration), and no electricity is produced. R_th and R_elec are not set
                    // here.
                    this.m_Qcons_service = this.m_Pcons_gaz_dem_1 / this.m_t_dem_1;
                    this.m_Waux_Pro_service = this.m_Welec_dem_1 / this.m_t_dem_1;
                    this.m_Q_th_service = this.m_P_th_dem_1 / this.m_t_dem_1;
                    this.m_Qprelec_service = 0.0;
                    this.m_Qfou_service = Math.Min(this.m_Q_th_service, aQreq);
                }
                else if (this.m_is_phase2)
                {
                    this.m_Qcons_service = this.m_Pcons_gaz_dem_2 / this.m_t_dem_2;
                    this.m_Waux_Pro_service = this.m_Welec_dem_2 / this.m_t_dem_2;
                    this.m_Q_th_service = this.m_P_th_dem_2 / this.m_t_dem_2;
                    this.m_Qprelec_service = this.m_Pprelec_dem_2 / this.m_t_dem_2;
                    this.m_Qfou_service = Math.Min(this.m_Q_th_service, aQreq);
                    // Ratios in phase 2 use the delivered heat, capped by demand, rather than the
                    // phase's heat output.
                    this.R_th = this.m_Qfou_service / this.m_Qcons_service;
                    this.R_elec = this.m_Qprelec_service / this.m_Qcons_service;
                }
            }
            else
            {
                // In steady operation the available heat is the nominal output corrected for the
                // downstream temperature, scaled by the available-power ratio and by 1000; the
                // load ratio is the share of it actually delivered.
                this.m_Q_th_service = aRat_puiDispo * 1000.0 * this.Loi_Variation_Taval(this.m_alpha_P_th, this.m_P_th_nom, aTheta_aval, this.m_Tnom);
                this.m_Qfou_service = Math.Min(this.m_Q_th_service, aQreq);
                if (this.m_Q_th_service > 0.0)
                {
                    this.m_Taux_Charge_service = this.m_Qfou_service / this.m_Q_th_service;
                }
                else
                {
                    this.m_Taux_Charge_service = 0.0;
                }
                // The nominal yields are in percent, so the corrected values are divided by 100 to
                // get fractions.
                this.R_th = this.Loi_Variation_Taval(this.m_alpha_R_th, this.m_R_th_nom, aTheta_aval, this.m_Tnom) / 100.0;
                this.R_elec = this.Loi_Variation_Taval(this.m_alpha_R_elec, this.m_R_elec_nom, aTheta_aval, this.m_Tnom) / 100.0;
                this.R_global = this.R_th + this.R_elec;
                // Scales the idle loss given at a 30-degree difference to the actual difference
                // between downstream and ambient temperature, with exponent 1.25.
                this.m_Phi_th_stab_service = this.m_Phi_th_stab_30 * Math.Pow((aTheta_aval - this.Theta_amb) / 30.0, 1.25);
                // Fuel use is the delivered heat plus the unused-load share of the idle loss,
                // divided by the thermal yield. Example: Qfou 5000, load 0.5, idle loss 200 and
                // R_th 0.9 give 5100 / 0.9 ≈ 5666.7; with R_elec 0.3, electricity is ≈ 1700.
                this.m_Qcons_service = (this.m_Qfou_service + (double)aId_Compt_Pertes * (1.0 - this.m_Taux_Charge_service) * this.m_Phi_th_stab_service) / this.R_th;
                this.m_Qprelec_service = this.m_Qcons_service * this.R_elec;
            }
            // Fuel energy not turned into heat or electricity, floored at 0; in the example above,
            // 5666.7 − 5000 − 1700 is negative and becomes 0.
            double num = Math.Max(0.0, this.m_Qcons_service - this.m_Qfou_service - this.m_Qprelec_service);
            // The numeric value of m_Id_Pos_Gen multiplies the recoverable losses, so a position
            // with value 0 gives none.
            this.m_Phi_vc_service = (double)this.m_Id_Pos_Gen * (this.m_p_Qpg * num + (double)aId_Compt_Pertes * (1.0 - this.m_Taux_Charge_service) * this.m_Phi_th_stab_service);
        }

        /// <summary>
        /// Zeroes the service figures but leaves Etat as it is, so the caller's on/off branch still
        /// sees the state from the last call.
        /// </summary>
        private void Pas_De_Fonctionnement()
        {
            this.m_Q_th_service = 0.0;
            this.m_Qfou_service = 0.0;
            this.m_Taux_Charge_service = 0.0;
            this.R_th = 0.0;
            this.R_elec = 0.0;
            this.R_global = 0.0;
            this.m_Qcons_service = 0.0;
            this.m_Qprelec_service = 0.0;
        }

        /// <summary>
        /// Runs only when the unit is off and not in standby; it switches off and books no fuel for
        /// the service.
        /// </summary>
        private void Performance_Phase_Refroidissement()
        {
            this.Etat = false;
            this.m_Qcons_service = 0.0;
        }

        /// <summary>
        /// Quantities are summed across the two services. The load ratio is combined as 1 − (1 −
        /// a)(1 − b): ECS at 0.4 and then heating at 0.5 give 0.4 + 0.6 × 0.5 = 0.7.
        /// </summary>
        private void Remplissage_Sorties()
        {
            this.Q_fou += this.m_Qfou_service;
            this.Q_cons += this.m_Qcons_service;
            this.Qprelec += this.m_Qprelec_service;
            this.Phi_vc += this.m_Phi_vc_service;
            this.Waux_Pro += this.m_Waux_Pro_service;
            this.Taux_Charge += (1.0 - this.Taux_Charge) * this.m_Taux_Charge_service;
        }

        /// <summary>
        /// Derives the hour's heat and electricity yields from the totals; they are updated only
        /// when fuel was used. Eta_eff was cleared by Init_OnNewHour, but Eta_el is not reset
        /// there.
        /// </summary>
        private void Termine_Pas_de_Temps()
        {
            if (this.Q_cons > 0.0)
            {
                this.Eta_eff = this.Q_fou / this.Q_cons;
                this.Eta_el = this.Qprelec / this.Q_cons;
            }
            this.m_Qcons_gaz_prelec = new Dictionary<int, double>();
            this.O_Waux = new Dictionary<int, double>();
            int valeur = base.Cadenceur.T_Simul.Valeur;
            // Fuel attributed to electricity is the electricity divided by the total yield.
            // Example: 5000 / 5666.7 ≈ 0.882 and 1700 / 5666.7 = 0.3, so 1700 / 1.182 ≈ 1438.
            if (this.Eta_eff + this.Eta_el > 0.0)
                this.m_Qcons_gaz_prelec[valeur] = this.Qprelec / (this.Eta_eff + this.Eta_el);
            this.O_Waux[valeur] = this.Waux_Pro;
        }

        /// <summary>
        /// Runs the ECS service for the hour and returns the heat delivered. It stores the request
        /// so Run_Ch can see it later in the same hour.
        /// </summary>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            this._Qreq_ECS = aQreq;
            if (aQreq > 0.0)
            {
                this.Performance_En_Fonctionnement(aQreq, aTheta_aval, aRat_puiDispo, this.IdEcs_Seul);
            }
            else
            {
                this.Pas_De_Fonctionnement();
            }
            if (this.Etat)
            {
                // Outside start-up, auxiliary electricity is a mix of the nominal and idle values
                // weighted by load, scaled by the available ratio. When IdEcs_Seul is 0, the idle
                // part is dropped. During start-up the phase value set earlier is kept.
                if (!this.mDemarrage)
                    this.m_Waux_Pro_service = aRat_puiDispo * (this.m_Taux_Charge_service * this.m_Pwaux_nom + (double)this.IdEcs_Seul * (1.0 - this.m_Taux_Charge_service) * this.m_Pwaux_0);
            }
            else
            {
                if (!this._MiseEnVeille)
                {
                    this.Performance_Phase_Refroidissement();
                }
                // While off, only the idle auxiliary value is booked, and only when IdEcs_Seul is
                // 1.
                this.m_Waux_Pro_service = (double)this.IdEcs_Seul * this.m_Pwaux_0;
            }
            this.Remplissage_Sorties();
            this.Rat_Fonct_ECS = this.m_Taux_Charge_service;
            // Fuel goes under the generator's energy key and auxiliary electricity is added under
            // electricity; Init_OnNewHour clears both.
            this.Q_Cef_Ecs[this.Id_En_Gen] = this.m_Qcons_service;
            this.Q_Cef_Ecs[E_Id_En_Gen.ELECTRICITE] += this.m_Waux_Pro_service;
            this.m_Qcons_ecs = new Dictionary<int, double>();
            this.m_aut_ecs = new Dictionary<int, int>();
            int valeur = base.Cadenceur.T_Simul.Valeur;
            this.m_Qcons_ecs[valeur] = this.m_Qcons_service;
            this.m_aut_ecs[valeur] = 1;
            this.m_Data_Sortie_Generateur.O_Q_Cef[valeur].Add(E_Fonction_Generateur.ECS, this.Q_Cef_Ecs);
            this.m_Data_Sortie_Generateur.O_Q_fou_Ecs[valeur] += this.m_Qfou_service;
            // State changes and the end-of-hour figures are handled here only when IdEcs_Seul is 1
            // or the ECS load ratio is exactly 1; otherwise Run_Ch does them.
            if (this.IdEcs_Seul == 1)
            {
                this.Gestion_Demarrage_Arret(this._Qreq_ECS, 0.0);
            }
            if (this.IdEcs_Seul == 1 || this.R_fonctecs == 1.0)
            {
                this.Termine_Pas_de_Temps();
            }
            return this.m_Qfou_service;
        }

        /// <summary>
        /// Runs the heating service for the hour with idle losses always counted, and returns the
        /// heat delivered. It also closes the hour by updating the on/off state and the yields.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            if (aQreq > 0.0)
            {
                this.Performance_En_Fonctionnement(aQreq, aTheta_aval, aRat_puiDispo, 1);
            }
            else
            {
                this.Pas_De_Fonctionnement();
            }
            if (this.Etat)
            {
                if (!this.mDemarrage)
                    this.m_Waux_Pro_service = aRat_puiDispo * (this.m_Taux_Charge_service * this.m_Pwaux_nom + (1.0 - this.m_Taux_Charge_service) * this.m_Pwaux_0);
            }
            else
            {
                if (!this._MiseEnVeille)
                {
                    this.Performance_Phase_Refroidissement();
                }
                this.m_Waux_Pro_service = this.m_Pwaux_0;
            }
            // During start-up, or while off, an hour with an ECS request books nothing for
            // heating, so the start-up or idle figures appear only once, under ECS.
            if (this.mDemarrage || !this.Etat)
            {
                if (this._Qreq_ECS > 0.0)
                {
                    this.m_Waux_Pro_service = 0.0;
                    this.m_Qcons_service = 0.0;
                    this.m_Q_th_service = 0.0;
                    this.m_Qprelec_service = 0.0;
                    this.m_Qfou_service = 0.0;
                }
            }
            this.Remplissage_Sorties();
            this.Q_Cef_Ch[this.Id_En_Gen] = this.m_Qcons_service;
            this.Q_Cef_Ch[E_Id_En_Gen.ELECTRICITE] += this.m_Waux_Pro_service;
            this.m_Qcons_ch = new Dictionary<int, double>();
            this.m_aut_ch = new Dictionary<int, int>();
            int valeur = base.Cadenceur.T_Simul.Valeur;
            this.m_Qcons_ch[valeur] = this.m_Qcons_service;
            this.m_aut_ch[valeur] = 1;
            this.m_Data_Sortie_Generateur.O_Q_Cef[valeur].Add(E_Fonction_Generateur.CHAUFFAGE, this.Q_Cef_Ch);
            this.m_Data_Sortie_Generateur.O_Q_fou_Ch[valeur] += this.m_Qfou_service;
            // Uses both this hour's ECS request and the heating request, so the unit counts as
            // idle only when neither service asked for heat.
            this.Gestion_Demarrage_Arret(this._Qreq_ECS, aQreq);
            this.Termine_Pas_de_Temps();
            return this.m_Qfou_service;
        }
    }
}
