/*
 * Computes how much domestic hot-water heat a gas engine heat pump can supply from recovered heat.
 * A heating or cooling run first calls Calcul_RecupECS_Ch or Calcul_RecupECS_Fr. These interpolate
 * a recovery efficiency from a table indexed by downstream and upstream temperature and store the
 * recoverable heat in Qecs_dispo. Run_Ecs then derates that amount by the downstream temperature,
 * serves demand up to it and charges pump power when it supplies anything. It finally clears
 * Qecs_dispo, so each recovery is used by one Run_Ecs only.
 */
using System;
using RE2020.Extensions;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;
namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS
{
    internal class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS : COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste, IMoteur_Service_ECS
    {
        #region Variables membres

        #region Constantes
        private const double Eff_ECS_util_max_ch = 0.15;
        private const double Eff_ECS_util_max_fr = 0.5;
        #endregion Constantes

        #region Variables internes
        /// <summary>
        /// Efficiency tables indexed [downstream index, upstream index], matching the
        /// Val_Theta_Aval and Val_Theta_Amont axes.
        /// </summary>
        private double[,] m_Matrice_Eff_ECS_Ch;
        private double[,] m_Matrice_Eff_ECS_Fr;
        private double m_Taval_ecs_nom;
        private double m_Tecs_max;
        private double m_Ppompe_ECS;
        private double m_Eff_ECS_pivot;
        private double[] m_Val_Theta_Amont_Ch;
        private double[] m_Val_Theta_Amont_Fr;
        private double[] m_Val_Theta_Aval_Ch;
        private double[] m_Val_Theta_Aval_Fr;
        #endregion Variables internes
		
        #region Variables externes
        
        /// <summary>
        /// Last interpolated recovery efficiency; reset by Init_OnNewHour.
        /// </summary>
        protected double m_Eff_ECS_pc = 0;
        protected double m_LIM_ecs = 0;
         
        
        #endregion Variables externes
                
		#endregion Variables membres
        
        #region Constructeur et destructeur
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService,
            COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
            int aPos_Gen,
            int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService);
            // Hot-water nominal power takes the generator's nominal power.
            Pn_Gen_Ecs = m_Pn_Gen;
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService.Id_Parent_Production_Stockage;

            Q_Cef_Ecs = new RT_Consommations_Energies();
        }
        #endregion Constructeur et destructeur

        #region Fonctions accesseurs
        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        public double[,] Matrice_Eff_ECS_Ch { get { return m_Matrice_Eff_ECS_Ch; } }
        public double[,] Matrice_Eff_ECS_Fr { get { return m_Matrice_Eff_ECS_Fr; } }
        public double Taval_ecs_nom { get { return m_Taval_ecs_nom; } }
        public double Tecs_max { get { return m_Tecs_max; } }
        public double Ppompe_ECS { get { return m_Ppompe_ECS; } }
        public double Eff_ECS_pivot { get { return m_Eff_ECS_pivot; } }
        public double[] Val_Theta_Amont_Ch { get { return m_Val_Theta_Amont_Ch; } }
        public double[] Val_Theta_Amont_Fr { get { return m_Val_Theta_Amont_Fr; } }
        public double[] Val_Theta_Aval_Ch { get { return m_Val_Theta_Aval_Ch; } }
        public double[] Val_Theta_Aval_Fr { get { return m_Val_Theta_Aval_Fr; } }
        #endregion Fonctions accesseurs

        #region Service_ECS
        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get { return RT_Types_Fonctionnements_Generateur.Production_ECS; } }
        public IMoteur_Source_Amont Source_Amont { get; set; }
        public double Theta_amont { get; set; }
        public double Waux_Am { get; set; }
        public double Theta_amb { get; set; }
        public E_Id_En_Gen Id_En_Gen { get { return E_Id_En_Gen.GAZ; } } 
        public int IdEcs_Seul { get; set; }
        public double Wpompe_ecs { get; protected set; }
        public double Qecs_dispo { get; protected set; }
        public double Phi_Rejet { get; protected set; }
        public double Q_fou { get; set; }
        public double Eta_eff { get; protected set; }
        public double Qrest {get; protected set;}
        public double Phi_vc{ get; protected set; }
        public double Qprelec{ get; protected set; }
        public double Waux_Pro { get; protected set; }
        public double Pmax { get; protected set; }
        public double Q_cons { get; protected set; }
        public double Taux_Charge { get; protected set; }
        public double Pn_Gen_Ecs{ get; private set; }
        public double R_fonctecs { get; private set; }
        #endregion Service_ECS

        #region Fonctions privées

        #region Méthodes d'Action
        /// <summary>
        /// Clears the interpolated efficiency, the limitation factor and the pump energy;
        /// Qecs_dispo is not touched here.
        /// </summary>
        public void Init_OnNewHour()
        {
            m_Eff_ECS_pc = 0;
            m_LIM_ecs = 0;
            Wpompe_ecs = 0;
        }
        /// <summary>
        /// The heating and cooling tables and axes are both taken from the same input arrays, so
        /// Calcul_RecupECS_Ch and Calcul_RecupECS_Fr interpolate on the same data.
        /// </summary>
        private void Copy(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS) {
            m_Matrice_Eff_ECS_Ch = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Eff_ECS;
            m_Matrice_Eff_ECS_Fr = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Eff_ECS;
            m_Eff_ECS_pivot = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Eff_ECS_pivot;
            m_Tecs_max = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Tecs_max;
            m_Taval_ecs_nom = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Taval_ecs_nom;
            m_Ppompe_ECS = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Ppompe_ECS;
            m_Val_Theta_Amont_Ch = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Amont;
            m_Val_Theta_Amont_Fr = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Amont;
            m_Val_Theta_Aval_Ch = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Aval;
            m_Val_Theta_Aval_Fr = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Aval;
        }
        /// <summary>
        /// Sets Qecs_dispo to the absorbed energy aQabs times an efficiency interpolated at the
        /// downstream and upstream temperatures.
        /// </summary>
        public void Calcul_RecupECS_Ch(double aQabs, double aTamont, double aTaval)
        {
            int p = 1;
            int P = 1;
            // Each axis needs at least two entries, in ascending order with distinct neighbours,
            // otherwise the ratios below divide by zero.
            int n = m_Val_Theta_Aval_Ch.Length - 1;
            int N = m_Val_Theta_Amont_Ch.Length - 1;
            // The search stops at the first axis value at or above the temperature, or at the last
            // index, so p always ranges from 1 to n.
            for (; aTaval > m_Val_Theta_Aval_Ch[p] && p < n; p++) ;
            for (; aTamont > m_Val_Theta_Amont_Ch[P] && P < N; P++) ;
            double ThetaReel = Math.Min(aTaval, m_Val_Theta_Aval_Ch[n]);
            // Worked example on axis 30, 40, 50: 45 gives p 2 and Rx 0.5; 60 is clamped to 50, so
            // Rx is 1; 20 is raised to 30 with p 1, so Rx is 0. Temperatures outside the axis
            // therefore use the edge values.
            double Rx = ((Math.Max(ThetaReel, m_Val_Theta_Aval_Ch[0])) - m_Val_Theta_Aval_Ch[p - 1]) / (m_Val_Theta_Aval_Ch[p] - m_Val_Theta_Aval_Ch[p - 1]);
            double ThetaReel2 = Math.Min(aTamont, m_Val_Theta_Amont_Ch[N]);
            double Ry = ((Math.Max(ThetaReel2, m_Val_Theta_Amont_Ch[0])) - m_Val_Theta_Amont_Ch[P - 1]) / (m_Val_Theta_Amont_Ch[P] - m_Val_Theta_Amont_Ch[P - 1]);
            // Bilinear blend of the four table corners around the point; with Rx and Ry both 0 it
            // returns the corner [p-1, P-1] exactly.
            m_Eff_ECS_pc = (1 - Rx) * (1 - Ry) * m_Matrice_Eff_ECS_Ch[p - 1, P - 1] + (1 - Rx) * Ry * m_Matrice_Eff_ECS_Ch[p - 1, P] + Rx * (1 - Ry) * m_Matrice_Eff_ECS_Ch[p, P - 1] + Rx * Ry * m_Matrice_Eff_ECS_Ch[p, P];
            Qecs_dispo = aQabs * m_Eff_ECS_pc;
        }
        /// <summary>
        /// Same interpolation as Calcul_RecupECS_Ch, on the cooling-side tables.
        /// </summary>
        public void Calcul_RecupECS_Fr(double aQabs, double aTamont, double aTaval)
        {
            int p = 1;
            int P = 1;
            int n = m_Val_Theta_Aval_Fr.Length - 1;
            int N = m_Val_Theta_Amont_Fr.Length - 1;
            for (; aTaval > m_Val_Theta_Aval_Fr[p] && p < n; p++) ;
            for (; aTamont > m_Val_Theta_Amont_Fr[P] && P < N; P++) ;
            double ThetaReel = Math.Min(aTaval, m_Val_Theta_Aval_Fr[n]);
            double Rx = ((Math.Max(ThetaReel, m_Val_Theta_Aval_Fr[0])) - m_Val_Theta_Aval_Fr[p - 1]) / (m_Val_Theta_Aval_Fr[p] - m_Val_Theta_Aval_Fr[p - 1]);
            double ThetaReel2 = Math.Min(aTamont, m_Val_Theta_Amont_Fr[N]);
            double Ry = ((Math.Max(ThetaReel2, m_Val_Theta_Amont_Fr[0])) - m_Val_Theta_Amont_Fr[P - 1]) / (m_Val_Theta_Amont_Fr[P] - m_Val_Theta_Amont_Fr[P - 1]);
            m_Eff_ECS_pc = (1 - Rx) * (1 - Ry) * m_Matrice_Eff_ECS_Fr[p - 1, P - 1] + (1 - Rx) * Ry * m_Matrice_Eff_ECS_Fr[p - 1, P] + Rx * (1 - Ry) * m_Matrice_Eff_ECS_Fr[p, P - 1] + Rx * Ry * m_Matrice_Eff_ECS_Fr[p, P];
            Qecs_dispo = aQabs * m_Eff_ECS_pc;
        }
        /// <summary>
        /// Returns the factor 0 to 1 applied to recovered heat. With Tecs_max 60 and Taval_ecs_nom
        /// 50, a downstream temperature of 52 gives 8/10 = 0.8 and 45 gives 15/10, capped at 1.
        /// Anything above 55, that is Tecs_max minus 5, gives 0.
        /// </summary>
        public double Limitation_Ech(double aTaval)
        {
            if (aTaval > m_Tecs_max-5) return 0;
            return Math.Min(1, Math.Max(0, m_Tecs_max - aTaval) / (m_Tecs_max - m_Taval_ecs_nom));
        }
        public double Consommation_Pompe_ECS(double aQfou)
        {
            // A fixed pump power is charged whenever any heat is supplied, regardless of the
            // amount.
            if (aQfou > 0) return m_Ppompe_ECS;
            return 0;
        }
        /// <summary>
        /// Returns the supplied hot-water heat: the demand, capped by recovered heat after the
        /// temperature limitation.
        /// </summary>
        public double Run_Ecs(double aQreq, double aTaval, double aRat_puiDispo)
        {
            m_LIM_ecs = Limitation_Ech(aTaval);
            // Derating happens here rather than in the recovery calculation, so it uses the
            // hot-water downstream temperature.
            Qecs_dispo = Qecs_dispo*m_LIM_ecs;
            Q_fou = Math.Min(aQreq, Qecs_dispo);
            Wpompe_ecs = Consommation_Pompe_ECS(Q_fou);
            // Clearing the availability means a second Run_Ecs without a new recovery call
            // supplies 0.
            Qecs_dispo = 0;
            return Q_fou;
        }
        #endregion Méthodes d'Action

		#endregion Fonctions privées
    }
}
