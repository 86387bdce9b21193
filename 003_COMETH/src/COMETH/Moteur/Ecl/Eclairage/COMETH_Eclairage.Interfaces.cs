/*
 * Declares ICOMETH_Eclairage, an IObjetBase exposing read-only values such as the Ind_Eclairage
 * array, power and recovery coefficients, and a C2 curve held as a COMETH_Point list. Only
 * Type_baie and Type_volume are settable.
 */
using Math_GARTARA;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ecl.Eclairage
{
  public interface ICOMETH_Eclairage : IObjetBase
  {
    double[] Ind_Eclairage { get; }


    double Pecl_tot { get; }
    double Pecl_aux { get; }

    double Crec_ecl_conv { get; }
    double Crec_ecl_rad { get; }
    double Crec_ecl_non_emis { get; }

    double C1 { get; }

    List<COMETH_Point> Points_Courbe_C2 { get; }
    double Alocal { get; }
    double Ratio_ecl_nat { get; }
    double Rat_local { get; }
    E_Fr_Grad_ecl Nb_Gest_Ecl { get; }

    E_Type_Baie Type_baie { get; set; }
    E_Type_volume Type_volume { get; set; }
  }
}
