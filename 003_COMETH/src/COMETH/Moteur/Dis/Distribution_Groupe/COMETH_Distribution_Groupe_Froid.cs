/*
 * Models the chilled-water secondary distribution of a single group. It computes the heat gained
 * through heated and unheated pipe runs, the circulator's auxiliary energy and the total power the
 * network must carry, using the temperatures and modulation factors held by its regulation object.
 * The regulation object must be assigned through Gestion_Regulation_Froid before Init or any
 * calculation, because every method here reads it. In hydraulic mode the regulation recomputes its
 * state first, so the base step always sees current temperatures and factors. Losses and auxiliary
 * energy are then added into the group's shared recoverable-loss and consumption totals.
 */
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using COMETH.Data.Entree.Dis.Data_Distribution_CTA;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Moteur.Bat;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using COMETH.Moteur.Projet;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Enums;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
    internal class COMETH_Distribution_Groupe_Froid : COMETH_Distribution_Groupe, IMoteur_Distribution_Groupe_Froid
    {
        public COMETH_Projet projet;
        #region Champs Privés
        COMETH_Gestion_Regulation_Groupe_Froid m_Gestion_Regulation_Froid;
        double m_Theta_Min_Fr;
        bool m_IsConnectedToBoucheConduit;
        int m_IdBoucheConduit;
        #endregion
        public COMETH_Distribution_Groupe_Froid(COMETH_Data_Distribution_Groupe_Froid aDist_Second_Froid, COMETH_Data_Sortie_Distribution_Groupe aData_Sortie_Distribution, COMETH_Projet projet) : base(aDist_Second_Froid, aData_Sortie_Distribution)
        {
            this.projet = projet;
            Copy(aDist_Second_Froid);
        }
        public IMoteur_Gestion_Regulation_Groupe_Froid Gestion_Regulation_Froid
        {
            get { return m_Gestion_Regulation_Froid; }
            // The setter casts to the concrete regulation class, so assigning any other
            // implementation of the interface throws InvalidCastException.
            set { m_Gestion_Regulation_Froid = (COMETH_Gestion_Regulation_Groupe_Froid)value; }
        }
        public bool IsConnectedToBoucheConduit { get => m_IsConnectedToBoucheConduit; }
        public int IdBoucheConduit { get => m_IdBoucheConduit; set => m_IdBoucheConduit = value; }
        public double Theta_Min_Fr { get => m_Theta_Min_Fr; }
        void Copy(ICOMETH_Distribution_Groupe_Froid aDist_Second_Froid)
        {
            m_IsConnectedToBoucheConduit = aDist_Second_Froid.IsConnectedToBoucheConduit;
            m_IdBoucheConduit = aDist_Second_Froid.IdBoucheConduit;
        }
        public override void Init()
        {
            // Takes the lower of design departure plus half the emitter design delta and design
            // return minus half of it. For example, departure 7, return 12 and delta 5 give
            // min(9.5, 9.5) = 9.5.
            m_Theta_Min_Fr = Math.Min(m_Gestion_Regulation_Froid.Theta_Dep_Dim + 0.5 * m_Gestion_Regulation_Froid.Delta_Theta_Em_Dim, m_Gestion_Regulation_Froid.Theta_Ret_Dim - 0.5 * m_Gestion_Regulation_Froid.Delta_Theta_Em_Dim);
        }
        protected override void Calcul_Pertes()
        {
            // The mean fluid temperature drives both loss terms below.
            m_Theta_moyen_2nd = (m_Gestion_Regulation_Froid.Theta_Depart_2nd + m_Gestion_Regulation_Froid.Theta_Retour_2nd) / 2;
            // Math.Min(0, …) keeps only the case where the fluid is colder than the group air, so
            // the loss is zero or negative. With a mean of 9 and air at 26 the factor is −17,
            // while a mean above the air temperature gives 0.
            m_Phi_Pertes_Vc_2nd = m_Gestion_Regulation_Froid.Mod_pertes * m_Umoyen_Vc * m_Lvc * Math.Min(0, m_Theta_moyen_2nd - m_Gestion_Regulation_Froid.Groupe.Temp_air_moy);
            // The ambient temperature around unheated runs is a blend weighted by m_B2nd: a value
            // of 1 means pure outdoor temperature and 0 means pure group air temperature.
            m_Theta_Hvc_2nd = m_B2nd * Climat.Theta_ext.Valeur + (1d - m_B2nd) * m_Gestion_Regulation_Froid.Groupe.Temp_air_moy;
            m_Phi_Pertes_Hvc_2nd = m_Gestion_Regulation_Froid.Mod_pertes * m_Umoyen_Hvc * m_Lhvc * m_B2nd * Math.Min(0, m_Theta_moyen_2nd - m_Theta_Hvc_2nd);
        }
        protected override void Calcul_Consommation_Auxiliaire()
        {
            // The circulator modulation, which lies between 0 and 1 after the regulation step,
            // scales the circulator power.
            m_Waux = m_Gestion_Regulation_Froid.Mod_Circ * m_Pcirculateur;
            m_Phi_Aux_Vc_2nd = m_Waux * m_Pcirc_Vc;
        }
        public override void Calcul_Besoin_Energie()
        {
            // Both loss terms are zero or negative, so they add to the emitter demand in the same
            // direction as a negative demand.
            m_Phi_Sys_2nd = m_Gestion_Regulation_Froid.Emetteur.Psys + m_Phi_Pertes_Vc_2nd + m_Phi_Pertes_Hvc_2nd;
        }
        protected override void Send_Pertes_Au_Groupe()
        {
            // These use += rather than assignment, so several distributions serving one group
            // accumulate into the same totals.
            m_Gestion_Regulation_Froid.Groupe.Pertes_Recuperable.Phi_Aux_Vc_2nd += m_Phi_Aux_Vc_2nd;
            m_Gestion_Regulation_Froid.Groupe.Pertes_Recuperable.Phi_pertes_vc_2nd += m_Phi_Pertes_Vc_2nd;
        }
        protected override void Send_Consos_Au_Groupe()
        {
            m_Gestion_Regulation_Froid.Groupe.O_CeF_aux_ds += m_Waux;
        }
        public override void Mode_Calcul_Reseau_Hydraulique()
        {
            m_Gestion_Regulation_Froid.Calcul_Reseau_Hydraulique();
            base.Mode_Calcul_Reseau_Hydraulique();
        }

        public override void Mode_Calcul_Reseau_Fictif()
        {
            // Fictive mode zeroes the regulation state and takes the emitter demand alone as
            // system power, without pipe losses.
            m_Gestion_Regulation_Froid.Calcul_Reseau_Fictif();
            m_Phi_Sys_2nd = m_Gestion_Regulation_Froid.Emetteur.Psys;
            base.Mode_Calcul_Reseau_Fictif();
        }
    }
}
