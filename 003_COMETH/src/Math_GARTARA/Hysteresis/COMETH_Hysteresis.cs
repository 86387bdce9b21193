/*
 * Turns a current input and its previous value into an output that depends on the direction of
 * change. The six-argument Run chooses between Rprot_min and Rprot_max from the thresholds Limb
 * and Limh, and the two-argument Run interpolates along A-B-C while the input rises and along
 * A-D-C while it falls, using points copied at construction.
 */
namespace Math_GARTARA.Hysteresis
{
    //
    //   C-------------------------------------------
    //   Rprot
    //   Rprot_max -.        .--------------.
    //              |       /               \
    //              |      /                 \
    //              |     /                   \
    //   Rprot_min  .----------------------------- t
    //              C    Limb Limh
    //   C---------------------------------------------

    internal class COMETH_Hysteresis
    {
        private COMETH_Point m_A = new COMETH_Point();
        private COMETH_Point m_B = new COMETH_Point();
        private COMETH_Point m_C = new COMETH_Point();
        private COMETH_Point m_D = new COMETH_Point();
        /// <summary>
        /// Shared between calls: when the input does not move, the two-argument Run reuses the pair
        /// set by the previous call.
        /// </summary>
        private COMETH_Point_Bracket l_Couple = new COMETH_Point_Bracket();

        public COMETH_Hysteresis()
        {
            m_A = new COMETH_Point();
            m_B = new COMETH_Point();
            m_C = new COMETH_Point();
            m_D = new COMETH_Point();
        }

        public COMETH_Hysteresis(COMETH_Point aA, COMETH_Point aB, COMETH_Point aC, COMETH_Point aD)
        {
            m_A = new COMETH_Point(aA);
            m_B = new COMETH_Point(aB);
            m_C = new COMETH_Point(aC);
            m_D = new COMETH_Point(aD);
        }

        /// <summary>
        /// Between the thresholds the result depends on direction: with Limb 20 and Limh 26, h_1 at
        /// 23 rising from 22 gives Rprot_min, and falling from 24 gives Rprot_max. At a threshold
        /// the ramp numerator is zero, so the ramp branches return Rprot_min. The final 0 is
        /// reached only when a comparison involves NaN.
        /// </summary>
        public double Run(double aTemp_Op_Limb, double aTemp_Op_Limh, double aRprot_min, double aRprot_max, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            if (aTemp_op_h_1 > aTemp_Op_Limh)
            {
                return aRprot_max;
            }
            else if (aTemp_op_h_1 < aTemp_Op_Limb)
            {
                return aRprot_min;
            }
            else if (aTemp_op_h_1 > aTemp_op_h_2)
            {
                if (aTemp_op_h_1 < aTemp_Op_Limh)
                {
                    return aRprot_min;
                }
                else
                {
                    return aRprot_min + ((aTemp_op_h_1 - aTemp_Op_Limh) / (aTemp_Op_Limh + 0.1d - aTemp_Op_Limh) * (aRprot_max - aRprot_min));
                }
            }
            else if (aTemp_op_h_1 <= aTemp_op_h_2)
            {
                if (aTemp_op_h_1 > aTemp_Op_Limb)
                {
                    return aRprot_max;
                }
                else
                {
                    return aRprot_min + ((aTemp_op_h_1 - aTemp_Op_Limb) / (aTemp_Op_Limb + 0.1d - aTemp_Op_Limb) * (aRprot_max - aRprot_min));
                }
            }
            else
                return 0.0d;
        }

        public double Run(double x_t, double x_t_1)
        {
            // Inputs at or below A.X return A.Y and inputs at or above C.X return C.Y, so B and D
            // matter only strictly between them. E.g. with A (0,0), B (5,1), C (10,1) and D (8,0),
            // rising to 2.5 reads A-B and gives 0.5, while falling to 9 reads D-C and also gives
            // 0.5.
            if (x_t <= m_A.X)
            {
                return m_A.Y;
            }
            else if (x_t >= m_C.X)
            {
                return m_C.Y;
            }
            else
            {
                if (x_t_1 < x_t)
                {
                    if (m_A.X < x_t && x_t <= m_B.X)
                    {
                        l_Couple.Couple_Point[0] = m_A;
                        l_Couple.Couple_Point[1] = m_B;
                    }
                    else
                    {
                        l_Couple.Couple_Point[0] = m_B;
                        l_Couple.Couple_Point[1] = m_C;
                    }
                }
                else if (x_t < x_t_1)
                {
                    if (m_A.X < x_t && x_t <= m_D.X)
                    {
                        l_Couple.Couple_Point[0] = m_A;
                        l_Couple.Couple_Point[1] = m_D;
                    }
                    else
                    {
                        l_Couple.Couple_Point[0] = m_D;
                        l_Couple.Couple_Point[1] = m_C;
                    }
                }

                return l_Couple.Interpolate(x_t);
            }
        }
    }
}
