using GARTARA_Data;
using System;
using System.Linq;

using RE2020.Extensions;
using RE2020.Extensions.Enums;

using COMETH.ExtensionsManager;

namespace COMETH.Moteur.Eex.Meteo.Climat
{
    /// <summary>
    /// Classe fournissant les données climatiques du projet courant
    /// </summary>
    public class COMETH_ClimatDuProjetCourant : IObjetBase, COMETH.Moteur.Cadenceur.ICadenceurObserver
    {
        private bool mIsDisposed = false;
        private COMETH_Matrice_Meteo m_Matrice_Meteo;
        private bool m_IsCorrectionMeteo;
        private double[] m_Theta_J_Precedent;

        private double m_DirVent = 0.0;
        private E_Type_Etude_Sensibilite m_Type_Etude_Sensibilite;
        private double m_Cven;
        private double m_theta_ei_moy_J;
        private double m_theta_ei_moy_j_1;
        private double m_Eseq;
        private System.Text.StringBuilder m_Zone_Solaire;
        private double m_TAM;
        private double m_Delta_Ta;
        /// <summary>
        /// Température radiation moyenne du jour j en °C
        /// </summary>
        private double m_theta_rm_J;

        private int m_DebutConfAdapt = 1;
        private int m_FinConfAdapt = -1;

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        public COMETH_ClimatDuProjetCourant(int dureeSimu, bool aIsCorrectionMeteo)
            : base()
        {
            m_Zone_Solaire = new System.Text.StringBuilder();
            Matrice_Meteo = new COMETH_Matrice_Meteo();

            Mode = new SortieMoteur<E_Mode_de_calcul>();

            Vent = new SortieMoteur<double>();   

            Theta_ext = new SortieMoteur<double>();
            Wesite = new SortieMoteur<double>();
            Temp_Ciel = new SortieMoteur<double>();
            Vent = new SortieMoteur<double>();
            Teau = new SortieMoteur<double>();
            Hs = new SortieMoteur<double>();
            As = new SortieMoteur<double>();
            Temp_Base = new SortieMoteur<double>();
            Rho_ext = new SortieMoteur<double>();

            m_IsCorrectionMeteo = aIsCorrectionMeteo;
            // Ring buffer of the last 24 hourly air temperatures, indexed by aTsimul % 24.
            m_Theta_J_Precedent = new double[24];

            // One entry per simulation step, so aTsimul must stay below dureeSimu.
            Theta_rm_J_annuelle = new double[dureeSimu];
            Is_Conf_Adapt_annuelle = new int[dureeSimu];
        }

        /// <summary>
        /// Méthode de Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (!mIsDisposed)
            {
                if (disposing)
                {
                    // Only drops the matrix reference. UpdateValues after Dispose fails on the
                    // null matrix.
                    m_Matrice_Meteo = null;
                }
            }
            mIsDisposed = true;
        }

        #region Implementation of IClimat

        /// <summary>
        /// Index de la ligne mto
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Nom de la ligne mto
        /// </summary>
        public string Name { get; set; }

        public bool IsCorrectionMeteo
        {
            get { return m_IsCorrectionMeteo; }
            set { m_IsCorrectionMeteo = value; }
        }

        /// <summary>
        /// Zone climatique été interieur ou littoral
        /// </summary>        
        public E_Zone_Ete Zone_Ete_Int_Lit { get; set; }

        public double CorrAlt { get; set; }

        public ISortieMoteur<E_Mode_de_calcul> Mode { get; set; }

        /// <summary>
        /// Type d'étude de sensibilité
        /// </summary>
        public E_Type_Etude_Sensibilite Type_Etude_Sensibilite
        {
            get { return m_Type_Etude_Sensibilite; }
            set { m_Type_Etude_Sensibilite = value; }
        }

        /// <summary>
        /// Coéfficient de correction du vent
        /// </summary>
        public double Cven { get; set; }

        public double Vvent_ThD { get; set; }

        /// <summary>
        /// Température de la volte céleste en °C
        /// </summary>
        public ISortieMoteur<double> Temp_Ciel { get; set; }

        /// <summary>
        /// Température de l'air exterieur en (°C)
        /// </summary>
        public ISortieMoteur<double> Theta_ext { get; set; }

        /// <summary>
        /// Température moyenne des radiations du jour J en (°C)
        /// </summary>
        public double Theta_rm_J { get { return m_theta_rm_J; } }

        /// <summary>
        /// Température moyenne des radiations du jour J en (°C) - A la maille annuelle
        /// </summary>
        public double[] Theta_rm_J_annuelle { get; private set; }

        /// <summary>
        /// Confort adaptatif à la maille annuelle
        /// </summary>
        public int[] Is_Conf_Adapt_annuelle { get; private set; }

        /// <summary>
        /// Valeur de l'humidité absolue extérieure
        /// </summary>
        public ISortieMoteur<double> Wesite { get; set; }

