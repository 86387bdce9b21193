// Remplacement minimal de RE2020.Extensions.Distribution_Groupe (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using RE2020.Extensions.Enums;

namespace RE2020.Extensions.Distribution_Groupe
{
    public interface ICOMETH_Data_Distribution_Groupe
    {
        int Id_Gr { get; }
    }

    public interface IMoteur_Distribution_Groupe
    {
    }

    public interface IMoteur_Gestion_Regulation_Groupe
    {
        RT_Type_2nd Type_2nd { get; }
        double Qnom { get; }
        double Q2nd_Resid { get; }
        double Qeff { get; }
        double Mod_pertes { get; }
        bool Irelance { get; }
        double Theta_Depart_2nd { get; }
        double Theta_Retour_2nd { get; }
        int Delta_Fonc { get; }
    }
}
