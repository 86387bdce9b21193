using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe
{
  /// <summary>
  /// Gest_Circ_Prim reuses the secondary-circuit enum E_Gest_Circ_2nd, so both circuits draw on the
  /// same set of values.
  /// </summary>
  public interface ICOMETH_Gestion_Regulation_Intergroupe
  {
    #region Propriétés
    /// <summary>
    /// Gets or sets the type prim.
    /// </summary>
    /// <value>The type prim.</value>
    E_Type_Reseau Type_Prim { get; set; }

    /// <summary>
    /// Gets or sets the fonction prim.
    /// </summary>
    /// <value>The fonction prim.</value>
    E_Fonction_Prim Fonction_Prim { get; set; }

    /// <summary>
    /// Gets or sets the gest circ prim.
    /// </summary>
    /// <value>The gest circ prim.</value>
    E_Gest_Circ_2nd Gest_Circ_Prim { get; set; }
    #endregion
  }
}
