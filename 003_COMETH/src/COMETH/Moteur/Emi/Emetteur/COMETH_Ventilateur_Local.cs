/*
 * Simulates one local fan attached to a group's heat and/or cold emitter, turning the emitters'
 * required power into a fan power and a recirculated air flow for each time step. The constructor
 * links the emitters whose Index equals Id_Em and fixes three strategies as delegates: the
 * consumption calculation from Gest_VCV, the non-operation test from which emitters were found,
 * and the battery flow and temperature calculation from Id_Regul_Batt. Each Run executes them in
 * order, reading Aut_ch_eff, Aut_fr_eff, Irelance, Rho_Int and Temp_air_moy as last set by the
 * caller. A handler on the clock's end-of-hour event copies W_vent_loc into the output array at
 * the current step.
 */
using RE2020;
using RE2020.Extensions;
using RE2020.Extensions.Emetteur_Froid;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Ventilateur_Local;
using System;

namespace COMETH.Moteur.Emi.Emetteur
{
    internal class COMETH_Ventilateur_Local : COMETH_Objet, RE2020.Extensions.Ventilateur_Local.IMoteur_Ventilateur_Local
    {
        #region deleguates
        private delegate void Calcul_Debit_Recirc_Eff_Et_Temperature();
        private delegate void D_Calcul_Conso_Vent_Locaux();
        private delegate double D_Get_Psys();
        private delegate bool D_Is_En_Non_Fonctionnement();
        #endregion deleguates

        /// <summary>
        /// Calcul_Conso_Vent_Locaux is the entry point chosen once by Gest_VCV;
        /// Calcul_Conso_Vent_Gestion is the mode-specific step it calls when the fan runs without
        /// relance.
        /// </summary>
        private D_Calcul_Conso_Vent_Locaux Calcul_Conso_Vent_Locaux;
        private D_Calcul_Conso_Vent_Locaux Calcul_Conso_Vent_Gestion;
        /// <summary>
        /// Point to the *_Off versions, which return 0, when no matching emitter exists, so the
        /// thresholds are then compared against 0.
        /// </summary>
        private D_Get_Psys Get_Psys_Ch;
        private D_Get_Psys Get_Psys_Fr;
        private Calcul_Debit_Recirc_Eff_Et_Temperature m_Calcul_Debit_Recirc_Eff_Et_Temperature;
        private bool m_I_relance = false;
        private COMETH_Emetteur_Chaud m_Emetteur_Chaud;
        /// <summary>
        /// Set in the constructor to the linked emitter's Rat_em × group Agr × Seuil_VCV_pvmv_ch;
        /// it stays 0 when no heat emitter matches.
        /// </summary>
        private readonly double m_Seuil_Chaud = 0;
        private IMoteur_Emetteur_Froid m_Emetteur_Froid;
        /// <summary>
        /// Same formula using Seuil_VCV_pvmv_fr and the linked cold emitter's Rat_em.
        /// </summary>
        private readonly double m_Seuil_Froid = 0;

        private COMETH.Data.Sortie.Emi.Data_Ventilateur_Local.COMETH_Data_Sortie_Ventilateur_Local m_Data_Sortie_Ventilateur_Local;

        private bool m_Aut_ch_eff;
        private bool m_Aut_fr_eff;
        private double m_Temp_air_moy;
        private double m_W_sat;
        private double m_W_vent_loc = 0;
        private double m_Phi_Vent_loc_vc = 0;
        private double m_Q_m_recirc = 0;
        /// <summary>
        /// Group occupancy array indexed by simulation step and read at j and j − 1; it is taken
        /// from the group, not rebuilt here.
        /// </summary>
        private double[] m_Ind_occ;
        private bool m_Id_em_chaud;
        private bool m_Id_em_froid;
        protected double m_Seuil_VCV_pvmv_ch;
        protected double m_Seuil_VCV_pvmv_fr;

