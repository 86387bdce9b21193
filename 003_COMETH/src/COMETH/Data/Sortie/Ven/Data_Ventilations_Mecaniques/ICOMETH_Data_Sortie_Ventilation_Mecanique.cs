/*
 * Declares how a mechanical ventilation output object records its associated engine extension and
 * whether that association exists; the flag and the reference are separate settable properties.
 */
#region "Importations"
using System.ComponentModel.Composition;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
#endregion

namespace COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques
{
    public interface ICOMETH_Data_Sortie_Ventilation_Mecanique
    {
        #region parametres

        IMoteur_Ventilation_Mecanique_Extension Ventilation_Mecanique_Extension_Associe
        {
            get; set;
        }

        #endregion

        #region fonctions
        bool IsAssociatedToVentilationMecaniqueExtension
        {
            get; set;
        }
        #endregion
    }
}
