/*
 * Adds one settable integer, Espace_Tampon_Id, to IObjetBase.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Aeration
{
    public interface ICOMETH_Aeration : RE2020.Extensions.IObjetBase
    {
        int Espace_Tampon_Id { get; set; }
    }
}
