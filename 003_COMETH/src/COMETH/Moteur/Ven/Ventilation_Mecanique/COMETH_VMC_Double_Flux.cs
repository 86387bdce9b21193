/*
 * Models a ventilation unit with both an extract fan and a supply fan, linked through a heat
 * exchanger and, optionally, a summer humidifier. The constructor chains the components through
 * `Set_System` in order: extract fan, then exchanger (with the humidifier before or after it),
 * then supply fan, then supply dispatcher. The unit, both fans, the dispatcher and the humidifier
 * share the lists of specific extract and supply terminals. On each step, `Run_System` sums the
 * terminals' mass flows, picks the fan power for the occupancy or night-overventilation state, and
 * feeds the exchanger an outdoor-air temperature through a delegate; assigning a climatic or
 * hydraulic well redirects that delegate. `Get_Conso` runs the chain from the dispatcher, and an
 * end-of-hour handler writes the hourly outputs.
 */
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using COMETH.Exceptions;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Moteur.Ven.Puits_Hydraulique;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using RE2020.Entree.Ven;
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    class COMETH_VMC_Double_Flux : COMETH_Ventilation_Mecanique_Lorvolia
    {
        #region Delegates

        /// <summary>
        /// Returns the air temperature given to the exchanger as `T_AN`; the target is the outdoor
        /// temperature or a well's outlet temperature.
        /// </summary>
        private delegate double D_Gestion_T_Puits_Climatique();

        /// <summary>
        /// Pushes the exchanger's inputs once per `Run_System`, after the flows are summed; the
        /// target depends on the exchanger type chosen in the constructor.
        /// </summary>
        private delegate void D_Load_Echangeur_Data();

        #endregion

        #region Variables

        // Auxiliaires de ventilation

        protected COMETH_Ventilateur_Extraction m_Ventilateur_Extraction;
        /// <summary>
        /// Both fans sit in the component chain; the extract fan is linked to this unit and the
        /// supply fan ends up linked to the exchanger or the humidifier.
        /// </summary>
        protected COMETH_Ventilateur_Soufflage m_Ventilateur_Soufflage;


        // Echangeur
        private I_COMETH_Echangeur m_Echangeur;

        // Humidificateur
        private COMETH_Humidificateur_Ete m_Humidificateur_Ete;

        //Dispatcheur
        private COMETH_Dispatcheur_Soufflage m_Dispatcheur_Soufflage;

        //Puits climatique
        private COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique m_Puits_Climatique;

        /// <summary>
        /// `Copy` treats a positive identifier here or in `m_Id_Puits_Hydraulique` as a well being
        /// present.
        /// </summary>
        private int m_Id_Puits_Climatique;

        //Puits hydraulique
        private int m_Id_Puits_Hydraulique;

        private COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique m_Puits_Hydraulique;

        // Type Eff appareil
        private RT_Detail_Echangeur_PH m_Detail_Echangeur_PH;

        // Données d'entrée CoTherm

        private double m_Efficacite_PH;
        /// <summary>
        /// Copied from the input in `Copy`, together with the efficiency and detail type of the
        /// well's exchanger.
        /// </summary>
        private double m_UA_echPH;
        private double m_C_air_neuf;

        // Le cp de l'eau est le même que l'air
        private double m_C_eau_PH;

        /// <summary>
        /// Fan power tables indexed by `m_Ven_State`: entry 0 holds the unoccupied value and entry
        /// 1 the occupied value, both filled in `Copy`.
        /// </summary>
        public double[] m_Pvent_tab_rep;
        public double[] m_Pvent_tab_souf;



        /// <summary>
        /// Occupancy state, rebuilt on each `Run_System` as the sum of the terminal states and then
        /// clamped to 1, so it can index the two-entry power tables.
        /// </summary>
        protected int m_Ven_State;

        /// <summary>
        /// Set by `Check_IsRelieClim` to the fictive-cooling flag of the last matched group;
        /// `Check_Coherence_Rafraichissement_Adiab` clears it first.
        /// </summary>
        protected bool PresenceClimFictive;

        // Débit d'air repris
        protected double m_Qm_Air_Repris;

        /// <summary>
        /// Recomputed by the end-of-hour handler and exposed through `H_vent`.
        /// </summary>
        private double m_H_vent;

        // Débit d'air neuf
        protected double m_Qm_Air_Neuf;

        /// <summary>
        /// Last density-weighted mean of indoor temperature; it keeps its previous value when the
        /// extract flow is zero.
        /// </summary>
        protected double m_T_air_int_moy;

        /// <summary>
        /// Starts on the outdoor temperature; the two well setters replace it, and the last setter
        /// called wins.
        /// </summary>
        private D_Gestion_T_Puits_Climatique Calcul_T_AN;

        /// <summary>
        /// Bound once in the constructor: equilibrated and simple exchangers get only `T_AN`,
        /// detailed exchangers also get heat capacity rates.
        /// </summary>
        private D_Load_Echangeur_Data Set_Echangeur_Data;

        #endregion

        /// <summary>
        /// Builds the component chain. `Copy` must run after the exchanger and the terminal lists
        /// exist, because it hands the extract list to a bypass exchanger. The humidifier is
        /// inserted last, by relinking components that were already chained.
        /// </summary>
        public COMETH_VMC_Double_Flux(ICOMETH_VMC_Double_Flux aVMC_Double_Flux, COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia aData_Sortie_Ventil)
            : base(aVMC_Double_Flux, aData_Sortie_Ventil)
        {
            // Rachetage de l'event de Ventilation_Mecanique

            Cadenceur.OnEndHour += Set_Data_OnEndHourExtra;

            // Two entries each, one per value of `m_Ven_State`.
            m_Pvent_tab_rep = new double[2];
            m_Pvent_tab_souf = new double[2];
            #region Delegate

            // Default source for `T_AN` until a well is assigned through a property.
            Calcul_T_AN = Calcul_T_Exterieure;

            #endregion Delegate

            #region Create

            // The extract fan is linked to the unit itself, and the exchanger is linked to this
            // fan further down.
            m_Ventilateur_Extraction = new COMETH_Ventilateur_Extraction();
            m_Ventilateur_Extraction.Set_System(this);

            // Création de l'échangeur

            // Cas échangeur équilibré
            if (aVMC_Double_Flux.Type_Echangeur == RT_Type_Echangeur_Ventilation.Equilibre)
            {
                // With `Epsilon` set to 0, the equilibrated case recovers no heat in the
                // exchanger.
                Set_Echangeur_Data = Set_Data_Echangeur_Ven_Equilibree;
                m_Echangeur = new COMETH_Echangeur_Simple();
                m_Echangeur.Epsilon = 0;
            }
            // Cas échangeur simple
            else if (aVMC_Double_Flux.Type_Echangeur == RT_Type_Echangeur_Ventilation.Simple)
            {
                // Simple case: the efficiency is taken from the input as given, and the bypass
                // variant is used when `Is_ByPass` is set.
                Set_Echangeur_Data = Set_Data_Echangeur_Ven_Equilibree;
                if (aVMC_Double_Flux.Is_ByPass)
                {
                    m_Echangeur = new COMETH_Echangeur_ByPass();
                }
                else
                {
                    m_Echangeur = new COMETH_Echangeur_Simple();
                }
                m_Echangeur.Epsilon = aVMC_Double_Flux.Epsilon;
            }
            // Cas échangeur détaillé
            else
            {
                // Detailed case: the efficiency is computed by the method bound to the flow
                // arrangement (counter, parallel or cross flow), and any other arrangement throws
                // a `SimulationException`. `UA` is set afterwards for both the bypass and plain
                // variants.
                Set_Echangeur_Data = Set_Data_Echangeur_Ven_Detaille;
                // Echangeur détaillé avec By-pass
                if (aVMC_Double_Flux.Is_ByPass)
                {
                    m_Echangeur = new COMETH_Echangeur_Detaille_ByPass();
                    if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Contre_Courant)
                    {
                        ((COMETH_Echangeur_Detaille_ByPass)m_Echangeur).Calcul_Epsilon_Echangeur =
                            ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Contre_Courant;
                    }
                    else if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Courants_Paralleles)
                    {
                        ((COMETH_Echangeur_Detaille_ByPass)m_Echangeur).Calcul_Epsilon_Echangeur =
                                ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Courant_Parallele;
                    }
                    else if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Courants_Croises)
                    {
                        ((COMETH_Echangeur_Detaille_ByPass)m_Echangeur).Calcul_Epsilon_Echangeur =
                            ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Courant_Croise;
                    }
                    else
                    {
                        throw new SimulationException("Le type d'échangeur détaillé n'est pas reconnu");
                    }
                }
                // Echangeur détaillé sans ByPass
                else
                {
                    m_Echangeur = new COMETH_Echangeur_Detaille();
                    if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Contre_Courant)
                    {
                        ((COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur =
                                ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Contre_Courant;
                    }
                    else if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Courants_Paralleles)
                    {
                        ((COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur =
                                ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Courant_Parallele;
                    }
                    else if (aVMC_Double_Flux.Type_Echangeur_Detaille == RT_Type_Echangeur_Detaille.Courants_Croises)
                    {
                        ((COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur =
                                ((I_COMETH_Echangeur_Detaille)m_Echangeur).Calcul_Epsilon_Echangeur_Courant_Croise;
                    }
                    else
                    {
                        throw new SimulationException("Le type d'échangeur détaillé n'est pas reconnu");
                    }
                }

                ((I_COMETH_Echangeur_Detaille)m_Echangeur).UA = aVMC_Double_Flux.UA;

            }

            ((COMETH_System_Ventilation_Mecanique)m_Echangeur).Set_System(m_Ventilateur_Extraction);

            // The supply fan takes the exchanger as its upstream system; a supply-side humidifier
            // later replaces that link.
            m_Ventilateur_Soufflage = new COMETH_Ventilateur_Soufflage();
            m_Ventilateur_Soufflage.Set_System((COMETH_Base_Ventilation_Mecanique)m_Echangeur);

            // The dispatcher closes the chain; `Get_Conso` runs and queries this object.
            m_Dispatcheur_Soufflage = new COMETH_Dispatcheur_Soufflage();
            m_Dispatcheur_Soufflage.Set_System(m_Ventilateur_Soufflage);

            // One list instance is shared by the supply fan, the dispatcher and the humidifier, so
            // terminals added to it are seen by all three.
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection =
                new List<IMoteur_Ventil_Specifique_Souffle>();

            m_Dispatcheur_Soufflage.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;

            // Created before `Copy`, which passes this same list to a bypass exchanger.
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>();

            #endregion Create

            #region Copy
            // Copies identifiers, bypass thresholds, well data and fan power tables, then calls
            // the base overload.
            Copy(aVMC_Double_Flux);
            #endregion Copy

            #region Humidificateur

            // Inserted only when a summer humidification type is set; otherwise
            // `m_Humidificateur_Ete` stays null, and `Has_Humidificateur_Ete` reports that.
            if (aVMC_Double_Flux.Type_Humidification_Ete != E_Type_Humidification_Ete.Pas_Humidification)
            {
                m_Humidificateur_Ete = new COMETH_Humidificateur_Ete(aVMC_Double_Flux);

                // Si la fonction d'humidification se fait sur l'air neuf

                if (aVMC_Double_Flux.Type_Humidification_Ete == E_Type_Humidification_Ete.Soufflage)
                {
                    // On connecte les systèmes d'humidification et d'échangeur
                    m_Humidificateur_Ete.Set_System((COMETH_Base_Ventilation_Mecanique)m_Echangeur);
                    // Supply-side humidification turns the chain into exchanger, then humidifier,
                    // then supply fan.
                    m_Ventilateur_Soufflage.Set_System(m_Humidificateur_Ete);
                }

                // Si la fonction d'humidification se fait sur l'air repris

                else if (aVMC_Double_Flux.Type_Humidification_Ete == E_Type_Humidification_Ete.Extraction)
                {
                    // On connecte les systèmes d'humidification et d'échangeur
                    ((COMETH_System_Ventilation_Mecanique)m_Echangeur).Set_System(m_Humidificateur_Ete);
                    // Extract-side humidification turns the chain into extract fan, then
                    // humidifier, then exchanger.
                    m_Humidificateur_Ete.Set_System(m_Ventilateur_Extraction);
                }

                m_Humidificateur_Ete.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            }

            #endregion Humidificateur

            // Coefficient passed to the extract fan and the dispatcher on every `Run_System`, and
            // exposed as `B2nd`.
            m_b = 1;

            m_Data_Ventilation_Mecanique_sortie = aData_Sortie_Ventil;
        }

        /// <summary>
        /// The finalizer dereferences both fans to clear their lists before it drops the
        /// references.
        /// </summary>
        ~COMETH_VMC_Double_Flux()
        {
            m_Pvent_tab_rep = null;
            m_Pvent_tab_souf = null;
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = null;
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = null;
            m_Ventilateur_Extraction = null;
            m_Ventilateur_Soufflage = null;
            m_Echangeur = null;
            m_Humidificateur_Ete = null;
            m_Dispatcheur_Soufflage = null;
            Calcul_T_AN = null;
            Set_Echangeur_Data = null;
            m_Data_Ventilation_Mecanique_sortie = null;
        }

        #region Propriétés ICOMETH_Equipment

        /// <summary>
        /// Delegates to the extract fan's list, so a list assigned here is the one read by
        /// `Run_System` and the aggregate properties.
        /// </summary>
        public override List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection
        {
            get
            {
                return m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection;
            }
            set
            {
                m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = value;
            }
        }

        /// <summary>
        /// Assigning here replaces only the supply fan's list, while the dispatcher and humidifier
        /// keep the reference they received in the constructor.
        /// </summary>
        public override List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        {
            get
            {
                return m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            }
            set
            {
                m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = value;
            }
        }

        public override double B2nd
        {
            get
            {
                return m_b;
            }

            set
            {
                m_b = value;
            }
        }

        public int Id_Puits_Climatique
        {
            get
            {
                return m_Id_Puits_Climatique;
            }

            set
            {
                m_Id_Puits_Climatique = value;
            }
        }

        public int Id_Puits_Hydraulique
        {
            get
            {
                return m_Id_Puits_Hydraulique;
            }

            set
            {
                m_Id_Puits_Hydraulique = value;
            }
        }

        public override int Id_Et
        {
            get
            {
                return m_Id_Et;
            }

            set
            {
                m_Id_Et = value;
            }
        }

        public override ICOMETH_Data_Ventilation_Mecanique Data
        {
            get;set;
        }

        /// <summary>
        /// Assigning a climatic well switches `T_AN` to that well's outlet air temperature.
        /// </summary>
        public COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique Puits_Climatique
        {
            get { return m_Puits_Climatique; }
            set
            {
                Calcul_T_AN = Calcul_T_Puits_Climatique;
                m_Puits_Climatique = value;
            }
        }

        /// <summary>
        /// `InitPuitsHydraulique` reads the supply terminals, `Type_eff_echangeur`, `Pch` and
        /// `Pfr`, so those must be set before this well is assigned.
        /// </summary>
        public COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique Puits_Hydraulique
        {
            get { return m_Puits_Hydraulique; }
            set
            {
                m_Puits_Hydraulique = value;
                InitPuitsHydraulique();
                Calcul_T_AN = Calcul_T_Puits_Hydraulique;
            }
        }

        /// <summary>
        /// Mean indoor temperature weighted by extract mass flow. For example, terminals at 20 °C
        /// with rho·Qv of 0.1 and at 24 °C with 0.3 give (2 + 7.2) / 0.4 = 23 °C. With zero total
        /// flow, the last stored mean is returned.
        /// </summary>
        public override double T_air_int_moy
        {
            get
            {
                double numer = 0;
                double denom = 0;
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    numer += item.Temp_Int * item.Rho_Int * item.Qv_rep_cond;
                    denom += item.Rho_Int * item.Qv_rep_cond;
                }
                return denom != 0 ? numer / denom : m_T_air_int_moy;
            }
        }

        public override double T_melange
        {
            get
            {
                return Theta_souf_mel;
            }
        }

        /// <summary>
        /// Returns 1 as soon as one extract terminal allows heating, and 0 for an empty list.
        /// </summary>
        public override int Aut_Ch
        {
            get
            {
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (item.Aut_Ch_Int != 0) { return 1; }
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 as soon as one extract terminal allows cooling, and 0 for an empty list.
        /// </summary>
        public override int Aut_Fr
        {
            get
            {
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (item.Aut_Fr_Int != 0) { return 1; }
                }
                return 0;
            }
        }

        /// <summary>
        /// Highest previous-hour operative temperature across the extract terminals; reading index
        /// 0 requires at least one terminal.
        /// </summary>
        public override double Theta_op_act
        {
            get
            {
                double theta_op = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                    theta_op = Math.Max(item.Theta_op_h_1, theta_op);
                return theta_op;
            }
        }
        /// <summary>
        /// Lowest previous-hour operative temperature across the extract terminals, with the same
        /// non-empty requirement.
        /// </summary>
        public override double Theta_op_desact
        {
            get
            {
                double theta_op = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                    theta_op = Math.Min(item.Theta_op_h_1, theta_op);
                return theta_op;
            }
        }

        /// <summary>
        /// Returns 1 only if every extract terminal has the protection cooling flag set; an empty
        /// list gives 1.
        /// </summary>
        public override int Aut_Fr_pro
        {
            get
            {
                foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (!item.Aut_Fr_Int_pro) { return 0; }
                }

                return 1;
            }
        }

        /// <summary>
        /// The unit itself reports no heating or cooling energy, and the same holds for the
        /// antifreeze, humidifier and preheat variants below.
        /// </summary>
        public override double Q_Chaud
        {
            get
            {
                return 0;
            }
        }

        public override double Q_Froid
        {
            get
            {
                return 0;
            }
        }

        public override double Q_Chaud_Antigel
        {
            get
            {
                return 0;
            }
        }

        public override double Q_Chaud_Humidificateur
        {
            get
            {
                return 0;
            }
        }

        public override double Q_Chaud_Prechaud
        {
            get
            {
                return 0;
            }
        }

        public override double T_Extrait
        {
            get
            {
                return m_Echangeur.T_Air_Extrait;
            }
        }

        public double Epsilon
        {
            get
            {
                return m_Echangeur.Epsilon;
            }
        }

        #endregion

        /// <summary>
        /// Extract mass flow summed in the last `Run_System`.
        /// </summary>
        public override double Qm_Air_Extrait
        {
            get
            {
                return m_Qm_Air_Repris;
            }
        }

        /// <summary>
        /// Occupied fresh-air mass flows for winter and summer, computed by `Calcul_Qm_AN_occ` from
        /// the supply terminals.
        /// </summary>
        public double Qm_AN_occ_hiv
        {
            get;
            set;
        }

        public double Qm_AN_occ_ete
        {
            get;
            set;
        }

        /// <summary>
        /// Hourly fresh-air mass flow set by `Get_Qm_air_neuf_horaire_Puits`; `Run_System` uses it
        /// to take a share of the hydraulic well's electric power.
        /// </summary>
        public double Qm_air_neuf
        {
            get;
            set;
        }

        /// <summary>
        /// Decides in `InitPuitsHydraulique` whether the coil efficiencies are derived from `Pch`
        /// and `Pfr` or set to defaults.
        /// </summary>
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur
        {
            get;
            set;
        }

        public double Theta_air_out_batt_ch
        {
            get;
            set;
        }

        public double Theta_air_out_batt_fr
        {
            get;
            set;
        }

        /// <summary>
        /// Coil efficiencies that `Calcul_T_Puits_Hydraulique` applies to the gap between water and
        /// outdoor temperature.
        /// </summary>
        public double E_batt_ch
        {
            get;
            set;
        }

        public double E_batt_fr
        {
            get;
            set;
        }

        public double Pch
        {
            get;
            set;
        }

        public double Pfr
        {
            get;
            set;
        }

        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }

        public override bool Has_Humidificateur_Ete
        {
            get
            {
                return m_Humidificateur_Ete != null;
            }
        }

        /// <summary>
        /// These humidifier readings dereference `m_Humidificateur_Ete`, so callers check
        /// `Has_Humidificateur_Ete` first.
        /// </summary>
        public override double Humidificateur_Ete_w_Out
        {
            get
            {
                return m_Humidificateur_Ete.w_Out;
            }
        }

        public override double Humidificateur_Ete_w_In
        {
            get
            {
                return m_Humidificateur_Ete.w_In;
            }
        }

        public override double Humidificateur_Ete_Temperature_Out
        {
            get
            {
                return m_Humidificateur_Ete.Temperature_Out;
            }
        }

        public override double Humidificateur_Ete_Temperature_In
        {
            get
            {
                return m_Humidificateur_Ete.Temperature_In;
            }
        }

        public override double Humidificateur_Ete_Temperature_h_1
        {
            get
            {
                return m_Humidificateur_Ete.Temperature_h_2;
            }
        }

        /// <summary>
        /// `Copy` gathers the well, bypass and fan power settings from the input, then passes to
        /// the base overload whether any well is linked.
        /// </summary>
        public void Copy(ICOMETH_VMC_Double_Flux aVMC_Double_Flux)
        {
            ba = aVMC_Double_Flux.Index;

            m_Id_Et = aVMC_Double_Flux.Id_Et;

            // Only bypass exchangers receive the summer and winter bypass thresholds and the
            // extract terminal list.
            if (m_Echangeur is I_COMETH_Echangeur_ByPass)
            {
                ((I_COMETH_Echangeur_ByPass)m_Echangeur).T_ext_bp_ete = aVMC_Double_Flux.T_ext_bp_ete;
                ((I_COMETH_Echangeur_ByPass)m_Echangeur).T_ext_bp_hiver = aVMC_Double_Flux.T_ext_bp_hiver;
                ((I_COMETH_Echangeur_ByPass)m_Echangeur).T_int_bp_ete = aVMC_Double_Flux.T_int_bp_ete;
                ((I_COMETH_Echangeur_ByPass)m_Echangeur).T_int_bp_hiver = aVMC_Double_Flux.T_int_bp_hiver;
                ((I_COMETH_Echangeur_ByPass)m_Echangeur).Ventil_Specifique_Repris_Collection = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection;
            }

            m_Id_Puits_Climatique = aVMC_Double_Flux.Id_Puits_Climatique;

            // Puits_Hydraulique
            Boolean Has_Puits = false;
            m_Id_Puits_Hydraulique = aVMC_Double_Flux.Id_Puits_Hydraulique;
            m_Detail_Echangeur_PH = aVMC_Double_Flux.Detail_Echangeur_PH;
            m_Efficacite_PH = aVMC_Double_Flux.Efficacite_PH;
            m_UA_echPH = aVMC_Double_Flux.UA_echPH;

            // A well counts as present when either identifier is positive; zero or negative means
            // none.
            if (m_Id_Puits_Hydraulique > 0 || m_Id_Puits_Climatique > 0)
                Has_Puits = true;

            // Entry 0 is the unoccupied fan power and entry 1 the occupied one, matching the
            // clamped `m_Ven_State`.
            m_Pvent_tab_rep[0] = aVMC_Double_Flux.Pventinocc_rep;
            m_Pvent_tab_rep[1] = aVMC_Double_Flux.Pventocc_rep;

            m_Pvent_tab_souf[0] = aVMC_Double_Flux.Pventinocc_souf;
            m_Pvent_tab_souf[1] = aVMC_Double_Flux.Pventocc_souf;
            Copy(aVMC_Double_Flux, Has_Puits);
        }

        /// <summary>
        /// True if any group linked to an extract or supply terminal is cooled and not fictively
        /// cooled. Every terminal is matched against every group of the parent zone, so
        /// `PresenceClimFictive` ends up with the flag of the last match, with supply terminals
        /// checked after extract terminals.
        /// </summary>
        public Boolean Check_IsRelieClim()
        {
            Boolean is_reliee_clim = false;
            foreach (var item in Ventil_Specifique_Repris_Collection)
            {
                foreach (var item2 in ParentZone.Groupe_Collection)
                {
                    if (item2.Index == item.Index_Groupe)
                    {
                        is_reliee_clim = is_reliee_clim || (((COMETH_Groupe)item2).Is_climatise && !((COMETH_Groupe)item2).Is_climfictive);
                        PresenceClimFictive = ((COMETH_Groupe)item2).Is_climfictive;
                    }
                }
            }
            foreach (var item in Ventil_Specifique_Soufflage_Collection)
            {
                foreach (var item2 in ParentZone.Groupe_Collection)
                {
                    if (item2.Index == item.Index_Groupe)
                    {
                        is_reliee_clim = is_reliee_clim || (((COMETH_Groupe)item2).Is_climatise && !((COMETH_Groupe)item2).Is_climfictive);
                        PresenceClimFictive = ((COMETH_Groupe)item2).Is_climfictive;
                    }
                }
            }
            return is_reliee_clim;
        }
        /// <summary>
        /// A supply-side summer humidifier is rejected with a `SimulationException` when the unit
        /// serves a group with real cooling; extract-side humidifiers and units without one pass.
        /// </summary>
        public void Check_Coherence_Rafraichissement_Adiab()
        {
            PresenceClimFictive = false;

            if (m_Humidificateur_Ete != null)
            {
                if (m_Humidificateur_Ete.Type_Humidification_Ete == E_Type_Humidification_Ete.Soufflage)
                {
                    if (Check_IsRelieClim())
                    {
                        throw new SimulationException("Ventilation_Mecanique (index:" + Index.ToString() + ", nom:" + Name + "): une centrale de ventilation disposant d'une fonction de rafraichissement adiabatique (humidificateur d'été) ne peut pas être reliée à un groupe climatisé.");
                    }
                }
            }
        }

        #region IPropVen_SoufflageComposite Membres

        /// <summary>
        /// Runs the chain from the dispatcher first, so the consumption is computed on fresh
        /// component states.
        /// </summary>
        public override Dictionary<RT_Poste_Conso_Ventil, double> Get_Conso()
        {
            m_Dispatcheur_Soufflage.Run_System();
            Dictionary<RT_Poste_Conso_Ventil, double> dico = m_Dispatcheur_Soufflage.Calcul_Conso_System();

            return dico;
        }

        #endregion

        #region Méthodes ICOMETH_Equipment

        /// <summary>
        /// The unit itself reports zero for inlet and outlet air temperature and for outlet
        /// humidity.
        /// </summary>
        public override double T_air_in_Prev_Comp()
        {
            return 0;
        }

        public override double T_air_out()
        {
            return 0;
        }

        public override double W_air_out()
        {
            return 0;
        }

        #endregion Méthodes

        #region Méthodes COMETH_System

        /// <summary>
        /// Order matters here: flows and the state are summed first, then exchanger data are set
        /// (the detailed exchanger needs the flows), then fan power is chosen, and finally the mean
        /// indoor temperature is updated for the humidifier.
        /// </summary>
        public override void Run_System()
        {
            // A chaque tour, on recalcule les débits
            m_Qm_Air_Repris = 0;
            m_Qm_Air_Neuf = 0;

            // The state sums the terminal states and any nonzero total becomes 1. For example,
            // states 0, 1 and 1 sum to 2, which selects the occupied powers.
            m_Ven_State = 0;

            foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                m_Qm_Air_Repris += item.Rho_Int * item.Qv_rep_cond;
                m_Ven_State += item.Ven_State;
            }

            foreach (var item in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                m_Qm_Air_Neuf += item.Rho_Souff * item.Qv_souf_cond;
                m_Ven_State += item.Ven_State;
            }

            if (m_Ven_State != 0)
            {
                m_Ven_State = 1;
            }

            Set_Echangeur_Data();

            // On récupère la consommation des systèmes de ventilation
            if (m_i_rafnoc_active == 1)
            {
                m_Ventilateur_Extraction.C_vent = m_Pvent_rafnoc_rep;
                m_Ventilateur_Soufflage.C_vent = m_Pvent_rafnoc_souf;
            }
            else
            {
                m_Ventilateur_Extraction.C_vent = m_Pvent_tab_rep[m_Ven_State];
                m_Ventilateur_Soufflage.C_vent = m_Pvent_tab_souf[m_Ven_State];
            }

            m_Ventilateur_Extraction.b = m_b;
            m_Dispatcheur_Soufflage.b = m_b;

            // Adds this unit's share of the well's pump power in proportion to fresh air. For
            // example, W = 100 with 0.2 of a 0.5 total adds 40. This relies on `Qm_air_neuf`
            // having been refreshed by `Get_Qm_air_neuf_horaire_Puits`.
            if (m_Puits_Hydraulique != null)
            {
                m_Ventilateur_Soufflage.C_vent += m_Puits_Hydraulique.W_PH_elec * Qm_air_neuf / m_Puits_Hydraulique.qm_air_neuf_total;
            }

            Calcul_T_Air_Moy();

            // The humidifier receives the updated mean indoor temperature and the all-terminal
            // protection cooling flag.
            if (m_Humidificateur_Ete != null)
            {
                m_Humidificateur_Ete.T_air_int_moy = m_T_air_int_moy;
                m_Humidificateur_Ete.Set_Aut_Fr(Aut_Fr_pro);
            }
        }

        /// <summary>
        /// Only the inlet air temperature is needed by equilibrated and simple exchangers.
        /// </summary>
        private void Set_Data_Echangeur_Ven_Equilibree()
        {
            m_Echangeur.T_AN = Calcul_T_AN();
        }

        /// <summary>
        /// The detailed exchanger also takes heat capacity rates as `m_Ca` times each mass flow,
        /// using the flows summed earlier in the same `Run_System`.
        /// </summary>
        private void Set_Data_Echangeur_Ven_Detaille()
        {
            m_Echangeur.T_AN = Calcul_T_AN();

            ((I_COMETH_Echangeur_Detaille)m_Echangeur).C_air_neuf = m_Ca * m_Qm_Air_Neuf;
            ((I_COMETH_Echangeur_Detaille)m_Echangeur).C_air_repris_rejete = m_Ca * m_Qm_Air_Repris;
        }

        /// <summary>
        /// Same weighting as `T_air_int_moy`, but the result is stored, and a zero total flow
        /// leaves the previous value unchanged.
        /// </summary>
        private void Calcul_T_Air_Moy()
        {
            double numer = 0;
            double denom = 0;
            foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                numer += item.Temp_Int * item.Rho_Int * item.Qv_rep_cond;
                denom += item.Rho_Int * item.Qv_rep_cond;
            }
            if (denom != 0)
                m_T_air_int_moy = numer / denom;
        }

        #endregion Méthodes COMETH_System

        #region Calcul des sorties

        /// <summary>
        /// Adds nothing to the base computation.
        /// </summary>
        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }

        /// <summary>
        /// With synchronised overventilation, the well's flag drives night overventilation, and a
        /// hydraulic well's flag overrides a climatic one when both are set. The result is then
        /// pushed to every supply and extract terminal.
        /// </summary>
        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            if (m_Puits_Climatique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Active)
                m_i_rafnoc_active = m_Puits_Climatique.is_survent_Puits_active;
            if (m_Puits_Hydraulique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Active)
                m_i_rafnoc_active = m_Puits_Hydraulique.is_survent_Puits_active;

            foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                item.I_rafnoc_active = i_rafnoc_active;
            foreach (var item in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                item.I_rafnoc_active = i_rafnoc_active;
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Writes the hourly outputs at the index given by simulation time. The terminal flow sums
        /// are reset only when the list has entries, so an empty list leaves the stored value for
        /// that hour untouched. Volume flows are converted from m³/s to m³/h.
        /// </summary>
        public void Set_Data_OnEndHourExtra(object sender, EventArgs e)
        {
            int h = (int)Cadenceur.T_Simul.Valeur;

            m_Data_Ventilation_Mecanique_sortie.T_AN[h] = T_AN;

            m_Data_Ventilation_Mecanique_sortie.T_air_souffle[h] = Theta_air_souffle_tot;

            if (m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection.Count > 0)
            {
                m_Data_Ventilation_Mecanique_sortie.q_spec_souffle[h] = 0;
            }

            foreach (var item in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                m_Data_Ventilation_Mecanique_sortie.q_spec_souffle[h] += item.Qv_souf * 3600;      //m3/s --> m3/h
            }

            if (m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection.Count > 0)
            {
                m_Data_Ventilation_Mecanique_sortie.q_spec_repris[h] = 0;
            }

            foreach (var item in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                m_Data_Ventilation_Mecanique_sortie.q_spec_repris[h] += item.Qv_rep * 3600;    //m3/s --> m3/h
            }

            m_Data_Ventilation_Mecanique_sortie.T_extr_1[h] = Theta_extr_1_tot;
            m_Data_Ventilation_Mecanique_sortie.T_extr_2[h] = Theta_extr_2_tot;
            m_Data_Ventilation_Mecanique_sortie.T_souf_1[h] = Theta_souf_1;
            m_Data_Ventilation_Mecanique_sortie.T_souf_2[h] = Theta_souf_2;

            // Uses only the first supply terminal. The absolute conditioned flow times `m_Ca`
            // times (1 − efficiency) gives, for example, 20 % of the capacity rate at an
            // efficiency of 0.8; no supply terminal gives 0.
            m_H_vent = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection.Count > 0 ? Math.Abs(m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Qv_souf_cond) * m_Ca * (1 - m_Echangeur.Epsilon) : 0;
        }

        /// <summary>
        /// Used as `T_AN` once a climatic well is assigned.
        /// </summary>
        private double Calcul_T_Puits_Climatique()
        {
            return m_Puits_Climatique.T_air_out;
        }

        /// <summary>
        /// While the well carries heat (`Q_PH` &gt; 0), the air leaves at θext + E·(θwater − θext),
        /// using the heating efficiency when heating is allowed and the cooling one otherwise. For
        /// example, θext = 0, θwater = 10 and E = 0.65 give 6.5 °C. Otherwise the outdoor
        /// temperature passes through unchanged.
        /// </summary>
        private double Calcul_T_Puits_Hydraulique()
        {
            double temp;
            double theta_ext = Climat.Theta_ext.Valeur;

            if (m_Puits_Hydraulique != null)
            {
                if (m_Puits_Hydraulique.Q_PH > 0)
                {
                    if (Aut_Ch == 1)
                    {
                        temp = theta_ext + E_batt_ch * (m_Puits_Hydraulique.Theta_eau_out_PH - theta_ext);
                    }
                    else
                    {
                        temp = theta_ext + E_batt_fr * (m_Puits_Hydraulique.Theta_eau_out_PH - theta_ext);
                    }
                }
                else
                {
                    temp = theta_ext;
                }
            }
            else
            {
                temp = theta_ext;
            }

            return temp;
        }

        private double Calcul_T_Exterieure()
        {
            return Climat.Theta_ext.Valeur;
        }

        /// <summary>
        /// Regulatory mode assumes the coil covers the whole load. The outlet temperature is −10 +
        /// Pch·1000/(1004·Qm), mapped linearly so 20 K of rise gives 1, and capped at 0.99. For
        /// example, Pch = 1 and Qm = 0.1 give about −0.04 °C and E ≈ 0.498. Cooling mirrors this
        /// from 30 °C. Default mode uses 0.65, and other modes leave the values unchanged.
        /// </summary>
        private void InitPuitsHydraulique()
        {
            // Données servant à l'éventuel calcul de l'E_batt d'un échangeur détaillé

            // Récupération des efficacité de batteries
            Calcul_Qm_AN_occ();

            if (Type_eff_echangeur == RT_Type_Efficacite_Echangeur.Reglementaire)
            {
                // On considère que votre appareil assure entièrement le chauffage (resp. rafraîchissement) de l'habitation
                Theta_air_out_batt_ch = -10 + Pch * 1000 / (1004 * Qm_AN_occ_hiv);

                // On applique une relation linéaire par morceaux
                // Si P_elec =  Pch*1000 / (1004 * Qm_AN_occ_hiv) == 0 => E_batt_ch = 0
                // Si P_elec =  Pch*1000 / (1004 * Qm_AN_occ_hiv) == 1 => E_batt_ch = 1
                E_batt_ch = Math.Min(0.99, (Theta_air_out_batt_ch - (-10)) / (20));

                // On considère que votre appareil assure entièrement le chauffage (resp. rafraîchissement) de l'habitation
                Theta_air_out_batt_fr = 30 - Pfr * 1000 / (1004 * Qm_AN_occ_ete);

                // On applique une relation linéaire par morceaux
                // Si P_elec =  Pfr*1000 / (1004 * Qm_AN_occ_ete) == 0 => E_batt_fr = 0
                // Si P_elec =  Pfr*1000 / (1004 * Qm_AN_occ_ete) == 1 => E_batt_fr = 1
                E_batt_fr = Math.Min(0.99, (30 - Theta_air_out_batt_fr) / (20)); // Min pour ne pas dépasser les 0.99 en cas de non convergence de solution
            }
            else if (Type_eff_echangeur == RT_Type_Efficacite_Echangeur.Defaut)
            {
                E_batt_ch = 0.65;
                E_batt_fr = 0.65;
            }
        }

        /// <summary>
        /// Occupied flows are volume flows times 1.22. When overventilation is synchronised, summer
        /// uses each terminal's overventilation flow, so every supply terminal must then be a
        /// `COMETH_Ventil_Specifique_Souffle`, or the `as` cast yields null.
        /// </summary>
        private void Calcul_Qm_AN_occ()
        {
            // Calcul des débits moyens d'air neuf en occupé
            Qm_AN_occ_ete = 0;
            Qm_AN_occ_hiv = 0;

            foreach (IMoteur_Ventil_Specifique_Souffle item in Ventil_Specifique_Soufflage_Collection)
            {
                Qm_AN_occ_hiv += 1.22 * item.Qv_souf_dep_occ;

                if (Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Active)
                    Qm_AN_occ_ete += 1.22 * (item as COMETH_Ventil_Specifique_Souffle).Qv_souf_cond_avec_rafnoc;
                else
                    Qm_AN_occ_ete += 1.22 * item.Qv_souf_dep_occ;
            }

            // Synchronised overventilation requires the summer flow to be at least the winter
            // flow; otherwise a `SimulationException` is thrown.
            if (Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Active && Qm_AN_occ_ete < Qm_AN_occ_hiv)
                throw new SimulationException("Centrale de ventilation double-flux (index: " + Index.ToString() + "): la centrale possède une fonction de surventilation d'été synchronisée au fonctionnement d'un puits hydraulique. Or, les débits de surventilation des bouches-conduits de cette centrale sont nuls ou inférieurs aux débits de ventilation de base. Corriger la saisie de ces débits.");
        }

        /// <summary>
        /// Starts at 1e-6 so the flow stays positive even with no terminals. Without heating
        /// allowed and with synchronisation on, each terminal contributes the larger of its
        /// conditioned and overventilation flows, and terminals of any other type are skipped.
        /// </summary>
        public void Get_Qm_air_neuf_horaire_Puits()
        {
            Qm_air_neuf = 1e-6;

            if (Aut_Ch > 0 || Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.Desactive)
            {
                foreach (var item in Ventil_Specifique_Soufflage_Collection)
                {
                    Qm_air_neuf += item.Qv_souf_cond * 1.22;
                }
            }
            else
            {
                foreach (var item in Ventil_Specifique_Soufflage_Collection)
                {
                    if (item is COMETH_Ventil_Specifique_Souffle)
                        Qm_air_neuf += Math.Max(item.Qv_souf_cond, ((COMETH_Ventil_Specifique_Souffle)item).Qv_souf_cond_avec_rafnoc) * 1.22;
                }
            }
        }

        #endregion Méthodes privées

        #region Propriétés de sortie

        #region COMETH_Systeme_VMC

        /// <summary>
        /// The setter discards its value; only the end-of-hour handler updates this output.
        /// </summary>
        public override double H_vent { get { return m_H_vent; } set { } }

        #endregion COMETH_Systeme_VMC                

        #endregion Propriétés de sortie
    }
}
