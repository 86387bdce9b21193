using System;

namespace Math_GARTARA
{
    internal interface ICOMETH_SolutionSolveur
    {
        /// <summary>
        /// Solution de la méthode du solveur
        /// </summary>
        Double Solution { get; set; }
        /// <summary>
        /// Erreur résiduelle de calcul
        /// </summary>
        Double Erreur { get; set; }
        /// <summary>
        /// Check HasConverged before relying on Solution. HasReachedCallLimit records a stop at the
        /// iteration limit.
        /// </summary>
        Boolean HasConverged { get; set; }
        Boolean HasReachedCallLimit { get; set; }
        // Précision du résultat
        double Precision { get; set; }
        // Nombre d'itérations
        uint NIterations { get; set; }
        // temps de convergence  
        double Convergence_Time { get; set; }
    }
}
