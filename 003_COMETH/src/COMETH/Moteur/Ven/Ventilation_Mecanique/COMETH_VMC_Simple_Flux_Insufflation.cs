/*
 * Models a single-flow ventilation unit that only supplies air. It owns a supply fan and a
 * dispatcher that share one list of supplied specific ventilations. A delegate chooses where the
 * fresh-air temperature comes from: outdoor temperature by default, or the Puits_Climatique outlet
 * once one is assigned. When a Puits_Hydraulique is coupled, that temperature is moved towards the
 * well's water temperature by a coil efficiency. For each step, Run_System sets this temperature
 * and the fan's C_vent. Get_Conso runs the dispatcher for consumption. A handler on the
 * end-of-hour event writes hourly outputs and H_vent.
 */
using RE2020.Entree.Ven;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using RE2020.Extensions;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Moteur.Ven.Puits_Hydraulique;
using System;
using System.Linq;
using COMETH.Exceptions;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_VMC_Simple_Flux_Insufflation : COMETH_Ventilation_Mecanique
    {

        protected COMETH_Ventilateur_Soufflage m_Ventilateur_Soufflage;
        private COMETH_Dispatcheur_Soufflage m_Dispatcheur_Soufflage;
        private COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique m_Puits_Climatique;
        private COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique m_Puits_Hydraulique;
        private delegate double D_Gestion_T_Puits_Climatique();
        private delegate void D_Calcul_T_Puits_Hydraulique();
        private D_Gestion_T_Puits_Climatique Calcul_T_AN;
        private D_Calcul_T_Puits_Hydraulique Calcul_T_Puits_Hydraulique;
        private double m_T_AN;
        private double m_H_vent;
        protected double[] m_C_vent;
        private int m_Id_Puits_Climatique;
        private int m_Id_Puits_Hydraulique;
        private RT_Detail_Echangeur_PH m_Detail_Echangeur_PH;
        private double m_Efficacite_PH;
        private double m_UA_echPH;
        private double m_C_air_neuf;
        private double m_C_eau_PH;
        public double Qm_AN_occ_hiv { get; set; }
        public double Qm_AN_occ_ete { get; set; }
        public double Qm_air_neuf { get; set; }
        public RT_Type_Efficacite_Echangeur Type_eff_echangeur { get; set; }
        public double Theta_air_out_batt_ch { get; set; }
        public double Theta_air_out_batt_fr { get; set; }
        public double E_batt_ch { get; set; }
        public double E_batt_fr { get; set; }
        public double Pch { get; set; }
        public double Pfr { get; set; }
        public RT_Type_Surventilation_Puits Synchro_Surventil_Puits { get; set; }

        public COMETH_VMC_Simple_Flux_Insufflation(ICOMETH_VMC_Simple_Flux aVMC_Simple_Flux, COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique)
        : base(aData_Sortie_Ventilation_Mecanique)
        {
            
            // Outdoor temperature is the default fresh-air source. Assigning Puits_Climatique
            // replaces it.
            Calcul_T_AN = Calcul_T_Exterieure;
            // From here on, Set_Data_OnEndHourExtra runs at the end of every hour.
            Cadenceur.OnEndHour += Set_Data_OnEndHourExtra;

            m_Ventilateur_Soufflage = new COMETH_Ventilateur_Soufflage();
            m_Ventilateur_Soufflage.Set_System(this);
            m_Dispatcheur_Soufflage = new COMETH_Dispatcheur_Soufflage();
            m_Dispatcheur_Soufflage.Set_System(m_Ventilateur_Soufflage);
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = new System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle>();
            // The dispatcher gets the very same list instance as the fan, so ventilations added to
            // it are seen by both. Assigning a new list later through
            // Ventil_Specifique_Soufflage_Collection replaces only the fan's list.
            m_Dispatcheur_Soufflage.Ventil_Specifique_Soufflage_Collection = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection;
            Copy(aVMC_Simple_Flux);
            // Set after Copy, so B2nd is 1 when construction ends.
            bb = 1;
        }
        ~COMETH_VMC_Simple_Flux_Insufflation()
        {
            m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = null;
            m_Ventilateur_Soufflage = null;
            m_Dispatcheur_Soufflage = null;
            Calcul_T_AN = null;
        }

        #region Récupère et venvoie toutes les valeurs du XML
        public override System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        { get { return m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection; } set { m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection = value; } }

        /// <summary>
        /// Returns a new empty list on every read, and the setter ignores its value. Extracted
        /// ventilations can never be held here.
        /// </summary>
        public override System.Collections.Generic.List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get { return new System.Collections.Generic.List<IMoteur_Ventil_Specifique_Repris>(); } set { } }

        public override ICOMETH_Data_Ventilation_Mecanique Data { get; set; }

        public COMETH.Moteur.Ven.Puits_Climatique.COMETH_Puits_Climatique Puits_Climatique
        {
            get { return m_Puits_Climatique; }
            // Assigning switches the fresh-air temperature source to the well's T_air_out for
            // every later Run_System. Nothing here switches it back to outdoor temperature.
            set
            {
                Calcul_T_AN = Calcul_T_Puits_Climatique;
                m_Puits_Climatique = value;
            }
        }
        public COMETH.Moteur.Ven.Puits_Hydraulique.COMETH_Puits_Hydraulique Puits_Hydraulique
        {
            get { return m_Puits_Hydraulique; }
            // The setter immediately runs InitPuitsHydraulique. Type_eff_echangeur, Pch, Pfr,
            // Synchro_Surventil_Puits and the supply ventilations must therefore be set before
            // assigning.
            set
            {
                m_Puits_Hydraulique = value;
                InitPuitsHydraulique();
            }
        }
        
        public override double B2nd { get { return bb; } set { bb = value; } }
        public int Id_Puits_Climatique { get { return m_Id_Puits_Climatique; } set { m_Id_Puits_Climatique = value; } }

        public int Id_Puits_Hydraulique { get { return m_Id_Puits_Hydraulique; } set { m_Id_Puits_Hydraulique = value; } }

        public override int Id_Et { get { return m_Id_Et; } set { m_Id_Et = value; } }

        /// <summary>
        /// Reads the hourly array at the current step. It throws if the array is unset or the step
        /// is out of range.
        /// </summary>
        public double Cvent { get { return m_C_vent[Cadenceur.T_Simul.Valeur]; } }

        public double[] C_vent { get { return m_C_vent; } set { m_C_vent = value; } }
        #endregion

        #region Info pour COMETH_Moteur_CR
        public override double T_air_int_moy
        {
            get
            {
                double numerateur = 0;
                double denominateur = 0;
                // Computes the interior temperature weighted by mass flow (Rho_Int ×
                // Qv_souf_cond). There is no zero check: an empty list or zero flows give 0/0,
                // which is NaN in double arithmetic.
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    numerateur += lVentil_Specifique_Soufflage.Temp_Int * lVentil_Specifique_Soufflage.Rho_Int * lVentil_Specifique_Soufflage.Qv_souf_cond;
                    denominateur += lVentil_Specifique_Soufflage.Rho_Int * lVentil_Specifique_Soufflage.Qv_souf_cond;
                }
                return numerateur / denominateur;
            }
        }

        public override double T_melange { get { return 0; } }

        public override int Aut_Ch
        {
            get
            {
                // Returns 1 as soon as one supplied ventilation allows heating. An empty list
                // gives 0.
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    if (lVentil_Specifique_Soufflage.Aut_Ch_Int != 0)
                        return 1;
                }
                return 0;
            }
        }

        public override int Aut_Fr
        {
            get
            {
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    if (lVentil_Specifique_Soufflage.Aut_Fr_Int != 0)
                        return 1;
                }
                return 0;
            }
        }

        public override int Aut_Fr_pro
        {
            get
            {
                // Returns 1 only if every supplied ventilation has Aut_Fr_Int_pro set. An empty
                // list gives 1.
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    if (!lVentil_Specifique_Soufflage.Aut_Fr_Int_pro)
                        return 0;
                }
                return 1;
            }
        }

        public override double Theta_op_act
        {
            get
            {
                // Seeded from the first element, so an empty list throws. The result is the
                // largest Theta_op_h_1, and Theta_op_desact keeps the smallest.
                double lTheta_op_act = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Theta_op_h_1;
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    lTheta_op_act = System.Math.Max(lVentil_Specifique_Soufflage.Theta_op_h_1, lTheta_op_act);
                }
                return lTheta_op_act;
            }
        }

        public override double Theta_op_desact
        {
            get
            {
                double lTheta_op_desact = m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Theta_op_h_1;
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    lTheta_op_desact = System.Math.Min(lVentil_Specifique_Soufflage.Theta_op_h_1, lTheta_op_desact);
                }
                return lTheta_op_desact;
            }
        }

        public override double Q_Chaud { get { return 0; } }

        public override double Q_Froid { get { return 0; } }

        public override double T_Extrait { get { return 0; } }

        #endregion

        #region Méthodes
        public void Copy(ICOMETH_VMC_Simple_Flux aVMC_Simple_Flux)
        {
            ba = aVMC_Simple_Flux.Index;
            m_C_vent = aVMC_Simple_Flux.Cvent;
            m_Id_Et = aVMC_Simple_Flux.Id_Et;
            m_Id_Puits_Climatique = aVMC_Simple_Flux.Id_Puits_Climatique;
            bool lPuitsCouple = false;
            m_Id_Puits_Hydraulique = aVMC_Simple_Flux.Id_Puits_Hydraulique;
            m_Detail_Echangeur_PH = aVMC_Simple_Flux.Detail_Echangeur_PH;
            m_Efficacite_PH = aVMC_Simple_Flux.Efficacite_PH;
            m_UA_echPH = aVMC_Simple_Flux.UA_echPH;
            // A positive id for either well counts as coupled. The flag is passed on to the base
            // Copy.
            if (m_Id_Puits_Hydraulique > 0 || m_Id_Puits_Climatique > 0)
                lPuitsCouple = true;
            Copy(aVMC_Simple_Flux, lPuitsCouple);
        }

        public bool Check_IsRelieClim()
        {
            bool RelieClim = false;
            // The Repris collection property always returns an empty list here, so in practice
            // only the supplied ventilations decide the result. It is true if any of them has
            // IsRelieClim set.
            foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in Ventil_Specifique_Repris_Collection)
            {
                if (lVentil_Specifique_Repris.IsRelieClim == true)
                    RelieClim = true;
            }
            foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in Ventil_Specifique_Soufflage_Collection)
            {
                if (lVentil_Specifique_Soufflage.IsRelieClim == true)
                    RelieClim = true;
            }
            return RelieClim;
        }

        public override void Init()
        {
            // Computes rafnoc first, then the volume flows and then the mass flows of each
            // supplied ventilation.
            Calcul_Rafnoc();
            foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
            {
                lVentil_Specifique_Soufflage.Calcul_Debits_Volumiques();
                lVentil_Specifique_Soufflage.Calcul_Massique_Specifique();
            }

        }

        public override void Run()
        {
            
            Dispatch_Conso();
        }

        public override void Run_PartieII_Init()
        {
        }
        public override void Run_PartieII_Run()
        {
            
        }

        public override System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> Get_Conso()
        {
            // The dispatcher must run before its consumption is computed, because
            // Calcul_Conso_System uses the state that Run_System sets.
            m_Dispatcheur_Soufflage.Run_System();
            System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> lDictionnaire = m_Dispatcheur_Soufflage.Calcul_Conso_System();
            return lDictionnaire;
        }

        public override double T_air_in_Prev_Comp()
        {
            
            return 0;
        }

        public override double T_air_out()
        {
            
            // Holds the fresh-air temperature from the last Run_System, including any
            // hydraulic-well coil effect.
            return m_T_AN;
        }

        public override double W_air_out()
        {
            
            // Humidity is passed through from the outdoor climate value with no change.
            return Climat.Wesite.Valeur;
        }


        public override void Run_System()
        {
            
            // Calls whichever source the delegate currently points to: outdoor temperature or the
            // Puits_Climatique outlet.
            m_T_AN = Calcul_T_AN();
            if (m_Puits_Hydraulique != null)
            {
                if (m_Puits_Hydraulique.Q_PH > 0) // Le puits hydraulique passe par ce bloc que s'il est couplé au système de ventilation
                {
                    // Uses the heating efficiency when heating is allowed, otherwise the cooling
                    // one. The temperature moves a fraction E of the way to the water temperature.
                    // For example, with air at 0, water at 10 and E = 0.65, the result is 6.5.
                    if (Aut_Ch == 1)
                    {
                        m_T_AN = m_T_AN + E_batt_ch * (m_Puits_Hydraulique.Theta_eau_out_PH - m_T_AN);
                    }
                    else
                    {
                        m_T_AN = m_T_AN + E_batt_fr * (m_Puits_Hydraulique.Theta_eau_out_PH - m_T_AN);
                    }
                }
            }
            // While rafnoc is active, the fan uses m_Pvent_rafnoc_souf instead of the hourly
            // value.
            if (m_i_rafnoc_active == 1)
            {
                m_Ventilateur_Soufflage.C_vent = m_Pvent_rafnoc_souf;
            }
            else
            {
                
                m_Ventilateur_Soufflage.C_vent = m_C_vent[Cadenceur.T_Simul.Valeur];
            }
            if(m_Puits_Hydraulique!=null)
            {
                // Adds this unit's share of the well's electric power, in proportion to its
                // fresh-air mass flow. For example, W_PH_elec = 100 with Qm_air_neuf = 0.5 out of
                // a total of 2 adds 25. Qm_air_neuf comes from Get_Qm_air_neuf_horaire_Puits,
                // which must be called first to be current.
                m_Ventilateur_Soufflage.C_vent = m_Ventilateur_Soufflage.C_vent + m_Puits_Hydraulique.W_PH_elec * Qm_air_neuf / m_Puits_Hydraulique.qm_air_neuf_total;
            }

            // B2nd is forwarded to the dispatcher on every run.
            m_Dispatcheur_Soufflage.b = bb;
        }

        public override System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            
            return base.Calcul_Conso_System();
        }
        #endregion
        #region Méthodes dans l'ordre d'utilisation
        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            // With synchronization set to O, the rafnoc flag follows the well's overventilation
            // state. The hydraulic well is checked second, so its state wins when both wells are
            // present.
            if (m_Puits_Climatique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.O)
                m_i_rafnoc_active = m_Puits_Climatique.is_survent_Puits_active;

            if (m_Puits_Hydraulique != null && Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.O)
                m_i_rafnoc_active = m_Puits_Hydraulique.is_survent_Puits_active;

            foreach (IMoteur_Ventil_Specifique_Souffle ventspec in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                ventspec.I_rafnoc_active = i_rafnoc_active;
        }

        /// <summary>
        /// Calcul la température d'amenée d'air neuf avec un puits climatique
        /// </summary>
        private double Calcul_T_Puits_Climatique()
        {
            // Used through the Calcul_T_AN delegate once Puits_Climatique is assigned.
            return m_Puits_Climatique.T_air_out;
        }
        /// <summary>
        /// Température d'air extérieur
        /// </summary>
        private double Calcul_T_Exterieure()
        {
            return Climat.Theta_ext.Valeur;
        }

        private void InitPuitsHydraulique()
        {
            Calcul_Qm_AN_occ();
            // For the hourly type, coil outlet temperatures come from the powers and the occupied
            // mass flows. Efficiency is then scaled between -10 and 10 for heating and between 30
            // and 10 for cooling. For example, Pch = 5 with Qm_AN_occ_hiv = 1.22 gives −10 +
            // 5000/1224.88 ≈ −5.92 and E_batt_ch ≈ 4.08/20 ≈ 0.204. A zero mass flow makes the
            // division infinite.
            if (Type_eff_echangeur == RT_Type_Efficacite_Echangeur.O_Horaire)
            {
                // Température de l'air soufflé dans les batteries
                Theta_air_out_batt_ch = -10 + Pch * 1000 / (1004 * Qm_AN_occ_hiv);
                E_batt_ch = (Theta_air_out_batt_ch - (-10)) / (10 - (-10));
                Theta_air_out_batt_fr = 30 - Pfr * 1000 / (1004 * Qm_AN_occ_ete);
                E_batt_fr = (30 - Theta_air_out_batt_fr) / (30 - 10);
            }
            else if (Type_eff_echangeur == RT_Type_Efficacite_Echangeur.N_Saisi)
            {
                // Dans le cas d'une saisie unique de l'efficacité
                E_batt_ch = 0.65;
                E_batt_fr = 0.65;
            }
            else
            {
                // Any efficiency type other than the two handled above stops initialization with
                // an exception.
                throw new Exception(String.Format("Type_eff_echangeur_S doit être 0 ou 1 ! Valeur ici : {0}", Type_eff_echangeur));
            }
        }

        private void Calcul_Qm_AN_occ()
        {
            Qm_AN_occ_hiv = 0;
            Qm_AN_occ_ete = 0;
            // Winter flow is 1.22 × Qv_souf_dep_occ summed over the ventilations. With
            // synchronization O, summer flow uses each ventilation's Qv_souf_cond_avec_rafnoc
            // instead.
            foreach (IMoteur_Ventil_Specifique_Souffle ventil in Ventil_Specifique_Soufflage_Collection)
            {
                Qm_AN_occ_hiv += 1.22 * ventil.Qv_souf_dep_occ;
                if(Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.O)
                    Qm_AN_occ_ete +=  1.22 * (ventil as COMETH_Ventil_Specifique_Souffle).Qv_souf_cond_avec_rafnoc;
                else
                    Qm_AN_occ_ete += 1.22 * ventil.Qv_souf_dep_occ;
            }
            // Under synchronization, summer flow must not be below winter flow. Otherwise a
            // SimulationException naming this unit's index is thrown.
            if (Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.O && Qm_AN_occ_ete < Qm_AN_occ_hiv)
                throw new SimulationException("Centrale de ventilation simple flux (index: " + Index.ToString() + "): la centrale possède une fonction de surventilation d'été synchronisée au fonctionnement d'un puits hydraulique. Or, les débits de surventilation des bouches-conduits de cette centrale sont nuls ou inférieurs aux débits de ventilation de base. Corriger la saisie de ces débits.");
        }
        public void Get_Qm_air_neuf_horaire_Puits()
        {
            // Starts at 1e-6 rather than 0, so the result is never zero even with no supplied
            // ventilations.
            Qm_air_neuf = 0.000001;
            if (Aut_Ch > 0 || Synchro_Surventil_Puits == RT_Type_Surventilation_Puits.N)
            {
                // When heating is allowed or there is no synchronization, the sum is 1.22 ×
                // Qv_souf_cond. Otherwise each ventilation contributes 1.22 × the larger of its
                // normal and rafnoc flows. For example, 0.1 and 0.3 give 0.366. Ventilations that
                // are not COMETH_Ventil_Specifique_Souffle add nothing in that branch.
                foreach (IMoteur_Ventil_Specifique_Souffle ventil in Ventil_Specifique_Soufflage_Collection)
                {
                    Qm_air_neuf += ventil.Qv_souf_cond * 1.22;
                }
            }
            else
            {
                foreach (IMoteur_Ventil_Specifique_Souffle ventil in Ventil_Specifique_Soufflage_Collection)
                {
                    if (ventil is COMETH_Ventil_Specifique_Souffle)
                        Qm_air_neuf += Math.Max(ventil.Qv_souf_cond, ((COMETH_Ventil_Specifique_Souffle)ventil).Qv_souf_cond_avec_rafnoc) * 1.22;
                }
            }

            
        }

        public override int[] Ivent { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }

        /// <summary>
        /// Supply-only unit, so the extracted mass flow is reported as 0.
        /// </summary>
        public override double Qm_Air_Extrait => 0;

        public override double Q_Chaud_Antigel => throw new System.NotImplementedException();

        public override double Q_Chaud_Humidificateur => throw new System.NotImplementedException();

        public override double Q_Chaud_Prechaud => throw new System.NotImplementedException();

        public override double Cef_ven_souf_recalc_annuel { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
        public override double Q_recup_echangeur_ventil_recalc_annuel { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }

        public void  Set_Data_OnEndHourExtra(Object sender, EventArgs e)
        {
            int lt = Cadenceur.T_Simul.Valeur;
            if (m_Data_Ventilation_Mecanique_sortie != null)
            {
                // The hourly flow entry is reset only when there is at least one ventilation. The
                // sum of Qv_souf × 3600 is then rebuilt from zero.
                if (m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection.Count > 0)
                {
                    m_Data_Ventilation_Mecanique_sortie.q_spec_souffle[lt] = 0;
                }
                foreach (IMoteur_Ventil_Specifique_Souffle lVentil_Specifique_Soufflage in m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection)
                {
                    m_Data_Ventilation_Mecanique_sortie.q_spec_souffle[lt] += lVentil_Specifique_Soufflage.Qv_souf * 3600;
                }
                m_Data_Ventilation_Mecanique_sortie.T_air_souffle[lt] =
                    m_Ventilateur_Soufflage.T_air_out();
                m_Data_Ventilation_Mecanique_sortie.Omega_air_souffle[lt] =
                    m_Ventilateur_Soufflage.W_air_out();
                // Reads the first ventilation, so an empty list throws here once output data is
                // attached.
                m_Data_Ventilation_Mecanique_sortie.Rho_air_souffle[lt] = 
                    m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Rho_Souff;
                m_Data_Ventilation_Mecanique_sortie.O_T_ext[lt] =
                    Climat.Theta_ext.Valeur;
                m_Data_Ventilation_Mecanique_sortie.T_AN[lt] =
                    m_T_AN;
                m_Data_Ventilation_Mecanique_sortie.T_souf_1[lt] =
                    m_Ventilateur_Soufflage.T_souf1;
                m_Data_Ventilation_Mecanique_sortie.T_souf_2[lt] =
                    m_Ventilateur_Soufflage.T_souf1;
                m_Data_Ventilation_Mecanique_sortie.C_Vent[lt] =
                    m_Ventilateur_Soufflage.C_vent;
                // Updated once per hour from the first supplied ventilation: |Qv_souf_cond| ×
                // 1006. For example, 0.2 gives 201.2. The extraction unit computes H_vent in
                // Run_System instead.
                m_H_vent = System.Math.Abs((m_Ventilateur_Soufflage.Ventil_Specifique_Soufflage_Collection[0].Qv_souf_cond))
                    * 1006 * 1;
            }
        }
        /// <summary>
        /// The setter ignores its value. H_vent only changes at the end of each hour.
        /// </summary>
        public override double H_vent { get { return m_H_vent; } set { } }
        #endregion
    }
}
