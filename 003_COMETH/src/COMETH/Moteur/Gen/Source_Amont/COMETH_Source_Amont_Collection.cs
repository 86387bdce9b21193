/*
 * Holds the simulation's upstream sources through a typed COMETH_Collection_Base that adds no
 * behaviour of its own.
 */
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using RE2020.Extensions;
using COMETH.Data.Sortie;


namespace COMETH.Moteur.Gen.Source_Amont
{
    internal class COMETH_Source_Amont_Collection
    :COMETH_Collection_Base<IMoteur_Source_Amont>
    {
        public COMETH_Source_Amont_Collection():base()
        {
        }
    }
}
