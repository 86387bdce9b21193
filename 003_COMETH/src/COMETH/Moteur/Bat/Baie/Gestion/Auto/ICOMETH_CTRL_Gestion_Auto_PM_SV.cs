/*
 * Settings read by the automatic control of a protection whose type is E_Type_GPM_SV: wind and
 * light limits, operative-temperature limits, a clock schedule and position matrices.
 * COMETH_Data_Protection_Mobile_Venitien has a property for each member.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Baie.Gestion.Auto
{
    public interface ICOMETH_CTRL_Gestion_Auto_PM_SV
    {
        #region parametres

        E_Type_GPM_SV Type_GPM_SV { get; set; }
        double Vvent_Lim_Auto { get; set; }
        double Eclim_Auto { get; set; }
        double Temp_Op_Limh { get; set; }
        double Temp_Op_Limb { get; set; }
        E_Type_Horl Type_Horl { get; set; }
        double[,] M_Horl_Jour { get; set; }
        double[,] M_Rprot1_Auto { get; set; }
        double Alpha_sv { get; set; }

        bool Is_Alpha_sv_Cor { get; set; }


        #endregion
    }
}
