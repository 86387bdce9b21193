using COMETH.Moteur.Bat.Enveloppe;

namespace COMETH.Moteur.Bat.RC.Resistance
{
  /// <summary>
  /// Interface COMETH_IResistance.
  /// </summary>
  interface COMETH_IResistance
  {
    #region Méthodes
    /// <summary>
    /// Calculers the r.
    /// </summary>
    /// <param name="aEnveloppe">A enveloppe.</param>
    /// <returns>System.Double.</returns>
    double Calculer_R(I_COMETH_Enveloppe aEnveloppe);

    /// <summary>
    /// Calculers the h.
    /// </summary>
    /// <param name="aEnveloppe">A enveloppe.</param>
    /// <returns>System.Double.</returns>
    double Calculer_H(I_COMETH_Enveloppe aEnveloppe);
    #endregion

    /// <summary>
    /// Gets the r.
    /// </summary>
    /// <value>The r.</value>
    double R { get; }
  }
}
