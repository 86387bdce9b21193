/*
 * Entree_Air variant that adds only R, and does not derive from AutoReglable even though both
 * declare R.
 */
using COMETH.Data.Entree.Ven;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Ven.Entree_Air
{
    internal interface ICOMETH_Entree_Air_Fixe : ICOMETH_Entree_Air, RE2020.Extensions.IObjetBase
    {
        double R { get; set; }
    }
}
