// Remplacement minimal de RE2020.Extensions.Boucle_Solaire (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using RE2020.Extensions.PlugOut;

namespace RE2020.Extensions.Boucle_Solaire
{
    public static class Cst
    {
        public const double Pi = Math.PI;
    }

    public interface ICOMETH_Data_Boucle_Solaire : IObjetBase
    {
        int Id_Ori { get; }
        int[] Id_Mas { get; }
        ICOMETH_Data_Masque_Collection COMETH_Masque_Collection { get; }
    }

    public interface IData_Ballon_Decentralise_Extension
    {
    }

    public interface IData_Boucle_Solaire_ProdCAD_Extension
    {
        RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; }
    }

    public interface IData_Paroi_Opaque_Extension
    {
    }

    public interface IData_Source_Amont_Extension
    {
    }

    public interface IMoteur_Ballon_Decentralise_PCAD_Metadata
    {
        string DataType { get; }
    }

    // la boucle solaire est un générateur d'ECS (base d'un ballon, PCAD) et de chauffage : COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon et les PCAD la font tourner par ces services
    public interface IMoteur_Boucle_Solaire : IMoteur_Service_ECS, IMoteur_Service_Chauffage
    {
        int Id_Ori { get; set; }
        int[] Id_Mas { get; set; }
        IMoteur_Masque_Collection Masque_Collection { get; set; }
        double Isr_star { get; set; }
        double Phi_vc { get; }
        double p_sol { get; }
        double p_p { get; }
    }

    public interface IMoteur_Boucle_Solaire_ProdCAD_Extension : IMoteur_Boucle_Solaire
    {
        IData_Boucle_Solaire_ProdCAD_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Boucle_Solaire_ProdCAD_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Paroi_Opaque_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Source_Amont_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteur_Ventilation_Mecanique_Extension_Metadata
    {
        string DataType { get; }
    }

    public interface IMoteurProductionElectricite
    {
    }
}
