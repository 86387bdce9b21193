/*
 * Declares ICOMETH_Distribution_Groupe_Froid as a data contract with settable
 * IsConnectedToBoucheConduit and IdBoucheConduit, and a read-only
 * ICOMETH_Gestion_Regulation_Groupe_Froid.
 */
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using RE2020.Extensions.Base;
using RE2020.Extensions.Distribution_Groupe;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
  public interface ICOMETH_Distribution_Groupe_Froid : ICOMETH_Data_Distribution_Groupe, ICOMETH_Data_Base
  {
    bool IsConnectedToBoucheConduit { get; set; }
    int IdBoucheConduit { get; set; }
    ICOMETH_Gestion_Regulation_Groupe_Froid IGestion_Regulation_Froid { get;}

  }

}
