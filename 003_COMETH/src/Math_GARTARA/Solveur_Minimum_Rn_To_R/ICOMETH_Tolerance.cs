using System;

namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    /// <summary>
    /// Type de la tolérance
    /// </summary>
    internal enum E_TypeDeTolerance
    {
        /// <summary>
        /// Pinned to 0, so this is the enum's default value.
        /// </summary>
        DifferenceRelative = 0,
        NormeUn,
        MinNormeUnDiffRel,
    }

    /// <summary>
    /// Interface pour la tolérance
    /// </summary>
    internal interface ITolerance
    {
        double GetTolerance(params double[] aParameters);
    }

}