        private double m_P_VCV_mv;
        private double m_P_VCV_pv;
        private double m_P_VCV_spv;
        private double m_P_VCV_gv;
        private bool m_I_spv;
        private int m_Gest_VCV;
        protected double m_Q_v_recirc_gv;
        protected double m_Q_v_recirc_mv;
        protected double m_Q_v_recirc_pv;
        private E_Regul_Batt_Refroidissement m_Id_Regul_Batt;

        private double m_Theta_batt_dim;
        private double m_FB_batt;
        private double m_Psys_ch;
        private double m_Psys_fr;
        private double m_Rho_Int;
        private double m_Theta_batt;
        private double m_Q_m_recirc_Eff;

        /// <summary>
        /// Assigned only when at least one emitter is linked; the test it selects depends on which
        /// of the two were found.
        /// </summary>
        private D_Is_En_Non_Fonctionnement Is_En_Non_Fonctionnement;

        private double Get_Psys_Ch_On()
        {
            return m_Emetteur_Chaud.Psys;
        }

        private double Get_Psys_Ch_Off()
        {
            return 0;
        }

        private double Get_Psys_Fr_On()
        {
            return m_Emetteur_Froid.Psys;
        }

        private double Get_Psys_Fr_Off()
        {
            return 0;
        }

        public int Gest_VCV => m_Gest_VCV;

        public bool I_spv => m_I_spv;
        public double P_VCV_gv => m_P_VCV_gv;
        public double P_VCV_mv => m_P_VCV_mv;
        public double P_VCV_pv => m_P_VCV_pv;
        public double P_VCV_spv => m_P_VCV_spv;
        public double Seuil_VCV_pvmv_ch => m_Seuil_VCV_pvmv_ch;
        public double Seuil_VCV_pvmv_fr => m_Seuil_VCV_pvmv_fr;
        public double Q_v_recirc_gv => m_Q_v_recirc_gv;
        public double Q_v_recirc_mv => m_Q_v_recirc_mv;
        public double Q_v_recirc_pv => m_Q_v_recirc_pv;
        public E_Regul_Batt_Refroidissement Id_Regul_Batt => m_Id_Regul_Batt;
        public double Theta_batt_dim => m_Theta_batt_dim;
        public double FB_batt => m_FB_batt;
        /// <summary>
        /// Start values come from the calculation mode in the constructor; the non-operation test
        /// reads the current value on every Run.
        /// </summary>
        public bool Aut_ch_eff { get => m_Aut_ch_eff; set => m_Aut_ch_eff = value; }
        public bool Aut_fr_eff { get => m_Aut_fr_eff; set => m_Aut_fr_eff = value; }
        /// <summary>
        /// When true and the fan is operating, it forces the gv power and flow before any Gest_VCV
        /// logic.
        /// </summary>
        public bool Irelance { get => m_I_relance; set => m_I_relance = value; }
        /// <summary>
        /// Overwritten on every Run by Calcul_Humidite_Specifique_Saturation.
        /// </summary>
        public double W_sat { get => m_W_sat; set => m_W_sat = value; }
        public double Temp_air_moy { get => m_Temp_air_moy; set => m_Temp_air_moy = value; }
        /// <summary>
        /// Equal to W_vent_loc once Run has completed.
        /// </summary>
        public double Phi_Vent_loc_vc => m_Phi_Vent_loc_vc;
        public double W_vent_loc => m_W_vent_loc;
        public double Q_m_recirc => m_Q_m_recirc;
        public double Q_m_recirc_Eff => m_Q_m_recirc_Eff;
        public double Rho_Int { get => m_Rho_Int; set => m_Rho_Int = value; }
        public COMETH_Emetteur_Chaud Emetteur_Chaud => m_Emetteur_Chaud;
        public IMoteur_Emetteur_Froid Emetteur_Froid => m_Emetteur_Froid;
        public COMETH.Data.Sortie.Emi.Data_Ventilateur_Local.COMETH_Data_Sortie_Ventilateur_Local Data_Sortie_Ventilateur_Local
        {
            get => m_Data_Sortie_Ventilateur_Local;
            set => m_Data_Sortie_Ventilateur_Local = value;
        }

