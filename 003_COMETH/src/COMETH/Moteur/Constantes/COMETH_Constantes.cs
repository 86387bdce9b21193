/*
 * Holds the engine's fixed coefficients, reference conditions, physical properties and result-file
 * name parts, plus small lookup tables that are read through accessor methods. Most members are
 * compile-time constants. The primary-energy vector, the cogeneration tables,
 * Nbj_seq_conventionnel and the three altitude corrections are static fields instead. The
 * accessors turn an enum or integer straight into an array index, so callers must pass values that
 * land inside the tables.
 */
using RE2020.Extensions;
using COMETH.Extensions.Enums;

namespace COMETH.Moteur.Constantes
{
    /// <summary>
    /// Public const values are copied into calling code when that code is compiled, so a change
    /// here only reaches other assemblies once they are rebuilt.
    /// </summary>
    public class COMETH_Constantes
    {

        internal const int m_Niveau_Arrondi = 1;

        public const double m_Hri = 5.5;
        public const double m_Hci = 2.5;
        public const double m_Hrs = 6.6;
        public const double m_His = 9.1;
        public const double m_Hre = 5.5;
        public const double m_He = 25.0;
        public const double m_Ratio_parois_interne = 4.5;

        public const double m_Rho_Ref = 1.2;
        public const double m_Temp_Ref = 19.0;

        #region Coefficients pour Rho_Ref
        public const double m_Cw = 0.001;   //Wh / kg
        public const double m_Cst = 0.0035;  //Wh / m3 / °C

        #endregion       

        public const double m_Cd_go = 0.6;

        public const double m_dCp = 0.75;

        public const double m_Vventmax = 3; // m/s

        public const double m_Pel = 0.8;

        public const double m_Theta_uw = 40.0; //ECS  en °C

        public const double lQ_nominal_douches_bains = 480; // conso ecs 480 l par jour l'eau bien mitigé à 40 °C

        public const double lDelta_t_nominal_douches_bains = 0.083; // temps de tirage des douches bains à 9 l/ min donc le volume due à un débit spécifique de 1 l/min est de 720
		#region Donnees des douches       

        public const double lDeltaTheta_douches_bains = 3.0;
        #endregion

        public const double m_Theta_Ext_Reg_Sup = 15.0;

        public const double m_Beta1 = 30.0;

        public const double m_Beta2 = 60.0;

        public const double m_Beta3 = 120.0;

        public const double m_Beta4 = 150.0;

        public const float m_AlphaConv = 1f / 2f;

        public const double m_Theta_Amb_Ch = 20.0; //oCelcius

        public const double m_Theta_Amb_Fr = 26.0; //oCelcius

        public const double m_Alb = 0.2;  // albedo du sol pour les moyennes mensuelles

        /// <summary>

        /// Albedo du sol pour l'éclairage naturel en DJU unifié

        /// </summary>
        public const double m_Alb_ecl = 0.2;

        public const double m_DeltaP_Ref1 = 20.0;

        public const double m_Cd = 0.68;

        public const double m_n_app_sol_et = 0.8;
        public const double m_n_att_Sw = 0.9;
        public const double m_n_att_Tl = 0.9;
        public const double m_Theta_2nd_e = 53.0;
        public const double m_Pec_ins_int = 75.0;
        public const double m_Pec_ins_ext = 8.0;

        /// <summary>
        /// This is static readonly rather than const, so 14 is read at run time instead of being
        /// copied into callers.
        /// </summary>
        internal static readonly int Nbj_seq_conventionnel = 14;

        #region Constant generique

        public const double m_Cv = 1830.0;
        public const double m_Ca = 1006.0;
        public const double m_Ce = 4190.0;
        public const double m_Hfg = 2.5e6;
        public const double m_g = 9.81;
        public const double m_Ma = 28.976;
        public const double m_Mw = 18.0;
        public const double m_Rho_Eau = 998.0;
        public const double m_Cp_Eau = 1.163;
        public const double m_Rho_Air = 1.22;
        /// <summary>
        /// Equals 1/3.6, since one watt-hour is 3.6 kJ: 36 kJ times this factor gives 10 Wh.
        /// </summary>
        public const double m_K_Kj_Wh = 0.2777777777777778;
        public const double m_Lv_eau = 2500.0; //kJ/kg

