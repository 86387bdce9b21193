/*
 * Declares ICOMETH_Gestion_Regulation_Intergroupe_Chaud, which extends the base intergroup
 * regulation with an enumerator over I_COMETH_Distribution_Groupe_Chaud instances.
 */
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe
{
  public interface ICOMETH_Gestion_Regulation_Intergroupe_Chaud : ICOMETH_Gestion_Regulation_Intergroupe
  {
    IEnumerator<I_COMETH_Distribution_Groupe_Chaud> IDist_Second_Chaud_iterator { get; }
  }
}
