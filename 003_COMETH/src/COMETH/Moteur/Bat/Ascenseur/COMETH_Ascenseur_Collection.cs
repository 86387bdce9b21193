/*
 * Typed collection of COMETH_Ascenseur objects; all behaviour comes from COMETH_Collection_Base.
 */
namespace COMETH.Moteur.Bat.Ascenseur
{
    internal class COMETH_Ascenseur_Collection : COMETH_Collection_Base<COMETH_Ascenseur>
    {
    }
}
