namespace COMETH.Moteur.Gen.Parking
{
    /// <summary>
    /// Usage du bâtiment desservi par le parking
    /// </summary>
    public enum E_Typologie_Parking
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in this order. Reordering them changes any stored or
        /// compared numeric value.
        /// </summary>
        HABITAT,
        TERTIAIRE,
        RESTAURATION
    }
}
