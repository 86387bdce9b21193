// Remplacement minimal de RE2020.Extensions.Distribution_Groupe_Chaud (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;

namespace RE2020.Extensions.Distribution_Groupe_Chaud
{
    public interface ICOMETH_Data_Distribution_Groupe_Chaud : ICOMETH_Data_Distribution_Groupe
    {
    }

    public interface IMoteur_Distribution_Groupe_Chaud
    {
        IMoteur_Gestion_Regulation_Groupe_Chaud Gestion_Regulation_Chaud { get; }
        double Theta_Max_Ch { get; }
        double Phi_Sys_2nd { get; }
        bool IsConnectedToBoucheConduit { get; }
        void Init();
        void Calcul_Reseau();
    }

    public interface IMoteur_Distribution_Groupe_Chaud_Collection : IList<IMoteur_Distribution_Groupe_Chaud>
    {
        double Theta_Max_Ch { get; }
        void Init();
        void Calcul_Ratio_Repartition_Surfaciques(Dictionary<int, double> a_Rat_Surf_Gr, Dictionary<int, double> a_Rat_Surf_Dess_Gr, double a_Adess);
        void Run(IMoteur_Gestion_Regulation_Intergroupe_Chaud a_Ges_Reg_Dis_Intergpe);
    }

    public interface IMoteur_Gestion_Regulation_Groupe_Chaud : IMoteur_Gestion_Regulation_Groupe
    {
        int Aut_Ch_Eff { get; }
    }
}
