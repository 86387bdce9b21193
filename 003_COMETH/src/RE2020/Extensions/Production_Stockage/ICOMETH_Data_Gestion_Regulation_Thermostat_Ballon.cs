/*
 * Lists the settable thermostat regulation values a tank data object carries on top of
 * ICOMETH_Data_Base: scalars, one array and an extension object wrapped in
 * COMETH_Data_Serialisable, all with getters and setters.
 */
using RE2020.Extensions.Base;
using RE2020.Extensions;

namespace RE2020.Extensions.Production_Stockage
{
    /// <summary>
    /// Description de l'interface des data thermostats chauffe eaux électriques.
    /// </summary>
    public interface ICOMETH_Data_Gestion_Regulation_Thermostat_Ballon : ICOMETH_Data_Base
    {
        double theta_c { get; set; }
        double delta_theta { get; set; }
        int z { get; set; }
        int z_reg { get; set; }
        double[] v_z { get; set; }
        int type_gest_th { get; set; }
        int n_zone { get; set; }
        COMETH_Data_Serialisable<IData_Gestion_Regulation_Thermostat_Ballon_Extension> Data_Gestion_Regulation_Thermostat_Ballon_Extension { get; set; }
    }
}
