using System;

namespace COMETH.Extensions
{
    /// <summary>
    /// Fonctions communes de psychrométrie
    /// </summary>
    public static class CommonFunctions
    {
        #region METHODES

        /// <summary>
        /// Humidité absolue à saturation (kg/kg) à la température aT (°C), formule des composants de ventilation
        /// </summary>
        private static double W_Sat(double aT)
        {
            return 0.001 * Math.Exp(18.8161 - (4110.34 / (aT + 235.0)));
        }

        /// <summary>
        /// Gain d'humidité absolue (kg/kg) d'un air (aT en °C, aW en kg/kg) porté à saturation par humidification adiabatique
        /// (la température baisse de 2500 K par kg/kg d'eau évaporée, comme dans COMETH_Humidificateur_Ete)
        /// </summary>
        public static double DeltaWadiab(double aT, double aW)
        {
            double lMin = 0.0;
            double lMax = Math.Max(W_Sat(aT) - aW, 0.0);
            if (lMax <= 0.0)
                return 0.0;
            // f(dw) = W_Sat(aT - 2500 dw) - (aW + dw) est décroissante : recherche du zéro par dichotomie
            for (int lIter = 0; lIter < 60; lIter++)
            {
                double lMid = 0.5 * (lMin + lMax);
                if (W_Sat(aT - 2500.0 * lMid) - (aW + lMid) > 0.0)
                    lMin = lMid;
                else
                    lMax = lMid;
            }
            return 0.5 * (lMin + lMax);
        }

        #endregion
    }
}
