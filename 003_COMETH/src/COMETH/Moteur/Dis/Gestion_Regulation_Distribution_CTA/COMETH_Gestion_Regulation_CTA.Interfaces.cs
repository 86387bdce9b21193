using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA
{
  /// <summary>
  /// Among the members shown, this differs from ICOMETH_Gestion_Regulation_Groupe only in
  /// Mode_Reg_Debit's type, RT_Mode_Reg_Debit_CTA rather than RT_Mode_Reg_Debit.
  /// </summary>
  public interface ICOMETH_Gestion_Regulation_CTA : IObjetBase
  {
    #region Propriétés

    RT_Type_2nd Type_2nd { get; set; }

    RT_Gest_Circ_2nd Gest_Circ_2nd { get; set; }

    RT_Mode_Reg_Debit_CTA Mode_Reg_Debit { get; set; }

    double Q2nd_Resid { get; set; }

    double Qnom { get; set; }

    double Delta_Theta_Em_Dim { get; set; }

    double Theta_Dep_Dim { get; set; }

    double Theta_Ret_Dim { get; set; }

    #endregion
  }

  
  /// <summary>
  /// Heating adds three flags and two temperature parameters, while the cold variant adds only
  /// Gest_2nd_Fr.
  /// </summary>
  public interface ICOMETH_Gestion_Regulation_CTA_Chaud : ICOMETH_Gestion_Regulation_CTA, IObjetBase
  {
    #region Propriétés

    RT_Gest_2nd_Ch Gest_2nd_Ch { get; set; }
    double Theta_Ext_Reg_Sup { get; set; }
    double Theta_Dep_2nd_Ch_Min { get; set; }

    /// <summary>
    /// These flags are typed int rather than bool, and nothing here limits them to 0 and 1.
    /// </summary>
    int Is_Antigel { get; set; }
    int Is_ChaudHR { get; set; }
    int Is_Prechaud { get; set; }

    #endregion
  }

  
  public interface ICOMETH_Gestion_Regulation_CTA_Froid : ICOMETH_Gestion_Regulation_CTA, IObjetBase
  {
    #region Propriétés

    RT_Gest_2nd_Fr Gest_2nd_Fr { get; set; }

    #endregion
  }

  /// <summary>
  /// Interface COMETH_Gestion_Regulation_CTA.
  /// </summary>
  internal interface OCOMETH_Gestion_Regulation_CTA
  {
    #region Propriétés

    /// <summary>
    /// Indique une reprise de chauffage pour les réseaux en
    /// Gets the irelance.
    /// </summary>
    /// <value>The irelance.</value>
    bool Irelance { get; }

    /// <summary>
    /// Gets the theta_ depart_2nd.
    /// </summary>
    /// <value>The theta_ depart_2nd.</value>
    double Theta_Depart_2nd { get; }

    /// <summary>
    /// Gets the theta_ retour_2nd.
    /// </summary>
    /// <value>The theta_ retour_2nd.</value>
    double Theta_Retour_2nd { get; }

    /// <summary>
    /// Gets the qeff.
    /// </summary>
    /// <value>The qeff.</value>
    double Qeff { get; }

    /// <summary>
    /// Gets the mod_ circ.
    /// </summary>
    /// <value>The mod_ circ.</value>
    double Mod_Circ { get; }

    /// <summary>
    /// Gets the mod_ pertes.
    /// </summary>
    /// <value>The mod_ pertes.</value>
    double Mod_pertes { get; }

    /// <summary>
    /// Gets the aut_ cta.
    /// </summary>
    /// <value>The aut_ cta.</value>
    int Aut_CTA { get; }

    /// <summary>
    /// Gets the delta_ fonc.
    /// </summary>
    /// <value>The delta_ fonc.</value>
    int Delta_Fonc { get; }

    #endregion
  }
}
