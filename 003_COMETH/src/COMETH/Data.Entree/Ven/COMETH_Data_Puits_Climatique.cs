using COMETH.Moteur.Ven.Puits_Climatique;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Puits_Climatique
{
    /// <summary>
    /// Collection des données de puits climatiques d'une zone
    /// </summary>
    public class COMETH_Data_Puits_Climatique_Collection : COMETH_Data_Base_Collection<ICOMETH_Puits_Climatique>
    {
    }
}
