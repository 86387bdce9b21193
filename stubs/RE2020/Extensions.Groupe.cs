// Remplacement minimal de RE2020.Extensions.Groupe (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using COMETH.Moteur.Bat.Pertes_Recuperable;

namespace RE2020.Extensions.Groupe
{
    public interface IMoteur_Groupe : IObjetBase
    {
        bool Aut_Ch_Pro { get; }
        bool Aut_Fr_Pro { get; }
        double Temp_air { get; }
        double Temp_op_moy { get; }
        IMoteur_Calcul_Pertes_Recuperable Pertes_Recuperable { get; }
    }
}
