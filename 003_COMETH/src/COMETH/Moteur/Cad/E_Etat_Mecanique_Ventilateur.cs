namespace COMETH.Moteur.Cad
{
    /// <summary>
    /// Etat mécanique d'un ventilateur
    /// </summary>
    public enum E_Etat_Mecanique_Ventilateur
    {
        /// <summary>
        /// Eteint is first, so it is the enum's default value.
        /// </summary>
        Eteint,
        Allume
    }
}
