namespace COMETH.Moteur.Bat.Gestion_Ouverture
{
    /// <summary>
    /// Mode de gestion de l'ouverture des baies
    /// </summary>
    public enum RT_Type_Gestion_Ouverture_Baie
    {
        /// <summary>
        /// Members keep their declaration-order values: 0, 1 and 2.
        /// </summary>
        RT_Type_Gestion_Ouverture_Baie_Pas_Ouverture,
        RT_Type_Gestion_Ouverture_Baie_Automatique,
        RT_Type_Gestion_Ouverture_Baie_Manuelle
    }
}
