namespace COMETH.Moteur.Ven.Puits_Climatique
{
    /// <summary>
    /// Implantation de la collection des noeuds
    /// </summary>
    internal class COMETH_Puits_Climatique_Collection : COMETH_Collection_Base<COMETH_Puits_Climatique>
    {
    }
}
