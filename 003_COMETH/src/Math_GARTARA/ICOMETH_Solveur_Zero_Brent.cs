namespace Math_GARTARA
{
    /// <summary>
    /// Interface pour les solveurs Zero pour la méthode de Brent
    /// </summary>
    internal interface ICOMETH_Solveur_Zero_Brent : ICOMETH_Solveur_Zero
    {
        /// <summary>
        /// x minimal pour resoudre F(x)=0
        /// </summary>
        double xmin { get; set; }
        /// <summary>
        /// x maximal pour resoudre F(x)=0
        /// </summary>
        double xmax { get; set; }
        /// <summary>
        /// Brent's method needs the root bracketed, so F(xmin) and F(xmax) must have opposite
        /// signs.
        /// </summary>
        double ymax { get; set; }
    }
}
