/*
 * Simulates an air-handling unit serving its zone's supply and extract ventilation items,
 * optionally through one climatic or hydraulic well. Init reads and checks inputs when
 * Cadenceur.Htsmd.Valeur is 0, then sets hourly flags and air mass flows and passes the fresh-air
 * flow to the well. Run follows the air through fans, ducts, exchanger, mixing box and coils, and
 * splits electricity among the items. When Is_Partie_II holds for Generale or DAC units, the Part
 * II methods redo this at active flow into _recalc fields to get loads. Fields carry all state, so
 * Init, Run and Part II must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;
using COMETH.Data.Entree.Bat;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using System.Resources;
using COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ven.Puits_Hydraulique;
using RE2020.Entree.Ven;
using COMETH.Exceptions;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// The fields hold one hour's chain of air states along the air path. The extract values _1, _2
    /// and _3 are after the ducts, after the extract fan and after extract humidification. The
    /// supply values _1, mel, _2 and _3 are after the exchanger, after the mixing box, after the
    /// supply fan and after treatment. Names ending in _recalc hold the Part II version of the same
    /// quantity.
    /// </summary>
    internal class COMETH_Ventilation_Mecanique_Lorvolia : COMETH_Ventilation_Mecanique
    {
        #region Membres

        /// <summary>
        /// Assigned only for DAC and DAV inputs; for a plain double-flux input it keeps the enum
        /// default. It decides the fresh-air flow once T_AN reaches m_T_ENF. A_temperature_fixe
        /// keeps the minimum flow. Any other value gives the full supply flow whenever T_AN is
        /// below the group temperature.
        /// </summary>
        protected E_Type_Regulation m_Type_Regul_AN;

        protected double m_C_air_repris;
        protected double bc;

        #region Constantes de classe

        /// <summary>
        /// Heat capacity used on the extract side to turn added humidity into a temperature drop.
        /// The supply-side steps use the Cpa property instead, which has the same value.
        /// </summary>
        protected const double m_Ca = 1006d;
        /// <summary>
        /// Divisor that turns the nominal coil temperature rise or drop in
        /// Prepro_Calculs_Prealables_VMC into E_batt_ch and E_batt_fr.
        /// </summary>
        protected const double m_Theta_ref = 20d;
        /// <summary>
        /// Density given to every supply item's Rho_air_souffle entry at the hour where
        /// Cadenceur.Htsmd.Valeur is 0, before Calcul_Temperature_Air_Souffle_Locaux_Partie_I has
        /// computed one. The density formula 351.6 / (273 + 20) gives the same 1.2.
        /// </summary>
        protected const double m_Rho_ref = 1.2d;
        protected const double m_Epsilon_util_max = 0.5d;
        protected const double m_dP = 80d;
        /// <summary>
        /// Multiplies a humidity change to give a latent energy, or, divided by m_Ca or Cpa, a
        /// temperature change. Adding 0.001 to W lowers the air by 2.501e6 / 1006 × 0.001 ≈ 2.49
        /// °C. On 1 kg/s of air the same gain costs about 2501 W in Q_HR.
        /// </summary>
        protected const double m_L = 2.501e6;
        /// <summary>
        /// Share of fan power that heats the air stream: a 500 W supply fan on 1 kg/s adds 0.8 ×
        /// 500 / (1006 × 1) ≈ 0.40 °C. The same factor scales the entered exchanger efficiency when
        /// no certificate exists.
        /// </summary>
        protected const double m_Rendement_el_vent = 0.8d;

        #endregion

        #region Variables intermédiaires

        /// <summary>
        /// Counts consecutive Part II cooling hours whose supply temperature is below Theta_dim_fr
        /// + 2. The _h_1 copy carries the count to the next call, and a count above 6 stops the
        /// simulation with an exception.
        /// </summary>
        int m_Nbsousdim_DAV_Fr;
        int m_Nbsousdim_DAV_Fr_h_1;

        /// <summary>
        /// Same count for Part II heating hours whose supply temperature exceeds 60 °C. It only
        /// moves in hours where the heating branch runs, so other hours neither reset it nor
        /// increase it.
        /// </summary>
        int m_Nbsousdim_DAV_Ch;
        int m_Nbsousdim_DAV_Ch_h_1;

        /// <summary>
        /// Energie électrique corrigée pour l'eau de batterie chaude à 40 - 35
        /// Consommation spécifique d'électricité de la batterie à eau pour la saison chauffage dans les conditions de référence
        /// </summary>
        public double E_batt_ch { get; set; }

        /// <summary>
        /// Energie électrique corrigée pour l'eau de batterie chaude à 7 - 12
        /// Consommation spécifique d'électricité de la batterie à eau pour la saison de refroidissement dans les conditions de référence
        /// </summary>
        public double E_batt_fr { get; set; }

        #endregion

        #endregion

        #region Données Générales

        /// <summary>
        /// Set once by the constructor. Prepro_Data_VMC casts it to
        /// COMETH_Data_Ventilation_Mecanique without a check, so any other implementation makes
        /// that cast throw. It then copies fields from whichever of the three unit interfaces the
        /// input implements.
        /// </summary>
        protected ICOMETH_Data_Ventilation_Mecanique IData_Entree { get; }

        /// <summary>
        /// Type_Ventilation_Mecanique : Type de ventilation mécanique (simple flux, etc.)
        /// </summary>
        public RT_Type_Ven_Meca Type_Ventilation_Mecanique { get; set; }

        /// <summary>
        /// Type de surventilation d'été : Non : Pas de surventilation d'été ; Puits : Surventilation d'été des bouches VMC synchronisée au fonctionnement du puits climatique et/ou hydraulique; Minterieur : Utilisation de la méthode Minterieur (surventilation induite par les occupants).
        /// </summary>
        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }

        /// <summary>
        /// Type_eff_echangeur : Type de saisie de l'efficacité de l'échangeur (forfaitaire ou efficacité des canalisations).
        /// </summary>
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }

        /// <summary>
        /// Puissance de la batterie de chauffage  à prendre en compte pour le dimensionnement de la batterie à eau 
        /// </summary>
        public double Pch { get; set; }

        /// <summary>
        /// Puissance de la batterie de refroidissement à prendre en compte pour le dimensionnement de la batterie à eau  
        /// </summary>
        public double Pfr { get; set; }

        /// <summary>
        /// Set by Prepro_Tests_Coherence_VMC to the single well that lists this unit. It stays null
        /// when there is none, and Init and Run_PartieII_Init test for null before pushing the air
        /// flow to it.
        /// </summary>
        protected COMETH_Puits_Climatique m_COMETH_Puits_Climatique_connecte { get; set; }
        protected COMETH_Puits_Hydraulique m_COMETH_Puits_Hydraulique_connecte { get; set; }

        #endregion

        #region Données de calcul

        /// <summary>
        /// Air sent out on the rejection side after part of the extract stream has been
        /// recirculated in the mixing box. It carries the same negative sign as the extract flows.
        /// </summary>
        protected double Qm_air_extrait { get; set; }
        protected double Qm_eau_pompe_ete { get; set; }
        protected double Qm_eau_pompe_hiver { get; set; }
        /// <summary>
        /// 1 when adiabatic or evaporative treatment may run this hour, else 0. It is computed
        /// before the flows because the DAC flow modulation and the fresh-air rule both test it.
        /// </summary>
        protected int Aut_adiab { get; set; }
        /// <summary>
        /// Heating and cooling permissions copied from the connected groups. Each group overwrites
        /// them in turn, so the last group in Groupes_connectes decides; with no group they keep
        /// their previous values.
        /// </summary>
        public int m_Aut_ch { get; set; }
        public int m_Aut_fr { get; set; }
        /// <summary>
        /// Theta_i_base and the two deltas below build the four group-temperature thresholds of the
        /// DAC flow modulation. Theta_i_base alone is also the threshold for the adiabatic
        /// permission.
        /// </summary>
        protected double Theta_i_base { get; set; }
        private double Delta_Theta_i_1 { get; set; }
        private double Delta_Theta_i_2 { get; set; }
        /// <summary>
        /// Temperature of the fresh air entering the unit: the outdoor temperature, the climatic
        /// well outlet, or outdoor air corrected by the hydraulic well coil.
        /// </summary>
        protected double T_AN { get; set; }
        /// <summary>
        /// Lower and upper T_AN bounds of the fresh-air modulation. The interpolation branch
        /// requires m_T_ENC &lt; T_AN &lt; m_T_ENF, so equal bounds never reach its division.
        /// </summary>
        private double m_T_ENC { get; set; }
        private double m_T_ENF { get; set; }
        /// <summary>
        /// Fresh-air share of the conditioned supply flow; it is 0 when that flow is 0.
        /// </summary>
        protected double m_Taux_AN { get; set; }
        private double Rho_AN { get; set; }

        /// <summary>
        /// Puits connecté : 0 = pas de puits, 1 = puits climatique, 2 = puits hydraulique
        /// </summary>
        private int naturePuitConnecte { get; set; }

        protected double Pvent_rep { get; set; }
        protected double Pvent_souf { get; set; }
        /// <summary>
        /// m_i_vent as it was in the previous hour. It is copied before m_i_vent is recomputed, so
        /// the active-mode test can ask whether the unit was unoccupied last hour.
        /// </summary>
        protected int m_i_vent_1 { get; set; }
        protected bool m_i_relance { get; set; }
        protected bool m_i_besoins_ch { get; set; }
        protected bool m_i_besoins_fr { get; set; }
        /// <summary>
        /// Position of this hour's DAC extract and supply flows between the ZN and CH totals, fed
        /// to the fan power polynomial.
        /// </summary>
        protected double R_rep_h { get; set; }
        protected double R_souf_h { get; set; }
        protected double Theta_extr_1_tot { get; set; }
        protected double Theta_extr_2_tot { get; set; }
        protected double Theta_extr_3_tot { get; set; }
        protected double W_extr_1 { get; set; }
        protected double W_extr_2 { get; set; }
        protected double W_extr_3 { get; set; }
        protected double W_extr_hum { get; set; }
        /// <summary>
        /// Holds 0 or 1 as a double. It is only written when Is_ByPass is true, so a unit without a
        /// bypass keeps its initial 0.
        /// </summary>
        protected double Activation_Bypass { get; set; }
        protected double Efficacite_Echangeur { get; set; }
        protected double W_ech { get; set; }
        protected double Theta_souf_1 { get; set; }
        protected double Theta_souf_2 { get; set; }
        protected double Theta_air_rejete { get; set; }
        protected double W_souf_1 { get; set; }
        protected double W_souf_2 { get; set; }
        protected double Theta_souf_mel { get; set; }
        protected double W_souf_mel { get; set; }
        protected double Tau_CH_FR { get; set; }
        protected double Theta_souf_prechaud { get; set; }
        protected double Theta_cons_prechaud { get; set; }
        protected double Theta_cons_prefroid { get; set; }
        protected double Theta_ex_prechaud { get; set; }
        protected double Theta_ex_prefroid { get; set; }
        public double Q_prechaud { get; set; }
        public double Q_prefroid { get; set; }
        protected double W_souf_3 { get; set; }
        protected double Theta_souf_3 { get; set; }
        protected double W_cons { get; set; }
        public double Q_HR { get; set; }
        protected double Theta_air_souffle_tot { get; set; }
        protected double W_air_souffle_tot { get; set; }
        protected double W_vent { get; set; }
        protected double W_aux_adiab { get; set; }
        protected double W_aux_chaudHR { get; set; }
        protected double Theta_souf_ag { get; set; }
        public double W_ag { get; set; }
        public double conso_puit_hydraulique { get; set; }
        protected E_Type_Humidification_Ete Type_HR_Ete { get; set; }
        protected bool Is_Prechaud { get; set; }
        protected bool Is_Prefroid { get; set; }
        protected double Pvent_base_rep { get; set; }
        protected double Pvent_base_souf { get; set; }
        protected double Pvent_pointe_rep { get; set; }
        protected double Pvent_pointe_souf { get; set; }
        protected double Pvent_occ_rep { get; set; }
        protected double Pvent_inocc_rep { get; set; }
        protected double Pvent_occ_souf { get; set; }
        protected double Pvent_inocc_souf { get; set; }
        protected double Pvent_rep_ZN_occ { get; set; }
        protected double Pvent_rep_ZN_inocc { get; set; }
        protected double Pvent_rep_CH { get; set; }
        protected double Pvent_souf_ZN_occ { get; set; }
        protected double Pvent_souf_ZN_inocc { get; set; }
        protected double Pvent_souf_CH { get; set; }
        public double P_elec_ech { get; set; }
        protected bool Is_ByPass { get; set; }
        protected bool Is_Antigel { get; set; }
        protected E_Type_Humidification Type_Humidification { get; set; }
        protected bool Is_ChaudHR { get; set; }
        protected double Rendement_Humidificateur_Ete { get; set; }
        protected double Theta_dim_fr { get; set; }
        protected RT_Type_Echangeur_Ventilation Type_Echangeur { get; set; }
        private RT_Type_Echangeur_Detaille Type_Echangeur_Detaille { get; set; }
        private double T_ext_bp_hiver { get; set; }
        private double T_int_bp_hiver { get; set; }
        private double T_ext_bp_ete { get; set; }
        private double T_int_bp_ete { get; set; }
        private RT_Certificat_Efficacite_Echangeur Certificat_Efficacite_Echangeur { get; set; }
        public RT_Statut_Regulation_Antigel Statut_Regulation_Antigel { get; set; }
        /// <summary>
        /// Exhaust temperature limit used by the frost regulation. It starts from the input and is
        /// overwritten each hour by the antifreeze status with -5, 0 or 5; other statuses keep the
        /// entered value.
        /// </summary>
        public double T_sec_h_rep_LIM { get; set; }
        protected double Epsilon_t { get; set; }
        protected double UA { get; set; }
        /// <summary>
        /// True when Part II ran this hour. T_melange and the end-of-hour handler choose the
        /// _recalc values on this flag.
        /// </summary>
        protected bool IsPartieII { get; set; }
        protected double P_ZN_h { get; set; }
        protected double Qm_souf_cond_tot_recalc { get; set; }
        protected double Qm_souf_spec_tot_recalc { get; set; }
        protected double Qm_air_neuf_tot_recalc { get; set; }
        protected double Qm_air_neuf_tot_min_recalc { get; set; }
        protected double m_Taux_AN_recalc { get; set; }
        protected double Qm_rep_cond_tot_recalc { get; set; }
        protected double Qm_rep_spec_tot_recalc { get; set; }
        protected double Qm_air_extrait_recalc { get; set; }
        protected double Pvent_rep_recalc { get; set; }
        protected double Pvent_souf_recalc { get; set; }
        protected double Theta_extr_1_tot_recalc { get; set; }
        protected double W_extr_1_recalc { get; set; }
        protected double Theta_extr_2_tot_recalc { get; set; }
        protected double W_extr_2_recalc { get; set; }
        protected double W_extr_hum_recalc { get; set; }
        protected double Theta_extr_3_tot_recalc { get; set; }
        protected double W_extr_3_recalc { get; set; }
        protected double Qm_eau_pompe_ete_recalc { get; set; }
        protected double Efficacite_Echangeur_recalc { get; set; }
        protected double W_ech_recalc { get; set; }
        protected double Theta_souf_ag_recalc { get; set; }
        protected double W_ag_recalc { get; set; }
        protected double Theta_souf_1_recalc { get; set; }
        protected double Theta_air_rejete_recalc { get; set; }
        protected double W_souf_1_recalc { get; set; }
        protected double Theta_souf_mel_recalc { get; set; }
        protected double W_souf_mel_recalc { get; set; }
        protected double Theta_souf_2_recalc { get; set; }
        protected double W_souf_2_recalc { get; set; }
        protected double Theta_souf_prechaud_recalc { get; set; }
        public double Q_chaud_recalc { get; set; }
        protected double W_souf_3_recalc { get; set; }
        protected double Theta_souf_3_recalc { get; set; }
        protected double Q_HR_recalc { get; set; }
        protected double Qm_eau_pompe_hiver_recalc { get; set; }
        public double Q_froid_recalc { get; set; }
        public double Qsys_lat_fr { get; set; }
        protected double Theta_air_souffle_tot_recalc { get; set; }
        protected double W_air_souffle_tot_recalc { get; set; }
        /// <summary>
        /// Sums of the supply items' Qsys_ch and Qsys_fr, gathered by Is_Partie_II. A heating need
        /// is tested as &gt; 0 and a cooling need as &lt; 0.
        /// </summary>
        protected double Sum_Qsys_ch { get; set; }
        protected double Sum_Qsys_fr { get; set; }
        /// <summary>
        /// True when any supply item reports Is_Gen_report_Ch_h_1 or Is_Gen_report_Fr_h_1. It
        /// forces the matching Part II branch and, for DAC units, sets Tau_CH_FR to 1.
        /// </summary>
        protected bool isReport_ch_h_1 { get; set; }
        protected bool isReport_fr_h_1 { get; set; }
        /// <summary>
        /// Target supply temperature at the room outlets in Part II, from which the temperature at
        /// the unit outlet is worked back.
        /// </summary>
        protected double Theta_souf_bouches { get; set; }
        protected double Theta_hum_entree { get; set; }
        protected double W_hum_sortie { get; set; }
        protected double Theta_souf_CH_FR { get; set; }
        protected double W_souf_CH_FR { get; set; }
        protected double W_vent_recalc { get; set; }
        protected double W_aux_adiab_recalc { get; set; }
        protected double W_aux_chaudHR_recalc { get; set; }
        protected double T_AN_recalc { get; set; }
        protected double Activation_Bypass_recalc { get; set; }
        public double conso_puit_hydraulique_recalc { get; set; }

        #endregion

        #region Interface du système

        public override List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; set; }
        public override List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get; set; }
        public override ICOMETH_Data_Ventilation_Mecanique Data { get; set; }
        public override int Id_Et { get; set; }
        public override int[] Ivent { get; set; }
        public override double H_vent { get; set; }
        /// <summary>
        /// Get-only auto-properties like this one are never assigned in this class, so they read as
        /// the type's default of 0.
        /// </summary>
        public override double T_Extrait { get; }
        public override double Qm_Air_Extrait { get; }
        public override double T_air_int_moy { get; }

        public override double T_melange
        {
            get
            {
                if (IsPartieII)
                {
                    return Theta_souf_mel_recalc;
                }
                else
                {
                    return Theta_souf_mel;
                }
            }
        }

        public override int Aut_Ch { get; }
        public override int Aut_Fr { get; }
        public override double Q_Chaud { get; }
        public override double Q_Froid { get; }
        public override double Q_Chaud_Antigel { get; }
        public override double Q_Chaud_Humidificateur { get; }
        public override double Q_Chaud_Prechaud { get; }
        public override double B2nd { get; set; }
        public override int Aut_Fr_pro { get; }
        public override double Theta_op_act { get; }
        public override double Theta_op_desact { get; }
        public override double Q_recup_echangeur_ventil_recalc_annuel { get; set; }
        public override double Cef_ven_souf_recalc_annuel { get; set; }

        public override void Run_System()
        {
        }

        /// <summary>
        /// Returns the fixed value -999 rather than a computed temperature; W_air_out and
        /// T_air_in_Prev_Comp do the same.
        /// </summary>
        public override double T_air_out()
        {
            return -999d;
        }

        public override double W_air_out()
        {
            return -999d;
        }

        public override double T_air_in_Prev_Comp()
        {
            return -999d;
        }

        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
        }

        #endregion

        #region Données intermédiaires

        /// <summary>
        /// Filled by Prepro_Data_VMC with each group that holds at least one item wired to this
        /// unit, each group only once.
        /// </summary>
        protected COMETH_Groupe_Collection Groupes_connectes { get; set; } = new COMETH_Groupe_Collection();
        protected List<COMETH_Base_Ventilation_Mecanique> m_COMETH_Base_Ventilation_Mecanique_connectes { get; set; } = new List<COMETH_Base_Ventilation_Mecanique>();
        /// <summary>
        /// Items whose Index_Systeme_Mecanique equals this unit's Index. They receive the flows,
        /// temperatures and consumption shares computed here.
        /// </summary>
        protected List<COMETH_Ventil_Specifique_Base_Repris> Ventil_Specifique_Repris_connectes { get; set; } = new List<COMETH_Ventil_Specifique_Base_Repris>();
        public List<COMETH_Ventil_Specifique_Base_Souffle> Ventil_Specifique_Souffle_connectes { get; set; } = new List<COMETH_Ventil_Specifique_Base_Souffle>();
        /// <summary>
        /// True when at least one connected group is air-conditioned. It decides whether m_Aut_fr
        /// follows Aut_Fr_Eff and whether a precooling coil is allowed.
        /// </summary>
        protected bool isRelieGroupeClimatise { get; set; }


        /// <summary>
        /// Débit massique total de souf_cond  [Kg air/s] de l'h du pas de temps 
        /// </summary>
        protected double Qm_souf_cond_tot { get; set; }


        /// <summary>
        /// Débit massique total de souf_spec [Kg air/s] de l'h du pas de temps 
        /// </summary>
        protected double Qm_souf_spec_tot { get; set; }


        /// <summary>
        /// Débit massique total d'air neuf [Kg air/s] de l'h du pas de temps 
        /// </summary>
        protected double Qm_air_neuf_tot { get; set; }

        /// <summary>
        /// Débit massique total d'air neuf ( si DA = 0, le débit massique total d'air neuf est le plus petit entre le débit min et non le débit max [Kg air/s]  de l'h du pas de temps 
        /// </summary>
        protected double Qm_air_neuf_tot_min { get; set; }

        /// <summary>
        /// Per-item conditioned supply flow keyed by item Index and rewritten each hour. The DAC
        /// modulation reads the value stored in the previous hour before overwriting it, so the key
        /// must already be present.
        /// </summary>
        protected Dictionary<double, double> Qm_souf_cond { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Per-item supply flow after the leak share is removed, never below a small positive
        /// floor. It weights the consumption split and P_ZN_h.
        /// </summary>
        protected Dictionary<double, double> Qm_souf_spec { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Extract counterparts of the two supply dictionaries. Extract flows carry a negative
        /// sign, and the specific flow is held at or below a small negative cap.
        /// </summary>
        protected Dictionary<double, double> Qm_rep_cond { get; set; } = new Dictionary<double, double>();

        protected Dictionary<double, double> Qm_rep_spec { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Débit massique total de rep_cond  [Kg air/s] de l'h du pas de temps 
        /// </summary>
        protected double Qm_rep_cond_tot { get; set; }


        /// <summary>
        ///  Débit massique total de rep_spec [Kg air/s] de l'h du pas de temps 
        /// </summary>
        protected double Qm_rep_spec_tot { get; set; }

        /// <summary>
        /// Températures mesurées à h-1 heure au niveau du groupe  [°C] température consigne  pour la mesure et la régulation
        /// </summary>
        protected double Theta_groupe_h_1 { get; set; } = 18d;

        /// <summary>
        /// Températures mesurées à h-2 heure au niveau du groupe   température consigne  pour la mesure et la régulation
        /// </summary>
        protected double Theta_groupe_h_2 { get; set; } = 18d;

        /// <summary>
        /// indicateur d'occupation 
        /// </summary>
        protected int m_i_vent { get; set; } = 0;

        /// <summary>
        /// Températures de sortie d'air à l'extérieur de chaque entrée d'air
        /// </summary>
        protected Dictionary<double, double> Theta_extr_1 { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Efficacité de l'humidificateur d'eau en été
        /// A/ On prend deux conditions de référence pour les mesures en laboratoire pour la génération d'adiabatique : 28°C, humidité relative ambiant 45 % -- HR de sortie : 80% 
        /// B/ si l'humidification se fait anttérieurement à l'échangeur pour une température de 32°C HR 37 % l'humidité relative souhaité en sortie batterie d'humidification
        /// Dans les deux cas le calcul est identique
        /// Il faut vérifier que la température de rosée humide d'entrée de l'humidificateur est inférieure à la température de consigne HR calculée en sortie de l'humidificateur d'eau 
        /// Si on choisit la solution avec l'échangeur en aval l'échangeur peut dégrader la l'humidité de l'air
        /// </summary>
        protected double m_Efficacite_hum = 0.8;

        /// <summary>
        /// Températures de sortie d'air de chaque souffle  [°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> Theta_air_souffle { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Humidités spécifiques de sortie d'air de chaque souffle [°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> W_air_souffle { get; set; } = new Dictionary<double, double>();

        /// <summary>
        ///  masses volumiques d'air de chaque souffle [°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> Rho_air_souffle { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Taux de mélange entre l'air extérieur et l'air repris.
        /// </summary>
        protected double m_b = 1;

        /// <summary>
        /// Energie récupérée au niveau de l'échangeur (gratuit mais valeur non agrégée dans la conso) 
        /// </summary>
        public double Q_recup_echangeur_ventil = 0;

        #region Variables de recalcul

        /// <summary>
        /// Part II per-item flows, filled by the Part II flow steps and read by the Part II duct,
        /// heat and consumption steps.
        /// </summary>
        protected Dictionary<double, double> Qm_souf_cond_recalc { get; set; } = new Dictionary<double, double>();

        protected Dictionary<double, double> Qm_souf_spec_recalc { get; set; } = new Dictionary<double, double>();

        protected Dictionary<double, double> Qm_rep_cond_recalc { get; set; } = new Dictionary<double, double>();

        protected Dictionary<double, double> Qm_rep_spec_recalc { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Températures de sortie d'air de chaque entrée d'air[°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> Theta_extr_1_recalc { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Températures de sortie d'air de chaque souffle  [°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> Theta_air_souffle_recalc { get; set; } = new Dictionary<double, double>();

        /// <summary>
        /// Humidités spécifiques de sortie d'air de chaque souffle [°C] : e la première étape: la boite de mélange
        /// </summary>
        protected Dictionary<double, double> W_air_souffle_recalc { get; set; } = new Dictionary<double, double>();

        #endregion
        #region Variables Sortie de System

        /// <summary>
        /// Températures nominales de soufflage en chaud et en froid [°C]
        /// </summary>
        public double Theta_souf_nom_chaud { get; set; } = 25.0;
        /// <summary>
        /// Targets for the DAC supply outlet in Part II: heating starts at Theta_souf_nom_chaud and
        /// cooling is capped at Theta_souf_nom_froid. A DAV input replaces both defaults.
        /// </summary>
        public double Theta_souf_nom_froid { get; set; } = 15.0;

        #endregion
        #endregion Variables intermédiaires

        #region methods

        /// <summary>
        /// Subscribes Set_Data_OnEndHourExtra to the end-of-hour event and keeps the output object,
        /// which the handler casts back to the Lorvolia output type. All input reading waits until
        /// the first Init.
        /// </summary>
        public COMETH_Ventilation_Mecanique_Lorvolia(ICOMETH_Data_Ventilation_Mecanique aICOMETH_Data_Ventilation_Mecanique, COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia aData_Sortie_Ventilation_Mecanique_Lorvolia) : base(aData_Sortie_Ventilation_Mecanique_Lorvolia)
        {
            Cadenceur.OnEndHour += new System.EventHandler(Set_Data_OnEndHourExtra);
            m_Data_Ventilation_Mecanique_sortie = aData_Sortie_Ventilation_Mecanique_Lorvolia;
            IData_Entree = aICOMETH_Data_Ventilation_Mecanique;

        }
        /// <summary>
        /// Copies the unit settings into fields from the first interface the input matches, then
        /// wires the unit to its groups and items. The double-flux branch fills the occupied and
        /// unoccupied fan powers but no ZN or CH powers and no m_Type_Regul_AN. The DAC and DAV
        /// branches fill the ZN and CH powers and the regulation type. Only DAV reads the nominal
        /// supply temperatures, and it reads UA only from the concrete
        /// COMETH_Data_Centrale_Double_Flux_DAV class. An input matching no branch keeps all
        /// defaults.
        /// </summary>
        protected void Prepro_Data_VMC()
        {
            #region Récupération des valeurs de l'interface
            Type_Ventilation_Mecanique = ((COMETH_Data_Ventilation_Mecanique)IData_Entree).Type_Ventilation_Mecanique;

            // VMC Double Flux
            if (IData_Entree is ICOMETH_VMC_Double_Flux)
            {

                ICOMETH_VMC_Double_Flux icomethData = (ICOMETH_VMC_Double_Flux)IData_Entree;
                Synchro_Surventil_Puits = icomethData.Synchro_Surventil_Puits;
                Type_eff_echangeur = icomethData.Type_eff_echangeur;
                Pch = icomethData.Pch;
                Pfr = icomethData.Pfr;
                Type_HR_Ete = icomethData.Type_Humidification_Ete;
                Is_Prechaud = icomethData.Is_Prechaud;
                Is_Prefroid = icomethData.Is_Prefroid;
                Pvent_base_rep = icomethData.Pvent_base_rep;
                Pvent_base_souf = icomethData.Pvent_base_souf;
                Pvent_pointe_rep = icomethData.Pvent_pointe_rep;
                Pvent_pointe_souf = icomethData.Pvent_pointe_souf;
                Pvent_occ_rep = icomethData.Pvent_occ_rep;
                Pvent_inocc_rep = icomethData.Pvent_inocc_rep;
                Pvent_occ_souf = icomethData.Pvent_occ_souf;
                Pvent_inocc_souf = icomethData.Pvent_inocc_souf;
                Epsilon_t = icomethData.Efficacite_Echangeur_saisie;
                m_T_ENC = icomethData.T_ENC;
                m_T_ENF = icomethData.T_ENF;
                Theta_cons_prechaud = icomethData.Theta_cons_prechaud;
                Theta_cons_prefroid = icomethData.Theta_cons_prefroid;
                Theta_ex_prechaud = icomethData.Theta_ex_prechaud;
                Theta_ex_prefroid = icomethData.Theta_ex_prefroid;
                Theta_i_base = icomethData.Theta_i_base;
                Delta_Theta_i_1 = icomethData.Delta_Theta_i_1;
                Delta_Theta_i_2 = icomethData.Delta_Theta_i_2;

                m_Is_Rafnoc = icomethData.Is_Rafnoc;

                Is_ByPass = icomethData.Is_ByPass;
                Is_Antigel = icomethData.Is_Antigel;
                Type_Humidification = icomethData.Type_Humidification;
                Is_ChaudHR = icomethData.Is_ChaudHR;

                Rendement_Humidificateur_Ete = icomethData.Rendement_Humidificateur_Ete;
                Theta_dim_fr = icomethData.Theta_dim_fr;

                P_elec_ech = icomethData.P_elec_ech;
                Type_Echangeur = icomethData.Type_Echangeur;
                Type_Echangeur_Detaille = icomethData.Type_Echangeur_Detaille;
                T_ext_bp_hiver = icomethData.T_ext_bp_hiver;
                T_ext_bp_ete = icomethData.T_ext_bp_ete;
                T_int_bp_hiver = icomethData.T_int_bp_hiver;
                T_int_bp_ete = icomethData.T_int_bp_ete;

                Certificat_Efficacite_Echangeur = icomethData.Certificat_Efficacite_Echangeur;
                Statut_Regulation_Antigel = icomethData.Statut_Regulation_Antigel;

                T_sec_h_rep_LIM = icomethData.T_sec_h_rep_LIM;
                W_cons = icomethData.W_cons;
                UA = icomethData.UA;
            }
            // VMC Double Flux DAC
            else if (IData_Entree is ICOMETH_Centrale_Double_Flux_DAC)
            {
                ICOMETH_Centrale_Double_Flux_DAC icomethData = (ICOMETH_Centrale_Double_Flux_DAC)IData_Entree;
                Synchro_Surventil_Puits = icomethData.Synchro_Surventil_Puits;
                Type_eff_echangeur = icomethData.Type_eff_echangeur;
                Pch = icomethData.Pch;
                Pfr = icomethData.Pfr;
                // Theta_ex_prechaud and Theta_ex_prefroid are assigned here from T_ex_prechaud and
                // T_ex_prefroid, then again further down from Theta_ex_prechaud and
                // Theta_ex_prefroid. The later assignments are the values that remain.
                Theta_ex_prechaud = icomethData.T_ex_prechaud;
                Theta_ex_prefroid = icomethData.T_ex_prefroid;

                Type_HR_Ete = icomethData.Type_Humidification_Ete;
                Is_Prechaud = icomethData.Is_Prechaud;
                Is_Prefroid = icomethData.Is_Prefroid;
                Pvent_base_rep = icomethData.Pvent_base_rep;
                Pvent_base_souf = icomethData.Pvent_base_souf;
                Pvent_pointe_rep = icomethData.Pvent_pointe_rep;
                Pvent_pointe_souf = icomethData.Pvent_pointe_souf;

                Pvent_souf_ZN_inocc = icomethData.Pvent_souf_ZN_inocc;
                Pvent_souf_ZN_occ = icomethData.Pvent_souf_ZN_occ;
                Pvent_souf_CH = icomethData.Pvent_souf_CH;
                Pvent_rep_ZN_inocc = icomethData.Pvent_rep_ZN_inocc;
                Pvent_rep_ZN_occ = icomethData.Pvent_rep_ZN_occ;
                Pvent_rep_CH = icomethData.Pvent_rep_CH;
                Epsilon_t = icomethData.Efficacite_Echangeur_saisie;
                m_T_ENC = icomethData.T_ENC;
                m_T_ENF = icomethData.T_ENF;
                Theta_cons_prechaud = icomethData.Theta_cons_prechaud;
                Theta_cons_prefroid = icomethData.Theta_cons_prefroid;
                Theta_ex_prechaud = icomethData.Theta_ex_prechaud;
                Theta_ex_prefroid = icomethData.Theta_ex_prefroid;
                Theta_i_base = icomethData.Theta_i_base;
                Delta_Theta_i_1 = icomethData.Delta_Theta_i_1;
                Delta_Theta_i_2 = icomethData.Delta_Theta_i_2;

                m_Is_Rafnoc = icomethData.Is_Rafnoc;

                Is_ByPass = icomethData.Is_ByPass;
                Is_Antigel = icomethData.Is_Antigel;
                Type_Humidification = icomethData.Type_Humidification;

                Is_ChaudHR = icomethData.Is_ChaudHR;

                Rendement_Humidificateur_Ete = icomethData.Rendement_Humidificateur_Ete;
                Theta_dim_fr = icomethData.Theta_dim_fr;

                P_elec_ech = icomethData.P_elec_ech;
                Type_Echangeur = icomethData.Type_Echangeur;
                Type_Echangeur_Detaille = icomethData.Type_Echangeur_Detaille;
                T_ext_bp_hiver = icomethData.T_ext_bp_hiver;
                T_ext_bp_ete = icomethData.T_ext_bp_ete;
                T_int_bp_hiver = icomethData.T_int_bp_hiver;
                T_int_bp_ete = icomethData.T_int_bp_ete;

                Certificat_Efficacite_Echangeur = icomethData.Certificat_Efficacite_Echangeur;
                Statut_Regulation_Antigel = icomethData.Statut_Regulation_Antigel;

                m_Type_Regul_AN = icomethData.Type_Regulation;

                T_sec_h_rep_LIM = icomethData.T_sec_h_rep_LIM;
                W_cons = icomethData.W_cons;
                UA = icomethData.UA;
            }
            // VMC Double Flux DAV (à débit variable)
            else if (IData_Entree is ICOMETH_Centrale_Double_Flux_DAV)
            {
                ICOMETH_Centrale_Double_Flux_DAV icomethData = (ICOMETH_Centrale_Double_Flux_DAV)IData_Entree;
                Synchro_Surventil_Puits = icomethData.Synchro_Surventil_Puits;
                Type_eff_echangeur = icomethData.Type_eff_echangeur;
                Pch = icomethData.Pch;
                Pfr = icomethData.Pfr;

                Type_HR_Ete = icomethData.Type_Humidification_Ete;
                Is_Prechaud = icomethData.Is_Prechaud;
                Is_Prefroid = icomethData.Is_Prefroid;
                Pvent_base_rep = icomethData.Pvent_base_rep;
                Pvent_base_souf = icomethData.Pvent_base_souf;
                Pvent_pointe_rep = icomethData.Pvent_pointe_rep;
                Pvent_pointe_souf = icomethData.Pvent_pointe_souf;

                Pvent_souf_ZN_inocc = icomethData.Pvent_souf_ZN_inocc;
                Pvent_souf_ZN_occ = icomethData.Pvent_souf_ZN_occ;
                Pvent_souf_CH = icomethData.Pvent_souf_CH;
                Pvent_rep_ZN_inocc = icomethData.Pvent_rep_ZN_inocc;
                Pvent_rep_ZN_occ = icomethData.Pvent_rep_ZN_occ;
                Pvent_rep_CH = icomethData.Pvent_rep_CH;
                Epsilon_t = icomethData.Efficacite_Echangeur_saisie;
                m_T_ENC = icomethData.T_ENC;
                m_T_ENF = icomethData.T_ENF;
                Theta_cons_prechaud = icomethData.Theta_cons_prechaud;
                Theta_cons_prefroid = icomethData.Theta_cons_prefroid;
                Theta_ex_prechaud = icomethData.Theta_ex_prechaud;
                Theta_ex_prefroid = icomethData.Theta_ex_prefroid;
                Theta_i_base = icomethData.Theta_i_base;
                Delta_Theta_i_1 = icomethData.Delta_Theta_i_1;
                Delta_Theta_i_2 = icomethData.Delta_Theta_i_2;

                m_Is_Rafnoc = icomethData.Is_Rafnoc;

                Is_ByPass = icomethData.Is_ByPass;
                Is_Antigel = icomethData.Is_Antigel;
                Type_Humidification = icomethData.Type_Humidification;
                Is_ChaudHR = icomethData.Is_ChaudHR;

                Rendement_Humidificateur_Ete = icomethData.Rendement_Humidificateur_Ete;
                Theta_dim_fr = icomethData.Theta_dim_fr;

                P_elec_ech = icomethData.P_elec_ech;
                Type_Echangeur = icomethData.Type_Echangeur;
                Type_Echangeur_Detaille = icomethData.Type_Echangeur_Detaille;
                T_ext_bp_hiver = icomethData.T_ext_bp_hiver;
                T_ext_bp_ete = icomethData.T_ext_bp_ete;
                T_int_bp_hiver = icomethData.T_int_bp_hiver;
                T_int_bp_ete = icomethData.T_int_bp_ete;

                Certificat_Efficacite_Echangeur = icomethData.Certificat_Efficacite_Echangeur;
                Statut_Regulation_Antigel = icomethData.Statut_Regulation_Antigel;

                m_Type_Regul_AN = icomethData.Type_Regulation;
                T_sec_h_rep_LIM = icomethData.T_sec_h_rep_LIM;
                W_cons = icomethData.W_cons;
                if (icomethData is COMETH_Data_Centrale_Double_Flux_DAV)
                {
                    UA = ((COMETH_Data_Centrale_Double_Flux_DAV)icomethData).UA;
                }
                Theta_souf_nom_chaud = icomethData.Theta_souf_nom_chaud;
                Theta_souf_nom_froid = icomethData.Theta_souf_nom_froid;
            }

            // For every group of the parent zone, each supply or extract item whose
            // Index_Systeme_Mecanique matches this Index is attached. isGroupeConnected is shared
            // by both inner loops, so a group with several matching items enters Groupes_connectes
            // once. The lists are appended to, not cleared, and Init makes this call only when
            // Htsmd is 0.
            foreach (COMETH_Groupe anItem in ParentZone.Groupe_Collection)
            {
                bool isGroupeConnected = false;
                foreach (COMETH_Ventil_Specifique_Base_Repris anItem2 in anItem.Ventil_Specifique_Repris_Collection)
                {
                    if (anItem2.Index_Systeme_Mecanique == this.Index)
                    {
                        this.Ventil_Specifique_Repris_connectes.Add(anItem2);
                        if (isGroupeConnected == false)
                        {
                            Groupes_connectes.Add(anItem);
                            isGroupeConnected = true;
                        }
                    }
                }

                foreach (COMETH_Ventil_Specifique_Base_Souffle anItem2 in anItem.Ventil_Specifique_Souffle_Collection)
                {
                    if (anItem2.Index_Systeme_Mecanique == this.Index)
                    {
                        this.Ventil_Specifique_Souffle_connectes.Add(anItem2);
                        if (isGroupeConnected == false)
                        {
                            Groupes_connectes.Add(anItem);
                            isGroupeConnected = true;
                        }
                    }
                }
            }
            #endregion Récupération des valeurs de l'interface
        }
        /// <summary>
        /// Finds the well serving this unit and throws on three set-ups: more than one well,
        /// precooling together with direct evaporative cooling, and precooling with no
        /// air-conditioned group unless the climate mode is Generateur_eclairage. It needs
        /// Groupes_connectes, Is_Prefroid and Type_HR_Ete, so Prepro_Data_VMC must run first.
        /// </summary>
        protected void Prepro_Tests_Coherence_VMC()
        {
            #region Tests de cohérence

            // Test sur le nombre de puits
            int count_tot_Puits = 0;
            // Each matching well overwrites the kind and the reference, so the last one found
            // would win. The count check below throws whenever two or more match; for example, one
            // climatic and one hydraulic well listing this unit give a count of 2.
            naturePuitConnecte = 0;

            foreach (COMETH_Puits_Climatique anItem in ParentZone.Puits_Climatique_Collection)
            {
                foreach (COMETH_Ventilation_Mecanique anItem2 in anItem.Ventilation_Mecanique_Collection)
                {
                    if (anItem2.Index == Index)
                    {
                        naturePuitConnecte = 1;
                        count_tot_Puits += 1;
                        m_COMETH_Puits_Climatique_connecte = anItem;
                    }
                }
            }

            foreach (COMETH_Puits_Hydraulique anItem in ParentZone.Puits_Hydraulique_Collection)
            {
                foreach (COMETH_Ventilation_Mecanique anItem2 in anItem.Ventilation_Mecanique_Collection)
                {
                    if (anItem2.Index == Index)
                    {
                        naturePuitConnecte = 2;
                        count_tot_Puits += 1;
                        m_COMETH_Puits_Hydraulique_connecte = anItem;
                    }
                }
            }

            if (count_tot_Puits > 1)
            {
                throw new Exception("Il ne peut y avoir simulatanement plus de 2 puits hydrauliques ou climatiques liés à une même ventilation !");
            }

            if (this.Is_Prefroid && this.Type_HR_Ete == E_Type_Humidification_Ete.RAFRAICHISSEMENT_EVAPORATIF_DIRECT)
            {
                throw new Exception("Il n'est pas possible de définir une fonction de (pré)refroidissement et une fonction de rafraichissement évaporatif direct dans la même centrale de traitement d'air.");
            }

            this.isRelieGroupeClimatise = false;

            foreach (COMETH_Groupe anItem in this.Groupes_connectes)
            {
                if (anItem.Is_climatise == true)
                {
                    this.isRelieGroupeClimatise = true;
                    break;
                }
            }

            if (this.Is_Prefroid == true && this.isRelieGroupeClimatise == false && this.Climat.Mode.Valeur !=  E_Mode_de_calcul.Generateur_eclairage)
            {
                throw new Exception("Une centrale de traitement d'air ne peut contenir de batterie de (pré)refroidissement que si elle est reliée à au moins un groupe climatisé.");
            }
            #endregion Tests de cohérence
        }
        /// <summary>
        /// Precomputes values fixed for the whole run: averaged fan powers for teaching and office
        /// zones, the exchanger efficiency after the certificate rule, and the coil factors
        /// E_batt_ch and E_batt_fr from the nominal coil powers and flows.
        /// </summary>
        protected void Prepro_Calculs_Prealables_VMC()
        {
            #region Conversion des valeurs et précalculs

            // Calcul moyenne ventilateur en mode occupé ou inocc
            if (ParentZone.Usage == RT_Usage.ENSEIGNEMENT || ParentZone.Usage == RT_Usage.BUREAU)
            {
                double Dugd_meca = 0;
                foreach (COMETH_Ventil_Specifique_Base_Repris anItem in this.Ventil_Specifique_Repris_connectes)
                {
                    if (anItem.Dugd > Dugd_meca)
                    {
                        Dugd_meca = anItem.Dugd;
                    }
                }

                foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in this.Ventil_Specifique_Souffle_connectes)
                {
                    if (anItem.Dugd > Dugd_meca)
                    {
                        Dugd_meca = anItem.Dugd;
                    }
                }

                Pvent_occ_rep = ((168d - Dugd_meca) * Pvent_base_rep + Dugd_meca * Pvent_pointe_rep) / 168d;
                Pvent_inocc_rep = Pvent_occ_rep;

                Pvent_occ_souf = ((168d - Dugd_meca) * Pvent_base_souf + Dugd_meca * Pvent_pointe_souf) / 168d;
                Pvent_inocc_souf = Pvent_occ_souf;
            }


            // With a certificate the entered efficiency is cut by 10 %; without one it is scaled
            // by 0.8 and capped at 0.5. An entered 0.75 becomes 0.675 or min(0.5, 0.6) = 0.5. Any
            // other certificate value leaves it unchanged.
            if (Certificat_Efficacite_Echangeur == RT_Certificat_Efficacite_Echangeur.Oui)
            {
                Epsilon_t = 0.9d * Epsilon_t;
            }
            else if (Certificat_Efficacite_Echangeur == RT_Certificat_Efficacite_Echangeur.Non)
            {
                double Epsilon_util_max = 0.5;
                Epsilon_t = Math.Min(Epsilon_util_max, m_Rendement_el_vent * Epsilon_t);
            }

            // Qckqfcc sums 1.22 times each item's base supply flow, from Qv_souf_cond_tab[1] for
            // simple flux and [2] otherwise. Qv_h_tot uses the flow with Rafnoc instead under
            // Suren. The loop reads Ventil_Specifique_Soufflage_Collection, not the connected
            // list, and casts each entry to the class matching the unit type, so a mismatched
            // entry throws InvalidCastException.
            double Qv_h_tot = 0;
            double Qckqfcc = 0;

            foreach (IMoteur_Ventil_Specifique_Souffle anItem in this.Ventil_Specifique_Soufflage_Collection)
            {
                if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                {
                    Qckqfcc = Qckqfcc + 1.22 * ((COMETH_Ventil_Specifique_Souffle)anItem).Qv_souf_cond_tab[1];
                }
                else
                {
                    Qckqfcc = Qckqfcc + 1.22 * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_cond_tab[2];
                }

                if (this.Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Suren)   // Sur-ventilation
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qv_h_tot = Qv_h_tot + 1.22 * ((COMETH_Ventil_Specifique_Souffle)anItem).Qv_souf_cond_avec_rafnoc;
                    }
                    else
                    {
                        Qv_h_tot = Qv_h_tot + 1.22 * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_cond_avec_rafnoc;
                    }
                }
                else
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qv_h_tot = Qv_h_tot + 1.22 * ((COMETH_Ventil_Specifique_Souffle)anItem).Qv_souf_cond_tab[1];
                    }
                    else
                    {
                        Qv_h_tot = Qv_h_tot + 1.22 * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_cond_tab[2];
                    }
                }
            }

            // With overventilation synchronised to the well, a total below the base flow means the
            // overventilation flows were not entered, and the run stops with a
            // SimulationException.
            if (Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Suren && Qv_h_tot < Qckqfcc)
            {
                 throw new SimulationException($"Centrale de traitement d'air DAC (index: {this.Index.ToString()}): la centrale possède une fonction de surventilation d'été synchronisée au fonctionnement d'un puits hydraulique. Or, les débits de surventilation des bouches-conduits de cette centrale sont nuls ou inférieurs aux débits de ventilation de base. Corriger la saisie de ces débits.");
            }
            // The flat method takes the nominal supply temperature a coil of power Pch reaches
            // from -10 °C, and one of Pfr from 30 °C, and divides each span by m_Theta_ref. Pch 5
            // kW on Qckqfcc 0.5 gives -10 + 5000 / 502 ≈ -0.04 °C, so E_batt_ch ≈ 0.498. Pfr 3 kW
            // on Qv_h_tot 0.5 gives E_batt_fr ≈ 0.299. A zero flow sum yields infinity or NaN in
            // these double divisions without throwing.
            if (this.Type_eff_echangeur == RT_Type_Efficacite_Echangeur.Forfaitaire)
            {
                double Theta_souf_nom = -10 + this.Pch * 1000d / (1004d * Qckqfcc);
                E_batt_ch = (Theta_souf_nom - -10) / m_Theta_ref;

                Theta_souf_nom = 30 - this.Pfr * 1000d / (1004d * Qv_h_tot);
                E_batt_fr = (30 - Theta_souf_nom) / m_Theta_ref;
            }
            else if (this.Type_eff_echangeur == RT_Type_Efficacite_Echangeur.Canalisation)
            {
                // The pipe-efficiency method uses a fixed 0.65 for both seasons; any other
                // Type_eff_echangeur value throws.
                E_batt_ch = 0.65;
                E_batt_fr = 0.65;
            }
            else
            {
                throw new Exception(string.Format("Type_eff_echangeur_S doit être 0 ou 1 ! Valeur ici : {0}", Type_eff_echangeur));
            }

            // Reset here because the Part II cooling check increments from this previous-hour
            // count.
            m_Nbsousdim_DAV_Fr_h_1 = 0;


            #endregion Conversion des valeurs et précalculs
        }

        #region Méthodes de calcul phase de pré-calcul (statuer sur le fonctionnement)

        /// <summary>
        /// Resets the hourly flags and rebuilds them from the connected items. Each flag is an OR
        /// over all supply and extract items, so one item in rafnoc, occupied, restarting or with a
        /// heating or cooling need sets it for the whole unit. The need flags are read only from
        /// DAV items.
        /// </summary>
        protected void Init_des_parametres_du_pas_de_temps_courant_Partie_I()
        {

            Q_chaud_recalc = 0d;
            Q_froid_recalc = 0d;

            m_i_rafnoc_active = 0;

            // Saving m_i_vent before clearing it gives the active-mode test its previous-hour
            // value; with the two lines swapped, m_i_vent_1 would always be 0.
            m_i_vent_1 = m_i_vent;
            m_i_vent = 0;

            m_i_relance = false;
            m_i_besoins_ch = false;
            m_i_besoins_fr = false;

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                if (anItem.I_rafnoc_active == 1)
                {
                    m_i_rafnoc_active = 1;
                }
                // Ivent is indexed by Cadenceur.Htsmd.Valeur, reading the item's schedule at the
                // current hour value.
                if (anItem.Ivent[Cadenceur.Htsmd.Valeur] == 1)
                {
                    m_i_vent = 1;
                }

                if (anItem.Irelance == true)
                {
                    m_i_relance = true;
                }

                if (anItem is COMETH_Ventil_Specifique_Repris_DAV)
                {
                    if (((COMETH_Ventil_Specifique_Repris_DAV)anItem).Is_En_Besoin_Chaud == true)
                    {
                        m_i_besoins_ch = true;
                    }

                    if (((COMETH_Ventil_Specifique_Repris_DAV)anItem).Is_En_Besoin_Froid == true)
                    {
                        m_i_besoins_fr = true;
                    }
                }
            }

            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                if (anItem.I_rafnoc_active == 1)
                {
                    m_i_rafnoc_active = 1;
                }
                if (anItem.Ivent[Cadenceur.Htsmd.Valeur] == 1)
                {
                    m_i_vent = 1;
                }

                if (anItem.Irelance == true)
                {
                    m_i_relance = true;
                }

                if (anItem is COMETH_Ventil_Specifique_Souffle_DAV)
                {
                    if (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Is_En_Besoin_Chaud == true)
                    {
                        m_i_besoins_ch = true;
                    }

                    if (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Is_En_Besoin_Froid == true)
                    {
                        m_i_besoins_fr = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies seasonal permissions from the connected groups. When the unit reaches an
        /// air-conditioned group, cooling follows the group's effective permission; otherwise
        /// cooling is allowed only when Aut_Fr_Pro is set. Each group overwrites both values, so
        /// the last group decides.
        /// </summary>
        protected void Calcul_Modes_Fonctionnement_Saisonniers_Partie_I()
        {
            foreach (COMETH_Groupe anItem in Groupes_connectes)
            {
                m_Aut_ch = anItem.Aut_Ch_Eff;
                if (isRelieGroupeClimatise == true)
                {
                    m_Aut_fr = anItem.Aut_Fr_Eff;
                }
                else
                {
                    if (anItem.Aut_Fr_Pro == true)
                    {
                        m_Aut_fr = 1;
                    }
                    else
                    {
                        m_Aut_fr = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Adiabatic treatment is allowed only when cooling is allowed, no rafnoc is active and the
        /// group is above Theta_i_base. With Theta_i_base at 24 °C, a group at 25 °C gives 1 and a
        /// group at 24 °C leaves 0.
        /// </summary>
        private void Calcul_Aut_adiab_Partie_I()
        {
            Aut_adiab = 0;

            if (m_Aut_fr == 1 && (Theta_Groupe() > Theta_i_base && m_i_rafnoc_active == 0))
            {
                Aut_adiab = 1;
            }
        }

        /// <summary>
        /// Sets T_AN and the hydraulic well's electricity share. For the hydraulic well, T_AN moves
        /// from outdoor toward the well water temperature by E_batt_h: outdoor 30 °C, water 18 °C
        /// and E_batt_h 0.6 give 22.8 °C. The share scales W_PH_elec by this unit's fraction of the
        /// well's fresh air. In Init this runs before the hour's fresh-air flow is set, so it uses
        /// the previous value; Run calls it again with the current one.
        /// </summary>
        private void Calcul_Masse_Volumique_AN_Et_Air_Repris_Partie_I()        /// CONSOMMATION PUIT !
        {
            conso_puit_hydraulique = 0d;
            switch (naturePuitConnecte)
            {
                case 0: // Pas de puits
                    T_AN = Climat.Theta_ext.Valeur;
                    break;
                case 1: // Puits climatique
                    T_AN = m_COMETH_Puits_Climatique_connecte.T_air_out;
                    break;
                case 2: // Puits hydraulique
                    T_AN = Climat.Theta_ext.Valeur + m_COMETH_Puits_Hydraulique_connecte.E_batt_h * (m_COMETH_Puits_Hydraulique_connecte.Theta_eau_out_PH - Climat.Theta_ext.Valeur);
                    conso_puit_hydraulique = m_COMETH_Puits_Hydraulique_connecte.W_PH_elec * (Qm_air_neuf_tot / m_COMETH_Puits_Hydraulique_connecte.qm_air_neuf_total);
                    break;
            }

            // 351.6 / (273 + T_AN): 20 °C gives 1.2 and 0 °C gives about 1.29.
            Rho_AN = 35160.0 / 100.0 / (273 + T_AN);
        }

        /// <summary>
        /// Works out each supply item's conditioned and specific mass flow for the hour and their
        /// totals, and writes the specific volume flow back to the item. The flow is chosen first
        /// by rafnoc state, then by unit type.
        /// </summary>
        protected void Calcul_Debits_Massiques_Souf_Partie_I()
        {
            Qm_souf_cond_tot = 0d;
            Qm_souf_spec_tot = 0d;

            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                double Qm_souf_cond_interm = 0;
                if (anItem.I_rafnoc_active == 1)
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle)anItem).Qv_souf_cond_avec_rafnoc;
                    }
                    else
                    {
                        Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_cond_avec_rafnoc;
                    }
                }

                // Normal flows depend on the unit-wide rafnoc flag. An item without rafnoc of its
                // own while another item is in rafnoc matches neither branch and keeps 0 for the
                // hour.
                if (m_i_rafnoc_active == 0)
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qm_souf_cond_interm = anItem.Rho_Souff * anItem.Qv_souf_cond;
                    }

                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Double_flux)
                    {
                        // Active-mode test used throughout: the unit is occupied, restarting, or
                        // was unoccupied last hour and now has a heating or cooling need. It
                        // selects the CH flow; otherwise the ZN flow applies.
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond;
                        }
                        else
                        {
                            Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                        }
                    }
                    
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale)
                    {
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond;
                        }
                        else
                        {
                            Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                        }
                    }
                    
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC)
                    {
                        // DAC units keep the ZN flow unless adiabatic treatment is allowed and the
                        // mode is not MINTERIEUR. In that case, in active mode, the flow follows
                        // the group temperature of the previous hours.
                        if (this.Type_HR_Ete == E_Type_Humidification_Ete.MINTERIEUR || Aut_adiab == 0)
                        {
                            Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                        }
                        else
                        {
                            if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                            {
                                // Theta_i_base 22 with deltas 2 and 1 gives Theta_1 24, Theta_2
                                // 25, Theta_3 23 and Theta_4 22. At or below 22 °C the ZN flow
                                // applies, and at or above 25 °C the CH flow. In between, a rising
                                // group ramps between Theta_1 and Theta_2, and a falling group
                                // between Theta_4 and Theta_3.
                                double Theta_1 = Theta_i_base + Delta_Theta_i_1;
                                double Theta_2 = Theta_i_base + Delta_Theta_i_1 + Delta_Theta_i_2;
                                double Theta_3 = Theta_i_base + Delta_Theta_i_2;
                                double Theta_4 = Theta_i_base;
                                // Theta_groupe_h_1 and Theta_groupe_h_2 start at 18 °C and are
                                // shifted at the end of Run, so here they hold the group
                                // temperatures of the two previous hours.
                                if (Theta_groupe_h_1 <= Theta_4)
                                {
                                    Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                                }
                                else
                                {
                                    if (Theta_groupe_h_1 >= Theta_2)
                                    {
                                        Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond;
                                    }
                                    else
                                    {
                                        if (Theta_groupe_h_2 <= Theta_groupe_h_1)
                                        {
                                            // In the two empty branches Qm_souf_cond_interm keeps
                                            // its initial 0, so the item's stored flow for the
                                            // hour is 0.
                                            if (Theta_groupe_h_1 <= Theta_1)
                                            {
                                                // rien
                                            }
                                            else
                                            {
                                                // For a rising group at 24.5 °C the ramp gives ZN +
                                                // (CH − ZN) × 0.5. Math.Max with last hour's stored
                                                // flow keeps the flow from dropping while the group
                                                // warms.
                                                double Qm_SOUFF_min_interm = Qm_souf_cond[anItem.Index];
                                                double Qm_SOUFF_max_interm = anItem.Rho_Souff * (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond + (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond - ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond) * (Theta_groupe_h_1 - Theta_1) / (Theta_2 - Theta_1));
                                                Qm_souf_cond_interm = Math.Max(Qm_SOUFF_min_interm, Qm_SOUFF_max_interm);
                                            }
                                        }
                                        else
                                        {
                                            if (Theta_groupe_h_1 >= Theta_3)
                                            {
                                                // rien
                                            }
                                            else
                                            {
                                                // For a falling group at 22.5 °C the ramp gives ZN +
                                                // (CH − ZN) × 0.5 / 1. Math.Min with last hour's
                                                // value keeps the flow from rising while the group
                                                // cools.
                                                double Qm_SOUFF_max_inter = Qm_souf_cond[anItem.Index];
                                                double Qm_souf_min_inter = anItem.Rho_Souff * (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond + (((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond - ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond) * (Theta_groupe_h_1 - Theta_4) / (Theta_3 - Theta_4));
                                                Qm_souf_cond_interm = Math.Min(Qm_SOUFF_max_inter, Qm_souf_min_inter);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                            }
                        }
                    }
                }

                // Stored before the leak step, so the next hour's DAC modulation can read this
                // conditioned value.
                Qm_souf_cond[anItem.Index] = Qm_souf_cond_interm;

                // Floor for the specific flow: Rho_Souff × Ratfuitevc × 1e-6, or Rho_Souff × 1e-6
                // when Ratfuitevc is 0. This keeps each specific flow strictly positive.
                double Qm_SOUFF_min_exlfuitevc_interm = 0;
                if (anItem.Ratfuitevc != 0.0)
                {
                    Qm_SOUFF_min_exlfuitevc_interm = anItem.Rho_Souff * anItem.Ratfuitevc * Math.Pow(10, -6);
                }
                else
                {
                    Qm_SOUFF_min_exlfuitevc_interm = anItem.Rho_Souff * Math.Pow(10, -6);
                }

                // The leak share removed is Rho_Souff × (1 − Ratfuitevc) × Qv_souf_fuites. A
                // conditioned flow of 0.6 with Rho 1.2, Ratfuitevc 0.2 and Qv_souf_fuites 0.05
                // leaves 0.6 − 0.048 = 0.552.
                double Qm_SOUFF_exlfuitevc_interm = Qm_souf_cond[anItem.Index] - anItem.Rho_Souff * (1d - anItem.Ratfuitevc) * anItem.Qv_souf_fuites;
                Qm_souf_spec[anItem.Index] = Math.Max(Qm_SOUFF_min_exlfuitevc_interm, Qm_SOUFF_exlfuitevc_interm);
                // Writes the volume flow back, so the item holds this hour's specific flow.
                anItem.Qv_souf = Qm_souf_spec[anItem.Index] / anItem.Rho_Souff;

                Qm_souf_cond_tot = Qm_souf_cond_tot + Qm_souf_cond[anItem.Index];
                Qm_souf_spec_tot = Qm_souf_spec_tot + Qm_souf_spec[anItem.Index];
            }
        }

        /// <summary>
        /// Sets the total fresh-air flow and its share of the supply. The full supply is fresh air
        /// under rafnoc, for simple flux, or when adiabatic treatment runs. Otherwise the flow
        /// starts from a minimum and rises with T_AN across the m_T_ENC to m_T_ENF band.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Neuf_Partie_I()
        {
            if (i_rafnoc_active == 1 || this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux || (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1))
            {
                Qm_air_neuf_tot = Qm_souf_cond_tot;
            }
            else
            {
                Qm_air_neuf_tot_min = 0d;
                foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
                {
                    // An item whose stored flow equals exactly its ZN flow, as the ZN branches of
                    // the supply step compute it, counts entirely as fresh air. Any other item
                    // contributes only its Taux_AN_min share.
                    if (Qm_souf_cond[anItem.Index] == anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond)      // inocc
                    {
                        Qm_air_neuf_tot_min = Qm_air_neuf_tot_min + Qm_souf_cond[anItem.Index];
                    }
                    else          //occ
                    {
                        Qm_air_neuf_tot_min = Qm_air_neuf_tot_min + Qm_souf_cond[anItem.Index] * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Taux_AN_min;
                    }
                }

                // With m_T_ENC 12 °C, m_T_ENF 20 °C, T_AN 16 °C, a minimum of 0.2 and a supply of
                // 1.0, the interpolation gives 0.2 + 0.8 × 0.5 = 0.6. Above m_T_ENF, full fresh
                // air is used only when the regulation is not A_temperature_fixe and T_AN is below
                // the group temperature.
                if (T_AN <= m_T_ENC)
                {
                    Qm_air_neuf_tot = Qm_air_neuf_tot_min;
                }
                else
                {
                    if (m_T_ENC < T_AN && T_AN < m_T_ENF)
                    {
                        Qm_air_neuf_tot = Qm_air_neuf_tot_min + (Qm_souf_cond_tot - Qm_air_neuf_tot_min) * (T_AN - m_T_ENC) / (m_T_ENF - m_T_ENC);
                    }
                    else
                    {
                        if (m_Type_Regul_AN == E_Type_Regulation.A_temperature_fixe)
                        {
                            Qm_air_neuf_tot = Qm_air_neuf_tot_min;
                        }
                        else
                        {
                            if (T_AN < Theta_Groupe())
                            {
                                Qm_air_neuf_tot = Qm_souf_cond_tot;
                            }
                            else
                            {
                                Qm_air_neuf_tot = Qm_air_neuf_tot_min;
                            }
                        }
                    }
                }

                // Fresh-air flows under 1e-5 are set to 0.
                if (Qm_air_neuf_tot < Math.Pow(10, -5))
                {
                    Qm_air_neuf_tot = 0d;
                }
            }

            // A zero supply gives a share of 0 rather than a division by zero.
            if (Qm_souf_cond_tot != 0.0)
            {
                m_Taux_AN = Qm_air_neuf_tot / Qm_souf_cond_tot;
            }
            else
            {
                m_Taux_AN = 0d;
            }
        }

        /// <summary>
        /// Extract counterpart of the supply flow step, using Rho_Int and the extract flow fields
        /// with the same unit-type and DAC rules. Extract flows are negative here: the cap below is
        /// a small negative number, and Math.Min keeps each specific flow at or under it.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Repris_Partie_I()
        {
            Qm_rep_cond_tot = 0d;
            Qm_rep_spec_tot = 0d;

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                double Qm_rep_cond_inter = 0;

                if (anItem.I_rafnoc_active == 1)
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris)anItem).Qv_rep_cond_avec_rafnoc;
                    }
                    else
                    {
                        Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_cond_avec_rafnoc;
                    }
                }

                // Unlike the supply side, the item's own rafnoc flag decides here. An item without
                // rafnoc still gets its normal extract flow while another item is in rafnoc.
                if (anItem.I_rafnoc_active == 0)
                {
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                    {
                        Qm_rep_cond_inter = anItem.Rho_Int * anItem.Qv_rep_cond;
                    }
                    
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Double_flux)
                    {
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond;
                        }
                        else
                        {
                            Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                        }
                    }
                    
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale)
                    {
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond;
                        }
                        else
                        {
                            Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                        }
                    }
                    if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC)
                    {
                        if (this.Type_HR_Ete == E_Type_Humidification_Ete.MINTERIEUR || Aut_adiab == 0)
                        {
                            Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                        }
                        else
                        {
                            if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                            {
                                double Theta_1 = Theta_i_base + Delta_Theta_i_1;
                                double Theta_2 = Theta_i_base + Delta_Theta_i_1 + Delta_Theta_i_2;
                                double Theta_3 = Theta_i_base + Delta_Theta_i_2;
                                double Theta_4 = Theta_i_base;
                                if (Theta_groupe_h_1 <= Theta_4)
                                {
                                    Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                                }
                                else
                                {
                                    if (Theta_groupe_h_1 >= Theta_2)
                                    {
                                        Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond;
                                    }
                                    else
                                    {
                                        if (Theta_groupe_h_2 <= Theta_groupe_h_1)
                                        {
                                            if (Theta_groupe_h_1 <= Theta_1)
                                            {
                                                // pas de modif
                                            }
                                            else
                                            {
                                                // Same ramps as on the supply side, with Rho_Int and
                                                // the extract ZN and CH flows; the empty branches
                                                // leave the hour's flow at 0.
                                                double Qm_SUP_min_inter = Qm_rep_cond[anItem.Index];
                                                double Qm_SUP_max_inter =
                                                anItem.Rho_Int *
                                                (
                                                    ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond +
                                                    (
                                                        ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond - ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond
                                                    )
                                                    *
                                                    (
                                                        Theta_groupe_h_1 - Theta_1
                                                    )
                                                    /
                                                    (
                                                        Theta_2 - Theta_1
                                                    )
                                                );
                                                Qm_rep_cond_inter = Math.Max(Qm_SUP_min_inter, Qm_SUP_max_inter);
                                            }
                                        }
                                        else
                                        {
                                            if (Theta_groupe_h_1 >= Theta_3)
                                            {
                                                //pas de modif
                                            }
                                            else
                                            {
                                                double Qm_REP_max_inter = Qm_rep_cond[anItem.Index];
                                                double Qm_REP_min_inter =
                                                anItem.Rho_Int *
                                                (
                                                    ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond +
                                                    (
                                                        ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond - ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond
                                                    )
                                                    *
                                                    (
                                                        Theta_groupe_h_1 - Theta_4
                                                    )
                                                    /
                                                    (
                                                        Theta_3 - Theta_4
                                                    )
                                                );
                                                Qm_rep_cond_inter = Math.Min(Qm_REP_max_inter, Qm_REP_min_inter);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                            }
                        }
                    }
                }

                Qm_rep_cond[anItem.Index] = Qm_rep_cond_inter;

                double Qm_REP_max_exlfuitevc_inter = 0;
                if (anItem.Ratfuitevc != 0.0)
                {
                    Qm_REP_max_exlfuitevc_inter = -anItem.Rho_Int * anItem.Ratfuitevc * Math.Pow(10, -6);
                }
                else
                {
                    Qm_REP_max_exlfuitevc_inter = -anItem.Rho_Int * Math.Pow(10, -6);
                }

                double Qm_REP_exlfuitevc_inter = Qm_rep_cond[anItem.Index] - anItem.Rho_Int * (1d - anItem.Ratfuitevc) * anItem.Qv_rep_fuites;
                Qm_rep_spec[anItem.Index] = Math.Min(Qm_REP_max_exlfuitevc_inter, Qm_REP_exlfuitevc_inter);
                // Writes the specific extract volume flow back to the item.
                anItem.Qv_rep = Qm_rep_spec[anItem.Index] / anItem.Rho_Int;

                Qm_rep_cond_tot = Qm_rep_cond_tot + Qm_rep_cond[anItem.Index];
                Qm_rep_spec_tot = Qm_rep_spec_tot + Qm_rep_spec[anItem.Index];
            }
        }
        /// <summary>
        /// Splits the extract stream into recirculated and rejected parts. With supply 1.0, fresh
        /// air 0.4 and extract −0.9, the recirculated term is −0.6, Math.Min keeps −0.9, and the
        /// rejected flow is −0.3. An extract of −0.5 is lowered to −0.6, giving a rejected flow of
        /// 0. With all fresh air or no supply, everything extracted is rejected.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Rejete_Partie_I()
        {
            if (Qm_souf_cond_tot >= Math.Pow(10, -5))
            {
                if (m_Taux_AN < 1d)
                {
                    Qm_rep_cond_tot = Math.Min(Qm_rep_cond_tot, (Qm_air_neuf_tot - Qm_souf_cond_tot));
                    Qm_air_extrait = Qm_rep_cond_tot - (Qm_air_neuf_tot - Qm_souf_cond_tot);
                }
                else
                {
                    Qm_air_extrait = Qm_rep_cond_tot;
                }
            }
            else
            {
                Qm_air_extrait = Qm_rep_cond_tot;
            }
        }

        /// <summary>
        /// Picks the hour's extract and supply fan powers. Rafnoc uses the base-class rafnoc
        /// powers, and simple flux uses the occupied or unoccupied powers. Double flux and Generale
        /// use CH in active mode, else ZN_inocc. DAC interpolates with R_rep_h and R_souf_h when
        /// adiabatic treatment runs.
        /// </summary>
        protected void Calcul_Puissances_Ventilateurs_Partie_I()
        {
            if (m_i_rafnoc_active == 1)
            {
                Pvent_rep = m_Pvent_rafnoc_rep;
                Pvent_souf = m_Pvent_rafnoc_souf;
            }
            else
            {
                if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux)
                {
                    if (m_i_vent == 1)
                    {
                        Pvent_rep = Pvent_occ_rep;
                        Pvent_souf = Pvent_occ_souf;
                    }
                    else
                    {
                        Pvent_rep = Pvent_inocc_rep;
                        Pvent_souf = Pvent_inocc_souf;
                    }
                }
                if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Double_flux)
                {
                    if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                    {
                        Pvent_rep = Pvent_rep_CH;
                        Pvent_souf = Pvent_souf_CH;
                    }
                    else
                    {
                        Pvent_rep = Pvent_rep_ZN_inocc;
                        Pvent_souf = Pvent_souf_ZN_inocc;
                    }
                }
                if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale)
                {
                    if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                    {
                        Pvent_rep = Pvent_rep_CH;
                        Pvent_souf = Pvent_souf_CH;
                    }
                    else
                    {
                        Pvent_rep = Pvent_rep_ZN_inocc;
                        Pvent_souf = Pvent_souf_ZN_inocc;
                    }
                }

                if (this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC)
                {
                    double Qrep_CH = 0d;
                    double Qrep_ZN = 0d;
                    double Qrep = 0d;
                    foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
                    {
                        Qrep_CH = Qrep_CH + ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond;
                        Qrep_ZN = Qrep_ZN + ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_ZN_cond;
                        Qrep = Qrep + Qm_rep_cond[anItem.Index] / anItem.Rho_Int;
                    }
                    // R_rep_h is 0 when 3600 × Qrep equals the summed ZN flows and 1 when it
                    // equals the CH sum. Equal sums make this double division infinite or NaN.
                    R_rep_h = (3600 * Qrep - Qrep_ZN) / (Qrep_CH - Qrep_ZN);

                    double Qsouf_CH = 0;
                    double Qsouf_ZN = 0;
                    double Qsouf = 0;
                    foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
                    {
                        Qsouf_CH = Qsouf_CH + ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond;
                        Qsouf_ZN = Qsouf_ZN + ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_ZN_cond;
                        // Rho_air_souffle is only filled by
                        // Calcul_Temperature_Air_Souffle_Locaux_Partie_I, which runs later, so at
                        // Htsmd 0 each entry is seeded with m_Rho_ref to provide the key.
                        if (Cadenceur.Htsmd.Valeur == 0)
                        {
                            Rho_air_souffle[anItem.Index] = m_Rho_ref;
                        }
                        Qsouf = Qsouf + Qm_souf_cond[anItem.Index] / Rho_air_souffle[anItem.Index];
                    }

                    R_souf_h = (3600 * Qsouf - Qsouf_ZN) / (Qsouf_CH - Qsouf_ZN);
                    if (this.Type_HR_Ete == E_Type_Humidification_Ete.MINTERIEUR || Aut_adiab == 0)
                    {
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            Pvent_rep = Pvent_rep_ZN_occ;
                            Pvent_souf = Pvent_souf_ZN_occ;
                        }
                        else
                        {
                            Pvent_rep = Pvent_rep_ZN_inocc;
                            Pvent_souf = Pvent_souf_ZN_inocc;
                        }
                    }
                    else
                    {
                        if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
                        {
                            // The cubic in R is 0 at 0 and 1.0000 at 1 (0.6315 + 0.1966 + 0.1719),
                            // so the power slides from ZN_occ to CH. At R = 0.5 the cubic gives
                            // 0.214, so ZN_occ 200 W and CH 700 W give about 307 W.
                            Pvent_rep = Pvent_rep_ZN_occ + (Pvent_rep_CH - Pvent_rep_ZN_occ) * (0.6315 * Math.Pow(R_rep_h, 3) + 0.1966 * Math.Pow(R_rep_h, 2) + 0.1719 * R_rep_h);
                            Pvent_souf = Pvent_souf_ZN_occ + (Pvent_souf_CH - Pvent_souf_ZN_occ) * (0.6315 * Math.Pow(R_souf_h, 3) + 0.1966 * Math.Pow(R_souf_h, 2) + 0.1719 * R_souf_h);
                        }
                        else
                        {
                            Pvent_rep = Pvent_rep_ZN_inocc;
                            Pvent_souf = Pvent_souf_ZN_inocc;
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Computes the extract air state at the unit: duct losses per item, flow-weighted mixing,
        /// extract fan heat, optional adiabatic humidification, and the resulting summer pump water
        /// flow.
        /// </summary>
        protected void Calcul_Temperature_Et_Humidite_Reprise_Partie_I()
        {
            double Theta_cum_inter = 0;
            double W_cum_inter = 0;

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                // Duct conductance is A_cond_rep × (1 − Ratfuitevc) / (R_rep + 0.02). The
                // surrounding temperature blends indoor and outdoor by m_b, which is 1 here, so it
                // equals the outdoor temperature.
                double A_cond_rep_env_interm = anItem.A_cond_rep * (1d - anItem.Ratfuitevc);
                double U_union_cond_rep_env_interm = A_cond_rep_env_interm / (anItem.R_rep + 0.02);
                double Theta_e_avec_ground_interm = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;

                // The leaked part of the conditioned flow is taken at the surrounding temperature
                // and the specific part at the room temperature.
                double Theta_union_exlfuite_interm = (Qm_rep_spec[anItem.Index] * anItem.Temp_Int + (Qm_rep_cond[anItem.Index] - Qm_rep_spec[anItem.Index]) * Theta_e_avec_ground_interm) / Qm_rep_cond[anItem.Index];

                // Exponential approach toward the surroundings. 20 °C air, 0 °C surroundings, U 10
                // W/K and 1006 × 0.5 = 503 give 20 − 20 × (1 − e^−0.0199) ≈ 19.61 °C. A zero
                // conditioned flow divides by zero.
                Theta_extr_1[anItem.Index] = Theta_union_exlfuite_interm - (Theta_union_exlfuite_interm - Theta_e_avec_ground_interm) * (1 - Math.Exp(-1 * U_union_cond_rep_env_interm / (Cpa * Math.Abs(Qm_rep_cond[anItem.Index]))));
                Theta_cum_inter = Theta_cum_inter + Qm_rep_cond[anItem.Index] * Theta_extr_1[anItem.Index];
                W_cum_inter = W_cum_inter + Qm_rep_cond[anItem.Index] * anItem.W_Int;
            }

            // Flow-weighted mean: the negative extract flows cancel between numerator and
            // denominator, and a zero total yields NaN.
            Theta_extr_1_tot = Theta_cum_inter / Qm_rep_cond_tot;
            W_extr_1 = W_cum_inter / Qm_rep_cond_tot;

            // Extract fan heat is added only when the extract total is below −1e-5, that is, when
            // air is actually drawn.
            if (Qm_rep_cond_tot > -Math.Pow(10, -5))
            {
                Theta_extr_2_tot = Theta_extr_1_tot;
            }
            else       // reprise
            {
                Theta_extr_2_tot = Theta_extr_1_tot + m_Rendement_el_vent * Pvent_rep / (Cpa * Math.Abs(Qm_rep_cond_tot));
            }

            W_extr_2 = W_extr_1;
            // Extract humidity rises by m_Efficacite_hum × FADIAB, capped by m_Efficacite_hum
            // times the exponential Wmax_as at that temperature. The temperature then falls by m_L
            // / m_Ca per unit of added humidity, so adding 0.002 lowers it by about 4.97 °C.
            if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
            {
                W_extr_hum = W_extr_2 + m_Efficacite_hum * FADIAB(Theta_extr_2_tot, W_extr_2);
                double Wmax_as_interm = Math.Pow(10, -3) * Math.Exp(18.8161 - (4110.34d) / (Theta_extr_2_tot + 235));
                double Wextr_hum_max_interm = m_Efficacite_hum * Wmax_as_interm;

                if (Wextr_hum_max_interm < W_extr_hum)
                {
                    W_extr_hum = Wextr_hum_max_interm;
                }
                else if (Wextr_hum_max_interm < W_extr_2)
                {
                    W_extr_hum = Wextr_hum_max_interm;
                }


                W_extr_3 = W_extr_hum;
                Theta_extr_3_tot = Theta_extr_2_tot - m_L / m_Ca * (W_extr_hum - W_extr_2);
            }
            else
            {
                W_extr_3 = W_extr_2;
                Theta_extr_3_tot = Theta_extr_2_tot;
            }

            // Run later replaces Qm_eau_pompe_ete with the supply-side value in
            // Calcul_Rafraichissement_Evaporatif_Partie_I.
            Qm_eau_pompe_ete = Qm_rep_cond_tot * Math.Max(0, W_extr_3 - W_extr_2);
        }

        /// <summary>
        /// Decides the bypass, the exchanger efficiency, the frost limit and the antifreeze
        /// preheat, then gives the supply temperature after the exchanger and the rejected air
        /// temperature.
        /// </summary>
        protected void Calcul_Echangeur_Et_Regulation_Partie_I()
        {
            if (Is_ByPass == true)
            {

                if (m_i_rafnoc_active == 1)
                {
                    Activation_Bypass = 1;
                }
                else
                {
                    if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
                    {
                        Activation_Bypass = 0;
                    }
                    else
                    {
                        // With heating not allowed, the summer thresholds apply: T_AN 18 °C, group
                        // 25 °C, T_ext_bp_ete 15 °C and T_int_bp_ete 22 °C open the bypass. The
                        // heating-season branch runs the same test with the winter thresholds.
                        if (m_Aut_ch == 0)                                                                      // Saison refroidissement
                        {
                            if (T_AN < Theta_Groupe() && T_AN > T_ext_bp_ete && Theta_Groupe() > T_int_bp_ete)
                            {
                                Activation_Bypass = 1;
                            }
                            else
                            {
                                Activation_Bypass = 0;
                            }
                        }
                        else  //(exeption faite hors puits )
                        {
                            if (T_AN < Theta_Groupe() && T_AN > T_ext_bp_hiver && Theta_Groupe() > T_int_bp_hiver)
                            {
                                Activation_Bypass = 1;
                            }
                            else
                            {
                                Activation_Bypass = 0;
                            }
                        }
                    }
                }
            }

            // No exchange takes place with the bypass open, without an exchanger, or with a supply
            // under 1e-5. The exchanger's electrical power counts only when it runs.
            if (Activation_Bypass == 1 || this.Type_Echangeur == RT_Type_Echangeur_Ventilation.PAS_D_ECHANGEUR || Qm_souf_cond_tot < Math.Pow(10, -5))
            {
                Efficacite_Echangeur = 0;
                W_ech = 0;
            }
            else
            {
                W_ech = P_elec_ech;

                if (this.Type_Echangeur == RT_Type_Echangeur_Ventilation.HYGIENIQUE)
                {
                    Efficacite_Echangeur = Epsilon_t;
                }
                else if (this.Type_Echangeur == RT_Type_Echangeur_Ventilation.ECHANGEUR_HYGIENIQUE_REFRIGERANT)
                {

                    // Temp1 and Temp2 are the capacity rates of rejected and fresh air. Temp3 is
                    // the ratio of the smaller to the larger, and Temp4 is UA over the smaller
                    // one. Absolute values are needed because the rejected flow is negative.
                    double Temp1 = Cpa * Qm_air_extrait;
                    double Temp2 = Cpa * Qm_air_neuf_tot;                                                    // Attention check si reprise
                    double Temp3 = Math.Min(Math.Abs(Temp2), Math.Abs(Temp1)) / Math.Max(Math.Abs(Temp2), Math.Abs(Temp1));
                    double Temp4 = UA / Math.Min(Math.Abs(Temp2), Math.Abs(Temp1));                          // Attention check si reprise


                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille._Flux_a_contrecourant_parfait_parallele_ASHRAE)
                    {
                        // With equal rates and Temp4 3, this gives 3 / 4 = 0.75. For the same
                        // inputs, Contre_courant below gives (1 − e^−6) / 2 ≈ 0.499 and
                        // Flux_traversant 1 / (1.052 + 1.052 − 0.333) ≈ 0.565. A detailed type
                        // matching none of the three keeps the value from the previous call.
                        if (Temp3 == 1)
                        {
                            Efficacite_Echangeur = (Temp4 / (Temp4 + 1));
                        }
                        else
                        {
                            Efficacite_Echangeur = ((1 - Math.Exp(-1 * Temp4 * (1 - Temp3))) / (1 - Temp3 * Math.Exp(-1 * Temp4 * (1 - Temp3))));
                        }
                    }

                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Contre_courant)
                    {
                        Efficacite_Echangeur = ((1 - Math.Exp(-1 * Temp4 * (1 + Temp3))) / (1 + Temp3));
                    }
                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Flux_traversant)
                    {
                        Efficacite_Echangeur = 1 / (1 / (1 - Math.Exp(-1 * Temp4)) + Temp3 / (1 - Math.Exp(-1 * Temp4 * Temp3)) - 1 / Temp4);
                    }

                    // Rescales the efficiency to the fresh-air stream: fresh 0.5 kg/s and rejected
                    // −0.4 kg/s give a factor 0.4 / 0.5 = 0.8.
                    if (Temp2 != 0)
                    {
                        Efficacite_Echangeur = Efficacite_Echangeur * Math.Min(Math.Abs(Temp2), Math.Abs(Temp1)) / Temp2;
                    }
                    else
                    {
                        Efficacite_Echangeur = 0;
                    }
                }
            }



            // Each named antifreeze status sets its own exhaust limit. Other statuses, apart from
            // Antigel_desactive, keep the entered T_sec_h_rep_LIM.
            if (Statut_Regulation_Antigel != RT_Statut_Regulation_Antigel.Antigel_desactive)
            {
                if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_ON_OFF)
                {
                    T_sec_h_rep_LIM = -5;
                }
                else if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_modulante)
                {
                    T_sec_h_rep_LIM = 0;
                }
                else if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_30)
                {
                    T_sec_h_rep_LIM = 5;
                }
            }


            if (Efficacite_Echangeur == 0)
            {
                Theta_souf_ag = T_AN;
                W_ag = 0;
            }
            else
            {
                // Fresh-air temperature at which the exhaust leaving the exchanger would reach the
                // limit: extract 20 °C, limit −5 °C and efficiency 0.8 give −11.25 °C. In heating
                // with antifreeze, colder fresh air is preheated up to this temperature; from −15
                // °C on 0.5 kg/s that costs 1006 × 0.5 × 3.75 ≈ 1886 W. Without antifreeze, the
                // exchanger is switched off below it.
                double Theta_AG_surg = Theta_extr_3_tot + (T_sec_h_rep_LIM - Theta_extr_3_tot) / Efficacite_Echangeur;

                if (m_Aut_ch == 1 && Is_Antigel == true)
                {
                    Theta_souf_ag = Math.Max(T_AN, Theta_AG_surg);
                    W_ag = Cpa * Qm_air_neuf_tot * Math.Max(0, Theta_souf_ag - T_AN);
                }
                else
                {
                    if (T_AN < Theta_AG_surg)
                    {
                        Efficacite_Echangeur = 0;
                    }
                    Theta_souf_ag = T_AN;
                    W_ag = 0;
                }
            }

            // Supply and rejected air share the same temperature swing: with efficiency 0.8, 0 °C
            // fresh air and 20 °C extract give 16 °C supply and 4 °C reject.
            Theta_souf_1 = Theta_souf_ag + Efficacite_Echangeur * (Theta_extr_3_tot - Theta_souf_ag);

            Theta_air_rejete = Theta_extr_3_tot - Efficacite_Echangeur * (Theta_extr_3_tot - Theta_souf_ag);


            // The humidity after the exchanger is the site outdoor humidity, whatever the well
            // does to the temperature.
            W_souf_1 = Climat.Wesite.Valeur;
        }

        /// <summary>
        /// Recirculated air is taken at Theta_extr_2_tot, before any extract-side humidification.
        /// Supply 1.0, fresh air 0.4, extract 22 °C and exchanger outlet 10 °C give (0.6 × 22 + 0.4
        /// × 10) / 1.0 = 17.2 °C. Below a 1e-5 supply, the exchanger outlet passes straight
        /// through.
        /// </summary>
        protected void Calcul_Boite_De_Melange_Partie_I()
        {
            if (Qm_souf_cond_tot >= Math.Pow(10, -5))
            {
                Theta_souf_mel = ((Qm_souf_cond_tot - Qm_air_neuf_tot) * Theta_extr_2_tot + Qm_air_neuf_tot * Theta_souf_1) / Qm_souf_cond_tot;
                W_souf_mel = ((Qm_souf_cond_tot - Qm_air_neuf_tot) * W_extr_2 + Qm_air_neuf_tot * W_souf_1) / Qm_souf_cond_tot;
            }
            else
            {
                Theta_souf_mel = Theta_souf_1;
                W_souf_mel = W_souf_1;
            }
        }

        /// <summary>
        /// Supply fan heat: 500 W on 1 kg/s adds about 0.40 °C, and humidity is unchanged.
        /// </summary>
        protected void Calcul_Ventilateur_Soufflage_Partie_I()
        {
            if (Qm_souf_cond_tot < Math.Pow(10, -5))
            {
                Theta_souf_2 = Theta_souf_mel;
            }
            else
            {
                Theta_souf_2 = Theta_souf_mel + m_Rendement_el_vent * Pvent_souf / (Cpa * Qm_souf_cond_tot);
            }

            W_souf_2 = W_souf_mel;
        }

        /// <summary>
        /// Preheating and winter humidification apply only to simple or double flux units without
        /// rafnoc; other types and rafnoc hours pass the fan outlet state straight on. Preheating
        /// from 10 °C to 14 °C on 1 kg/s costs 1006 × 4 = 4024 W.
        /// </summary>
        protected void Calcul_Pretraitement_Air_Saison_Chauffage_Partie_I()
        {
            if ((this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux || this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Double_flux) && m_i_rafnoc_active == 0)
            {
                Tau_CH_FR = 1;

                if (m_Aut_ch == 1 && Is_Prechaud == true && (Climat.Theta_ext.Valeur < Theta_ex_prechaud) && (Qm_souf_cond_tot > 1E-5))
                {
                    // Preheating lifts the air up to Theta_cons_prechaud at most and never cools
                    // it.
                    Theta_souf_prechaud = Math.Max(Theta_cons_prechaud, Theta_souf_2);
                    Q_prechaud = Cpa * Qm_souf_cond_tot * Math.Max(0, Theta_souf_prechaud - Theta_souf_2);
                }
                else
                {
                    Theta_souf_prechaud = Theta_souf_2;
                    Q_prechaud = 0;
                }

                if (m_Aut_ch == 1 && Is_ChaudHR == true && Qm_souf_cond_tot > 1E-5)
                {
                    // EAU humidification keeps the temperature and aims at W_cons, capped by
                    // Wmax_as at the preheated temperature. Raising humidity by 0.002 on 1 kg/s
                    // costs 2.501e6 × 0.002 ≈ 5002 W in Q_HR.
                    if (Type_Humidification == E_Type_Humidification.EAU)
                    {
                        double Temp1 = 18.8161;
                        double Temp2 = 4110.34;
                        double Temp3 = 235d;


                        double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Theta_souf_prechaud + Temp3));

                        W_souf_3 = Math.Min(Wmax_as_interm, Math.Max(W_souf_2, W_cons));
                        Theta_souf_3 = Theta_souf_prechaud;
                        Q_HR = Qm_souf_cond_tot * m_L * Math.Max(0, W_souf_3 - W_souf_2);
                    }

                    // The adiabatic humidifier uses no heat. The target is capped by the FADIAB
                    // potential, the temperature drops by m_L / Cpa per unit added, and the water
                    // flow is kept for the winter pump.
                    if (Type_Humidification == E_Type_Humidification.ADIABATIQUE)
                    {
                        double W_surg_souf_inter = W_souf_2 + m_Efficacite_hum * FADIAB(Theta_souf_prechaud, W_souf_2);

                        W_souf_3 = Math.Min(W_surg_souf_inter, Math.Max(W_souf_2, W_cons));

                        Theta_souf_3 = Theta_souf_prechaud - m_L / Cpa * (W_souf_3 - W_souf_2);
                        Q_HR = 0;
                        Qm_eau_pompe_hiver = Qm_souf_cond_tot * Math.Max(0, W_souf_3 - W_souf_2);
                    }
                }
                else
                {
                    Theta_souf_3 = Theta_souf_prechaud;
                    W_souf_3 = W_souf_2;
                    Q_HR = 0;
                }
            }
            else
            {
                Theta_souf_3 = Theta_souf_2;
                W_souf_3 = W_souf_2;
                Q_HR = 0;
                Q_prechaud = 0;
            }
        }

        /// <summary>
        /// Precooling acts after the heating step, on simple and double flux units without rafnoc;
        /// in all other cases the heating step's outlet stays as it is.
        /// </summary>
        protected void Calcul_Pretraitement_Air_Saison_Refroidissement_Partie_I()
        {
            if (((this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_flux || this.Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Double_flux)) && m_i_rafnoc_active == 0)
            {
                Tau_CH_FR = 1;

                if (m_Aut_fr == 1 && Is_Prefroid == true && (Climat.Theta_ext.Valeur > Theta_ex_prefroid) && Qm_souf_cond_tot > 1E-5)
                {
                    double Temp1 = 18.8161;
                    double Temp2 = 4110.34;
                    double Temp3 = 235d;
                    // The coil surface is taken at Theta_dim_fr + 2, and Temp5 is the share of air
                    // that does not reach it. With Theta_dim_fr 7, set point 16 °C and fan outlet
                    // 26 °C, Temp5 = 7 / 17 ≈ 0.41, so about 59 % of the excess above Wmax_as at 9
                    // °C is removed. Sensible Q_prefroid is 1006 × (16 − 26) = −10060 W on 1 kg/s.
                    double Temp4 = Theta_dim_fr + 2;

                    double Temp5 = Math.Min(1, (Theta_cons_prefroid - Temp4) / (Theta_souf_2 - Temp4));
                    double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Temp4 + Temp3));
                    double LW_interm = Math.Min(0, Wmax_as_interm - W_souf_2) * (1 - Temp5);
                    W_souf_3 = W_souf_2 + LW_interm;
                    // Starting from Theta_souf_2 here replaces the heating step's result for the
                    // hour. The temperature is lowered to the set point and never raised.
                    Theta_souf_3 = Theta_souf_2 - Math.Max(0, Theta_souf_2 - Theta_cons_prefroid);

                    Q_prefroid = Qm_souf_cond_tot * (Cpa * (Theta_souf_3 - Theta_souf_2) + m_L * LW_interm);
                }
                else
                {
                    Theta_souf_3 = Theta_souf_3;
                    W_souf_3 = W_souf_3;
                    Q_prefroid = 0;
                }
            }
            else
            {
                Theta_souf_3 = Theta_souf_3;
                W_souf_3 = W_souf_3;
                Q_prefroid = 0;
            }
        }

        /// <summary>
        /// Direct evaporative cooling of the supply air runs only when adiabatic treatment is
        /// allowed and the group humidity is under 0.7 times the exponential Wmax_as at group
        /// temperature. The summer pump flow is then recomputed from the supply humidity gain in
        /// every case, replacing the extract-side value.
        /// </summary>
        protected void Calcul_Rafraichissement_Evaporatif_Partie_I()
        {
            double W_surg_souf_inter = Math.Pow(10, -3) * Math.Exp(18.8161 - 4110.34 / (Theta_Groupe() + 235));
            if (Type_HR_Ete == E_Type_Humidification_Ete.RAFRAICHISSEMENT_EVAPORATIF_DIRECT && Aut_adiab == 1)
            {
                double W_as_inter = W_souf_2;
                if (W_Groupe() < 0.7 * W_surg_souf_inter)
                {
                    W_as_inter = W_souf_2 + m_Efficacite_hum * FADIAB(Theta_souf_2, W_souf_2);

                    double Wmax_as_interm = Math.Pow(10, -3) * Math.Exp(18.8161 - 4110.34 / (Theta_souf_2 + 235));
                    double Wss_as_inter = m_Efficacite_hum * Wmax_as_interm;

                    // As on the extract side, the gain is capped at m_Efficacite_hum × Wmax_as; if
                    // the cap lies below the fan outlet humidity, the air keeps W_souf_2.
                    if (Wss_as_inter < W_as_inter)
                    {
                        W_as_inter = Wss_as_inter;
                    }
                    else if (Wss_as_inter < W_souf_2)
                    {
                        W_as_inter = W_souf_2;
                    }
                }

                W_souf_3 = W_as_inter;

                Theta_souf_3 = Theta_souf_2 - m_L / Cpa * (W_souf_3 - W_souf_2);
            }
            else
            {
                W_souf_3 = W_souf_3;
                Theta_souf_3 = Theta_souf_3;
            }

            Qm_eau_pompe_ete = Qm_souf_cond_tot * Math.Max(0, W_souf_3 - W_souf_2);
        }

        /// <summary>
        /// Carries the treated air through each item's supply duct with the same exponential loss
        /// as the extract side. It then updates each item's temperature, humidity and density and
        /// lets all items recompute their mass flows. The new Rho_Souff is what the next hour's
        /// flow calculation multiplies by. An item with zero flow but nonzero duct conductance gets
        /// exp(−∞) = 0 and takes the surrounding temperature.
        /// </summary>
        protected void Calcul_Temperature_Air_Souffle_Locaux_Partie_I()
        {
            Theta_air_souffle_tot = Theta_souf_3;
            W_air_souffle_tot = W_souf_3;

            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                double Theta_e_avec_ground_interm = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;

                double A_cond_souf_ENV_interm = anItem.A_cond_souf * (1d - anItem.Ratfuitevc);
                double U_union_cond_souf_ENV_interm = A_cond_souf_ENV_interm / (anItem.R_souf + 0.02);

                Theta_air_souffle[anItem.Index] = Theta_air_souffle_tot - (Theta_air_souffle_tot - Theta_e_avec_ground_interm) * (1 - Math.Exp(-1 * U_union_cond_souf_ENV_interm / (Cpa * Qm_souf_cond[anItem.Index])));
                W_air_souffle[anItem.Index] = W_air_souffle_tot;
                // Same density formula as Rho_AN, taken at the delivered temperature.
                Rho_air_souffle[anItem.Index] = 35160.0 / 100.0 / (273 + Theta_air_souffle[anItem.Index]);

                anItem.Temp_Souff = Theta_air_souffle[anItem.Index];
                anItem.W_Souff = W_air_souffle[anItem.Index];
                anItem.Rho_Souff = Rho_air_souffle[anItem.Index];

                anItem.Calcul_Massique_Specifique();
            }

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                anItem.Calcul_Massique_Specifique();
            }
        }

        /// <summary>
        /// Adds fan, adiabatic pump, winter humidifier pump, exchanger and hydraulic well power.
        /// Half the sum goes to the supply items and half to the extract items, each in proportion
        /// to its specific flow: 400 W with an item carrying 0.3 of 0.6 gives 100 W. The negative
        /// extract flows keep the ratio positive.
        /// </summary>
        protected void Calcul_Consommation_Ventilateur_Et_Pompes_Humidificateur_Partie_I()
        {
            W_vent = Pvent_rep + Pvent_souf;

            if (Type_HR_Ete != E_Type_Humidification_Ete.MINTERIEUR && Aut_adiab == 1)
            {
                // Pump power as a rational function of the pump water flow; it is 0 when that flow
                // is 0.
                W_aux_adiab = Qm_eau_pompe_ete / 3600 * (-0.0057 * Math.Pow(Qm_eau_pompe_ete, 2) - 0.7842 * Qm_eau_pompe_ete + 18778) / (-3 * Math.Pow(10, -7) * Math.Pow(Qm_eau_pompe_ete, 2) + 0.0004 * Qm_eau_pompe_ete + 0.0031);
            }
            else
            {
                W_aux_adiab = 0;
            }

            if (Is_ChaudHR == true && Type_Humidification == E_Type_Humidification.ADIABATIQUE)
            {
                W_aux_chaudHR = Qm_eau_pompe_hiver / 3600 * (-0.0057 * Math.Pow(Qm_eau_pompe_hiver, 2) - 0.7842 * Qm_eau_pompe_hiver + 18778) / (-3 * Math.Pow(10, -7) * Math.Pow(Qm_eau_pompe_hiver, 2) + 0.0004 * Qm_eau_pompe_hiver + 0.0031);
            }
            else
            {
                W_aux_chaudHR = 0;
            }

            foreach (IMoteur_Ventil_Specifique_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                anItem.C_vent_Qv = ((W_vent + W_aux_adiab + W_aux_chaudHR + W_ech + conso_puit_hydraulique) * Qm_rep_spec[anItem.Index] / Qm_rep_spec_tot) / 2;
            }

            foreach (IMoteur_Ventil_Specifique_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                anItem.C_vent_Qv = ((W_vent + W_aux_adiab + W_aux_chaudHR + W_ech + conso_puit_hydraulique) * Qm_souf_spec[anItem.Index] / Qm_souf_spec_tot) / 2;
            }
        }

        #endregion

        #region Méthodes de calcul phase de recalcul (calcul physiquement la valeur)
        protected void Calcul_Apport_Deperdition_Ventilation_ZN_Partie_II()
        {
            P_ZN_h = 0;
            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                P_ZN_h = P_ZN_h + (Cpa + Cpv * W_air_souffle_tot) * Qm_souf_spec[anItem.Index] * (Theta_air_souffle[anItem.Index] - anItem.Temp_Int);
            }
        }
        /// <summary>
        /// Part II fresh-air temperature and well share. Unlike Part I, it leaves Rho_AN alone and
        /// uses the recalculated fresh-air flow set in Run_PartieII_Init.
        /// </summary>
        protected void Calcul_Masse_Volumique_AN_Et_Air_Repris_Partie_II()        /// CONSOMMATION PUIT !
        {
            conso_puit_hydraulique_recalc = 0d;
            switch (naturePuitConnecte)
            {
                case 0: // Pas de puits
                    T_AN_recalc = Climat.Theta_ext.Valeur;
                    break;
                case 1: // Puits climatique
                    T_AN_recalc = m_COMETH_Puits_Climatique_connecte.T_air_out;
                    break;
                case 2: // Puits hydraulique
                    T_AN_recalc = Climat.Theta_ext.Valeur + m_COMETH_Puits_Hydraulique_connecte.E_batt_h * (m_COMETH_Puits_Hydraulique_connecte.Theta_eau_out_PH - Climat.Theta_ext.Valeur);
                    conso_puit_hydraulique_recalc = m_COMETH_Puits_Hydraulique_connecte.W_PH_elec * (Qm_air_neuf_tot_recalc / m_COMETH_Puits_Hydraulique_connecte.qm_air_neuf_total);
                    break;
            }
        }

        /// <summary>
        /// Part II assumes full active flow, so every supply item gets its CH flow and every entry
        /// must be a DAV supply item. Unlike Part I, the conditioned flow, not the specific one, is
        /// written back to Qv_souf.
        /// </summary>
        protected void Calcul_Debits_Massiques_Souf_Partie_II()
        {
            Qm_souf_cond_tot_recalc = 0d;
            Qm_souf_spec_tot_recalc = 0d;

            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                double Qm_souf_cond_interm = 0;


                Qm_souf_cond_interm = anItem.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Qv_souf_CH_cond;



                Qm_souf_cond_recalc[anItem.Index] = Qm_souf_cond_interm;

                double Qm_SOUFF_min_exlfuitevc_interm = 0;
                if (anItem.Ratfuitevc != 0.0)
                {
                    Qm_SOUFF_min_exlfuitevc_interm = anItem.Rho_Souff * anItem.Ratfuitevc * Math.Pow(10, -6);
                }
                else
                {
                    Qm_SOUFF_min_exlfuitevc_interm = anItem.Rho_Souff * Math.Pow(10, -6);
                }

                double Qm_SOUFF_exlfuitevc_interm = Qm_souf_cond_recalc[anItem.Index] - anItem.Rho_Souff * (1d - anItem.Ratfuitevc) * anItem.Qv_souf_fuites;
                Qm_souf_spec_recalc[anItem.Index] = Math.Max(Qm_SOUFF_min_exlfuitevc_interm, Qm_SOUFF_exlfuitevc_interm);
                anItem.Qv_souf = Qm_souf_cond_recalc[anItem.Index] / anItem.Rho_Souff;


                Qm_souf_cond_tot_recalc = Qm_souf_cond_tot_recalc + Qm_souf_cond_recalc[anItem.Index];
                Qm_souf_spec_tot_recalc = Qm_souf_spec_tot_recalc + Qm_souf_spec_recalc[anItem.Index];
            }
        }
        /// <summary>
        /// Part II fresh-air flow. Every item contributes its Taux_AN_min share, there is no rafnoc
        /// or simple-flux shortcut and no 1e-5 clipping, and the band test reads the Part I T_AN.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Neuf_Partie_II()
        {
            if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
            {
                Qm_air_neuf_tot_recalc = Qm_souf_cond_tot_recalc;
            }
            else
            {
                Qm_air_neuf_tot_min_recalc = 0d;
                foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
                {
                    Qm_air_neuf_tot_min_recalc = Qm_air_neuf_tot_min_recalc + Qm_souf_cond_recalc[anItem.Index] * ((COMETH_Ventil_Specifique_Souffle_DAV)anItem).Taux_AN_min;
                }

                if (T_AN <= m_T_ENC)
                {
                    Qm_air_neuf_tot_recalc = Qm_air_neuf_tot_min_recalc;
                }
                else
                {
                    if (m_T_ENC < T_AN && T_AN < m_T_ENF)
                    {
                        Qm_air_neuf_tot_recalc = Qm_air_neuf_tot_min_recalc + (Qm_souf_cond_tot_recalc - Qm_air_neuf_tot_min_recalc) * (T_AN - m_T_ENC) / (m_T_ENF - m_T_ENC);
                    }
                    else
                    {
                        if (m_Type_Regul_AN == E_Type_Regulation.A_temperature_fixe)
                        {
                            Qm_air_neuf_tot_recalc = Qm_air_neuf_tot_min_recalc;
                        }
                        else
                        {
                            if (T_AN < Theta_Groupe())
                            {
                                Qm_air_neuf_tot_recalc = Qm_souf_cond_tot_recalc;
                            }
                            else
                            {
                                Qm_air_neuf_tot_recalc = Qm_air_neuf_tot_min_recalc;
                            }
                        }
                    }
                }
            }

            if (Qm_souf_cond_tot_recalc != 0.0)
            {
                m_Taux_AN_recalc = Qm_air_neuf_tot_recalc / Qm_souf_cond_tot_recalc;
            }
            else
            {
                m_Taux_AN_recalc = 0d;
            }
        }
        /// <summary>
        /// Extract flows at the CH value for every item, with the same negative cap as Part I. The
        /// conditioned flow is written to Qv_rep before the leak share is removed.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Repris_Partie_II()
        {
            Qm_rep_cond_tot_recalc = 0d;
            Qm_rep_spec_tot_recalc = 0d;

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                double Qm_rep_cond_inter = 0;


                Qm_rep_cond_inter = anItem.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)anItem).Qv_rep_CH_cond;



                Qm_rep_cond_recalc[anItem.Index] = Qm_rep_cond_inter;
                anItem.Qv_rep = Qm_rep_cond_recalc[anItem.Index] / anItem.Rho_Int;

                double Qm_REP_max_exlfuitevc_inter = 0;
                if (anItem.Ratfuitevc != 0.0)
                {
                    Qm_REP_max_exlfuitevc_inter = -anItem.Rho_Int * anItem.Ratfuitevc * Math.Pow(10, -6);
                }
                else
                {
                    Qm_REP_max_exlfuitevc_inter = -anItem.Rho_Int * Math.Pow(10, -6);
                }

                double Qm_REP_exlfuitevc_inter = Qm_rep_cond_recalc[anItem.Index] - anItem.Rho_Int * (1d - anItem.Ratfuitevc) * anItem.Qv_rep_fuites;
                Qm_rep_spec_recalc[anItem.Index] = Math.Min(Qm_REP_max_exlfuitevc_inter, Qm_REP_exlfuitevc_inter);


                Qm_rep_cond_tot_recalc = Qm_rep_cond_tot_recalc + Qm_rep_cond_recalc[anItem.Index];
                Qm_rep_spec_tot_recalc = Qm_rep_spec_tot_recalc + Qm_rep_spec_recalc[anItem.Index];
            }
        }

        /// <summary>
        /// Same split of extract into recirculated and rejected air as in Part I, on the
        /// recalculated totals.
        /// </summary>
        protected void Calcul_Debits_Massiques_Air_Rejete_Partie_II()
        {
            if (Qm_souf_cond_tot_recalc >= Math.Pow(10, -5))
            {
                if (m_Taux_AN_recalc < 1d)
                {
                    Qm_rep_cond_tot_recalc = Math.Min(Qm_rep_cond_tot_recalc, (Qm_air_neuf_tot_recalc - Qm_souf_cond_tot_recalc));
                    Qm_air_extrait_recalc = Qm_rep_cond_tot_recalc - (Qm_air_neuf_tot_recalc - Qm_souf_cond_tot_recalc);
                }
                else
                {
                    Qm_air_extrait_recalc = Qm_rep_cond_tot_recalc;
                }
            }
            else
            {
                Qm_air_extrait_recalc = Qm_rep_cond_tot_recalc;
            }
        }
        /// <summary>
        /// In Part II the fans always run at their CH power.
        /// </summary>
        protected void Calcul_Puissances_Ventilateurs_Partie_II()
        {
            Pvent_rep_recalc = Pvent_rep_CH;
            Pvent_souf_recalc = Pvent_souf_CH;
        }

        protected void Calcul_Temperature_Et_Humidite_Reprise_Partie_II()
        {
            double Theta_cum_inter = 0;
            double W_cum_inter = 0;

            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                double A_cond_rep_env_interm = anItem.A_cond_rep * (1d - anItem.Ratfuitevc);
                double U_union_cond_rep_env_interm = A_cond_rep_env_interm / (anItem.R_rep + 0.02);
                double Theta_e_avec_ground_interm = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;

                double Theta_union_exlfuite_interm = (Qm_rep_spec_recalc[anItem.Index] * anItem.Temp_Int + (Qm_rep_cond_recalc[anItem.Index] - Qm_rep_spec_recalc[anItem.Index]) * Theta_e_avec_ground_interm) / Qm_rep_cond_recalc[anItem.Index];

                Theta_extr_1_recalc[anItem.Index] = Theta_union_exlfuite_interm - (Theta_union_exlfuite_interm - Theta_e_avec_ground_interm) * (1 - Math.Exp(-1 * U_union_cond_rep_env_interm / (Cpa * Math.Abs(Qm_rep_cond_recalc[anItem.Index]))));
                Theta_cum_inter = Theta_cum_inter + Qm_rep_cond_recalc[anItem.Index] * Theta_extr_1_recalc[anItem.Index];
                W_cum_inter = W_cum_inter + Qm_rep_cond_recalc[anItem.Index] * anItem.W_Int;
            }

            Theta_extr_1_tot_recalc = Theta_cum_inter / Qm_rep_cond_tot_recalc;
            W_extr_1_recalc = W_cum_inter / Qm_rep_cond_tot_recalc;

            if (Qm_rep_cond_tot_recalc > -Math.Pow(10, -5))
            {
                Theta_extr_2_tot_recalc = Theta_extr_1_tot_recalc;
            }
            else       //% reprise
            {
                Theta_extr_2_tot_recalc = Theta_extr_1_tot_recalc + m_Rendement_el_vent * Pvent_rep_recalc / (Cpa * Math.Abs(Qm_rep_cond_tot_recalc));
            }

            W_extr_2_recalc = W_extr_1_recalc;
            if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
            {
                W_extr_hum_recalc = W_extr_2_recalc + m_Efficacite_hum * FADIAB(Theta_extr_2_tot_recalc, W_extr_2_recalc);
                double Wmax_as_interm = Math.Pow(10, -3) * Math.Exp(18.8161 - (4110.34d) / (Theta_extr_2_tot_recalc + 235));
                double Wextr_hum_max_interm = m_Efficacite_hum * Wmax_as_interm;

                if (Wextr_hum_max_interm < W_extr_hum_recalc)
                {
                    W_extr_hum_recalc = Wextr_hum_max_interm;
                }
                else if (Wextr_hum_max_interm < W_extr_2_recalc)
                {
                    W_extr_hum_recalc = Wextr_hum_max_interm;
                }


                W_extr_3_recalc = W_extr_hum_recalc;
                Theta_extr_3_tot_recalc = Theta_extr_2_tot_recalc - m_L / m_Ca * (W_extr_hum_recalc - W_extr_2_recalc);
            }
            else
            {
                W_extr_3_recalc = W_extr_2_recalc;
                Theta_extr_3_tot_recalc = Theta_extr_2_tot_recalc;
            }

            Qm_eau_pompe_ete_recalc = Qm_rep_cond_tot_recalc * Math.Max(0, W_extr_3_recalc - W_extr_2_recalc);
        }

        protected void Calcul_Echangeur_Et_Regulation_Partie_II()
        {
            if (Is_ByPass == true)
            {

                if (m_i_rafnoc_active == 1)
                {
                    Activation_Bypass_recalc = 1;
                }
                else
                {
                    if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
                    {
                        Activation_Bypass_recalc = 0;
                    }
                    else
                    {
                        if (m_Aut_ch == 0)                                                                      // Saison refroidissement
                        {
                            if (T_AN_recalc < Theta_Groupe() && T_AN_recalc > T_ext_bp_ete && Theta_Groupe() > T_int_bp_ete)
                            {
                                Activation_Bypass_recalc = 1;
                            }
                            else
                            {
                                Activation_Bypass_recalc = 0;
                            }
                        }
                        else  //(exeption faite hors puits )
                        {
                            if (T_AN_recalc < Theta_Groupe() && T_AN_recalc > T_ext_bp_hiver && Theta_Groupe() > T_int_bp_hiver)
                            {
                                Activation_Bypass_recalc = 1;
                            }
                            else
                            {
                                Activation_Bypass_recalc = 0;
                            }
                        }
                    }
                }
            }

            if (Activation_Bypass_recalc == 1 || this.Type_Echangeur == RT_Type_Echangeur_Ventilation.PAS_D_ECHANGEUR || Qm_souf_cond_tot_recalc < Math.Pow(10, -5))
            {
                Efficacite_Echangeur_recalc = 0;
                W_ech_recalc = 0;
            }
            else
            {
                W_ech_recalc = P_elec_ech;

                if (this.Type_Echangeur == RT_Type_Echangeur_Ventilation.HYGIENIQUE)
                {
                    Efficacite_Echangeur_recalc = Epsilon_t;
                }
                else if (this.Type_Echangeur == RT_Type_Echangeur_Ventilation.ECHANGEUR_HYGIENIQUE_REFRIGERANT)
                {

                    double Temp1 = Cpa * Qm_air_extrait_recalc;
                    double Temp2 = Cpa * Qm_air_neuf_tot_recalc;                                                    // Attention check si reprise
                    double Temp3 = Math.Min(Math.Abs(Temp2), Math.Abs(Temp1)) / Math.Max(Math.Abs(Temp2), Math.Abs(Temp1));
                    double Temp4 = UA / Math.Min(Math.Abs(Temp2), Math.Abs(Temp1));                          // Attention check si reprise


                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille._Flux_a_contrecourant_parfait_parallele_ASHRAE)
                    {
                        if (Temp3 == 1)
                        {
                            Efficacite_Echangeur_recalc = (Temp4 / (Temp4 + 1));
                        }
                        else
                        {
                            Efficacite_Echangeur_recalc = ((1 - Math.Exp(-1 * Temp4 * (1 - Temp3))) / (1 - Temp3 * Math.Exp(-1 * Temp4 * (1 - Temp3))));
                        }
                    }

                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Contre_courant)
                    {
                        Efficacite_Echangeur_recalc = ((1 - Math.Exp(-1 * Temp4 * (1 + Temp3))) / (1 + Temp3));
                    }
                    if (Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Flux_traversant)
                    {
                        Efficacite_Echangeur_recalc = 1 / (1 / (1 - Math.Exp(-1 * Temp4)) + Temp3 / (1 - Math.Exp(-1 * Temp4 * Temp3)) - 1 / Temp4);
                    }

                    if (Temp2 != 0)
                    {
                        Efficacite_Echangeur_recalc = Efficacite_Echangeur_recalc * Math.Min(Math.Abs(Temp2), Math.Abs(Temp1)) / Temp2;
                    }
                    else
                    {
                        Efficacite_Echangeur_recalc = 0;
                    }
                }
            }

            if (Statut_Regulation_Antigel != RT_Statut_Regulation_Antigel.Antigel_desactive)
            {
                if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_ON_OFF)
                {
                    T_sec_h_rep_LIM = -5;
                }
                else if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_modulante)
                {
                    T_sec_h_rep_LIM = 0;
                }
                else if (Statut_Regulation_Antigel == RT_Statut_Regulation_Antigel.Antigel_30)
                {
                    T_sec_h_rep_LIM = 5;
                }
            }

            if (Efficacite_Echangeur_recalc == 0)
            {
                Theta_souf_ag_recalc = T_AN_recalc;
                W_ag_recalc = 0;
            }
            else
            {
                double Theta_AG_surg = Theta_extr_3_tot_recalc + (T_sec_h_rep_LIM - Theta_extr_3_tot_recalc) / Efficacite_Echangeur_recalc;

                if (m_Aut_ch == 1 && Is_Antigel == true)
                {
                    Theta_souf_ag_recalc = Math.Max(T_AN_recalc, Theta_AG_surg);
                    W_ag_recalc = Cpa * Qm_air_neuf_tot_recalc * Math.Max(0, Theta_souf_ag_recalc - T_AN_recalc);
                }
                else
                {
                    if (T_AN_recalc < Theta_AG_surg)
                    {
                        Efficacite_Echangeur_recalc = 0;
                    }
                    Theta_souf_ag_recalc = T_AN_recalc;
                    W_ag_recalc = 0;
                }
            }

            Theta_souf_1_recalc = Theta_souf_ag_recalc + Efficacite_Echangeur_recalc * (Theta_extr_3_tot_recalc - Theta_souf_ag_recalc);

            Theta_air_rejete_recalc = Theta_extr_3_tot_recalc - Efficacite_Echangeur_recalc * (Theta_extr_3_tot_recalc - Theta_souf_ag_recalc);


            W_souf_1_recalc = Climat.Wesite.Valeur;
        }

        protected void Calcul_Boite_De_Melange_Partie_II()
        {
            if (Qm_souf_cond_tot_recalc >= Math.Pow(10, -5))
            {
                Theta_souf_mel_recalc = ((Qm_souf_cond_tot_recalc - Qm_air_neuf_tot_recalc) * Theta_extr_2_tot_recalc + Qm_air_neuf_tot_recalc * Theta_souf_1_recalc) / Qm_souf_cond_tot_recalc;
                W_souf_mel_recalc = ((Qm_souf_cond_tot_recalc - Qm_air_neuf_tot_recalc) * W_extr_2_recalc + Qm_air_neuf_tot_recalc * W_souf_1_recalc) / Qm_souf_cond_tot_recalc;
            }
            else
            {
                Theta_souf_mel_recalc = Theta_souf_1_recalc;
                W_souf_mel_recalc = W_souf_1_recalc;
            }
        }

        /// <summary>
        /// Same supply fan heat as Part I, using the CH supply fan power.
        /// </summary>
        protected void Calcul_Ventilateur_Soufflage_Partie_II()
        {
            if (Qm_souf_cond_tot_recalc < Math.Pow(10, -5))
            {
                Theta_souf_2_recalc = Theta_souf_mel_recalc;
            }
            else
            {
                Theta_souf_2_recalc = Theta_souf_mel_recalc + m_Rendement_el_vent * Pvent_souf_recalc / (Cpa * Qm_souf_cond_tot_recalc);
            }

            W_souf_2_recalc = W_souf_mel_recalc;
        }
        /// <summary>
        /// Preheating and humidification on the recalculated stream. Unlike Part I, it does not
        /// check m_Aut_ch, Is_Prechaud or the supply threshold, and the preheating energy goes into
        /// Q_chaud_recalc.
        /// </summary>
        protected void Calcul_Pretraitement_Air_Saison_Chauffage_Partie_II()
        {
            Tau_CH_FR = 1;

            if (Climat.Theta_ext.Valeur < Theta_ex_prechaud)
            {
                Theta_souf_prechaud_recalc = Math.Max(Theta_cons_prechaud, Theta_souf_2_recalc);
                Q_chaud_recalc = Cpa * Qm_souf_cond_tot_recalc * Math.Max(0, Theta_souf_prechaud_recalc - Theta_souf_2_recalc);
            }
            else
            {
                Theta_souf_prechaud_recalc = Theta_souf_2_recalc;
                Q_chaud_recalc = 0;
            }

            if (Is_ChaudHR == true)
            {
                if (Type_Humidification == E_Type_Humidification.EAU)
                {
                    double Temp1 = 18.8161;
                    double Temp2 = 4110.34;
                    double Temp3 = 235d;
                    double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Theta_souf_prechaud_recalc + Temp3));

                    W_souf_3_recalc = Math.Min(Wmax_as_interm, Math.Max(W_souf_2_recalc, W_cons));
                    Theta_souf_3_recalc = Theta_souf_prechaud_recalc;
                    Q_HR_recalc = Qm_souf_cond_tot_recalc * m_L * Math.Max(0, W_souf_3_recalc - W_souf_2_recalc);
                }

                if (Type_Humidification == E_Type_Humidification.ADIABATIQUE)
                {
                    double W_surg_souf_inter = W_souf_2_recalc + m_Efficacite_hum * FADIAB(Theta_souf_prechaud_recalc, W_souf_2_recalc);

                    W_souf_3_recalc = Math.Min(W_surg_souf_inter, Math.Max(W_souf_2_recalc, W_cons));

                    Theta_souf_3_recalc = Theta_souf_prechaud_recalc - m_L / Cpa * (W_souf_3_recalc - W_souf_2_recalc);
                    Q_HR_recalc = 0;

                    Qm_eau_pompe_hiver_recalc = Qm_souf_cond_tot_recalc * Math.Max(0, W_souf_3_recalc - W_souf_2_recalc);
                }
            }
            else
            {
                Theta_souf_3_recalc = Theta_souf_prechaud_recalc;
                W_souf_3_recalc = W_souf_2_recalc;
                Q_HR_recalc = 0;
            }
        }

        protected void Calcul_Pretraitement_Air_Saison_Refroidissement_Partie_II()
        {
            Tau_CH_FR = 1;

            if (Climat.Theta_ext.Valeur > Theta_ex_prefroid)
            {
                double Temp1 = 18.8161;
                double Temp2 = 4110.34;
                double Temp3 = 235d;
                double Temp4 = Theta_dim_fr + 2;
                double Temp5 = Math.Min(1, (Theta_cons_prefroid - Temp4) / (Theta_souf_2_recalc - Temp4));

                double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Temp4 + Temp3));
                double LW_interm = Math.Min(0, Wmax_as_interm - W_souf_2_recalc) * (1 - Temp5);
                W_souf_3_recalc = W_souf_2_recalc - LW_interm;

                Theta_souf_3_recalc = Theta_souf_2_recalc - Math.Max(0, Theta_souf_2_recalc - Theta_cons_prefroid);
                Q_froid_recalc = Qm_souf_cond_tot_recalc * (Cpa * Math.Max(0, Theta_souf_2_recalc - Theta_cons_prefroid) + m_L * LW_interm);
            }
            else
            {
                Theta_souf_3_recalc = Theta_souf_2_recalc;
                W_souf_3_recalc = W_souf_2_recalc;
                Q_froid_recalc = 0;
            }
        }

        /// <summary>
        /// Per-item supply temperatures after the ducts for the recalculated stream; unlike Part I,
        /// they are not written into the items.
        /// </summary>
        protected void Calcul_Temperature_Air_Souffle_Si_Pretraitement_Partie_II()
        {
            Theta_air_souffle_tot_recalc = Theta_souf_3_recalc;
            W_air_souffle_tot_recalc = W_souf_3_recalc;

            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                double Theta_e_avec_ground_interm = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;

                double A_cond_souf_ENV_interm = anItem.A_cond_souf * (1d - anItem.Ratfuitevc);
                double U_union_cond_souf_ENV_interm = A_cond_souf_ENV_interm / (anItem.R_souf + 0.02);

                Theta_air_souffle_recalc[anItem.Index] = Theta_air_souffle_tot_recalc - (Theta_air_souffle_tot_recalc - Theta_e_avec_ground_interm) * (1 - Math.Exp(-1 * U_union_cond_souf_ENV_interm / (Cpa * Qm_souf_cond_recalc[anItem.Index])));
                W_air_souffle_recalc[anItem.Index] = W_air_souffle_tot_recalc;
            }
        }

        /// <summary>
        /// Sets the temperature needed at the room outlets. For Generale units it is the group
        /// temperature plus (load + P_ZN_h) over the specific flow's capacity: 2000 W, −1000 W and
        /// 510.3 give 20 + 1000 / 510.3 ≈ 21.96 °C. Cooling is handled after heating, so it wins
        /// when both hold; when neither holds, the previous value stays.
        /// </summary>
        protected void Calcul_Temperature_Air_Souffle_Bouches_Partie_II()
        {
            if (Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale)
            {
                Tau_CH_FR = 1;
                if (Sum_Qsys_ch > 0 || isReport_ch_h_1)
                {
                    Theta_souf_bouches = Theta_Groupe() + (Sum_Qsys_ch + P_ZN_h) / ((Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc);
                }


                if (Sum_Qsys_fr < 0 || isReport_fr_h_1)
                {
                    
                    Theta_souf_bouches = Theta_Groupe() + (Sum_Qsys_fr + P_ZN_h) / ((Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc);
                }
            }


            // DAC units first try the nominal supply temperature and cover only part of the hour.
            // With 510.3, group 20 °C and P_ZN_h −1000 W, 25 °C delivers 3551.5 W, so a 2000 W
            // need gives Tau_CH_FR ≈ 0.563. A ratio above 1 switches to the Generale formula and
            // Tau_CH_FR becomes 1; a carried-over report also forces 1.
            if (Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC)
            {
                double Qdouble_surg_souf_inter = 0;
                double Tau_surg_CH_FR_inter = 0;

                if (Sum_Qsys_ch > 0 || isReport_ch_h_1)
                {
                    Theta_souf_bouches = Theta_souf_nom_chaud;
                    Qdouble_surg_souf_inter = (Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc * (Theta_souf_bouches - Theta_Groupe()) - P_ZN_h;
                    Tau_surg_CH_FR_inter = Sum_Qsys_ch / Qdouble_surg_souf_inter;

                    if (Tau_surg_CH_FR_inter > 1)
                    {
                        Theta_souf_bouches = Theta_Groupe() + (Sum_Qsys_ch + P_ZN_h) / ((Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc);
                    }

                    if (isReport_ch_h_1 == true)
                    {
                        Tau_CH_FR = 1;
                    }
                    else
                    {
                        Tau_CH_FR = Math.Min(1, Tau_surg_CH_FR_inter);
                    }
                }

                if (Sum_Qsys_fr < 0 || isReport_fr_h_1)
                {
                    // For cooling, the starting point is the flow-weighted temperature the fan
                    // outlet air reaches after the ducts without any coil, capped at
                    // Theta_souf_nom_froid.
                    Theta_souf_bouches = 0;

                    foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
                    {
                        double A_cond_souf_ENV_interm = anItem.A_cond_souf * (1d - anItem.Ratfuitevc);
                        double U_union_cond_souf_ENV_interm = A_cond_souf_ENV_interm / (anItem.R_souf + 0.02);

                        double Inter_frin = Math.Exp(-1 * U_union_cond_souf_ENV_interm / (Cpa * Qm_souf_cond_recalc[anItem.Index]));
                        double Theta_E_AVEC_GND_surg = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;
                        Theta_souf_bouches = Theta_souf_bouches + Qm_souf_cond_recalc[anItem.Index] * (Theta_souf_2_recalc - (Theta_souf_2_recalc - Theta_E_AVEC_GND_surg) * (1 - Inter_frin));
                    }

                    // Dividing by the recalculated supply total gives a flow-weighted mean; a zero
                    // total yields NaN.
                    Theta_souf_bouches = Theta_souf_bouches / Qm_souf_cond_tot_recalc;
                    Theta_souf_bouches = Math.Min(Theta_souf_bouches, Theta_souf_nom_froid);
                    Qdouble_surg_souf_inter = (Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc * (Theta_souf_bouches - Theta_Groupe()) - P_ZN_h;
                    Tau_surg_CH_FR_inter = Sum_Qsys_fr / Qdouble_surg_souf_inter;

                    if (Tau_surg_CH_FR_inter > 1)
                    {
                        Theta_souf_bouches = Theta_Groupe() + (Sum_Qsys_fr + P_ZN_h) / ((Cpa + Cpv * W_souf_2_recalc) * Qm_souf_spec_tot_recalc);
                    }

                    if (isReport_fr_h_1 == true)
                    {
                        Tau_CH_FR = 1;
                    }
                    else
                    {
                        Tau_CH_FR = Math.Min(1, Tau_surg_CH_FR_inter);
                    }
                }
            }
        }

        /// <summary>
        /// Inverts each duct loss to find the unit outlet temperature that delivers
        /// Theta_souf_bouches. From Theta_b = Tc − (Tc − Te)(1 − I) follows Tc = (Theta_b − Te(1 −
        /// I)) / I. With I 0.98, Te 0 °C and 25 °C at the outlets, Tc is 25.51 °C; the items are
        /// then flow-weighted.
        /// </summary>
        protected void Calcul_Temperature_Air_Souffle_Sortie_Centrale_Partie_II()
        {
            Theta_air_souffle_tot_recalc = 0;
            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                double A_cond_souf_ENV_interm = anItem.A_cond_souf * (1d - anItem.Ratfuitevc);
                double U_union_cond_souf_ENV_interm = A_cond_souf_ENV_interm / (anItem.R_souf + 0.02);

                double I_exp = Math.Exp(-1 * U_union_cond_souf_ENV_interm / (Cpa * Qm_souf_cond_recalc[anItem.Index]));
                double Theta_e_avec_ground_interm = (1.0 - m_b) * anItem.Temp_Int + m_b * Climat.Theta_ext.Valeur;

                Theta_air_souffle_tot_recalc = Theta_air_souffle_tot_recalc + Qm_souf_cond_recalc[anItem.Index] * (Theta_souf_bouches - Theta_e_avec_ground_interm * (1 - I_exp)) / I_exp;
            }

            Theta_air_souffle_tot_recalc = Theta_air_souffle_tot_recalc / Qm_souf_cond_tot_recalc;
        }

        /// <summary>
        /// Winter humidification for Part II. EAU keeps the temperature and costs latent heat. The
        /// adiabatic case looks for the highest outlet humidity FADIAB can reach, and
        /// Theta_hum_entree is the temperature the air must have before humidification cools it.
        /// The result goes into the shared Q_HR.
        /// </summary>
        protected void Calcul_Humidification_Air_Periode_Chauffage_Partie_II()
        {
            if (m_Aut_ch == 0 || Is_ChaudHR == false)
            {
                Theta_hum_entree = Theta_air_souffle_tot_recalc;
                W_hum_sortie = W_souf_2_recalc;
                Q_HR = 0;
            }
            else
            {
                if (Type_Humidification == E_Type_Humidification.EAU)
                {
                    double Temp1 = 18.8161;
                    double Temp2 = 4110.34;
                    double Temp3 = 235d;
                    double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Theta_air_souffle_tot_recalc + Temp3));

                    W_hum_sortie = Math.Min(Wmax_as_interm, Math.Max(W_souf_2_recalc, W_cons));
                    Theta_hum_entree = Theta_air_souffle_tot_recalc;
                    Q_HR = Qm_souf_cond_tot_recalc * m_L * Math.Max(0, W_hum_sortie - W_souf_2_recalc);
                }

                if (Type_Humidification == E_Type_Humidification.ADIABATIQUE)
                {
                    W_hum_sortie = Math.Max(W_souf_2_recalc, W_cons);
                    Theta_hum_entree = Theta_air_souffle_tot_recalc + m_L / Cpa * (W_hum_sortie - W_souf_2_recalc);
                    // Both humidities are checked before the loop, and the exception names the one
                    // that is NaN.
                    if (double.IsNaN(W_hum_sortie))
                    {
                        throw new Exception("W_hum_sortie is NaN !");
                    }
                    if (double.IsNaN(W_souf_2_recalc))
                    {
                        throw new Exception("W_souf_2_recalc is NaN !");
                    }
                    // Each pass lowers the target by 0.1 and recomputes the entry temperature,
                    // which drops with it. The loop stops once FADIAB at that entry temperature
                    // can supply the target.
                    while (W_hum_sortie > W_souf_2_recalc + m_Efficacite_hum * FADIAB(Theta_hum_entree, W_souf_2_recalc))
                    {
                        W_hum_sortie = W_hum_sortie - 0.1;
                        Theta_hum_entree = Theta_air_souffle_tot_recalc + m_L / Cpa * (W_hum_sortie - W_souf_2_recalc);
                    }
                    Q_HR = 0;

                    Qm_eau_pompe_hiver_recalc = Qm_souf_cond_tot_recalc * Math.Max(0, W_hum_sortie - W_souf_2_recalc);
                }
            }
        }

        /// <summary>
        /// Heating load at the unit outlet, with the outlet limited to 60 °C. Tau_CH_FR 0.563,
        /// 1020.6 per kg/s on 1 kg/s and 30 °C against 17 °C give 0.563 × 1020.6 × 13 ≈ 7470 W.
        /// Seven consecutive heating hours above 60 °C push the counter past 6 and stop the run.
        /// </summary>
        protected void Calcul_Prise_En_Compte_Chauffage_Partie_II()
        {
            if (m_Aut_ch == 1 && Sum_Qsys_ch > 0)
            {
                Theta_souf_CH_FR = Math.Min(60, Theta_air_souffle_tot_recalc);
                if (Theta_air_souffle_tot_recalc > 60)
                    m_Nbsousdim_DAV_Ch = m_Nbsousdim_DAV_Ch_h_1 + 1;
                else
                    m_Nbsousdim_DAV_Ch = 0;

                if (m_Nbsousdim_DAV_Ch > 6)
                    throw new Exception("Mauvais  dimensionnement: la température d'air soufflé est supérieure à 60°C sur plus de 6 pas de temps successifs. Revoir le dimensionnement (débit en mode actif, température de la batterie etc...");


                m_Nbsousdim_DAV_Ch_h_1 = m_Nbsousdim_DAV_Ch;
                Q_chaud_recalc = Tau_CH_FR * (Cpa + Cpv * W_souf_2_recalc) * Qm_souf_cond_tot_recalc * (Theta_souf_CH_FR - Theta_souf_2_recalc);
                Q_chaud_recalc = Math.Max(0, Q_chaud_recalc);
                W_souf_CH_FR = W_souf_2_recalc;
            }
            else
            {
                Q_chaud_recalc = 0;
            }
        }

        protected void Calcul_Prise_En_Compte_Refroidissement_Partie_II()
        {
            if (m_Aut_fr == 1 && Sum_Qsys_fr < 0)
            {
                Theta_souf_CH_FR = Theta_air_souffle_tot_recalc;
                Q_froid_recalc = Tau_CH_FR * (Cpa + Cpv * W_souf_2_recalc) * Qm_souf_cond_tot_recalc * (Theta_souf_CH_FR - Theta_souf_2_recalc);
                Q_froid_recalc = Math.Min(0, Q_froid_recalc);

                if (Q_froid_recalc < -1e-10)
                {
                    double Theta_df_interm = Theta_dim_fr + 2;

                    if (Theta_souf_CH_FR < Theta_df_interm)
                        m_Nbsousdim_DAV_Fr = m_Nbsousdim_DAV_Fr_h_1 + 1;
                    else
                        m_Nbsousdim_DAV_Fr = 0;

                    if (m_Nbsousdim_DAV_Fr > 6)
                        throw new Exception("Mauvais  dimensionnement: la température d'air soufflé est inférieure à la température de batterie sur plus de 6 pas de temps successifs. Revoir le dimensionnement (débit en mode actif, température de la batterie etc...");



                    m_Nbsousdim_DAV_Fr_h_1 = m_Nbsousdim_DAV_Fr;

                    double Temp1 = 18.8161;
                    double Temp2 = 4110.34;
                    double Temp3 = 235d;
                    double Temp4 = Math.Min(1, (Theta_souf_CH_FR - Theta_df_interm) / (Theta_souf_2_recalc - Theta_df_interm));
                    double Wmax_as_interm = 0.001 * Math.Exp(Temp1 - Temp2 / (Theta_df_interm + Temp3));
                    double LW_interm = Math.Min(0, Wmax_as_interm - W_souf_2_recalc) * (1 - Temp4);

                    W_souf_CH_FR = W_souf_2_recalc + LW_interm;
                    Qsys_lat_fr = Tau_CH_FR * Qm_souf_cond_tot_recalc * m_L * LW_interm;
                    Q_froid_recalc = Q_froid_recalc + Qsys_lat_fr;
                }
                else
                {
                    W_souf_CH_FR = W_souf_2_recalc;
                }
            }
            else
            {
                Q_froid_recalc = 0;
            }
        }

        /// <summary>
        /// Every supply item receives the same unit outlet temperature and humidity; no duct loss
        /// is applied at this stage.
        /// </summary>
        protected void Calcul_Temperature_Humidite_Air_Souffle_Partie_II()
        {
            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                Theta_air_souffle_recalc[anItem.Index] = Theta_souf_CH_FR;
                W_air_souffle_recalc[anItem.Index] = W_souf_CH_FR;
                anItem.Temp_Souff = Theta_air_souffle_recalc[anItem.Index];
                anItem.W_Souff = W_air_souffle_recalc[anItem.Index];

            }
        }

        protected void Calcul_Consommations_Energie_Auxiliaires_Par_Groupe_Partie_II()
        {
            W_vent_recalc = Tau_CH_FR * (Pvent_rep_recalc + Pvent_souf_recalc) + (1 - Tau_CH_FR) * W_vent;

            if (Type_HR_Ete == E_Type_Humidification_Ete.ADIABATIQUE && Aut_adiab == 1)
            {
                W_aux_adiab_recalc = (Qm_eau_pompe_ete_recalc / 3600 * (-0.0057 * Math.Pow(Qm_eau_pompe_ete_recalc, 2) - 0.7842 * Qm_eau_pompe_ete_recalc + 18778) / (-3 * Math.Pow(10, -7) * Math.Pow(Qm_eau_pompe_ete_recalc, 2) + 0.0004 * Qm_eau_pompe_ete_recalc + 0.0031));
            }
            else
            {
                W_aux_adiab_recalc = 0;
            }

            W_aux_adiab_recalc = Tau_CH_FR * W_aux_adiab_recalc + (1 - Tau_CH_FR) * W_aux_adiab;


            conso_puit_hydraulique_recalc = Tau_CH_FR * conso_puit_hydraulique_recalc + (1 - Tau_CH_FR) * conso_puit_hydraulique;


            foreach (IMoteur_Ventil_Specifique_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                anItem.C_vent_Qv = ((W_vent_recalc + W_aux_adiab_recalc + W_ech_recalc + conso_puit_hydraulique_recalc) * Qm_souf_spec_recalc[anItem.Index] / Qm_souf_spec_tot_recalc) / 2;
            }

            foreach (IMoteur_Ventil_Specifique_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                anItem.C_vent_Qv = ((W_vent_recalc + W_aux_adiab_recalc + W_ech_recalc + conso_puit_hydraulique_recalc) * Qm_rep_spec_recalc[anItem.Index] / Qm_rep_spec_tot_recalc) / 2;
            }
        }
        #endregion Méthodes de calcul phase de recalcul (calcul physiquement la valeur)
        #region Méthodes internes

        /// <summary>
        ///  Formule 25 du rapport.
        /// </summary>
        /// <param name="Theta"></param>
        /// <param name="W"></param>
        /// <returns></returns>
        private double FADIAB(double Theta, double W)
        {
            // Finds the humidity increment reachable adiabatically from (Theta, W) as the root in
            // Wp of the bracketed expression. Wp starts at Math.Max(0, 0.2545 × Theta − 363.6 × W)
            // and grows by 0.1 while the expression stays positive; the final step is interpolated
            // linearly.
            double W_exp;
            double W_max_diab;
            double Wp;
            double F_DIAB;
            double Temp1 = 18.8161;
            double Temp2 = 4110.34;
            double Temp3 = 235;
            W_exp = 0;
            Wp = Math.Max(0, 0.2545 * Theta - (363.6) * W); //formule du g/kg 
            W_max_diab = (Theta + Temp3 - 2.5 * Wp) * (Temp1 - Math.Log(W + Wp)) - Temp2; //formule 25 du rapport
            while (W_max_diab > 0)
            {
                Wp = Wp + 0.1;
                W_exp = W_max_diab;
                W_max_diab = (Theta + Temp3 - 2.5 * Wp) * (Temp1 - Math.Log(W + Wp)) - Temp2;
            }
            // If W_max_diab went from 2 to −1 over the last 0.1 step, the root lies 0.1 × (−1) /
            // (−3) ≈ 0.033 below the last Wp. If the start is already negative, the loop does not
            // run, W_exp stays 0, and the result is Wp − 0.1.
            F_DIAB = Wp - 0.1 * W_max_diab / (W_max_diab - W_exp);
            return F_DIAB;
        }

        /// <summary>
        /// Température du groupe, moyenne des températures intérieures pondérée par les débits massiques repris.
        /// </summary>
        /// <returns></returns>
        private double Theta_Groupe()
        {
            // Recomputed on each call from the items' current Temp_Int, Rho_Int and Qv_rep_cond,
            // so calls before and after the items update can differ. Items at 20 °C with −0.3 and
            // at 24 °C with −0.1 give (−6 − 2.4) / (−0.4) = 21 °C. With no items or a zero total
            // the result is NaN.
            double Temp1 = 0;
            double Temp2 = 0;
            double Theta_grp_aut;
            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                Temp1 = Temp1 + anItem.Temp_Int * anItem.Rho_Int * anItem.Qv_rep_cond;
                Temp2 = Temp2 + anItem.Rho_Int * anItem.Qv_rep_cond;
            }

            Theta_grp_aut = Temp1 / Temp2;
            return Theta_grp_aut;
        }

        /// <summary>
        /// Humidité spécifique du groupe, moyenne pondérée par les débits massiques repris.
        /// </summary>
        /// <returns></returns>
        private double W_Groupe()
        {
            // Same flow weighting as Theta_Groupe, applied to W_Int.
            double Temp1 = 0;
            double Temp2 = 0;
            double W_grp_aut;
            foreach (COMETH_Ventil_Specifique_Base_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                Temp1 = Temp1 + anItem.W_Int * anItem.Rho_Int * anItem.Qv_rep_cond;
                Temp2 = Temp2 + anItem.Rho_Int * anItem.Qv_rep_cond;
            }

            W_grp_aut = Temp1 / Temp2;
            return W_grp_aut;
        }
        private double Rho_Groupe()
        {
            // Same density formula as Rho_AN, at the group temperature.
            double Rho_grp_aut = 35160.0 / 100.0 / (273 + Theta_Groupe());
            return Rho_grp_aut;
        }

        #endregion

        #region Outputs

        /// <summary>
        /// Returns a new, empty dictionary on each call.
        /// </summary>
        public override Dictionary<RT_Poste_Conso_Ventil, double> Get_Conso()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> Ret_Val = new Dictionary<RT_Poste_Conso_Ventil, double>();
            return Ret_Val;
        }
        #endregion Outputs

        /// <summary>
        /// Does nothing; the constructor subscribes only Set_Data_OnEndHourExtra.
        /// </summary>
        public void Init_OnNewHour(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Correspond aux résultats supplémentaires par rapport aux data des interfaces
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Set_Data_OnEndHourExtra(object sender, EventArgs e)
        {
            // The hour slot is Cadenceur.T_Simul.Valeur. Every write casts the output to the
            // Lorvolia output type, which holds because the constructor stored that type.
            int h = Cadenceur.T_Simul.Valeur;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_i_relance[h] = m_i_relance;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_i_besoins_ch[h] = m_i_besoins_ch;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_i_besoins_fr[h] = m_i_besoins_fr;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Aut_adiab[h] = Aut_adiab;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).T_AN[h] = T_AN;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_cond_tot[h] = Qm_souf_cond_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_spec_tot[h] = Qm_souf_spec_tot;


            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_neuf_tot[h] = Qm_air_neuf_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_Taux_AN[h] = m_Taux_AN;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_cond_tot[h] = Qm_rep_cond_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_spec_tot[h] = Qm_rep_spec_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_extrait[h] = Qm_air_extrait;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_rep[h] = Pvent_rep;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_souf[h] = Pvent_souf;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_1_tot[h] = Theta_extr_1_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_2_tot[h] = Theta_extr_2_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_3_tot[h] = Theta_extr_3_tot;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_1[h] = W_extr_1;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_2[h] = W_extr_2;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_3[h] = W_extr_3;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_eau_pompe_ete[h] = Qm_eau_pompe_ete;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Activation_Bypass[h] = Activation_Bypass;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Efficacite_Echangeur[h] = Efficacite_Echangeur;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_ag[h] = Theta_souf_ag;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_ag[h] = W_ag;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_1[h] = Theta_souf_1;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_mel[h] = Theta_souf_mel;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_2[h] = Theta_souf_2;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_3[h] = Theta_souf_3;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_1[h] = W_souf_1;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_mel[h] = W_souf_mel;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_2[h] = W_souf_2;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_3[h] = W_souf_3;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_HR[h] = Q_HR;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_prechaud[h] = Q_prechaud;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_prefroid[h] = Q_prefroid;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_vent[h] = W_vent;
            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_aux_adiab[h] = W_aux_adiab;

            ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).IsPartieII[h] = IsPartieII;
            // Without Part II, every _recalc slot of the hour is written as 0, so each slot holds
            // either this hour's Part II value or 0.
            if (IsPartieII)
            {
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).T_AN_recalc[h] = T_AN_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).P_ZN_h[h] = P_ZN_h;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Sum_Qsys_ch[h] = Sum_Qsys_ch;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Sum_Qsys_fr[h] = Sum_Qsys_fr;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).isReport_ch_h_1[h] = isReport_ch_h_1;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).isReport_fr_h_1[h] = isReport_fr_h_1;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_bouches[h] = Theta_souf_bouches;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Tau_CH_FR[h] = Tau_CH_FR;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_cond_tot_recalc[h] = Qm_souf_cond_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_spec_tot_recalc[h] = Qm_souf_spec_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_neuf_tot_recalc[h] = Qm_air_neuf_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_Taux_AN_recalc[h] = m_Taux_AN_recalc;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_cond_tot_recalc[h] = Qm_rep_cond_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_spec_tot_recalc[h] = Qm_rep_spec_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_extrait_recalc[h] = Qm_air_extrait_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_rep_recalc[h] = Pvent_rep_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_souf_recalc[h] = Pvent_souf_recalc;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_1_tot_recalc[h] = Theta_extr_1_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_2_tot_recalc[h] = Theta_extr_2_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_3_tot_recalc[h] = Theta_extr_3_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_1_recalc[h] = W_extr_1_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_2_recalc[h] = W_extr_2_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_3_recalc[h] = W_extr_3_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_eau_pompe_ete_recalc[h] = Qm_eau_pompe_ete_recalc;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Efficacite_Echangeur_recalc[h] = Efficacite_Echangeur_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_ag_recalc[h] = Theta_souf_ag_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_ag_recalc[h] = W_ag_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_1_recalc[h] = Theta_souf_1_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_mel_recalc[h] = Theta_souf_mel_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_2_recalc[h] = Theta_souf_2_recalc;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_1_recalc[h] = W_souf_1_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_mel_recalc[h] = W_souf_mel_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_2_recalc[h] = W_souf_2_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_CH_FR[h] = Theta_souf_CH_FR;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_chaud_recalc[h] = Q_chaud_recalc;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qsys_lat_fr[h] = Qsys_lat_fr;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_froid_recalc[h] = Q_froid_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_air_souffle_tot_recalc[h] = Theta_air_souffle_tot_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_vent_recalc[h] = W_vent_recalc;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_aux_adiab_recalc[h] = W_aux_adiab_recalc;
            }
            else
            {
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).T_AN_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).P_ZN_h[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Sum_Qsys_ch[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Sum_Qsys_fr[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).isReport_ch_h_1[h] = false;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).isReport_fr_h_1[h] = false;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_bouches[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Tau_CH_FR[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_cond_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_souf_spec_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_neuf_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).m_Taux_AN_recalc[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_cond_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_rep_spec_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_air_extrait_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_rep_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Pvent_souf_recalc[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_1_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_2_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_extr_3_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_1_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_2_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_extr_3_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qm_eau_pompe_ete_recalc[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Efficacite_Echangeur_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_ag_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_ag_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_1_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_mel_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_2_recalc[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_1_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_mel_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_souf_2_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_souf_CH_FR[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_chaud_recalc[h] = 0;

                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Qsys_lat_fr[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Q_froid_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).Theta_air_souffle_tot_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_vent_recalc[h] = 0;
                ((COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia)m_Data_Ventilation_Mecanique_sortie).W_aux_adiab_recalc[h] = 0;
            }
        }

        #region Boucle de calcul

        /// <summary>
        /// Initialisation du pas de temps : prétraitement des données au premier pas de temps, puis calcul des modes de fonctionnement et des débits de la première partie.
        /// </summary>
        public override void Init()
        {

            // The three preprocessing steps run in this order because the checks need the groups
            // and settings read by Prepro_Data_VMC, and the precalculation needs the connected
            // items and the certificate data.
            if (this.Cadenceur.Htsmd.Valeur == 0)
            {
                Prepro_Data_VMC();
                Prepro_Tests_Coherence_VMC();
                Prepro_Calculs_Prealables_VMC();
            }

            Calcul_Rafnoc();

            foreach (IMoteur_Ventil_Specifique_Repris anItem in Ventil_Specifique_Repris_connectes)
            {
                anItem.Calcul_Debits_Volumiques();
                anItem.Calcul_Massique_Specifique();
            }

            foreach (IMoteur_Ventil_Specifique_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                anItem.Calcul_Debits_Volumiques();
                anItem.Calcul_Massique_Specifique();
            }

            // The flag, season and adiabatic steps come first because the flow steps test them.
            // Supply flows precede fresh air, which is compared against them, and the rejected
            // flow needs all three totals.
            Init_des_parametres_du_pas_de_temps_courant_Partie_I();
            Calcul_Modes_Fonctionnement_Saisonniers_Partie_I();
            Calcul_Aut_adiab_Partie_I();

            Calcul_Masse_Volumique_AN_Et_Air_Repris_Partie_I();
            Calcul_Debits_Massiques_Souf_Partie_I();
            Calcul_Debits_Massiques_Air_Repris_Partie_I();
            Calcul_Debits_Massiques_Air_Neuf_Partie_I();
            Calcul_Debits_Massiques_Air_Rejete_Partie_I();

            // The climatic well is told that this unit sets its flow, so
            // Ventil_Specifique_Souffle_Collection[0] must exist. The flow handed over never drops
            // below 1e-5.
            if (m_COMETH_Puits_Climatique_connecte != null)
            {
                m_COMETH_Puits_Climatique_connecte.Ventil_Specifique_Souffle_Collection[0].Aut_Ch_Int = m_Aut_ch;
                m_COMETH_Puits_Climatique_connecte.Ventil_Specifique_Souffle_Collection[0].Temp_Int = Theta_Groupe();
                m_COMETH_Puits_Climatique_connecte.from_CTA = true;    // indique au puits climatique que c'est la CTA qui fixe le debit
                if (Qm_air_neuf_tot > Math.Pow(10, -5))
                {
                    m_COMETH_Puits_Climatique_connecte.m_air = Qm_air_neuf_tot;
                }
                else
                {
                    m_COMETH_Puits_Climatique_connecte.m_air = Math.Pow(10, -5);
                }
            }

            // The hydraulic well only receives the fresh-air flow, with the same 1e-5 floor.
            if (m_COMETH_Puits_Hydraulique_connecte != null)
            {
                if (Qm_air_neuf_tot > Math.Pow(10, -5))
                {
                    m_COMETH_Puits_Hydraulique_connecte.m_air = Qm_air_neuf_tot;
                }
                else
                {
                    m_COMETH_Puits_Hydraulique_connecte.m_air = Math.Pow(10, -5);
                }
            }
        }
        /// <summary>
        /// Run est fait à chaque pas de temps, le run est ici prévu pour ne faire que la première partie du run (pas de récupération de données par les méthodes autres que le noyau)
        /// </summary>
        public override void Run()
        {
            // The air chain runs in physical order: fan power before the extract temperature,
            // which includes fan heat; extract before exchanger; exchanger before mixing; then
            // supply fan, heating, cooling, evaporative cooling, supply ducts and consumption.
            // T_AN is recomputed first, so the well share uses this hour's fresh-air flow.
            Calcul_Masse_Volumique_AN_Et_Air_Repris_Partie_I();
            Calcul_Puissances_Ventilateurs_Partie_I();
            Calcul_Temperature_Et_Humidite_Reprise_Partie_I();
            Calcul_Echangeur_Et_Regulation_Partie_I();
            Calcul_Boite_De_Melange_Partie_I();
            Calcul_Ventilateur_Soufflage_Partie_I();
            Calcul_Pretraitement_Air_Saison_Chauffage_Partie_I();     // Partie spéciale DAC.
            Calcul_Pretraitement_Air_Saison_Refroidissement_Partie_I();
            Calcul_Rafraichissement_Evaporatif_Partie_I();
            Calcul_Temperature_Air_Souffle_Locaux_Partie_I();
            Calcul_Consommation_Ventilateur_Et_Pompes_Humidificateur_Partie_I();

            // Shifting the history last lets the next hour's DAC modulation see this hour as h_1
            // and the hour before as h_2.
            Theta_groupe_h_2 = Theta_groupe_h_1;
            Theta_groupe_h_1 = Theta_Groupe();
        }

        /// <summary>
        /// Détermine si la seconde partie (recalcul) doit être effectuée au pas de temps courant
        /// </summary>
        /// <returns></returns>
        public bool Is_Partie_II()
        {
            // Part II runs only in active mode with heating or cooling allowed, and only with a
            // cooling need or report plus precooling, or a heating need or report plus preheating;
            // rafnoc cancels it. Occupied, m_Aut_ch 1, Sum_Qsys_ch 1500 W and Is_Prechaud give
            // true. The sums and report flags are rebuilt from the supply items on each call.
            bool isMinOuMaxChauffage = false;
            bool isReport_chauffage_h_1 = false;
            bool isMinOuMaxFroid = false;
            isReport_ch_h_1 = false;
            isReport_fr_h_1 = false;

            IsPartieII = false;

            if (m_Aut_ch == 1 || m_Aut_fr == 1)
            {
                isMinOuMaxChauffage = true;
            }

            Sum_Qsys_ch = 0;
            Sum_Qsys_fr = 0;
            foreach (COMETH_Ventil_Specifique_Base_Souffle anItem in Ventil_Specifique_Souffle_connectes)
            {
                Sum_Qsys_ch = Sum_Qsys_ch + anItem.Qsys_ch;
                Sum_Qsys_fr = Sum_Qsys_fr + anItem.Qsys_fr;
                if (anItem.Is_Gen_report_Ch_h_1 == true)
                {
                    isReport_ch_h_1 = true;
                    isReport_chauffage_h_1 = true;
                }

                if (anItem.Is_Gen_report_Fr_h_1 == true)
                {
                    isReport_fr_h_1 = true;
                    isMinOuMaxFroid = true;
                }
            }


            if (m_i_vent == 1 || m_i_relance == true || (m_i_vent_1 == 0 && m_i_besoins_ch == true) || (m_i_vent_1 == 0 && m_i_besoins_fr == true))
            {
                if (isMinOuMaxChauffage == true)
                {
                    if (((Sum_Qsys_fr < 0 || isMinOuMaxFroid == true) && Is_Prefroid == true) || ((Sum_Qsys_ch > 0 || isReport_chauffage_h_1 == true) && Is_Prechaud == true))
                    {
                        IsPartieII = true;
                    }
                }
            }

            if (i_rafnoc_active == 1)
            {
                IsPartieII = false;
            }

            return IsPartieII;
        }
        public override void Run_PartieII_Init()
        {
            bool IsPartieIIb = Is_Partie_II();

            if ((Type_HR_Ete != E_Type_Humidification_Ete.RAFRAICHISSEMENT_EVAPORATIF_DIRECT || m_Aut_fr != 1) && IsPartieIIb == true && (Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale || Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC))          // pour le mode rafraichissement évaporatif direct, on n'a pas de récupération de chaud donc on ne recalcule pas la partie 2
            {
                Calcul_Apport_Deperdition_Ventilation_ZN_Partie_II();
                Calcul_Debits_Massiques_Souf_Partie_II();
                Calcul_Debits_Massiques_Air_Repris_Partie_II();
                Calcul_Debits_Massiques_Air_Neuf_Partie_II();
                Calcul_Debits_Massiques_Air_Rejete_Partie_II();

                if (m_COMETH_Puits_Climatique_connecte != null)
                {
                    m_COMETH_Puits_Climatique_connecte.Ventil_Specifique_Souffle_Collection[0].Aut_Ch_Int = m_Aut_ch;
                    m_COMETH_Puits_Climatique_connecte.Ventil_Specifique_Souffle_Collection[0].Temp_Int = Theta_Groupe();
                    m_COMETH_Puits_Climatique_connecte.from_CTA = true;    // indique au puits climatique que c'est la CTA qui fixe le debit
                    if (Qm_air_neuf_tot_recalc > Math.Pow(10, -5))
                    {
                        m_COMETH_Puits_Climatique_connecte.m_air = Qm_air_neuf_tot_recalc;
                    }
                    else
                    {
                        m_COMETH_Puits_Climatique_connecte.m_air = Math.Pow(10, -5);
                    }
                }

                if (m_COMETH_Puits_Hydraulique_connecte != null)
                {
                    if (Qm_air_neuf_tot_recalc > Math.Pow(10, -5))
                    {
                        m_COMETH_Puits_Hydraulique_connecte.m_air = Qm_air_neuf_tot_recalc;
                    }
                    else
                    {
                        m_COMETH_Puits_Hydraulique_connecte.m_air = Math.Pow(10, -5);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates Is_Partie_II with the same gate, then runs the Part II chain. The outlet
        /// target is set before the unit outlet temperature is worked back, and heating precedes
        /// cooling, so a cooling pass overwrites Theta_souf_CH_FR.
        /// </summary>
        public override void Run_PartieII_Run()
        {
            bool IsPartieIIb = Is_Partie_II();

            if ((Type_HR_Ete != E_Type_Humidification_Ete.RAFRAICHISSEMENT_EVAPORATIF_DIRECT || m_Aut_fr != 1) && IsPartieIIb == true && (Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Generale || Type_Ventilation_Mecanique == RT_Type_Ven_Meca.DAC))          // pour le mode rafraichissement évaporatif direct, on n'a pas de récupération de chaud donc on ne recalcule pas la partie 2
            {
                Calcul_Masse_Volumique_AN_Et_Air_Repris_Partie_II();
                Calcul_Puissances_Ventilateurs_Partie_II();
                Calcul_Temperature_Et_Humidite_Reprise_Partie_II();
                Calcul_Echangeur_Et_Regulation_Partie_II();
                Calcul_Boite_De_Melange_Partie_II();
                Calcul_Ventilateur_Soufflage_Partie_II();
                Calcul_Temperature_Air_Souffle_Bouches_Partie_II();
                Calcul_Temperature_Air_Souffle_Sortie_Centrale_Partie_II();
                Calcul_Prise_En_Compte_Chauffage_Partie_II();
                Calcul_Prise_En_Compte_Refroidissement_Partie_II();
                Calcul_Temperature_Humidite_Air_Souffle_Partie_II();
                Calcul_Consommations_Energie_Auxiliaires_Par_Groupe_Partie_II();
            }
        }
        #endregion
        #endregion methods

        #region Constantes

        protected static double m_Pel { get; } = 0.8;
        /// <summary>
        /// Cpa + Cpv × W gives the humidity-corrected heat capacity used in the Part II loads; W
        /// 0.008 gives 1020.6.
        /// </summary>
        protected static double Cpv { get; } = 1830;
        protected static double Cpa { get; } = 1006;
        protected static double Cpe { get; } = 4180;

        #endregion Constantes

    }
}
