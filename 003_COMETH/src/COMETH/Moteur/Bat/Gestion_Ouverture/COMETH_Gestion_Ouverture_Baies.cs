/*
 * Computes, hour by hour, how far a zone's windows are opened and the resulting air inflow.
 * COMETH_Gestion_Ouverture_Baies turns the zone's operative temperature, the outdoor temperature,
 * occupancy and the season into one opening ratio in [0,1] for the hour. Per season it applies no
 * opening, manual, or automatic management, and keeps hysteresis state between hours.
 * COMETH_Ouverture_Baies asks each bay of a group for its opening, sums the open areas and turns
 * them into an airflow. That flow uses a single-sided formula or a cross-ventilation formula,
 * depending on whether the group counts as through-ventilated. The first class needs
 * Recoit_Nouvelle_Info before Calcul_Rouv each hour, because the thresholds compare against the
 * last two temperatures received.
 */
namespace COMETH.Moteur.Bat.Gestion_Ouverture 
{
	using COMETH;
	using COMETH.Moteur.Bat.Baie;
	using COMETH.Moteur.Bat.Groupe;
	using COMETH.Moteur.Cadenceur;
	using COMETH.Moteur.Ven.Calcul_Ventil;
	using COMETH.Typologie;
	using RE2020.Extensions;
	using RE2020.Extensions.Enums;
	using System;
	using System.Collections.Generic;
	using System.Linq;

    public class COMETH_Gestion_Ouverture_Baies : COMETH_Objet,I_COMETH_Gestion_Ouverture_Baies 
    {
        /// <summary>
        /// Management mode per season, indexed by (int)m_Saison over three seasons; read once in
        /// the constructor to pick the delegate for each season.
        /// </summary>
        private RT_Type_Gestion_Ouverture_Baie[] m_Mode_Gestion;
        private double m_Pocc;
        private double m_Pderog_Ouv;
        /// <summary>
        /// Threshold arrays are [row, season]: row 0 is the through-ventilated (traversant) case,
        /// row 1 the single-sided case, and the season index is 0..2.
        /// </summary>
        private double[,] m_Delta_Theta_op_1 = new double[2, 3];
        private double[,] m_Delta_Theta_op_2 = new double[2, 3];
        private double[,] m_Theta_op_base = new double[2, 3];
        private double[,] m_Theta_ei_Seuil_Bas = new double[2, 3];
        private double[,] m_Theta_ei_Seuil_Haut = new double[2, 3];
        private double[,] m_Delta_Theta = new double[2, 3];

        private double m_Theta_iifr;
        private float[] m_Pfr_s;
        private bool m_Auth_Fr;
        private int m_T_simul;

        D_Calcul_Rouv_Manuel_Type D_Calcul_Rouv_Manuel;
        D_Calcul_Rouv_Theta_op D_Calcul_Rouv_Theta_op_Automatique;
        D_Calcul_Rouv_Theta_op D_Calcul_Rouv_Theta_op_Manuelle;
        /// <summary>
        /// One final-ratio delegate per season, chosen in the constructor from m_Mode_Gestion so
        /// the hourly call does no mode test.
        /// </summary>
        D_Calcul_Rouv_Final_MG[] D_Calcul_Rouv_Saison;

        private double[,] m_Theta_ouv_1 = new double[2, 3];
        private double[,] m_Theta_ouv_2 = new double[2, 3];
        private double[,] m_Theta_fer_2 = new double[2, 3];
        private double[,] m_Theta_fer_1 = new double[2, 3];

        /// <summary>
        /// Last hysteresis ratio per row (0 traversant, 1 non-traversant); read back as the
        /// previous value on the next hour, so it must persist between calls.
        /// </summary>
        private double[] m_Rouv_Theta_op = new double[2];
        private E_Saison m_Saison_Réelle;
        private COMETH_Calcul_Confort_Dete m_Indicateurs_Confort_dete;
        private double[] m_P_auto_nonderog;
        private double[] m_Rouv_Theta_ei = new double[2];
        /// <summary>
        /// One row per simulation step holding both m_Rouv_Theta_ei values of that step, filled by
        /// Calcul_Rouv_Thetaei.
        /// </summary>
        private double[][] m_O_Aut_Ouv;

        /// <summary>
        /// Operative temperatures of the previous two hours (h-1 and h-2), shifted by
        /// Recoit_Nouvelle_Info; 18 is the starting value before any reading.
        /// </summary>
        private double m_Theta_op_h_2 = 18;
        private double m_Theta_op_h_1 = 18;
        private double[] m_Ind_occ;

