/*
 * Declares an IObjetBase contract that enumerates ICOMETH_Distribution_Groupe_Froid instances,
 * whereas the Chaud counterpart enumerates I_COMETH_ types.
 */
using COMETH.Moteur.Dis.Distribution_Groupe;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe
{
  public interface ICOMETH_Gestion_Regulation_Intergroupe_Froid : IObjetBase
  {
    IEnumerator<ICOMETH_Distribution_Groupe_Froid> IDist_Second_Froid_iterator { get; }

  }
}
