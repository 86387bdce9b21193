/*
 * Typed collection of buffer-space exterior wall inputs, adding no members.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Espace_Tampon
{
    public class COMETH_Data_Paroi_Ext_Espace_Tampon_Collection : COMETH_Data_Base_Collection<COMETH_Data_Paroi_Ext_Espace_Tampon>
    {

    }
}