        /// <summary>
        /// Copy must come first, because the dispatch below reads m_Gest_VCV and the thresholds
        /// read m_Seuil_VCV_pvmv_ch and m_Seuil_VCV_pvmv_fr.
        /// </summary>
        public COMETH_Ventilateur_Local(ICOMETH_Ventilateur_Local aVentilateur_Local, COMETH.Moteur.Bat.Groupe.COMETH_Groupe aGroupe, COMETH.Data.Sortie.Emi.Data_Ventilateur_Local.COMETH_Data_Sortie_Ventilateur_Local aData_Sortie_Ventilateur_Local)
        {
            Copy(aVentilateur_Local, aGroupe);

            //Calcul conso vent ventilo local
            if (m_Gest_VCV == 0)
                Calcul_Conso_Vent_Locaux = Calcul_Conso_Vent_Locaux_0;
            else
            {
                // Gest_VCV 1 starts with a wrapper that waits for step 1 and then replaces itself
                // with the manual logic.
                if (m_Gest_VCV == 1)
                    Calcul_Conso_Vent_Gestion = Calcul_Conso_Vent_Manuel_Avant_Pas_Temps_1;
                else if (m_Gest_VCV == 2)
                    Calcul_Conso_Vent_Gestion = Calcul_Conso_Vent_Locaux_automatique_sonde_integree;
                else if (m_Gest_VCV == 3)
                    Calcul_Conso_Vent_Gestion = Calcul_Conso_Vent_Locaux_automatique_sonde_déportée;
                Calcul_Conso_Vent_Locaux = Calcul_Conso_Vent_Locaux_1;
            }

            Get_Psys_Ch = Get_Psys_Ch_Off;
            Get_Psys_Fr = Get_Psys_Fr_Off;
            // The loop does not stop at the first match, so if several emitters share Id_Em, the
            // last one wins. Example threshold: Rat_em 0.5, Agr 20 and Seuil 40 give 400.
            foreach (COMETH_Emetteur_Chaud aEmetteur_ch in aGroupe.Emetteur_chaud_Collection)
                if (aEmetteur_ch.Index == aVentilateur_Local.Id_Em)
                {
                    m_Emetteur_Chaud = aEmetteur_ch;
                    m_Seuil_Chaud = m_Emetteur_Chaud.Rat_em * aGroupe.Agr * m_Seuil_VCV_pvmv_ch;
                    Get_Psys_Ch = Get_Psys_Ch_On;
                    m_Id_em_chaud = true;
                }
            foreach (IMoteur_Emetteur_Froid aEmetteur_fr in aGroupe.Emetteur_froid_Collection)
                if (aEmetteur_fr.Index == aVentilateur_Local.Id_Em)
                {
                    m_Emetteur_Froid = aEmetteur_fr;
                    m_Seuil_Froid = m_Emetteur_Froid.Rat_em * aGroupe.Agr * m_Seuil_VCV_pvmv_fr;
                    Get_Psys_Fr = Get_Psys_Fr_On;
                    m_Id_em_froid = true;
                    // Lets the cold emitter know a fan depends on its power.
                    m_Emetteur_Froid.Is_Fan_Connected = true;

                }

            if (m_Id_em_chaud && m_Id_em_froid)
                Is_En_Non_Fonctionnement = Is_En_Non_Fonctionnement_Chaud_Froid;
            if (m_Id_em_chaud && !m_Id_em_froid)
                Is_En_Non_Fonctionnement = Is_En_Non_Fonctionnement_Chaud_Uniquement;
            if (!m_Id_em_chaud && m_Id_em_froid)
                Is_En_Non_Fonctionnement = Is_En_Non_Fonctionnement_Froid_Uniquement;

            // Sets only the initial authorisations: the first group of modes starts with heating
            // allowed and cooling off, the second with both off. Any other mode throws.
            switch (Climat.Mode.Valeur)
            {

                case E_Mode_de_calcul.Mode_1_RE2020:
                case E_Mode_de_calcul.Mode_2_RE2020:
                case E_Mode_de_calcul.Mode_1_RT2012_U:
                case E_Mode_de_calcul.Mode_2_RT2012_U:
                    m_Aut_ch_eff = true;
                    m_Aut_fr_eff = false;
                    break;
                case E_Mode_de_calcul.Mode_2_RT2012_NP:
                case E_Mode_de_calcul.Mode_3_RT2012_NP:
                case E_Mode_de_calcul.Mode_3_RT2012_P:
                    m_Aut_ch_eff = false;
                    m_Aut_fr_eff = false;
                    break;
                default:
                    throw new NotSupportedException("Mode de calcul non supporté");
            }

            //Ecoute evenement création fichier sortie
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Ventilateur_Local = aData_Sortie_Ventilateur_Local;
        }

