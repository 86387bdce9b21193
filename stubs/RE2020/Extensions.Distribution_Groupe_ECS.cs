// Remplacement minimal de RE2020.Extensions.Distribution_Groupe_ECS (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;
using RE2020.Extensions.Emetteur_ECS;
using RE2020.Extensions.Groupe;

namespace RE2020.Extensions.Distribution_Groupe_ECS
{
    public interface ICOMETH_Data_Distribution_Groupe_ECS
    {
    }

    public interface IMoteur_Distribution_Groupe_ECS
    {
        IMoteur_Groupe Groupe { get; }
        IMoteur_Emetteur_ECS Emetteur_ECS { get; }
        int Id_encl_e { get; }
        double Phi_Sys_2nd_Ecs { get; }
        double V_ef_ECS { get; }
        double theta_2nd_e { get; }
        void Run();
    }

    public interface IMoteur_Distribution_Groupe_ECS_Collection : IList<IMoteur_Distribution_Groupe_ECS>
    {
        int Id_encl_e { get; }
        double Phi_ds_req_Ecs { get; }
        double Theta_depart_prim_e { get; }
        double V_ef_ECS { get; }
        void Init(Dictionary<int, double> a_Rat_Surf_Gr_Ecs, double m_Adess_e);
        void Run(Dictionary<int, double> a_Rat_Bes_Gr_Ecs, Dictionary<int, double> a_Rat_Surf_Gr_Ecs);
    }
}
