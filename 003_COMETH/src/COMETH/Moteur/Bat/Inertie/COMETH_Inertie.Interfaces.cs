/*
 * Declares ICOMETH_Inertie, an IObjetBase with six settable doubles, Amq through Cma, and the
 * integer Nbj_seq.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Inertie
{
  public interface ICOMETH_Inertie : IObjetBase
  {
    double Amq { get; set; }
    double Ams { get; set; }
    double Ama { get; set; }
    double Cmq { get; set; }
    double Cms { get; set; }
    double Cma { get; set; }

    int Nbj_seq { get; set; }
  }

}
