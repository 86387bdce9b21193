namespace COMETH.Moteur.Dis
{
    /// <summary>
    /// Distribution d'évacuation des eaux grises : porte la température de l'eau froide préchauffée par l'échangeur.
    /// </summary>
    internal class COMETH_Distribution_Evacuation_EG : COMETH_Objet
    {
        #region Attributs

        protected double m_Theta_prechauffee;

        #endregion

        #region Propriétés

        /// <summary>
        /// Température de l'eau froide préchauffée (°C).
        /// </summary>
        public double Theta_prechauffee
        {
            get { return m_Theta_prechauffee; }
            set { m_Theta_prechauffee = value; }
        }

        #endregion
    }
}
