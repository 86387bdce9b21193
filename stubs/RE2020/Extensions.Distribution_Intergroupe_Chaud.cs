// Remplacement minimal de RE2020.Extensions.Distribution_Intergroupe_Chaud (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Enums;

namespace RE2020.Extensions.Distribution_Intergroupe_Chaud
{
    public interface ICOMETH_Distribution_Intergroupe : IObjetBase
    {
        E_Fonction_Prim Fonction_Prim { get; }
        RT_Type_2nd Type_Prim { get; }
        double Lvc_Prim { get; }
        double Lhvc_Prim { get; }
        double Pcirc_Prim { get; }
        double Umoyen_Vc_Prim { get; }
        double Umoyen_Hvc_Prim { get; }
        double Pcirc_Vc { get; }
        int Id_Et { get; }
    }

    public interface ICOMETH_Distribution_Intergroupe_Chaud
    {
        ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud Ges_Reg_Primaire_Chaud { get; }
    }

    public interface ICOMETH_Data_Distribution_Intergroupe_Chaud
    {
        ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud Ges_Reg_Primaire_Chaud { get; }
    }

    public interface ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud
    {
        List<ICOMETH_Data_Distribution_Groupe_Chaud> Dist_Second_Chaud_Collection { get; }
        IEnumerator<ICOMETH_Data_Distribution_Groupe_Chaud> IDist_Second_Chaud_iterator { get; }
    }

    public interface IData_Distribution_Intergroupe_Chaud_Extension
    {
    }

    public interface IMoteur_Distribution_Intergroupe_Chaud : IMoteur_Distribution_Intergroupe
    {
        int Aut_Ch_Eff { get; set; }
        IMoteur_Gestion_Regulation_Intergroupe_Chaud Ges_Reg_Primaire_Chaud { get; set; }
        double Theta_moy { get; }
        double Phi_Sys_Prim { get; }
        double Waux { get; }
        double Phi_Aux_Vc { get; }
        double Phi_Pertes_Vc { get; }
        void Init();
        void Run();
    }

    public interface IMoteur_Gestion_Regulation_Intergroupe_Chaud : IMoteur_Gestion_Regulation_Intergroupe
    {
        IMoteur_Distribution_Groupe_Chaud_Collection Dist_Second_Chaud_Collection { get; set; }
        double Theta_Max_Ch { get; set; }
    }

    public interface IMoteur_Distribution_Intergroupe_Chaud_Extension : IMoteur_Distribution_Intergroupe_Chaud
    {
        IData_Distribution_Intergroupe_Chaud_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Distribution_Intergroupe_Chaud_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Distribution_Rafraichissement_Direct_Extension : IMoteur_Distribution_Rafraichissement_Direct, IMoteur_Extension
    {
        COMETH.Moteur.Projet.IData_Distribution_Rafraichissement_Direct_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Distribution_Rafraichissement_Direct_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Generateur_Extension : IMoteur_Generateur, IMoteur_Extension
    {
        int Id_Parent_Production_Stockage { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Generateur_Extension_Metadata
    {
        string DataType { get; }
    }
}