        private E_Saison m_Saison = E_Saison.Intersaison;
        private RT_Periode_Journee m_Periode_Journee_h_m_1 = RT_Periode_Journee.RT_Periode_Journee_sans_clim_Pas_de_Modif;
        private RT_Periode_Journee m_Periode_Journee = RT_Periode_Journee.RT_Periode_Journee_sans_clim_Pas_de_Modif;
        public double Rouv_final {get;set;}

        private bool m_Is_climatise;

        public bool Auth_fr
        {
            get { return m_Auth_Fr; }
            set { m_Auth_Fr = value; }
        }

        public COMETH_Gestion_Ouverture_Baies(ICOMETH_Gestion_Ouverture aOuverture, Typologie_Base aTypo, double aPocc, double[] aIndocc, bool aIsClim,
            double a_theta_iifr, float[] aIntFroid, COMETH_Calcul_Confort_Dete aIndicateurs_Confort_dete)
        {
            m_Theta_iifr = a_theta_iifr;
            m_Indicateurs_Confort_dete = aIndicateurs_Confort_dete;

            // copy must run before Determine_Temperatures_Consigne, which reads the threshold
            // arrays it assigns, and m_Indicateurs_Confort_dete must already be set for the
            // comfort offset.
            copy(aOuverture, aPocc,  aIndocc, aIsClim, aIntFroid);
            int lCalcul_Helperl_duree_Simul = Cadenceur.Duree_Simul.Valeur;
            m_O_Aut_Ouv = new double[lCalcul_Helperl_duree_Simul][];
            for (int i = 0; i < lCalcul_Helperl_duree_Simul; i++)
            {
                m_O_Aut_Ouv[i] = new double[2];
            }
            Determine_Temperatures_Consigne();
            
            D_Calcul_Rouv_Manuel = aTypo.Calcul_Rouv_Manuel.Invoke;
            // These two start on the warm-up variants, which return 0 until step 3 and then
            // replace themselves with the full calculation.
            D_Calcul_Rouv_Theta_op_Automatique = Calcul_Rouv_Theta_op_Automatique_TSimul_inf_3;
            D_Calcul_Rouv_Theta_op_Manuelle = Calcul_Rouv_Theta_op_Manuelle_TSimul_inf_3;

            D_Calcul_Rouv_Saison = new D_Calcul_Rouv_Final_MG[3];

            int lMode ;
            for (int s = 0; s < 3; s++)
            {
                lMode = (int)m_Mode_Gestion[s];
                if (lMode == (int)RT_Type_Gestion_Ouverture_Baie.RT_Type_Gestion_Ouverture_Baie_Pas_Ouverture)
                {
                    D_Calcul_Rouv_Saison[s] = Calcul_Rouv_Final_Pas_Ouverture;
                }
                else if (lMode == (int)RT_Type_Gestion_Ouverture_Baie.RT_Type_Gestion_Ouverture_Baie_Automatique)
                {
                    D_Calcul_Rouv_Saison[s] = Calcul_Rouv_Final_Gestion_Auto;
                }
                else if (lMode == (int)RT_Type_Gestion_Ouverture_Baie.RT_Type_Gestion_Ouverture_Baie_Manuelle)
                {
                    D_Calcul_Rouv_Saison[s] = Calcul_Rouv_Final_Gestion_Manuelle;
                }
            }
            // At each new hour the current day period becomes the previous-hour period that manual
            // management reads.
            Cadenceur.OnNewHour+=new EventHandler(COMETH_Gestion_Ouverture_Baies_OnNewHour);
            m_Periode_Journee_h_m_1 = RT_Periode_Journee.RT_Periode_Journee_sans_clim_Pas_de_Modif;
        }

        private void COMETH_Gestion_Ouverture_Baies_OnNewHour(object sender, EventArgs e)
        {
            m_Periode_Journee_h_m_1 = m_Periode_Journee;
        }

        public double[][] O_Aut_Ouv
        {
            get { return m_O_Aut_Ouv; }
        }

        public double Theta_iich
        {
            get { return m_Theta_iifr; }
        }

        public E_Saison Saison
        {
            get { return m_Saison; }
            // Intersaison_Chauffage is folded into Intersaison for m_Saison, which indexes the
            // three-season arrays, while m_Saison_Réelle keeps the raw value so automatic
            // management can still detect heating.
            set { 
                if (value == E_Saison.Intersaison_Chauffage)
                {
					m_Saison = E_Saison.Intersaison;
				}
                else  m_Saison = value;

                m_Saison_Réelle = value;
            }
        }

