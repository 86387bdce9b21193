using GARTARA_Data;
using RE2020.Extensions;
using System;
using System.ComponentModel.Composition;

namespace COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques
{
    /// <summary>
    /// Classe regroupant les données de sortie de la ventilation mecanique
    /// </summary>
    public class COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia : COMETH_Data_Sortie_Ventilation_Mecanique
    {

        #region données fournies par EQ_VM_Zone_AT

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.m_i_relance
        /// </summary>
        [GARTARA_Data_Property(Title = "m_i_relance", Unit = "-")]
        public bool[] m_i_relance { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.m_i_besoins_ch
        /// </summary>
        [GARTARA_Data_Property(Title = "m_i_besoins_ch", Unit = "-")]
        public bool[] m_i_besoins_ch { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.m_i_besoins_fr
        /// </summary>
        [GARTARA_Data_Property(Title = "m_i_besoins_fr", Unit = "-")]
        public bool[] m_i_besoins_fr { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Aut_adiab
        /// </summary>
        [GARTARA_Data_Property(Title = "Aut_adiab", Unit = "-")]
        public int[] Aut_adiab { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.T_AN
        /// </summary>
        [GARTARA_Data_Property(Title = "Température d'air neuf", Unit = "°C")]
        public double[] T_AN { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_souf_cond_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_souf_cond_tot", Unit = "-")]
        public double[] Qm_souf_cond_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_souf_spec_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_souf_spec_tot", Unit = "-")]
        public double[] Qm_souf_spec_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_air_neuf_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_air_neuf_tot", Unit = "-")]
        public double[] Qm_air_neuf_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.m_Taux_AN
        /// </summary>
        [GARTARA_Data_Property(Title = "m_Taux_AN", Unit = "-")]
        public double[] m_Taux_AN { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_rep_cond_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_rep_cond_tot", Unit = "-")]
        public double[] Qm_rep_cond_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_rep_spec_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_rep_spec_tot", Unit = "-")]
        public double[] Qm_rep_spec_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_air_extrait
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_air_extrait", Unit = "-")]
        public double[] Qm_air_extrait { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Pvent_rep
        /// </summary>
        [GARTARA_Data_Property(Title = "Pvent_rep", Unit = "-")]
        public double[] Pvent_rep { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Pvent_souf
        /// </summary>
        [GARTARA_Data_Property(Title = "Pvent_souf", Unit = "-")]
        public double[] Pvent_souf { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_1_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_1_tot", Unit = "°C")]
        public double[] Theta_extr_1_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_2_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_2_tot", Unit = "°C")]
        public double[] Theta_extr_2_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_3_tot
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_3_tot", Unit = "°C")]
        public double[] Theta_extr_3_tot { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_1
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_1", Unit = "-")]
        public double[] W_extr_1 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_2
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_2", Unit = "-")]
        public double[] W_extr_2 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_3
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_3", Unit = "-")]
        public double[] W_extr_3 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_eau_pompe_ete
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_eau_pompe_ete", Unit = "-")]
        public double[] Qm_eau_pompe_ete { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Activation_Bypass
        /// </summary>
        [GARTARA_Data_Property(Title = "Activation_Bypass", Unit = "-")]
        public double[] Activation_Bypass { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Efficacite_Echangeur
        /// </summary>
        [GARTARA_Data_Property(Title = "Efficacite_Echangeur", Unit = "-")]
        public double[] Efficacite_Echangeur { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_ag
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_ag", Unit = "-")]
        public double[] Theta_souf_ag { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_ag
        /// </summary>
        [GARTARA_Data_Property(Title = "W_ag", Unit = "-")]
        public double[] W_ag { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_1
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_1", Unit = "-")]
        public double[] Theta_souf_1 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_mel
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_mel", Unit = "-")]
        public double[] Theta_souf_mel { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_2
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_2", Unit = "-")]
        public double[] Theta_souf_2 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_3
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_3", Unit = "-")]
        public double[] Theta_souf_3 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_1
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_1", Unit = "-")]
        public double[] W_souf_1 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_mel
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_mel", Unit = "-")]
        public double[] W_souf_mel { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_2
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_2", Unit = "-")]
        public double[] W_souf_2 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_3
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_3", Unit = "-")]
        public double[] W_souf_3 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Q_HR
        /// </summary>
        [GARTARA_Data_Property(Title = "Q_HR", Unit = "-")]
        public double[] Q_HR { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Q_prechaud
        /// </summary>
        [GARTARA_Data_Property(Title = "Q_prechaud", Unit = "-")]
        public double[] Q_prechaud { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Q_prefroid
        /// </summary>
        [GARTARA_Data_Property(Title = "Q_prefroid", Unit = "-")]
        public double[] Q_prefroid { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_vent
        /// </summary>
        [GARTARA_Data_Property(Title = "W_vent", Unit = "-")]
        public double[] W_vent { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_aux_adiab
        /// </summary>
        [GARTARA_Data_Property(Title = "W_aux_adiab", Unit = "-")]
        public double[] W_aux_adiab { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.IsPartieII
        /// </summary>
        [GARTARA_Data_Property(Title = "IsPartieII", Unit = "-")]
        public bool[] IsPartieII { get; set; }

        #endregion

        #region données fournies par EQ_VM_Zone_AT_2

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.T_AN_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "T_AN_recalc", Unit = "°C")]
        public double[] T_AN_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.P_ZN_h
        /// </summary>
        [GARTARA_Data_Property(Title = "P_ZN_h", Unit = "-")]
        public double[] P_ZN_h { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Sum_Qsys_ch
        /// </summary>
        [GARTARA_Data_Property(Title = "Sum_Qsys_ch", Unit = "-")]
        public double[] Sum_Qsys_ch { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Sum_Qsys_fr
        /// </summary>
        [GARTARA_Data_Property(Title = "Sum_Qsys_fr", Unit = "-")]
        public double[] Sum_Qsys_fr { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.isReport_ch_h_1
        /// </summary>
        [GARTARA_Data_Property(Title = "isReport_ch_h_1", Unit = "-")]
        public bool[] isReport_ch_h_1 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.isReport_fr_h_1
        /// </summary>
        [GARTARA_Data_Property(Title = "isReport_fr_h_1", Unit = "-")]
        public bool[] isReport_fr_h_1 { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_bouches
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_bouches", Unit = "-")]
        public double[] Theta_souf_bouches { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Tau_CH_FR
        /// </summary>
        [GARTARA_Data_Property(Title = "Tau_CH_FR", Unit = "-")]
        public double[] Tau_CH_FR { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_souf_cond_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_souf_cond_tot_recalc", Unit = "-")]
        public double[] Qm_souf_cond_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_souf_spec_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_souf_spec_tot_recalc", Unit = "-")]
        public double[] Qm_souf_spec_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_air_neuf_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_air_neuf_tot_recalc", Unit = "-")]
        public double[] Qm_air_neuf_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.m_Taux_AN_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "m_Taux_AN_recalc", Unit = "-")]
        public double[] m_Taux_AN_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_rep_cond_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_rep_cond_tot_recalc", Unit = "-")]
        public double[] Qm_rep_cond_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_rep_spec_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_rep_spec_tot_recalc", Unit = "-")]
        public double[] Qm_rep_spec_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_air_extrait_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_air_extrait_recalc", Unit = "-")]
        public double[] Qm_air_extrait_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Pvent_rep_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Pvent_rep_recalc", Unit = "-")]
        public double[] Pvent_rep_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Pvent_souf_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Pvent_souf_recalc", Unit = "-")]
        public double[] Pvent_souf_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_1_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_1_tot_recalc", Unit = "°C")]
        public double[] Theta_extr_1_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_2_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_2_tot_recalc", Unit = "°C")]
        public double[] Theta_extr_2_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_extr_3_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_extr_3_tot_recalc", Unit = "°C")]
        public double[] Theta_extr_3_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_1_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_1_recalc", Unit = "-")]
        public double[] W_extr_1_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_2_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_2_recalc", Unit = "-")]
        public double[] W_extr_2_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_extr_3_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_extr_3_recalc", Unit = "-")]
        public double[] W_extr_3_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qm_eau_pompe_ete_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Qm_eau_pompe_ete_recalc", Unit = "-")]
        public double[] Qm_eau_pompe_ete_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Efficacite_Echangeur_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Efficacite_Echangeur_recalc", Unit = "-")]
        public double[] Efficacite_Echangeur_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_ag_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_ag_recalc", Unit = "-")]
        public double[] Theta_souf_ag_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_ag_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_ag_recalc", Unit = "-")]
        public double[] W_ag_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_1_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_1_recalc", Unit = "-")]
        public double[] Theta_souf_1_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_mel_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_mel_recalc", Unit = "-")]
        public double[] Theta_souf_mel_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_2_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_2_recalc", Unit = "-")]
        public double[] Theta_souf_2_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_1_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_1_recalc", Unit = "-")]
        public double[] W_souf_1_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_mel_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_mel_recalc", Unit = "-")]
        public double[] W_souf_mel_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_souf_2_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_souf_2_recalc", Unit = "-")]
        public double[] W_souf_2_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_souf_CH_FR
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_souf_CH_FR", Unit = "-")]
        public double[] Theta_souf_CH_FR { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Q_chaud_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Q_chaud_recalc", Unit = "-")]
        public double[] Q_chaud_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Qsys_lat_fr
        /// </summary>
        [GARTARA_Data_Property(Title = "Qsys_lat_fr", Unit = "-")]
        public double[] Qsys_lat_fr { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Q_froid_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Q_froid_recalc", Unit = "-")]
        public double[] Q_froid_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.Theta_air_souffle_tot_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "Theta_air_souffle_tot_recalc", Unit = "-")]
        public double[] Theta_air_souffle_tot_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_vent_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_vent_recalc", Unit = "-")]
        public double[] W_vent_recalc { get; set; }

        /// <summary>
        /// Own property | Analogue to old array: COMETH_Env.W_aux_adiab_recalc
        /// </summary>
        [GARTARA_Data_Property(Title = "W_aux_adiab_recalc", Unit = "-")]
        public double[] W_aux_adiab_recalc { get; set; }

        #endregion

        /// <summary>
        /// Unlike the other arrays, this one holds no simulated quantity. The constructor fills
        /// every entry with the same constant, and nothing shown here writes any other value. It
        /// has the same length as the hourly arrays.
        /// </summary>
        [GARTARA_Data_Property(Title = "Regarder les paramètres de gauche", Unit = "-")]
        public int[] Separateur_colonne_csv { get; set; }



        /// <summary>
        /// This is a single value for the whole run, not a per-hour array. It is a plain public
        /// field without the GARTARA_Data_Property attribute, and it starts at 0.
        /// </summary>
        public double Cef_ven_souf_recalc_annuel = 0;

        /// <summary>
        /// This is a single scalar, not an hourly array, and it starts at 0. Nothing in this class
        /// changes it.
        /// </summary>
        public double Q_recup_echangeur_ventil = 0;

        /// <summary>
        /// This is a run-wide scalar that starts at 0, like the other two fields above. Nothing in
        /// this class writes to it.
        /// </summary>
        public double Q_recup_echangeur_ventil_recalc_annuel = 0;

        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia() : base()
        {
            // The handler runs at the end of every simulated hour. The event keeps a reference to
            // this instance for as long as the subscription exists, and no unsubscribe appears
            // here. The subscription is made before the arrays are allocated, so a handler that
            // touched them could only run safely once construction had finished.
            Cadenceur.OnEndHour += Injecte_Data_Sortie_Ventil_Meca_Extension;

            // The length is read once, at construction. Every hourly array below gets this same
            // length, so one index addresses the same hour in all of them. If Duree_Simul changed
            // after construction, these arrays would not follow it. A zero duration gives empty
            // arrays, and the fill loop below then does nothing.
            int Taille_Tableau = Cadenceur.Duree_Simul.Valeur;

            // These allocations set no explicit initial values. The bool arrays therefore start as
            // false and the int and double arrays start as 0. An hour that is never written reads
            // as 0 or false, which looks the same as a real zero result. The naturally ventilated
            // hybrid output instead starts some of its arrays at NaN.
            m_i_relance = new bool[Taille_Tableau];
            m_i_besoins_ch = new bool[Taille_Tableau];
            m_i_besoins_fr = new bool[Taille_Tableau];
            Aut_adiab = new int[Taille_Tableau];
            T_AN = new double[Taille_Tableau];
            Qm_souf_cond_tot = new double[Taille_Tableau];
            Qm_souf_spec_tot = new double[Taille_Tableau];
            Qm_air_neuf_tot = new double[Taille_Tableau];
            m_Taux_AN = new double[Taille_Tableau];
            Qm_rep_cond_tot = new double[Taille_Tableau];
            Qm_rep_spec_tot = new double[Taille_Tableau];
            Qm_air_extrait = new double[Taille_Tableau];
            Pvent_rep = new double[Taille_Tableau];
            Pvent_souf = new double[Taille_Tableau];
            Theta_extr_1_tot = new double[Taille_Tableau];
            Theta_extr_2_tot = new double[Taille_Tableau];
            Theta_extr_3_tot = new double[Taille_Tableau];
            W_extr_1 = new double[Taille_Tableau];
            W_extr_2 = new double[Taille_Tableau];
            W_extr_3 = new double[Taille_Tableau];
            Qm_eau_pompe_ete = new double[Taille_Tableau];
            Activation_Bypass = new double[Taille_Tableau];
            Efficacite_Echangeur = new double[Taille_Tableau];
            Theta_souf_ag = new double[Taille_Tableau];
            W_ag = new double[Taille_Tableau];
            Theta_souf_1 = new double[Taille_Tableau];
            Theta_souf_mel = new double[Taille_Tableau];
            Theta_souf_2 = new double[Taille_Tableau];
            Theta_souf_3 = new double[Taille_Tableau];
            W_souf_1 = new double[Taille_Tableau];
            W_souf_mel = new double[Taille_Tableau];
            W_souf_2 = new double[Taille_Tableau];
            W_souf_3 = new double[Taille_Tableau];
            Q_HR = new double[Taille_Tableau];
            Q_prechaud = new double[Taille_Tableau];
            Q_prefroid = new double[Taille_Tableau];
            W_vent = new double[Taille_Tableau];
            W_aux_adiab = new double[Taille_Tableau];
            IsPartieII = new bool[Taille_Tableau];
            // From here on come the arrays of the EQ_VM_Zone_AT_2 group. They use the same length
            // and the same default zeros as the first group. Several of them mirror a first-group
            // array under a _recalc suffix, so a new array in either group needs an allocation
            // here as well. Otherwise its property stays null, and any write to it throws.
            T_AN_recalc = new double[Taille_Tableau];
            P_ZN_h = new double[Taille_Tableau];
            Sum_Qsys_ch = new double[Taille_Tableau];
            Sum_Qsys_fr = new double[Taille_Tableau];
            isReport_ch_h_1 = new bool[Taille_Tableau];
            isReport_fr_h_1 = new bool[Taille_Tableau];
            Theta_souf_bouches = new double[Taille_Tableau];
            Tau_CH_FR = new double[Taille_Tableau];
            Qm_souf_cond_tot_recalc = new double[Taille_Tableau];
            Qm_souf_spec_tot_recalc = new double[Taille_Tableau];
            Qm_air_neuf_tot_recalc = new double[Taille_Tableau];
            m_Taux_AN_recalc = new double[Taille_Tableau];
            Qm_rep_cond_tot_recalc = new double[Taille_Tableau];
            Qm_rep_spec_tot_recalc = new double[Taille_Tableau];
            Qm_air_extrait_recalc = new double[Taille_Tableau];
            Pvent_rep_recalc = new double[Taille_Tableau];
            Pvent_souf_recalc = new double[Taille_Tableau];
            Theta_extr_1_tot_recalc = new double[Taille_Tableau];
            Theta_extr_2_tot_recalc = new double[Taille_Tableau];
            Theta_extr_3_tot_recalc = new double[Taille_Tableau];
            W_extr_1_recalc = new double[Taille_Tableau];
            W_extr_2_recalc = new double[Taille_Tableau];
            W_extr_3_recalc = new double[Taille_Tableau];
            Qm_eau_pompe_ete_recalc = new double[Taille_Tableau];
            Efficacite_Echangeur_recalc = new double[Taille_Tableau];
            Theta_souf_ag_recalc = new double[Taille_Tableau];
            W_ag_recalc = new double[Taille_Tableau];
            Theta_souf_1_recalc = new double[Taille_Tableau];
            Theta_souf_mel_recalc = new double[Taille_Tableau];
            Theta_souf_2_recalc = new double[Taille_Tableau];
            W_souf_1_recalc = new double[Taille_Tableau];
            W_souf_mel_recalc = new double[Taille_Tableau];
            W_souf_2_recalc = new double[Taille_Tableau];
            Theta_souf_CH_FR = new double[Taille_Tableau];
            Q_chaud_recalc = new double[Taille_Tableau];
            Qsys_lat_fr = new double[Taille_Tableau];
            Q_froid_recalc = new double[Taille_Tableau];
            Theta_air_souffle_tot_recalc = new double[Taille_Tableau];
            W_vent_recalc = new double[Taille_Tableau];
            W_aux_adiab_recalc = new double[Taille_Tableau];
            Separateur_colonne_csv = new int[Taille_Tableau];
            // This is the only array given an explicit initial value. Every entry gets the same
            // constant, so the column is identical across all hours.
            for (int i = 0; i < Taille_Tableau; i++)
            {
                Separateur_colonne_csv[i] = 99999999;
            }
        }

        #region Infos Ventilation Extension

        /// <summary>
        /// This handler is called through the OnEndHour subscription made in the constructor. The
        /// sender and event arguments are not used. The guard relies on
        /// IsAssociatedToVentilationMecaniqueExtension from the base class, so objects not linked
        /// to an extension are left untouched at the end of each hour.
        /// </summary>
        void Injecte_Data_Sortie_Ventil_Meca_Extension(object sender, EventArgs e)
        {
            if (IsAssociatedToVentilationMecaniqueExtension)
            { 
            }
        }
        #endregion
    }
}
