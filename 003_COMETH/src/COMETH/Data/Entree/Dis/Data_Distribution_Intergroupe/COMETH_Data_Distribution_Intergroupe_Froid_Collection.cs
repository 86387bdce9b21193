/*
 * Typed collection of cooling intergroup distribution records. It has no members beyond the base
 * collection.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe
{
    public class COMETH_Data_Distribution_Intergroupe_Froid_Collection : COMETH_Data_Base_Collection<COMETH_Data_Distribution_Intergroupe_Froid>
    {
        public COMETH_Data_Distribution_Intergroupe_Froid_Collection() : base() { }

    }
}