        public COMETH_Calcul_Confort_Dete Indicateurs_Confort_dete
        {
            get { return m_Indicateurs_Confort_dete; }
            set { m_Indicateurs_Confort_dete = value; }
        }

        public void copy(ICOMETH_Gestion_Ouverture aOuverture, double aPocc, double[] aIndocc, bool aIsClim, float[] aIndFroid)
        {
            m_Mode_Gestion = aOuverture.Mode_Gestion;
            m_Delta_Theta = aOuverture.Delta_Theta;
            m_Delta_Theta_op_1 = aOuverture.Delta_Theta_op_1;
            m_Delta_Theta_op_2 = aOuverture.Delta_Theta_op_2;
            m_Theta_ei_Seuil_Bas = aOuverture.Theta_ei_Seuil_Bas;
            m_Theta_ei_Seuil_Haut = aOuverture.Theta_ei_Seuil_Haut;
            m_Theta_op_base = aOuverture.Theta_op_base;
            m_P_auto_nonderog = aOuverture.P_auto_nonderog;
            m_Pderog_Ouv = aOuverture.Pderog_Ouv;
            
            m_Pocc = aPocc;
            m_Ind_occ = aIndocc;
            m_Is_climatise = aIsClim;
            m_Pfr_s = aIndFroid;
        }

        /// <summary>
        /// Builds the opening thresholds (ouv_1 &lt; ouv_2) and closing thresholds (fer_2 &lt;
        /// fer_1) per season. Example for row 1 with base 24, Delta_op_1 2, Delta_op_2 3: ouv_1 26,
        /// ouv_2 29, fer_1 27, fer_2 24. Row 0 also caps with m_Theta_iifr and adds the comfort
        /// offset. With iifr 26 and offset 0: ouv_1 min(26,23)=23, ouv_2 min(29,26)=26, fer_1
        /// min(27,26)=26, fer_2 min(24,23)=23.
        /// </summary>
        private void Determine_Temperatures_Consigne()
        {
            // Traversant
            int lTrav_1_Mec_0 = 0;
            double dTheta_Conf_adap = Indicateurs_Confort_dete.Delta_Theta_Conf_Adap;
            for (int i = 0; i < 3; i++)
            {
                m_Theta_ouv_1[lTrav_1_Mec_0, i] = Math.Min(m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_1[lTrav_1_Mec_0, i], m_Theta_iifr - m_Delta_Theta_op_2[lTrav_1_Mec_0, i]) + dTheta_Conf_adap;
                m_Theta_ouv_2[lTrav_1_Mec_0, i] = Math.Min(m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_1[lTrav_1_Mec_0, i] + m_Delta_Theta_op_2[lTrav_1_Mec_0, i], m_Theta_iifr) + dTheta_Conf_adap;
                // Uses the m_Theta_ouv_2 value just computed in this iteration, and the next line
                // uses m_Theta_ouv_1, so the four assignments must stay in this order.
                m_Theta_fer_1[lTrav_1_Mec_0, i] = Math.Min(m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_2[lTrav_1_Mec_0, i], m_Theta_ouv_2[lTrav_1_Mec_0, i]) + dTheta_Conf_adap;
                m_Theta_fer_2[lTrav_1_Mec_0, i] = Math.Min(m_Theta_op_base[lTrav_1_Mec_0, i], m_Theta_ouv_1[lTrav_1_Mec_0, i]) + dTheta_Conf_adap;
            }

            // non-traversant
            lTrav_1_Mec_0 = 1;
            for (int i = 0; i < 3; i++)
            {
                m_Theta_ouv_1[lTrav_1_Mec_0, i] = m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_1[lTrav_1_Mec_0, i];
                m_Theta_ouv_2[lTrav_1_Mec_0, i] = m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_1[lTrav_1_Mec_0, i] + m_Delta_Theta_op_2[lTrav_1_Mec_0, i];
                m_Theta_fer_1[lTrav_1_Mec_0, i] = m_Theta_op_base[lTrav_1_Mec_0, i] + m_Delta_Theta_op_2[lTrav_1_Mec_0, i];
                m_Theta_fer_2[lTrav_1_Mec_0, i] = m_Theta_op_base[lTrav_1_Mec_0, i];
            }
        }

        /// <summary>
        /// Shifts the two-hour temperature history; call once per hour, before Calcul_Rouv.
        /// </summary>
        public void Recoit_Nouvelle_Info(double aTemp)
        {
            m_Theta_op_h_2 = m_Theta_op_h_1;    
            m_Theta_op_h_1 = aTemp; 
        }