        public double dTeciel { get { return Temp_Ciel.Valeur - Theta_ext.Valeur; } }

        /// <summary>
        /// Température des locaux adjacents non chauffés
        /// </summary>
        public ISortieMoteur<double> Temp_Base { get; set; }

        /// <summary>
        /// Vitesse du vent à 10m (m/s)
        /// </summary>
        public ISortieMoteur<double> Vent { get; set; }

        /// <summary>
        /// Direction du vent
        /// </summary>
        public double DirVent { get { return m_DirVent; } }

        /// <summary>
        /// Precipitation
        /// </summary>
        public double Eseq
        {
            get { return m_Eseq; }
            set { m_Eseq = value; }
        }

        /// <summary>
        /// Masse volumique de l'air exterieur en (kg/m^3)
        /// </summary>
        public ISortieMoteur<double> Rho_ext { get; set; }

        /// <summary>
        /// Liste des zones Climatiques de la meteo. (anciennement RAM)
        /// </summary>
        public System.Text.StringBuilder Zone_Solaire
        {
            get { return m_Zone_Solaire; }
            set { m_Zone_Solaire = value; }
        }

        public double TAM
        {
            get { return m_TAM; }
            set { m_TAM = value; }
        }

        public double Delta_Ta
        {
            get { return m_Delta_Ta; }
            set { m_Delta_Ta = value; }
        }

        /// <summary>
        /// Température de l'eau en °C
        /// </summary>
        public ISortieMoteur<double> Teau { get; set; }

        /// <summary>
        /// Matrice Meteo DJU
        /// </summary>
        public COMETH_Matrice_Meteo Matrice_Meteo { get { return m_Matrice_Meteo; } set { m_Matrice_Meteo = value; } }

        /// <summary>
        /// Azimuth du soleil
        /// </summary>
        public ISortieMoteur<double> As { get; private set; }

        /// <summary>
        /// Azimuth du soleil
        /// </summary>
        public double As_prim { get; protected set; }

        /// <summary>
        /// Hauteur du soleil
        /// </summary>
        public ISortieMoteur<double> Hs { get; private set; }

        /// <summary>
        /// Jour astro pour le rayonnement solaire direct
        /// </summary>
        public int Jour_astro { get; protected set; }

        /// <summary>
        /// Direct horizontal
        /// </summary>
        public double Idi { get; internal set; }

        /// <summary>
        /// Direct sur plan normal
        /// </summary>
        public double Idn { get; internal set; }

        /// <summary>
        /// Indique si le pas de temps est en période de confort adaptatif
        /// </summary>
        [GARTARA_Data_Property(Title = "Is Confort Adaptatif")]
        public bool Is_Conf_Adapt { get; private set; }

        public int DebutConfAdapt { get { return m_DebutConfAdapt; } }
        public int FinConfAdapt { get { return m_FinConfAdapt; } }

        #endregion
        #region Implementation of IMoteurEvol

        public void Init()
        {
            if (m_IsCorrectionMeteo)
            {
                (Temp_Base as SortieMoteur<double>).Valeur = Temp_Base.Valeur - 0.005 * CorrAlt;
            }
            else
            {
                (Temp_Base as SortieMoteur<double>).Valeur = Temp_Base.Valeur;
            }

            // Only the CNTN_2020 modes compute an adaptive comfort period. The other modes keep
            // the defaults.
            if (Mode.Valeur == E_Mode_de_calcul.CNTN_2020_Stocke || Mode.Valeur == E_Mode_de_calcul.CNTN_2020_Destocke)
            {
                Calcul_Periode_Conf_Adapt();
            }
        }

