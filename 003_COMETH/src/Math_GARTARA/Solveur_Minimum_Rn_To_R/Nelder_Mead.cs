/*
 * Minimizes a function of mNDim variables with the Nelder–Mead simplex. It keeps mNDim + 1
 * vertices and their function values in parallel arrays, and each pass replaces the worst vertex
 * with a reflected, expanded or contracted trial point, or shrinks the whole simplex toward the
 * best vertex. The loop stops when the tolerance between the best and worst values falls below
 * mFTol, when mNMaxIter evaluations are spent, or when StopCalculation is called; progress is
 * reported through NewStep and GetEtatAvancement.
 */
using System;
using System.Collections.Generic;
using COMETH.Exceptions;

namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    // Applique l'algorithme de Nelder et Mead à la recherche du minimum
    // de la fonction "aFunctionToMinimize"
    // Dans un espace de dimension "aNDim"
    // Depuis un point initial "aStartingPoint"
    // En effectuant au maximum "aNMiter" essais
    // La fonction est arrétée si "aF1tol"*"f(aStartingPoint)" est atteint
    internal class Nelder_Mead : IMinimizer
    {
        private StalledThenRelaunch mStalledAndRelaunch;

        /// <summary>
        /// mVertices[i] is a point and mFVertices[i] is its value; the two must change together.
        /// </summary>
        double[][] mVertices;
        int mNPts;
        double mFTol;
        int mNMaxIter;
        double mRatioInit;
        double[] mFVertices;

        public sealed override bool Minimize()
        {
            double[] l_Psum = new double[mNDim];
            // Column sums of the vertices; AMoTry updates this same array when it replaces a
            // vertex, so it is recomputed only on the contraction branch.
            l_Psum = ComputePSum();
            mNEvalFunc = 0;
            double l_result;
            while (mNEvalFunc < mNMaxIter & !mIsStoppedOnUserRequest)
            {
                int l_low = 0;
                int l_second = 0;
                int l_high = 0;
                if (mFVertices[0] > mFVertices[1])
                {
                    l_low = 0;
                    l_second = 1;
                }
                else
                {
                    l_low = 1;
                    l_second = 0;
                }

                // After this loop l_high indexes the smallest value (the best vertex), l_low the
                // largest (the worst) and l_second the next largest; ties for the best go to the
                // last index.
                for (int i = 0, loopTo = mNPts - 1; i <= loopTo; i++)
                {
                    if (mFVertices[i] <= mFVertices[l_high])
                        l_high = i;
                    if (mFVertices[i] > mFVertices[l_low])
                    {
                        l_second = l_low;
                        l_low = i;
                    }
                    else if (mFVertices[i] > mFVertices[l_second] & i != l_low)
                        l_second = i;
                }

                // The best value goes in first; with DifferenceRelative, the default, the result
                // is the absolute gap between the two.
                mRTol = mTolerance.GetTolerance(new double[] { mFVertices[l_high], mFVertices[l_low] });

                // True only on the first pass, since every pass evaluates the function at least
                // once; the ratio sets the scale of GetEtatAvancement.
                if (mNEvalFunc == 0)
                    mRatioInit = mRTol / mFTol;
                NewStep(this);
                if (mRTol < mFTol)
                {
                    // On success the best vertex is copied out and also swapped into slot 0,
                    // values and coordinates alike.
                    mVertices[l_high].CopyTo(mMinimumPoint, 0);
                    mMinimumValue = mFVertices[l_high];
                    mMinimumTolerance = mRTol;
                    Swap(ref mFVertices[0], ref mFVertices[l_high]);
                    for (int i = 0, loopTo1 = mNDim - 1; i <= loopTo1; i++)
                        Swap(ref mVertices[0][i], ref mVertices[l_high][i]);
                    return true;
                }

                // Reflects the worst vertex through the others. If the result is at least as good
                // as the best, an expansion doubles the move; if it is still no better than the
                // next worst, a half-way contraction follows.
                l_result = AMoTry(l_low, l_Psum, -1.0d);
                if (l_result <= mFVertices[l_high])
                    l_result = AMoTry(l_low, l_Psum, 2.0d);
                else if (l_result >= mFVertices[l_second])
                {
                    double l_Test_reflexion = mFVertices[l_low];
                    l_result = AMoTry(l_low, l_Psum, 0.5d);
                    if (l_result >= l_Test_reflexion)
                    {
                        // The contraction did not improve on the worst value, so every other
                        // vertex moves half-way toward the best one and is re-evaluated, each
                        // counting as one evaluation.
                        for (int i = 0, loopTo2 = mNPts - 1; i <= loopTo2; i++)
                        {
                            if (i != l_high)
                            {
                                for (int j = 0, loopTo3 = mNDim - 1; j <= loopTo3; j++)
                                    mVertices[i][j] = 0.5d * (mVertices[i][j] + mVertices[l_high][j]);
                                mFVertices[i] = mFunctionToMinimize.Evaluate(mVertices[i]);
                                mNEvalFunc = mNEvalFunc + 1;
                            }
                        }
                    }

                    l_Psum = ComputePSum();
                }
            }

            // A user stop returns true like convergence but leaves MinimumPoint unchanged; running
            // out of evaluations returns false.
            if (mIsStoppedOnUserRequest == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies values into the existing vertex arrays, so aPoints may hold at most mNPts rows,
        /// each no longer than a vertex; every vertex is then re-evaluated without changing the
        /// evaluation count.
        /// </summary>
        public sealed override void InitStartingPoints(List<double[]> aPoints)
        {
            for (int i = 0, loopTo = aPoints.Count - 1; i <= loopTo; i++)
                aPoints[i].CopyTo(mVertices[i], 0);
            for (int i = 0, loopTo1 = mNPts - 1; i <= loopTo1; i++)
                mFVertices[i] = mFunctionToMinimize.Evaluate(mVertices[i]);
        }

        /// <summary>
        /// Multiplies every coordinate by a random factor from 0.5 to 1.495, so zero coordinates
        /// stay zero, then re-evaluates and runs Minimize again. The generator is seeded with the
        /// current second, so calls within the same second draw the same factors.
        /// </summary>
        private void ReStartWithNewinitVertices()
        {
            var l_rdm = new Random(DateTime.Now.Second);
            double l_rd;
            for (int j = 0, loopTo = mNDim - 1; j <= loopTo; j++)
            {
                for (int i = 0, loopTo1 = mNPts - 1; i <= loopTo1; i++)
                {
                    l_rd = (double)l_rdm.Next(-100, 100) / 200d;
                    mVertices[i][j] = mVertices[i][j] * (1d + l_rd);
                }
            }

            mFVertices = new double[mNPts];
            for (int i = 0, loopTo2 = mNPts - 1; i <= loopTo2; i++)
                mFVertices[i] = mFunctionToMinimize.Evaluate(mVertices[i]);

            Minimize();
        }

        /// <summary>
        /// Builds psum·fac1 − v·fac2 for the vertex v at aHighest; with fac = −1 this is 2c − v,
        /// where c is the mean of the other vertices. E.g. with vertices (0,0) and (2,0), moving
        /// (1,3): psum (3,3), fac1 1, fac2 2, trial (1,−3). The vertex is replaced only if the
        /// trial is better, and the trial value is returned either way.
        /// </summary>
        private double AMoTry(int aHighest, double[] aPSum, double afac)
        {
            double[] l_ptry = new double[mNDim];
            double l_fac1 = (1.0d - afac) / mNDim;
            double l_fac2 = l_fac1 - afac;
            for (int j = 0, loopTo = mNDim - 1; j <= loopTo; j++)
                l_ptry[j] = aPSum[j] * l_fac1 - mVertices[aHighest][j] * l_fac2;
            double l_ytry = mFunctionToMinimize.Evaluate(l_ptry);
            mNEvalFunc = mNEvalFunc + 1;
            if (l_ytry < mFVertices[aHighest])
            {
                mFVertices[aHighest] = l_ytry;
                for (int j = 0, loopTo1 = mNDim - 1; j <= loopTo1; j++)
                {
                    aPSum[j] += l_ptry[j] - mVertices[aHighest][j];
                    mVertices[aHighest][j] = l_ptry[j];
                }
            }

            return l_ytry;
        }

        private double mRTol = 0.0d;

        // Solution contient alors le minimum trouver et minimumvalue sa valeure
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="aFunctionToMinimize"></param>
        /// <param name="aNDim"></param>
        /// <param name="aInitVertices"></param>
        /// <param name="aNMaxIter"></param>
        /// <param name="aFtol"></param>
        public Nelder_Mead(IMinizable aFunctionToMinimize, int aNDim, double[][] aInitVertices, int aNMaxIter, double aFtol) : base(aFunctionToMinimize, aNDim, E_TypeDeTolerance.DifferenceRelative)
        {
            SetUp(aFunctionToMinimize, aNDim, aInitVertices, aNMaxIter, aFtol);
        }

        private void SetUp(IMinizable aFunctionToMinimize, int aNDim, double[][] aInitVertices, int aNMaxIter, double aFtol)
        {
            mMinimumTolerance = 1.0d;

            // Initialisations
            mStalledAndRelaunch = new StalledThenRelaunch();
            // A simplex in mNDim dimensions has mNDim + 1 vertices, and aInitVertices must supply
            // exactly that many rows or SimulationException is thrown.
            mNPts = mNDim + 1;
            mNMaxIter = aNMaxIter;
            mFTol = aFtol;
            if (aInitVertices.GetLength(0) != mNPts)
                throw new SimulationException("La taille de l'array est incorrecte");
            mVertices = new double[mNPts][];
            aInitVertices.CopyTo(mVertices, 0);
            mFVertices = new double[mNPts];
            for (int i = 0, loopTo = mNPts - 1; i <= loopTo; i++)
                mFVertices[i] = mFunctionToMinimize.Evaluate(mVertices[i]);
        }

        /// <summary>
        /// Constructeur permettant de choisir la tolérance
        /// </summary>
        /// <param name="aFunctionToMinimize"></param>
        /// <param name="aNDim"></param>
        /// <param name="aInitVertices"></param>
        /// <param name="aNMaxIter"></param>
        /// <param name="aFtol"></param>
        /// <param name="aTypeDeTol"></param>
        public Nelder_Mead(IMinizable aFunctionToMinimize, int aNDim, double[][] aInitVertices, int aNMaxIter, double aFtol, E_TypeDeTolerance aTypeDeTol) : base(aFunctionToMinimize, aNDim, aTypeDeTol)
        {
            SetUp(aFunctionToMinimize, aNDim, aInitVertices, aNMaxIter, aFtol);
        }

        private double[] ComputePSum()
        {
            double[] psum = new double[mNDim];
            for (int j = 0, loopTo = mNDim - 1; j <= loopTo; j++)
            {
                double sum = 0.0d;
                for (int i = 0, loopTo1 = mNPts - 1; i <= loopTo1; i++)
                    sum += mVertices[i][j];
                psum[j] = sum;
            }

            return psum;
        }

        private void Swap(ref double aA, ref double aB)
        {
            double dum = aA;
            aA = aB;
            aB = dum;
        }

        public double[][] Vertices
        {
            get
            {
                return mVertices;
            }
        }

        public int NPts
        {
            get
            {
                return mNPts;
            }
        }

        public double[] FVertices
        {
            get
            {
                return mFVertices;
            }
        }

        /// <summary>
        /// Measures progress on a log scale from the first tolerance ratio down to mFTol, clamped
        /// to [0, 1]. E.g. a first ratio of 100 and a current mRTol ten times mFTol give 1 − ln 10
        /// / ln 100 = 0.5.
        /// </summary>
        public double GetEtatAvancement()
        {
            if (mRTol > 0.0d)
                return Math.Max(0.0d, Math.Min(1.0d, 1.0d - Math.Log(mRTol / mFTol) / Math.Log(mRatioInit)));
            else
                return 1.0d;
        }

        /// <summary>
        /// Only raises the flag; Minimize checks it at the top of each pass, so the current pass
        /// finishes first.
        /// </summary>
        internal override void StopCalculation()
        {
            mIsStoppedOnUserRequest = true;
        }
    }
}
