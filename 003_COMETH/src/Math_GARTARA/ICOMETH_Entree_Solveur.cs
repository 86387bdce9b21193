namespace Math_GARTARA
{
    /// <summary>
    /// Interface d'entrée d'un solveur 0D.
    /// Pour pouvoir appeler le solveur zéro, la fonction doit implémenter cette interface.
    /// </summary>
    internal interface ICOMETH_Entree_Solveur
    {
        /// <summary>
        /// Fonction qui définit l'équation à résoudre : on recherche la solution Function_To_Solve(x) = 0
        /// avec x le paramètres à faire varier.
        /// </summary>
        /// <param name="x">paramètres à faire varier</param>
        /// <returns></returns>
        double Function_To_Solve(double x);
    }

}
