using COMETH.Moteur.Bat.Enveloppe;

namespace COMETH.Moteur.Bat.RC.Temperature
{
  /// <summary>
  /// Interface COMETH_ITemperature.
  /// </summary>
  interface COMETH_ITemperature
  {
    /// <summary>
    /// Calculers the t.
    /// </summary>
    /// <param name="aEnveloppe">A enveloppe.</param>
    /// <returns>System.Double.</returns>
    double Calculer_T(I_COMETH_Enveloppe aEnveloppe);
  }
}
