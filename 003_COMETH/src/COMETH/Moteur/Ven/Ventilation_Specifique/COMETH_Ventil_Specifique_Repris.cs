/*
 * Extract-side specific ventilation for one vent or duct. Copy precomputes flows for each
 * operating mode: a main flow with leakage scaled by m_Ratfuitevc, and a duct flow with the
 * leakage added in full. It also precomputes a pair built from Qrep_rafnoc. At each step,
 * Calcul_Debits_Volumiques picks that pair when m_I_rafnoc_active is 1; otherwise it takes the
 * table entries for the mode that m_Ivent gives at the current simulation time.
 * Calcul_Debit_Massique then adds this object's exchanged mass flow to a shared total.
 */
using System;
using RE2020.Extensions;
using COMETH.Moteur.Eex;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat;
using COMETH.Moteur.Ven.Calcul_Ventil;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
	class COMETH_Ventil_Specifique_Repris : COMETH_Ventil_Specifique_Base_Repris, IMoteur_Ventil_Specifique_Repris
	{
		public double Qv_rep_max { get; set; }

		protected double[] m_Qv_rep_tab;
		protected double[] m_Qv_rep_cond_tab;
		protected double m_Qv_rep_avec_rafnoc;
		protected double m_Qv_rep_cond_avec_rafnoc;
		protected double m_C_vent_Qv;

		public COMETH_Ventil_Specifique_Repris(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
			: base(aBouche_Conduit)
		{
			// Both tables are sized to the number of E_Mode_Fonctionnement values and indexed by
			// casting a mode to int. Every mode's int value, including the ones held in m_Ivent,
			// must therefore be below that count.
			m_Qv_rep_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
			m_Qv_rep_cond_tab = new double[Enum.GetValues(typeof(E_Mode_Fonctionnement)).Length];
			Copy(aBouche_Conduit);
		}

		/***********************Getter*****************************/
		public double C_vent_Qv
		{
			get { return m_C_vent_Qv; }
			set { m_C_vent_Qv = value; }
		}
		public double Qv_rep_cond_avec_rafnoc
		{
			get { return m_Qv_rep_cond_avec_rafnoc; }
			set { m_Qv_rep_cond_avec_rafnoc = value; }
		}

		//// METHODES PRINCIPALES
		public void Copy(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
		{
			Copie(aBouche_Conduit);
			// Example: Qrep_rafnoc 100, Qv_rep_fuites 10 and m_Ratfuitevc 0.5 give 105 here. The
			// duct value on the next line gives 110, because it counts the leakage in full.
			m_Qv_rep_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
			m_Qv_rep_cond_avec_rafnoc = aBouche_Conduit.Qrep_rafnoc + aBouche_Conduit.Qv_rep_fuites;
			m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Inoccupe] = aBouche_Conduit.Qv_rep_dep_inocc + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
			m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Occupe] = aBouche_Conduit.Qv_rep_dep_occ + m_Ratfuitevc * aBouche_Conduit.Qv_rep_fuites;
			Qv_rep_max = aBouche_Conduit.Qv_rep_dep_occ;
			m_Qv_rep_cond_tab[(int)E_Mode_Fonctionnement.E_Inoccupe] = aBouche_Conduit.Qv_rep_dep_inocc + aBouche_Conduit.Qv_rep_fuites;
			m_Qv_rep_cond_tab[(int)E_Mode_Fonctionnement.E_Occupe] = aBouche_Conduit.Qv_rep_dep_occ + aBouche_Conduit.Qv_rep_fuites;

			// A zero design flow replaces the leakage sums computed above with -1e-6 for that
			// mode. For the main table this is multiplied by m_Ratfuitevc when the ratio is
			// non-zero, and the duct table always gets -1e-6 unscaled.
			if (aBouche_Conduit.Qv_rep_dep_inocc == 0)
			{
				if (m_Ratfuitevc != 0)
					m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Inoccupe] = m_Ratfuitevc * -Math.Pow(10, (-6));
				else
					m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Inoccupe] = -Math.Pow(10, (-6));

				m_Qv_rep_cond_tab[(int)E_Mode_Fonctionnement.E_Inoccupe] = -Math.Pow(10, (-6));
			}

			if (aBouche_Conduit.Qv_rep_dep_occ == 0)
			{
				if (m_Ratfuitevc != 0)
					m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Occupe] = m_Ratfuitevc * -Math.Pow(10, (-6));
				else
					m_Qv_rep_tab[(int)E_Mode_Fonctionnement.E_Occupe] = -Math.Pow(10, (-6));

				m_Qv_rep_cond_tab[(int)E_Mode_Fonctionnement.E_Occupe] = -Math.Pow(10, (-6));
			}
			m_Index_Systeme_Mecanique = aBouche_Conduit.Index_Systeme_Mecanique;
			m_IsRelieClim = aBouche_Conduit.IsRelieClim;
		}

		public void Calcul_Debits_Volumiques()
		{
			// m_Ivent must hold a mode for every simulation time index. A value of 1 here does not
			// override the rafnoc branch: the mode chosen is still stored, but the tables are not
			// read.
			m_Ven_State = m_Ivent[Cadenceur.T_Simul.Valeur];

			if (m_I_rafnoc_active == 1)
			{
				m_Qv_rep = m_Qv_rep_avec_rafnoc;
				m_Qv_rep_cond = m_Qv_rep_cond_avec_rafnoc;
			}
			else
			{
				m_Qv_rep = m_Qv_rep_tab[m_Ven_State];
				m_Qv_rep_cond = m_Qv_rep_cond_tab[m_Ven_State];
			}
		}

		public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
		{
			// Accumulates into the shared total, so a fresh sum needs it zeroed first. Qmaj is
			// whatever Calcul_Massique_Specifique last stored. Example: Qmaj 1 and W_Int 0.01 give
			// 1.01 / (1 + 0.01 × 28.976 / 18) ≈ 0.994.
			aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
		}
	}
}