        public void Copy(ICOMETH_Ventilateur_Local aVentilateur_Local, COMETH.Moteur.Bat.Groupe.COMETH_Groupe aGroupe)
        {
            Index = aVentilateur_Local.Index;
            m_Ind_occ = aGroupe.Ind_occ;
            m_P_VCV_spv = aVentilateur_Local.P_VCV_spv;
            m_P_VCV_gv = aVentilateur_Local.P_VCV_gv;
            m_P_VCV_mv = aVentilateur_Local.P_VCV_mv;
            m_P_VCV_pv = aVentilateur_Local.P_VCV_pv;
            m_Q_v_recirc_gv = aVentilateur_Local.Q_v_recirc_GV;
            m_Q_v_recirc_mv = aVentilateur_Local.Q_v_recirc_MV;
            m_Q_v_recirc_pv = aVentilateur_Local.Q_v_recirc_PV;
            m_Seuil_VCV_pvmv_ch = aVentilateur_Local.Seuil_VCV_pvmv_ch;
            m_Seuil_VCV_pvmv_fr = aVentilateur_Local.Seuil_VCV_pvmv_fr;
            m_I_spv = aVentilateur_Local.I_spv;
            m_Gest_VCV = aVentilateur_Local.Gest_vcv;
            m_Id_Regul_Batt = aVentilateur_Local.Id_Regul_Batt;
            m_FB_batt = aVentilateur_Local.FB_batt;
            m_Theta_batt_dim = aVentilateur_Local.Theta_batt_dim;

            // The zero value of the enum selects progressive regulation; any other value selects
            // the fixed-temperature case.
            if (m_Id_Regul_Batt == default(E_Regul_Batt_Refroidissement))
                m_Calcul_Debit_Recirc_Eff_Et_Temperature = Calcul_Debit_Recirc_Eff_Debit_Eau_Regul_Progressive;
            else
                m_Calcul_Debit_Recirc_Eff_Et_Temperature = Calcul_Debit_Recirc_Eff_Autre_Cas;
        }

        private void Calcul_Conso_Vent_Locaux_0()
        {
            m_W_vent_loc = 0;
        }

        private bool Is_En_Non_Fonctionnement_Chaud_Uniquement()
        {
            return !m_Aut_ch_eff;
        }
        private bool Is_En_Non_Fonctionnement_Froid_Uniquement()
        {
            return !m_Aut_fr_eff;
        }
        private bool Is_En_Non_Fonctionnement_Chaud_Froid()
        {
            return !m_Aut_ch_eff && !m_Aut_fr_eff;
        }


        /// <summary>
        /// Priority order: not operating gives zero power and flow, then relance gives full speed,
        /// then the Gest_VCV logic. Only the third branch refreshes m_Psys_ch and m_Psys_fr, so in
        /// the other two the battery step of Run uses the m_Psys_fr from the last step that reached
        /// it.
        /// </summary>
        private void Calcul_Conso_Vent_Locaux_1()
        {
            if (Is_En_Non_Fonctionnement())
            {
                m_W_vent_loc = 0;
                m_Q_m_recirc = 0;
            }
            else if (m_I_relance)
            {
                m_Q_m_recirc = m_Q_v_recirc_gv * m_Rho_Int;
                m_W_vent_loc = m_P_VCV_gv;
            }
            else
            {
                m_Psys_ch = Get_Psys_Ch();
                m_Psys_fr = Get_Psys_Fr();
                Calcul_Conso_Vent_Gestion();
            }
        }

