// Remplacement minimal de RE2020.Extensions.EspaceTampon (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using System.Collections.Generic;
using RE2020.Extensions.Base;

namespace RE2020.Extensions.EspaceTampon
{
    public delegate double D_Calcul_Puissance_Fournie_Maximale(double aRdim, double aRatioCop, RT_Types_Fonctionnements_Generateur aId_Fou_gen = RT_Types_Fonctionnements_Generateur.Chauffage);

    // COMETH_Source_Amont compare Id_encl_e et Aut_eff_gen_ch / fr, que le moteur met à 1, à Emetteur et à oui
    public enum RT_Emetteurs_Ecs_ou_Dissolveur { Emetteur = 1 }

    public enum RT_Fluide { Air, Eau, Sol }

    public enum RT_Generateur_Autorise { oui = 1 }

    public interface ICOMETH_Data_Espace_Tampon
    {
    }

    public interface ICOMETH_Data_Espace_Tampon_Solarise : ICOMETH_Data_Espace_Tampon
    {
        List<ICOMETH_Data_Paroi_Ext_Espace_Tampon> Paroi_Ext_Espace_Tampon_Collection { get; }
    }

    public interface ICOMETH_Data_Paroi_Ext_Espace_Tampon
    {
        int[] Id_Mas { get; }
        int Id_Ori { get; }
        double Rouv_max { get; }
        double Swe_ap { get; }
        double Swe_sp { get; }
        double Tle_ap { get; }
        double Tle_sp { get; }
        double Uue { get; }
        double Aue { get; }
    }

    public interface IData_Espace_Tampon_Extension
    {
    }

    public interface IData_Gestion_Auto_Protection_Mobile_Extension : ICOMETH_Data_Base
    {
    }

    public class Data_Gestion_Auto_PM_Extension_Collection : List<IData_Gestion_Auto_Protection_Mobile_Extension>
    {
    }

    public interface IMoteur_CTRL_Gestion_Auto_PM_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Baie
    {
        int Id_Ori { get; }
    }

    public interface IMoteur_Element_Enveloppe_Connecte_EspaceTampon
    {
        int Id_Et { get; }
        double Bther { get; set; }
        double Bsol { get; set; }
        double Becl { get; set; }
    }

    public interface IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        double B2nd { get; set; }
    }

    public interface IMoteur_Espace_Tampon
    {
        double Theta { get; }
        double b_therm { get; }
        double b_solaire { get; }
        double b_ecl { get; }
        IList<IMoteur_Element_Enveloppe_Connecte_EspaceTampon> Elements_Enveloppe_Connectes_Collection { get; set; }
        IList<IMoteur_Element_Systeme_Connecte_Espace_Tampon> Elements_Systeme_Connectes_Collection { get; set; }
        void Init();
        void Run();
    }

    public interface IMoteur_Espace_Tampon_Extension : IMoteur_Espace_Tampon
    {
        IData_Espace_Tampon_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Espace_Tampon_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Espace_Tampon_Solarise
    {
        IMoteur_Paroi_Ext_Espace_Tampon_Collection Paroi_Ext_Espace_Tampon_Collection { get; set; }
    }

    public interface IMoteur_Paroi_Ext_Espace_Tampon
    {
        int Id_Ori { get; }
        double Rouv_max { get; }
        double Swe_ap { get; }
        double Swe_sp { get; }
        double Tle_ap { get; }
        double Tle_sp { get; }
        double Uue { get; }
        double Aue { get; }
        double Isr { get; }
    }

    public interface IMoteur_Paroi_Ext_Espace_Tampon_Collection : IList<IMoteur_Paroi_Ext_Espace_Tampon>
    {
        double Aue_Total { get; }
    }
}
