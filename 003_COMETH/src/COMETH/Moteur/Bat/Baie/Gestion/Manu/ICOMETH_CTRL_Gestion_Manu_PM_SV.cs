/*
 * Settings for manual control of an E_Type_GPM_SV protection; it also carries Eclim_Auto next to
 * Eclim_Manu. Each member is present on COMETH_Data_Protection_Mobile_Venitien.
 */
#region "Importations"
using System.ComponentModel.Composition;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Baie.Gestion.Manu
{
    public interface ICOMETH_CTRL_Gestion_Manu_PM_SV
    {
        #region parametres
        E_Type_GPM_SV Type_GPM_SV { get; set; }
        double Alpha_sv { get; set; }
        double Vvent_Lim_Manu { get; set; }
        double[,] M_Rprot1_Manu { get; set; }
        double Eclim_Auto { get; set; }
        double Eclim_Manu { get; set; }

        #endregion
    }
}
