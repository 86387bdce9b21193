/*
 * Typed collection of cooling group distribution records. The generic base collection supplies all
 * of its behaviour unchanged.
 */
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_Froid;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Groupe
{
    public class COMETH_Data_Distribution_Groupe_Froid_Collection : COMETH_Data_Base_Collection<COMETH_Data_Distribution_Groupe_Froid>
    {
        public COMETH_Data_Distribution_Groupe_Froid_Collection() : base() { }

    }
}
