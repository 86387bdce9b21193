/*
 * Typed by interface, so any ICOMETH_Data_Espace_Tampon implementation can be stored.
 */
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Data.Entree.Bat.Data_Espaces_Tampons
{
    public class COMETH_Data_Espace_Tampon_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Espace_Tampon>
    {

    }
}
