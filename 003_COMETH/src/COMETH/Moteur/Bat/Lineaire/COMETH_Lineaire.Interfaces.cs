/*
 * Declares ICOMETH_Lineaire, an IObjetBase in which every member is settable: ids such as Id_Ori,
 * the Id_Mas array and Id_Et, doubles like Ll, Psil and bl, and vegetation settings.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Lineaire
{
  public interface ICOMETH_Lineaire : IObjetBase
  {
    int Id_Ori { get; set; }
    int[] Id_Mas { get; set; }
    double Ll { get; set; }

    /// <summary>
    /// Sfl comes in four variants, vegetated or not, each combined with _annee or _ete.
    /// </summary>
    double Sfl_NonVegetalise_annee { get; set; }

    double Sfl_NonVegetalise_ete { get; set; }

    double Sfl_Vegetalise_annee { get; set; }

    double Sfl_Vegetalise_ete { get; set; }

    double Psil { get; set; }
    double bl { get; set; }

    bool Is_Vegetalise { get; set; }
    int T_Simul_Deb_V { get; set; }
    int T_Simul_Fin_V { get; set; }

    bool Is_Detail_Calcul { get; set; }

    int Id_Et { get; set; }

  }
}
