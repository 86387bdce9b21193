/*
 * Finds a zero of a one-variable function with Brent's method, starting from xmax. If f(xmax) is
 * already within Precision it returns at once; otherwise it steps away from xmax in fixed
 * increments until the function changes sign, then refines that bracket by inverse quadratic
 * interpolation, secant steps or bisection until the bracket or the residual is small or Nmax
 * evaluations are spent. Points are held in fields as [x, f(x)] pairs, so an instance runs one
 * Solve at a time and keeps its state between calls.
 */
using System;
using COMETH.Exceptions;

namespace Math_GARTARA
{
    internal class COMETH_Solveur_Zero_Brent : ICOMETH_Solveur_Zero_Brent, ICOMETH_Solveur_Zero
    {
        public COMETH_Solveur_Zero_Brent()
        {
        }

        public COMETH_Solveur_Zero_Brent(double aPrecision, uint aNmax, double aXmin, double aXmax, string aMsg)
        {
            m_Precision = aPrecision;
            m_Nmax = aNmax;
            m_xmax = aXmax;
            m_xmin = aXmin;
            m_CallerMsg = aMsg;
        }

        public COMETH_Solveur_Zero_Brent(double aPrecision, uint aNmax, double aXmin, double aXmax, double aParamConstrInter, string aMsg)
        {
            m_Precision = aPrecision;
            m_Nmax = aNmax;
            m_xmax = aXmax;
            m_xmin = aXmin;
            m_Param_Recherche_Interval = aParamConstrInter;
            m_CallerMsg = aMsg;
        }

        public double xmin
        {
            get
            {
                return m_xmin;
            }

            set
            {
                m_xmin = value;
            }
        }

        public double xmax
        {
            get
            {
                return m_xmax;
            }

            set
            {
                m_xmax = value;
            }
        }

        /// <summary>
        /// Shares m_xmax with xmax; Solve starts from this value.
        /// </summary>
        public double xinit
        {
            get
            {
                return m_xmax;
            }

            set
            {
                m_xmax = value;
            }
        }

