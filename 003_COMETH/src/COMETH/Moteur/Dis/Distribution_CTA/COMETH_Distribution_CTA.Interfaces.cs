using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Distribution_CTA
{
  
  public interface ICOMETH_Distribution_CTA : IObjetBase
  {
    IRT_Data_Ventilation_Mecanique IData_Ventilation_Mecanique { get; set; }
    /// <summary>
    /// List of int pairs; duplicate pairs are allowed and the setter can replace the whole list,
    /// including with null.
    /// </summary>
    List<Tuple<int, int>> List_Id_Gr_Ven { get; set; }
    double Lvc { get; set; }
    double Lhvc { get; set; }
    RT_Type_2nd Type_2nd { get; set; }
    double Pcirculateur { get; set; }
    double Umoyen_Vc { get; set; }
    double Umoyen_Hvc { get; set; }
    double Pcirc_Vc { get; set; }
    int Id_Et { get; set; }

  }

  
  /// <summary>
  /// The heating and cooling variants differ only in their get-only regulation property; IObjetBase
  /// is already inherited through ICOMETH_Distribution_CTA.
  /// </summary>
  public interface ICOMETH_Distribution_CTA_Chaud :ICOMETH_Distribution_CTA, IObjetBase
  {
    Gestion_Regulation_Distribution_CTA.ICOMETH_Gestion_Regulation_CTA_Chaud IGestion_Regulation_CTA_Chaud { get; }

  }

  public interface ICOMETH_Distribution_CTA_Froid : ICOMETH_Distribution_CTA, IObjetBase
  {
    Gestion_Regulation_Distribution_CTA.ICOMETH_Gestion_Regulation_CTA_Froid IGestion_Regulation_CTA_Froid { get; }

  }

  /// <summary>
  /// Interface COMETH_Distribution_CTA_Chaud_Froid.
  /// </summary>
  interface OCOMETH_Distribution_CTA
  {
    #region Propriétés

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
