using RE2020.Extensions;

namespace COMETH.Data.Sortie.Gen.Data_Generateur
{
    /// <summary>
    /// Données d'un générateur instantané fourni par une extension (l'objet moteur est retrouvé par le type de la donnée)
    /// </summary>
    public interface IData_Generateur_Instantane_Extension : ICOMETH_Data_Generateur
    {
    }
}
