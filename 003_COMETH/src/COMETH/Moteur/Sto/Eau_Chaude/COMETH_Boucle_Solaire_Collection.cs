/*
 * A typed collection of solar-loop engines; all behaviour comes from the base collection, which
 * the constructor only chains to.
 */
using RE2020.Extensions.Boucle_Solaire;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    /// <summary>
    /// Collection des boucles solaires
    /// </summary>
    public class COMETH_Boucle_Solaire_Collection : COMETH_Collection_Base<IMoteur_Boucle_Solaire>
    {
        public COMETH_Boucle_Solaire_Collection() : base()
        {
        }
    }
}
