// Remplacement minimal de RE2020.Extensions.Distribution_Intergroupe_Mixte (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;

namespace RE2020.Extensions.Distribution_Intergroupe_Mixte
{
    public interface IData_Distribution_Intergroupe_Mixte_Extension
    {
    }

    public interface IMoteur_Distribution_Intergroupe_Mixte
    {
        IObjetBase Distrib_Intergp_Chaud { get; }
        IObjetBase Distrib_Intergp_ECS { get; }
    }

    public interface IMoteur_Distribution_Intergroupe_Mixte_Extension : IMoteur_Distribution_Intergroupe_Mixte
    {
        IData_Distribution_Intergroupe_Mixte_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Distribution_Intergroupe_Mixte_Extension_Metadata
    {
        string DataType { get; }
    }
}
