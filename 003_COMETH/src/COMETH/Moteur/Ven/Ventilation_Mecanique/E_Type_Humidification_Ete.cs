namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Type d'humidification d'été de la centrale de ventilation
    /// </summary>
    public enum E_Type_Humidification_Ete
    {
        /// <summary>
        /// Pas_Humidification is the first member, so it is the enum's default value.
        /// </summary>
        Pas_Humidification,
        Soufflage,
        Extraction,
        ADIABATIQUE,
        MINTERIEUR,
        RAFRAICHISSEMENT_EVAPORATIF_DIRECT
    }
}
