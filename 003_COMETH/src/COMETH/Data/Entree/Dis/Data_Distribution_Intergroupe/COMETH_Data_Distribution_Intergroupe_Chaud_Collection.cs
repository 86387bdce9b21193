/*
 * Typed on the interface rather than on a concrete class, so any implementation of
 * ICOMETH_Data_Distribution_Intergroupe_Chaud can be stored in it.
 */
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe
{
    public class COMETH_Data_Distribution_Intergroupe_Chaud_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Intergroupe_Chaud>
    {
        public COMETH_Data_Distribution_Intergroupe_Chaud_Collection() : base() { }

    }
}
