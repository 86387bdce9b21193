using System;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;

namespace COMETH.Moteur.Pv.Photovoltaique
{
    /// <summary>
    /// Classe du moteur de calcul des capteurs Photovoltaique
    /// </summary>
    public class COMETH_Capteur_PV : COMETH_Objet, IMoteur_Capteur_PV
    {

        /// <summary>
        /// Pi Par 180 (degré)
        /// </summary>
        private const double m_Pi_Par_180 = Math.PI / 180;

        #region ///MEMBRES INTERNES///

        /// <summary>
        /// Facteur lié à l'influence de l'albédo sur l'ecart sol/ciel
        /// </summary>
        public double FfDir { get; set; }

        /// <summary>
        /// Facteur lié à l'influence de l'albédo sur le facteur de réduction pour ciel nuageux
        /// </summary>
        public double FfDiff { get; private set; }

        /// <summary>
        /// G
        /// </summary>
        public double G { get; private set; }

        /// <summary>
        /// Hs
        /// </summary>
        public double Hs { get; set; }

        /// <summary>
        /// Azimut de rayonnement
        /// </summary>
        public double Az_rel { get; set; }

        /// <summary>
        /// Puissance capteur MPPT
        /// </summary>
        public double Pcapteur_MPPT { get; set; }

        #endregion

        #region ///MEMBRES PRIVES///

        /// <summary>
        /// Fopt du capteur PV en direct
        /// </summary>
        private double m_Fopt_Rrp = 0;

        /// <summary>
        /// Fopt du capteur PV en difus
        /// </summary>
        private double m_Fopt_Dfp = 0;

        /// <summary>
        /// Fopt du capteur PV en réfléchi
        /// </summary>
        private double m_Fopt_Drp = 0;
        #endregion

        #region ///CONSTRUCTEUR///

        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="aICapteur_PV"></param>
        public COMETH_Capteur_PV(ICOMETH_Capteur_PV aICapteur_PV)
        {
            // FfDir and FfDiff start at 1, so the direct and diffuse terms are unscaled by
            // default. FfDiff has a private setter and stays 1 outside this class.
            FfDir = 1;
            FfDiff = 1;
            this.Data = aICapteur_PV;
        }
        #endregion

        #region ///ACCESSEURS/// 

        /// <summary>
        /// ID de l'orientation des capteurs PV
        /// </summary>
        public int Id_Ori { get { return this.Data.Id_Ori; } set { } }

        /// <summary>
        /// Accesseur des données d'entrée du capteur
        /// </summary>
        public ICOMETH_Capteur_PV Data { get; set; }
        #endregion

        #region ///METHODES///

        /// <summary>
        /// Calcul des facteurs
        /// </summary>
        private void Fopts()
        {
            double angle_direct = 0;
            double angle_ciel = 0;
            double lBeta = EnvironnementProcheDuProjet.Beta[Data.Id_Ori];

            // These are equivalent incidence angles in degrees, quadratic in Beta. At Beta = 0
            // they give 59.7 and 90. As wired below, angle_direct weights the diffuse term and
            // angle_ciel the reflected term.
            angle_direct = 59.7 - 0.13888 * lBeta + 0.001497 * lBeta * lBeta;
            angle_ciel = 90 - 0.5788 * lBeta + 0.002693 * lBeta * lBeta;

            m_Fopt_Dfp = Fopt(angle_direct);
            m_Fopt_Rrp = Fopt(angle_ciel);
            m_Fopt_Drp = Fopt(EnvironnementProcheDuProjet.Get_Theta(Data.Id_Ori));
        }

        /// <summary>
        /// Calcul des facteurs
        /// </summary>
        /// <param name="angle">Angle en paramètre d'entrée</param>
        /// <returns></returns>
        private double Fopt(double angle)
        {
            // The angle is capped at 87° so that 1/cos stays finite. The factor is 1 at 0°, 0.95
            // at 60° and about 0.095 at 87°. Any larger angle, such as angle_ciel = 90, gives that
            // same value.
            return 1 - 0.05 * (1 / Math.Cos(Math.Min(87, angle) * m_Pi_Par_180) - 1);
        }

        /// <summary>
        /// Calcul du rayonnement incident
        /// </summary>
        public double RayonnementIncident()
        {
            // The factors are rebuilt on every call, so G always uses the current Get_Theta value.
            Fopts();
            // G is stored because CalculTempMoy_Capteur and Puissance_Capteur read it.
            // RayonnementIncident must run before them in each step.
            G = m_Fopt_Drp * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(Data.Id_Ori) * FfDir
               + m_Fopt_Dfp * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(Data.Id_Ori) * FfDiff
               + m_Fopt_Rrp * EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(Data.Id_Ori);

            return G;
        }

        /// <summary>
        /// Calcul de la température du capteur
        /// </summary>
        private double CalculTempMoy_Capteur()
        {
            double Answer = Climat.Theta_ext.Valeur;
            double Ts = Climat.Temp_Ciel.Valeur;
            // This is a weighted mean of outdoor and sky temperature plus a solar rise. With F = 0
            // it becomes Theta_ext + G*(CoefReducSolaire - RendStc)/U1. U1 + F*U2 must be
            // non-zero.
            Answer = Data.U1 * Climat.Theta_ext.Valeur / (Data.U1 + Data.F * Data.U2) + Data.F * Data.U2 * Ts / (Data.U1 + Data.F * Data.U2) + G * (Data.CoefReducSolaire - Data.RendStc) / (Data.U1 + Data.F * Data.U2);
            return Answer;
        }

        /// <summary>
        /// Calcul de la puissance du capteur
        /// </summary>
        public double Puissance_Capteur()
        {
            // Power is scaled to 1000 W/m² and 25 °C. For example, G = 1000 at 25 °C gives
            // Nb_capteurs_PV * Pc. The 0.0001 floor keeps the log defined at G = 0, where the
            // G/1000 factor makes the result 0. Both Max(0, …) keep the corrections from going
            // negative.
            Pcapteur_MPPT =
            Data.Nb_capteurs_PV * Data.Pc * (G / 1000) *
                      Math.Max(0, (1 + Data.CorBasseLumiere * Math.Log(Math.Max(0.0001, G) / 1000))) *
                      Math.Max(0, 1 - Data.Mu * (CalculTempMoy_Capteur() - 25));

            return Pcapteur_MPPT;
        }
        #endregion

    }
}
