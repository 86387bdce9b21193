// Remplacement minimal de RE2020.Extensions.Production_Stockage (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using System.Collections.Generic;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Interfaces_Extension.Enums.RE2020.Extensions.Enums;

namespace RE2020.Extensions.Production_Stockage
{
    // Les membres de ICOMETH_Gestion_Regulation_Thermostat_Ballon sont ceux de ICOMETH_Data_Gestion_Regulation_Thermostat_Ballon,
    // déclarée dans les sources de COMETH (CompEx/COMETH_DSH_ProductionEtStockage/Data).
    public interface ICOMETH_Gestion_Regulation_Thermostat_Ballon : ICOMETH_Data_Gestion_Regulation_Thermostat_Ballon
    {
    }

    public interface ICOMETH_Gestion_Regulation_Thermostat_Ballon_AS_Instantane
    {
        COMETH_Data_Serialisable<IData_Gestion_Regulation_Thermostat_Ballon_Extension> Data_Gestion_Regulation_Thermostat_Ballon_Extension { get; }
    }

    public interface IData_Gestion_Regulation_Thermostat_Ballon_Extension
    {
        RT_Gestion_Thermostat_Ballon_Extension Type_gestion_th_base { get; }
        RT_Gestion_Thermostat_Ballon_Extension Type_gestion_th_appoint { get; }
    }

    public interface IMoteur_Gestion_Regulation_Thermostat_Ballon
    {
        IData_Gestion_Regulation_Thermostat_Ballon_Extension Data { get; set; }
        int Calcul_de_f_p();
        bool Zone_Recoit_Chaleur(int zone, bool IsBase, double theta_c, double Rho_Cp_Eau, double vp_tot, int z_reg, double delta_theta,
            double[] theta_z_prec, double[] theta_z_prec_h_2, double[] v_z, double[] p_e_z);
    }

    public interface IMoteur_Gestion_Regulation_Thermostat_Ballon_Extension : IMoteur_Gestion_Regulation_Thermostat_Ballon, IMoteur_Extension
    {
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Gestion_Regulation_Thermostat_Ballon_Metadata
    {
        string DataType { get; }
    }

    public interface ICOMETH_Assemblage_Ballon : IObjetBase
    {
        RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; }
        double f_aux { get; }
        int nb_assembl { get; }
        COMETH_Data_Base_Collection<ICOMETH_Data_Ballon_Stockage> Ballon_Stockage_Collection { get; }
        COMETH_Data_Base_Collection<ICOMETH_Gestion_Regulation_Thermostat_Ballon> Gestion_Regulation_Thermostat_Ballon_Collection { get; }
        List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> Assemblage_Echangeur_Generateur_Ballon_Collection { get; }
        IEnumerator<ICOMETH_Data_Ballon_Stockage> IBallon_Stockage_iterator { get; }
        IEnumerator<ICOMETH_Gestion_Regulation_Thermostat_Ballon> IGestion_Regulation_Thermostat_Ballon_iterator { get; }
        IEnumerator<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> IAssemblage_Echangeur_Generateur_Ballon_Iterateur { get; }
        ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC IGestion_Regulation_Boucle_Chauffage_pour_SSC { get; }
    }

    public interface ICOMETH_Data_Assemblage_Ballon
    {
        List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> Assemblage_Echangeur_Generateur_Ballon_Collection { get; }
        int Idpriorite_Ch { get; }
        int Idpriorite_Ecs { get; }
    }

    public interface ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon
    {
        RT_Raccordement_Generateur_Ballon Type_Raccordement_Generateur_Ballon { get; }
        ICOMETH_Data_Generateur IGenerateur_ECS { get; }
    }

    public interface ICOMETH_Data_Ballon_Stockage : IObjetBase
    {
        double[] v_z { get; }
        double[] Theta_initiale_z { get; }
        double UA_S { get; }
        int n_zone { get; }
        double Theta_Max { get; }
        double hech_base { get; }
        double hech_appoint { get; }
    }

    public interface IData_Production_Stockage_Extension
    {
    }

    public interface IMoteur_Production_Stockage : IMoteur_Generateur
    {
        List<IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon> Generateur_Ballon { get; set; }
    }

    public interface IMoteur_Production_Stockage_Extension : IMoteur_Production_Stockage, IMoteur_Extension
    {
        IData_Production_Stockage_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Production_Stockage_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon
    {
        IMoteur_Generateur Generateur_Pour_Stockage { get; }
        double Run_Ecs(double aQ_req, double aTheta_aval, double aRat_puiDispo);
    }

    public interface IData_Source_Ballon_Base_Extension : ICOMETH_Data_Generateur
    {
    }
}
