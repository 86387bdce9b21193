namespace COMETH.Moteur.Ven.Aeration
{
    /// <summary>
    /// Classe de la Collection d'aération
    /// </summary>
    class COMETH_Aeration_Collection : COMETH_Collection_Base<COMETH_Aeration>
    {
    }

}
