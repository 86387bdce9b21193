namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    /// <summary>
    /// Marque les données de générateur issues des modèles réglementaires (RT)
    /// </summary>
    public interface IRT_Data_Generateur
    {
    }
}
