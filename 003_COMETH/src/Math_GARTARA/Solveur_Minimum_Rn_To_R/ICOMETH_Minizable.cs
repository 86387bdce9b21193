namespace Math_GARTARA.Solveur_Minimum_Rn_To_R
{
    /// <summary>
    /// Interface des fonctions à minimiser.
    /// n est le nombre de variables
    /// </summary>
    internal interface IMinizable
    {
        /// <summary>
        /// Evalue la fonction en aX 
        /// </summary>
        /// <param name="aX">Vecteur de taille n qui contient l'ordonnée du point ou la fonction est évaluée</param>
        double Evaluate(params double[] aX);

        /// <summary>
        /// One name per variable, in the same order as the aX values passed to Evaluate.
        /// </summary>
        string[] ParameterNameList { get; }
    }

}
