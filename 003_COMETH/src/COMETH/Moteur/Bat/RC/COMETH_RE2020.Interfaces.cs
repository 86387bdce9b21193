using COMETH.Moteur.Bat.Enveloppe;
using RE2020.Extensions;
namespace COMETH.Moteur.Bat.RC
{
  /// <summary>
  /// Interface COMETH_IRc.
  /// </summary>
  interface COMETH_IRc
  {
    /// <summary>
    /// Gets the psys ch.
    /// </summary>
    /// <value>The psys ch.</value>
    double Psys_Ch { get; }
    /// <summary>
    /// Gets the psys fr.
    /// </summary>
    /// <value>The psys fr.</value>
    double Psys_Fr { get; }

    /// <summary>
    /// Gets the temp air.
    /// </summary>
    /// <value>The temp air.</value>
    double Temp_air { get; }
    /// <summary>
    /// Gets the temp masse.
    /// </summary>
    /// <value>The temp masse.</value>
    double Temp_masse { get; }
    /// <summary>
    /// Gets the temp op.
    /// </summary>
    /// <value>The temp op.</value>
    double Temp_op { get; }

    /// <summary>
    /// Calculates the temperature psys.
    /// </summary>
    void Calcul_Temp_Psys();
  }
}
