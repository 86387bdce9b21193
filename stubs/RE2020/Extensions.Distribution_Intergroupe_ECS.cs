// Remplacement minimal de RE2020.Extensions.Distribution_Intergroupe_ECS (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Groupe_ECS;

namespace RE2020.Extensions.Distribution_Intergroupe_ECS
{
    public interface ICOMETH_Data_Distribution_Intergroupe_ECS : IObjetBase
    {
        List<ICOMETH_Data_Distribution_Groupe_ECS> Dist_Second_ECS_Collection { get; }
    }

    public interface ICOMETH_Distribution_Intergroupe_ECS : IObjetBase
    {
        List<ICOMETH_Data_Distribution_Groupe_ECS> Dist_Second_ECS_Collection { get; }
        double l_vc_prim_bcl_e { get; }
        double l_hvc_prim_bcl_e { get; }
        double l_vc_prim_trac_e { get; }
        double l_hvc_prim_trac_e { get; }
        double u_prim_e { get; }
        int Id_Et { get; }
        int is_rechauf_prim_e { get; }
        int type_reseau_primaire_e { get; }
        int type_gest_circ_prim_e { get; }
        double p_circ_prim_e { get; }
    }

    public interface IData_Distribution_Intergroupe_ECS_Extension
    {
    }

    public interface IMoteur_Distribution_Intergroupe_ECS : IObjetBase
    {
        IMoteur_Distribution_Groupe_ECS_Collection Dist_Second_ECS_Collection { get; set; }
        List<int> List_Gr { get; set; }
        Dictionary<int, double> Rat_Bes_Gr_Ecs { get; set; }
        Dictionary<int, double> Rat_Surf_Gr_Ecs { get; set; }
        double Adess_e { get; set; }
        int id_encl_e { get; }
        double Phi_Sys_Prim_Ecs { get; }
        double theta_moy_prim_e { get; }
        double W_aux_e { get; }
        double W_rechauf_e { get; }
        double phi_pertes_vc_prim_e { get; }
        double phi_pertes_hvc_prim_e { get; }
        void Calcul_Theta_moy_prim_e(double aTheta_Depart_Prim_e);
        void Init();
        void Run();
    }

    public interface IMoteur_Distribution_Intergroupe_ECS_Extension : IMoteur_Distribution_Intergroupe_ECS
    {
        IData_Distribution_Intergroupe_ECS_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Distribution_Intergroupe_ECS_Extension_Metadata
    {
        string DataType { get; }
    }
}