        /// <summary>
        /// The manual logic reads m_Ind_occ[j − 1], so step 0 is skipped and power and flow keep
        /// their previous values. From step 1 the delegate is swapped so this check runs only once.
        /// </summary>
        private void Calcul_Conso_Vent_Manuel_Avant_Pas_Temps_1()
        {
            if (Cadenceur.T_Simul.Valeur < 1) return;
            Calcul_Conso_Vent_Manuel_Apres_Pas_Temps_1();
            Calcul_Conso_Vent_Gestion = Calcul_Conso_Vent_Manuel_Apres_Pas_Temps_1;
        }

        /// <summary>
        /// Changes output only on the step where occupancy goes from 0 to 1 (for example Ind_occ[4]
        /// = 0 and Ind_occ[5] = 1 at j = 5). On every other step the previous step's power and flow
        /// are kept.
        /// </summary>
        private void Calcul_Conso_Vent_Manuel_Apres_Pas_Temps_1()
        {
            int j = Cadenceur.T_Simul.Valeur;
            if (m_Ind_occ[j] == 1 && m_Ind_occ[j - 1] == 0)
                if (m_Psys_ch > m_Seuil_Chaud || m_Psys_fr < m_Seuil_Froid)
                {
                    m_W_vent_loc = m_P_VCV_mv;
                    m_Q_m_recirc = m_Q_v_recirc_mv * m_Rho_Int;
                }
                else
                {
                    m_W_vent_loc = m_P_VCV_pv;
                    m_Q_m_recirc = m_Q_v_recirc_pv * m_Rho_Int;
                }
        }

        /// <summary>
        /// With I_spv set and heat power equal to cold power, no air is recirculated but the spv
        /// power is still drawn. Otherwise, crossing either threshold selects mv over pv.
        /// </summary>
        private void Calcul_Conso_Vent_Locaux_automatique_sonde_integree()
        {
            if (m_I_spv && (m_Psys_ch - m_Psys_fr) == 0)
            {
                m_Q_m_recirc = 0;
                m_W_vent_loc = m_P_VCV_spv;
            }
            else if (m_Psys_ch > m_Seuil_Chaud || m_Psys_fr < m_Seuil_Froid)
            {
                m_Q_m_recirc = m_Q_v_recirc_mv * m_Rho_Int;
                m_W_vent_loc = m_P_VCV_mv;
            }
            else
            {
                m_W_vent_loc = m_P_VCV_pv;
                m_Q_m_recirc = m_Q_v_recirc_pv * m_Rho_Int;
            }
        }

        /// <summary>
        /// Equal heat and cold power switches the fan fully off; otherwise the mv or pv choice is
        /// the same as in the integrated-sensor mode.
        /// </summary>
        private void Calcul_Conso_Vent_Locaux_automatique_sonde_déportée()
        {
            if ((m_Psys_ch - m_Psys_fr) == 0)
            {
                m_Q_m_recirc = 0;
                m_W_vent_loc = 0;
            }
            else if (m_Psys_ch > m_Seuil_Chaud || m_Psys_fr < m_Seuil_Froid)
            {
                m_Q_m_recirc = m_Q_v_recirc_mv * m_Rho_Int;
                m_W_vent_loc = m_P_VCV_mv;
            }
            else
            {
                m_W_vent_loc = m_P_VCV_pv;
                m_Q_m_recirc = m_Q_v_recirc_pv * m_Rho_Int;
            }
        }

