namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Mode du générateur à combustion (aucune valeur n'est nommée par le code)
    /// </summary>
    public enum E_Mode_Generateur_Combustion
    {
    }
}
