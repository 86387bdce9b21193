using RE2020.Extensions;

namespace COMETH.Moteur.Ein.Apport_Interne
{
    /// <summary>
    /// Interface des données d'entrée d'un apport interne (les valeurs calculées sont exposées par I_COMETH_Apport_Interne)
    /// </summary>
    public interface ICOMETH_Apport_Interne : IObjetBase
    {
    }
}
