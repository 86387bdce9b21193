namespace COMETH.Moteur.Ein.Saisons
{
    /// <summary>
    /// Ordonnanceur des calculs de saison.
    /// </summary>
    internal class COMETH_Ordonnanceur
    {
        /// <summary>
        /// Pas temporels de l'historique des autorisations : les jours 0 à 6 sont les sept jours précédents,
        /// Jour (indice 7) est le jour courant.
        /// </summary>
        public enum enumPas_temporel
        {
            /// <summary>
            /// Index 7 is the last of the eight daily authorisation slots, the one for today.
            /// </summary>
            Jour = 7
        }
    }
}