        public double ymax
        {
            get
            {
                return m_ymax;
            }

            set
            {
                m_ymax = value;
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

        public uint Nmax
        {
            get
            {
                return m_Nmax;
            }

            set
            {
                m_Nmax = value;
            }
        }

        public COMETH_SolutionSolveur Solve(ICOMETH_Entree_Solveur aFunctionToSolve)
        {
            m_ymax = aFunctionToSolve.Function_To_Solve(m_xmax);
            double l_Eps = 0.0d;
            const double l_Eps2 = 1e-323;
            if (Math.Abs(m_ymax) < m_Precision)
            {
                // Returned with zero iterations, a zero error term and HasReachedCallLimit false.
                return new COMETH_SolutionSolveur(xmax, 0.0d, m_Precision, 0, 0.0d, false);
            }
            else
            {
                m_N = 0;
                m_b[0] = m_xmax;
                m_b[1] = ymax;
                m_Tol = m_Precision;
                // The step direction follows the sign of f(xmax): rightward while it is positive,
                // leftward while it is negative. With step 1 and f(xmax) > 0 the first trial is
                // xmax + 1, then xmax + 2, and so on.
                m_xmin = m_xmax + (Math.Sign(m_b[1]) * m_Param_Recherche_Interval);
                m_a[0] = m_xmin;
                m_a[1] = aFunctionToSolve.Function_To_Solve(m_a[0]);
                int l_compteur = 0;
                // Math.Sign throws ArithmeticException on a NaN function value; a value of exactly
                // zero has sign 0 and ends the search with a bracket edge that is already a root.
                while (Math.Sign(m_a[1]) == Math.Sign(m_b[1]))
                {
                    l_compteur = checked(l_compteur + 1);
                    // The counter is checked before each step, so after 99 extra evaluations the
                    // farthest point tried is xmax ± 100·step, and the next pass throws with the
                    // caller's message appended.
                    if (l_compteur == 100 | double.IsNaN(m_a[0]))
                    {
                        string l_Msg = "Un paramétrage incohérent rend le calcul impossible sur une des zones du projet.";
                        l_Msg = l_Msg + "\nIl peut s'agir d'un déséquilibre important des paramètres de débits repris et soufflé non-compensé par une perméabilité suffisante et des entrées d'air ou de valeurs de paramètres d'inertie aberrantes.";
                        l_Msg = l_Msg + "\n Vérifier votre saisie.\n";
                        throw new SimulationException(l_Msg + m_CallerMsg);
                    }

                    m_xmin = m_xmin + (Math.Sign(m_b[1]) * m_Param_Recherche_Interval);
                    if (double.IsNaN(m_a[0]))
                    {
                        throw new SimulationException("Une erreur de convergence est levée !");
                    }

                    double l_old_a1 = m_a[1];
                    m_a[0] = m_xmin;
                    m_a[1] = aFunctionToSolve.Function_To_Solve(m_a[0]);
                }

                // c starts as b, so the first loop pass sees equal signs and resets c to a, making
                // [b, c] a bracket with a sign change.
                m_b.CopyTo(m_c, 0);
                m_xm = 0.5d * (m_b[0] - m_a[0]);
                while (m_N < m_Nmax)
                {
                    // When b and c share a sign the root lies between b and a, so c takes a's
                    // values and the step sizes d and e restart at the full width.
                    if (Math.Sign(m_b[1]) == Math.Sign(m_c[1]))
                    {
                        m_a.CopyTo(m_c, 0);
                        m_e = m_b[0] - m_a[0];
                        m_d = m_e;
                    }

                    // Swaps so that b holds the smaller residual; afterwards a and c both equal
                    // the old b.
                    if (Math.Abs(m_c[1]) < Math.Abs(m_b[1]))
                    {
                        m_b.CopyTo(m_a, 0);
                        m_c.CopyTo(m_b, 0);
                        m_a.CopyTo(m_c, 0);
                    }

                    // Stopping half-width: half the tolerance plus a term scaled by |b|.
                    l_Eps = (l_Eps2 * Math.Abs(m_b[0])) + (0.5d * m_Tol);
                    m_xm = 0.5d * (m_c[0] - m_b[0]);
                    if (Math.Abs(m_xm) <= l_Eps)
                    {
                        break;
                    }

                    if (Math.Abs(m_b[1]) < m_Tol)
                    {
                        break;
                    }

                    double l_p = default;
                    double l_q = default;
                    double l_r = 0.0d;
                    double l_s = default;
                    // Interpolation is tried only when the step before last was at least Tol and
                    // the residual is shrinking. When a equals c only two distinct points remain,
                    // so a secant step is used; otherwise inverse quadratic interpolation runs
                    // through a, b and c.
                    if (Math.Abs(m_e) >= m_Tol && Math.Abs(m_a[1]) > Math.Abs(m_b[1]))
                    {
                        l_s = m_b[1] / m_a[1];
                        if (m_a[0] == m_c[0])
                        {
                            l_p = 2.0d * m_xm * l_s;
                            l_q = 1.0d - l_s;
                        }
                        else
                        {
                            l_q = m_a[1] / m_c[1];
                            l_r = m_b[1] / m_c[1];
                            l_p = l_s * ((2.0d * m_xm * l_q * (l_q - l_r)) - ((m_b[0] - m_a[0]) * (l_r - 1.0d)));
                            l_q = (l_q - 1.0d) * (l_r - 1.0d) * (l_s - 1.0d);
                        }

                        if (l_p > 0.0d)
                        {
                            l_q = -l_q;
                        }

                        l_p = Math.Abs(l_p);
                        double l_sb1 = (3.0d * m_xm * l_q) - Math.Abs(m_Tol * l_q);
                        double l_sb2 = Math.Abs(m_e * l_q);
                        // Accepts the interpolated step only if it stays well inside the bracket
                        // and is smaller than half of e, the step before last; otherwise it
                        // bisects.
                        if ((2.0d * l_p) < Math.Min(l_sb1, l_sb2))
                        {
                            m_e = m_d;
                            m_d = l_p / l_q;
                        }
                        else
                        {
                            m_d = m_xm;
                            m_e = m_d;
                        }
                    }
                    else
                    {
                        m_d = m_xm;
                        m_e = m_d;
                    }

                    // a keeps the current best point before b moves, for use by the next
                    // interpolation.
                    m_b.CopyTo(m_a, 0);
                    if (Math.Abs(m_d) > m_Tol)
                    {
                        m_b[0] = m_b[0] + m_d;
                    }
                    else
                    {
                        // A step smaller than Tol is replaced by l_Eps toward c, so each
                        // evaluation still moves b.
                        m_b[0] = m_b[0] + (Math.Sign(m_xm) * l_Eps);
                    }

                    m_b[1] = aFunctionToSolve.Function_To_Solve(m_b[0]);
                    m_N = checked(m_N + 1u);
                }

                // Reached by a break or by N reaching Nmax; this stop test uses Tol, so a loop
                // that ended by count can still report success with HasReachedCallLimit true.
                double l_ConvTime = Math.Pow(10.0d, 5.0d);
                double l_ErrConv = 0.0d;
                if (Math.Abs(m_xm) <= m_Tol || Math.Abs(m_b[1]) < m_Tol)
                {
                    return new COMETH_SolutionSolveur(m_b[0], l_ErrConv, m_Precision, m_N, 0.0d, m_N == m_Nmax);
                }
                else
                {
                    return new COMETH_SolutionSolveur(false);
                }
            }
        }

        private double[] m_a = new double[2];
        private double[] m_b = new double[2];
        private double[] m_c = new double[2];
        private double m_d = 0.0d;
        private double m_e = 0.0d;
        private double m_xm = 0.0d;
        private double m_Tol = 0.0d;
        private double m_Param_Recherche_Interval = 1.0d;
        private uint m_N = 0u;
        private double m_xmin;
        private double m_xmax;
        private double m_ymax;
        private uint m_Nmax;
        private double m_Precision;
        private string m_CallerMsg;
    }
}
