/*
 * Holds the regulation state of one group's secondary hydraulic loop: operating indicator,
 * required and effective flow, departure and return temperatures, loss modulation and circulator
 * modulation. The constructor copies the input settings and binds the flow and circulator
 * delegates from the flow-regulation and circulator modes. Derived classes must implement
 * Indicateur_Fonctionnement, which sets m_Delta_Fonc, and must assign Calcul_Temperature_Depart.
 * Calcul_Reseau_Hydraulique runs the steps in a fixed order, each reading what the previous one
 * produced. Calcul_Reseau_Fictif instead zeroes the operating state.
 */
using RE2020.Extensions;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Emi.Emetteur;
using RE2020.Extensions.Enums;
using System;

namespace COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe
{
    internal abstract class COMETH_Gestion_Regulation_Groupe : COMETH_Objet
    {
        #region Types Privées
        protected delegate void D_Calcul_Debit_Requis();
        delegate void D_Calcul_Gestion_Circulateur();
        protected delegate void D_Calcul_T_Depart();
        #endregion

        #region Champs Privés
        
        protected D_Calcul_Debit_Requis Calcul_Debit_Requis;
        protected D_Calcul_T_Depart Calcul_Temperature_Depart;
        D_Calcul_Gestion_Circulateur Gestion_Circulateur;
        protected COMETH_Groupe m_Groupe;
        protected COMETH_Emetteur m_Emetteur;
        RT_Type_2nd m_Type_2nd;
        RT_Gest_Circ_2nd m_Gest_Circ_2nd;
        RT_Mode_Reg_Debit m_Mode_Reg_Debit;
        double m_Q2nd_Resid;
        double m_Qnom;
        protected double m_Delta_Theta_Em_Dim;
        protected double m_Theta_Dep_Dim;
        double m_Theta_Ret_Dim;
        protected double m_Delta_Theta_Em;
        double m_Q2nd_Req;
        double m_Qeff;
        double m_Mod_pertes;
        protected double m_Theta_Depart_2nd;
        protected double m_Theta_Retour_2nd;
        double m_Mod_Circ;
        /// <summary>
        /// Operating indicator, expected to be 0 or 1. Several formulas multiply by it to switch
        /// terms on or off.
        /// </summary>
        protected int m_Delta_Fonc;
        
        #endregion

        public abstract void Indicateur_Fonctionnement();

        protected COMETH_Gestion_Regulation_Groupe(ICOMETH_Gestion_Regulation_Groupe aCOMETH_Gestion_Regulation)
        {
            
            Copy(aCOMETH_Gestion_Regulation);
            // A mode with no match leaves Calcul_Debit_Requis null, so a call while Delta_Fonc is
            // 1 throws NullReferenceException. The same applies to Gestion_Circulateur below,
            // which is called on every hydraulic step. Calcul_Temperature_Depart is not assigned
            // here at all.
            if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit.RT_Reg_Qv_Var)
                Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Variable;
            else if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit.RT_Qv_Const_InterTherm)
                Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Intermittent;
            else if (m_Mode_Reg_Debit == RT_Mode_Reg_Debit.RT_Qv_Const_ThermStat)
                Calcul_Debit_Requis = Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Continu;

