/*
 * Groups COMETH_Onduleur_PV objects in a typed collection; its empty body adds nothing to
 * COMETH_Collection_Base.
 */
namespace COMETH.Moteur.Pv.Photovoltaique
{
    class COMETH_Onduleur_PV_Collection : COMETH_Collection_Base<COMETH_Onduleur_PV>
    {
    }
}
