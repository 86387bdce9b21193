/*
 * Shared state and accessors for extract-side specific ventilation. Copie pulls the design and
 * leakage flows, leakage ratio, duct parameters, Dugd and index from a vent or duct description.
 * Subclasses turn these into the current flows m_Qv_rep and m_Qv_rep_cond.
 * Calcul_Massique_Specifique converts m_Qv_rep into a mass flow using the indoor density. It
 * stores that mass flow, together with the indoor humidity and temperature, in an air-exchange
 * object owned by this instance. Ivent starts null and must be assigned before any per-step
 * calculation.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Eex;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat;
using COMETH.Moteur.Ven.Calcul_Ventil;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
	class COMETH_Ventil_Specifique_Base_Repris : COMETH_Objet
	{
		protected double m_Ratfuitevc;
		protected double m_A_cond_rep;
		protected double m_R_rep;
		protected int m_Index_Systeme_Mecanique;
		protected int m_Index_Groupe;
		protected bool m_Irelance;
		protected double m_Dugd;
		protected int[] m_Ivent;
		protected int m_Ven_State;
		protected double m_Qv_rep;
		protected double m_Qv_rep_cond;
		protected double m_Qv_rep_fuites;
		protected double m_Qv_rep_dep_occ;
		protected double m_Qv_rep_dep_inocc;
		protected double m_Qv_modeCH_rep;
		protected double m_Qv_modeCH_rep_cond;
		protected double m_Qv_modeFR_rep;
		protected double m_Qv_modeFR_rep_cond;

		/// <summary>
		/// Default indoor density used by Calcul_Massique_Specifique until it is overridden through
		/// Rho_Int.
		/// </summary>
		protected double m_Rho_Int = 1.2041237113402061;

		/// <summary>
		/// Created in both constructors and exposed read-only. Qm reads and writes its Qmaj
		/// directly, so a write through Qm holds only until the next Calcul_Massique_Specifique.
		/// </summary>
		protected IMoteur_Echange_Air m_Echange_Air;
		protected double m_Temp_Int;
		protected double m_W_Int;
		protected int m_Aut_Ch_Int;
		protected int m_Aut_Fr_Int;
		protected bool m_Aut_Fr_Int_pro;
		protected bool m_IsRelieClim;
		protected double m_Theta_op_h_1 = 18;
		protected int m_I_rafnoc_active;

		//// CONSTRUCTEUR
		public COMETH_Ventil_Specifique_Base_Repris()
		{
			m_Echange_Air = new COMETH_Echange_Air();
			m_Ven_State = 0;
		}

		/// <summary>
		/// The exchange object is created before Copie so it is never null. Subclass constructors
		/// call Copie again through their own Copy, which gives the same field values.
		/// </summary>
		public COMETH_Ventil_Specifique_Base_Repris(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
		{
			m_Echange_Air = new COMETH_Echange_Air();
			m_Ven_State = 0;
			Copie(aBouche_Conduit);
		}

		//// ACCESSEURS
		public double Qv_rep_dep_inocc
		{
			get { return m_Qv_rep_dep_inocc; }
			set { m_Qv_rep_dep_inocc = value; }
		}
		public double Qv_rep_dep_occ
		{
			get { return m_Qv_rep_dep_occ; }
			set { m_Qv_rep_dep_occ = value; }
		}
		public double Qv_rep_fuites
		{
			get { return m_Qv_rep_fuites; }
			set { m_Qv_rep_fuites = value; }
		}
		public double Ratfuitevc
		{
			get { return m_Ratfuitevc; }
			set { m_Ratfuitevc = value; }
		}
		public double A_cond_rep
		{
			get { return m_A_cond_rep; }
			set { m_A_cond_rep = value; }
		}
		public double R_rep
		{
			get { return m_R_rep; }
			set { m_R_rep = value; }
		}
		public int Index_Systeme_Mecanique
		{
			get { return m_Index_Systeme_Mecanique; }
			set { m_Index_Systeme_Mecanique = value; }
		}
		public int Index_Groupe
		{
			get { return m_Index_Groupe; }
			set { m_Index_Groupe = value; }
		}
		public bool Irelance
		{
			get { return m_Irelance; }
			set { m_Irelance = value; }
		}
		public double Dugd
		{
			get { return m_Dugd; }
			set { m_Dugd = value; }
		}
		public int[] Ivent
		{
			get { return m_Ivent; }
			set { m_Ivent = value; }
		}
		public int Ven_State
		{
			get { return m_Ven_State; }
			set { m_Ven_State = value; }
		}
		public double Qv_rep
		{
			get { return m_Qv_rep; }
			set { m_Qv_rep = value; }
		}
		public double Qv_rep_cond
		{
			get { return m_Qv_rep_cond; }
			set { m_Qv_rep_cond = value; }
		}
		public double Qv_modeCH_rep
		{
			get { return m_Qv_modeCH_rep; }
			set { m_Qv_modeCH_rep = value; }
		}
		public double Qv_modeCH_rep_cond
		{
			get { return m_Qv_modeCH_rep_cond; }
			set { m_Qv_modeCH_rep_cond = value; }
		}
		public double Qv_modeFR_rep
		{
			get { return m_Qv_modeFR_rep; }
			set { m_Qv_modeFR_rep = value; }
		}
		public double Qv_modeFR_rep_cond
		{
			get { return m_Qv_modeFR_rep_cond; }
			set { m_Qv_modeFR_rep_cond = value; }
		}
		public IMoteur_Echange_Air Echange_Air
		{
			get { return m_Echange_Air; }
		}
		public double Rho_Int
		{
			get { return m_Rho_Int; }
			set { m_Rho_Int = value; }
		}
		public double W_Int
		{
			get { return m_W_Int; }
			set { m_W_Int = value; }
		}
		public double Temp_Int
		{
			get { return m_Temp_Int; }
			set { m_Temp_Int = value; }
		}
		public double Qm
		{
			get { return m_Echange_Air.Qmaj; }
			set { m_Echange_Air.Qmaj = value; }
		}
		public int Aut_Ch_Int
		{
			get { return m_Aut_Ch_Int; }
			set { m_Aut_Ch_Int = value; }
		}
		public int Aut_Fr_Int
		{
			get { return m_Aut_Fr_Int; }
			set { m_Aut_Fr_Int = value; }
		}
		public bool Aut_Fr_Int_pro
		{
			get { return m_Aut_Fr_Int_pro; }
			set { m_Aut_Fr_Int_pro = value; }
		}
		public bool IsRelieClim
		{
			get { return m_IsRelieClim; }
			set { m_IsRelieClim = value; }
		}
		public double Theta_op_h_1
		{
			set { m_Theta_op_h_1 = value; }
			get { return m_Theta_op_h_1; }
		}

		public int I_rafnoc_active
		{
			get { return m_I_rafnoc_active; }
			set { m_I_rafnoc_active = value; }
		}

		//// METHODES PRINCIPALES
		public void Copie(ICOMETH_Bouche_Conduit_Repris aBouche_Conduit)
		{
			// Writes the inherited index field directly, so Index and COMETH_Search.AtIndex then
			// match the source's Index. Index_Systeme_Mecanique, Index_Groupe, Ivent and the
			// computed flows are not copied and keep their earlier values. The extract subclass's
			// Copy sets Index_Systeme_Mecanique itself.
			ba = aBouche_Conduit.Index;
			m_Ratfuitevc = aBouche_Conduit.Ratfuitevc;
			m_A_cond_rep = aBouche_Conduit.A_cond_rep;
			m_R_rep = aBouche_Conduit.R_rep;
			m_IsRelieClim = aBouche_Conduit.IsRelieClim;
			m_Qv_rep_fuites = aBouche_Conduit.Qv_rep_fuites;
			m_Qv_rep_dep_occ = aBouche_Conduit.Qv_rep_dep_occ;
			m_Qv_rep_dep_inocc = aBouche_Conduit.Qv_rep_dep_inocc;
			m_Dugd = aBouche_Conduit.Dugd;
		}


		public void Set_Type_Echange_Air(E_Type_Echange_Air aType_aj)
		{
			// The type is set only when the exchange object is the concrete COMETH_Echange_Air,
			// which both constructors create. For any other implementation the call changes
			// nothing.
			if (m_Echange_Air is COMETH_Echange_Air)
				(m_Echange_Air as COMETH_Echange_Air).Type_aj = aType_aj;
		}

		public double Calcul_Massique_Specifique()
		{
			// Reads m_Qv_rep, so the subclass's Calcul_Debits_Volumiques has to run first in each
			// step. Example: the default density 1.2041 and m_Qv_rep 0.05 store and return about
			// 0.0602.
			m_Echange_Air.Qmaj = m_Rho_Int * m_Qv_rep;
			// Humidity and temperature are copied from W_Int and Temp_Int as they stand at the
			// time of the call. Those two must be updated beforehand each step, or the previous
			// step's values are passed on.
			m_Echange_Air.Wj = m_W_Int;
			m_Echange_Air.Taj = m_Temp_Int;
			return m_Echange_Air.Qmaj;
		}
	}
}
