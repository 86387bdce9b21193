// Remplacement minimal de RE2020.Extensions.Ventilateur_Local (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;

namespace RE2020.Extensions.Ventilateur_Local
{
    public interface IMoteur_Ventilateur_Local : IObjetBase
    {
        bool Aut_ch_eff { get; set; }
        bool Aut_fr_eff { get; set; }
        bool Irelance { get; set; }
        double Temp_air_moy { get; set; }
        double Rho_Int { get; set; }
        double Phi_Vent_loc_vc { get; }
        double W_vent_loc { get; }
        void Run();
    }

    public interface IMoteur_Ventilateur_Local_Collection : IList<IMoteur_Ventilateur_Local>
    {
        double Phi_Vent_Loc_vc { get; }
        double W_vent_loc { get; }
        void Run();
    }
}
