/*
 * Typed collection of natural or hybrid ventilation systems; all its behaviour comes from
 * COMETH_Collection_Base.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride
{
    class COMETH_Ventilation_Naturelle_Hybride_Collection : COMETH_Collection_Base<COMETH_Ventilation_Naturelle_Hybride>
    {
        public COMETH_Ventilation_Naturelle_Hybride_Collection() : base()
        {
        }
    }
}
