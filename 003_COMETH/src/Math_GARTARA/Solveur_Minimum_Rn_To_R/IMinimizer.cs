/*
 * Serves as the base for minimizers of a function of NDim variables. A subclass runs Minimize
 * after its starting points are set and leaves the best point, its value and the tolerance reached
 * in the protected fields exposed by MinimumPoint, MinimumValue and MinimumTolerance. The
 * constructor picks the tolerance measure from the enum, and subclasses raise OnNewStep through
 * NewStep and honour mIsStoppedOnUserRequest, which StopCalculation sets.
 */
using System;
using System.Collections.Generic;


namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    // L'objet minimizer
    // ne fait pas de clone des valeurs initiales
    // fait une copie locale des valeurs au fur et à mesure du déroulement du calcul
    // permet l'accès à la solution stockée localement en fin de calcul pour le programme appelant.
    public abstract class IMinimizer
    {
        /// <summary>
        /// Counts constructions across every instance and subclass; it is only ever increased.
        /// </summary>
        static private int mCompteur;
        internal IMinizable mFunctionToMinimize;
        protected double[] mMinimumPoint;
        protected double mMinimumValue;
        protected double mMinimumTolerance;
        protected int mNDim;
        internal ITolerance mTolerance;

        public event D_Step OnNewStep;

        public delegate void D_Step(object sender);

        public abstract bool Minimize();


        // Initialisation of the points for the starting point
        public abstract void InitStartingPoints(List<double[]> aPoints);

        internal void NewStep(object sender)
        {
            if (OnNewStep is object)
                OnNewStep(sender);
        }

        public int NDim
        {
            get
            {
                return mNDim;
            }
        }

        /// <summary>
        /// Counts the function evaluations made so far; Clean resets it.
        /// </summary>
        protected int mNEvalFunc = 0;

        internal IMinimizer(IMinizable aFunctionToMinimze, int aNDim, E_TypeDeTolerance aTypeDeTol)
        {
            mCompteur = mCompteur + 1;
            mFunctionToMinimize = aFunctionToMinimze;
            mNDim = aNDim;
            // Allocated once with NDim slots; results are written into this array, so a caller
            // holding MinimumPoint sees later runs.
            mMinimumPoint = new double[mNDim];
            // Any enum value other than the three listed throws NotSupportedException.
            if (aTypeDeTol == E_TypeDeTolerance.DifferenceRelative)
                mTolerance = new DifferenceRelative();
            else if (aTypeDeTol == E_TypeDeTolerance.NormeUn)
                mTolerance = new NormeUn();
            else if (aTypeDeTol == E_TypeDeTolerance.MinNormeUnDiffRel)
                mTolerance = new MinNormeUnDiffRel();
            else
                throw new NotSupportedException("Cette valeur de l'enum n'est pas supportée");
            mIsStoppedOnUserRequest = false;
        }

        public virtual void Clean()
        {
            mNEvalFunc = 0;
        }

        ~IMinimizer()
        {
            mMinimumPoint = null;
        }

        public double[] MinimumPoint
        {
            get
            {
                return mMinimumPoint;
            }
        }

        public double MinimumValue
        {
            get
            {
                return mMinimumValue;
            }
        }

        public double MinimumTolerance
        {
            get
            {
                return mMinimumTolerance;
            }
        }

        protected bool mIsStoppedOnUserRequest;

        internal abstract void StopCalculation();
    }
}
