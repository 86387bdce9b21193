/*
 * Gives three ways to turn values into a tolerance; Nelder_Mead passes the best and worst vertex
 * values, in that order.
 */
using System;


namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    internal class DifferenceRelative : ITolerance
    {
        /// <summary>
        /// Returns the absolute difference of the first two values; any further values are ignored.
        /// </summary>
        public double GetTolerance(params double[] aParameters)
        {
            return Math.Abs(aParameters[1] - aParameters[0]);
        }
    }

    internal class NormeUn : ITolerance
    {
        public double GetTolerance(params double[] aParameters)
        {
            double l_somme = 0.0d;
            for (int i = 0, loopTo = aParameters.Length - 1; i <= loopTo; i++)
            {
                l_somme += Math.Abs(aParameters[i]);
            }

            return l_somme;
        }
    }

    internal class MinNormeUnDiffRel : ITolerance
    {
        public double GetTolerance(params double[] aParameters)
        {
            double l_somme = 0.0d;
            for (int i = 0, loopTo = aParameters.Length - 1; i <= loopTo; i++)
            {
                l_somme += Math.Abs(aParameters[i]);
            }

            // E.g. 1 and 3 give min(4, 2/4) = 0.5; values of opposite sign with a zero sum make
            // the ratio infinite, so the sum is returned.
            return Math.Min(l_somme, Math.Abs(aParameters[1] - aParameters[0]) / Math.Abs(aParameters[1] + aParameters[0]));
        }
    }
}
