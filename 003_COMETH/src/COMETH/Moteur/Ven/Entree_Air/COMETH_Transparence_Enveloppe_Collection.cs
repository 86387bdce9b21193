namespace COMETH.Moteur.Ven.Entree_Air
{
    /// <summary>
    /// Implantation de la collection des noeuds
    /// </summary>
    internal class COMETH_Transparence_Enveloppe_Collection : COMETH_Collection_Base<I_COMETH_Transparence_Enveloppe>
    {
    }
}
