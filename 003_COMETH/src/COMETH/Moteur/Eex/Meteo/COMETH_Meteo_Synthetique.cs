using System;

namespace COMETH.Moteur.Eex.Meteo
{
    /// <summary>
    /// Météo synthétique d'un site de France métropolitaine (région parisienne, latitude 48,8° N, longitude 2,3° E) pour les 8760 heures de l'année.
    /// Les fichiers météo réglementaires sont une donnée du fabricant absente de ce fragment : cette météo les remplace sous sa forme la plus simple,
    /// calculée heure par heure (temps universel, comme le cadenceur) :
    /// température extérieure = moyenne annuelle + sinusoïde annuelle (minimum mi-janvier) + sinusoïde journalière (minimum à 3 h TU),
    /// humidité relative constante, rayonnement de ciel clair (modèle de Meinel) à partir de la géométrie solaire, vent constant,
    /// température de ciel de Swinbank, température d'eau froide sinusoïdale décalée d'un mois.
    /// Colonnes de Data_Meteo (lues par COMETH_ClimatDuProjetCourant) : 0 heure, 1 température extérieure (°C), 2 humidité absolue (g/kg),
    /// 3 rayonnement direct normal (W/m²), 4 rayonnement diffus horizontal (W/m²), 5 température de ciel (°C), 6 vitesse du vent à 10 m (m/s),
    /// 7 température de l'eau froide (°C), 8 hauteur du soleil (°), 9 azimut du soleil (°, 0 au sud, positif vers l'ouest).
    /// </summary>
    public class COMETH_Meteo_Synthetique
    {
        /// <summary>
        /// Température moyenne annuelle (°C)
        /// </summary>
        public const double TAM = 11.0;

        /// <summary>
        /// Amplitude annuelle de la température extérieure (°C)
        /// </summary>
        public const double Delta_Ta = 7.5;

        /// <summary>
        /// Amplitude journalière de la température extérieure (°C)
        /// </summary>
        public const double Amplitude_Jour = 4.0;

        /// <summary>
        /// Température extérieure de base : la plus basse de l'année synthétique (°C)
        /// </summary>
        public const double Temp_Base = TAM - Delta_Ta - Amplitude_Jour;

        private const double m_Latitude = 48.8;
        private const double m_Longitude = 2.3;
        private const double m_Humidite_Relative = 0.8;
        private const double m_Vent = 4.0;

        public double[,] Data_Meteo(int aNb_Lignes)
        {
            double[,] lData = new double[aNb_Lignes, 10];
            double lPhi = m_Latitude * Math.PI / 180.0;
            for (int lHeure = 0; lHeure < aNb_Lignes; lHeure++)
            {
                int lJour = lHeure / 24 + 1;
                double lHeure_TU = lHeure % 24 + 0.5;

                // Température, humidité absolue, eau froide, ciel
                double lTheta = TAM - Delta_Ta * Math.Cos(2.0 * Math.PI * (lJour - 15) / 365.0) - Amplitude_Jour * Math.Cos(2.0 * Math.PI * (lHeure_TU - 3.0) / 24.0);
                double lPsat = 610.94 * Math.Exp(17.625 * lTheta / (lTheta + 243.04));
                double lW = 622.0 * m_Humidite_Relative * lPsat / (101325.0 - m_Humidite_Relative * lPsat);
                double lTeau = TAM - 0.5 * Delta_Ta * Math.Cos(2.0 * Math.PI * (lJour - 45) / 365.0);
                double lTciel = 0.0552 * Math.Pow(lTheta + 273.15, 1.5) - 273.15;

                // Géométrie solaire : déclinaison (Cooper), équation du temps, angle horaire
                double lDelta = 23.45 * Math.PI / 180.0 * Math.Sin(2.0 * Math.PI * (284 + lJour) / 365.0);
                double lB = 2.0 * Math.PI * (lJour - 81) / 364.0;
                double lEquation_Temps = 9.87 * Math.Sin(2.0 * lB) - 7.53 * Math.Cos(lB) - 1.5 * Math.Sin(lB);
                double lOmega = (15.0 * (lHeure_TU + m_Longitude / 15.0 + lEquation_Temps / 60.0 - 12.0)) * Math.PI / 180.0;
                double lSinHs = Math.Sin(lPhi) * Math.Sin(lDelta) + Math.Cos(lPhi) * Math.Cos(lDelta) * Math.Cos(lOmega);
                double lHs = Math.Asin(lSinHs) * 180.0 / Math.PI;
                double lAs = Math.Atan2(Math.Sin(lOmega) * Math.Cos(lDelta), Math.Cos(lOmega) * Math.Cos(lDelta) * Math.Sin(lPhi) - Math.Sin(lDelta) * Math.Cos(lPhi)) * 180.0 / Math.PI;

                // Rayonnement de ciel clair
                double lIdn = lSinHs > 0.0 ? 1353.0 * Math.Pow(0.7, Math.Pow(1.0 / lSinHs, 0.678)) : 0.0;

                lData[lHeure, 0] = lHeure;
                lData[lHeure, 1] = lTheta;
                lData[lHeure, 2] = lW;
                lData[lHeure, 3] = lIdn;
                lData[lHeure, 4] = 0.1 * lIdn;
                lData[lHeure, 5] = lTciel;
                lData[lHeure, 6] = m_Vent;
                lData[lHeure, 7] = lTeau;
                lData[lHeure, 8] = lHs;
                lData[lHeure, 9] = lAs;
            }
            return lData;
        }
    }
}