        /// <summary>
        /// Example: FB_batt 0.8 and flow 0.5 give 0.4; with Temp_air_moy 26 and Psys_fr −2012, 26 −
        /// 2012/(1006×0.4) = 21, and the Max against a Theta_batt_dim of 12 keeps 21. A zero
        /// effective flow keeps Theta_batt_dim and skips the division.
        /// </summary>
        private void Calcul_Debit_Recirc_Eff_Debit_Eau_Regul_Progressive()
        {
            m_Q_m_recirc_Eff = m_FB_batt * m_Q_m_recirc;
            if (m_Q_m_recirc_Eff == 0)
            {
                m_Theta_batt = m_Theta_batt_dim;
            }
            else
            {
                m_Theta_batt = Math.Max(m_Theta_batt_dim, m_Temp_air_moy + (m_Psys_fr / (1006 * m_Q_m_recirc_Eff)));
            }
        }

        /// <summary>
        /// Battery held at Theta_batt_dim and the flow derived from Psys_fr, ignoring m_Q_m_recirc.
        /// Example: Temp_air_moy 26, Theta_batt_dim 12 and Psys_fr −2012 give 2012/(1006×14) ≈
        /// 0.143. Equal temperatures make the denominator 0.
        /// </summary>
        private void Calcul_Debit_Recirc_Eff_Autre_Cas()
        {
            m_Theta_batt = m_Theta_batt_dim;
            m_Q_m_recirc_Eff = (-m_Psys_fr / (1006 * (m_Temp_air_moy - m_Theta_batt)));
        }

        /// <summary>
        /// Relative humidity is fixed at 100, so the result is 10⁻³ × exp(18.8161 −
        /// 4110.34/(Theta_batt + 235)). Example: Theta_batt 12 gives exp(2.175) ≈ 8.80, so W_sat ≈
        /// 0.0088.
        /// </summary>
        private void Calcul_Humidite_Specifique_Saturation()
        {
            double lHr = 100;
            m_W_sat = Math.Pow(10, -3) * lHr / 100 * Math.Exp(18.8161 - 4110.34 / (m_Theta_batt + 235));
        }

        /// <summary>
        /// Order matters: the consumption step sets m_Q_m_recirc and m_Psys_fr, which the battery
        /// step reads, and the battery step sets m_Theta_batt, which the humidity step reads.
        /// </summary>
        public void Run()
        {
            Calcul_Conso_Vent_Locaux();
            m_Phi_Vent_loc_vc = m_W_vent_loc;
            m_Calcul_Debit_Recirc_Eff_Et_Temperature();
            Calcul_Humidite_Specifique_Saturation();

        }

        /// <summary>
        /// Records only W_vent_loc, at the index of the current simulation step.
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            int j = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Ventilateur_Local.O_Phi_Vent_loc[j] = m_W_vent_loc;

        }


    }

    /// <summary>
    /// Holds fans through their interface; both totals are plain sums and are 0 when the collection
    /// is empty.
    /// </summary>
    internal class COMETH_Ventilateur_Local_Collection : COMETH_Collection_Base<IMoteur_Ventilateur_Local>, IMoteur_Ventilateur_Local_Collection
    {
        public COMETH_Ventilateur_Local_Collection() : base()
        { }
        public double Phi_Vent_Loc_vc
        {
            get
            {
                double lResult = 0;

                foreach (IMoteur_Ventilateur_Local aVentilateur_Local in this)
                    lResult += aVentilateur_Local.Phi_Vent_loc_vc;

                return lResult;
            }
        }
        public double W_vent_loc
        {
            get
            {
                double lResult = 0;

                foreach (IMoteur_Ventilateur_Local aVentilateur_Local in this)
                    lResult += aVentilateur_Local.W_vent_loc;

                return lResult;
            }
        }

        /// <summary>
        /// Runs each fan once in enumeration order; a fan's Run reads only its own state and its
        /// linked emitters.
        /// </summary>
        public void Run()
        {
            foreach (IMoteur_Ventilateur_Local aVentilateur_Local in this)
                aVentilateur_Local.Run();
        }
    }
}
