/*
 * Models the hourly heat or cold delivered through a secondary network feeding a CTA, splitting
 * the work between a calculation chain and an hourly output step. The constructor copies the
 * network description and then picks the calculation mode once, based on the secondary type. Each
 * call to Calcul_Reseau runs that mode, which fills the loss, auxiliary and need fields. The
 * end-of-hour event then writes the loss and auxiliary fields into the output arrays. Derived
 * classes supply the losses, auxiliaries, need and group distribution, all read from their own
 * regulation object.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using static System.Math;
using Enums = RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Distribution_CTA
{
    internal abstract class COMETH_Distribution_CTA : COMETH_Objet, OCOMETH_Distribution_CTA
    {

        /// <summary>
        /// Output store shared with the group; Injecte_Data_Sortie writes one slot per simulated
        /// hour, indexed by Cadenceur.T_Simul.
        /// </summary>
        private COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe m_Data_Sortie_Distribution;
               
        protected double m_Lvc;
        protected double m_Lhvc;
        /// <summary>
        /// Share of the outside temperature in the boundary temperature seen by the Hvc pipe
        /// length; it is forced to 1 in the constructor rather than copied.
        /// </summary>
        protected double m_B2nd;
        private Enums.RT_Type_2nd m_Type_2nd;
        protected double m_Pcirculateur;
        protected double m_Umoyen_Vc;
        protected double m_Umoyen_Hvc;
        protected double m_Pcirc_Vc;
        private int m_Id_Et;

        protected double m_Phi_Pertes_Hvc_2nd;
        protected double m_Theta_moyen_2nd;
        protected double m_Theta_Hvc_2nd;
        /// <summary>
        /// Holds either the fictive or the hydraulic calculation, chosen in the constructor;
        /// Calcul_Reseau just invokes it.
        /// </summary>
        public Mode_Calcul m_Mode_Calcul;
        #region Sortie recuperables
        protected double m_Phi_Sys_CTA;
        protected double m_Waux;
        protected double m_Phi_Aux_Vc_2nd;

        protected double m_Phi_Pertes_Vc_2nd;
        #endregion

        public delegate void Mode_Calcul();



        protected double m_Theta_Min;
        
        public COMETH_Distribution_CTA(ICOMETH_Distribution_CTA aDist_CTA, 
            COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe aData_Sortie_Distribution)
        {
            // Copy has to run first, because the mode test below reads m_Type_2nd, which only Copy
            // fills.
            Copy(aDist_CTA);
            if (m_Type_2nd == Enums.RT_Type_2nd._0_AucunAucun)
                m_Mode_Calcul = Mode_Calcul_Reseau_Fictif;
            else
                m_Mode_Calcul = Mode_Calcul_Reseau_Hydraulique;
            // B2nd is not taken from the input, so with this value the Hvc boundary temperature
            // equals the outside temperature unless the property is set later.
            m_B2nd = 1;

            // Every instance stays subscribed to the hourly clock, so each finished hour stores
            // the current loss and auxiliary values without an explicit call.
            Cadenceur.OnEndHour += Injecte_Data_Sortie; // Injection auto a chaque fin d'heure grace a OnEndHour 
            m_Data_Sortie_Distribution = aData_Sortie_Distribution;
        }
        public COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe Data_Sortie_Distribution { get => m_Data_Sortie_Distribution; set { m_Data_Sortie_Distribution = value; } }

        public RE2020.Extensions.IRT_Data_Ventilation_Mecanique IData_Ventilation_Mecanique { get; set; }
        public List<Tuple<int, int>> List_Id_Gr_Ven { get; set; }

        public double Lvc { get => m_Lvc; set { m_Lvc = value; } }
        public double Lhvc { get => m_Lhvc; set { m_Lhvc = value; } }
        public double B2nd { get => m_B2nd; set { m_B2nd = value; } }
        public Enums.RT_Type_2nd Type_2nd { get => m_Type_2nd; set { m_Type_2nd = value; } }
        public double Pcirculateur { get => m_Pcirculateur; set { m_Pcirculateur = value; } }
        public double Umoyen_Vc { get => m_Umoyen_Vc; set { m_Umoyen_Vc = value; } }
        public double Umoyen_Hvc { get => m_Umoyen_Hvc; set { m_Umoyen_Hvc = value; } }
        public double Pcirc_Vc { get => m_Pcirc_Vc; set { m_Pcirc_Vc = value; } }
        public int Id_Et { get => m_Id_Et; set { m_Id_Et = value; } }
        
        public double Phi_Sys_2nd => m_Phi_Sys_CTA;
        public double Waux => m_Waux;
        public double Phi_Aux_Vc_2nd => m_Phi_Aux_Vc_2nd;
        public double Phi_Pertes_Vc_2nd => m_Phi_Pertes_Vc_2nd;
        public double Theta_Min => m_Theta_Min;

        abstract public void Init();
        abstract protected void Calcul_Pertes();
        abstract protected void Calcul_Consommation_Auxiliaire();
        abstract public void Calcul_Besoin_Energie();
        abstract protected void Send_Pertes_Au_Groupe();
        abstract protected void Send_Consos_Au_Groupe();
        private void Copy(ICOMETH_Distribution_CTA aDist_CTA)
        {
            m_Lvc = aDist_CTA.Lvc;
            m_Lhvc = aDist_CTA.Lhvc;
            m_Pcirculateur = aDist_CTA.Pcirculateur;
            m_Umoyen_Vc = aDist_CTA.Umoyen_Vc;
            m_Umoyen_Hvc = aDist_CTA.Umoyen_Hvc;
            m_Id_Et = aDist_CTA.Id_Et;
            m_Pcirc_Vc = aDist_CTA.Pcirc_Vc;
            base.m_Index = aDist_CTA.Index;
            m_Type_2nd = aDist_CTA.Type_2nd;
            List_Id_Gr_Ven = aDist_CTA.List_Id_Gr_Ven;
            IData_Ventilation_Mecanique = aDist_CTA.IData_Ventilation_Mecanique;
        }
        public void Calcul_Reseau()
        {
            m_Mode_Calcul();
        }
        /// <summary>
        /// Order matters: the need adds the losses computed first, and the sends spread the losses
        /// and Waux computed just before.
        /// </summary>
        virtual public void Mode_Calcul_Reseau_Hydraulique() 
        {
            Calcul_Pertes();
            Calcul_Consommation_Auxiliaire();
            Calcul_Besoin_Energie();
            Send_Pertes_Au_Groupe();
            Send_Consos_Au_Groupe();
            
        }
        /// <summary>
        /// With no secondary network there are no pipe losses or circulator energy, so these
        /// outputs are zeroed instead of computed.
        /// </summary>
        virtual public void Mode_Calcul_Reseau_Fictif()
        {
            m_Phi_Aux_Vc_2nd = 0;
            m_Phi_Pertes_Vc_2nd = 0;
            m_Waux = 0;
        }
        /// <summary>
        /// Stores the values left by the latest calculation; if no calculation ran this hour, the
        /// previous values are written again.
        /// </summary>
        void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            int t = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Distribution.O_Phi_Pertes_Vc_2nd[t] = m_Phi_Pertes_Vc_2nd;
            m_Data_Sortie_Distribution.O_Phi_Pertes_Hvc_2nd[t] = m_Phi_Pertes_Hvc_2nd;
            m_Data_Sortie_Distribution.O_Waux[t] = m_Waux;
        }

    }
}
