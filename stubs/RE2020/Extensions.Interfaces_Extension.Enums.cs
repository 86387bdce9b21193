// Remplacement minimal de RE2020.Extensions.Interfaces_Extension.Enums (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.

namespace RE2020.Extensions.Interfaces_Extension.Enums
{
    public enum E_Type_CTA_DAC {  }
    public enum E_Type_Regulation { A_temperature_fixe }
    public interface IRT_Data_Ventil_Meca_Partie_I
    {
    }
    public enum RT_Certificat_Efficacite_Echangeur { Non, Oui }
    public enum RT_Statut_Regulation_Antigel { Antigel_30, Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_ON_OFF, Antigel_40_MODE_DEGRADE_35_MODE_NORMAL_motorisation_modulante, Antigel_desactive }
    public enum RT_Type_Pgrm_Ch { Bihebdo_Horloge, Bihebdo_Horloge_Ext_AmbMin, Reference, Sans_Relance }
    public enum RT_Type_Pgrm_Fr { Bihebdo_Horloge, Bihebdo_Horloge_Ext_AmbMax, Reference, Sans_Relance }
    // PiecesVie (usages mobiliers) est le dernier poste : COMETH_Zone somme O_Welec_hors_mobilier sur tous les postes sauf le dernier, puis y ajoute PiecesVie
    public enum RT_TypesPosteConsommation { Aux_dist, Aux_vent, Chauffage, ECS, Eclairage, Parking, ParttiesCommunesInterieur, Refroidissement, PiecesVie }
}
