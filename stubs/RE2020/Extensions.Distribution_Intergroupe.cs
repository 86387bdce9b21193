// Remplacement minimal de RE2020.Extensions.Distribution_Intergroupe (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;
using RE2020.Extensions.Enums;

namespace RE2020.Extensions.Distribution_Intergroupe
{
    public interface IMoteur_Distribution_Intergroupe : IObjetBase
    {
        List<int> List_Gr { get; set; }
    }

    public interface IMoteur_Gestion_Regulation_Intergroupe
    {
        RT_Type_2nd Type_Prim { get; }
        double Adess { get; }
        double Theta_air_aval_eq { get; }
        double Theta_Depart { get; set; }
        double Mod_pertes { get; set; }
        int Delta_Fonc { get; set; }
        double Phi_ds_req { get; set; }
        double Qnom { get; set; }
        double Qresid { get; set; }
        double Qtot_Req { get; set; }
        Dictionary<int, double> Rat_Bes_Gr { get; set; }
        Dictionary<int, double> Rat_Surf_Gr { get; set; }
        Dictionary<int, double> Rat_Surf_Dess_Gr { get; set; }
    }
}
