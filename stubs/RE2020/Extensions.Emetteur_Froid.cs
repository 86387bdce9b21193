// Remplacement minimal de RE2020.Extensions.Emetteur_Froid (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;

namespace RE2020.Extensions.Emetteur_Froid
{
    public interface IMoteur_Emetteur_Froid : IObjetBase
    {
        double Psys { get; }
        double Rat_em { get; }
        bool Is_Fan_Connected { get; set; }
    }

    public interface IMoteur_Emission_Rafraichissement_Direct_Extension : IMoteur_Emission_Rafraichissement_Direct, IMoteur_Extension
    {
        IData_Emission_Rafraichissement_Direct_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Emission_Rafraichissement_Direct_Extension_Metadata
    {
        string DataType { get; }
    }
}
