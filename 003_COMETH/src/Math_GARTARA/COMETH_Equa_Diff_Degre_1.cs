/*
 * Advances dy/dt = B − A·y over a step Δt from the previous value y: Solve returns the end value
 * (y − B/A)·e^(−AΔt) + B/A, and Solve_Moyenne returns its mean over the step; A = 0 takes the
 * limits y + B·Δt and y + B·Δt/2.
 */
using System;

namespace Math_GARTARA
{
    internal class COMETH_Equa_Diff_Degre_1
    {
        public double Solve(double a_Y_t_1, double a_A, double a_B, double a_Delta_t)
        {
            if (a_A == 0.0d)
                return (a_B * a_Delta_t) + a_Y_t_1;
            else
                return ((a_Y_t_1 - (a_B / a_A)) * Math.Exp(-a_A * a_Delta_t)) + (a_B / a_A);
        }

        public double Solve_Moyenne(double a_Y_t_1, double a_A, double a_B, double a_Delta_t)
        {
            if (a_A == 0.0d)
                return ((a_B * a_Delta_t) / 2d) + a_Y_t_1;
            return ((a_Y_t_1 - (a_B / a_A)) * (1d - Math.Exp(-a_A * a_Delta_t)) / (a_A * a_Delta_t)) + (a_B / a_A);
        }
    }
}
