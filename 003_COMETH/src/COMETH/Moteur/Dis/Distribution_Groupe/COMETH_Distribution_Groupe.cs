/*
 * Turns a group's secondary-distribution input record into a per-hour calculator of heat losses,
 * circulator consumption and energy need, and keeps its output record. The constructor copies the
 * input, sets B2nd to 1.0 and picks one of two calculation paths from the network type.
 * Calcul_Reseau runs that path. The hydraulic path calls five abstract steps in a fixed order. The
 * fictive path zeroes the outputs. An end-of-hour handler on Cadenceur then writes the current
 * losses and auxiliary energy into the output arrays at the current simulation step.
 */
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using RE2020.Extensions.Enums;
using System;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
    public abstract class COMETH_Distribution_Groupe : COMETH_Objet, OCOMETH_Distribution_Groupe
    {
        //Attributions
        COMETH_Data_Sortie_Distribution_Groupe m_Data_Sortie_Distribution;
        int m_Id_Em;
        int m_Id_Gr;
        protected double m_Lvc;
        protected double m_Lhvc;
        /// <summary>
        /// Copy does not set this factor, so it stays at the 1.0 the constructor gives it unless
        /// the B2nd setter changes it.
        /// </summary>
        protected double m_B2nd;
        RT_Type_2nd m_Type_2nd;
        protected double m_Pcirculateur;
        protected double m_Umoyen_Vc;
        protected double m_Umoyen_Hvc;
        protected double m_Pcirc_Vc;
        int m_Id_Et;
        protected double m_Phi_Pertes_Hvc_2nd;
        protected double m_Theta_moyen_2nd;
        protected double m_Theta_Hvc_2nd;
        protected double m_Phi_Sys_2nd;
        protected double m_Waux;
        protected double m_Phi_Aux_Vc_2nd;
        protected double m_Phi_Pertes_Vc_2nd;
        /// <summary>
        /// Set once by the constructor from the copied network type. Calcul_Reseau calls whichever
        /// method this holds.
        /// </summary>
        public Mode_Calcul m_Mode_Calcul;
        public delegate void Mode_Calcul();
        public abstract void Init();
        protected abstract void Calcul_Pertes();
        protected abstract void Calcul_Consommation_Auxiliaire();
        public abstract void Calcul_Besoin_Energie();
        protected abstract void Send_Pertes_Au_Groupe();
        protected abstract void Send_Consos_Au_Groupe();


        protected COMETH_Distribution_Groupe( COMETH_Data_Distribution_Groupe aDist_Second, COMETH_Data_Sortie_Distribution_Groupe aData_Sortie_Distribution)
        {
            // Must run before the type test below, because m_Type_2nd is only set by Copy.
            Copy(aDist_Second);
            // A delegate built from a virtual method on this object calls the most derived
            // override, so derived classes change both paths. The choice is fixed here, so
            // changing Type_2nd through its setter later does not switch paths.
            if (m_Type_2nd == RT_Type_2nd.Fictif) m_Mode_Calcul =
                       new Mode_Calcul(Mode_Calcul_Reseau_Fictif);
            else m_Mode_Calcul =
                    new Mode_Calcul(Mode_Calcul_Reseau_Hydraulique);
            // With b = 1 the Chaud subclass takes the unheated-volume temperature as the outdoor
            // temperature alone.
            m_B2nd = 1.0;
            // Each instance subscribes, so every object writes its own outputs at each end of
            // hour.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;

            // A null argument leaves the field at null, and then the Index and Name copy below is
            // skipped.
            if (aData_Sortie_Distribution != null) m_Data_Sortie_Distribution = aData_Sortie_Distribution;
            if (m_Data_Sortie_Distribution != null)
            {
                m_Data_Sortie_Distribution.Index = aDist_Second.Index;
                m_Data_Sortie_Distribution.Name = aDist_Second.Name;
            }
        }

        public COMETH_Data_Sortie_Distribution_Groupe Data_Sortie_Distribution
        {
            get => m_Data_Sortie_Distribution;
            set => m_Data_Sortie_Distribution = value;
        }

        public int Id_Em
        {
            get => m_Id_Em;
            set => m_Id_Em = value;
        }

        public int Id_Gr
        {
            get => m_Id_Gr;
            set => m_Id_Gr = value;
        }

        public int Id_Et => m_Id_Et;

        public double Lvc
        {
            get => m_Lvc;
            set => m_Lvc = value;
        }

        public double Lhvc
        {
            get => m_Lhvc;
            set => m_Lhvc = value;
        }

        public double B2nd
        {
            get => m_B2nd;
            set => m_B2nd = value;
        }

        public RT_Type_2nd Type_2nd
        {
            get => m_Type_2nd;
            set => m_Type_2nd = value;
        }

        public double Pcirculateur
        {
            get => m_Pcirculateur;
            set => m_Pcirculateur = value;
        }

        public double Umoyen_Vc
        {
            get => m_Umoyen_Vc;
            set => m_Umoyen_Vc = value;
        }

        public double Umoyen_Hvc
        {
            get => m_Umoyen_Hvc;
            set => m_Umoyen_Hvc = value;
        }

        public double Pcirc_Vc
        {
            get => m_Pcirc_Vc;
            set => m_Pcirc_Vc = value;
        }
        public double Phi_Sys_2nd => m_Phi_Sys_2nd;
        public double Phi_Aux_Vc_2nd => m_Phi_Aux_Vc_2nd;
        public double Phi_Pertes_Vc_2nd => m_Phi_Pertes_Vc_2nd;
        public double Waux => m_Waux;
        /// <summary>
        /// Copies identifiers, lengths, mean U values and circulator data. B2nd and Name are not
        /// copied here. Index goes to the inherited Index member.
        /// </summary>
        void Copy(COMETH_Data_Distribution_Groupe aDist_Second)
        {
            m_Id_Em = aDist_Second.Id_Em;
            m_Id_Gr = aDist_Second.Id_Gr;
            m_Type_2nd = aDist_Second.Type_2nd;
            m_Lvc = aDist_Second.Lvc;
            m_Lhvc = aDist_Second.Lhvc;
            m_Pcirculateur = aDist_Second.Pcirculateur;
            m_Umoyen_Vc = aDist_Second.Umoyen_Vc;
            m_Umoyen_Hvc = aDist_Second.Umoyen_Hvc;
            m_Id_Et = aDist_Second.Id_Et;
            m_Pcirc_Vc = aDist_Second.Pcirc_Vc;
            Index = aDist_Second.Index;
        }

        public void Calcul_Reseau() => m_Mode_Calcul.Invoke();

        /// <summary>
        /// The order matters. Losses and auxiliary power must exist before the energy need adds
        /// them, and both must exist before they are sent to the group.
        /// </summary>
        public virtual void Mode_Calcul_Reseau_Hydraulique()
        {
            Calcul_Pertes();
            Calcul_Consommation_Auxiliaire();
            Calcul_Besoin_Energie();
            Send_Pertes_Au_Groupe();
            Send_Consos_Au_Groupe();
        }
        /// <summary>
        /// Only the auxiliary gain, the heated-volume loss and Waux are reset. Derived overrides
        /// set Phi_Sys_2nd.
        /// </summary>
        public virtual void Mode_Calcul_Reseau_Fictif()
        {
            m_Phi_Aux_Vc_2nd = 0.0;
            m_Phi_Pertes_Vc_2nd = 0.0;
            m_Waux = 0.0;
        }
        /// <summary>
        /// Cadenceur.T_Simul.Valeur indexes the hourly output arrays, so each call overwrites the
        /// slot for the current step with the values left by the latest Calcul_Reseau.
        /// </summary>
        void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            int Ip = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Distribution.O_Phi_Pertes_Vc_2nd[Ip] = m_Phi_Pertes_Vc_2nd;
            m_Data_Sortie_Distribution.O_Phi_Pertes_Hvc_2nd[Ip] = m_Phi_Pertes_Hvc_2nd;
            m_Data_Sortie_Distribution.O_Waux[Ip] = m_Waux;
        }
    }
}
