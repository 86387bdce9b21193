/*
 * Carries the outcome of a one-dimensional solver: the root found, an error value, the precision
 * asked for, the iteration count, a convergence time and two flags. COMETH_Solveur_Zero_Brent
 * builds one with the six-value constructor when a stop test passes and with the bool constructor
 * when it gives up.
 */
namespace Math_GARTARA
{
    internal class COMETH_SolutionSolveur : ICOMETH_SolutionSolveur
    {
        private double m_Solution;
        private double m_Erreur;
        /// <summary>
        /// Tells whether Solution can be used; stays false after the parameterless constructor.
        /// </summary>
        bool m_HasConverged;
        /// <summary>
        /// The Brent solver sets this when it stopped at exactly its iteration limit Nmax while
        /// still meeting a stop test.
        /// </summary>
        private bool m_HasReachedCallLimit;
        private double m_Precision;
        private uint m_NIterations;

        private double m_Convergence_Time;

        public COMETH_SolutionSolveur()
        {
        }

        /// <summary>
        /// Always sets HasConverged to true, whatever aHasReachedCallLimit holds.
        /// </summary>
        public COMETH_SolutionSolveur(double aSolution, double aErreur, double aPrecision, uint aNIterations, double aConvergence_Time, bool aHasReachedCallLimit)
        {
            m_Solution = aSolution;
            m_Erreur = aErreur;
            m_Precision = aPrecision;
            m_NIterations = aNIterations;
            m_Convergence_Time = aConvergence_Time;
            m_HasReachedCallLimit = aHasReachedCallLimit;
            m_HasConverged = true;
        }

        /// <summary>
        /// Copies each value from another implementation of the interface, including its
        /// HasConverged flag.
        /// </summary>
        public COMETH_SolutionSolveur(ICOMETH_SolutionSolveur a_lhs)
        {
            m_Solution = a_lhs.Solution;
            m_Erreur = a_lhs.Erreur;
            m_Precision = a_lhs.Precision;
            m_NIterations = a_lhs.NIterations;
            m_Convergence_Time = a_lhs.Convergence_Time;
            m_HasReachedCallLimit = a_lhs.HasReachedCallLimit;
            m_HasConverged = a_lhs.HasConverged;
        }

        /// <summary>
        /// Leaves every numeric field at zero and HasReachedCallLimit false, so only the flag
        /// carries information.
        /// </summary>
        public COMETH_SolutionSolveur(bool a_HasConverged)
        {
            m_HasConverged = a_HasConverged;
        }

        public double Solution
        {
            get
            {
                return m_Solution;
            }

            set
            {
                m_Solution = value;
            }
        }

        public double Erreur
        {
            get
            {
                return m_Erreur;
            }

            set
            {
                m_Erreur = value;
            }
        }

        public bool HasConverged
        {
            get
            {
                return m_HasConverged;
            }

            set
            {
                m_HasConverged = value;
            }
        }

        public bool HasReachedCallLimit
        {
            get
            {
                return m_HasReachedCallLimit;
            }

            set
            {
                m_HasReachedCallLimit = value;
            }
        }

        public double Precision
        {
            get
            {
                return m_Precision;
            }

            set
            {
                m_Precision = value;
            }
        }

        public uint NIterations
        {
            get
            {
                return m_NIterations;
            }

            set
            {
                m_NIterations = value;
            }
        }

        public double Convergence_Time
        {
            get
            {
                return m_Convergence_Time;
            }

            set
            {
                m_Convergence_Time = value;
            }
        }
    }
}
