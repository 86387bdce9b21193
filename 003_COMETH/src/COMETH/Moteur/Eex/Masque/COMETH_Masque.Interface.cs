/*
 * Declares five internal interfaces, each extending ICOMETH_Data_Masque and ICOMETH_Data_Base with
 * settable parameters for the kind named in its type: Horizontal, Lointain_Azimutal,
 * Lointain_Vertical, Vert_Droite and Vert_Gauche.
 */
using RE2020.Extensions.Base;
using RE2020.Extensions.PlugOut;

namespace COMETH.Moteur.Eex.Masque
{
  internal interface ICOMETH_Masque_Horizontal : ICOMETH_Data_Masque, ICOMETH_Data_Base
  {
    double Dhm { get; set; }
    double Dhp { get; set; }
    int Id_Ori { get; set; }
    double hp_b { get; set; }
  }

  internal interface ICOMETH_Masque_Lointain_Azimutal : ICOMETH_Data_Masque, ICOMETH_Data_Base
  {
    /// <summary>
    /// Az and Gamma are separate arrays, and Vegetation comes with integer Debut_Vegetation and
    /// Fin_Vegetation bounds.
    /// </summary>
    double[] Az { get; set; }
    double[] Gamma { get; set; }
    bool Vegetation { get; set; }
    int Debut_Vegetation { get; set; }
    int Fin_Vegetation { get; set; }
  }

  internal interface ICOMETH_Masque_Lointain_Vertical : ICOMETH_Data_Masque, ICOMETH_Data_Base
  {
    double De { get; set; }
    double Hpe { get; set; }
    int Id_Ori { get; set; }
  }

  internal interface ICOMETH_Masque_Vert_Droite : ICOMETH_Data_Masque, ICOMETH_Data_Base
  {
    /// <summary>
    /// Vert_Droite and Vert_Gauche mirror each other, each with its own D pair suffixed d or g and
    /// an lp_b value of the same name.
    /// </summary>
    double Dpd { get; set; }
    double Dvd { get; set; }
    double lp_b { get; set; }

  }

  internal interface ICOMETH_Masque_Vert_Gauche : ICOMETH_Data_Masque, ICOMETH_Data_Base
  {
    double Dpg { get; set; }
    double Dvg { get; set; }
    double lp_b { get; set; }

  }
}