        #endregion

        #region constants Eau
        public const double m_Rho_EauGlycolee = 1040.0;
        public const double m_Lambda_EauGlycolee = 0.496;
        public const double m_Mu_EauGlycolee = 0.001516;
        public const double m_Cp_EauGlycolee = 3751.0;
        #endregion
        #region constants Air
        public const double m_Cp_Air = 1004.0;
        #endregion
        #region constants Eclairage
        public const double m_Eff_ecl_mob = 1.0;
        #endregion
        /// <summary>
        /// Duplicates m_Cp_Eau, while Cst_Rho_Eau below uses 1000 against 998 for m_Rho_Eau;
        /// editing one copy leaves code that reads the other unchanged.
        /// </summary>
        public const double Cst_Cp_Eau = 1.163;
        public const double Cst_Rho_Eau = 1000.0;

        public const string Cst_Nom_Fichier_Excel_Resultats = "Res_T5_Norbel_Mod_Appart";
        public const string Cst_Post_Id_ECS_Nom_Fichier_Excel_Resultats = "ECS";
        public const string Cst_Post_Id_MIXTE_Nom_Fichier_Excel_Resultats = "Mixte";

        #region Parametres de mise en régime des generateurs en dehors de la simulation principale

        public const double m_Temp_Initial = 18;

        #endregion

        #region Vecteur des coefficients de co-emission energie primaire
        private static double[] Coef_EP = new double[] { 1.000, 1.000, 1.000, 1.000, 2.300, 1.000 };

        /// <summary>
        /// Maps the enum's integer to an index as integer / 10 - 1: 50 gives 4 and returns 2.300,
        /// and 10 to 19 all give 0. Integers below 10 or from 70 up fall outside the array and
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static double m_Coef_EP( E_Id_En_Gen aId_En_Gen)
        {
            return Coef_EP[(int) aId_En_Gen/10 - 1];
        }

        /// <summary>
        /// Uses the integer directly as the index with no shift, unlike the enum overload, so it
        /// expects 0 to 5 rather than 10 to 69.
        /// </summary>
        public static double m_Coef_EP( int aId_En_Gen)
        {
            return Coef_EP[ aId_En_Gen];
        }

        #endregion

        #region Parametrage cogeneration
        private static double[,] Taplp_coge_appoint_integre = new double[,] { { 1.000, 5.0000, 0.400, 0.020 }, { 1.000, 5.0000, 0.400, 0.0200 } };
        private static double[,] Taplp_coge_appoint_separe = new double[,] { { 1.000, 5.0000, 0.400, 0.020 }, { 1.000, 5.0000, 0.400, 0.0200 } };
        /// <summary>
        /// Jagged array of the two 2 by 4 tables, picked by the enum's integer value, 0 or 1; both
        /// tables hold the same numbers.
        /// </summary>
        private static double[][ ,] Taplp_coge = new double[][,] { Taplp_coge_appoint_integre, Taplp_coge_appoint_separe };

        /// <summary>
        /// Returns the stored array itself, not a copy, so writing into the result changes what
        /// every later call returns.
        /// </summary>
        public static double[,] m_Taplp_coge(E_Cogeneration_Appoint_Separe_Integre aCoge_Appoint_Separe_Integre)
        {
            return Taplp_coge[ ( int)aCoge_Appoint_Separe_Integre];
        }


        #endregion
        #region constance climatique
        /// <summary>
        /// These are plain static fields, not const, so any code can change these corrections at
        /// run time for every later reader.
        /// </summary>
        public static double  m_corr_alt_Theta_ext =  0.005;
        public static double m_corr_alt_Wesite = 0.0025;
        public static double m_corr_alt_Teau = 0.005;
        #endregion
    }
}
