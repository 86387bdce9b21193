/*
 * Settings for manual control of an E_Type_GPM_SE_V protection: separate occupied and unoccupied
 * position matrices, a presence-detection flag and one temperature limit.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Baie.Gestion.Manu
{
    public interface ICOMETH_CTRL_Gestion_Manu_PM_V
    {
        #region parametres
        double Tli { get; set; }
        E_Type_GPM_SE_V Type_GPM_SE_V { get; set; }
        double Vvent_Lim_Manu { get; set; }
        double[,] M_Rprot1_Man_Occ { get; set; }
        double[,] M_Rprot1_Man_Inocc { get; set; }
        bool Detec_Pres { get; set; }
        double Temp_Op_Lim_Manu { get; set; }
        #endregion
    }
}
