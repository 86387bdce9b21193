/*
 * Models the hourly regulation of a secondary hydraulic network feeding an air handling unit,
 * which the code names CTA. The constructor copies the input settings and binds private delegates
 * for the flow mode and the circulator mode. Calcul_Reseau_Hydraulique then runs a fixed chain
 * each step: the derived class's operating indicator, the required flow, the departure
 * temperature, the return temperature and the circulator modulation. Each step reads fields
 * written by the previous one. Calcul_Reseau_Fictif instead zeroes the outputs. Calcul_Ratio_Debit
 * splits the ventilation system's supply flow into per-group ratios.
 */
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Distribution_CTA.Gestion_Regulation_CTA
{
    abstract class COMETH_Gestion_Regulation_CTA : COMETH_Objet
    {
        //Attribut
        private D_Calcul_Debit_Requis Calcul_Debit_Requis;
        /// <summary>
        /// This class never assigns the departure-temperature delegate, so a derived class must set
        /// it before Calcul_Reseau_Hydraulique runs. Otherwise invoking it throws
        /// NullReferenceException.
        /// </summary>
        protected D_Calcul_T_Depart Calcul_Temperature_Depart;
        private D_Calcul_Gestion_Circulateur Gestion_Circulateur;
        /// <summary>
        /// Load read by the required-flow formulas, set through the Q property before each
        /// calculation.
        /// </summary>
        protected double m_Q;
        private COMETH_Groupe_Collection m_Groupe_Collection = new COMETH_Groupe_Collection();
        protected IMoteur_Ventilation_Mecanique m_ventilation_mecanique;

        //Attribut entree
        private RT_Type_2nd m_Type_2nd;
        private RT_Gest_Circ_2nd m_Gest_Circ_2nd;
        private RT_Mode_Reg_Debit_CTA m_Mode_Reg_Debit;
        private double m_Q2nd_Resid;
        private double m_Qnom;
        private double m_Delta_Theta_Em_Dim;
        protected double m_Theta_Dep_Dim;
        private double m_Theta_Ret_Dim;

        //Attribut interne
        protected double m_Delta_Theta_Em;
        private double m_Q2nd_Req;
        /// <summary>
        /// Share of the ventilation system's supply flow for each group, keyed by the group's Index
        /// and filled by Calcul_Ratio_Debit.
        /// </summary>
        private Dictionary<int, double> m_Rat_Bes_Gr = new Dictionary<int, double>() ;

        //Attribut de sortie
        private double m_Qeff;
        private double m_Mod_pertes;
        protected double m_Theta_Depart_2nd;
        private double m_Theta_Retour_2nd;
        private double m_Mod_Circ;
        /// <summary>
        /// The operating flag multiplies temperatures and the circulator modulation, so values
        /// other than 0 or 1 would scale those outputs.
        /// </summary>
        protected int m_Delta_Fonc; //0 Arret 1 Fonc
        
        //Constructeur
        public COMETH_Gestion_Regulation_CTA(ICOMETH_Gestion_Regulation_CTA aCOMETH_Gestion_Regulation_CTA)
        {
            var zone = ParentZone;
            
            // Copy must run first, because the delegate choices below read m_Mode_Reg_Debit and
            // m_Gest_Circ_2nd. A mode matching none of the branches leaves its delegate null, and
            // calling it later throws.
            Copy(aCOMETH_Gestion_Regulation_CTA);
            if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit_CTA.Regulation_Debit_Variable) Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Variable;
            else if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit_CTA.Regulation_Debit_Constant_Fonctionnement_Intermittent)  Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Intermittent;
            else if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit_CTA.Regulation_Debit_Constant_Fonctionnement_Continu)  Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Continu;
            if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.Pas_De_Circulateurs) Gestion_Circulateur = Gestion_Circ_Pas_De_Circulateurs;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.Vitesse_Constante) Gestion_Circulateur = Gestion_Circ_Vitesse_Constante;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_Constante) Gestion_Circulateur = Gestion_Circ_Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_constante;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.Vitesse_Variable_Et_Variation_Du_Reseau_Pression_Differentielle) Gestion_Circulateur = Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle;
        }

        //Accesseur

        public RT_Type_2nd Type_2nd
        {
            get
            {
                return this.m_Type_2nd;
            }

            set
            {               
                this.m_Type_2nd = value;
            }
        }
        public RT_Gest_Circ_2nd Gest_Circ_2nd
        {
            get
            {
                return this.m_Gest_Circ_2nd;
            }

            set
            {               
                this.m_Gest_Circ_2nd = value;
            }
        }
        public RT_Mode_Reg_Debit_CTA Mode_Reg_Debit
        {
            get
            {
                return this.m_Mode_Reg_Debit;
            }

            set
            {               
                this.m_Mode_Reg_Debit = value;
            }
        }
        public double Q2nd_Resid
        {
            get
            {
                return this.m_Q2nd_Resid;
            }

            set
            {               
                this.m_Q2nd_Resid = value;
            }
        }
        public double Qnom
        {
            get
            {
                return this.m_Qnom;
            }
            set
            {
                this.m_Qnom = value;
            }
        }
        public double Delta_Theta_Em_Dim
        {
            get
            {
                return this.m_Delta_Theta_Em_Dim;
            }

            set
            {               
                this.m_Delta_Theta_Em_Dim = value;
            }
        }
        public double Theta_Dep_Dim
        {
            get
            {
                return this.m_Theta_Dep_Dim;
            }

            set
            {               
                this.m_Theta_Dep_Dim = value;
            }
        }
        public double Theta_Ret_Dim
        {
            get
            {
                return this.m_Theta_Ret_Dim;
            }

            set
            {               
                this.m_Theta_Ret_Dim = value;
            }
        }

        public COMETH_Groupe_Collection Groupe_Collection
        {
            get => m_Groupe_Collection;
            set => m_Groupe_Collection = value;
        }
        public IMoteur_Ventilation_Mecanique Ventilation_Mecanique
        {
            get { return m_ventilation_mecanique; }
            set => m_ventilation_mecanique = value;
        }
        public double Q
        {
            get
            {
                return m_Q;
            }
            set
            {
                m_Q = value;
            }
        }

        public double Qeff
        {
            get
            {
                return m_Qeff;
            }
        }
        public double Mod_pertes
        {
            get
            {
                return m_Mod_pertes;
            }
        }
        /// <summary>
        /// True as soon as any group reports Relance.Irelance; an empty group collection gives
        /// false.
        /// </summary>
        public bool Irelance
        {
            get
            {
                foreach (var item in m_Groupe_Collection)
                {
                    if (item.Relance.Irelance) return true;
                }
                return false;
            }
        }
        public double Theta_Depart_2nd
        {
            get
            {
                return m_Theta_Depart_2nd;
            }
        }
        public double Theta_Retour_2nd
        {
            get
            {
                return m_Theta_Retour_2nd;
            }
        }
        public double Mod_Circ
        {
            get
            {
                return m_Mod_Circ;
            }
        }
        public int Delta_Fonc
        {
            get
            {
                return m_Delta_Fonc;
            }
        }
        public Dictionary<int, double> Rat_Bes_Gr
        {
            get
            {
                return m_Rat_Bes_Gr;
            }
            set
            {
                m_Rat_Bes_Gr = value;
            }
        }


        //Methode
        public void Copy(ICOMETH_Gestion_Regulation_CTA aGestion_Regulation_CTA_Froid)
        {
            // Copies only the eight input settings. Q, the groups, the ventilation system and the
            // ratios keep their current values.
            m_Type_2nd = aGestion_Regulation_CTA_Froid.Type_2nd;
            m_Gest_Circ_2nd = aGestion_Regulation_CTA_Froid.Gest_Circ_2nd;
            m_Qnom = aGestion_Regulation_CTA_Froid.Qnom;
            m_Q2nd_Resid = aGestion_Regulation_CTA_Froid.Q2nd_Resid;
            m_Delta_Theta_Em_Dim = aGestion_Regulation_CTA_Froid.Delta_Theta_Em_Dim;
            m_Theta_Dep_Dim = aGestion_Regulation_CTA_Froid.Theta_Dep_Dim;
            m_Theta_Ret_Dim = aGestion_Regulation_CTA_Froid.Theta_Ret_Dim;
            m_Mode_Reg_Debit = aGestion_Regulation_CTA_Froid.Mode_Reg_Debit;
        }
        public abstract void Start_Horaire_Gestion_Regulation();
        
        /// <summary>
        /// Takes the total Qv_souf over the ventilation system's supply collection. Each group's
        /// ratio is the sum of its own entries whose Index_Systeme_Mecanique matches this system,
        /// divided by that total. For example, a total of 300 and matching group flows of 100 and
        /// 50 give 0.5. A zero total makes the divisions produce NaN or infinity.
        /// </summary>
        public void Calcul_Ratio_Debit()
        {
            var somme_Silh_Surface_Groupe = 0.0;
            foreach (var ventil_speci_souf_zone in m_ventilation_mecanique.Ventil_Specifique_Soufflage_Collection)
            {
                somme_Silh_Surface_Groupe += ventil_speci_souf_zone.Qv_souf;
            }
            foreach (var groupe in m_Groupe_Collection)
            {
                // Resetting to 0 creates the key if needed and clears the previous call's value
                // before accumulating.
                m_Rat_Bes_Gr[groupe.Index] = 0.0;
                foreach (var ventil_speci_souf_Gr in groupe.Ventil_Specifique_Souffle_Collection)
                {
                    if(ventil_speci_souf_Gr.Index_Systeme_Mecanique == m_ventilation_mecanique.Index)
                    {
                        m_Rat_Bes_Gr[groupe.Index] += ventil_speci_souf_Gr.Qv_souf / somme_Silh_Surface_Groupe;
                    }
                }
            }

            

        }
        public void Debit_Requis_Diminution_Theta_Fluide()
        {                      
            // Runs the bound flow formula only when the unit is operating. When it is stopped, all
            // four flow outputs are forced to 0 so later steps see no flow.
            if (m_Delta_Fonc ==1) Calcul_Debit_Requis();
            else
            {
                m_Delta_Theta_Em = 0;
                m_Q2nd_Req = 0;
                m_Qeff = 0;
                m_Mod_pertes = 0;
                
            }
        }
        private void Debit_Requis_Regulation_Debit_Variable()
        {
            m_Delta_Theta_Em = m_Delta_Theta_Em_Dim;
            // The required flow follows the load at the design temperature drop; for example, Q =
            // 23213.48 and a drop of 5 give 23213.48 / (1160.674 × 5) = 4.0.
            m_Q2nd_Req = m_Q / (1160.674 * Delta_Theta_Em_Dim);
            // The residual flow sets a floor: a required flow of 1 with Q2nd_Resid of 3 gives Qeff
            // = 3.
            m_Qeff = Math.Max(m_Q2nd_Req, Q2nd_Resid);
            m_Mod_pertes = 1.0;
        }
        private void Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Intermittent()
        {
            
            m_Delta_Theta_Em = m_Delta_Theta_Em_Dim;
            m_Q2nd_Req = m_Qnom;
            m_Qeff = m_Qnom;
            // The flow stays at Qnom, and the load instead sets the running fraction, capped at 1.
            // For example, Qnom 2, a drop of 5 and Q = 5803.37 give 5803.37 / 11606.74 = 0.5.
            m_Mod_pertes = Math.Min(1.0, m_Q / (1160.674 * m_Qnom * m_Delta_Theta_Em));
        }
        private void Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Continu()
        {
            // At constant flow the temperature drop follows the load; for example, Q = 11606.74
            // and Qnom = 2 give a drop of 5.
            this.m_Delta_Theta_Em = this.m_Q / (1160.674 * this.m_Qnom);
            this.m_Q2nd_Req = this.m_Qnom;
            this.m_Qeff = this.m_Qnom;
            this.m_Mod_pertes = 1.0;
        }
        protected void Calcul_T_Depart_Temperature_Depart_Constante()
        {
            // Acts as a switch on m_Delta_Fonc: 1 gives the design departure temperature and 0
            // gives the mean indoor air temperature from the ventilation system.
            m_Theta_Depart_2nd = m_Delta_Fonc * m_Theta_Dep_Dim + (1 - m_Delta_Fonc) * Ventilation_Mecanique.T_air_int_moy;
        }
        protected void Calcul_T_Depart_Temperature_Retour_Constante()
        {

            // The departure temperature is built up from the design return plus the current drop,
            // so m_Delta_Theta_Em must already be set by the flow step.
            m_Theta_Depart_2nd = m_Delta_Fonc * (m_Theta_Ret_Dim + m_Delta_Theta_Em) + (1 - m_Delta_Fonc) * Ventilation_Mecanique.T_air_int_moy;
        }
        private void Calcul_Temperature_Retour()
        {
            // When running, the required flow returns cooled by the drop and any residual excess
            // comes back unchanged, all weighted by Qeff. For example, required 1, residual 3,
            // Qeff 3, departure 45 and drop 5 give (1 × 40 + 2 × 45) / 3 ≈ 43.33.
            if (m_Delta_Fonc == 0) m_Theta_Retour_2nd = m_Theta_Depart_2nd;
            else m_Theta_Retour_2nd = (m_Q2nd_Req * (m_Theta_Depart_2nd - m_Delta_Theta_Em) + Math.Max(0, m_Q2nd_Resid - m_Q2nd_Req) * m_Theta_Depart_2nd) / m_Qeff;
        }
        public void Calcul_Reseau_Hydraulique()
        {
            
            // The order matters. The indicator sets m_Delta_Fonc, the flow step then reads it,
            // both temperatures need the flow and drop, and the circulator needs Qeff.
            Indicateur_Fonctionnement();
            Debit_Requis_Diminution_Theta_Fluide();
            Calcul_Temperature_Depart();
            Calcul_Temperature_Retour();
            Gestion_Circulateur();
        }
        public abstract void Indicateur_Fonctionnement();
        private void Gestion_Circ_Pas_De_Circulateurs()
        {
            m_Mod_Circ = 0;
        }
        private void Gestion_Circ_Vitesse_Constante()
        {
            m_Mod_Circ = m_Delta_Fonc;
        }
        private void Gestion_Circ_Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_constante()
        {
            // The modulation scales as (Qeff/Qnom) to the power 2/3, capped at 1; for example, a
            // ratio of 0.125 gives 0.25.
            m_Mod_Circ = m_Delta_Fonc * Math.Pow(Qeff / Qnom, 2.0 / 3.0);
            m_Mod_Circ = Math.Min(m_Mod_Circ, 1);
        }
        private void Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle()
        {
            // This mode blends a linear and a squared term before the 2/3 power. For example, a
            // ratio of 0.5 gives 0.375^(2/3) ≈ 0.52, and a ratio of 1 gives 1.
            m_Mod_Circ = m_Delta_Fonc * Math.Pow(0.5 * (Qeff / Qnom) + 0.5 * Math.Pow(Qeff / Qnom, 2), 2.0 / 3.0);
            m_Mod_Circ = Math.Min(m_Mod_Circ, 1);
        }
        /// <summary>
        /// Marks the unit stopped and zeroes the outputs directly without calling any delegate.
        /// m_Delta_Theta_Em and m_Q2nd_Req keep their last values.
        /// </summary>
        public void Calcul_Reseau_Fictif()
        {
            
            m_Theta_Depart_2nd = 0;
            m_Theta_Retour_2nd = 0;
            m_Mod_Circ = 0;
            m_Mod_pertes = 0;
            m_Delta_Fonc = 0;
            m_Qeff = 0;
        }

        /// <summary>
        /// These delegates take no arguments and return nothing; the bound methods work only by
        /// writing the fields above.
        /// </summary>
        private delegate void D_Calcul_Debit_Requis();
        private delegate void D_Calcul_Gestion_Circulateur();
        protected delegate void D_Calcul_T_Depart();
    }

}
