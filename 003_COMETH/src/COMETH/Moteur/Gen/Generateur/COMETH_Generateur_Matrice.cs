/*
 * Simulates a generator whose performance is given by characteristic matrices, producing heating,
 * cooling or hot-water results for each call. Each Run_* call resets per-call values and locates
 * the matrix rows that bracket the upstream and downstream temperatures. It then bilinearly
 * interpolates the eight input matrices into the working matrix m_Val_Mat and places the demand on
 * that matrix's load columns. Finally it computes running or standby values for the service and
 * scales them by Data.Rdim into outputs and totals. The row-location and standby routines are
 * picked once in the constructor through delegates, from the counts of temperature points and the
 * generator type code. State carries from call to call through m_Id_a_fonctionne_h_1, m_Qp0_prev
 * and the hourly saved hot-water ratio, which the combustion standby routines read.
 */
using System;
using System.Collections.Generic;
using System.Linq;




using COMETH.Data.Entree;


using COMETH.Data;


using COMETH.Data.Entree.Gen.Data_Generateur;


using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur
{
	/// <summary>
	/// One instance serves heating, cooling and hot water. The three Run_* entry points share the
	/// same working matrix and per-call fields, so each call rebuilds them before use.
	/// </summary>
	class COMETH_Generateur_Matrice : COMETH_Generateur_Thermodynamique_MonoPoste
	,IMoteur_Service_Chauffage,IMoteur_Service_Refroidissement,IMoteur_Service_ECS
	{
		#region Variables privees
		/// <summary>
		/// Nominal power, returned by all three Pn_Gen_* properties. Reperage_Point_Fonctionnement
		/// divides by it to turn a power into a load column.
		/// </summary>
		protected double m_Pn_Gen;
		/// <summary>
		/// Count of downstream temperature points. The input matrices hold one row per
		/// upstream/downstream pair, with the downstream index varying fastest, so this is the row
		/// stride for each upstream point.
		/// </summary>
		private int m_Nb_Theta_Aval;
		/// <summary>
		/// Input matrices from the data object, rows indexed by temperature pair.
		/// Generation_Matrice_Huit_Lignes reads columns 0 to 43 of each.
		/// </summary>
		private double[,] m_ValMat_Pfou;
		private double[,] m_ValMat_Pabs;
		private double[,] m_ValMat_Rendement;
		private double[,] m_ValMat_Pthrecamont;
		private double[,] m_ValMat_Pthrecamb;
		private double[,] m_ValMat_Paux;
		private double[,] m_ValMat_Pelecfou;
		private double[,] m_ValMat_Pthrecmot;
		/// <summary>
		/// Factor applied to auxiliary energy both in the consumption totals and in the recoverable
		/// heat m_Phi_vc.
		/// </summary>
		private double m_Id_com_pertes_caux;
		private RE2020.Extensions.E_Generateur m_Type_Generateur;
		/// <summary>
		/// Working matrix rebuilt on each call. Row k is the temperature-interpolated copy of the
		/// k-th input matrix, in the order used by Calcul_Carac_Fonct_Temp_Amont_Aval (0 Pfou, 1
		/// Pabs, 2 Rendement, 3 Pthrecamont, 4 Pthrecamb, 5 Paux, 6 Pelecfou, 7 Pthrecmot). Column
		/// 2 is read as maximum power and as full-load values, column 3 by the standby routines,
		/// and later columns as load points.
		/// </summary>
		private double[,] m_Val_Mat;
		/// <summary>
		/// Power supplied per unit of Data.Rdim. It is capped at m_Pmax and is zero when there is
		/// no demand.
		/// </summary>
		private double m_Qfouact;
		/// <summary>
		/// Recoverable loss of the last call that ran, recorded for combustion types only and
		/// reused by their standby routines on later calls.
		/// </summary>
		protected double m_Qp0_prev;
		#endregion 

		#region constructeur et destructeur


		public COMETH_Generateur_Matrice(COMETH_Data_Generateur_Generique_Matrice aGenerateur, COMETH.Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen
																			, int aId_raccord_gnr  // Id du raccordement a la source systeme : 0=Pas raccordé, 1 = raccordé
												  ) : base(aGenerateur,aData_Sortie_Generateur,  aPos_Gen, aId_raccord_gnr)
		{
			// One consumption accumulator per service. Each Run_* adds to its own and hands it to
			// the output for the current time step.
			Q_Cef_Ch = new RT_Consommations_Energies();
			Q_Cef_Fr = new RT_Consommations_Energies();
			Q_Cef_Ecs = new RT_Consommations_Energies();


			// Eight rows, one per input matrix, by 44 columns to match the input matrices.
			m_Val_Mat = new double[8, 44];
			Copy(aGenerateur);
			// With zero or one upstream point the count is forced to 1, so only the first block of
			// matrix rows is ever read.
			if (m_Nb_Theta_Amont_Lu == 0)
			{ 
				m_Nb_Theta_Amont = 1;
				Reperage_Lignes_Theta_Amont = this.Calcul_Theta_Amont_0_source_amont;
			}
			else if (m_Nb_Theta_Amont_Lu == 1)
			{ 
				m_Nb_Theta_Amont = 1;
				Reperage_Lignes_Theta_Amont = this.Calcul_Theta_Amont_1_source_amont;
			}
			else
			{
				m_Nb_Theta_Amont = m_Nb_Theta_Amont_Lu;
				Reperage_Lignes_Theta_Amont = this.Calcul_Theta_Amont_2_et_plus_sources_amonts;
			}
			// Any count other than 1 takes the bracketing search, which needs Val_Temp_Aval to
			// hold at least m_Nb_Theta_Aval values.
			if (m_Nb_Theta_Aval == 1)
			{ 
				Reperage_Lignes_Theta_Aval = this.Calcul_Theta_Aval_1_source_aval;
			}
			else
			{ 
				Reperage_Lignes_Theta_Aval = this.Calcul_Theta_Aval_2_et_plus_sources_aval;
			}

			// && binds tighter than ||, so the combustion routines are chosen for type codes 100
			// to 499 and for 700. Every other code gets the non-combustion standby routines, which
			// leave m_Qp0_prev untouched.
			if((int)aGenerateur.Id_type >= 100 &&
				(int)aGenerateur.Id_type <= 499 || (int)aGenerateur.Id_type == 700)
			{ 
				Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret = this.Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret_Generateur_Combustion;
				Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret = this.Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret_Generateur_Combustion;
				Calcul_Qp0_Prev = this.Calcul_Qp0_Prev_Combustion;
			}
			else
			{
				Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret = this.Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret_Generateur_Autre_Que_Combustion;
				Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret = this.Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret_Generateur_Autre_Que_Combustion;
				Calcul_Qp0_Prev = this.Calcul_Qp0_Prev_Autre_Que_Combustion;
				
			}
		}


		

		#endregion

		#region Proprietes

		/// <summary>
		/// All three nominal powers are the same value, since one machine serves every service.
		/// </summary>
		public double Pn_Gen_Ch
		{ get { return m_Pn_Gen; } }

		public List<double> parameters { get; set; }

		public double Pn_Gen_Fr
		{ get { return m_Pn_Gen; } }

		public double Pn_Gen_Ecs
		{ get { return m_Pn_Gen; } }

		public int		Nb_Temp_Aval
		{
			get { return m_Nb_Theta_Aval; }
			set { m_Nb_Theta_Aval = value; }
		}

		public double[]	Val_Temp_Aval
		{
			get { return m_Val_Theta_Aval; }
			set { m_Val_Theta_Aval = value; }
		}

		public double[,] ValMat_Pfou
		{
			get { return m_ValMat_Pfou; }
			set { m_ValMat_Pfou = value; }
		}

		public double[,] ValMat_Pabs
		{
			get { return m_ValMat_Pabs; }
			set { m_ValMat_Pabs = value; }
		}

		public double[,] ValMat_Rendement
		{
			get { return m_ValMat_Rendement; }
			set { m_ValMat_Rendement = value; }
		}

		public double[,] ValMat_Pthrecamont
		{
			get { return m_ValMat_Pthrecamont; }
			set { m_ValMat_Pthrecamont = value; }
		}

		public double[,] ValMat_Pthrecamb
		{
			get { return m_ValMat_Pthrecamb; }
			set { m_ValMat_Pthrecamb = value; }
		}

		public double[,] ValMat_Paux
		{
			get { return m_ValMat_Paux; }
			set { m_ValMat_Paux = value; }
		}

		public double[,] ValMat_Pelecfou
		{
			get { return m_ValMat_Pelecfou; }
			set { m_ValMat_Pelecfou = value; }
		}

		public double[,] ValMat_Pthrecmot
		{
			get { return m_ValMat_Pthrecmot; }
			set { m_ValMat_Pthrecmot = value; }
		}

		public RE2020.Extensions.E_Generateur	Type_Generateur
		{
			get { return m_Type_Generateur; }
			set { m_Type_Generateur = value; }
		}

		public RT_Consommations_Energies	Q_Cef_Ch	{ get; private set; }

		public RT_Consommations_Energies Q_Cef_Fr { get; private set; }

		public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

		/// <summary>
		/// Auxiliary power per unit of Data.Rdim from the last call, before scaling.
		/// </summary>
		public double Pauxact { get { return m_Wauxact; } }

		public double Id_com_pertes_caux
		{
			get { return m_Id_com_pertes_caux; }
		}
		#endregion

		#region m√©thodes Privees

		/// <summary>
		/// Takes the downstream grid, the eight matrices, the loss-attribution factor and the
		/// nominal power from the input data.
		/// </summary>
		private void Copy(COMETH_Data_Generateur_Generique_Matrice aGenerateur)
		{	 
			m_Id_Fl_Aval				= aGenerateur.Id_Fl_Aval;
			m_Nb_Theta_Aval				= aGenerateur.Nb_Temp_Aval;
			m_Val_Theta_Aval			= aGenerateur.Val_Temp_Aval;
			m_ValMat_Pabs				= aGenerateur.ValMat_Pabs;
			m_ValMat_Paux				= aGenerateur.ValMat_Paux;
			m_ValMat_Pelecfou			= aGenerateur.ValMat_Pelecfou;
			m_ValMat_Pfou				= aGenerateur.ValMat_Pfou;
			m_ValMat_Pthrecamb			= aGenerateur.ValMat_Pthrecamb;
			m_ValMat_Pthrecamont		= aGenerateur.ValMat_Pthrecamont;
			m_ValMat_Pthrecmot			= aGenerateur.ValMat_Pthrecmot;
			m_ValMat_Rendement			= aGenerateur.ValMat_Rendement;
			m_Id_com_pertes_caux		= aGenerateur.Id_com_pertes_caux;
			m_Pn_Gen					= aGenerateur.Pn_Gen;

		}

		/// <summary>
		///  on save les variables de l'heure precedente pour les generateur a combustion
		/// </summary>
		protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
		{
			// Saves this hour's hot-water running fraction, which the connected-combustion standby
			// routines read in the next hour. It also adds the last recoverable loss into
			// m_Pthrecact before the base class handles the hour change.
			m_Rat_Fonct_ECS_h_1		= m_Rat_Fonct_ECS;
			m_Pthrecact += m_Phi_threcact;
			base.COMETH_Generateur_OnNewHour(sender, e);
		}
		#endregion 

		#region Methodes privees
		// cas du reperage des lignes de matrice en fonction des la ligne Theta amont

		private void Calcul_Theta_Amont_0_source_amont()
		{ 
			// With no upstream grid, both indices point at the first block and Theta_amont is set
			// to 0.5 between bounds 0 and 1. Since corners 11 and 21 then come from the same row,
			// the upstream weight cancels and only the downstream interpolation matters.
			m_Nb_Theta_Amont = 1;
			m_I_Theta_Am_1	 = 1;
			m_I_Theta_Am_2	 = 1;
			m_Theta_Am_1	 = 0;
			m_Theta_Am_2	 = m_Theta_Am_1 + 1;
			m_Theta_amont	 = 0.5;
		}

		//pas de m√©thode equivalente dans la base de code
		// gestion du cas sans acces aux valeurs de temeperature / si nb_Theta_Amont = 1
		private void Calcul_Theta_Amont_1_source_amont()
		{ 
			// One upstream point: the bounds are Val[0] and Val[0]+1 and Theta_amont is forced to
			// 0.5, so the coefficient is 0.5 - Val[0] and may fall outside 0..1. Both indices are
			// 1, so P11 equals P21, P12 equals P22, and that coefficient drops out.
			m_Nb_Theta_Amont = 1;
			m_I_Theta_Am_1	 = 1;
			m_I_Theta_Am_2	 = 1;
			m_Theta_Am_1	 = m_Val_Theta_Amont[0];
			m_Theta_Am_2	 = m_Theta_Am_1 + 1;
			m_Theta_amont	 = 0.5;
		}

		// m√©thode equivalente dans la base de code : COMETH_Methodes_Utiles::Reperage_ligne_Matrice_2_et_plus_sources_amont
		// -------------------------------------------------------------------------------------------------------------
		// indices de lignes de matrice pour temperature amont
		private void Calcul_Theta_Amont_2_et_plus_sources_amonts()
		{
			m_Nb_Theta_Amont = m_Nb_Theta_Amont_Lu;
			// Below the grid, both indices are 1 and Theta_Am_1 is the temperature itself, so the
			// coefficient is 0 and the first grid values are used without extrapolation. Above the
			// grid mirrors this, with coefficient 1 on the last point.
			if (m_Theta_amont < m_Val_Theta_Amont[0])
			{	
				m_I_Theta_Am_1 = 1;
				m_I_Theta_Am_2 = 1;
				m_Theta_Am_1 = m_Theta_amont;
				m_Theta_Am_2 = m_Val_Theta_Amont[0];
			}
			else if (m_Theta_amont > m_Val_Theta_Amont[m_Nb_Theta_Amont - 1])
			{
				m_I_Theta_Am_1 = m_Nb_Theta_Amont;
				m_I_Theta_Am_2 = m_Nb_Theta_Amont;
				m_Theta_Am_1 = m_Val_Theta_Amont[m_Nb_Theta_Amont - 1];
				m_Theta_Am_2 = m_Theta_amont;
			}
			else
			{
				// Indices are 1-based while the array is 0-based. Example with grid {30, 40, 50}
				// and 45: i=2 fails because 45 > 40, and i=3 gives indices 2 and 3, bounds 40 and
				// 50, and later a coefficient of 0.5. Two equal neighbouring grid values would
				// make the bound difference zero.
				for (var i = 2; i <= m_Nb_Theta_Amont; i++)
				{
					if (m_Theta_amont <= m_Val_Theta_Amont[i - 1])
					{
						m_I_Theta_Am_1 = i - 1;
						m_I_Theta_Am_2 = i;
						m_Theta_Am_1 = m_Val_Theta_Amont[m_I_Theta_Am_1 - 1];
						m_Theta_Am_2 = m_Val_Theta_Amont[m_I_Theta_Am_2 - 1];
						break;
					}
				}
			}
		}
		// m√©thode equivalente dans la base de code : COMETH_Methodes_Utiles::Reperage_ligne_Matrice_1_source_aval
		//------------------------------------------------------------------------------------------------
		// gestion du cas sans access aux valeurs de temerature aval / si nb_Theta_Aval = 1
		private void Calcul_Theta_Aval_1_source_aval(double aTheta_aval)
		{
			// A single downstream point: both indices are 1 and the bounds are 0.1 apart. Because
			// both downstream corners share a row, the downstream coefficient cancels and
			// aTheta_aval has no effect on the result.
			m_I_Theta_Av_1	= 1;
			m_I_Theta_Av_2	= 1;
			m_Theta_Av_1	= m_Val_Theta_Aval[0];
			m_Theta_Av_2	= m_Theta_Av_1 + 0.1;
		}
		// indices de lignes de matrice pour temperature de retour aval standard
		// m√©thode equivalente dans la base de code : COMETH_Methodes_Utiles::Reperage_ligne_Matrice_2_et_plus_sources_aval
		//------------------------------------------------------------------------------------------------
		private void Calcul_Theta_Aval_2_et_plus_sources_aval(double aTheta_aval)
		{
			// Outside the grid the indices collapse onto the first or last point and the
			// coefficient becomes 0 or 1, so values are clamped rather than extrapolated.
			if (aTheta_aval < m_Val_Theta_Aval[0])
			{
				m_I_Theta_Av_1 = 1;
				m_I_Theta_Av_2 = 1;
				m_Theta_Av_1 = aTheta_aval;
				m_Theta_Av_2 = m_Val_Theta_Aval[0];
			}
			else if (aTheta_aval > m_Val_Theta_Aval[m_Nb_Theta_Aval - 1])
			{
				m_I_Theta_Av_1 = m_Nb_Theta_Aval;
				m_I_Theta_Av_2 = m_Nb_Theta_Aval;
				m_Theta_Av_1 = m_Val_Theta_Aval[m_Nb_Theta_Aval - 1];
				m_Theta_Av_2 = aTheta_aval;
			}
			else
			{
				// iO is the 0-based position of the upper bound, so the 1-based indices are iO and
				// iO+1. With grid {35, 45} and 40, iO=1 gives indices 1 and 2 and bounds 35 and
				// 45.
				for (var iO = 1; iO < m_Nb_Theta_Aval; iO++)
				{
					if (aTheta_aval <= m_Val_Theta_Aval[iO])
					{
						m_I_Theta_Av_1 = iO;
						m_I_Theta_Av_2 = iO + 1;
						m_Theta_Av_1 = m_Val_Theta_Aval[m_I_Theta_Av_1 - 1];
						m_Theta_Av_2 = m_Val_Theta_Aval[m_I_Theta_Av_2 - 1];
						break;
					}
				}
			}
		}

		// coefficients d'interpolation pour l'extraction des valeurs des matrices Cef et PHip
		// dans la methode de base : COMETH_Generateur_Fonctions_Nommees::Caracteristiques_fonctionnement_temperature_amont_aval
		// ---------------------------------------------------------------
		protected override void Calcul_Coefficients_interpolation(double aTheta_aval)
		{
			// Fractional positions between the bracketing bounds, 0 at the lower bound and 1 at
			// the upper; for example, 45 between 40 and 50 gives 0.5. The two bounds must differ,
			// which holds when the grid is strictly increasing.
			m_CTheta_Am = (m_Theta_amont - m_Theta_Am_1) / (m_Theta_Am_2 - m_Theta_Am_1);
			m_CTheta_Av = (aTheta_aval - m_Theta_Av_1) / (m_Theta_Av_2 - m_Theta_Av_1);
		}

		// calcul des lignes halaes actuelles des matrices avec cTheta_am dans la direction horizontale (theta am)
		// et cTheta_av dans la direction verticale (tehta aval)
		private void Calcul_Carac_Fonct_Temp_Amont_Aval()
		{
			// Row numbers of the four corners: block (upstream index - 1) of m_Nb_Theta_Aval rows,
			// then the downstream offset. Example with 3 downstream points, upstream indices 2 and
			// 3, and downstream indices 1 and 2: Il11=3, Il21=6, Il12=4, Il22=7.
			m_Il11	= (m_I_Theta_Am_1 - 1) * m_Nb_Theta_Aval + m_I_Theta_Av_1 - 1;
			m_Il21	= (m_I_Theta_Am_2 - 1) * m_Nb_Theta_Aval + m_I_Theta_Av_1 - 1;
			m_Il12	= (m_I_Theta_Am_1 - 1) * m_Nb_Theta_Aval + m_I_Theta_Av_2 - 1;
			m_Il22	= (m_I_Theta_Am_2 - 1) * m_Nb_Theta_Aval + m_I_Theta_Av_2 - 1;

			// M√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Generation_Matrice_Huit_Lignes
			Generation_Matrice_Huit_Lignes(m_ValMat_Pfou	, 0);
			Generation_Matrice_Huit_Lignes(m_ValMat_Pabs	, 1);
			Generation_Matrice_Huit_Lignes(m_ValMat_Rendement, 2);
			Generation_Matrice_Huit_Lignes(m_ValMat_Pthrecamont, 3);
			Generation_Matrice_Huit_Lignes(m_ValMat_Pthrecamb, 4);
			Generation_Matrice_Huit_Lignes(m_ValMat_Paux	, 5);
			Generation_Matrice_Huit_Lignes(m_ValMat_Pelecfou, 6);
			Generation_Matrice_Huit_Lignes(m_ValMat_Pthrecmot, 7);
		}

		//----------------------------------------------------------------------------------------------------
		//Procedure identique quel que soit la ligne a generer
		//La gestion du cas speciale (abscisses nulles sur la qatrieme ligne de la matrice est traitee dans la methode
		private void Generation_Matrice_Huit_Lignes(double[,] aValMat, int aLigne)
		{
			// Bilinear blend of the four corners, with weights that sum to 1; both coefficients at
			// 0.5 simply average the four values.
			double P11 = 0.0, P21 = 0.0, P12 = 0.0, P22 = 0.0;
			int i = 0;
			// Columns 0 to 3 are always interpolated, even when a corner is zero.
			for (i=0; i<4; i++)
			{
				P11 = aValMat[m_Il11, i];
				P21 = aValMat[m_Il21, i];
				P12 = aValMat[m_Il12, i];
				P22 = aValMat[m_Il22, i];
				m_Val_Mat[aLigne, i] = (1 - m_CTheta_Am) * (1 - m_CTheta_Av) * P11 + m_CTheta_Am * (1 - m_CTheta_Av) * P21 +
									m_CTheta_Av * (1 - m_CTheta_Am) * P12 + m_CTheta_Am * m_CTheta_Av * P22;
			}

			// From column 4 on, a zero in any corner gives 0 instead of a blend. When the column
			// before is nonzero, its value overwrites column 2, so for row 0 the maximum power
			// becomes the last nonzero point before the zero. Example: if column 10 is the first
			// with a zero corner, column 2 takes column 9's result.
			for(i=4; i<44; i++)
			{ 
				P11 = aValMat[m_Il11, i];
				P21 = aValMat[m_Il21, i];
				P12 = aValMat[m_Il12, i];
				P22 = aValMat[m_Il22, i];
				if (P11 * P21 * P12 * P22 == 0)
				{
					m_Val_Mat[aLigne, i] = 0;
					if (m_Val_Mat[aLigne, i - 1] != 0) m_Val_Mat[aLigne, 2] = m_Val_Mat[aLigne, i - 1];
				}
				else
				{
					m_Val_Mat[aLigne, i] = (1 - m_CTheta_Am) * (1 - m_CTheta_Av) * P11 + m_CTheta_Am * (1 - m_CTheta_Av) * P21 +
										m_CTheta_Av * (1 - m_CTheta_Am) * P12 + m_CTheta_Am * m_CTheta_Av * P22;
				}
			}

		}

		private void Cacul_Puissance_Requise(double aQreq)
		{
			// Demand per unit of Data.Rdim; for example, 20 with Rdim 2 gives 10.
			// Calcul_Final_Donnees_Sortie multiplies the results back by Data.Rdim.
			m_Qreqact = aQreq / Data.Rdim;
		}

		// m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Reperage_Point_Fonctionnement
		// ----------------------------------------------------------------------------------------------------
		private void Reperage_Point_Fonctionnement(double aRat_puiDispo)
		{
			// The available maximum scales the interpolated full power (row 0, column 2) by the
			// availability ratio.
			m_Pmax = aRat_puiDispo * m_Val_Mat[0, 2];
			// Zero demand sets the mode to Off, which is why Run_* may set its own mode before
			// this call. The Differencies routines then take the standby path, which does not read
			// m_CTAp.
			if (m_Qreqact == 0)
			{
				m_Qfouact = 0;
				m_Q_rest = 0;
				m_Taux_Charge = 0;
				m_Id_a_fonctionne = E_Mode_Fonctionnement_Matrice.Off;
			}
			else
			{
				m_Qfouact = m_Qreqact < m_Pmax ? m_Qreqact : m_Pmax;
				m_Taux_Charge = m_Qfouact / m_Pmax;
				// The formula maps a supply of 0 to column 3 and adds one column per Pn/20 of
				// load. The first term keeps Ipfou1 at least one column below that of m_Pmax, so
				// Ipfou2 does not pass it. Example with ratio 1, Pn 10, Pmax 10 and supply 5:
				// min(22, 13) = 13, giving columns 13 and 14.
				m_Ipfou1 = (int)(Math.Floor(Math.Min(20.0 * m_Pmax / (aRat_puiDispo * m_Pn_Gen) + 2, 20.0 * (m_Qfouact / (aRat_puiDispo * m_Pn_Gen)) + 3)));
				m_Ipfou2 = m_Ipfou1 + 1;
				m_Pfou1 = aRat_puiDispo * m_Val_Mat[0, m_Ipfou1];
				m_Pfou2 = aRat_puiDispo * m_Val_Mat[0, m_Ipfou2];
			}
			// Position of the supply between the two bracketing load powers, used as the load
			// weight in the running routines; for example, 5 between 4.8 and 5.3 gives 0.4.
			m_CTAp = (m_Qfouact - m_Pfou1) / (m_Pfou2 - m_Pfou1);
		}

		/// <summary>
		/// Standby values for combustion types. Unconnected (m_Idraccord_Gnr 0), the loss is at
		/// least m_Qp0_prev after a heating call or when the ratio is below 1, and consumption
		/// keeps the zero set by Init_Variables. Connected, the loss equals the carried value,
		/// scaled by the ratio after heating or by the saved hot-water fraction after hot water,
		/// and is otherwise zero. Auxiliaries take the column 3 value times the ratio.
		/// </summary>
		private void Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret_Generateur_Combustion(double aRat_puiDispo)
		{	if (m_Idraccord_Gnr == 0)
			{
				if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Matrice.Chauffage || aRat_puiDispo < 1)
				{
					m_Phi_threcact = aRat_puiDispo * Math.Max(m_Val_Mat[4, 3], m_Qp0_prev);
				}
				else
				{
					m_Phi_threcact = aRat_puiDispo * m_Val_Mat[4, 3];
				}
				m_Qprelecact	= m_Val_Mat[6, 3] * aRat_puiDispo;
			}
			else
			{
				// Chauffage
				if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Matrice.Chauffage || aRat_puiDispo < 1)
				{ 
					m_Phi_threcact	= aRat_puiDispo * m_Qp0_prev;
					m_Qconsact		= m_Phi_threcact;
					m_Qprelecact	= m_Val_Mat[6, 3] * aRat_puiDispo;
				}
				else if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Matrice.ECS)
				{
					// ECS
					m_Phi_threcact	= m_Rat_Fonct_ECS_h_1 * m_Qp0_prev;
					m_Qconsact		= m_Phi_threcact;
					m_Qprelecact	= m_Val_Mat[6, 3] * m_Rat_Fonct_ECS_h_1;
				}
				else
				{
					m_Qconsact		= 0;
					m_Phi_threcact	= 0;
					m_Qprelecact	= 0;
				}
			}
			m_Eta_eff	= 0;
			m_Wauxact	= m_Val_Mat[5, 3] * aRat_puiDispo;
		}

		/// <summary>
		/// Stored only when the call actually ran, so a zero-demand call keeps the previous value
		/// for the next standby.
		/// </summary>
		private void Calcul_Qp0_Prev_Combustion()
		{ 
			if (m_Id_a_fonctionne != E_Mode_Fonctionnement_Matrice.Off)
			{
				m_Qp0_prev = m_Phi_threcact;
			}
		}

		/// <summary>
		/// The non-combustion standby routines do not read m_Qp0_prev, so nothing is stored here.
		/// </summary>
		private void Calcul_Qp0_Prev_Autre_Que_Combustion()
		{ 
		}

		/// <summary>
		/// Trad de COMETH_Generateur_Matrice::Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret_Generateur_Autre_Que_Combustion
		/// </summary>
		/// <param name="aRat_puiDispo"></param>
		private void Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret_Generateur_Autre_Que_Combustion(double aRat_puiDispo)
		{
			// Standby values are column 3 of each row, scaled by the availability ratio.
			m_Qconsact		= m_Val_Mat[1, 3] * aRat_puiDispo;
			m_Eta_eff		= 0;
			m_Phi_threcact	= m_Val_Mat[4, 3] * aRat_puiDispo;
			m_Wauxact		= m_Val_Mat[5, 3] * aRat_puiDispo;
			m_Qprelecact	= m_Val_Mat[6, 3] * aRat_puiDispo;

		}

		//m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste
		protected void Calcul_Differencies_Par_Poste_Chauffage(double aRat_puiDispo)
		{
			// The mode is Off only when Reperage_Point_Fonctionnement found zero demand. The
			// standby routine is the one chosen in the constructor by generator type.
			if (m_Id_a_fonctionne != E_Mode_Fonctionnement_Matrice.Off)
			{
				Calcul_Chauffage_En_Fonction(aRat_puiDispo);

			}
			else
			{
				Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret(aRat_puiDispo);
			}
		}
		
		//m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste 
		protected void Calcul_Differencies_Par_Poste_Refroidissement()
		{
			if (m_Id_a_fonctionne != E_Mode_Fonctionnement_Matrice.Off)
			{
				Calcul_Refroidissement_En_Fonction();

			}
			else
			{
				Calcul_Caracteristiques_Fonctionnement_Refroidissement_En_Arret();
			}
		}

		//m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste
		protected void Calcul_Differencies_Par_Poste_ECS()
		{ 
			if (m_Id_a_fonctionne != E_Mode_Fonctionnement_Matrice.Off)
			{
				Calcul_ECS_En_Fonction();

			}
			else
			{
				Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret();
			}
		}

		// calcul des caracteristiques quand le generateur fonctionne
		// dans la methode de base : COMETH_Generateur_Matrice::Calcul_differences_par_poste
		// ---------------------------------------------------------------------------------
		private void Calcul_Chauffage_En_Fonction(double aRat_puiDispo)
		{
			// Each quantity is interpolated between the two bracketing load columns, with weight
			// m_CTAp on the upper one, then scaled by the availability ratio; m_CTAp 0.4 with
			// values 2 and 3 gives 2.4 times the ratio. The row 2 efficiency is not scaled.
			double coef = 1.0 - m_CTAp;
			// Consommation et puissance de base
			// ---------------------------------
			m_Pcons1	= m_Val_Mat[1,m_Ipfou1];
			m_Pcons2	= m_Val_Mat[1, m_Ipfou2];
			m_Qconsact = aRat_puiDispo * (coef * m_Pcons1 + m_CTAp * m_Pcons2);
			
			// Rendement effectif
			// ------------------
			m_Eta_eff_1 = m_Val_Mat[2, m_Ipfou1];
			m_Eta_eff_2 = m_Val_Mat[2, m_Ipfou2];
			m_Eta_eff	= coef * m_Eta_eff_1 + m_CTAp * m_Eta_eff_2;

			// Pertes recuperables vers local chauffe
			// --------------------------------------
			m_Phi_threc1 = m_Val_Mat[4, m_Ipfou1];
			m_Phi_threc2 = m_Val_Mat[4, m_Ipfou2];
			m_Phi_threcact = aRat_puiDispo * (coef * m_Phi_threc1 + m_CTAp * m_Phi_threc2);
			
			// Puissance auxiliaire electrique
			// -------------------------------
			m_Paux1  = m_Val_Mat[5, m_Ipfou1];
			m_Paux2  = m_Val_Mat[5, m_Ipfou2];
			m_Wauxact = aRat_puiDispo * (coef * m_Paux1 + m_CTAp * m_Paux2);

			// Puissacnec electrique pour fonction production
			
			// ----------------------------------------------
			m_Pprelec1 = m_Val_Mat[6, m_Ipfou1];
			m_Pprelec2 = m_Val_Mat[6, m_Ipfou2];
			m_Qprelecact = aRat_puiDispo * (coef * m_Pprelec1 + m_CTAp * m_Pprelec2);
			}

		// m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste 
		// Refroidissement en fonction
		// ---------------------------
		private void Calcul_Refroidissement_En_Fonction()
		{
			// Same load interpolation as for heating, but without the availability ratio.
			double coef = 1.0 - m_CTAp;
			// Consommation et puissance de base
			// ---------------------------------
			m_Pcons1	= m_Val_Mat[1, m_Ipfou1];
			m_Pcons2	= m_Val_Mat[1, m_Ipfou2];
			m_Qconsact	= coef * m_Pcons1 + m_CTAp * m_Pcons2;

			// Rendement effectif
			// ------------------
			m_Eta_eff_1 = m_Val_Mat[2, m_Ipfou1];
			m_Eta_eff_2 = m_Val_Mat[2, m_Ipfou2];
			m_Eta_eff	= coef * m_Eta_eff_1 + m_CTAp * m_Eta_eff_2;
			
			// Pertes recuperables Local technnique
			// ------------------------------------
			m_Phi_threc1	= m_Val_Mat[4, m_Ipfou1];
			m_Phi_threc2	= m_Val_Mat[4, m_Ipfou2];
			m_Phi_threcact	= coef * m_Phi_threc1 + m_CTAp * m_Phi_threc2;
			
			// Puissance auxiliaire electrique
			// -------------------------------
			m_Paux1		= m_Val_Mat[5, m_Ipfou1];
			m_Paux2		= m_Val_Mat[5, m_Ipfou2];
			m_Wauxact	= coef * m_Paux1 + m_CTAp * m_Paux2;

			// Puissacnec electrique pour fonction production
			// ----------------------------------------------
			m_Pprelec1	= m_Val_Mat[6, m_Ipfou1];
			m_Pprelec2	= m_Val_Mat[6, m_Ipfou2];
			m_Qprelecact= coef * m_Pprelec1 + m_Pprelec2 * m_CTAp;
		}

		//m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste
		// Refroidissement hors fonction
		// -----------------------------
		private void Calcul_Caracteristiques_Fonctionnement_Refroidissement_En_Arret()
		{ 
			// Cooling standby takes column 3 unscaled, for every generator type.
			m_Qconsact		= m_Val_Mat[1, 3];
			m_Eta_eff		= 0;
			m_Phi_threcact	= m_Val_Mat[4, 3];
			m_Wauxact		= m_Val_Mat[5, 3];
			m_Qprelecact	= m_Val_Mat[6, 3];
		}

		//m√©thode equivalente dans la base de code : COMETH_Generateur_Matrice::Calcul_differences_par_poste
		// production ECS en fonction
		private void Calcul_ECS_En_Fonction()
		{ 
			double Coef = 0.0;
			// The running fraction is supply over m_Pmax. With m_IdEcs_Seul set to 1, the
			// remaining fraction adds column 3 standby values; with 0, only the full-load share
			// counts. Example: supply 3 and Pmax 10 give 0.3, so consumption is 0.3 of column 2
			// plus 0.7 of column 3.
			m_Rat_Fonct_ECS = m_Qfouact / m_Pmax;
			Coef = (1 - m_Rat_Fonct_ECS) * m_IdEcs_Seul;
			m_Qconsact = m_Rat_Fonct_ECS * m_Val_Mat[1, 2] + Coef * m_Val_Mat[1, 3];
			m_Eta_eff = m_Val_Mat[2, 2];
			m_Phi_threcact = m_Rat_Fonct_ECS * m_Val_Mat[4, 2] + Coef * m_Val_Mat[4, 3];
			m_Wauxact = m_Rat_Fonct_ECS * m_Val_Mat[5, 2] + Coef * m_Val_Mat[5, 3];
			m_Qprelecact = m_Rat_Fonct_ECS * m_Val_Mat[6, 2] + Coef * m_Val_Mat[6, 3];
		}

		/// <summary>
		/// Hot-water standby for combustion types sets values only when m_IdEcs_Seul is 1;
		/// otherwise the zeros from Init_Variables remain. Unconnected, the loss is at least
		/// m_Qp0_prev after any non-Off call. Connected, it is the carried value times the saved
		/// hot-water fraction, or zero after an Off call. In every case the running fraction is
		/// reset to 0.
		/// </summary>
		private void Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret_Generateur_Combustion()
		{
			if (m_Idraccord_Gnr == 0)
			{
				if (m_IdEcs_Seul == 1)
				{
					if (m_Id_a_fonctionne_h_1 != E_Mode_Fonctionnement_Matrice.Off)
					{
						m_Phi_threcact = Math.Max(m_Val_Mat[4, 3], m_Qp0_prev);
					}
					else
					{
						m_Phi_threcact = m_Val_Mat[4, 3];
					}
					m_Qconsact = m_Phi_threcact;
					m_Qprelecact = m_Val_Mat[6, 3];
				}
			}
			else
			{

				if (m_IdEcs_Seul == 1)
				{
					if (m_Id_a_fonctionne_h_1 != E_Mode_Fonctionnement_Matrice.Off)
					{
						m_Phi_threcact = m_Rat_Fonct_ECS_h_1 * m_Qp0_prev;
						m_Qconsact = m_Phi_threcact;
						m_Qprelecact = m_Val_Mat[6, 3] * m_Rat_Fonct_ECS_h_1;
					}
					else
					{
						m_Qconsact = 0;
						m_Phi_threcact = 0;
						m_Qprelecact = 0;
					}
				}
			}
			m_Rat_Fonct_ECS	= 0;
			m_Wauxact		= m_Val_Mat[5, 3] * m_IdEcs_Seul;
			m_Eta_eff		= 0;
		}

		/// <summary>
		/// Traduction de COMETH_Generateur_Matrice::Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret_Generateur_Autre_Que_Combustion
		/// </summary>
		private void Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret_Generateur_Autre_Que_Combustion()
		{
			// Standby values apply only when m_IdEcs_Seul is 1; otherwise the zeros from
			// Init_Variables stay.
			if (m_IdEcs_Seul == 1)
			{
				m_Qconsact		= m_Val_Mat[1, 3];
				m_Eta_eff		= 0;
				m_Phi_threcact	= m_Val_Mat[4, 3];
				m_Wauxact		= m_Val_Mat[5, 3];
				m_Qprelecact	= m_Val_Mat[6, 3];
			}
			m_Rat_Fonct_ECS = 0;

		}
		#endregion


		/// <summary>
		/// Heating entry point; it returns the supplied energy multiplied by Data.Rdim.
		/// Init_Variables must come before the pre-calculations, and Calcul_Qp0_Prev must read the
		/// loss just computed. Calcul_Final_Donnees_Sortie sets the m_Q_cons and m_Q_fou values
		/// that the totals below read.
		/// </summary>
		public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
		{
			Init_Variables();
			m_Id_a_fonctionne = E_Mode_Fonctionnement_Matrice.Chauffage;	// le repérage du point de fonctionnement le remet à Off sans besoin
			Pre_Calculs_Communs_Tous_Postes(aQreq, aTheta_aval, aRat_puiDispo);
			Calcul_Differencies_Par_Poste_Chauffage(aRat_puiDispo);
			m_Phi_Rejet = Math.Min(0, m_Q_cons - m_Q_fou);
			Calcul_Qp0_Prev();
			Calcul_Final_Donnees_Sortie(aQreq);
			// Adds this call's consumption to the running totals, then passes them to the output
			// entry for the current simulation step.
			Q_Cef_Ch[Id_En_Gen] += m_Q_cons;
			Q_Cef_Ch[E_Id_En_Gen.E_Auxiliaires_generateur] += m_Id_com_pertes_caux * Data.Rdim * m_Wauxact;
			int i = Cadenceur.T_Simul.Valeur;
			m_Data_Sortie_Generateur.O_Q_Cef[i].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
			m_Data_Sortie_Generateur.O_Q_fou_Ch[i] += m_Q_fou;
			return m_Q_fou;
		}

		/// <summary>
		/// Cooling follows the same order of steps as heating; its running and standby values
		/// ignore the availability ratio.
		/// </summary>
		public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
		{
			Init_Variables();
			m_Id_a_fonctionne = E_Mode_Fonctionnement_Matrice.Refroidissement;	// le repérage du point de fonctionnement le remet à Off sans besoin
			Pre_Calculs_Communs_Tous_Postes(aQreq, aTheta_aval, aRat_puiDispo);
			Calcul_Differencies_Par_Poste_Refroidissement();
			m_Phi_Rejet = m_Q_cons + m_Q_fou;
			Calcul_Qp0_Prev();
			Calcul_Final_Donnees_Sortie(aQreq);
			Q_Cef_Fr[Id_En_Gen] += m_Q_cons;
			Q_Cef_Fr[E_Id_En_Gen.E_Auxiliaires_generateur] += m_Id_com_pertes_caux * Data.Rdim * m_Wauxact;
			int i = Cadenceur.T_Simul.Valeur;
			m_Data_Sortie_Generateur.O_Q_Cef[i].Add(E_Fonction_Generateur.Refroidissement, Q_Cef_Fr);
			m_Data_Sortie_Generateur.O_Q_fou_Fr[i] += m_Q_fou;
			return m_Q_fou;
		}

		/// <summary>
		/// Hot-water entry point. The running fraction it computes is saved at each hour change by
		/// COMETH_Generateur_OnNewHour.
		/// </summary>
		public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
		{
			Init_Variables();
			m_Id_a_fonctionne = E_Mode_Fonctionnement_Matrice.ECS;	// le repérage du point de fonctionnement le remet à Off sans besoin
			Pre_Calculs_Communs_Tous_Postes(aQreq, aTheta_aval, aRat_puiDispo);
			Calcul_Differencies_Par_Poste_ECS();
			m_Phi_Rejet = Math.Min(0, m_Q_cons - m_Q_fou);
			Calcul_Qp0_Prev();
			Calcul_Final_Donnees_Sortie(aQreq);
			Q_Cef_Ecs[Id_En_Gen] += m_Q_cons;
			Q_Cef_Ecs[E_Id_En_Gen.E_Auxiliaires_generateur] += m_Id_com_pertes_caux * Data.Rdim * m_Wauxact;
			int i = Cadenceur.T_Simul.Valeur;
			m_Data_Sortie_Generateur.O_Q_Cef[i].Add(E_Fonction_Generateur.Cef_ECS
													   ,Q_Cef_Ecs);
			m_Data_Sortie_Generateur.O_Q_fou_Ecs[i] += m_Q_fou;
			return m_Q_fou;
		}

		/// <summary>
		/// Scales the per-unit results by Data.Rdim. m_Q_rest ends as demand minus supply, so 20
		/// requested and 16 supplied leave 4. m_Phi_vc counts only for the generator in position 1.
		/// The mode recorded at the end is what the next call reads as m_Id_a_fonctionne_h_1.
		/// </summary>
		protected override void Calcul_Final_Donnees_Sortie(double aQreq)
		{
			m_Q_rest = Data.Rdim * (m_Qreqact - m_Qconsact);
			m_Q_cons = m_Qconsact * Data.Rdim;
			if (Pos_Gen == 1)
			{
				m_Phi_vc = m_Id_com_pertes_caux * (m_Phi_threcact + m_Wauxact) * Data.Rdim;
			}
			else
			{
				m_Phi_vc = 0;
			}
			bd				= m_Wauxact * Data.Rdim * m_Id_com_pertes_caux;
			m_Qprelec			= m_Qprelecact * Data.Rdim;  //Electricite stockee au DC
			m_Q_fou				= Data.Rdim * m_Qfouact;
			// Differences
			// ------------
			m_Q_rest		= aQreq - m_Q_fou;
			m_Id_a_fonctionne_h_1 = m_Id_a_fonctionne;

		}

		/// <summary>
		/// Zeroes the per-unit results after the base reset, so any branch that leaves one of them
		/// unset reports zero.
		/// </summary>
		public override void Init_Variables()
		{
			base.Init_Variables();
			m_Qfouact	= 0;
			m_Qconsact	= 0;
			m_Phi_threcact = 0;
			m_Wauxact = 0;
			m_Qprelecact	= 0;
		}

		/// <summary>
		/// m√©thodes consolidee dans la base de code : COMETH_Generateur_Fonctions_Nommees::Calcul_Trois_Parametres_Post_Temperature_Amont_Aval
		/// </summary>
		protected void Pre_Calculs_Communs_Tous_Postes(double aQreq, double aTheta_aval, double aRat_puiDispo)
		{
			// Reperage des lignes des matrices en amont et en aval
			// Coefficients d'interpolation bilineaire
			// Extraction et ajustees selon temperature actuelles des parametres des PN
			Reperage_Lignes_Theta_Amont();
			// Upstream and then downstream row location must come before the coefficients, which
			// the eight-row extraction needs. The required power must be set before the operating
			// point is placed on row 0.
			Reperage_Lignes_Theta_Aval(aTheta_aval);
			Calcul_Coefficients_interpolation(aTheta_aval);
			Calcul_Carac_Fonct_Temp_Amont_Aval();
			Cacul_Puissance_Requise(aQreq);
			Reperage_Point_Fonctionnement(aRat_puiDispo);
		}


		#region D√©l√©gu√©s
		/// <summary>
		/// Delegate types for the routines picked once in the constructor.
		/// </summary>
		private delegate void D_Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret(double aRat_puiDispo);
		private delegate void D_Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret();
		private delegate void D_Calcul_Qp0_Prev();
		private delegate void D_Calcul_Theta_Amont();
		private delegate void D_Calcul_Theta_Aval(double aTheta_aval);
		#endregion

		#region Delegue
		D_Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret	Calcul_Caracteristiques_Fonctionnement_Chauffage_En_Arret;
		D_Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret		Calcul_Caracteristiques_Fonctionnement_ECS_En_Arret;
		D_Calcul_Qp0_Prev											Calcul_Qp0_Prev;
		D_Calcul_Theta_Amont										Reperage_Lignes_Theta_Amont;
		D_Calcul_Theta_Aval											Reperage_Lignes_Theta_Aval;
		#endregion


		#region Variables Priv√©es
		/// <summary>
		/// Row numbers of the four interpolation corners in the input matrices, set on each call.
		/// </summary>
		private int m_Il11						= 0;
		private int m_Il21						= 0;
		private int m_Il12						= 0;
		private int m_Il22						= 0;
		/// <summary>
		/// Lower and upper load columns of the operating point in m_Val_Mat.
		/// </summary>
		private int m_Ipfou1					= 0;
		private int m_Ipfou2					= 0;

		private double m_Pfou1					= 0;
		private double m_Pfou2					= 0;
		/// <summary>
		/// Load weight between m_Pfou1 and m_Pfou2, the powers at those two columns.
		/// </summary>
		private double m_CTAp					= 0;
		private double m_Pcons1					= 0;
		private double m_Pcons2					= 0;
		private double m_Eta_eff_1				= 0;
		private double m_Eta_eff_2				= 0;
		private double m_Phi_threcact			= 0;
		private double m_Phi_threc1				= 0;
		private double m_Phi_threc2				= 0;
		private double m_Paux1					= 0;
		private double m_Pprelec1				= 0;
		private double m_Pprelec2				= 0;
		private double m_Qprelecact				= 0;
		private	double m_Paux2					= 0;
		private double m_Wauxact				= 0;
		private double m_Qreqact				= 0;
		private	int m_Nb_Theta_Amont			= 0;
		/// <summary>
		/// Mode of the current call; Off only when there was no demand.
		/// </summary>
		private E_Mode_Fonctionnement_Matrice m_Id_a_fonctionne		= E_Mode_Fonctionnement_Matrice.Off;
		/// <summary>
		/// Mode of the previous call, set at the end of Calcul_Final_Donnees_Sortie and read by the
		/// combustion standby routines.
		/// </summary>
		private E_Mode_Fonctionnement_Matrice m_Id_a_fonctionne_h_1	= E_Mode_Fonctionnement_Matrice.Off;
		/// <summary>
		/// Hot-water running fraction saved at the last hour change.
		/// </summary>
		private double m_Rat_Fonct_ECS_h_1		= 0;
		#endregion



	}

}
