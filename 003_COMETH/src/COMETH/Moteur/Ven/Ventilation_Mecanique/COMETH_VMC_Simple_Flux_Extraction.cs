/*
 * Models a single-flow ventilation unit that only extracts air. It is built around one extraction
 * fan that owns the list of extracted specific ventilations. The constructor creates and links
 * that fan, then copies the input data. Init computes the rafnoc data and each ventilation's
 * flows. For each step, Run_System sets the fan's C_vent, adds the extracted flow to the output
 * arrays and computes H_vent. Get_Conso then runs the fan and returns its consumption per
 * category. The aggregated flags and temperatures read by the room engine are derived from the
 * extracted ventilations. Supply-side values are empty or 0.
 */
using RE2020.Entree.Ven;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using RE2020.Extensions;
using COMETH.Exceptions;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_VMC_Simple_Flux_Extraction : COMETH_Ventilation_Mecanique
    {
        protected COMETH_Ventilateur_Extraction m_Ventilateur_Extraction;
        private double m_T_air_int_moy;
        protected double[] m_C_vent;
        private double m_H_vent;

        public COMETH_VMC_Simple_Flux_Extraction(ICOMETH_VMC_Simple_Flux aVMC_Simple_Flux, COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique)
        : base(aData_Sortie_Ventilation_Mecanique)
        {
            // The fan is created, linked back to this unit and given an empty list before Copy.
            // This way the Repris collection property and every loop over it work from the start.
            m_Ventilateur_Extraction = new COMETH_Ventilateur_Extraction();
            m_Ventilateur_Extraction.Set_System(this);
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = new System.Collections.Generic.List<IMoteur_Ventil_Specifique_Repris>();
            Copy(aVMC_Simple_Flux);
            // Set after Copy, so B2nd is always 1 when construction ends.
            bb = 1;
        }

        /// <summary>
        /// Drops the references to the fan and its list when the object is finalized.
        /// </summary>
        ~COMETH_VMC_Simple_Flux_Extraction()
        {
            m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = null;
            m_Ventilateur_Extraction = null;
        }

        #region Récupère et venvoie toutes les valeurs du XML
        public override double B2nd { get { return bb; } set { bb = value; } }
        public override int Id_Et { get { return m_Id_Et; } set { m_Id_Et = value; } }

        public override System.Collections.Generic.List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection
        { get { return m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection; } set { m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection = value; } }

        public override System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        { get { return new System.Collections.Generic.List<IMoteur_Ventil_Specifique_Souffle>(); } set { } }

        public override ICOMETH_Data_Ventilation_Mecanique Data { get; set; }

        /// <summary>
        /// Reads the hourly array at the current step Cadenceur.T_Simul.Valeur. It throws if C_vent
        /// is unset or the step is past the array's end.
        /// </summary>
        public double Cvent { get { return m_C_vent[Cadenceur.T_Simul.Valeur]; } }

        public double[] C_vent { get { return m_C_vent; } set { m_C_vent = value; } }

        #endregion

        /// <summary>
        /// Recomputed on each read. See Calcul_Theta_Air_Moy.
        /// </summary>
        public override double T_air_int_moy { get { return Calcul_Theta_Air_Moy(); } }
        public override double T_melange { get {  return 0; } }
        #region Info pour COMETH_Moteur_CR
        public override int Aut_Ch
        {
            get
            {
                // Returns 1 as soon as one extracted ventilation allows heating. An empty list
                // gives 0.
                foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (lVentil_Specifique_Repris.Aut_Ch_Int != 0)
                        return 1;
                }
                return 0;
            }
        }

        public override int Aut_Fr
        {
            get
            {
                foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (lVentil_Specifique_Repris.Aut_Fr_Int != 0)
                        return 1;
                }
                return 0;
            }
        }

        public override int Aut_Fr_pro
        {
            get
            {
                // Returns 1 only if every extracted ventilation has Aut_Fr_Int_pro set. An empty
                // list gives 1.
                foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    if (!lVentil_Specifique_Repris.Aut_Fr_Int_pro)
                        return 0;
                }
                return 1;
            }
        }

        public override double Theta_op_act
        {
            get
            {
                // Seeded from the first element, so an empty list throws
                // ArgumentOutOfRangeException. The result is the largest Theta_op_h_1 in the list.
                double lTheta_op_act = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
                foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    lTheta_op_act = System.Math.Max(lVentil_Specifique_Repris.Theta_op_h_1, lTheta_op_act);
                }
                return lTheta_op_act;
            }
        }

        public override double Theta_op_desact
        {
            get
            {
                // Same seeding and precondition as Theta_op_act, but keeps the smallest
                // Theta_op_h_1.
                double lTheta_op_desact = m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Theta_op_h_1;
                foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                {
                    lTheta_op_desact = System.Math.Min(lVentil_Specifique_Repris.Theta_op_h_1, lTheta_op_desact);
                }
                return lTheta_op_desact;
            }
        }

        public override double Q_Chaud { get { return 0; } }

        public override double Q_Froid { get { return 0; } }

        /// <summary>
        /// Taken from the extraction fan, so it reflects the fan's last run.
        /// </summary>
        public override double T_Extrait { get { return m_Ventilateur_Extraction.T_extr2; } }

        #endregion
        #region Méthodes
        public void Copy(ICOMETH_VMC_Simple_Flux aVMC_Simple_Flux)
        {
            
            // Reads the index, the hourly C_vent array and the Id_Et value, then hands the rest to
            // the base Copy with false. The supply-only unit passes true there when a well is
            // coupled.
            ba = aVMC_Simple_Flux.Index;
            m_C_vent = aVMC_Simple_Flux.Cvent;
            m_Id_Et = aVMC_Simple_Flux.Id_Et;
            Copy(aVMC_Simple_Flux,false);
        }

        public override void Init()
        {
            
            // Computes rafnoc first, then the volume flows and then the mass flows of each
            // extracted ventilation.
            Calcul_Rafnoc();
            foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                lVentil_Specifique_Repris.Calcul_Debits_Volumiques();
                lVentil_Specifique_Repris.Calcul_Massique_Specifique();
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
            // The fan must run before its consumption is computed, because Calcul_Conso_System
            // uses the state that Run_System sets.
            m_Ventilateur_Extraction.Run_System();
            System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> lDictionnaire = m_Ventilateur_Extraction.Calcul_Conso_System();
            return lDictionnaire;
        }

        public override double T_air_in_Prev_Comp()
        {
            
            return 0;
        }

        /// <summary>
        /// This unit supplies no air, so outlet temperature, outlet humidity and upstream
        /// temperature are all reported as 0.
        /// </summary>
        public override double T_air_out()
        {
            
            return 0;
        }

        public override double W_air_out()
        {
            
            return 0;
        }

        public override void Run_System()
        {
            
            int t;
            t = Cadenceur.T_Simul.Valeur;

            // While rafnoc is active, the fan uses m_Pvent_rafnoc_rep instead of the hourly value
            // for this step.
            if (m_i_rafnoc_active == 1)
            {
                m_Ventilateur_Extraction.C_vent = m_Pvent_rafnoc_rep;
            }
            else
            {
                
                m_Ventilateur_Extraction.C_vent = m_C_vent[Cadenceur.T_Simul.Valeur];
            }
            m_Ventilateur_Extraction.b = bb;
            foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                // Adds with +=, scaled by 3600, and nothing here resets the entry. A second call
                // in the same step would add the flows again.
                m_Data_Ventilation_Mecanique_sortie.q_spec_repris[t] += lVentil_Specifique_Repris.Qv_rep_cond * 3600;
            }
            // Uses only the first extracted ventilation: |Qv_rep_cond| × Rho_Int / Climat.Rho_ext
            // × 1006. For example, 0.1 × 1.2 / 1.25 × 1006 ≈ 96.58. An empty list throws.
            m_H_vent = System.Math.Abs(m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Qv_rep_cond) * m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection[0].Rho_Int / Climat.Rho_ext.Valeur * 1006 * 1;
            
        }

        public override System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            
            return base.Calcul_Conso_System();
        }
        #endregion
        #region Méthodes dans l'ordre d'utilisation
        /// <summary>
        /// Calcul la température moyenne de l'air extrait
        /// </summary>
        private double Calcul_Theta_Air_Moy()
        {
            
            // Computes the mean interior temperature weighted by mass flow (Rho_Int ×
            // Qv_rep_cond). For example, 20 °C and 22 °C at density 1.2 with flows 0.1 and 0.3
            // give 10.32 / 0.48 = 21.5. If the total weight is zero, the previous result is kept,
            // which is 0 before any valid call.
            double lNumerateur=0;
            double lDenominateur=0;
            foreach (IMoteur_Ventil_Specifique_Repris lVentil_Specifique_Repris in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
            {
                lNumerateur += lVentil_Specifique_Repris.Temp_Int * lVentil_Specifique_Repris.Rho_Int * lVentil_Specifique_Repris.Qv_rep_cond;
                lDenominateur += lVentil_Specifique_Repris.Rho_Int * lVentil_Specifique_Repris.Qv_rep_cond;
            }
            if (lDenominateur != 0)
                m_T_air_int_moy = lNumerateur / lDenominateur;
            return m_T_air_int_moy;
        }
        #endregion
        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            // Copies the unit's rafnoc flag to every extracted ventilation so they follow the same
            // mode.
            foreach (IMoteur_Ventil_Specifique_Repris VentSpec in m_Ventilateur_Extraction.Ventil_Specifique_Repris_Collection)
                VentSpec.I_rafnoc_active = i_rafnoc_active;
        }

        /// <summary>
        /// The setter ignores its value. H_vent only changes through Run_System.
        /// </summary>
        public override double H_vent { get { return  m_H_vent; } set { } }

        public override int[] Ivent { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }

        public override double Qm_Air_Extrait
        {
            get
            {
                // Sums the mass flow of every extracted ventilation. An empty list gives 0.
                double lQmExtr = 0;
                foreach (IMoteur_Ventil_Specifique_Repris VS in Ventil_Specifique_Repris_Collection)
                    lQmExtr += VS.Qm;
                return lQmExtr;
            }
        }

        public override double Q_Chaud_Antigel => throw new System.NotImplementedException();

        public override double Q_Chaud_Humidificateur => throw new System.NotImplementedException();

        public override double Q_Chaud_Prechaud => throw new System.NotImplementedException();

        public override double Q_recup_echangeur_ventil_recalc_annuel { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
        public override double Cef_ven_souf_recalc_annuel { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
    }
}
