/*
 * Declares ICOMETH_First_Protection_Mobile_Venitien, which joins the base mobile-protection
 * contract with manual and automatic _SV control. It adds settable optical tables and the control
 * parameters used by each mode.
 */
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Protection_Solaire
{
  //*******************
  // Interface FIRST_PROTECTION_MOBILE_VENITIEN
  //*******************

  public interface ICOMETH_First_Protection_Mobile_Venitien : ICOMETH_Protection_Mobile, IObjetBase, ICOMETH_CTRL_Gestion_Manu_PM_SV, ICOMETH_CTRL_Gestion_Auto_PM_SV
  {
    /// <summary>
    /// Unlike the scalar Sw1 to Sw3 of the Autre variant, Sw and Tl values here are two-dimensional
    /// tables, except Tl_Dif, which is one-dimensional.
    /// </summary>
    double[,] Sw_Dir { get; set; }
    double[,] Sw_Dif { get; set; }
    double[,] Sw_Ref { get; set; }
    double[,] Tl_Dir { get; set; }
    double[] Tl_Dif { get; set; }
    double[,] Tl_Ref { get; set; }
    E_Type_GPM_SV Type_GPM_SV { get; set; }

    double Vvent_Lim_Manu { get; set; }
    double Vvent_Lim_Auto { get; set; }

    double[,] M_Rprot1_Auto { get; set; }
    double[,] M_Rprot1_Manu { get; set; }

    E_Type_Horl Type_Horl { get; set; }
    double[,] M_Horl_Jour { get; set; }

    /// <summary>
    /// Eclim has separate _Auto and _Manu values, as do Vvent_Lim and M_Rprot1.
    /// </summary>
    double Eclim_Auto { get; set; }
    double Eclim_Manu { get; set; }
    double Alpha_sv { get; set; }
    bool Is_Alpha_sv_Cor { get; set; }

  }
  
}
