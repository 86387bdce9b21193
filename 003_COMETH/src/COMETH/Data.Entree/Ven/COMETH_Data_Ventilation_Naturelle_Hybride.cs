using COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Naturelle_Hybride
{
    /// <summary>
    /// Collection des données de ventilations naturelles hybrides d'une zone
    /// </summary>
    public class COMETH_Data_Ventilation_Naturelle_Hybride_Collection : COMETH_Data_Base_Collection<ICOMETH_Ventilation_Naturelle_Hybride>
    {
    }
}
