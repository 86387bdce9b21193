using COMETH.Moteur.Bat.Baie;
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Protection_Solaire
{
  /// <summary>
  /// Id_Protection is the only member added beyond IObjetBase.
  /// </summary>
  public interface ICOMETH_Protection_Mobile : IObjetBase
  {
    int Id_Protection { get; set; }
  }

  //****************************
  // Interface COMETH_SECOND_PROTECTION_MOBILE
  //****************************
  public interface ICOMETH_Second_Protection_Mobile : ICOMETH_Protection_Mobile, IObjetBase
  {
    /// <summary>
    /// Transmission lumineuse directe intérieure
    /// </summary>
    double Tli { get; set; }
    /// <summary>
    /// Transmission lumineuse diffuse intérieure
    /// </summary>
    double Tlid { get; set; }

    double Rprot_Occ0 { get; set; }
    double[] M_Ecl2_Occ { get; set; }
  }

  /// <summary>
  /// Not related by inheritance to ICOMETH_Protection_Mobile despite the similar name; every
  /// property is get-only.
  /// </summary>
  public interface I_COMETH_Protection_Mobile
  {
    ///<summary> facteur solaire global de transmission directe du système (tout ouvert) </summary>
    double Sw1_Dir { get; }
    double Sw2_Dir { get; }
    double Sw3_Dir { get; }

    ///<summary> facteur solaire global de transmission diffuse du système (tout ouvert) </summary>
    double Sw1_Dif { get; }
    double Sw2_Dif { get; }
    double Sw3_Dif { get; }

    ///<summary> facteur solaire global de rétrodiffusion du système (tout ouvert) </summary>
    double Sw1_Ref { get; }
    double Sw2_Ref { get; }
    double Sw3_Ref { get; }

    ///<summary> transmission lumineuse directe intérieure </summary>
    double Tli_Dir { get; }
    double Tlid_Dir { get; }

    double Tld_Dif { get; }
    double Tli_Ref { get; }
    double Tlid_Ref { get; }
    double Tli2 { get; }
    double Tlid2 { get; }

    /// <summary>
    /// The default of 0 is bound at the call site from this declaration, so a call through the
    /// interface passes 0 whatever default an implementation declares.
    /// </summary>
    void Calcul_Facteur_Solaire_Transmission_Lumineuse(double aAlpha_Sv = 0);
  }

}
