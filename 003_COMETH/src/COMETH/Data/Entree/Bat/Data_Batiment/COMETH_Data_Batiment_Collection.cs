/*
 * Typed collection of building input objects, adding no members of its own.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Batiment
{
    public class COMETH_Data_Batiment_Collection : COMETH_Data_Base_Collection<COMETH_Data_Batiment>
    {

    }
}
