/*
 * Finds the real roots of a polynomial of degree 1 or 2 whose coefficients are stored lowest power
 * first, so coef[i] multiplies x^i. Resoudre dispatches on m_degree and raises SimulationException
 * for any other degree, for a constant polynomial or for a negative discriminant.
 */
using System;

namespace Math_GARTARA
{
    internal class COMETH_EquationPolynomiale
    {
        private int m_degree;
        private double[] m_coef;

        public int degree
        {
            get
            {
                return m_degree;
            }

            set
            {
                m_degree = value;
            }
        }

        public double[] coef
        {
            get
            {
                return m_coef;
            }

            set
            {
                m_coef = value;
            }
        }

        public COMETH_EquationPolynomiale()
        {
        }

        public COMETH_EquationPolynomiale(int degree)
        {
            m_degree = degree;
            m_coef = new double[m_degree + 1];
        }

        /// <summary>
        /// Chains to the degree-only constructor, then replaces the array it allocated with the
        /// caller's own array, whose length must be at least degree + 1.
        /// </summary>
        public COMETH_EquationPolynomiale(int degree, double[] coef) : this(degree)
        {
            m_degree = degree;
            m_coef = coef;
        }

        private double[] Resoudre_1erDegree()
        {
            // m_degree is 1 on both paths that reach here, so the result holds a single root in
            // slot 0.
            var l_tabResu = new double[m_degree];
            if (coef[1] == 0.0d)
            {
                throw new COMETH.Exceptions.SimulationException("Cette équation n'a pas de solutions (polynome constant)");
            }
            else
            {
                l_tabResu[0] = -coef[0] / coef[1];
                return l_tabResu;
            }
        }

        private double[] Resoudre_2ndDegree()
        {
            var l_tabResu = new double[m_degree];
            // Discriminant b² − 4ac; e.g. coef {−6, 1, 1} gives 1 + 24 = 25, so the roots are (−1
            // − 5)/2 = −3 and (−1 + 5)/2 = 2, smaller first when coef[2] is positive.
            double l_Pow = (coef[1] * coef[1]) - (4.0d * coef[2] * coef[0]);
            if (l_Pow >= 0.0d)
            {
                double l_squareRootPow = Math.Pow(l_Pow, 0.5d);
                if (coef[2] == 0.0d)
                {
                    // With no x² term the discriminant is coef[1]², never negative, so this check
                    // is reached; m_degree stays 1 afterwards, so later Resoudre calls take the
                    // first-degree path.
                    m_degree = 1;
                    l_tabResu = Resoudre_1erDegree();
                }
                else
                {
                    l_tabResu[0] = (-coef[1] - l_squareRootPow) / (2.0d * coef[2]);
                    l_tabResu[1] = (-coef[1] + l_squareRootPow) / (2.0d * coef[2]);
                }
            }
            else
            {
                throw new COMETH.Exceptions.SimulationException("Cette équation n'a pas de solutions réelles");
            }

            return l_tabResu;
        }

        public double[] Resoudre()
        {
            double[] l_tabResu = null;
            switch (m_degree)
            {
                case 2:
                    {
                        l_tabResu = Resoudre_2ndDegree();
                        break;
                    }

                case 1:
                    {
                        l_tabResu = Resoudre_1erDegree();
                        break;
                    }
            }

            if (l_tabResu is null)
            {
                throw new COMETH.Exceptions.SimulationException("Degrée d'équation polynomiale non supporté");
            }

            return l_tabResu;
        }
    }
}
