/*
 * Typed collection of hot-water emitters that adds nothing to its base collection.
 */
namespace COMETH.Moteur.Emi.Emetteur_ECS
{
    class COMETH_Emetteur_ECS_Collection :
        COMETH_Collection_Base<COMETH_Emetteur_ECS>
    {
        #region Méthodes
        public COMETH_Emetteur_ECS_Collection()
        {
        }
        #endregion
    }
}
