/*
 * Typed collection of cooling CTA distribution records. It adds nothing to the generic base
 * collection.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Dis.Data_Distribution_CTA
{
    public class COMETH_Data_Distribution_CTA_Froid_Collection : COMETH_Data_Base_Collection<COMETH_Data_Distribution_CTA_Froid>
    {
        public COMETH_Data_Distribution_CTA_Froid_Collection() : base() { }

    }
}
