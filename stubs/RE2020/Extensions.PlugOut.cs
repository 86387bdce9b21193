// Remplacement minimal de RE2020.Extensions.PlugOut (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;
using RE2020.Extensions.Base;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.EspaceTampon;

namespace RE2020.Extensions.PlugOut
{
    public interface ICOMETH_Data_Masque : ICOMETH_Data_Base
    {
        bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque);
    }

    public interface ICOMETH_Data_Masque_Collection : IEnumerable<ICOMETH_Data_Masque>
    {
    }

    public interface IData_Source_Ballon_Appoint_Extension : ICOMETH_Data_Generateur
    {
    }

    public interface IMoteur_Capteur_PV
    {
        int Id_Ori { get; }
    }

    public interface IMoteur_Lineaire
    {
        int Id_Ori { get; }
    }

    public interface IMoteur_Masque
    {
        double FfDir { get; }
        double FfDiff { get; }
        void calcul_coefficient_affaiblissement_solaire(IMoteur_Baie aBaie);
        void calcul_coefficient_affaiblissement_solaire(IMoteur_Lineaire aLineaire);
        void calcul_coefficient_affaiblissement_solaire(IMoteur_Capteur_PV aCapteur_PV);
        void calcul_coefficient_affaiblissement_solaire(IMoteur_Boucle_Solaire aBoucleSolaire);
        void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon);
    }

    public interface IMoteur_Masque_Collection : IList<IMoteur_Masque>
    {
        List<int> Mat_Mask_Data { get; }
    }
}
