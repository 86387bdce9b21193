/*
 * Generation regulation contract plus one read-only double, R_eff_trBE; IObjetBase already arrives
 * through the parent.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    public interface ICOMETH_Gestion_Regulation_Boucle_Eau : ICOMETH_Gestion_Regulation_Generation, IObjetBase
    {
        double R_eff_trBE { get; }
    }
}
