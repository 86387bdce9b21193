/*
 * Turns one group's hourly system losses into recoverable internal gains and splits them into
 * convective and radiative parts. The Receive_ methods add into accumulators the values that other
 * components pass, keyed by the group id set through Copy. Run then applies fixed recovery
 * fractions, applies fixed convective fractions, and clears the accumulators for the next hour.
 * Phi_int_conv and Phi_int_rad keep the last Run result until the next Run.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions.Groupe;

namespace COMETH.Moteur.Bat.Pertes_Recuperable
{
    /// <summary>
    /// Calcul des apports internes recuperables 
    /// </summary>

    internal class COMETH_Calcul_Pertes_Recuperables : COMETH_Objet, IMoteur_Calcul_Pertes_Recuperable
    {
        private double m_Phi_pertes_vc_2nd_e;
        private double m_Phi_pertes_vc_prim_e;
        private double m_Phi_Vent_loc_amb;
        private double m_Phi_Aux_Vc_2nd;
        private double m_Phi_circ_prim_amb;

        public void Receive_Pertes_vc_Prim_e(Dictionary<int, double> aQreq_Ch)
        {
            // Uses += so that several senders in the same hour add up. The Dictionary indexer
            // throws KeyNotFoundException if the group id is absent.
            m_Phi_pertes_vc_prim_e += aQreq_Ch[m_IdGr];
        }

        public void Receive_Pertes_vc_Prim(Dictionary<int, double> aPertes)
        {
            m_Phi_pertes_vc_prim += aPertes[m_IdGr];
        }
        public void Receive_Pertes_vc_Circ_Prim(Dictionary<int, double> aPertes)
        {
            m_Phi_circ_prim_amb += aPertes[m_IdGr];
        }

        public void Receive_Pertes_Gen_amb(Dictionary<int, double> aPertes)
        {
            m_Phi_gen_amb += aPertes[m_IdGr];
        }

        public void Receive_Pertes_PCAD_amb(Dictionary<int, double> aPertes)
        {
            // PCAD losses go into the same accumulator as generation losses, so they share
            // m_P_gen_recup and m_P_gen_conv.
            m_Phi_gen_amb += aPertes[m_IdGr];
        }

        private double m_Phi_pertes_vc_2nd;
        private double m_Phi_pertes_vc_prim;
        private double m_Phi_vc_sto;
        private double m_Phi_gen_amb;

        /// <summary>
        /// Recovery fractions: the share of each loss counted as a recoverable gain.
        /// </summary>
        private double m_P_vent_loc_recup = 1.0;
        private double m_P_circ_chfr_recup = 0.6;
        private double m_P_dist_chfr_recup_primaire = 0.6;
        private double m_P_dist_chfr_recup_secondaire = 1.0;
        private double m_P_dist_ECS_recup = 0.6;
        private double m_P_sto_recup = 0.6;
        private double m_P_gen_recup = 0.6;

        /// <summary>
        /// Convective fractions applied to the recovered amounts. The rest of each recovered amount
        /// becomes radiative.
        /// </summary>
        private double m_P_vent_loc_conv = 1.0;
        private double m_P_circ_chfr_conv = 0.5;
        private double m_P_dist_chfr_conv = 0.5;
        private double m_P_dist_ECS_conv = 0.5;
        private double m_P_sto_conv = 0.5;
        private double m_P_gen_conv = 0.5;

        public double Phi_int_conv
        {
            get {return m_Phi_int_conv;}
        }
        public double Phi_int_rad
        {
            get { return m_Phi_int_rad; }
        }

        public double Phi_Vent_loc_amb
        {
            get { return m_Phi_Vent_loc_amb; }
            set { m_Phi_Vent_loc_amb = value; }
        }
        /// <summary>
        /// Added to the ventilation term but not cleared by Reset_Entree_composant, so it keeps its
        /// value across hours until set again.
        /// </summary>
        public double Phi_th_BA_vc
        {
            get; set;
        }
        public double Phi_Aux_Vc_2nd
        {
            get { return m_Phi_Aux_Vc_2nd; }
            set { m_Phi_Aux_Vc_2nd = value; }
        }
        public double Phi_circ_prim_amb
        {
            get { return m_Phi_circ_prim_amb; }
            set { m_Phi_circ_prim_amb = value; }
        }
        public double Phi_pertes_vc_2nd
        {
            get { return m_Phi_pertes_vc_2nd; }
            set { m_Phi_pertes_vc_2nd = value; }
        }
        public double Phi_pertes_vc_prim
        {
            get { return m_Phi_pertes_vc_prim; }
            set { m_Phi_pertes_vc_prim = value; }
        }
        public double Phi_pertes_vc_2nd_e
        {
            get { return m_Phi_pertes_vc_2nd_e; }
            set { m_Phi_pertes_vc_2nd_e = value; }
        }
        public double Phi_pertes_vc_prim_e
        {
            get { return m_Phi_pertes_vc_prim_e; }
            set { m_Phi_pertes_vc_prim_e = value; }
        }
        public double Phi_vc_sto
        {
            get { return m_Phi_vc_sto; }
            set { m_Phi_vc_sto = value; }
        }
        public double Phi_gen_amb
        {
            get { return m_Phi_gen_amb; }
            set { m_Phi_gen_amb = value; }
        }

        #region methodes
        public COMETH_Calcul_Pertes_Recuperables() : base()
        {
            // Starts the accumulators at zero before any Receive_ call.
            Reset_Entree_composant();
        }
        private int m_IdGr; 
        /// <summary>
        /// Sets the key that every Receive_ method looks up. Before this call the key is the
        /// default 0.
        /// </summary>
        public void Copy(int aId_Gr)
        {
            m_IdGr = aId_Gr;
        }

        private double m_Phi_vent_loc_recup;
        private double m_Phi_circ_2nd_recup;
        private double m_Phi_circ_prim_recup;
        private double m_Phi_pertes_2nd_recup;
        private double m_Phi_pertes_prim_recup;
        private double m_Phi_pertes_2nd_e_recup;
        private double m_Phi_pertes_prim_e_recup;
        private double m_Phi_pertes_sto_recup;
        private double m_Phi_pertes_gen_recup;
        private double m_Phi_int;
        private double m_Phi_int_conv;
        private double m_Phi_int_rad;

        /// <summary>
        /// Matches the EventHandler signature so it can be subscribed. The reset must come last:
        /// doing it first would zero the inputs before they are used.
        /// </summary>
        public void Run(object sender, EventArgs e)
        {
            Attribution_Pertes_recuperables_localisees();

            Calcul_apports_internes_recuperables();

            Reset_Entree_composant();
        }
        /// <summary>
        /// Clears only the inputs. The computed m_Phi_int, m_Phi_int_conv and m_Phi_int_rad are
        /// left for the getters.
        /// </summary>
        private void Reset_Entree_composant()
        {
            m_Phi_Vent_loc_amb = 0.0;
            m_Phi_Aux_Vc_2nd = 0.0;
            m_Phi_pertes_vc_2nd = 0.0;
            m_Phi_pertes_vc_2nd_e = 0.0;
            m_Phi_vc_sto = 0.0;
            m_Phi_gen_amb = 0.0;
            m_Phi_pertes_vc_prim = 0.0;
            m_Phi_pertes_vc_prim_e = 0.0;
            m_Phi_circ_prim_amb = 0.0;

        }

        private void Attribution_Pertes_recuperables_localisees()
        {
            // Entrée = Pertes non transformées en besoin par manque d'espace tampon etc....sys.
            m_Phi_vent_loc_recup = m_P_vent_loc_recup * ((m_Phi_Vent_loc_amb + Phi_th_BA_vc));
            // The secondary circulator term uses the auxiliary input, with the same 0.6 fraction
            // as the primary one below.
            m_Phi_circ_2nd_recup = m_P_circ_chfr_recup * (m_Phi_Aux_Vc_2nd);
            m_Phi_pertes_2nd_recup = m_P_dist_chfr_recup_secondaire * (m_Phi_pertes_vc_2nd);
            m_Phi_pertes_2nd_e_recup = m_P_dist_ECS_recup * (m_Phi_pertes_vc_2nd_e);
            m_Phi_pertes_sto_recup = m_P_sto_recup * (m_Phi_vc_sto);
            m_Phi_pertes_gen_recup = m_P_gen_recup * (m_Phi_gen_amb);

            m_Phi_circ_prim_recup = m_P_circ_chfr_recup * (m_Phi_circ_prim_amb);
            m_Phi_pertes_prim_recup = m_P_dist_chfr_recup_primaire * (m_Phi_pertes_vc_prim);
            m_Phi_pertes_prim_e_recup = m_P_dist_ECS_recup * (m_Phi_pertes_vc_prim_e);
        }
        private void Calcul_apports_internes_recuperables()
        {
            double m_Phi_circ_recup = m_Phi_circ_2nd_recup + m_Phi_circ_prim_recup;
            double m_Phi_pertes_recup = m_Phi_pertes_2nd_recup + m_Phi_pertes_prim_recup;
            double m_Phi_pertes_e_recup = m_Phi_pertes_2nd_e_recup + m_Phi_pertes_prim_e_recup;

            // Secondary and primary parts are combined before weighting, because they share the
            // same convective fraction.
            m_Phi_int = (m_Phi_vent_loc_recup +
                         m_Phi_circ_recup +
                         m_Phi_pertes_recup +
                         m_Phi_pertes_e_recup +
                         m_Phi_pertes_sto_recup +
                         m_Phi_pertes_gen_recup);

            // Example: a ventilation input of 100 gives 100 recovered and 100 convective. A
            // generation input of 200 gives 120 recovered and 60 convective. The total is then
            // 220, of which 160 is convective.
            m_Phi_int_conv = m_P_vent_loc_conv * m_Phi_vent_loc_recup +
                m_P_circ_chfr_conv * m_Phi_circ_recup +
                m_P_dist_chfr_conv * m_Phi_pertes_recup +
                m_P_dist_ECS_conv * m_Phi_pertes_e_recup +
                m_P_sto_conv * m_Phi_pertes_sto_recup +
                m_P_gen_conv * m_Phi_pertes_gen_recup;

            // The radiative part is whatever is not convective; in the example, 220 - 160 = 60.
            m_Phi_int_rad = m_Phi_int - m_Phi_int_conv;
        }
        #endregion
    }
}
