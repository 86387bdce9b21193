using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
  /// <summary>
  /// Interface COMETH_Distribution_Groupe.
  /// </summary>
  public interface I_COMETH_Distribution_Groupe
  {
    #region Propriétés
    /// <summary>
    /// Gets or sets the lvc.
    /// </summary>
    /// <value>The lvc.</value>
    double Lvc { get; set; }

    /// <summary>
    /// Gets or sets the LHVC.
    /// </summary>
    /// <value>The LHVC.</value>
    double Lhvc { get; set; }

    /// <summary>
    /// Gets or sets the b2nd.
    /// </summary>
    /// <value>The b2nd.</value>
    double B2nd { get; set; }

    /// <summary>
    /// Gets or sets the type2nd.
    /// </summary>
    /// <value>The type2nd.</value>
    E_Type_Reseau Type_2nd { get; set; }

    /// <summary>
    /// Gets or sets the pcirculateur.
    /// </summary>
    /// <value>The pcirculateur.</value>
    double Pcirculateur { get; set; }

    /// <summary>
    /// Gets or sets the umoyen VC.
    /// </summary>
    /// <value>The umoyen VC.</value>
    double Umoyen_Vc { get; set; }

    /// <summary>
    /// Gets or sets the umoyen HVC.
    /// </summary>
    /// <value>The umoyen HVC.</value>
    double Umoyen_Hvc { get; set; }

    /// <summary>
    /// Gets or sets the pcirc VC.
    /// </summary>
    /// <value>The pcirc VC.</value>
    double Pcirc_Vc { get; set; }

    /// <summary>
    /// Gets the Φ sys2nd.
    /// </summary>
    /// <value>The Φ sys2nd.</value>
    double Phi_Sys_2nd { get; }

    /// <summary>
    /// Gets the waux.
    /// </summary>
    /// <value>The waux.</value>
    double Waux { get; }

    /// <summary>
    /// Gets the phi aux vc2nd.
    /// </summary>
    /// <value>The phi aux vc2nd.</value>
    double Phi_Aux_Vc_2nd { get; }

    /// <summary>
    /// Gets the phi pertes vc2nd.
    /// </summary>
    /// <value>The phi pertes vc2nd.</value>
    double Phi_Pertes_Vc_2nd { get; }

    /// <summary>
    /// Gets the iD_et.
    /// </summary>
    /// <value>The iD_et.</value>
    int Id_Et { get; }

    #endregion

    /// <summary>
    /// Inits this instance.
    /// </summary>
    void Init();

    /// <summary>
    /// Calcul_Reseaux the specified calcul.
    /// </summary>
    void Calcul_Reseau();
  }

  /// <summary>
  /// ICOMETH_Distribution_Groupe_Chaud.
  /// </summary>
  public interface I_COMETH_Distribution_Groupe_Chaud : I_COMETH_Distribution_Groupe
  {
    /// <summary>
    /// Settable, unlike the outputs inherited from I_COMETH_Distribution_Groupe, so the regulation
    /// object can be replaced or set to null after construction.
    /// </summary>
    I_COMETH_Gestion_Regulation_Groupe_Chaud Gestion_Regulation_Chaud { get; set; }

    /// <summary>
    /// Get-only here, while ICOMETH_Distribution_Groupe_Froid exposes a settable member of the same
    /// name. The cooling interface also declares it, so a class implementing both satisfies both
    /// with one property.
    /// </summary>
    bool IsConnectedToBoucheConduit { get; }

    /// <summary>
    /// Heating exposes a maximum temperature and the cooling variant a minimum (Theta_Min_Fr), so
    /// the two interfaces are not interchangeable.
    /// </summary>
    double Theta_Max_Ch { get; }
  }

  /// <summary>
  /// Interface ICOMETH_Distribution_Groupe_Froid.
  /// </summary>
  public interface I_COMETH_Distribution_Groupe_Froid : I_COMETH_Distribution_Groupe
  {
    /// <summary>
    /// Same settable regulation pattern as Gestion_Regulation_Chaud, typed for the cold side.
    /// </summary>
    I_COMETH_Gestion_Regulation_Groupe_Froid Gestion_Regulation_Froid { get; set; }
 
    double Theta_Min_Fr { get; }
    bool IsConnectedToBoucheConduit { get; }
  }

  /// <summary>
  /// Interface COMETH_Distribution_Groupe_Chaud_Froid.
  /// </summary>
  internal interface OCOMETH_Distribution_Groupe
  {
    #region Propriétés
    /// <summary>
    /// Gets the Φ sys2nd.
    /// </summary>
    /// <value>The Φ sys2nd.</value>
    double Phi_Sys_2nd { get; }

    /// <summary>
    /// Gets the waux.
    /// </summary>
    /// <value>The waux.</value>
    double Waux { get; }

    /// <summary>
    /// Gets the phi aux vc2nd.
    /// </summary>
    /// <value>The phi aux vc2nd.</value>
    double Phi_Aux_Vc_2nd { get; }

    /// <summary>
    /// Gets the phi pertes vc2nd.
    /// </summary>
    /// <value>The phi pertes vc2nd.</value>
    double Phi_Pertes_Vc_2nd { get; }

    #endregion
  }
}
