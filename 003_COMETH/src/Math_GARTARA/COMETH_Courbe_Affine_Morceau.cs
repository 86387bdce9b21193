/*
 * Represents a piecewise-linear curve as a list of points kept in ascending X order, and reads it
 * at any abscissa by finding the two points that enclose it and interpolating between them through
 * COMETH_Point_Bracket. The sort after each Add keeps the order that the bracket search relies on.
 */
using System.Collections.Generic;

namespace Math_GARTARA
{
    internal class COMETH_Courbe_Affine_Morceau : List<COMETH_Point>
    {
        public COMETH_Courbe_Affine_Morceau()
        {
        }

        /// <summary>
        /// Sorting happens only when the first flag is true; with no flag the points keep the order
        /// given.
        /// </summary>
        public COMETH_Courbe_Affine_Morceau(List<COMETH_Point> aListPoint, params bool[] lSort) : base(aListPoint)
        {
            if (lSort != null && lSort.Length > 0)
            {
                if (lSort[0]) Sort(Comparison);
            }
        }

        public int Comparison(COMETH_Point a_Arg1, COMETH_Point a_Arg2)
        {
            if (a_Arg1.X < a_Arg2.X)
                return -1;
            else if (a_Arg1.X == a_Arg2.X)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// Needs at least two points. A value at or below the second point's X uses the first
        /// segment, and one above the last X uses the last segment, so both ends are extrapolated
        /// along their end segments.
        /// </summary>
        private COMETH_Point_Bracket SearchForBracketInterval(double a_abscisse)
        {
            var l_Enumerator = (List<COMETH_Point>.Enumerator)GetEnumerator();
            var l_CouplePoint = new COMETH_Point_Bracket();
            l_Enumerator.MoveNext();
            l_CouplePoint[0] = l_Enumerator.Current;
            l_Enumerator.MoveNext();
            l_CouplePoint[1] = l_Enumerator.Current;
            if (a_abscisse <= l_CouplePoint.Couple_Point[1].X)
            {
                return l_CouplePoint;
            }
            else
            {
                while (l_Enumerator.MoveNext())
                {
                    l_CouplePoint[0] = l_CouplePoint[1];
                    l_CouplePoint[1] = l_Enumerator.Current;
                    if (a_abscisse <= l_CouplePoint[1].X)
                    {
                        break;
                    }
                }

                return l_CouplePoint;
            }
        }

        public double Evaluate(double a_abscisse)
        {
            COMETH_Point_Bracket l_Bracket = SearchForBracketInterval(a_abscisse);
            return l_Bracket.Interpolate(a_abscisse);
        }

        /// <summary>
        /// Because this hides rather than overrides the base Add, a call made through a
        /// List&lt;COMETH_Point&gt; reference skips the sort.
        /// </summary>
        public new void Add(COMETH_Point aArg1)
        {
            base.Add(aArg1);
            Sort(Comparison);
        }

        public void Add(List<COMETH_Point> aArg1)
        {
            foreach (COMETH_Point point in aArg1)
                base.Add(point);
            Sort(Comparison);
        }
    }
}
