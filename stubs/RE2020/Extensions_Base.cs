// Remplacement minimal de RE2020.Extensions.Base (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
namespace RE2020.Extensions.Base
{
    public interface ICOMETH_Data_Base
    {
        int Index { get; }
    }
}