            if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.PASDECIRC_2nd)
                Gestion_Circulateur = Gestion_Circ_Pas_De_Circulateurs;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.RT_CTE_2nd)
                Gestion_Circulateur = Gestion_Circ_Vitesse_Constante;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.RT_MAINTPREPRESDIFF_2nd)
                Gestion_Circulateur = Gestion_Circ_Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_constante;
            else if (m_Gest_Circ_2nd == RT_Gest_Circ_2nd.RT_CTEPVARIP_2nd)
                Gestion_Circulateur = Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle;
        }

        #region Propriétés / Accesseurs Publics
        public RT_Type_2nd Type_2nd
        {
            get { return m_Type_2nd; }

            set { m_Type_2nd = value; }
        }
        public RT_Gest_Circ_2nd Gest_Circ_2nd
        {
            get { return m_Gest_Circ_2nd; }

            set { m_Gest_Circ_2nd = value; }
        }
        public RT_Mode_Reg_Debit Mode_Reg_Debit
        {
            get { return m_Mode_Reg_Debit; }
            set { m_Mode_Reg_Debit = value; }
        }
        public double Q2nd_Resid
        {
            get { return m_Q2nd_Resid; }

            set { m_Q2nd_Resid = value; }
        }
        public double Qnom
        {
            get { return m_Qnom; }

            set { m_Qnom = value; }
        }
        public double Delta_Theta_Em_Dim { get => m_Delta_Theta_Em_Dim; set => m_Delta_Theta_Em_Dim = value; }
        public double Theta_Dep_Dim { get => m_Theta_Dep_Dim; set => m_Theta_Dep_Dim = value; }
        public double Theta_Ret_Dim { get => m_Theta_Ret_Dim; set => m_Theta_Ret_Dim = value; }
        public COMETH_Groupe Groupe { get => m_Groupe; set => m_Groupe = value; }
        public COMETH_Emetteur Emetteur { get => m_Emetteur; set => m_Emetteur = value; }
        public double Qeff { get => m_Qeff; }
        public double Mod_pertes { get => m_Mod_pertes; }
        public bool Irelance { get => m_Groupe.Relance.Irelance; }
        public double Theta_Depart_2nd { get => m_Theta_Depart_2nd; }
        public double Theta_Retour_2nd { get => m_Theta_Retour_2nd; }
        public double Mod_Circ { get => m_Mod_Circ; }
        public int Delta_Fonc { get => m_Delta_Fonc; }
        #endregion

        #region Méthodes Publiques
        /// <summary>
        /// Copy leaves Groupe and Emetteur unset, so they must be assigned through their
        /// properties. It also does not rebind the delegates, so changing Mode_Reg_Debit after
        /// construction has no effect on the chosen method.
        /// </summary>
        public void Copy(ICOMETH_Gestion_Regulation_Groupe aGestion_Regulation)
        {
            m_Type_2nd = aGestion_Regulation.Type_2nd;
            m_Gest_Circ_2nd = aGestion_Regulation.Gest_Circ_2nd;
            m_Qnom = aGestion_Regulation.Qnom;
            m_Q2nd_Resid = aGestion_Regulation.Q2nd_Resid;
            m_Delta_Theta_Em_Dim = aGestion_Regulation.Delta_Theta_Em_Dim;
            m_Theta_Dep_Dim = aGestion_Regulation.Theta_Dep_Dim;
            m_Mode_Reg_Debit = aGestion_Regulation.Mode_Reg_Debit;
            m_Theta_Ret_Dim = aGestion_Regulation.Theta_Ret_Dim;

        }
        
        
        #region Débits Requis
        public void Debit_Requis_Diminution_Theta_Fluide()
        {
            // When the loop is off, flow, temperature delta and loss modulation are all zeroed
            // instead of computed.
            if (m_Delta_Fonc == 1)
                Calcul_Debit_Requis();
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
            // The effective flow is floored at the residual flow, and the actual delta is then
            // recomputed from it. When Q2nd_Req is below Q2nd_Resid, Delta_Theta_Em therefore
            // comes out smaller than the design delta.
            m_Q2nd_Req = m_Emetteur.Psys / (1160.674 * m_Delta_Theta_Em_Dim);
            m_Qeff = Math.Max(m_Q2nd_Req, m_Q2nd_Resid);
            m_Mod_pertes = 1;
            m_Delta_Theta_Em = m_Emetteur.Psys / (1160.674 * m_Qeff);
        }

        private void Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Intermittent()
        {
            m_Delta_Theta_Em = m_Delta_Theta_Em_Dim;
            m_Q2nd_Req = m_Qnom;
            m_Qeff = m_Qnom;
            // The flow stays at nominal and the design delta is kept. Losses are scaled by the
            // load fraction, capped at 1, so a half-loaded intermittent loop gives Mod_pertes 0.5.
            m_Mod_pertes = Math.Min(1, m_Emetteur.Psys / (1160.674 * m_Qnom * m_Delta_Theta_Em));
        }

        private void Debit_Requis_Regulation_Debit_Constant_Fonctionnement_Continu()
        {
            // With the flow fixed at nominal, the temperature delta follows the load instead.
            m_Delta_Theta_Em = m_Emetteur.Psys / (1160.674 * m_Qnom);
            m_Q2nd_Req = m_Qnom;
            m_Qeff = m_Qnom;
            m_Mod_pertes = 1;
        }
        /// <summary>
        /// Used by derived classes rather than through the delegate. It takes the loss modulation
        /// from the group's Aut_Ch_Eff and runs the circulator at full.
        /// </summary>
        protected void Debit_Requis_Nominal()
        {
            m_Qeff = m_Qnom;
            m_Mod_pertes = Groupe.Aut_Ch_Eff;
            m_Mod_Circ = 1;
        }
        #endregion

        #region Calcul des Températures de départs

        protected void Calcul_T_Depart_Temperature_Depart_Constante()
        {
            // Delta_Fonc selects the design departure temperature when the loop runs, or the group
            // air temperature when it is off.
            m_Theta_Depart_2nd = m_Delta_Fonc * m_Theta_Dep_Dim + (1 - m_Delta_Fonc) * m_Groupe.Temp_air_moy;
        }

        protected void Calcul_T_Depart_Temperature_Retour_Constante()
        {
            // Departure is set to design return plus the current delta, so subtracting
            // Delta_Theta_Em in Calcul_Temperature_Retour gives back exactly Theta_Ret_Dim.
            m_Theta_Depart_2nd = m_Delta_Fonc * (m_Theta_Ret_Dim + m_Delta_Theta_Em) + (1 - m_Delta_Fonc) * m_Groupe.Temp_air_moy;
        }
        #endregion

        #region Température Retour
        public void Calcul_Temperature_Retour()
        {
            // When the loop is off, there is no temperature change across the emitter.
            if (m_Delta_Fonc == 0)
                m_Theta_Retour_2nd = m_Theta_Depart_2nd;
            else
                m_Theta_Retour_2nd = m_Theta_Depart_2nd - m_Delta_Theta_Em;
        }
        #endregion

        #region Gestion Des Circulateurs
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
            // A flow ratio of 0.5 gives 0.5^(2/3) ≈ 0.63. The cap at 1 applies when Qeff exceeds
            // Qnom.
            m_Mod_Circ = m_Delta_Fonc * Math.Pow(m_Qeff / m_Qnom, 2.0 / 3.0);
            m_Mod_Circ = Math.Min(m_Mod_Circ, 1);
        }

        private void Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle()
        {
            // A flow ratio of 0.5 gives (0.25 + 0.125)^(2/3) = 0.375^(2/3) ≈ 0.52, which is lower
            // than under constant differential pressure.
            m_Mod_Circ = m_Delta_Fonc * Math.Pow(0.5 * (m_Qeff / m_Qnom) + 0.5 * Math.Pow(m_Qeff / m_Qnom, 2), 2.0 / 3.0);
            m_Mod_Circ = Math.Min(m_Mod_Circ, 1);
        }
        #endregion

        public void Calcul_Reseau_Hydraulique()
        {

            // The order matters: the indicator gates the flow step, the flow sets the delta used
            // by both temperature steps, and Qeff feeds the circulator modulation.
            Indicateur_Fonctionnement();
            Debit_Requis_Diminution_Theta_Fluide();
            Calcul_Temperature_Depart();
            Calcul_Temperature_Retour();
            Gestion_Circulateur();
        }

        public void Calcul_Reseau_Fictif()
        {
            // Q2nd_Req and Delta_Theta_Em keep their previous values here. Only the values read by
            // the distribution and intergroup aggregation are zeroed.
            m_Theta_Depart_2nd = 0;
            m_Theta_Retour_2nd = 0;
            m_Mod_Circ = 0;
            m_Mod_pertes = 0;
            m_Delta_Fonc = 0;
            m_Qeff = 0;
        }
        #endregion
    }
}
