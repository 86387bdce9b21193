/*
 * Declares Chaud and Froid regulation contracts in two parallel families. The ICOMETH_ interfaces
 * build on ICOMETH_Gestion_Regulation_Groupe and use RT_ enums, while the I_COMETH_ interfaces
 * build on I_COMETH_Gestion_Regulation_Groupe and use E_ enums.
 */
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe
{
  /// <summary>
  /// This interface has no access modifier, so it is internal, unlike the three public interfaces
  /// beside it.
  /// </summary>
  interface ICOMETH_Gestion_Regulation_Groupe_Chaud : ICOMETH_Gestion_Regulation_Groupe, IObjetBase
  {
    RT_Gest_2nd_Ch Gest_2nd_Ch { get; set; }
    double Theta_Ext_Reg_Sup { get; set; }
    double Theta_Dep_2nd_Ch_Min { get; set; }
  }

  public interface ICOMETH_Gestion_Regulation_Groupe_Froid : ICOMETH_Gestion_Regulation_Groupe, IObjetBase
  {
    #region Propriétés
    RT_Gest_2nd_Fr Gest_2nd_Fr { get; set; }
    #endregion
  }
  

  public interface I_COMETH_Gestion_Regulation_Groupe_Chaud : I_COMETH_Gestion_Regulation_Groupe
  {
    #region Propriétés
    /// <summary>
    /// Same member names as the ICOMETH_ Chaud interface, but Gest_2nd_Ch is typed E_Gest_2nd_Ch,
    /// so values cannot pass between the families without conversion.
    /// </summary>
    E_Gest_2nd_Ch Gest_2nd_Ch { get; set; }
    double Theta_Ext_Reg_Sup { get; set; }
    double Theta_Dep_2nd_Ch_Min { get; set; }
    #endregion
  }

  public interface I_COMETH_Gestion_Regulation_Groupe_Froid : I_COMETH_Gestion_Regulation_Groupe
  {
    #region Propriétés
    E_Gest_2nd_Fr Gest_2nd_Fr { get; set; }
    #endregion
  }
}
