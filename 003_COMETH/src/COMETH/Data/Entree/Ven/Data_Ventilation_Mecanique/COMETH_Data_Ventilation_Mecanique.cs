/*
 * Base input class for mechanical ventilation, with a collection typed on it. The simple and
 * dual-flow input classes inherit its type and night-cooling fields.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique
{
    /// <summary>
    /// Classe des données d'une ventilation mécanique
    /// </summary>
    public class COMETH_Data_Ventilation_Mecanique : COMETH_Data_Input_Base, ICOMETH_Data_Ventilation_Mecanique, IRT_Data_Ventilation_Mecanique
    {
        /// <summary>
        /// Type de ventilation mécanique (simple flux, etc.)
        /// </summary>
        public RT_Type_Ven_Meca Type_Ventilation_Mecanique { get; set; }

        #region Rafraîchissement nocturne
        /// <summary>
        /// Is_Rafnoc is an int, not a bool, and the two Param_Rafnoc_ arrays start null with no
        /// length fixed here.
        /// </summary>
        public int Is_Rafnoc { get; set; }
        public double[] Param_Rafnoc_Ete { get; set; }
        public double[] Param_Rafnoc_MiSaison { get; set; }
        public double Pvent_rafnoc_rep { get; set; }
        public double Pvent_rafnoc_souf { get; set; }
        #endregion
    }

    public class COMETH_Data_Ventilation_Mecanique_Collection : COMETH_Data_Base_Collection<COMETH_Data_Ventilation_Mecanique>
    {
    }
}
