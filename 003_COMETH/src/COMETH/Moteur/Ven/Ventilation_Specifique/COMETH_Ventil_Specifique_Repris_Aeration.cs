/*
 * Aeration variant of the extract-side ventilation. Copy stores the unoccupied and occupied design
 * flows as they are, with no leakage term and no zero-flow substitution. At each step,
 * Calcul_Debits_Volumiques takes the entry for the mode that m_Ivent gives at the current
 * simulation time. That entry is used for both the main flow and the duct flow.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Eex;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
	class COMETH_Ventil_Specifique_Repris_Aeration : COMETH_Ventil_Specifique_Base_Repris, IMoteur_Ventil_Specifique_Repris
	{
		protected int m_Index_Aeration;
		protected double[] m_Qv_rep_dep;
		public COMETH_Ventil_Specifique_Repris_Aeration(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
		:base(aBouche_Conduit)
		{
			m_Qv_rep_dep = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
			// The base constructor has already run Copie; Copy runs it again and then fills the
			// per-mode table, which must exist first.
			Copy(aBouche_Conduit);
		}
		public int Index_Aeration
		{
			get { return m_Index_Aeration; }
			set { m_Index_Aeration = value; }
		}
		public double[] Qv_rep_dep
		{
			get { return m_Qv_rep_dep; }
		}
		public double Qv_rep_max
		{
			get;
			set;
		}

		public double C_vent_Qv { get { return 0; } set { } }

		public void Copy(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
		{
			Copie(aBouche_Conduit);
			m_Qv_rep_dep[(int)E_Mode_Fonctionnement.E_Inoccupe] = aBouche_Conduit.Qv_rep_dep_inocc;
			m_Qv_rep_dep[(int)E_Mode_Fonctionnement.E_Occupe] = aBouche_Conduit.Qv_rep_dep_occ;
			m_Index_Aeration = aBouche_Conduit.Index_Aeration;

		}

		public void Calcul_Debits_Volumiques()
		{
			m_Ven_State = m_Ivent[Cadenceur.T_Simul.Valeur];
			// This variant has no rafnoc branch, so m_I_rafnoc_active does not affect the flows
			// here.
			m_Qv_rep = m_Qv_rep_dep[m_Ven_State];
			m_Qv_rep_cond = m_Qv_rep;
		}

		public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
		{

		}
	}
}
