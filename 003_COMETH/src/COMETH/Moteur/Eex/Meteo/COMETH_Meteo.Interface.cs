using RE2020.Extensions;

namespace COMETH.Moteur.Eex.Meteo
{
  public interface COMETH_IFactory_climat
  {
    void SetUpClimat();
  }

  /// <summary>
  /// Interface COMETH_Bati_Ori.
  /// </summary>
  public interface ICOMETH_Bati_Ori
  {
    /// <summary>
    /// Gets or sets the alpha.
    /// </summary>
    /// <value>The alpha.</value>
    double[] Alpha { get; set; }

    /// <summary>
    /// Gets or sets the beta.
    /// </summary>
    /// <value>The beta.</value>
    double[] Beta { get; set; }
  }

  /// <summary>
  /// Interface COMETH_ConditionClimatique.
  /// </summary>
  internal interface ICOMETH_ConditionClimatique
  {
    /// <summary>
    /// Gets the dir vent.
    /// </summary>
    /// <value>The dir vent.</value>
    double DirVent { get; }

    /// <summary>
    /// Gets the d teciel.
    /// </summary>
    /// <value>The d teciel.</value>
    double dTeciel { get; }

    /// <summary>
    /// Gets the theta EXT.
    /// </summary>
    /// <value>The theta EXT.</value>
    double Theta_ext { get; }

    /// <summary>
    /// Gets the vent.
    /// </summary>
    /// <value>The vent.</value>
    double Vent { get; }

    /// <summary>
    /// Gets the wesite.
    /// </summary>
    /// <value>The wesite.</value>
    double Wesite { get; }

    /// <summary>
    /// Gets or sets the eseq.
    /// </summary>
    /// <value>The eseq.</value>
    double Eseq { get; set; }

    /// <summary>
    /// Unlike the other readings of this interface, the base temperature can also be assigned.
    /// </summary>
    double Temp_Base { get; set; }

    double Rho_ext { get; }
  }

  /// <summary>
  /// Interface COMETH_Geothermie.
  /// </summary>
  internal interface ICOMETH_Geothermie
  {
    /// <summary>
    /// Only the latitude can be set; the three derived temperatures are read-only.
    /// </summary>
    double Latitude { get; set; }
    double TAM { get; }
    double Delta_Ta { get; }
    double Teau { get; }
  }

  /// <summary>
  /// Interface COMETH_Simu.
  /// </summary>
  public interface ICOMETH_Simu
  {
    /// <summary>
    /// The calculation mode can be read and reassigned; any E_Mode_de_calcul value is accepted at
    /// this level.
    /// </summary>
    RE2020.Extensions.Enums.E_Mode_de_calcul Mode { get; set; }
  }
}
