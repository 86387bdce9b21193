using System;

namespace Math_GARTARA
{
    /// <summary>
    /// Interface de base d'un solveur, dont on desire obtenir Function_To_Solve(x)=0
    /// </summary>
    internal interface ICOMETH_Solveur_Zero
    {
        /// <summary>
        /// Propriété Précision du zero
        /// </summary>
        Double Precision { get; set; }

        /// <summary>
        /// NMax iteration
        /// </summary>        
        uint Nmax { get; set; }

        /// <summary>
        /// Valeur approchée de la solution
        /// </summary>
        double xinit { get; set; }
        /// <summary>
        /// Résolution du problem F(x) = 0, ou F est aFunctionToSolve.Function_To_Solve()
        /// </summary>
        /// <param name="aFunctionToSolve">fonction dont on recherche un 0 du Type d'Entree d'un solveur 0D</param>
        /// <returns>Solution</returns>
        COMETH_SolutionSolveur Solve(ICOMETH_Entree_Solveur aFunctionToSolve);
    }

}
