/*
 * Pairs two points and evaluates the straight line through them; COMETH_Courbe_Affine_Morceau and
 * COMETH_Hysteresis fill the pair and call Interpolate.
 */
namespace Math_GARTARA
{
    internal class COMETH_Point_Bracket
    {
        private COMETH_Point[] m_Couple_Point;

        public COMETH_Point_Bracket()
        {
            // Both slots start null and must be set before Interpolate.
            m_Couple_Point = new COMETH_Point[2];
        }

        public COMETH_Point_Bracket(COMETH_Point aPoint0, COMETH_Point aPoint1)
        {
            m_Couple_Point = new COMETH_Point[2];
            m_Couple_Point[0] = aPoint0;
            m_Couple_Point[1] = aPoint1;
        }

        /// <summary>
        /// The getter hands out the live array, so element writes through it change this bracket.
        /// </summary>
        public COMETH_Point[] Couple_Point
        {
            get
            {
                return m_Couple_Point;
            }

            set
            {
                m_Couple_Point = value;
            }
        }

        public COMETH_Point this[int i]
        {
            get
            {
                return m_Couple_Point[i];
            }

            set
            {
                m_Couple_Point[i] = value;
            }
        }

        /// <summary>
        /// E.g. points (0, 10) and (2, 20) at 1 give 10 + 0.5·10 = 15; abscissas outside the pair
        /// extrapolate, and equal X values divide by zero.
        /// </summary>
        public double Interpolate(double a_abscisse)
        {
            return m_Couple_Point[0].Y + (((a_abscisse - m_Couple_Point[0].X) / (m_Couple_Point[1].X - m_Couple_Point[0].X)) * (m_Couple_Point[1].Y - m_Couple_Point[0].Y));
        }
    }
}
