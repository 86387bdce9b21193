/*
 * Watches the tolerances of a Nelder–Mead run over a window of the last 100 values. When they
 * barely vary, it perturbs the simplex through the minimizer's public arrays and starts the
 * minimization again.
 */
using System;
using System.Collections.Generic;

namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    // Cette classe redémarre un calcul Nelder et Mead en cas de convergence lente
    internal class StalledThenRelaunch : IDisposable
    {
        private List<double> Tolerances;
        private double mAverage = 0.0d;
        private double mEcartType = 0.0d;

        public StalledThenRelaunch()
        {
            Tolerances = new List<double>(0);
        }

        /// <summary>
        /// Until 100 values are held, mAverage is their sum divided by 100; after that it moves by
        /// the entering value minus the leaving one, divided by 100. A run counts as stalled when
        /// the sum of squared deviations from mAverage is below 0.001.
        /// </summary>
        public bool IsStalled(double aRTol)
        {
            double oldValue = 0.0d;
            if (Tolerances.Count < 100)
            {
                Tolerances.Add(aRTol);
                mAverage = mAverage + aRTol / 100.0d;
                mEcartType = 0.0d;
            }
            else
            {
                oldValue = Tolerances[0];
                Tolerances.RemoveAt(0);
                Tolerances.Add(aRTol);
                mAverage = mAverage + (aRTol - oldValue) / 100.0d;
                mEcartType = 0.0d;
            }

            for (int i = 0, loopTo = Tolerances.Count - 1; i <= loopTo; i++)
                mEcartType = mEcartType + Math.Pow(Tolerances[i] - mAverage, 2.0d);
            if (mEcartType < 0.001d)
                return true;
            else
                return false;
        }

        /// <summary>
        /// After Dispose the list is null, so IsStalled and Relaunch can no longer be called.
        /// </summary>
        public void Dispose()
        {
            Tolerances.Clear();
            Tolerances = null;
        }

        /// <summary>
        /// Clears the history, multiplies each vertex coordinate by a random factor from 0.9 to
        /// 1.0995, re-evaluates every vertex and calls Minimize; seeding with the current second
        /// repeats the factors within one second.
        /// </summary>
        internal void Relaunch(Nelder_Mead aNelderMead)
        {
            Tolerances.Clear();
            mEcartType = 0.0d;
            mAverage = 0.0d;
            var l_rdm = new Random(DateTime.Now.Second);
            double l_rd;
            for (int j = 0, loopTo = aNelderMead.NDim - 1; j <= loopTo; j++)
            {
                for (int i = 0, loopTo1 = aNelderMead.NPts - 1; i <= loopTo1; i++)
                {
                    l_rd = (double)l_rdm.Next(-200, 200) / 2000d;
                    aNelderMead.Vertices[i][j] = aNelderMead.Vertices[i][j] * (1d + l_rd);
                }
            }

            for (int i = 0, loopTo2 = aNelderMead.NPts - 1; i <= loopTo2; i++)
                aNelderMead.FVertices[i] = aNelderMead.mFunctionToMinimize.Evaluate(aNelderMead.Vertices[i]);
            aNelderMead.Minimize();
        }
    }
}
