/*
 * Mirrors the heating version for cooling, reading every input from a cooling regulation object.
 * In hydraulic mode the regulation first computes flow ratios, hourly settings and the network
 * state. The base chain then derives pipe losses, circulator use and the total need. Pipe losses
 * are capped at zero, so they come out negative or zero and reduce the cold need's magnitude in
 * the same sum. Recoverable losses and auxiliaries are spread among the served groups by each
 * group's need ratio.
 */
using System;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using static System.Math;
using RE2020.Extensions.Enums;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_Froid;
using COMETH.Data.Sortie.Bat;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Dis.Distribution_CTA
{
    internal class COMETH_Distribution_CTA_Froid : COMETH_Distribution_CTA, IMoteur_Distribution_Groupe_Froid, IMoteur_Distribution_Groupe, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA.COMETH_Gestion_Regulation_CTA_Froid m_Gestion_Regulation_CTA_Froid;

        public IMoteur_Gestion_Regulation_Groupe_Froid Gestion_Regulation_Froid 
        {
            get { return m_Gestion_Regulation_CTA_Froid; }
            // The setter casts, so any implementation other than
            // COMETH_Gestion_Regulation_CTA_Froid raises an InvalidCastException.
            set { m_Gestion_Regulation_CTA_Froid = (COMETH_Gestion_Regulation_CTA_Froid)value; }
        }

        private double m_Theta_Min_Fr;

        public bool IsConnectedToBoucheConduit => false;

        public COMETH_Distribution_CTA_Froid(ICOMETH_Distribution_CTA_Froid aDist_CTA, COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Groupe aData_Sortie_Distribution) :
            base(aDist_CTA, aData_Sortie_Distribution)
        { }

        public double Theta_Min_Fr => m_Theta_Min_Fr;

        /// <summary>
        /// With no secondary network the minimum is set to 100; with constant regulated temperature
        /// it is the design return plus design emitter difference, otherwise the design departure
        /// temperature.
        /// </summary>
        public override void Init()
        {
            if(m_Gestion_Regulation_CTA_Froid.Type_2nd==RT_Type_2nd._0_AucunAucun)
                m_Theta_Min_Fr = 100;
            else if (m_Gestion_Regulation_CTA_Froid.Gest_2nd_Fr == RT_Gest_2nd_Fr._2_TregCte)
                m_Theta_Min_Fr = m_Gestion_Regulation_CTA_Froid.Theta_Ret_Dim + m_Gestion_Regulation_CTA_Froid.Delta_Theta_Em_Dim;
            else
                m_Theta_Min_Fr = m_Gestion_Regulation_CTA_Froid.Theta_Dep_Dim;
        }
        /// <summary>
        /// Min keeps losses at zero or below: 7 °C out and 12 °C back give a mean of 9.5, and
        /// against 26 °C indoor air the difference is −16.5, so the loss is negative; water warmer
        /// than the air gives 0.
        /// </summary>
        protected override void Calcul_Pertes()
        {
            m_Theta_moyen_2nd = (m_Gestion_Regulation_CTA_Froid.Theta_Depart_2nd + m_Gestion_Regulation_CTA_Froid.Theta_Retour_2nd) / 2;
            m_Phi_Pertes_Vc_2nd = m_Gestion_Regulation_CTA_Froid.Mod_pertes * m_Umoyen_Vc * m_Lvc * 
                Min(0, m_Theta_moyen_2nd - m_Gestion_Regulation_CTA_Froid.Ventilation_Mecanique.T_air_int_moy);

            // Same boundary temperature rule as for heating; with B2nd at 1 it is the outside
            // temperature.
            m_Theta_Hvc_2nd = B2nd * Climat.Theta_ext.Valeur + (1 - B2nd) * m_Gestion_Regulation_CTA_Froid.Ventilation_Mecanique.T_air_int_moy;
            m_Phi_Pertes_Hvc_2nd = m_Gestion_Regulation_CTA_Froid.Mod_pertes * m_Umoyen_Hvc * m_Lhvc * B2nd *
                Min(0, m_Theta_moyen_2nd - m_Theta_Hvc_2nd);

        }
        /// <summary>
        /// Circulator energy comes from the regulation's running factor; its Pcirc_Vc share is
        /// passed on as recoverable.
        /// </summary>
        protected override void Calcul_Consommation_Auxiliaire()
        {
            m_Waux = m_Gestion_Regulation_CTA_Froid.Mod_Circ * m_Pcirculateur;
            m_Phi_Aux_Vc_2nd = m_Waux * m_Pcirc_Vc;
        }
        /// <summary>
        /// Adds the (non-positive) pipe losses to the regulation's need, so Calcul_Pertes must run
        /// first.
        /// </summary>
        public override void Calcul_Besoin_Energie()
        {
            m_Phi_Sys_CTA = m_Gestion_Regulation_CTA_Froid.Q + m_Phi_Pertes_Vc_2nd + m_Phi_Pertes_Hvc_2nd;
        }
        /// <summary>
        /// Accumulates with +=, adding this network's share to each group's recoverable totals by
        /// its need ratio.
        /// </summary>
        protected override void Send_Pertes_Au_Groupe()
        {
            foreach (COMETH.Moteur.Bat.Groupe.COMETH_Groupe Gr in m_Gestion_Regulation_CTA_Froid.Groupe_Collection)
            {
                double lratio = m_Gestion_Regulation_CTA_Froid.Rat_Bes_Gr[Gr.Index];
                Gr.Pertes_Recuperable.Phi_Aux_Vc_2nd += m_Phi_Aux_Vc_2nd* lratio;
                Gr.Pertes_Recuperable.Phi_pertes_vc_2nd += m_Phi_Pertes_Vc_2nd * lratio;
            }
        }
        protected override void Send_Consos_Au_Groupe()
        {
            foreach (COMETH.Moteur.Bat.Groupe.COMETH_Groupe Gr in m_Gestion_Regulation_CTA_Froid.Groupe_Collection)
            {
                Gr.O_CeF_aux_ds += m_Waux* m_Gestion_Regulation_CTA_Froid.Rat_Bes_Gr[Gr.Index];
            }
        }
        /// <summary>
        /// Regulation steps run first since the losses and auxiliaries use the temperatures and
        /// running factors they set.
        /// </summary>
        public override void Mode_Calcul_Reseau_Hydraulique()
        {
            m_Gestion_Regulation_CTA_Froid.Calcul_Ratio_Debit();
            m_Gestion_Regulation_CTA_Froid.Start_Horaire_Gestion_Regulation();
            m_Gestion_Regulation_CTA_Froid.Calcul_Reseau_Hydraulique();
            base.Mode_Calcul_Reseau_Hydraulique();
        }
        /// <summary>
        /// The need equals the regulation's need; the base then zeroes the losses and auxiliary
        /// energy.
        /// </summary>
        public override void Mode_Calcul_Reseau_Fictif()
        {
            m_Gestion_Regulation_CTA_Froid.Calcul_Ratio_Debit();
            m_Gestion_Regulation_CTA_Froid.Start_Horaire_Gestion_Regulation();
            m_Gestion_Regulation_CTA_Froid.Calcul_Reseau_Fictif();
            m_Phi_Sys_CTA = m_Gestion_Regulation_CTA_Froid.Q;
            base.Mode_Calcul_Reseau_Fictif();
        }
    }
    internal class COMETH_Distribution_CTA_Froid_Collection : COMETH_Collection_Base<COMETH_Distribution_CTA_Froid>
    {
        public COMETH_Distribution_CTA_Froid_Collection() : base() { }
    }
}
