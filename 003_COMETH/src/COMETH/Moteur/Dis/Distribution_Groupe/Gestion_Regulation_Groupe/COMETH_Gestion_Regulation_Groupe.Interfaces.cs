using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe
{
  /// <summary>
  /// Counterpart of I_COMETH_Gestion_Regulation_Groupe below, with the same member names but typed
  /// with RT_ enums instead of E_ enums. Values need an explicit conversion when copied between the
  /// two.
  /// </summary>
  public interface ICOMETH_Gestion_Regulation_Groupe : IObjetBase
  {
    #region Propriétés

    /// <summary>
    /// RT_Type_2nd here, while the other interface uses E_Type_Reseau for the same name.
    /// </summary>
    RT_Type_2nd Type_2nd { get; set; }

    RT_Gest_Circ_2nd Gest_Circ_2nd { get; set; }

    RT_Mode_Reg_Debit Mode_Reg_Debit { get; set; }

    /// <summary>
    /// As documented on I_COMETH_Gestion_Regulation_Groupe, Q2nd_Resid, Delta_Theta_Em_Dim,
    /// Theta_Dep_Dim and Theta_Ret_Dim each relate to a single Mode_Reg_Debit value.
    /// </summary>
    double Q2nd_Resid { get; set; }

    double Qnom { get; set; }

    double Delta_Theta_Em_Dim { get; set; }

    double Theta_Dep_Dim { get; set; }

    double Theta_Ret_Dim { get; set; }

    #endregion
  }

  /// <summary>
  /// ICOMETH_Gestion_Regulation_Groupe.
  /// </summary>
  public interface I_COMETH_Gestion_Regulation_Groupe
  {
    #region Propriétés

    /// <summary>
    /// Gets or sets the type_2nd.
    /// </summary>
    /// <value>The type_2nd.</value>
    E_Type_Reseau Type_2nd { get; set; }

    /// <summary>
    /// Gets or sets the gest_Circ_2nd.
    /// </summary>
    /// <value>The gest_Circ_2nd.</value>
    E_Gest_Circ_2nd Gest_Circ_2nd { get; set; }

    /// <summary>
    /// Gets or sets the mode_Reg_Debit.
    /// </summary>
    /// <value>The mode_Reg_Debit.</value>
    E_Mode_Reg_Debit Mode_Reg_Debit { get; set; }

    /// <summary>
    /// Mode_Reg_Debit == EXTENSION_LOCALNYMIQUE
    /// Gets or sets the q2nd_Resid.
    /// % module circu chauffage or Cooling en extension
    /// </summary>
    /// <value>The q2nd_Resid.</value>
    double Q2nd_Resid { get; set; }

    /// <summary>
    /// Valeur nominale du débit
    /// Gets or sets the qnom.
    /// </summary>
    /// <value>The qnom.</value>
    double Qnom { get; set; }

    /// <summary>
    /// Mode_Reg_Debit == DELTA_T_EM_DIM
    /// <summary>
    /// Gets or sets the delta_Theta_Em_Dim.
    /// </summary>
    /// <value>The delta_Theta_Em_Dim.</value>
    double Delta_Theta_Em_Dim { get; set; }

    /// <summary>
    /// Mode_Reg_Debit == THETA_DEP_DIM
    /// <summary>
    /// Gets or sets the theta_Dep_Dim.
    /// </summary>
    /// <value>The theta_Dep_Dim.</value>
    double Theta_Dep_Dim { get; set; }

    /// <summary>
    /// Mode_Reg_Debit == THETA_RET_DIM
    /// <summary>
    /// Gets or sets the theta_Ret_Dim.
    /// </summary>
    /// <value>The theta_Ret_Dim.</value>
    double Theta_Ret_Dim { get; set; }

    #region Paramètres de sorties

    /// <summary>
    /// Gets the qeff.
    /// </summary>
    /// <value>The qeff.</value>
    double Qeff { get; }

    /// <summary>
    /// Indique une reprise de chauffage pour les réseaux en
    /// Gets the mod pertes.
    /// </summary>
    /// <value>The mod pertes.</value>
    double Mod_pertes { get; }

    /// <summary>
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
    /// Gets the mod_ circ.
    /// </summary>
    /// <value>The mod_ circ.</value>
    double Mod_Circ { get; }

    /// <summary>
    /// Gets a value indicating whether this instance is AUT.
    /// </summary>
    /// <value><c>true</c> if this instance is AUT; otherwise, <c>false</c>.</value>
    bool Aut { get; }

    /// <summary>
    /// Gets the delta_ fonc.
    /// </summary>
    /// <value>The delta_ fonc.</value>
    int Delta_Fonc { get; }

    #endregion

    #endregion
  }
}
