/*
 * Holds a grid of values with one row per consumption service and one column per energy type, each
 * sized from the enum's value count, plus a static table of primary energy coefficients per
 * energy. Cells are reached by casting each enum to int, so each value used must fall below that
 * count.
 */
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.CO2
{
    public class COMETH_PEBN_Matrice
    {
        public double[,] Matrice { get; set; }

        private const double CoefEPAutoconso = 1.0;

        public COMETH_PEBN_Matrice()
        {
            Matrice = new double[Enum.GetValues(typeof(RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation)).Length, Enum.GetValues(typeof(E_PEBN_EnergieCO2)).Length];
        }

        internal double getMatrice(RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation aRT_TypesPosteConsommation, E_PEBN_EnergieCO2 aE_PEBN_EnergieCO2)
        {
            return Matrice[(int)aRT_TypesPosteConsommation, (int)aE_PEBN_EnergieCO2];
        }


        internal static double getCoefEnergiePrimaire(E_PEBN_EnergieCO2 aEnergie)
        {
            return CoefEnergiePrimaire[(int)aEnergie];
        }

        internal static double getCoefEPAutoconsomme()
        {
            return CoefEPAutoconso;
        }


        public static readonly double[] CoefEnergiePrimaire;

        static COMETH_PEBN_Matrice()
        {
            // Every energy starts at 1.0 and then only Electricité is set to 2.58;
            // getCoefEnergiePrimaire reads this table by the energy's int value.
            CoefEnergiePrimaire = new double[Enum.GetValues(typeof(E_PEBN_EnergieCO2)).Length];
            for (int i = 0; i < CoefEnergiePrimaire.Length; i++)
                CoefEnergiePrimaire[i] = 1.0;
            CoefEnergiePrimaire[(int)E_PEBN_EnergieCO2.Electricité] = 2.58;
        }
    }
}
