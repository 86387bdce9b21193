/*
 * Read-only contract, extending IObjetBase, that hands out two linked objects: the generation
 * regulation contract and an ICOMETH_Data_Distribution_Rafraichissement_Direct.
 */
using COMETH.Data.Entree.Gen;
using COMETH.Moteur.Bat.RC;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Gen.Generateur
{
    public interface ICOMETH_Generation : RE2020.Extensions.IObjetBase
    {
        /// <summary>
        /// Only a getter is declared, so callers can reach the regulation object but cannot replace
        /// it through this interface.
        /// </summary>
        ICOMETH_Gestion_Regulation_Generation IGestion_Regulation_Generation { get; }

        RE2020.Extensions.ICOMETH_Data_Distribution_Rafraichissement_Direct Dist_Raf_Direct { get; }
    }
}
