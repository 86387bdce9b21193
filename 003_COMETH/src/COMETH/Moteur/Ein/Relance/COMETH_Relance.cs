/*
 * Works out, at each simulation step, the heating and cooling setpoints used while restarting
 * ahead of a setpoint period, from per-step indicator arrays. The constructor copies the base
 * setpoints and programme types, binds the duration calculators to those types and sets the
 * effective authorisations from the calculation mode. Set_Indicateur_Consigne then supplies the
 * indicators and binds Determination_Temperatures_Consigne_Relance, to be called once per step.
 * Results land in Theta_iich_re, Theta_iifr_re and Irelance, with -100 and 100 marking no restart
 * as Determination_Indicateur_Relance tests it, and are kept as previous-hour values for the next
 * step.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System;
using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Ein.Relance {
    /// <summary>
    /// Classe traitant de l'impact de la relance sur la consigne
    /// </summary>
    internal class COMETH_Relance : COMETH_Objet {

        #region ATTRIBUTS

        // Programmation de chauffe
        private RT_Type_Pgrm_Ch m_Type_Pgrm_Ch;
        // Programmation de froid
        private RT_Type_Pgrm_Fr m_Type_Pgrm_Fr;
        // Indicateur de consigne de chauffe
        private Single[] m_IndChaud;
        // Indicateur de consigne de froid
        private Single[] m_IndFroid;
        // Autorisation de froid effective
        private Int32 m_Aut_Fr_Eff;
        // Autorisation de chauffe effective
        private Int32 m_Aut_Ch_Eff;
        // Pas de temps de simulation
        private Int32 m_TSimul;
        // Température de chauffe de base
        private Double m_Theta_iich;
        // Température de froid de base
        private Double m_Theta_iifr;
        // Température de chauffe à date t intervenant dans le calcul
        private Double m_Theta_iich_re;
        // Température de froid à date t intervenant dans le calcul
        private Double m_Theta_iifr_re = 100;
        // Température de chauffe en h-1
        public Double m_Theta_iich_re_h_1 = 7;
        // Température de froid en h-1
        public Double m_Theta_iifr_re_h_1 = 30;
        // Indicateur de relance
        private Boolean m_Irelance;
        // Durée de relance en chauffe
        private Int32 m_Delta_re_ch;
        // Durée de relance en froid
        private Int32 m_Delta_re_fr;

        #region Délégués

        /// <summary>
        /// Bound by Set_Indicateur_Consigne to the climatised or non-climatised variant; it stays
        /// null until that call, so it cannot be invoked straight after construction.
        /// </summary>
        public delegate void D_Determination_Temperatures_Consigne_Relance();
        public D_Determination_Temperatures_Consigne_Relance Determination_Temperatures_Consigne_Relance;

        /// <summary>
        /// Bound in the constructor from the heating programme type and called at each step before
        /// the heating restart setpoint is chosen, because it sets m_Delta_re_ch.
        /// </summary>
        private delegate void D_Calcul_Duree_Relance_Chaud();
        private D_Calcul_Duree_Relance_Chaud Calcul_Duree_Relance_Chaud;

        private delegate void D_Calcul_Duree_Relance_Froid();
        private D_Calcul_Duree_Relance_Froid Calcul_Duree_Relance_Froid;

        #endregion

        #endregion

        #region CONSTRUCTEUR

        public COMETH_Relance(ICOMETH_Relance aRelance) : base() {

            // These arrays are replaced by the references passed to Set_Indicateur_Consigne, which
            // are stored, not copied.
            m_IndChaud = new Single[this.Cadenceur.Duree_Simul.Valeur];
            m_IndFroid = new Single[this.Cadenceur.Duree_Simul.Valeur];

            // Must run before the switches below, which read the programme types it copies.
            this.Copy(aRelance);

            //Configuration temperature de relance
            switch (this.m_Type_Pgrm_Ch) {
                case RT_Type_Pgrm_Ch.Sans_Relance:
                    Calcul_Duree_Relance_Chaud = Calcul_Duree_Relance_Vide;
                    break;
                case RT_Type_Pgrm_Ch.Bihebdo_Horloge:
                    Calcul_Duree_Relance_Chaud = Calcul_Duree_Relance_Chaud_Horloge_Heure_Fixe;
                    break;
                case RT_Type_Pgrm_Ch.Bihebdo_Horloge_Ext_AmbMin:
                    Calcul_Duree_Relance_Chaud = Calcul_Duree_Relance_Chaud_Horloge_Heure_Fixe_Et_Controlleur_Ambiance;
                    break;
                case RT_Type_Pgrm_Ch.Reference:
                    Calcul_Duree_Relance_Chaud = Calcul_Duree_Relance_Chaud_Optimiseur;
                    break;
            }

            switch (this.m_Type_Pgrm_Fr) {
                case RT_Type_Pgrm_Fr.Sans_Relance:
                    Calcul_Duree_Relance_Froid = Calcul_Duree_Relance_Vide;
                    break;
                case RT_Type_Pgrm_Fr.Bihebdo_Horloge:
                    Calcul_Duree_Relance_Froid = Calcul_Duree_Relance_Froid_Horloge_Heure_Fixe;
                    break;
                case RT_Type_Pgrm_Fr.Bihebdo_Horloge_Ext_AmbMax:
                    Calcul_Duree_Relance_Froid = Calcul_Duree_Relance_Froid_Horloge_Heure_Fixe_Et_Controlleur_Ambiance;
                    break;
                case RT_Type_Pgrm_Fr.Reference:
                    Calcul_Duree_Relance_Froid = Calcul_Duree_Relance_Froid_Optimiseur;
                    break;
            }

            // The mode fixes which restart directions are computed: heating only for the first
            // group of modes and none for the second, while an unlisted mode stops construction
            // with NotSupportedException. Cooling is 0 in both groups, so it only comes on through
            // the Aut_Fr_Eff setter.
            switch (Climat.Mode.Valeur) {

                case E_Mode_de_calcul.RT2012_Ch:
                case E_Mode_de_calcul.RT2012_Ch_et_Fr:
                case E_Mode_de_calcul.RT2005_Ch:
                case E_Mode_de_calcul.RT2005_Ch_et_Fr:
                case E_Mode_de_calcul.CALCUL_GV:
                case E_Mode_de_calcul.CALCUL_GV_HYD:
                case E_Mode_de_calcul.CALCUL_REGLEMENTAIRE:
                case E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD:
                    m_Aut_Ch_Eff = 1;
                    m_Aut_Fr_Eff = 0;
                    break;

                case E_Mode_de_calcul.RT2012_Fr:
                case E_Mode_de_calcul.RT2005_Fr:
                case E_Mode_de_calcul.RT2005_ECS:
                case E_Mode_de_calcul.CALCUL_EB_ANAH:
                case E_Mode_de_calcul.CALCUL_REGL_VENT:
                case E_Mode_de_calcul.CALCUL_EC_ANAH:
                    m_Aut_Ch_Eff = 0;
                    m_Aut_Fr_Eff = 0;
                    break;

                default:
                    throw new System.NotSupportedException("Mode de calcul non supporté");


            }

        }



        #endregion

        #region ACCESSEURS

        // Type de pgrm chaud
        public RT_Type_Pgrm_Ch Type_Pgrm_Ch {
            get { return m_Type_Pgrm_Ch; }
            // Setting the type after construction changes the Sans_Relance tests but not the
            // duration calculator already bound.
            set { m_Type_Pgrm_Ch = value; }
        }

        // Type de pgrm froid
        public RT_Type_Pgrm_Fr Type_Pgrm_Fr {
            get { return m_Type_Pgrm_Fr; }
            set { m_Type_Pgrm_Fr = value; }
        }
        // Autorisation de froid effective
        public Int32 Aut_Fr_Eff {
            get { return m_Aut_Fr_Eff; }
            // Determination_Temperature_Relance_Froid runs only when this equals 1; the
            // constructor sets it to 0 in every mode it accepts.
            set { m_Aut_Fr_Eff = value; }
        }

        // Autorisation de chauffe effective
        public Int32 Aut_Ch_Eff {
            get { return m_Aut_Ch_Eff; }
            set { m_Aut_Ch_Eff = value; }
        }

        // Température de chauffe de base
        public Double Theta_iich {
            get { return m_Theta_iich; }
            set { m_Theta_iich = value; }
        }

        // Température de froid de base
        public Double Theta_iifr {
            get { return m_Theta_iifr; }
            set { m_Theta_iifr = value; }
        }

        // Indicateur de relance
        public Boolean Irelance {
            // Recomputed by each call of Determination_Temperatures_Consigne_Relance; false before
            // the first call.
            get { return m_Irelance; }
        }

        // Température de chauffe de relance
        public Double Theta_iich_re {
            get { return m_Theta_iich_re; }
        }

        // Température de froid de relance
        public Double Theta_iifr_re {
            get { return m_Theta_iifr_re; }
        }

        #endregion

        #region METHODES

        private void Copy(ICOMETH_Relance aRelance) {
            this.m_Theta_iich = aRelance.Theta_iich;
            this.m_Theta_iifr = aRelance.Theta_iifr;
            this.m_Type_Pgrm_Ch = aRelance.Type_Pgrm_Ch;
            this.m_Type_Pgrm_Fr = aRelance.Type_Pgrm_Fr;
        }

        /// <summary>
        /// Stores the indicator arrays by reference, so later changes by the caller are seen here.
        /// Also chooses the per-step routine: without air conditioning the cooling restart setpoint
        /// is pinned at 100.
        /// </summary>
        public void Set_Indicateur_Consigne(Single[] aIndChaud, Single[] aIndFroid, Boolean aIs_Climatise) {
            this.m_IndChaud = aIndChaud;
            this.m_IndFroid = aIndFroid;

            if (aIs_Climatise) this.Determination_Temperatures_Consigne_Relance = Determination_Temperatures_Consigne_Relance_Avec_Clim;
            else Determination_Temperatures_Consigne_Relance = Determination_Temperatures_Consigne_Relance_Sans_Clim;
        }

        /// <summary>
        /// Turns outdoor and base temperatures into a restart lead of 0 to 3 steps: 3 * (Theta_ext
        /// - 15) / (Temp_Base - 15), rounded half up and clamped. With Theta_ext = 5 and Temp_Base
        /// = -5 it gives 3 * -10 / -20 = 1.5, hence 2. An outdoor temperature above 15 with a base
        /// below 15 gives a negative ratio and 0. With both temperatures at 15 the ratio is NaN,
        /// which fails every comparison and reaches the final else, returning 0.
        /// </summary>
        Int32 Arrondi_Entier() {
            Double _resultat = 0;

            _resultat = 3 * (Climat.Theta_ext.Valeur - 15) / (Climat.Temp_Base.Valeur - 15);

            // Arrondir à l'entier le plus proche
            if (_resultat >= 2.5) {
                return 3;
            } else if (_resultat < 2.5 && _resultat >= 1.5) {
                return 2;
            } else if (_resultat < 1.5 && _resultat >= 0.5) {
                return 1;
            } else if (_resultat < 0.5) {
                return 0;
            } else {
                return 0;
            }
        }

        // Fonction vide dans la relance lorsque relance = 0
        private void Calcul_Duree_Relance_Vide() { }

        /// <summary>
        /// Fixed-time clock for heating: indicator 0 gives a 2-step lead and -1 a 6-step lead. Any
        /// other indicator value keeps the previous m_Delta_re_ch, which starts at 0.
        /// </summary>
        private void Calcul_Duree_Relance_Chaud_Horloge_Heure_Fixe() {
            if (this.m_IndChaud[m_TSimul] == 0)
                this.m_Delta_re_ch = 2;
            else if (this.m_IndChaud[m_TSimul] == -1)
                this.m_Delta_re_ch = 6;
        }

        /// <summary>
        /// Same scheme with a room controller, with leads of 2 and 4 steps.
        /// </summary>
        private void Calcul_Duree_Relance_Chaud_Horloge_Heure_Fixe_Et_Controlleur_Ambiance() {
            if (this.m_IndChaud[m_TSimul] == 0)
                this.m_Delta_re_ch = 2;
            else if (this.m_IndChaud[m_TSimul] == -1)
                this.m_Delta_re_ch = 4;
        }


        /// <summary>
        /// Optimiser: a 1-step lead for indicator 0. For -1 the lead comes from Arrondi_Entier,
        /// which grows as the outdoor temperature moves from 15 towards the base temperature.
        /// </summary>
        private void Calcul_Duree_Relance_Chaud_Optimiseur() {
            if (this.m_IndChaud[m_TSimul] == 0)
                this.m_Delta_re_ch = 1;
            else if (this.m_IndChaud[m_TSimul] == -1)
                this.m_Delta_re_ch = this.Arrondi_Entier();
        }

        /// <summary>
        /// Cooling clock leads: 1 step for indicator 0, 3 for -1.
        /// </summary>
        private void Calcul_Duree_Relance_Froid_Horloge_Heure_Fixe() {
            if (this.m_IndFroid[m_TSimul] == 0)
                this.m_Delta_re_fr = 1;
            else if (this.m_IndFroid[m_TSimul] == -1)
                this.m_Delta_re_fr = 3;
        }

        /// <summary>
        /// Cooling with a room controller: 1 and 2 steps.
        /// </summary>
        private void Calcul_Duree_Relance_Froid_Horloge_Heure_Fixe_Et_Controlleur_Ambiance() {
            if (this.m_IndFroid[m_TSimul] == 0)
                this.m_Delta_re_fr = 1;
            else if (this.m_IndFroid[m_TSimul] == -1)
                this.m_Delta_re_fr = 2;
        }

        /// <summary>
        /// The cooling optimiser sets a zero lead for both indicator values.
        /// </summary>
        private void Calcul_Duree_Relance_Froid_Optimiseur() {
            if (this.m_IndFroid[m_TSimul] == 0)
                this.m_Delta_re_fr = 0;
            else if (this.m_IndFroid[m_TSimul] == -1)
                this.m_Delta_re_fr = 0;
        }

        /// <summary>
        /// Irelance is true when the heating restart setpoint is positive, which excludes both -100
        /// and the initial 0. It is also true when the cooling restart setpoint is below 100 and
        /// the cooling programme's enum value is above zero.
        /// </summary>
        private void Determination_Indicateur_Relance() {
            if ((this.m_Theta_iich_re > 0) || (this.m_Theta_iifr_re < 100 && this.m_Type_Pgrm_Fr > 0))
                this.m_Irelance = true;
            else
                this.m_Irelance = false;
        }

        /// <summary>
        /// m_TSimul is refreshed first because every helper indexes the indicators with it. The
        /// heating and cooling setpoints come before the indicator that reads them. The
        /// previous-hour copies are updated last, so both setpoint routines compare against the
        /// preceding step.
        /// </summary>
        public void Determination_Temperatures_Consigne_Relance_Avec_Clim() {

            this.m_TSimul = this.Cadenceur.T_Simul.Valeur;

            Determination_Temperature_Relance_Chaud();
            Determination_Temperature_Relance_Froid();
            Determination_Indicateur_Relance();

            this.m_Theta_iich_re_h_1 = this.m_Theta_iich_re;
            this.m_Theta_iifr_re_h_1 = this.m_Theta_iifr_re;
        }

        /// <summary>
        /// Same sequence without cooling: the cooling setpoint is forced to 100 each step, so
        /// Irelance reflects heating alone.
        /// </summary>
        public void Determination_Temperatures_Consigne_Relance_Sans_Clim() {
            this.m_TSimul = this.Cadenceur.T_Simul.Valeur;

            Determination_Temperature_Relance_Chaud();
            this.m_Theta_iifr_re = 100;
            Determination_Indicateur_Relance();

            this.m_Theta_iich_re_h_1 = this.m_Theta_iich_re;
            this.m_Theta_iifr_re_h_1 = this.m_Theta_iifr_re;
        }

        /// <summary>
        /// Runs only when heating is authorised; otherwise Theta_iich_re keeps its last value.
        /// Outside a setpoint period, a programme without restart uses the base setpoint. Otherwise
        /// a restart starts at the base setpoint only when the indicator rises to 1 exactly
        /// m_Delta_re_ch steps ahead, and is held while the previous value is at or above the base.
        /// Example with a 2-step lead: indicators 0, 0, 1 at t, t+1, t+2 give the base at t and
        /// t+1, then -100 at t+2.
        /// </summary>
        private void Determination_Temperature_Relance_Chaud() {
            if (this.m_Aut_Ch_Eff == 1) {

                this.Calcul_Duree_Relance_Chaud();

                // The 8-step margin keeps t + m_Delta_re_ch, at most 6 for heating, inside the
                // indicator array; the final 8 steps always get -100.
                if (this.m_IndChaud[m_TSimul] < 1 && this.m_TSimul < (this.Cadenceur.Duree_Simul.Valeur - 8)) {
                    if (this.m_Type_Pgrm_Ch == RT_Type_Pgrm_Ch.Sans_Relance) {
                        this.m_Theta_iich_re = this.m_Theta_iich;
                    } else {
                        if (this.m_Theta_iich_re_h_1 < this.m_Theta_iich) {
                            // Requires the step just before the lead target to be below 1, so only
                            // the first step of a setpoint period triggers the start.
                            if (this.m_IndChaud[this.m_TSimul + this.m_Delta_re_ch] == 1 && this.m_IndChaud[this.m_TSimul + this.m_Delta_re_ch - 1] < 1)
                                this.m_Theta_iich_re = this.m_Theta_iich;
                            else
                                this.m_Theta_iich_re = -100;
                        } else
                            this.m_Theta_iich_re = this.m_Theta_iich_re_h_1;
                    }
                } else
                    this.m_Theta_iich_re = -100;
            }
        }

        /// <summary>
        /// Mirror of the heating routine with the comparisons reversed and 100 as the no-restart
        /// value; it only runs when m_Aut_Fr_Eff is 1.
        /// </summary>
        private void Determination_Temperature_Relance_Froid() {
            if (this.m_Aut_Fr_Eff == 1) {

                this.Calcul_Duree_Relance_Froid();

                // Cooling leads are at most 3 steps, so the same 8-step margin keeps the
                // look-ahead in range.
                if (this.m_IndFroid[m_TSimul] < 1 && this.m_TSimul < (this.Cadenceur.Duree_Simul.Valeur - 8)) {
                    if (this.m_Type_Pgrm_Fr == RT_Type_Pgrm_Fr.Sans_Relance) {
                        this.m_Theta_iifr_re = this.m_Theta_iifr;
                    } else {
                        if (this.m_Theta_iifr_re_h_1 > this.m_Theta_iifr) {
                            if (this.m_IndFroid[this.m_TSimul + this.m_Delta_re_fr] == 1 && this.m_IndFroid[this.m_TSimul + this.m_Delta_re_fr - 1] < 1)
                                this.m_Theta_iifr_re = this.m_Theta_iifr;
                            else
                                this.m_Theta_iifr_re = 100;
                        } else
                            this.m_Theta_iifr_re = this.m_Theta_iifr_re_h_1;
                    }
                } else
                    this.m_Theta_iifr_re = 100;
            }
        }

        #endregion
    }
}
