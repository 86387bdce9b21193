using COMETH.Moteur.Bat.Enveloppe;

namespace COMETH.Moteur.Bat.RC.Flux
{
  /// <summary>
  /// Interface COMETH_IFlux.
  /// </summary>
  interface COMETH_IFlux
  {
    #region Méthodes
    /// <summary>
    /// Calculers the flux.
    /// </summary>
    /// <param name="aEnveloppe">A enveloppe.</param>
    /// <returns>System.Double.</returns>
    double Calculer_Flux (I_COMETH_Enveloppe aEnveloppe);
    #endregion
  }
}
