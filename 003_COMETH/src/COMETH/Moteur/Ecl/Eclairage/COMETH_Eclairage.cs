/*
 * Computes a zone's hourly artificial-lighting consumption and splits it into convective,
 * radiative and non-emitted shares, which are exposed as internal gains. The data constructor
 * copies inputs, counts bays by type, and picks once, into the Calcul_C2 delegate, the rule that
 * turns daylight illuminance into the two C2 factors. Each hour, CalculEinat must set the zone's
 * illuminance before Calcul_Cecl runs, since the C2 rules read Einat_01 or Einat_2. Calcul_Cecl
 * then combines schedule, C1, C2 and power, and refreshes the three shares. An end-hour handler
 * copies the hour's values into the output object.
 */
using Math_GARTARA;
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Baie;
using COMETH.Data.Sortie.Ecl.Data_Eclairage;
using COMETH.Moteur.Constantes;
using COMETH.Moteur.Ein.Apport_Interne;


namespace COMETH.Moteur.Ecl.Eclairage
{
    internal class COMETH_Eclairage
     : COMETH_Objet
        , I_COMETH_Apport_Interne
    {
		#region Champs

		/// <summary>
		/// Chosen once in the data constructor from volume type, bay counts and fractioning mode;
		/// each target writes m_C2_ae and m_C2_pae.
		/// </summary>
		private D_Gestion_Grad_Ecl Calcul_C2;

		private double m_Aeclnat_GrandsVol_type_1 = 0.0;
		private double m_Aeclnat_GrandsVol_type_01 = 0.0;
		private double m_Aeclnat_AutresVol = 0.0;
		private double m_Aeclnat = 0.0;

		#region Calcul des Flteqp

		private double m_Flteq_0 = 0.0;
		private double m_Flteq_1 = 0.0;
		private double m_Flteq_2 = 0.0;

		#endregion

		#region Calcul de l'Einat

		private double m_Einat = 0.0;
		private double m_Einat_01 = 0.0;
		private double m_Einat_2 = 0.0;

		#endregion
		#region Calcul de Flteqp

		private int nbBaiesGV = 0;
		private int nbBaiesGVU = 0;
		private int nbBaiesVN = 0;
		private double m_K1gv;
		private double m_K2gv;
		private double m_K3gv;
		private double m_K1gvu;
		private double m_K2gvu;
		private double m_K3gvu;
		private double m_K1vn;
		private double m_K2vn;
		private double m_K3vn;
		private double m_F_vn;
		private double m_F_gv;
		private double m_F_gvu;
		#endregion
		private double m_Pecl_tot = 0.0;
		private double m_Pecl_aux = 0.0;
		private double m_Crec_ecl_conv = 0.0;
		private double m_Crec_ecl_rad = 0.0;
		private double m_Crec_ecl_non_emis = 0.0;
		private double[] m_Einat_Type;

		#region Data Tec_Sys_Eclairage_2010

		private double[] m_Ind_Eclairage;

		#endregion

		#region Calcul du coef C1
		private double m_C1 = 0.0;
		#endregion
		#region Calcul du cefC2
		/// <summary>
		/// Kept between hours: a ratio outside 0 to 1 matches no branch in the C2 rules, so the
		/// previous hour's values are reused.
		/// </summary>
		private double m_C2_ae = 0.0;
		private double m_C2_pae = 0.0;
		#endregion
		#region Calcul de Cecl
		private double m_Alocal = 0.0;
		private double m_Rat_local = 0.0;
		private double m_Ratio_ecl_nat = 0.0;
		private double m_Cecl = 0.0;
		private double m_Fecl_c = 0.0;
		private double m_Fecl_r = 0.0;
		private double m_Fecl_ne = 0.0;
		/// <summary>
		/// Piecewise affine curve built from the input points; every C2 rule reads its result
		/// through Evaluate.
		/// </summary>
		private Math_GARTARA.COMETH_Courbe_Affine_Morceau m_CourbeC2;
		#region Constantes de Calcul_Cecl

		private const double m_FFbpu = 0.8;
		private const double m_FFplpu = 0.9;
		private const double m_FFbpu_h = 0.4;
		private const double m_FFplpu_h = 2.0 * m_FFbpu_h;

		/// <summary>
		/// En décimal Rp : réflexion plafond = 0.5 = 50%
		/// </summary>
		private const double m_Roplafond_gv = 0.5;

		/// <summary>
		/// En décimal Rs : réflexion sol = 0.2 = 20%
		/// </summary>
		private const double m_Rosol_gv = 0.2;

		/// <summary>
		/// En décimal Rm : réflexion mur = 0.5 = 50%
		/// </summary>
		private const double m_Romurs_gv = 0.5;
		/// <summary>
		/// En décimal Rms : réflexion mur sol = 0.5
		/// </summary>
		private const double m_Rmursol_gv = 0.5;

		/// <summary>
		/// En décimal Rp : réflexion plafond = 0.7 = 70%
		/// </summary> 
		private const double m_Roplafond_pv = 0.7;

		/// <summary>
		/// En décimal Rs : réflexion sol = 0.2 
		/// </summary>
		private const double m_Rosol_pv = 0.2;

		/// <summary>
		/// En décimal Rm : réflexion mur = 0.5 
		/// </summary>
		private const double m_Romurs_pv = 0.5;

		/// <summary>
		/// En décimal Rms : réflexion mur sol = 2.5
		/// </summary>
		private const double m_Rmursol_pv = 2.5;

		private const double m_RgrAAT = 4.5;


		#endregion
		#endregion
		#endregion
		#region Propriétés
		public double Flteq_0
		{
			get
			{
				return m_Flteq_0;
			}
			set
			{
				m_Flteq_0 = value;
			}
		}

		public double Flteq_1
		{
			get
			{
				return m_Flteq_1;
			}
			set
			{
				m_Flteq_1 = value;
			}
		}

		public double Flteq_2
		{
			get
			{
				return m_Flteq_2;
			}
			set
			{
				m_Flteq_2 = value;
			}
		}

		public double Einat
		{
			get
			{
				return m_Einat;
			}
			set
			{
				m_Einat = value;
			}
		}

		public double Einat_01
		{
			get
			{
				return m_Einat_01;
			}
			set
			{
				m_Einat_01 = value;
			}
		}

		public double Einat_2
		{
			get
			{
				return m_Einat_2;
			}
			set
			{
				m_Einat_2 = value;
			}
		}
		public double K1gv { get => m_K1gv; set => m_K1gv = value; }
		public double K2gv { get => m_K2gv; set => m_K2gv = value; }
		public double K3gv { get => m_K3gv; set => m_K3gv = value; }
		public double K1gvu { get => m_K1gvu; set => m_K1gvu = value; }
		public double K2gvu { get => m_K2gvu; set => m_K2gvu = value; }
		public double K3gvu { get => m_K3gvu; set => m_K3gvu = value; }
		public double K1vn { get => m_K1vn; set => m_K1vn = value; }
		public double K2vn { get => m_K2vn; set => m_K2vn = value; }
		public double K3vn { get => m_K3vn; set => m_K3vn = value; }
		public double F_vn { get => m_F_vn; set => m_F_vn = value; }
		public double F_gv { get => m_F_gv; set => m_F_gv = value; }
		public double F_gvu { get => m_F_gvu; set => m_F_gvu = value; }
		public double[] Ind_Eclairage { get => m_Ind_Eclairage; }

		internal double Crec_ecl_conv { get => m_Crec_ecl_conv; }
		internal double Crec_ecl_rad { get => m_Crec_ecl_rad; }
		internal double Crec_ecl_non_emis { get => m_Crec_ecl_non_emis; }
		internal double Alocal { get => m_Alocal; }
		public double Rat_local
		{
			get
			{
				return m_Rat_local;
			}

			set
			{
				m_Rat_local = value;
			}
		}
		internal double Ratio_ecl_nat { get => m_Ratio_ecl_nat; set => m_Ratio_ecl_nat = value; }
		public double Cecl
		{
			get
			{
				return m_Cecl;
			}
			set
			{
				m_Cecl = value;
			}
		}

		public double Fecl_r
		{
			get
			{
				return m_Fecl_r;
			}
			set
			{
				m_Fecl_r = value;
			}
		}

		public double Fecl_c
		{
			get
			{
				return m_Fecl_c;
			}
			set
			{
				m_Fecl_c = value;
			}
		}

		public double Fecl_ne
		{
			get
			{
				return m_Fecl_ne;
			}
			set
			{
				m_Fecl_ne = value;
			}
		}
		public List<E_Type_Baie> Types_baies { get => m_Types_baies; set => m_Types_baies = value; }
		public E_Type_volume Type_volume { get => m_Type_volume; set => m_Type_volume = value; }
		public COMETH_Data_Sortie_Eclairage Data_Sortie_Eclairage { get => m_Data_Sortie_Eclairage; set => m_Data_Sortie_Eclairage = value; }
		#region InterfaceApport interne

		/// <summary>
		/// The general and process convective properties return the same lighting share, while the
		/// occupancy properties return zero, so lighting counts only on the process side; the
		/// non-emitted share is not exposed here.
		/// </summary>
		public double Phi_Int_Conv
		{
			get
			{
				return m_Fecl_c;
			}
		}

		public double Phi_Int_Rad
		{
			get
			{
				return m_Fecl_r;
			}
		}

		public double Phi_Int_Conv_Occ
		{
			get
			{
				return 0.0;
			}
		}

		public double Phi_Int_Rad_Occ
		{
			get
			{
				return 0.0;
			}
		}

		public double Omega_Int_Occ
		{
			get
			{
				return 0.0;
			}
		}

		public double Phi_Int_Conv_Proc
		{
			get
			{
				return m_Fecl_c;
			}
		}

		public double Phi_Int_Rad_Proc
		{
			get
			{
				return m_Fecl_r;
			}
		}

		public double Omega_Int_Proc
		{
			get
			{
				return 0.0;
			}
		}
		private List<E_Type_Baie> m_Types_baies;
		private E_Type_volume m_Type_volume;
		private COMETH_Data_Sortie_Eclairage m_Data_Sortie_Eclairage;
		#endregion

		#endregion


		#region Constructeurs

		/// <summary>
		/// Fills only the K coefficients and the three weighted sums; it sets no C2 rule, schedule
		/// or end-hour handler, so Calcul_Cecl cannot run on an instance built this way. aFlt needs
		/// at least three rows and three columns: column 0 feeds F_gv, column 1 F_gvu and column 2
		/// F_vn, and row i is weighted by the i-th K.
		/// </summary>
		public COMETH_Eclairage(double[,] aFlt)
		{
			CalculK1VN();
			CalculK2VN();
			CalculK3VN();
			CalculK1GV();
			CalculK2GV();
			CalculK3GV();
			CalculK1GVU();
			CalculK2GVU();
			CalculK3GVU();

			// With column 2 all ones, F_vn = 0.0407 + 0.6033 + 0.7023, about 1.346.
			F_vn = K1vn * aFlt[0, 2] + this.m_K2vn * aFlt[1, 2] + this.m_K3vn * aFlt[2, 2];
			F_gv = K1gv * aFlt[0, 0] + K2gv * aFlt[1, 0] + K3gv * aFlt[2, 0];
			F_gvu = K1gvu * aFlt[0, 1] + K2gvu * aFlt[1, 1] + this.m_K3gvu * aFlt[2, 1];
		}
		public COMETH_Eclairage(ICOMETH_Eclairage aEclairage, COMETH_Data_Sortie_Eclairage aData_Sortie_Eclairage, COMETH_Baie_Collection m_Baie_Collection)
		{
			Copy(aEclairage);
			CopyBaies(m_Baie_Collection);
			CalculeDesNBBaies(m_Baie_Collection);
			m_CourbeC2 = new COMETH_Courbe_Affine_Morceau(aEclairage.Points_Courbe_C2, new bool[] { true });
			// Needs m_Alocal and m_Ratio_ecl_nat, so it has to follow Copy.
			Calcul_Aeclnat_baie(m_Types_baies);

			// The first three branches cover every Type_01 case: any GVU bay selects the GVU rule.
			// GV bays without GVU select by fractioning mode. No GV or GVU bay at all falls back
			// to the non-fractioned GV rule.
			if (Type_volume == E_Type_volume.Type_01 && nbBaiesGVU > 0)
			{
				Calcul_C2 = Calcul_C2__Grand_Volume_GVU;

			}
			else if (Type_volume == E_Type_volume.Type_01 && (nbBaiesGV > 0 && nbBaiesGVU == 0))
			{
				// Any mode other than Non_fractionne selects the fractioned rule here.
				if (aEclairage.Nb_Gest_Ecl == E_Fr_Grad_ecl.Non_fractionne)
				{
					Calcul_C2 = Calcul_C2_Gestion_non_fractionnee_Grand_Volume_GV;
				}
				else
					Calcul_C2 = Calcul_C2_Gestion_fractionnee_Grand_Volume_GV;

			}
			else if ((Type_volume == E_Type_volume.Type_01 && nbBaiesGV == 0 && nbBaiesGVU == 0))
			{
				Calcul_C2 = Calcul_C2_Gestion_non_fractionnee_Grand_Volume_GV;
			}
			else if (Type_volume == E_Type_volume.Type_1)
			{
				// Type_1 assigns a rule only for Non_fractionne or Fractionne; any other mode
				// leaves Calcul_C2 unassigned.
				if (aEclairage.Nb_Gest_Ecl == E_Fr_Grad_ecl.Non_fractionne)
				{
					Calcul_C2 = Calcul_C2_Gestion_non_fractionnee_Autres_Volumes;

				}
				if (aEclairage.Nb_Gest_Ecl == E_Fr_Grad_ecl.Fractionne)
				{
					Calcul_C2 = Calcul_C2_Gestion_fractionnee_Autres_Volumes;

				}
			}
			else
			{
				// Reached for every volume type other than Type_01 and Type_1.
				throw new NotSupportedException("Ce mode de fractionnement de l'éclairage n'est pas géré");

			}

			// The handler is registered before the output object is stored; it only reads that
			// object when the event fires.
			Cadenceur.OnEndHour += Injecte_Data_Sortie;
			m_Data_Sortie_Eclairage = aData_Sortie_Eclairage;
		}


		#endregion Constructeurs
		#region Methodes
		/// <summary>
		/// Calcul de l'Einat pour la zone de calcul corespondante
		/// </summary>
		/// <param name="aAeclNat2">Area d'éclairement naturel des Baies Commune des Grand et Petit Volume </param>
		/// <param name="aAeclNat01">Area d'éclairement naturel des Baies de Grand Volume </param>
		/// <param name="aEinatVN_grp">Einat des baies communes des Grand et Petit Volume</param>
		/// <param name="aEinat_GV_GVU">Einat des baies de Grand Volume </param>
		public void CalculEinat(double aAeclNat2, double aAeclNat01, double aEinatVN_grp, double aEinat_GV_GVU)
		{
			// Scales the grouped illuminance by this zone's share of the daylit area: ratio 0.4,
			// area 2 and grouped value 500 give 0.4 / 2 × 500 = 100. A zero area yields infinity
			// or NaN under double division, and volume types other than Type_1 and Type_01 leave
			// Einat unchanged.
			if (Type_volume == E_Type_volume.Type_1)
			{
				Einat_2 = Ratio_ecl_nat / aAeclNat2 * aEinatVN_grp;
				Einat = Einat_2;
			}
			if (Type_volume == E_Type_volume.Type_01)
			{
				Einat_01 = Ratio_ecl_nat / aAeclNat01 * aEinat_GV_GVU;
				Einat = Einat_01;
			}
		}

		private void Copy(ICOMETH_Eclairage aEclairage)
		{
			ba = aEclairage.Index;
			m_Pecl_tot = aEclairage.Pecl_tot;
			m_Pecl_aux = aEclairage.Pecl_aux;
			m_Crec_ecl_conv = aEclairage.Crec_ecl_conv;
			m_Crec_ecl_rad = aEclairage.Crec_ecl_rad;
			m_Crec_ecl_non_emis = aEclairage.Crec_ecl_non_emis;
			m_C1 = aEclairage.C1;
			m_Alocal = aEclairage.Alocal;
			m_Rat_local = aEclairage.Rat_local;
			m_Ratio_ecl_nat = aEclairage.Ratio_ecl_nat;
			// Keeps a reference to the caller's hourly schedule array, indexed later by the
			// simulation hour.
			m_Ind_Eclairage = aEclairage.Ind_Eclairage;
			m_Type_volume = aEclairage.Type_volume;

		}
		private void CopyBaies(COMETH_Baie_Collection m_Baie_Collection)
		{
			m_Types_baies = new List<E_Type_Baie>();

			foreach (COMETH_Baie b in m_Baie_Collection)
			{
				m_Types_baies.Add(b.Type_Baie);
			}
		}

		private void CalculeDesNBBaies(COMETH_Baie_Collection m_Baie_Collection)
		{
			// Counters start at zero from their initialisers and are incremented only here; types
			// other than GV, GVU and VN are not counted.
			foreach (COMETH_Baie b in m_Baie_Collection)
			{
				if (b.Type_Baie == E_Type_Baie.GV)
					nbBaiesGV++;
				else if (b.Type_Baie == E_Type_Baie.GVU)
					nbBaiesGVU++;
				else if (b.Type_Baie == E_Type_Baie.VN)
					nbBaiesVN++;
			}
		}
		#region K1 ->K3
		#region Grand Volume
		/// <summary>
		/// Fixed weights; the constructor over aFlt calls all nine setters before forming the sums.
		/// </summary>
		private void CalculK1VN()
		{
			K1vn = 0.040661938534278956;
		}

		private void CalculK2VN()
		{
			K2vn = 0.603309692671394800;
		}

		private void CalculK3VN()
		{

			K3vn = 0.70231678486997635;
		}
		#endregion
		#region Grand Volume Galerie
		private void CalculK1GV()
		{

			K1gv = 0.02724014336917563;
		}

		private void CalculK2GV()
		{

			K2gv = 0.536200716845878100;
		}

		private void CalculK3GV()
		{

			K3gv = 0.46810035842293907;

		}
		#endregion
		#region Grand Volume Galerie en U
		private void CalculK1GVU()
		{

			K1gvu = 0.02724014336917563;
		}

		private void CalculK2GVU()
		{
			K2gvu = 0.936200716845878100;
		}

		private void CalculK3GVU()
		{

			K3gvu = 0.518100358422939100;

		}
		#endregion
		#endregion
		#region calcul de Cecl
		/// <summary>
		/// Fecl_tot est calcul puis injecter dans la fonction apport_Interne au moment de calcul d'apport Interne des trois zones 
		/// </summary>
		internal double Calcul_Cecl()
		{
			// Calls the overload with Einat; the C2 rules themselves read Einat_01 or Einat_2,
			// which CalculEinat fills.
			m_Cecl = 0.0;
			m_Cecl = Calcul_Cecl(Einat);
			return m_Cecl;
		}
		#endregion

		#region Calcul du Coefficient C2
		/// <summary>
		/// Calcul de Aeclnat proprement dit
		/// </summary>
		/// <param name="t_b">types des baies</param>
		internal void Calcul_Aeclnat_baie(List<E_Type_Baie> t_b)
		{

			// Daylit area as local area times daylight ratio: 100 m² at 0.3 gives 30.
			m_Aeclnat = m_Alocal * Ratio_ecl_nat;
		}


		internal double Calcul_Taux_Aeclnat()
		{
			double res = m_Aeclnat_GrandsVol_type_01 + m_Aeclnat_GrandsVol_type_1 + m_Aeclnat_AutresVol;
			return res;
		}

		internal double Calcul_Taux_Fond_local()
		{
			// Share of the local area outside daylight: Rat_local 0.6 with ratio 0.25 gives 0.6 ×
			// 0.75 = 0.45.
			return Rat_local * (1 - Ratio_ecl_nat);
		}

		internal double Calcul_Aeclnat(COMETH_Baie_Collection m_Baie_Collection)
		{
			// Same product as Calcul_Aeclnat_baie, returned without being stored.
			var b = m_Alocal * m_Ratio_ecl_nat;
			return b;
		}

		/// <summary>
		/// Ce calcul vas être appélé dans le Calcul_Cecl, pour calculer le l'état C2_ae en fonction du Ratio_ecl_nat
		/// </summary>
		void Calcul_C2_Gestion_non_fractionnee_Autres_Volumes()
		{
			// Thresholds reuse the constants m_Roplafond_pv (0.7) and m_Rmursol_pv (2.5). The
			// multiplier on Einat_2 is 0 at ratio 0.2, 0.25 at 0.7 from both formulas and 1 at
			// ratio 1, so the curve argument rises continuously. With Einat_2 at 500 and ratio 0.8
			// it is 500 × 0.5 = 250. Ratio 0 forces both factors to 1.
			if (m_Ratio_ecl_nat == 0)
			{

				m_C2_ae = 1.0;
				m_C2_pae = 1.0;
			}

			else if (m_Roplafond_pv < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 1)
			{
				///HSR(gestion l'éclairage artificiel) = E_inat * (Rms * Ratio_eclairement_naturelle - 1.5)
				m_C2_pae = m_CourbeC2.Evaluate(Einat_2 * (m_Rmursol_pv * m_Ratio_ecl_nat - 1.5));
				m_C2_ae = m_C2_pae;
			}
			else if (0.2 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= m_Roplafond_pv)
			{
				///HSR(gestion éclairage artificiel ) = E_inat * (0.5 * Ratio_eclairement_naturelle - 0.1)
				m_C2_pae = m_CourbeC2.Evaluate(Einat_2 * (0.5 * m_Ratio_ecl_nat - 0.1));
				m_C2_ae = m_C2_pae;
			}
			else if (0 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 0.2)
			{
				///HSR(gestion éclairage artificiel) = 0
				m_C2_ae = m_CourbeC2.Evaluate(0);
				m_C2_pae = m_C2_ae;
			}

		}

		void Calcul_C2_Gestion_fractionnee_Autres_Volumes()
		{
			if (m_Ratio_ecl_nat == 0)
			{

				m_C2_ae = 1.0;
				m_C2_pae = 1.0;
			}

			else if (m_Roplafond_pv < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 1)
			{
				///HSR(gestion l'éclairage artificiel) = E_inat * (Rms * Ratio_eclairement_naturelle - 1.5)
				m_C2_ae = m_CourbeC2.Evaluate(Einat_2);
				m_C2_pae = m_CourbeC2.Evaluate(Einat_2 * (m_Rmursol_pv * m_Ratio_ecl_nat - 1.5));
			}
			else if (0.2 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= m_Roplafond_pv)
			{
				///HSR(gestion éclairage artificiel ) = E_inat * (0.5 * Ratio_eclairement_naturelle - 0.1)
				m_C2_ae = m_CourbeC2.Evaluate(Einat_2);
				m_C2_pae = m_CourbeC2.Evaluate(Einat_2 * (0.5 * m_Ratio_ecl_nat - 0.1));
			}
			else if (0 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 0.2)
			{
				///HSR(gestion éclairage artificiel) = 0
				m_C2_ae = m_CourbeC2.Evaluate(Einat_2);
				m_C2_pae = m_CourbeC2.Evaluate(0);
			}

		}

		/// <summary>
		/// Same bands as the Autres_Volumes rule but driven by Einat_01, the value CalculEinat sets
		/// for Type_01.
		/// </summary>
		void Calcul_C2_Gestion_non_fractionnee_Grand_Volume_GV()
		{
			if (m_Ratio_ecl_nat == 0)
			{

				m_C2_ae = 1.0;
				m_C2_pae = 1.0;
			}

			else if (m_Roplafond_pv < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 1)
			{
				///HSR(gestion l'éclairage artificiel) = E_inat * (Rms * Ratio_éclairement_naturelle - 1.5)
				m_C2_pae = m_CourbeC2.Evaluate(Einat_01 * (m_Rmursol_pv * m_Ratio_ecl_nat - 1.5));
				m_C2_ae = m_C2_pae;
			}
			else if (0.2 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= m_Roplafond_pv)
			{
				///HSR(gestion éclairage artificiel) = E_inat * (0.5 * Ratio_éclairement_naturelle - 0.1)
				m_C2_pae = m_CourbeC2.Evaluate(Einat_01 * (0.5 * m_Ratio_ecl_nat - 0.1));
				m_C2_ae = m_C2_pae;
			}
			else if (0 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 0.2)
			{
				///HSR(gestion éclairage artificiel) = 0
				m_C2_ae = m_CourbeC2.Evaluate(0);
				m_C2_pae = m_C2_ae;
			}
		}
		/// <summary>
		/// Fractioned counterpart on Einat_01: C2_ae always takes the curve at full Einat_01.
		/// </summary>
		void Calcul_C2_Gestion_fractionnee_Grand_Volume_GV()
		{
			if (m_Ratio_ecl_nat == 0)
			{

				m_C2_ae = 1.0;
				m_C2_pae = 1.0;
			}

			else if (m_Roplafond_pv < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 1)
			{
				///HSR(gestion l'éclairage artificiel) = E_inat * (Rms * Ratio_éclairement_naturelle - 1.5)
				m_C2_ae = m_CourbeC2.Evaluate(Einat_01);
				m_C2_pae = m_CourbeC2.Evaluate(Einat_01 * (m_Rmursol_pv * m_Ratio_ecl_nat - 1.5));
			}
			else if (0.2 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= m_Roplafond_pv)
			{
				///HSR(gestion éclairage artificiel) = E_inat * (0.5 * Ratio_éclairement_naturelle - 0.1)
				m_C2_ae = m_CourbeC2.Evaluate(Einat_01);
				m_C2_pae = m_CourbeC2.Evaluate(Einat_01 * (0.5 * m_Ratio_ecl_nat - 0.1));
			}
			else if (0 < m_Ratio_ecl_nat && m_Ratio_ecl_nat <= 0.2)
			{
				///HSR(gestion éclairage artificiel) = 0
				m_C2_ae = m_CourbeC2.Evaluate(Einat_01);
				m_C2_pae = m_CourbeC2.Evaluate(0);
			}

		}
		void Calcul_C2__Grand_Volume_GVU()
		{
			// Also overwrites Einat with Einat_01 and skips the daylight-ratio bands, so both
			// factors take the curve at full illuminance.
			Einat = Einat_01;
			m_C2_pae = m_CourbeC2.Evaluate(Einat);
			m_C2_ae = m_C2_pae;
		}

		#endregion
		public double Calcul_Cecl(double aEinat)
		{
			// The schedule is indexed by the current simulation hour, so the array must be at
			// least as long as the simulated hours.
			var a = m_Ind_Eclairage[Cadenceur.T_Simul.Valeur];
			// Must run before e is formed, because it refreshes m_C2_ae and m_C2_pae for this
			// hour.
			Calcul_C2();

			//Calcul de l'éclairage global du local à une certaine heure de la journée
			var b = m_C1 * a;
			var e = (m_Ratio_ecl_nat * m_C2_ae + (1 - m_Ratio_ecl_nat) * m_C2_pae);
			var d = m_Pecl_tot * b * e;
			// Pecl_tot 10, C1 1, schedule 1, ratio 0.5, C2_ae 0.2 and C2_pae 0.6 give e = 0.4 and
			// d = 4. With Pecl_aux 1 the maximum is 4, and Alocal 100 gives Cecl 400, so Pecl_aux
			// sets a floor per unit area.
			m_Cecl = Math.Max(d, m_Pecl_aux) * m_Alocal;


			// Refreshes the three shares so the internal-gain properties match the new Cecl.
			Calcul_Apports_recuperables();
			return m_Cecl;

		}

		public void Calcul_Apports_recuperables()
		{

			// Each share is its coefficient times Cecl; this code does not require the three
			// coefficients to sum to 1.
			m_Fecl_c = m_Crec_ecl_conv * m_Cecl;
			m_Fecl_r = m_Crec_ecl_rad * m_Cecl;
			m_Fecl_ne = m_Crec_ecl_non_emis * m_Cecl;
		}

		private void Injecte_Data_Sortie(object sender, EventArgs e)
		{

			int H = Cadenceur.T_Simul.Valeur;
			// Einat is added to whatever the hour slot already holds, while the other outputs are
			// overwritten. With a shared output object, the Einat values add up and the last
			// writer's other values remain.
			m_Data_Sortie_Eclairage.O_Einat[H] += Einat;
			m_Data_Sortie_Eclairage.O_C2_ae[H] = m_C2_ae;
			m_Data_Sortie_Eclairage.O_C2_pae[H] = m_C2_pae;
			m_Data_Sortie_Eclairage.O_Crec_ecl_conv[H] = m_Crec_ecl_conv;
			m_Data_Sortie_Eclairage.O_Crec_ecl_non_emis[H] = m_Crec_ecl_non_emis;
			m_Data_Sortie_Eclairage.O_Crec_ecl_rad[H] = m_Crec_ecl_rad;
		}

		#endregion Méthodes
		/// <summary>
		/// Signature of the parameterless C2 rules assigned to Calcul_C2.
		/// </summary>
		private delegate void D_Gestion_Grad_Ecl();
    }
}