        /// <summary>
        /// non traversant
        /// </summary>
        /// <returns></returns>
        private double Calcul_Rouv_Theta_op_Automatique_TSimul_inf_3()
        {
            // Cas de non_traversant
            if (m_T_simul < 3)
            {
                int lTrav_1_Mec_0 = 1;
                m_Rouv_Theta_op[lTrav_1_Mec_0] = 0;
                return m_Rouv_Theta_op[lTrav_1_Mec_0];
            }
            else
            {
                // Rebinds the delegate so later calls go straight to the full calculation without
                // the step test.
                D_Calcul_Rouv_Theta_op_Automatique = Calcul_Rouv_Theta_op_Automatique_sup_3;
                return Calcul_Rouv_Theta_op_Automatique_sup_3();
            }
        }

        /// <summary>
        /// Hysteresis on the h-1 operative temperature. At or below fer_2 the ratio is 0; at or
        /// above ouv_2 it is 1. When rising, it ramps between ouv_1 and ouv_2 but never drops below
        /// the previous ratio. When falling, it ramps between fer_2 and fer_1 but never rises above
        /// it. Example: ouv_1 26, ouv_2 29, rising to 27.5 gives (27.5-26)/3 = 0.5, or stays 0.7 if
        /// the previous ratio was 0.7.
        /// </summary>
        private double Calcul_Rouv_Theta_op_Automatique_sup_3()
        {
            // Cas de non_traversant
            int lTrav_1_Mec_0 = 1;
            if (m_Theta_op_h_1 <= m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison])
            {
                m_Rouv_Theta_op[lTrav_1_Mec_0] = 0;
            }
            else if (m_Theta_op_h_1 >= m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison])
            {
                m_Rouv_Theta_op[lTrav_1_Mec_0] = 1;
            }
            else if (m_Theta_op_h_2 <= m_Theta_op_h_1)
            {
                if (m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison] < m_Theta_op_h_1 && m_Theta_op_h_1 < m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison])
                {
                    double lTheta_ouv_1_2_Delta = m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison] - m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison];
                    m_Rouv_Theta_op[lTrav_1_Mec_0] = Math.Max((m_Theta_op_h_1 - m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison]) / lTheta_ouv_1_2_Delta, m_Rouv_Theta_op[lTrav_1_Mec_0]);
                }
            }
            else
            {
                if (m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison] < m_Theta_op_h_1 && m_Theta_op_h_1 < m_Theta_fer_1[lTrav_1_Mec_0, (int)m_Saison])
                {
                    double lTheta_fer_1_2_Delta = m_Theta_fer_1[lTrav_1_Mec_0, (int)m_Saison] - m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison];
                    m_Rouv_Theta_op[lTrav_1_Mec_0] = Math.Min((m_Theta_op_h_1 - m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison]) / lTheta_fer_1_2_Delta, m_Rouv_Theta_op[lTrav_1_Mec_0]);
                }
            }

            return m_Rouv_Theta_op[lTrav_1_Mec_0];
        }

        /// <summary>
        /// TRAV_1_Mec_0
        /// </summary>
        /// <returns></returns>
        private double Calcul_Rouv_Theta_op_Manuelle_TSimul_inf_3()
        {
            // Cas de Traversant
            if (m_T_simul < 3)
            {
                int lTrav_1_Mec_0 = 0;
                m_Rouv_Theta_op[lTrav_1_Mec_0] = 0;
                return m_Rouv_Theta_op[lTrav_1_Mec_0];
            }
            else
            {
                D_Calcul_Rouv_Theta_op_Manuelle = Calcul_Rouv_Theta_op_Manuelle_sup_3;
                return Calcul_Rouv_Theta_op_Manuelle_sup_3();
            }
        }

		private double Calcul_Rouv_Theta_op_Manuelle_sup_3()
		{
            // Cas de Traversant
            int lTrav_1_Mec_0 = 0;
            // In COP23 mode an unoccupied step forces the manual ratio to 0 before any temperature
            // test.
            if (Climat.Mode.Valeur == E_Mode_de_calcul.COP23 && m_Ind_occ[m_T_simul] == 0)
            {
                m_Rouv_Theta_op[lTrav_1_Mec_0] = 0;
            }
            else if (m_Theta_op_h_1 <= m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison])
			{
				m_Rouv_Theta_op[lTrav_1_Mec_0] = 0;
			}
			else if (m_Theta_op_h_1 >= m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison])
			{
				m_Rouv_Theta_op[lTrav_1_Mec_0] = 1;
			}
			else if (m_Theta_op_h_2 <= m_Theta_op_h_1)
			{
			    if (m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison] < m_Theta_op_h_1 && m_Theta_op_h_1 < m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison])
				{
					//  Delta_Theta entre Theta_ouv_2 et Theta_ouv_1
					double lTheta_ouv_1_2_Delta = m_Theta_ouv_2[lTrav_1_Mec_0, (int)m_Saison] - m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison];
					m_Rouv_Theta_op[lTrav_1_Mec_0] = Math.Max((m_Theta_op_h_1 - m_Theta_ouv_1[lTrav_1_Mec_0, (int)m_Saison]) / lTheta_ouv_1_2_Delta, m_Rouv_Theta_op[lTrav_1_Mec_0]);
				}
			}
			else
			{
				// Falling temperature still at or above fer_1: the ratio becomes 0.5 only if the
				// previous step was unoccupied; otherwise the previous ratio is kept.
				if (m_Theta_op_h_1 >= m_Theta_fer_1[lTrav_1_Mec_0, (int)m_Saison])
				{
					if (m_Ind_occ[m_T_simul - 1] == 0)
					{
						m_Rouv_Theta_op[lTrav_1_Mec_0] = 0.5;
					}
				}
				else
				{
					//  Delta_Theta entre Theta_fer_1 et Theta_fer_2
					double lTheta_fer_1_2_Delta = m_Theta_fer_1[lTrav_1_Mec_0, (int)m_Saison] - m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison];

					m_Rouv_Theta_op[lTrav_1_Mec_0] = Math.Min((m_Theta_op_h_1 - m_Theta_fer_2[lTrav_1_Mec_0, (int)m_Saison]) / lTheta_fer_1_2_Delta, m_Rouv_Theta_op[lTrav_1_Mec_0]);
				}
            }

            return m_Rouv_Theta_op[lTrav_1_Mec_0];
        }

		/// <summary>
		/// Records the current day period, which OnNewHour later copies into the previous-hour
		/// period, then dispatches to the delegate for the folded season.
		/// </summary>
		private double Calcul_Rouv_Final(double aRouv_intermediaire, double aRouv_h_1)
		{
            m_Periode_Journee = Cadenceur.Periode_Journee.Valeur;

			double lRouv_Final = D_Calcul_Rouv_Saison[(int)m_Saison](aRouv_intermediaire, aRouv_h_1);
				
			return lRouv_Final;
		}
        private double Calcul_Rouv_Final_Gestion_Manuelle(double aRouv_intermediaire, double aRouv_h_1)
        {
            // Delegates to the typology's manual rule, passing the day period stored at the last
            // hour change rather than the current one.
            return D_Calcul_Rouv_Manuel(aRouv_intermediaire, m_Periode_Journee_h_m_1, m_Saison, aRouv_h_1);
        }
        private double Calcul_Rouv_Final_Pas_Ouverture(double aRouv_intermediaire, double aRouv_h_1)
        {
            return 0;
        }
        private double Calcul_Rouv_Final_Gestion_Auto(double aRouv_intermediaire, double aRouv_h_1)
        {
            // In the real heating season, for a cooled zone whose cooling indicator is 1 at this
            // step, the ratio is forced to 0.
            if ((m_Saison_Réelle == E_Saison.Hiver || m_Saison_Réelle == E_Saison.Intersaison_Chauffage)
                    && m_Pfr_s[m_T_simul] == 1 && (m_Is_climatise == true))
            {
                // rouv=0 pour le calcul froid si chauffage
                return 0;
            }
            else
            {
				double lPderog = m_P_auto_nonderog[m_T_simul];
				// Calcul de l'ouverture manuelle combinée à l'ouverture auto non dérogatoire
				double lRouv_deroTGBT = (1 - lPderog) * aRouv_intermediaire;

				// Calcul du rouv de dérogation TGBT
				double lRouv_nonderogTGBT = lPderog * m_Rouv_Theta_ei[1] * D_Calcul_Rouv_Theta_op_Automatique();
				return lRouv_deroTGBT + lRouv_nonderogTGBT;
            }
        }

		/// <summary>
		/// For each row, the outdoor-temperature factor is 0 at or below Seuil_Bas. It ramps
		/// linearly up to Seuil_Haut, then is 1 while outside stays at or below the h-1 operative
		/// temperature minus Delta_Theta, and 0 beyond that. Example: Bas 12, Haut 20, outside 16
		/// gives 0.5.
		/// </summary>
		private void Calcul_Rouv_Thetaei()
		{
			double lTheta_ext = Climat.Theta_ext.Valeur;
			for (int i = 0; i < 2; ++i)
			{
				// In COP23 mode with Auth_Fr set, the upper bounds are also capped at m_Theta_iifr
				// - 1, though the ramp still divides by Haut - Bas.
				if (Climat.Mode.Valeur == E_Mode_de_calcul.COP23 && m_Auth_Fr)
				{
					//Valeur de rouv_thetaei en cours de simulation selon les conditions
					if (lTheta_ext <= m_Theta_ei_Seuil_Bas[i,(int) m_Saison])
					{
						m_Rouv_Theta_ei[i] = 0;
					}
					else if (m_Theta_ei_Seuil_Bas[i, (int)m_Saison] < lTheta_ext && lTheta_ext <= Math.Min(m_Theta_ei_Seuil_Haut[i, (int)m_Saison], m_Theta_iifr - 1))
					{
						m_Rouv_Theta_ei[i] = (lTheta_ext - m_Theta_ei_Seuil_Bas[i, (int)m_Saison]) / (m_Theta_ei_Seuil_Haut[i, (int)m_Saison] - m_Theta_ei_Seuil_Bas[i, (int)m_Saison]);
					}
					else if (lTheta_ext <= Math.Min(m_Theta_op_h_1 - m_Delta_Theta[i, (int)m_Saison], m_Theta_iifr - 1))
					{
						m_Rouv_Theta_ei[i] = 1;
					}
					else m_Rouv_Theta_ei[i] = 0;
				}
				else
				{
					//Valeur de rouv_thetaei en cours de simulation selon les conditions
					if (lTheta_ext <= m_Theta_ei_Seuil_Bas[i, (int)m_Saison])
					{
						m_Rouv_Theta_ei[i] = 0;
					}
					else if (m_Theta_ei_Seuil_Bas[i, (int)m_Saison] < lTheta_ext && lTheta_ext <= m_Theta_ei_Seuil_Haut[i, (int)m_Saison])
					{
						m_Rouv_Theta_ei[i] = (lTheta_ext - m_Theta_ei_Seuil_Bas[i, (int)m_Saison]) / (m_Theta_ei_Seuil_Haut[i, (int)m_Saison] - m_Theta_ei_Seuil_Bas[i, (int)m_Saison]);
					}
					else if (lTheta_ext <= m_Theta_op_h_1 - m_Delta_Theta[i, (int)m_Saison])
					{
						m_Rouv_Theta_ei[i] = 1;
					}
					else m_Rouv_Theta_ei[i] = 0;
				}
			}

			// Stores this step's two factors in the row for m_T_simul, which Calcul_Rouv must have
			// set first.
			m_Rouv_Theta_ei.CopyTo(m_O_Aut_Ouv[m_T_simul], 0);
		}

        public double Calcul_Rouv(double aRouv_h_1, double aCpr)
        {
            // Reads the current step first; every per-step array lookup and the step-3 switch
            // depend on it.
            m_T_simul = Cadenceur.T_Simul.Valeur;
            double lRouv_intermediaire_CondInt = CalculRouvIntermediaireCondtionsInt(aCpr);
            
            Rouv_final = Calcul_Rouv_Final(lRouv_intermediaire_CondInt, aRouv_h_1);
        return Rouv_final;
        }

		private double CalculRouvIntermediaireCondtionsInt(double aCpr)
		{
			Calcul_Rouv_Thetaei();
			double lRouv_intermediaire_CondInt = 0;
			// Outside the intersaison the occupancy product is scaled by aCpr, in the intersaison
			// by 0.3. Example: occupancy 1, aCpr 0.8, factor 1, manual ratio 0.5 gives 0.4.
			// Calcul_Rouv_Thetaei must run first, because this line and the automatic blend read
			// m_Rouv_Theta_ei.
			if (!(m_Saison == E_Saison.Intersaison)) lRouv_intermediaire_CondInt = m_Ind_occ[m_T_simul] * aCpr * m_Rouv_Theta_ei[0] * D_Calcul_Rouv_Theta_op_Manuelle();
			else lRouv_intermediaire_CondInt = m_Ind_occ[m_T_simul] * 0.3 * m_Rouv_Theta_ei[0] * D_Calcul_Rouv_Theta_op_Manuelle(); 
            return lRouv_intermediaire_CondInt;
		}

		private delegate double D_Calcul_Rouv_Final_MG(double aRouv_intermediaire, double aRouv_h_1);
        private delegate double D_Calcul_Rouv_Theta_op();
        private delegate double D_Calcul_Rouv_Manuel_Type(double aRouv, RT_Periode_Journee aPeriode, E_Saison aSaison, double aRouv_h_1);
    }

    /// <summary>
    /// Derives a bay group's hourly airflow from the opening of its bays, the wind speed and the
    /// indoor-outdoor temperature difference.
    /// </summary>
    class COMETH_Ouverture_Baies : COMETH_Objet, I_COMETH_Ouverture_Baies
    {
        protected COMETH_Baie_Collection m_Baie_collection;
        private bool m_Is_Traversant;
        protected double m_A_ouv;
        private double m_Theta_i;
        private double m_Theta_ext;
        private double m_Vvent;
        protected double m_Sors;
        private double m_Qv_surv;
        private E_Saison m_Saison = E_Saison.Intersaison;
        Calcul_Debit_Type Calcul_Debit;

        public COMETH_Ouverture_Baies(ICOMETH_Groupe aGroupe, COMETH_Baie_Collection aBaieCollect)
        {
            copy(aGroupe, aBaieCollect);

            // The group's through-ventilation flag, set in copy, fixes the flow formula once for
            // the object's lifetime.
            if (m_Is_Traversant)
            {
                Calcul_Debit = Calcul_Debit_If_Traversant;
            }
            else
            {
                Calcul_Debit = Calcul_Debit_If_Non_Traversant;
            }

        }

        public COMETH_Baie_Collection Baie_Collection
        {
            get { return m_Baie_collection; }
            set { m_Baie_collection = value; }
        }

        public E_Saison Saison
        {
			get { return m_Saison; }
			set {
                if (value == E_Saison.Intersaison_Chauffage) m_Saison = E_Saison.Intersaison;
                else m_Saison = value;
            }
        }

        public void copy(ICOMETH_Groupe aGroupe, COMETH_Baie_Collection aBaiecollect)
        {
			m_Is_Traversant = aGroupe.Delta_trav_surv;
			
			m_Baie_collection = aBaiecollect;
        }

        public void Recoit_Nouvelle_Temperature(double Atemp)
        {
            m_Theta_i = Atemp;
        }

        /// <summary>
        /// Each bay computes its own open section before it is summed; returns true only when the
        /// total area is positive.
        /// </summary>
        private bool Calcul_Aouv()
        {
            this.m_A_ouv = 0;
            foreach (COMETH_Baie lC_Baie in this.m_Baie_collection)
            {
                lC_Baie.Calcul_Section_Ouverture();
                this.m_A_ouv += lC_Baie.A_ouv;
            }

            return this.m_A_ouv > 0;
        }

        private bool Calcul_Rouv()
        {
            bool first_time = false;
            foreach (COMETH_Baie lC_Baie in this.m_Baie_collection)
            {
                // |= does not short-circuit, so every bay computes its ratio; the result is true
                // if any bay returned true.
                first_time |= lC_Baie.Calcul_Rouv();
            }

            return first_time;
        }

        protected double Calcul_Debit_If_Non_Traversant()
        {
            // Single-sided flow: 1800·A·sqrt(max(0.001·v², 0.0035·Httf·|ΔT|)). Example: A 1, v 2,
            // Httf 2, ΔT 5 gives max(0.004, 0.035), so about 1800·0.187 ≈ 337.
            double lResult = 1800 * this.m_A_ouv * Math.Sqrt(Math.Max(0.001 * Math.Pow(m_Vvent, 2), 0.0035 * this.m_Baie_collection.Httf * Math.Abs(m_Theta_ext - m_Theta_i)));
            return lResult;
        }

        protected double Calcul_Debit_If_Traversant()
        {
            // For each of two grid rotations (i = 0 or 45°) it sums the open area of bays facing
            // each of four 90° sectors. It pairs each sector's area with the rest in series,
            // 0.25/sqrt(1/Ah²+1/Ab²), and takes the smaller of the two totals as m_Sors.
            if (this.m_A_ouv == 0) return 0;

            double[,] A_ouv_Collection = new double[2, 4];
            double lALP_To_Plugged;
            double[] lSection = new double[2];
            COMETH_Baie_Collection lTemp;
            COMETH_Baie_Collection lTemp_plugged;
            for (int i = 0; i < 2; i++)
            {
                lTemp = new COMETH_Baie_Collection(this.m_Baie_collection);
                lTemp_plugged = new COMETH_Baie_Collection();

                for (int u = 0; u < 4; u++)
                {
                    A_ouv_Collection[i, u] = 0;
                    // Sector centre angle; lOne_MinusFT and lOne_AddFT wrap the ±45° edges into
                    // 0..360. For i 0, u 0: lMinus 45, lAdd -45, lOne_AddFT 315, so the sector
                    // covers (315,360] and [0,45].
                    lALP_To_Plugged = i * 45 + u * 90;
                    double lMinus = lALP_To_Plugged + 45;
                    double lAdd = lALP_To_Plugged - 45;
                    double lOne_MinusFT = lMinus - 360 * ((int)lMinus / 360);
                    double lOne_AddFT = Math.Max(0 - Math.Sign(lAdd), 0) * 360 + lAdd;

                    foreach (COMETH_Baie lBaie in lTemp)
                    {
                        double Alp = EnvironnementProcheDuProjet.Alpha[lBaie.Id_Ori];

                        if ((Alp <= lOne_MinusFT && Alp >= lOne_MinusFT - 45)
                              || (Alp <= lMinus && Alp >= lALP_To_Plugged)
                              || (Alp > lOne_AddFT && Alp <= lOne_AddFT + 45)
                              || (Alp > lAdd && Alp <= lALP_To_Plugged))
                        {
                            A_ouv_Collection[i, u] += lBaie.A_ouv;

                            lTemp_plugged.Add(lBaie);
                        }
                    }
                    foreach (COMETH_Baie lBaie in lTemp_plugged)
                    {
                        // Assigned bays leave lTemp, so within one rotation a bay counts only
                        // toward the first sector it matches, even on a shared 45° edge.
                        lTemp.Remove(lBaie);
                    }
                    lTemp_plugged.Clear();

                }

                double lQsurv_i = 0;
                if (this.m_A_ouv > 0)
                {
                    for (int u = 0; u < 4; u++)
                    {
                        double A_Haut = A_ouv_Collection[i, u];
                        double A_Bas = this.m_A_ouv - A_ouv_Collection[i, u];

                        // A sector contributes only when both it and the remaining area are open.
                        // Example: Ah 1, Ab 1 gives 0.25/sqrt(2) ≈ 0.177.
                        lQsurv_i += A_Haut > 0 && A_Bas > 0 ? 0.25 / Math.Sqrt(1 / (A_Haut * A_Haut) + 1 / (A_Bas * A_Bas)) : 0;
                    }
                }
                lSection[i] = lQsurv_i;
                lTemp = null;
                lTemp_plugged = null;
            }

            this.m_Sors = Math.Min(lSection[0], lSection[1]);

            // Cross flow is the larger of a wind term, with speed capped at 3, and a stack term on
            // half the total area, times 3600.
            double lQsurv_traversant = 3600 * Math.Max(0.6 * m_Sors * Math.Min(m_Vvent, 3) * Math.Sqrt(0.75),
                0.5 * this.m_A_ouv * Math.Sqrt(0.0035 * this.m_Baie_collection.Httf * Math.Abs(m_Theta_ext - m_Theta_i)));

            A_ouv_Collection = null;
            lSection = null;

            return lQsurv_traversant;
        }

        public COMETH_Echange_Air Calcul_Air_Entrant()
        {
            COMETH_Echange_Air lC_ech_air_ouv = new COMETH_Echange_Air();
            m_Qv_surv = 0;
            m_Vvent = Climat.Vent.Valeur;
            m_Theta_ext = Climat.Theta_ext.Valeur;

            // Flow is computed only when a bay reports an opening and the summed area is positive;
            // otherwise an empty exchange is returned and Qv_surv stays 0.
            if(Calcul_Rouv())
            if (this.Calcul_Aouv())
            {

                m_Qv_surv = Calcul_Debit();

                lC_ech_air_ouv.Type_aj = E_Type_Echange_Air.Ouverture_Baies;
                // The constant equals 1/3600, cancelling the 3600 used in the flow formulas,
                // multiplied by outdoor density.
                lC_ech_air_ouv.Qmaj = 0.0002777777777777778 * Climat.Rho_ext.Valeur * m_Qv_surv;
                lC_ech_air_ouv.Wj = Climat.Wesite.Valeur;
                lC_ech_air_ouv.Taj = m_Theta_ext;
                
            }

            return lC_ech_air_ouv;
        }

        public double Qv_surv
        {
            get { return this.m_Qv_surv; }
        }
        private delegate double Calcul_Debit_Type();
    }
}
