using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe
{
  /// <summary>
  /// Interface COMETH_Gestion_Regulation_Groupe.
  /// </summary>
  internal interface OCOMETH_Gestion_Regulation_Groupe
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
    /// Gets the mod pertes.
    /// </summary>
    /// <value>The mod pertes.</value>
    double Mod_pertes { get; }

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
  }
}
