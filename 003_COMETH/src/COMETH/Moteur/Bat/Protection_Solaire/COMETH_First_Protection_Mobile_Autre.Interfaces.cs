/*
 * Declares ICOMETH_First_Protection_Mobile_Autre, which combines the base mobile-protection
 * contract with the automatic and manual control interfaces for both _V and _SE. It then adds
 * settable scalar optical factors and the parameters used by each control mode.
 */
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Protection_Solaire
{
  public interface ICOMETH_First_Protection_Mobile_Autre : ICOMETH_Protection_Mobile, IObjetBase, ICOMETH_CTRL_Gestion_Auto_PM_V, ICOMETH_CTRL_Gestion_Auto_PM_SE, ICOMETH_CTRL_Gestion_Manu_PM_V, ICOMETH_CTRL_Gestion_Manu_PM_SE
  {
    double Sw1 { get; set; }
    double Sw2 { get; set; }
    double Sw3 { get; set; }
    double Tli { get; set; }
    double Tlid { get; set; }

    /// <summary>
    /// Type_PM and Type_GPM_SE_V are enum selectors for which the other settings apply.
    /// </summary>
    E_Type_PM Type_PM { get; set; }
    E_Type_GPM_SE_V Type_GPM_SE_V { get; set; }
    double Vvent_Lim_Auto { get; set; }
    double Vvent_Lim_Manu { get; set; }

    /// <summary>
    /// The M_Rprot1 values are two-dimensional tables; manual control keeps separate _Occ and
    /// _Inocc tables, while automatic control keeps one.
    /// </summary>
    double[,] M_Rprot1_Auto { get; set; }
    double Eclim_Auto { get; set; }
    double Temp_Op_Limh { get; set; }
    double Temp_Op_Limb { get; set; }

    double[,] M_Rprot1_Man_Occ { get; set; }
    double[,] M_Rprot1_Man_Inocc { get; set; }
    bool Detec_Pres { get; set; }

    E_Type_Horl Type_Horl { get; set; }
    double[,] M_Horl_Jour { get; set; }

    double Temp_Op_Lim_Manu { get; set; }

  }
}
