/*
 * Works with the straight line through (X1, Y1) and (X2, Y2), giving X for a Y or Y for an X.
 */
namespace Math_GARTARA
{
    internal class COMETH_Math_GARTARA
    {
        public double Calcul_PointX_Courbe(double X1, double Y1, double X2, double Y2, double PointY)
        {
            // E.g. (0, 1) and (2, 5): slope 2, intercept 1, so PointY 3 gives X 1.
            double l_A = (Y1 - Y2) / (X1 - X2);
            double l_B = (-(l_A * X1)) + Y1;
            return (PointY - l_B) / l_A;
        }

        public double Calcul_PointY_Courbe(double X1, double Y1, double X2, double Y2, double PointX)
        {
            double l_A = (Y1 - Y2) / (X1 - X2);
            double l_B = (-(l_A * X1)) + Y1;
            return (l_A * PointX) + l_B;
        }

    }
}
