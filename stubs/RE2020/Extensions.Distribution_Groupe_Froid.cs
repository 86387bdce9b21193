// Remplacement minimal de RE2020.Extensions.Distribution_Groupe_Froid (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Intergroupe;

namespace RE2020.Extensions.Distribution_Groupe_Froid
{
    public interface IMoteur_Distribution_Groupe_Froid
    {
        IMoteur_Gestion_Regulation_Groupe_Froid Gestion_Regulation_Froid { get; }
        double Theta_Min_Fr { get; }
        double Phi_Sys_2nd { get; }
        bool IsConnectedToBoucheConduit { get; }
        void Init();
        void Calcul_Reseau();
    }

    public interface IMoteur_Distribution_Groupe_Froid_Collection : IList<IMoteur_Distribution_Groupe_Froid>
    {
        double Theta_Min_Fr { get; }
        void Init();
        void Calcul_Ratio_Repartition_Surfaciques(Dictionary<int, double> a_Rat_Surf_Gr, Dictionary<int, double> a_Rat_Surf_Dess_Gr, double a_Adess);
        void Run(IMoteur_Gestion_Regulation_Intergroupe a_Ges_Reg_Dis_Intergpe);
    }

    public interface IMoteur_Gestion_Regulation_Groupe_Froid : IMoteur_Gestion_Regulation_Groupe
    {
    }
}
