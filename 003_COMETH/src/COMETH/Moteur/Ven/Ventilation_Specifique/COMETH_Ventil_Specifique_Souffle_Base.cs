/*
 * Shared state and accessors for supply-side specific ventilation. Copie takes the design and
 * leakage flows, leakage ratio, duct parameters, Dugd and index from a supply vent or duct
 * description. Calcul_Massique_Specifique converts m_Qv_souf into a mass flow with the supply-air
 * density. It stores that mass flow, together with the supply humidity and temperature, in an
 * air-exchange object owned by this instance. Unlike the extract-side class, the computation reads
 * supply-air values, not indoor ones. Ivent starts null and must be assigned before use.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Eex;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Bat;
using COMETH.Moteur.Ven.Calcul_Ventil;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
	class COMETH_Ventil_Specifique_Base_Souffle : COMETH_Objet
	{
		protected double m_Ratfuitevc;
		protected double m_A_cond_souf;
		protected double m_R_souf;
		protected int m_Index_Systeme_Mecanique;
		protected int m_Index_Groupe;
		protected bool m_IsRelieClim;
		protected double m_Qv_souf_dep_inocc;
		protected double m_Qv_souf_dep_occ;
		protected double m_Qv_souf_fuites;
		protected double m_Dugd;
		protected bool m_Is_Gen_report_Ch_h_1;
		protected bool m_Is_Gen_report_Fr_h_1;
		protected bool m_Irelance;
		protected int[] m_Ivent;
		protected int m_Ven_State;

		/// <summary>
		/// Both densities have defaults. Only m_Rho_Souf feeds the mass-flow calculation in this
		/// class; m_Rho_Int is held and exposed through Rho_Int.
		/// </summary>
		protected double m_Rho_Int = 1.2041237113402061;
		protected double m_Theta_op_h_1 = 18;
		protected double m_Rho_Souf = 1.2835164835164834;

		protected double m_Qv_souf;
		protected double m_Qv_souf_cond;
		protected double m_Qv_modeCH_souf;
		protected double m_Qv_modeCH_souf_cond;
		protected double m_Qv_modeFR_souf;
		protected double m_Qv_modeFR_souf_cond;
		protected IMoteur_Echange_Air m_Echange_Air;
		protected double m_Temp_Int;
		protected double m_Temp_Souf;
		protected double m_W_Int;
		protected double m_W_Souf;
		protected int m_Aut_Ch_Int;
		protected int m_Aut_Fr_Int;
		protected bool m_Aut_Fr_Int_pro;
		protected int m_I_rafnoc_active;
		protected double m_Qsys_ch;
		protected double m_Qsys_fr;

		/// <summary>
		/// The exchange object is created before Copie because Qm, Echange_Air and
		/// Calcul_Massique_Specifique all dereference it. Copie itself copies only scalar fields.
		/// </summary>
		public COMETH_Ventil_Specifique_Base_Souffle(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
		{
			m_Echange_Air = new COMETH_Echange_Air();
			m_Ven_State = 0;
			Copie(aBouche_Conduit);
		}

		/// <summary>
		/// Leaves every flow, duct value and index at zero and m_Ivent null until they are set
		/// through the properties or Copie.
		/// </summary>
		public COMETH_Ventil_Specifique_Base_Souffle()
		{
			m_Echange_Air = new COMETH_Echange_Air();
			m_Ven_State = 0;
		}


		public double Ratfuitevc
		{
			get { return m_Ratfuitevc; }
			set { m_Ratfuitevc = value; }
		}
		public double A_cond_souf
		{
			get { return m_A_cond_souf; }
			set { m_A_cond_souf = value; }
		}
		public double R_souf
		{
			get { return m_R_souf; }
			set { m_R_souf = value; }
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
		public double Qv_souf_fuites
		{
			get { return m_Qv_souf_fuites; }
			set { m_Qv_souf_fuites = value; }
		}
		public double Qv_souf_dep_inocc
		{
			get { return m_Qv_souf_dep_inocc; }
			set { m_Qv_souf_dep_inocc = value; }
		}
		public double Qv_souf_dep_occ
		{
			get { return m_Qv_souf_dep_occ; }
			set { m_Qv_souf_dep_occ = value; }
		}
		public double Dugd
		{
			get { return m_Dugd; }
			set { m_Dugd = value; }
		}
		public bool Is_Gen_report_Ch_h_1
		{
			get { return m_Is_Gen_report_Ch_h_1; }
			set { m_Is_Gen_report_Ch_h_1 = value; }
		}
		public bool Is_Gen_report_Fr_h_1
		{
			get { return m_Is_Gen_report_Fr_h_1; }
			set { m_Is_Gen_report_Fr_h_1 = value; }
		}
		public bool Irelance
		{
			get { return m_Irelance; }
			set { m_Irelance = value; }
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

		public double Qv_souf
		{
			get { return m_Qv_souf; }
			set { m_Qv_souf = value; }
		}
		public double Qv_souf_cond
		{
			get { return m_Qv_souf_cond; }
			set { m_Qv_souf_cond = value; }
		}
		public double Qv_modeCH_souf
		{
			get { return m_Qv_modeCH_souf; }
			set { m_Qv_modeCH_souf = value; }
		}
		public double Qv_modeCH_souf_cond
		{
			get { return m_Qv_modeCH_souf_cond; }
			set { m_Qv_modeCH_souf_cond = value; }
		}
		public double Qv_modeFR_souf
		{
			get { return m_Qv_modeFR_souf; }
			set { m_Qv_modeFR_souf = value; }
		}
		public double Qv_modeFR_souf_cond
		{
			get { return m_Qv_modeFR_souf_cond; }
			set { m_Qv_modeFR_souf_cond = value; }
		}
		/// <summary>
		/// These property names end in Souff, while their backing fields end in Souf. Both refer to
		/// the supply-air state that Calcul_Massique_Specifique reads.
		/// </summary>
		public double W_Souff
		{
			get { return m_W_Souf; }
			set { m_W_Souf = value; }
		}
		public double Rho_Souff
		{
			get { return m_Rho_Souf; }
			set { m_Rho_Souf = value; }
		}
		public double Temp_Souff
		{
			get { return m_Temp_Souf; }
			set { m_Temp_Souf = value; }
		}
		/// <summary>
		/// Goes straight to the exchange object's Qmaj. A value set here replaces the computed mass
		/// flow until Calcul_Massique_Specifique runs again.
		/// </summary>
		public double Qm
		{
			get { return m_Echange_Air.Qmaj; }
			set { m_Echange_Air.Qmaj = value; }
		}

		public IMoteur_Echange_Air Echange_Air
		{
			get { return m_Echange_Air; }
		}
		public bool IsRelieClim
		{
			get { return m_IsRelieClim; }
			set { m_IsRelieClim = value; }
		}
		/// <summary>
		/// Held only for callers: no method in this class reads or writes Qsys_ch or Qsys_fr.
		/// </summary>
		public double Qsys_ch
		{
			get { return m_Qsys_ch; }
			set { m_Qsys_ch = value; }
		}
		public double Qsys_fr
		{
			get { return m_Qsys_fr; }
			set { m_Qsys_fr = value; }
		}
		public void Copie(ICOMETH_Bouche_Conduit_Soufflage aBouche_Conduit)
		{
			// Sets the inherited index field ba so that Index and COMETH_Search.AtIndex match the
			// source. Index_Systeme_Mecanique, Index_Groupe, Ivent and the computed flows are not
			// copied and keep their earlier values.
			ba = aBouche_Conduit.Index;
			m_Ratfuitevc = aBouche_Conduit.Ratfuitevc;
			m_A_cond_souf = aBouche_Conduit.A_cond_souf;
			m_R_souf = aBouche_Conduit.R_souf;
			m_IsRelieClim = aBouche_Conduit.IsRelieClim;
			m_Qv_souf_fuites = aBouche_Conduit.Qv_souf_fuites;
			m_Qv_souf_dep_occ = aBouche_Conduit.Qv_souf_dep_occ;
			m_Qv_souf_dep_inocc = aBouche_Conduit.Qv_souf_dep_inocc;
			m_Dugd = aBouche_Conduit.Dugd;
		}
		public void Set_Type_Echange_Air(E_Type_Echange_Air aType_aj)
		{
			// The type is set only when the exchange object is the concrete COMETH_Echange_Air,
			// which both constructors create. For any other implementation the call does nothing.
			if (m_Echange_Air is COMETH_Echange_Air)
				(m_Echange_Air as COMETH_Echange_Air).Type_aj = aType_aj;
		}
		public double Calcul_Massique_Specifique()
		{
			// m_Qv_souf is set in this class only through Qv_souf, so it must be assigned before
			// the call. Example: the default m_Rho_Souf 1.2835 and m_Qv_souf 0.05 store and return
			// about 0.0642.
			m_Echange_Air.Qmaj = m_Rho_Souf * m_Qv_souf;
			// Humidity and temperature come from W_Souff and Temp_Souff, which default to 0 until
			// set. W_Int and Temp_Int are not used here.
			m_Echange_Air.Wj = m_W_Souf;
			m_Echange_Air.Taj = m_Temp_Souf;

			return m_Echange_Air.Qmaj;
		}
	}
}
