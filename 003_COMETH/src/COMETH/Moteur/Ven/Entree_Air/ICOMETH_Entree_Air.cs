/*
 * Base read-write contract for air entries: the Z, Module and Cp doubles, which the AutoReglable
 * and Fixe variants build on.
 */
using COMETH.Data.Entree.Ven;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Entree_Air
{
    public interface ICOMETH_Entree_Air : RE2020.Extensions.IObjetBase
    {
        double Z { get; set; }

        double Module { get; set; }

        double Cp { get; set; }
    }
}
