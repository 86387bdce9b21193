/*
 * Typed collection of PCAD output objects; it adds nothing to its generic base.
 */
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Sto.Data_PCAD
{
    public class COMETH_Data_Sortie_PCAD_Collection : COMETH_Data_Base_Collection<COMETH_Data_Sortie_PCAD>
    {
        public COMETH_Data_Sortie_PCAD_Collection()
        {
        }
    }
}
