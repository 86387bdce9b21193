/*
 * Adds in-place arithmetic and totals to the service-by-energy grid, and converts grids to primary
 * energy using two static coefficient tables built once. One table is the non-renewable share and
 * the other is total primary energy. Callers can accumulate grids with sommeAvecMatrice or
 * sommeAvecMatriceParSREF, optionally divide them with DiviseParSREF, and then read totals by row,
 * by column, or for the whole grid. The renewable total is the total-primary coefficient minus the
 * non-renewable one, weighted cell by cell. NaN cells count as zero in every total.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using System;
using static COMETH.Moteur.CO2.COMETH_PEBN_Matrice;

namespace COMETH.Moteur.CO2
{
    static class COMETH_PEBN_Matrice_Extension
    {
        #region CoefATrien

        /// <summary>
        /// Non-renewable share per [service, energy]; callers get a modified clone of it, never the
        /// table itself.
        /// </summary>
        private static readonly double[,] CoefEnergiePrimaireNonRenouvelables;
        /// <summary>
        /// This private two-dimensional field hides the one-dimensional
        /// COMETH_PEBN_Matrice.CoefEnergiePrimaire from the using static import, because inside
        /// this class the class's own member wins name lookup.
        /// </summary>
        private static readonly double[,] CoefEnergiePrimaire;

        static COMETH_PEBN_Matrice_Extension()
        {
            CoefEnergiePrimaireNonRenouvelables = new double[Enum.GetValues(typeof(RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation)).Length, Enum.GetValues(typeof(E_PEBN_EnergieCO2)).Length];
            // Cloning the freshly made array only copies its size; the loops below fill both
            // arrays separately.
            CoefEnergiePrimaire = (double[,])CoefEnergiePrimaireNonRenouvelables.Clone();
            for (int i = 0; i < CoefEnergiePrimaireNonRenouvelables.GetLength(0); i++)
            {
                for (int j = 0; j < CoefEnergiePrimaireNonRenouvelables.GetLength(1); j++)
                {
                    CoefEnergiePrimaireNonRenouvelables[i, j] = 1.0;
                    CoefEnergiePrimaire[i, j] = 1.0;
                }
            }
            // Applied to every service row, so within each column the coefficient does not depend
            // on the service. The only exception is the renewable network mix column, which
            // getCoefEnergiePrimaireNonRenouvelable overrides per call.
            for (int i = 0; i < CoefEnergiePrimaireNonRenouvelables.GetLength(0); i++)
            {
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Electricité] = 2.58;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.EnR_BiogazCogénéré] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Géothermie] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.PAC] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Réseau_EnR_Cogénération_Biomasse] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Réseau_EnR_Incinération] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Solaire] = 0.0;
                CoefEnergiePrimaireNonRenouvelables[i, (int)E_PEBN_EnergieCO2.Réseau_EnR_MixRenouvelable] = 0.0;
                CoefEnergiePrimaire[i, (int)E_PEBN_EnergieCO2.Electricité] = 2.58;
            }
        }

        #endregion


        /// <summary>
        /// Adds the second grid times aSREF into the first grid in place, cell by cell. The bounds
        /// come from the first grid, so the second must be at least as large. Summing several grids
        /// this way and then calling DiviseParSREF with the sum of the weights gives a weighted
        /// mean; for example, weights 10 and 30 applied to cells 2 and 6 give (20 + 180) / 40 = 5.
        /// </summary>
        internal static void sommeAvecMatriceParSREF(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice2, double aSREF)
        {

            double[,] aSomme = new double[aCOMETH_PEBN_Matrice.Matrice.GetLength(0), aCOMETH_PEBN_Matrice.Matrice.GetLength(1)];
            for (int aIndexY = 0; aIndexY < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); aIndexY++)
            {
                for (int aIndexX = 0; aIndexX < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); aIndexX++)
                {
                    aCOMETH_PEBN_Matrice.Matrice[aIndexY, aIndexX] += aCOMETH_PEBN_Matrice2.Matrice[aIndexY, aIndexX] * aSREF;
                }
            }
        }
        /// <summary>
        /// Divides every cell in place. If aSREF is zero, IEEE division turns nonzero cells into
        /// infinities and zero cells into NaN, and the totals below then skip the NaN cells.
        /// </summary>
        internal static void DiviseParSREF(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, double aSREF)
        {
            for (int aIndexY = 0; aIndexY < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); aIndexY++)
            {
                for (int aIndexX = 0; aIndexX < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); aIndexX++)
                {
                    aCOMETH_PEBN_Matrice.Matrice[aIndexY, aIndexX] /= aSREF;
                }
            }
        }
        /// <summary>
        /// Same in-place cell-by-cell addition as sommeAvecMatriceParSREF, with a weight of 1.
        /// </summary>
        internal static void sommeAvecMatrice(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice2)
        {

            double[,] aSomme = new double[aCOMETH_PEBN_Matrice.Matrice.GetLength(0), aCOMETH_PEBN_Matrice.Matrice.GetLength(1)];
            for (int aIndexY = 0; aIndexY < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); aIndexY++)
            {
                for (int aIndexX = 0; aIndexX < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); aIndexX++)
                {
                    aCOMETH_PEBN_Matrice.Matrice[aIndexY, aIndexX] += aCOMETH_PEBN_Matrice2.Matrice[aIndexY, aIndexX];
                }
            }
        }
        /// <summary>
        /// Adds one energy's column over the services. For Electricité every service row is
        /// included. For any other energy only the Chauffage, Refroidissement and ECS rows count.
        /// </summary>
        internal static double getSommeParEnergie(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, E_PEBN_EnergieCO2 aNRJ)
        {
            double aSomme = 0;
            for (int i = 0; i < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); i++)
            {
                if (aNRJ == E_PEBN_EnergieCO2.Electricité || i == (int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.Chauffage || i == (int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.Refroidissement || i == (int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.ECS)
                    aSomme += double.IsNaN(aCOMETH_PEBN_Matrice.Matrice[i, (int)aNRJ]) ? 0.0 : aCOMETH_PEBN_Matrice.Matrice[i, (int)aNRJ];
            }
            return aSomme;
        }

        /// <summary>
        /// Adds one service's row across all energies, treating NaN as 0.
        /// </summary>
        internal static double getSommeParService(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation aService)
        {
            double aSomme = 0;
            for (int j = 0; j < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); j++)
            {
                aSomme += double.IsNaN(aCOMETH_PEBN_Matrice.Matrice[(int)aService, j]) ? 0.0 : aCOMETH_PEBN_Matrice.Matrice[(int)aService, j];
            }
            return aSomme;
        }

        /// <summary>
        /// Adds every cell of the grid, treating NaN as 0.
        /// </summary>
        internal static double getSommeMatrice(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice)
        {
            double aSomme = 0;
            for (int i = 0; i < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); i++)
            {
                for (int j = 0; j < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); j++)
                    aSomme += double.IsNaN(aCOMETH_PEBN_Matrice.Matrice[i, j]) ? 0.0 : aCOMETH_PEBN_Matrice.Matrice[i, j];
            }
            return aSomme;
        }

        /// <summary>
        /// La matrie exclut les EnR indépendants du maitre d'ouvrage
        /// + Réseau renouvlable
        /// </summary>
        /// <param name="aRatENR_rdch"></param>
        /// <param name="aRatENR_rdfr"></param>
        /// <param name="aRatENR_rdecs"></param>
        /// <returns></returns>
        internal static double[,] getCoefEnergiePrimaireNonRenouvelable(
            double aRatENR_rdch,
            double aRatENR_rdfr,
            double aRatENR_rdecs
            )
        {
            // The clone keeps the static table unchanged. Only the Réseau_EnR_MixRenouvelable
            // column differs per service: for example, a heating renewable ratio of 0.3 gives a
            // heating coefficient of 0.7.
            double[,] matrice = (double[,])CoefEnergiePrimaireNonRenouvelables.Clone();
            matrice[(int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.Chauffage, (int)E_PEBN_EnergieCO2.Réseau_EnR_MixRenouvelable] = 1 - aRatENR_rdch;
            matrice[(int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.Refroidissement, (int)E_PEBN_EnergieCO2.Réseau_EnR_MixRenouvelable] = 1 - aRatENR_rdfr;
            matrice[(int)RE2020.Extensions.Interfaces_Extension.Enums.RT_TypesPosteConsommation.ECS, (int)E_PEBN_EnergieCO2.Réseau_EnR_MixRenouvelable] = 1 - aRatENR_rdecs;
            return matrice;
        }
        internal static double[,] getCoefEnergiePrimaire()
        {
            // Returns the shared static array itself, not a copy, so any write by a caller changes
            // the table for all later calls.
            double[,] matrice = CoefEnergiePrimaire;
            return matrice;
        }
        /// <summary>
        /// Weights each cell by its non-renewable coefficient. For example, 100 in the heating row
        /// of the mix column with aRatENR_rdch 0.3 gives 70, and 100 of Electricité gives 258.
        /// </summary>
        internal static double getSommeMatriceEnEnergiePrimaireNonRenouvelables(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, double aRatENR_rdch, double aRatENR_rdfr, double aRatENR_rdecs)
        {
            double[,] calcul = getCoefEnergiePrimaireNonRenouvelable(aRatENR_rdch, aRatENR_rdfr, aRatENR_rdecs);
            double aSomme = 0;
            for (int i = 0; i < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); i++)
                for (int j = 0; j < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); j++)
                    aSomme += double.IsNaN(aCOMETH_PEBN_Matrice.Matrice[i, j]) ? 0.0 : aCOMETH_PEBN_Matrice.Matrice[i, j] * calcul[i, j];
            return aSomme;
        }
        internal static double getSommeMatriceEnEnergiePrimaireRenouvelables(this COMETH_PEBN_Matrice aCOMETH_PEBN_Matrice, double aRatENR_rdch, double aRatENR_rdfr, double aRatENR_rdecs)
        {

            double[,] matriceNonRenouvelable = getCoefEnergiePrimaireNonRenouvelable(aRatENR_rdch, aRatENR_rdfr, aRatENR_rdecs);
            double[,] matriceEnergiePrimare = getCoefEnergiePrimaire();
            double aSomme = 0;
            for (int i = 0; i < aCOMETH_PEBN_Matrice.Matrice.GetLength(0); i++)
                for (int j = 0; j < aCOMETH_PEBN_Matrice.Matrice.GetLength(1); j++)
                    aSomme += double.IsNaN(aCOMETH_PEBN_Matrice.Matrice[i, j]) ? 0.0 : aCOMETH_PEBN_Matrice.Matrice[i, j] * (matriceEnergiePrimare[i, j] - matriceNonRenouvelable[i, j]);

            return aSomme;
        }

    }
}
