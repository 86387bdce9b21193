// Remplacement minimal de RE2020.Extensions.Interfaces_Extension.Enums.RE2020.Extensions.Enums (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.

namespace RE2020.Extensions.Interfaces_Extension.Enums.RE2020.Extensions.Enums
{
    public enum RT_Gestion_Thermostat_Ballon_Extension { Nuit, Permanent, Programm_nuit }
}
