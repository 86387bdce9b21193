/*
 * Entree_Air variant that adds two Delta_P values, Module_Def and R, all settable. Fixe also has
 * an R, but declares it separately.
 */
using COMETH.Data.Entree.Ven;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Entree_Air
{
    internal interface ICOMETH_Entree_Air_AutoReglable : ICOMETH_Entree_Air, RE2020.Extensions.IObjetBase
    {
        double Delta_P1 { get; set; }

        double Delta_P2 { get; set; }

        double Module_Def { get; set; }

        double R { get; set; }
    }
}