        public virtual void UpdateValues(int aTsimul, int aDureeSimul)
        {
            try
            {
                // Inclusive hour bounds. With the defaults 1 and -1 this is never true, so only
                // Calcul_Periode_Conf_Adapt can open a period.
                Is_Conf_Adapt = aTsimul >= m_DebutConfAdapt && aTsimul <= m_FinConfAdapt;
                Is_Conf_Adapt_annuelle[aTsimul] = Convert.ToInt16(Is_Conf_Adapt);

                (Theta_ext as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 1];
                (Wesite as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 2];
                Idn = m_Matrice_Meteo.Data_Meteo[aTsimul, 3];
                Idi = m_Matrice_Meteo.Data_Meteo[aTsimul, 4];
                (Temp_Ciel as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 5];
                (Teau as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 7];
                (Hs as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 8];
                (As as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 9];
                (Vent as SortieMoteur<double>).Valeur = m_Matrice_Meteo.Data_Meteo[aTsimul, 6] * Cven;

                // Hs is in degrees. The threshold of 0.0001 rad marks the sun as above the
                // horizon.
                if ((Hs.Valeur * Math.PI / 180.0) >= 0.0001)
                {
                    Jour_astro = 1;
                }
                else
                {
                    Jour_astro = 0;
                }

                #region Correction de l'azimuth: As varie de -180 à 180 degrés et As_prim de 0 à 360
                if (As.Valeur < 0.0)
                {
                    // For example, As = -90 gives As_prim = 270.
                    As_prim = As.Valeur + 360.0;
                }
                else
                {
                    As_prim = As.Valeur;
                }
                #endregion

                // Traitement de la nouvelle correction météo selon altitude :     5/10/2019  
                if (m_IsCorrectionMeteo)
                {
                    Traitement_Climat(CorrAlt);
                }
                else
                {
                    Traitement_Climat(0.0);
                }

                // Température extérieure moyenne du jour période — θrm.j
                // — pour j =1 à 2:  θrm.j = θ.e.moy.j
                // — pour j =3 à 365:  θrm.j = 0,8 x θrm.j–1 + 0,2 x θei.moy.J–1 avec θei.moy.J des 24 heures du jour j
                if (aTsimul < 24)
                {
                    // On the first day the value is 0, and Theta_rm_J_annuelle keeps its default 0
                    // for hours 0 to 23.
                    m_theta_rm_J = 0.0;
                }
                else
                {
                    if ((aTsimul % 24) == 0)
                    {
                        m_theta_ei_moy_j_1 = Theta_rm_J;
                        // Température moyenne de l'air extérieur sur les 24 heures précédentes
                        m_theta_ei_moy_J = m_Theta_J_Precedent.Average();
                        // Smoothed daily mean, held for all 24 hours of the day. For example, day
                        // 1 averages 10 °C, so from hour 24 the value is 0.8 x 0 + 0.2 x 10 = 2.0.
                        // If day 2 averages 12 °C, from hour 48 it is 0.8 x 2.0 + 0.2 x 12 = 4.0.
                        m_theta_rm_J = 0.8 * m_theta_ei_moy_j_1 + 0.2 * m_theta_ei_moy_J;
                    }
                    Theta_rm_J_annuelle[aTsimul] = Theta_rm_J;
                }
                // Written only after the day-boundary average above, so at hour 24k the buffer
                // still holds hours 24(k-1) to 24k-1. It stores Theta_ext after the altitude
                // correction.
                m_Theta_J_Precedent[aTsimul % 24] = Theta_ext.Valeur;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Corrects the values in place, so it must run exactly once per step, after the raw values
        /// are loaded. A second call would subtract the correction again. Temp_Ciel is not
        /// corrected.
        /// </summary>
        private void Traitement_Climat(double aCorrectionAltitude)
        {
            (Theta_ext as SortieMoteur<double>).Valeur = Theta_ext.Valeur - 0.005 * aCorrectionAltitude;

            // Wesite est en g
            (Wesite as SortieMoteur<double>).Valeur = (Wesite.Valeur - 0.0025 * aCorrectionAltitude) / 1000.0;

            (Teau as SortieMoteur<double>).Valeur = Teau.Valeur - 0.005 * aCorrectionAltitude;

            (Rho_ext as SortieMoteur<double>).Valeur = (350.4 / (273.0 + Theta_ext.Valeur));
        }

        private void Calcul_Periode_Conf_Adapt()
        {
            double[] Theta_ext_moy_j = new double[365];
            Theta_ext_moy_j[0] = 0;

            // Day i averages the hours of day i-1, with the altitude correction applied whatever
            // IsCorrectionMeteo is. This reads rows 0 to 8735 of Data_Meteo.
            for (int i = 1; i < 365; i++)
            {
                double SommeTheta_ext = 0;
                for (int j = 24 * (i - 1); j < 24 * i; j++)
                {
                    SommeTheta_ext += m_Matrice_Meteo.Data_Meteo[j, 1] - 0.005 * CorrAlt;
                }
                SommeTheta_ext = SommeTheta_ext / 24;
                Theta_ext_moy_j[i] = 0.8 * Theta_ext_moy_j[i - 1] + 0.2 * SommeTheta_ext;
            }

            // Debut confort adaptatif
            int m = 365;
            bool debutTrouve = false;
            // If no day reaches 16 °C, m stays 365 and the start hour is 8760.
            for (int k = 0; (!debutTrouve && (k < 365)); k++)
            {
                if (Theta_ext_moy_j[k] >= 16)
                {
                    debutTrouve = true;
                    m = k;
                }
            }

            // Fin confort adaptatif
            int n = 0;
            bool finTrouve = false;
            // If no day reaches 16 °C, n stays 0 and the end hour is 23. The start is then after
            // the end, so no hour is adaptive.
            for (int k = 364; (!finTrouve && (k >= 0)); k--)
            {
                if (Theta_ext_moy_j[k] >= 16)
                {
                    finTrouve = true;
                    n = k;
                }
            }

            // Converts days to hours: from the first hour of day m to the last hour of day n. For
            // example, m = 120 and n = 250 give hours 2880 to 6023.
            m_DebutConfAdapt = m * 24;
            m_FinConfAdapt = n * 24 + 23;
        }
    }
}
