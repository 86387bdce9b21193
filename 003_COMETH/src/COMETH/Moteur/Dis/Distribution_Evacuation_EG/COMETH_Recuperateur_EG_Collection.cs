/*
 * Typed collection of COMETH_Recuperateur_EG objects, adding nothing beyond the base collection's
 * behaviour.
 */
using COMETH.Data.Sortie.Bat;
using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Distribution_Evacuation_EG
{
    internal class COMETH_Recuperateur_EG_Collection : COMETH_Collection_Base<COMETH_Recuperateur_EG>
    {
        public COMETH_Recuperateur_EG_Collection() : base()
        {

        }
    }
}
