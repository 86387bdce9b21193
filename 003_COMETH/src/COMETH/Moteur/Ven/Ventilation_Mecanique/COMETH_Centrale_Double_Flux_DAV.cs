/*
 * Simulates a variable-air-volume double-flow air handling unit as a chain of components:
 * extraction fan, mixing box, supply fan, preheat coil, humidifier and precool coil, each linked
 * by Set_System to the one before it. A single supply-zone list and a single extract-zone list are
 * shared by reference, so flows and states set on a zone are seen by every component. Each hour,
 * Calcul_Debits_PartieII derives mass and volume flows, the fresh-air share and fan powers from
 * the zones, then runs the precool coil and dispatches consumption. A handler on the scheduler's
 * end-of-hour event copies the resulting temperatures, flows and powers into hourly output arrays.
 * When m_i_rafnoc_active is 1, the control is bypassed: supply air is all fresh air at m_T_AN, and
 * heating and cooling read as zero.
 */
namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RE2020.Extensions;
    using RE2020.Entree.Ven;
    using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
    using COMETH.Moteur.Ven.Ventilation_Specifique;
    using COMETH.Moteur.Ven.Puits_Climatique;
    using COMETH.Moteur.Ven.Puits_Hydraulique;

    /// <summary>
    /// Fields such as m_Ivent, m_Ca, m_Aut_Eff_Ch, m_Aut_Eff_Fr and m_i_rafnoc_active are not
    /// declared in this class and come from the base class.
    /// </summary>
    internal class COMETH_Centrale_Double_Flux_DAV : COMETH_Ventilation_Mecanique_Lorvolia
    {
        #region Attributs

        /// <summary>
        /// Head of the component chain; its extract-zone list is the one every extract-side loop in
        /// this class iterates.
        /// </summary>
        protected COMETH_Ventilateur_Extraction m_Ventilateur_Extraction;

        /// <summary>
        /// Owns the supply-zone list that the constructor hands to the mixing box, coils,
        /// humidifier and dispatcher.
        /// </summary>
        protected COMETH_Ventilateur_Soufflage m_Ventilateur_Soufflage;

        private COMETH_Dispatcheur_Soufflage m_Dispatcheur_Soufflage;

        /// <summary>
        /// Receives the supply mass flow in Calcul_Debits_Massiques and the fresh-air mass flow in
        /// Calcul_Debit_AN.
        /// </summary>
        private COMETH_Boite_Melange_DAV m_Boite_Melange;

        private COMETH_Batterie_Prechaud m_Batterie_Prechaud;

        /// <summary>
        /// Concrete type is picked in the constructor from Type_Humidification: vapour, or spray
        /// for any other value.
        /// </summary>
        private I_COMETH_Humidificateur m_Humidificateur;

        /// <summary>
        /// Last component of the chain; its outlet humidity is the unit's W_air_out, and
        /// Calcul_Debits_PartieII runs it explicitly.
        /// </summary>
        private COMETH_Batterie_Prefroid m_Batterie_Prefroid;

        /// <summary>
        /// Fan part-load curve chosen in the constructor from Type_Ventilateur; turns the flow
        /// ratio Rdeb into the factor applied to both fan powers.
        /// </summary>
        private D_Calcul_Cvent Calcul_Cvent;

        /// <summary>
        /// Holds 0 when the Ven_State values of all zones sum to 0, else 1; used as the index into
        /// m_Pvent_rep_tab and m_Pvent_souf_tab.
        /// </summary>
        protected int m_Ven_State;

        private double m_T_AN;

        /// <summary>
        /// Lower threshold on m_T_AN: below it, fresh air stays at its minimum, and in occupied
        /// hours the supply goes to the preheat setpoint when heating is allowed.
        /// </summary>
        protected double m_T_ENC;

        /// <summary>
        /// Upper end of the fresh-air ramp: between m_T_ENC and this value, fresh-air flow rises
        /// linearly from its minimum to the full supply flow.
        /// </summary>
        protected double m_T_ext_T_AN;

        /// <summary>
        /// From m_T_ext_T_AN up to this value, the unit supplies all fresh air; at or above it,
        /// fresh air falls back to its minimum.
        /// </summary>
        protected double m_T_extref;

        protected double m_T_cons_prechaud;

        protected double m_T_cons_prefroid;

        /// <summary>
        /// Fan powers indexed by m_Ven_State; the array length is the number of
        /// E_Mode_Fonctionnement values, though only indices 0 and 1 are read here.
        /// </summary>
        public double[] m_Pvent_souf_tab;

        public double[] m_Pvent_rep_tab;

        /// <summary>
        /// Reference supply volume flows for occupied and unoccupied hours; they divide
        /// m_Qv_souf_cond to give the load ratio Rdeb.
        /// </summary>
        protected double m_Q_souf_cond_max_occ;

        protected double m_Q_souf_cond_max_inocc;

        /// <summary>
        /// Set at each end of hour from the first supply zone's absolute flow times m_Ca, and read
        /// back through H_vent.
        /// </summary>
        public double m_H_vent;

        private int m_Id_Puits_Climatique;

        /// <summary>
        /// Supply temperature chosen by Calcul_Temperature_Souffle, returned by T_air_out and used
        /// in the flow formulas for zones with negative Psys.
        /// </summary>
        protected double m_T_Air_Souffle_CTA;

        /// <summary>
        /// Mass-flow-weighted indoor temperature of the extract zones; it keeps its previous value
        /// when the extract mass flow totals zero.
        /// </summary>
        protected double m_T_Air_Int;

        /// <summary>
        /// Total extract and supply mass flows, both reset to zero at the start of every
        /// Calcul_Debits_Massiques.
        /// </summary>
        protected double m_Qm_rep_cond;

        protected double m_Qm_souf_cond;

        /// <summary>
        /// Total volume flows summed by Maj_Debit_Volumiques; that step is skipped during night
        /// overventilation, so these keep their last values then.
        /// </summary>
        protected double m_Qv_souf_cond;

        protected double m_Qv_rep_cond;

        /// <summary>
        /// Fan powers from Calcul_Consommation_Ventilateur, applied to the fans only outside night
        /// overventilation.
        /// </summary>
        protected double m_Pvent_souf;

        protected double m_Pvent_rep;

        private int m_Aut_Fr_pro;

        private double m_Theta_op_act;

        private double m_Theta_op_desact;

        //Besoin d'un attribut pour récupérer le taux d'air neuf en occ en été et hiver (pas config actuellement)
        public double Qm_AN_occ_hiv { get; set; }

        public double Qm_AN_occ_ete { get; set; }

        public double Qm_air_neuf { get; set; }

        //Pour paramétrage efficacité puit climatique (dans le cas ou il y a un puits)
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }
        public double Pch { get; set; }
        public double Pfr { get; set; }
        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }
        /// <summary>
        /// Fresh-air share of the supply mass flow; set to 0 when the supply mass flow is zero.
        /// </summary>
        protected double m_T_aux_AN = 0;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates every component before linking them and before Copy, because Copy writes
        /// setpoints straight into the coils and the humidifier.
        /// </summary>
        public COMETH_Centrale_Double_Flux_DAV(ICOMETH_Centrale_Double_Flux_DAV aCentrale_Double_Flux_DAV
            , COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia aData_Sortie_Ventilation_Mecanique):
            base(aCentrale_Double_Flux_DAV, aData_Sortie_Ventilation_Mecanique)
        {
            // The handler runs at every end of simulated hour and writes the outputs at index
            // T_Simul.Valeur.
            Cadenceur.OnEndHour += Set_Data_OnEndHourExtra;
            m_Pvent_souf_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            m_Pvent_rep_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
            m_Ventilateur_Extraction = new COMETH_Ventilateur_Extraction();
            m_Boite_Melange = new COMETH_Boite_Melange_DAV();
            m_Ventilateur_Soufflage = new COMETH_Ventilateur_Soufflage();
            m_Batterie_Prechaud = new COMETH_Batterie_Prechaud();
            if (aCentrale_Double_Flux_DAV.Type_Humidification == E_Type_Humidification.Vapeur)
            {
                m_Humidificateur = new COMETH_Humidificateur_Vapeur();
            } else
            {
                m_Humidificateur = new COMETH_Humidificateur_Pulverisation();

            }
            m_Batterie_Prefroid = new COMETH_Batterie_Prefroid();
            m_Dispatcheur_Soufflage = new COMETH_Dispatcheur_Soufflage();
            // Each component links to its upstream neighbour: extraction to this unit, then mixing
            // box, supply fan, preheat coil, humidifier and precool coil in turn.
            m_Ventilateur_Extraction.Set_System(this);
            m_Boite_Melange.Set_System(m_Ventilateur_Extraction);
            m_Ventilateur_Soufflage.Set_System(m_Boite_Melange);
            m_Batterie_Prechaud.Set_System(m_Ventilateur_Soufflage);
            ((COMETH_System_Ventilation_Mecanique)m_Humidificateur).Set_System(m_Batterie_Prechaud);
            m_Batterie_Prefroid.Set_System((COMETH_System_Ventilation_Mecanique)m_Humidificateur);
            m_Dispatcheur_Soufflage.Set_System(this);
            // One list instance is given to all supply-side components, so a zone added to it is
            // visible to each of them.
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = new List<IMoteur_Ventil_Specifique_Souffle>();
            m_Dispatcheur_Soufflage.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            m_Boite_Melange.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            m_Batterie_Prechaud.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            m_Humidificateur.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            m_Batterie_Prefroid.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>();
            // Calcul_Cvent is assigned only for these three fan types.
            if (aCentrale_Double_Flux_DAV.Type_Ventilateur == E_Type_Ventilateur_DAV.Cas_Variation_Frequence)
            {
                Calcul_Cvent = Calcul_Cvent_DAV_Cas_Variation_Frequence;
            }
            else if (aCentrale_Double_Flux_DAV.Type_Ventilateur == E_Type_Ventilateur_DAV.Cas_Aubes_Inclinees_Arriere)
            {
                Calcul_Cvent = Calcul_Cvent_DAV_Cas_Aubes_Inclinees_Arriere;
            }
            else if (aCentrale_Double_Flux_DAV.Type_Ventilateur == E_Type_Ventilateur_DAV.Cas_Aubes_Inclinees_Avant)
            {
                Calcul_Cvent = Calcul_Cvent_DAV_Cas_Aubes_Inclinees_Avant;
            }
            // Copy reads the configuration and, through its overload, the well flag.
            Copy(aCentrale_Double_Flux_DAV);
            m_b = 1;
        }

        /// <summary>
        /// Drops the references to the components, power tables and curve delegate when the object
        /// is finalized.
        /// </summary>
        ~COMETH_Centrale_Double_Flux_DAV()
        {
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = null;
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = null;

            m_Ventilateur_Extraction = null;
            m_Ventilateur_Soufflage   = null;
            m_Boite_Melange = null;
            m_Batterie_Prechaud = null;
            m_Humidificateur = null;
            m_Batterie_Prefroid = null;
            m_Dispatcheur_Soufflage = null;
            m_Pvent_souf_tab = null;
            m_Pvent_rep_tab = null;
            Calcul_Cvent = null;
            
        }

        #endregion

        #region properties

        /// <summary>
        /// Reads and writes go to the extraction fan's list, which is the one all extract loops
        /// here use.
        /// </summary>
        public override List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection
        {
            get { return m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection; } 
            set { m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = value; } 
        }

        /// <summary>
        /// Assigning a new list changes only the supply fan's reference; the mixing box, coils,
        /// humidifier and dispatcher keep the list given in the constructor.
        /// </summary>
        public override List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        {
            get { return m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection; }
            set { m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = value; }
        }
        public COMETH_Puits_Climatique Puits_Climatique { get; set; }
        public COMETH_Puits_Hydraulique Puits_Hydraulique { get; set; }
        public override ICOMETH_Data_Ventilation_Mecanique Data { get; set; }

        public override double B2nd
        {
            get { return m_b; }
            set { m_b = value; }
        }

        public override int[] Ivent
        {
            get { return m_Ivent; }
            set { m_Ivent = value; }
        }

        public double T_ENC
        {
            get { return m_T_ENC; }
            set { m_T_ENC = value; }
        }

        public double T_ext_T_AN
        {
            get { return m_T_ext_T_AN; }
            set { m_T_ext_T_AN = value; }
        }

        public double T_extref
        {
            get { return m_T_extref; }
            set { m_T_extref = value; }
        }

        public double T_cons_prechaud
        {
            get { return m_T_cons_prechaud; }
            set { m_T_cons_prechaud = value; }
        }

        public double T_cons_prefroid
        {
            get { return m_T_cons_prefroid; }
            set { m_T_cons_prefroid = value; }
        }

        public override int Id_Et
        {
            get { return m_Id_Et; }
            set { m_Id_Et = value; }
        }

        public int Id_Puits_Climatique
        {
            get { return m_Id_Puits_Climatique; }
            set { m_Id_Puits_Climatique = value; }
        }

        public int Id_Puits_Hydraulique
        { get; set; }

        public int Ind_ByPass
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Example: zones at 20 and 24 with Rho_Int 1.2 and flows 1 and 3 give 110.4 / 4.8 = 23.
        /// With no extract flow, the last m_T_Air_Int is returned.
        /// </summary>
        public override double T_air_int_moy
        {
            get
            {
                double Numerateur = 0;
                double Denominateur = 0;
                foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    Numerateur += vent.Temp_Int * vent.Rho_Int * vent.Qv_rep_cond;
                    Denominateur += vent.Rho_Int * vent.Qv_rep_cond;
                }
                return Denominateur != 0 ? Numerateur / Denominateur : m_T_Air_Int;
            }
        }
        /// <summary>
        /// Value computed in the last Calcul_Debits_PartieII.
        /// </summary>
        public override double Taux_AN
        {
            get { return m_T_aux_AN; }
        }

        public override int Aut_Ch
        {
            get { return m_Aut_Eff_Ch; }
        }

        public override int Aut_Fr
        {
            get { return m_Aut_Eff_Fr; }
        }

        public override int Aut_Fr_pro
        {
            get { return m_Aut_Fr_pro; }
        }

        public override double Theta_op_act
        {
            get { return m_Theta_op_act; }
        }

        public override double Theta_op_desact
        {
            get { return m_Theta_op_desact; }
        }

        /// <summary>
        /// Sum of the preheat coil and humidifier heat, or 0 while night overventilation is active.
        /// </summary>
        public override double Q_Chaud
        {
            get
            {
                if (m_i_rafnoc_active == 1)
                {
                    return 0;
                } else
                {
                    return m_Batterie_Prechaud.Q_Chaud + m_Humidificateur.Q_Chaud;
                }

            }

        }

        public override double Q_Chaud_Prechaud
        {
            get
            {
                if (m_i_rafnoc_active == 1)
                {
                    return 0;
                }
                else
                {
                    return m_Batterie_Prechaud.Q_Chaud;
                }
            }
        }

        public override double Q_Chaud_Humidificateur
        {
            get
            {
                if (m_i_rafnoc_active == 1)
                {
                    return 0;
                }
                else
                {
                    return m_Humidificateur.Q_Chaud;
                }
            }
        }

        public override double Q_Froid
        {

            get
            {
                if (m_i_rafnoc_active == 1)
                {
                    return 0;
                }
                else
                {
                    return m_Batterie_Prefroid.Q_Froid;
                }
            }


        }


        /// <summary>
        /// Takes T_extr2 from the extraction fan, whereas the hourly T_air_extrait output records
        /// T_extr1.
        /// </summary>
        public override double T_Extrait
        {
            get { return m_Ventilateur_Extraction.T_extr2; }
        }

        #endregion

        #region Fonction Publique

        /// <summary>
        /// Copies setpoints into this unit and into the coils and humidifier: the preheat coil gets
        /// T_ENC as its threshold, and the precool coil gets T_ext_T_AN together with Theta_dim_fr.
        /// </summary>
        public void Copy(ICOMETH_Centrale_Double_Flux_DAV aCentrale_Double_Flux_DAV)
        {
            ba = aCentrale_Double_Flux_DAV.Index;
            m_Id_Et = aCentrale_Double_Flux_DAV.Id_Et;
            m_T_ENC = aCentrale_Double_Flux_DAV.T_ENC;
            m_T_ext_T_AN = aCentrale_Double_Flux_DAV.T_ext_T_AN;
            m_T_extref = aCentrale_Double_Flux_DAV.T_extref;
            m_T_cons_prechaud = aCentrale_Double_Flux_DAV.T_cons_prechaud;
            m_T_cons_prefroid = aCentrale_Double_Flux_DAV.T_cons_prefroid;
            m_Batterie_Prechaud.T_cons_prechaud = aCentrale_Double_Flux_DAV.T_cons_prechaud;
            m_Batterie_Prechaud.T_ex_prechaud = aCentrale_Double_Flux_DAV.T_ENC;
            m_Humidificateur.W_cons = aCentrale_Double_Flux_DAV.W_cons;
            m_Batterie_Prefroid.T_cons_prefroid = aCentrale_Double_Flux_DAV.T_cons_prefroid;
            m_Batterie_Prefroid.Theta_dim_fr = aCentrale_Double_Flux_DAV.Theta_dim_fr;
            m_Batterie_Prefroid.T_ex_prefroid = aCentrale_Double_Flux_DAV.T_ext_T_AN;
            m_Id_Puits_Climatique = aCentrale_Double_Flux_DAV.Id_Puits_Climatique;
            Id_Puits_Hydraulique = aCentrale_Double_Flux_DAV.Id_Puits_Hydraulique;
            bool isPuit = false;
            // A well counts as present when either id is positive, e.g. Id_Puits_Hydraulique 0 and
            // Id_Puits_Climatique 3 give true.
            if (Id_Puits_Hydraulique > 0 || m_Id_Puits_Climatique > 0) isPuit = true; 
            m_Q_souf_cond_max_inocc = aCentrale_Double_Flux_DAV.Q_souf_cond_max_inocc;
            m_Q_souf_cond_max_occ = aCentrale_Double_Flux_DAV.Q_souf_cond_max_occ;
            Copy(aCentrale_Double_Flux_DAV, isPuit);
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public override double T_air_in_Prev_Comp()
        {
            return 0;
        }

        public override double T_air_out()
        {
            return m_T_Air_Souffle_CTA;
        }

        /// <summary>
        /// The precool coil is last in the chain, so its outlet humidity is the unit's supply
        /// humidity.
        /// </summary>
        public override double W_air_out()
        {
            return m_Batterie_Prefroid.W_air_out();
        }
        /// <summary>
        /// Does nothing; the hourly work is done in Calcul_Debits_PartieII.
        /// </summary>
        public override void Run_System()
        {
        }
        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }

        #endregion

        #region Fonctions Privées
        /// <summary>
        /// Returns 1 as soon as any extract zone allows heating, and 0 for an empty list.
        /// </summary>
        private int Calcul_Aut_Ch()
        {
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                if (vent.Aut_Ch_Int != 0)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns 1 as soon as any extract zone allows cooling, and 0 for an empty list.
        /// </summary>
        private int Calcul_Aut_Fr()
        {
            
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                if (vent.Aut_Fr_Int != 0)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns 1 only if every extract zone has Aut_Fr_Int_pro set; an empty list gives 1.
        /// </summary>
        private int Calcul_Aut_Fr_Pro()
        {
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                if (!vent.Aut_Fr_Int_pro)
                {
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Largest Theta_op_h_1 over the extract zones; indexing item 0 throws on an empty list.
        /// </summary>
        private double Calcul_m_Theta_op_act()
        {
            double aTheta = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                aTheta = Math.Max(vent.Theta_op_h_1, aTheta);
            }
            return aTheta;
        }
        /// <summary>
        /// Smallest of the same Theta_op_h_1 values; it also needs at least one extract zone.
        /// </summary>
        private double Calcul_m_Theta_op_desact()
        {
            double aTheta = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                aTheta = Math.Min(vent.Theta_op_h_1, aTheta);
            }
            return aTheta;
        }
       
        /// <summary>
        /// Both checks run in order, so the hydraulic well's flag wins when both wells exist. When
        /// not synchronised, m_i_rafnoc_active keeps its current value.
        /// </summary>
        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            //Si présence puits climatique alors prise en compte de la variable externe i_urafnoc 
            if (this.Puits_Climatique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Synchronisée) m_i_rafnoc_active = this.Puits_Climatique.is_survent_Puits_active;
            //Si présence puits hydraulique alors prise en compte de la variable externe i_urafnoc 
            if (this.Puits_Hydraulique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Synchronisée) m_i_rafnoc_active = this.Puits_Hydraulique.is_survent_Puits_active;

            // Pushes the flag to every extract and supply zone so their own flow and state logic
            // follows the unit.
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                vent.I_rafnoc_active = i_rafnoc_active;
            }
            foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                vent.I_rafnoc_active = i_rafnoc_active;
            }
        }

        /// <summary>
        /// Writes only to index h, the current simulated hour, so each hour overwrites its own
        /// slot.
        /// </summary>
        public void Set_Data_OnEndHourExtra(object sender, EventArgs e)
        {
            int h = Cadenceur.T_Simul.Valeur;
            
            // With no output data attached, nothing is recorded and m_H_vent is not updated.
            if (m_Data_Ventilation_Mecanique_sortie != null)
            {
                m_Data_Ventilation_Mecanique_sortie.q_spec_souffle[h] = m_Qv_souf_cond;
                m_Data_Ventilation_Mecanique_sortie.q_spec_repris[h] = m_Qv_rep_cond;
                m_Data_Ventilation_Mecanique_sortie.Qm_Air_extrait[h] = m_Qm_rep_cond;
                m_Data_Ventilation_Mecanique_sortie.T_air_souffle[h] = m_Batterie_Prefroid.T_souf_prefroid;
                m_Data_Ventilation_Mecanique_sortie.Omega_air_souffle[h] = m_Batterie_Prefroid.W_air_out();
                // Reads the density of the first supply zone, so the supply list must not be
                // empty.
                m_Data_Ventilation_Mecanique_sortie.Rho_air_souffle[h] = m_Batterie_Prefroid.Ventil_Specifique_Soufflage_Collection[0].Rho_Souff;
                m_Data_Ventilation_Mecanique_sortie.T_air_extrait[h] = m_Ventilateur_Extraction.T_extr1;
                m_Data_Ventilation_Mecanique_sortie.T_extr_1[h] = m_Ventilateur_Extraction.T_extr1;
                m_Data_Ventilation_Mecanique_sortie.T_extr_2[h] = m_Ventilateur_Extraction.T_extr2;
                m_Data_Ventilation_Mecanique_sortie.O_T_ext[h] = Climat.Theta_ext.Valeur;
                m_Data_Ventilation_Mecanique_sortie.T_AN[h] = m_Boite_Melange.T_AN;
                m_Data_Ventilation_Mecanique_sortie.T_souf_1[h] = m_Boite_Melange.T_air_out();
                m_Data_Ventilation_Mecanique_sortie.T_souf_2[h] = m_Ventilateur_Soufflage.T_souf1;
                m_Data_Ventilation_Mecanique_sortie.T_souf_prechaud[h] = m_Batterie_Prechaud.T_souf_prechaud;
                m_Data_Ventilation_Mecanique_sortie.T_souf_prefroid[h] = m_Batterie_Prefroid.T_souf_prefroid;
                m_Data_Ventilation_Mecanique_sortie.Taux_AN[h] = m_T_aux_AN;
                m_Data_Ventilation_Mecanique_sortie.P_prechaud[h] = m_Batterie_Prechaud.Q_Chaud;
                m_Data_Ventilation_Mecanique_sortie.P_prefroid[h] = m_Batterie_Prefroid.Q_Froid;
                m_Data_Ventilation_Mecanique_sortie.P_chaudHR[h] = m_Humidificateur.Q_Chaud;
                m_Data_Ventilation_Mecanique_sortie.C_Vent[h] = m_Ventilateur_Extraction.C_vent + m_Ventilateur_Soufflage.C_vent;
                // Based on the first supply zone's absolute volume flow times m_Ca.
                m_H_vent = Math.Abs(m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Qv_souf_cond) * m_Ca * 1; 
            }
            
        }

        /// <summary>
        /// Picks the supply temperature by comparing m_T_AN with m_T_ENC and m_T_ext_T_AN, in
        /// occupied or unoccupied mode. Example, occupied with heating allowed: m_T_AN 5 below
        /// m_T_ENC 10 gives m_T_cons_prechaud.
        /// </summary>
        private void Calcul_Temperature_Souffle()
        {
            // Refreshes m_T_Air_Int first, because the unoccupied branches use it.
            Calcul_Temperature_Interieure();
            if (m_i_rafnoc_active == 1)
            {
                m_T_Air_Souffle_CTA = m_T_AN;
            } else
            {
                // Occupied hour according to the m_Ivent schedule at the current hour.
                if (m_Ivent[Cadenceur.T_Simul.Valeur] == 1)
                {
                    if (m_T_AN < m_T_ENC)
                    {
                        if (m_Aut_Eff_Ch == 1)
                        {
                            m_T_Air_Souffle_CTA = m_T_cons_prechaud;
                        } else
                        {
                            m_T_Air_Souffle_CTA = m_T_AN;
                        }
                    } else if (m_T_AN < m_T_ext_T_AN)
                    {
                        // In the middle band, the supply stays at m_T_AN only when both heating
                        // and cooling are forbidden; otherwise it is held at m_T_ext_T_AN.
                        if (m_Aut_Eff_Ch == 0 && m_Aut_Eff_Fr == 0) {
                            m_T_Air_Souffle_CTA = m_T_AN;
                        }else
                        {
                            m_T_Air_Souffle_CTA = m_T_ext_T_AN;
                        }

                    } else
                    {
                        if (m_Aut_Eff_Fr == 1)
                        {
                            m_T_Air_Souffle_CTA = m_T_cons_prefroid;
                        } else
                        {
                            m_T_Air_Souffle_CTA = m_T_AN;
                        }
                    }
                } else
                {
                    // Unoccupied: without heating or cooling allowed, the supply follows the
                    // indoor temperature in each band.
                    if (m_T_AN < m_T_ENC)
                    {
                        m_T_Air_Souffle_CTA = m_T_Air_Int;
                    } else if (m_T_AN < m_T_ext_T_AN)
                    {
                        if (m_Aut_Eff_Ch == 1)
                        {
                            // Linear in m_T_AN, reaching m_T_ext_T_AN at the top of the band.
                            // Example: m_T_ENC 10, m_T_ext_T_AN 18, m_T_AN 14, m_T_Air_Int 20,
                            // m_T_cons_prechaud 16 give 18 + 4·4/8 = 20.
                            m_T_Air_Souffle_CTA = m_T_ext_T_AN + (m_T_Air_Int - m_T_cons_prechaud) * (m_T_ext_T_AN - m_T_AN) / (m_T_ext_T_AN - m_T_ENC);
                        }
                        else
                        {
                            m_T_Air_Souffle_CTA = m_T_Air_Int;
                        }

                    }
                    else
                    {
                        if (m_Aut_Eff_Fr == 1)
                        {
                            m_T_Air_Souffle_CTA = m_T_cons_prefroid;
                        }
                        else
                        {
                            m_T_Air_Souffle_CTA = m_T_Air_Int;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same weighted mean as T_air_int_moy, but stored in m_T_Air_Int only when the total
        /// weight is non-zero.
        /// </summary>
        private double Calcul_Temperature_Interieure()
        {
            double Numerateur = 0;
            double Denominateur = 0;
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                Numerateur += vent.Temp_Int * vent.Rho_Int * vent.Qv_rep_cond;
                Denominateur += vent.Rho_Int * vent.Qv_rep_cond;
            }
            if (Denominateur != 0)
                m_T_Air_Int = Numerateur / Denominateur;
            return m_T_Air_Int;
        }
        /// <summary>
        /// Order matters: mass flows, then volume flows, then fresh air and its share, then fan
        /// powers, and finally the precool coil and consumption dispatch, each step reading the
        /// previous one's results.
        /// </summary>
        public void Calcul_Debits_PartieII()
        {
            Calcul_Debits_Massiques();
            // Outside night overventilation, zone volume flows are rewritten from the mass flows;
            // otherwise the zones keep their own values.
            if (i_rafnoc_active == 0)
            {            
                Maj_Debit_Volumiques();
            }
            Calcul_Debit_AN();            
            // Example: fresh air 0.3 and supply 1.2 give a share of 0.25.
            m_T_aux_AN = m_Qm_souf_cond == 0 ? 0 : m_Boite_Melange.Qm_air_neuf / m_Qm_souf_cond;
            Calcul_Consommation_Ventilateur();
            // During night overventilation, the fans use the base-class overventilation powers
            // instead of the computed ones.
            if (m_i_rafnoc_active == 1)
            {
                m_Ventilateur_Extraction.C_vent = m_Pvent_rafnoc_rep;
                m_Ventilateur_Soufflage.C_vent = m_Pvent_rafnoc_souf;
            } else
            {
                m_Ventilateur_Extraction.C_vent = m_Pvent_rep;
                m_Ventilateur_Soufflage.C_vent = m_Pvent_souf;
            }
            m_Batterie_Prefroid.Run_System();
            Dispatch_Conso();
        }
        /// <summary>
        /// Adds the precool coil's consumption to the dispatcher's for each key of the dispatcher's
        /// dictionary; the precool dictionary must hold each of those keys, and keys only present
        /// in it are dropped.
        /// </summary>
        public override Dictionary<RT_Poste_Conso_Ventil,double> Get_Conso()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> dispatch = m_Dispatcheur_Soufflage.Calcul_Conso_System();
            Dictionary<RT_Poste_Conso_Ventil, double> prefroid = m_Batterie_Prefroid.Calcul_Conso_System();
            Dictionary<RT_Poste_Conso_Ventil, double> dict = new Dictionary<RT_Poste_Conso_Ventil, double>();
            foreach(RT_Poste_Conso_Ventil poste in dispatch.Keys) {
                dict[poste] = dispatch[poste] + prefroid[poste];
            }
            return dict;
        }
        /// <summary>
        /// During night overventilation, flows are each zone's density times its current volume
        /// flow. Otherwise each zone's flow depends on the sign of its Psys.
        /// </summary>
        private void Calcul_Debits_Massiques()
        {
            m_Qm_rep_cond = 0;
            m_Qm_souf_cond = 0;
            double Psys;
            if (m_i_rafnoc_active == 1)
            {
                foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    m_Qm_rep_cond += vent.Rho_Int * vent.Qv_rep_cond;
                }
                foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    m_Qm_souf_cond += vent.Rho_Souff * vent.Qv_souf_cond;
                }

            } else
            {
                foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    // Each extract zone must be a COMETH_Ventil_Specifique_Repris_DAV, or the cast
                    // throws InvalidCastException.
                    Psys = ((COMETH_Ventil_Specifique_Repris_DAV)vent).Psys;
                    // Psys zero uses the ZN flow, positive Psys uses the CH flow, and negative
                    // Psys adds a thermal term to the ZN flow.
                    if (Psys == 0)
                    {
                        m_Qm_rep_cond += vent.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)vent).Qv_rep_ZN_cond;
                    }
                    else if (Psys > 0)
                    {
                        m_Qm_rep_cond += vent.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)vent).Qv_rep_CH_cond;
                    }
                    else if (Psys < 0)
                    {
                        if (!(m_T_Air_Int == m_T_Air_Souffle_CTA))
                        {
                            // Adds Psys / (m_Ca·(m_T_Air_Int − m_T_Air_Souffle_CTA)) to the zone's
                            // ZN mass flow. With the two temperatures equal, the division is
                            // skipped and −1e-6 is added instead.
                            m_Qm_rep_cond += Psys / (m_Ca * (m_T_Air_Int - m_T_Air_Souffle_CTA)) + vent.Rho_Int * ((COMETH_Ventil_Specifique_Repris_DAV)vent).Qv_rep_ZN_cond;
                        }
                        else
                        {
                            m_Qm_rep_cond += -Math.Pow(10, -6);
                        }
                        // Checks the running total after each zone, keeping it at −1e-6 rather
                        // than exactly zero.
                        if (m_Qm_rep_cond == 0)
                        {
                            m_Qm_rep_cond = -Math.Pow(10, -6);
                        }
                    }
                }
                foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    // Each supply zone must be a COMETH_Ventil_Specifique_Souffle_DAV, or the cast
                    // throws.
                    Psys = ((COMETH_Ventil_Specifique_Souffle_DAV)vent).Psys;
                    if (Psys == 0)
                    {
                        m_Qm_souf_cond += vent.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)vent).Qv_souf_ZN_cond;
                    }
                    else if (Psys > 0)
                    {
                        m_Qm_souf_cond += vent.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)vent).Qv_souf_CH_cond;
                    }
                    else if (Psys < 0)
                    {
                        if (!(m_T_Air_Int == m_T_Air_Souffle_CTA))
                        {
                            // Same thermal term with the sign reversed. Example: Psys −2000, m_Ca
                            // 1000, indoor 26 and supply 16 add 0.2 to the ZN mass flow.
                            m_Qm_souf_cond += -Psys / (m_Ca * (m_T_Air_Int - m_T_Air_Souffle_CTA)) + vent.Rho_Souff * ((COMETH_Ventil_Specifique_Souffle_DAV)vent).Qv_souf_ZN_cond;
                        }
                        else
                        {
                            m_Qm_souf_cond += Math.Pow(10, -6);
                        }
                        // Keeps the running supply total at +1e-6 rather than exactly zero.
                        if (m_Qm_souf_cond == 0)
                        {
                            m_Qm_souf_cond = Math.Pow(10, -6);
                        }
                    }
                }
            }
            // Pushes the supply mass flow to every supply-side component before they are run.
            m_Boite_Melange.Qm_souf_cond = m_Qm_souf_cond;
            m_Batterie_Prechaud.Qm_souf_cond = m_Qm_souf_cond;
            m_Humidificateur.Qm_souf_cond = m_Qm_souf_cond;
            m_Batterie_Prefroid.Qm_souf_cond = m_Qm_souf_cond;
        }
        /// <summary>
        /// Each zone's volume flow becomes the unit's total mass flow divided by that zone's
        /// density, and the unit totals are the sums of these.
        /// </summary>
        private void Maj_Debit_Volumiques()
        {
            m_Qv_souf_cond = 0;
            m_Qv_rep_cond = 0;
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                vent.Qv_rep_cond = m_Qm_rep_cond / vent.Rho_Int;
                m_Qv_rep_cond += vent.Qv_rep_cond;
            }
            foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                vent.Qv_souf_cond = m_Qm_souf_cond / vent.Rho_Souff;
                m_Qv_souf_cond += vent.Qv_souf_cond;
            }
        }
        /// <summary>
        /// During night overventilation, all supply air is fresh air. Otherwise the minimum is the
        /// sum of the supply zones' ZN mass flows in occupied hours, and 0 in unoccupied hours.
        /// </summary>
        private void Calcul_Debit_AN()
        {
            if (m_i_rafnoc_active == 1)
            {
                m_Boite_Melange.Qm_air_neuf = m_Qm_souf_cond;
            } else
            {
                double Qm_OA_min_occ = 0;
                double QM_OA = 0;
                if (m_Ivent[Cadenceur.T_Simul.Valeur] == 1)
                {
                    foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                    {
                        Qm_OA_min_occ += ((COMETH_Ventil_Specifique_Souffle_DAV)vent).Qv_souf_ZN_cond * vent.Rho_Souff;
                    }
                }
                // Example: minimum 0.4, supply 1.2, m_T_ENC 10, m_T_ext_T_AN 18, m_T_AN 14 give
                // 0.4 + 0.8·0.5 = 0.8.
                if (m_T_AN < m_T_ENC)
                {
                    QM_OA = Qm_OA_min_occ;
                } else if (m_T_AN < m_T_ext_T_AN)
                {
                    QM_OA = Qm_OA_min_occ + (m_Qm_souf_cond - Qm_OA_min_occ) * ((m_T_AN - m_T_ENC) / (m_T_ext_T_AN - m_T_ENC));
                } else if (m_T_AN < m_T_extref)
                {
                    QM_OA = m_Qm_souf_cond;
                }else
                {
                    // At or above m_T_extref, fresh air drops back to the minimum.
                    QM_OA = Qm_OA_min_occ;

                }
                m_Boite_Melange.Qm_air_neuf = QM_OA;
            }
        }
       
        /// <summary>
        /// Rdeb is the supply volume flow over the reference flow for the hour's occupancy.
        /// Example: 3 over an occupied maximum of 4 gives 0.75.
        /// </summary>
        private void Calcul_Consommation_Ventilateur()
        {
            double Rdeb;
            if (m_Ivent[Cadenceur.T_Simul.Valeur] == 0)
            {
                Rdeb = m_Qv_souf_cond / m_Q_souf_cond_max_inocc;
            }
            else
            {
                Rdeb = m_Qv_souf_cond / m_Q_souf_cond_max_occ;
            }
            // Clamps the ratio to 1; a positive flow over a zero reference gives infinity, which
            // also ends at 1.
            if (Rdeb > 1)
            {
                Rdeb = 1;
            }
            // Ratios under 0.001 count as 0, so every curve then returns 0 and both fan powers
            // vanish.
            if (Rdeb < 0.001)
            {
                Rdeb = 0;
            }
            //Nouveau C_Vent
            double C_vent_bis = Calcul_Cvent(Rdeb);
            // checked makes an overflowing sum of zone states throw OverflowException; any
            // non-zero sum, negative included, becomes state 1.
            m_Ven_State = 0;
            foreach (IMoteur_Ventil_Specifique_Repris vent in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                m_Ven_State = checked(m_Ven_State + vent.Ven_State);
            }
            foreach (IMoteur_Ventil_Specifique_Souffle vent in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                m_Ven_State = checked(m_Ven_State + vent.Ven_State);
            }
            if (m_Ven_State !=0)
            {
                m_Ven_State = 1;
            }
            // Both fan powers come from their table at the current state, times the curve value
            // for Rdeb.
            m_Pvent_rep = m_Pvent_rep_tab[m_Ven_State] * C_vent_bis;
            m_Pvent_souf = m_Pvent_souf_tab[m_Ven_State] * C_vent_bis;
        }
        /// <summary>
        /// Cas variation frequence
        /// </summary>
        /// <param name="lTaux_charge_vent"></param>
        /// <returns></returns>
        private double Calcul_Cvent_DAV_Cas_Variation_Frequence(double lTaux_charge_vent)
        {
            // Quadratic above 0.3, e.g. 1.9107 − 0.9579 + 0.23 = 1.1828 at 1. The result is 0.12
            // for ratios in (0, 0.3] and 0 at exactly 0.
            if (lTaux_charge_vent > 0.3)
            {
                return 1.9107 * Math.Pow(lTaux_charge_vent,2) - 0.9579 * lTaux_charge_vent + 0.23;
            } else if (lTaux_charge_vent == 0)
            {
                return 0;
            } else
            {
                return 0.12;
            }
        }
        /// <summary>
        /// Cas Aubes inclinées arrière
        /// </summary>
        /// <param name="lTaux_charge_vent"></param>
        /// <returns></returns>
        private double Calcul_Cvent_DAV_Cas_Aubes_Inclinees_Arriere(double lTaux_charge_vent)
        {
            // Quadratic above 0.2, e.g. −0.4464 + 1.2107 + 0.33 = 1.0943 at 1. The result is 0.56
            // in (0, 0.2] and 0 at exactly 0.
            if (lTaux_charge_vent > 0.2)
            {
                return -0.4464 * Math.Pow(lTaux_charge_vent, 2) + 1.2107 * lTaux_charge_vent + 0.33;
            } else if (lTaux_charge_vent == 0)
            {
                return 0;
            } else
            {
                return 0.56;
            }
        }
        /// <summary>
        /// Cas Aubes inclinées avant
        /// </summary>
        /// <param name="lTaux_charge_vent"></param>
        /// <returns></returns>
        private double Calcul_Cvent_DAV_Cas_Aubes_Inclinees_Avant(double lTaux_charge_vent)
        {
            // Quadratic above 0.3, e.g. 1.1607 − 0.3679 + 0.52 = 1.3128 at 1. The result is 0.5 in
            // (0, 0.3] and 0 at exactly 0.
            if (lTaux_charge_vent > 0.3)
            {
                return 1.1607 * Math.Pow(lTaux_charge_vent, 2) - 0.3679 * lTaux_charge_vent + 0.52;
            } else if (lTaux_charge_vent == 0)
            {
                return 0;
            } else
            {
                return 0.5;
            }
        }
        #endregion
        #region Get Set
        /// <summary>
        /// H_vent correspond à Qv_souf_ZN_cond [aff sur CDB] puis qv_souf_ZN_cond (en fonction du mode de fonctionnement (ou non) d'unite de ventillation specifique)
        /// </summary>
        public override double H_vent
        {
            // Returns the value stored by the end-of-hour handler; the setter ignores what it is
            // given.
            get
            {
                return m_H_vent;
            }
            set
            {
            }
        }
        /// <summary>
        /// Throws NotImplementedException on read; the extract mass flow is recorded only through
        /// the hourly output.
        /// </summary>
        public override double Qm_Air_Extrait
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Throws NotImplementedException on read.
        /// </summary>
        public override double Q_Chaud_Antigel
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        #endregion
        /// <summary>
        /// Signature shared by the three fan curves: load ratio in, power factor out.
        /// </summary>
        private delegate double D_Calcul_Cvent(double aTauxCharge);
    }
}
