/*
 * Holds a tank thermostat's settings: setpoint, gap, the zone indices z and z_reg, the per-zone
 * array v_z, a management type and a zone count. Its n_zone is independent of the tank's own
 * n_zone and is not checked against the length of v_z.
 */
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    public class COMETH_Data_Gestion_Regulation_Thermostat_Ballon : COMETH_Data_Input_Base,
        ICOMETH_Gestion_Regulation_Thermostat_Ballon
    {
        public double theta_c { get; set; }
        public double delta_theta { get; set; }
        public int z { get; set; }
        public int z_reg { get; set; }
        public double[] v_z { get; set; }
        public int type_gest_th { get; set; }
        public int n_zone { get; set; }
        /// <summary>
        /// Optional serialisable extension; the constructor leaves it null, so readers must handle
        /// its absence.
        /// </summary>
        public COMETH_Data_Serialisable<IData_Gestion_Regulation_Thermostat_Ballon_Extension>
            Data_Gestion_Regulation_Thermostat_Ballon_Extension { get; set; }

        public COMETH_Data_Gestion_Regulation_Thermostat_Ballon()
        {
            this.m_Name = "Gestion_Regulation_Thermostat_Ballon";
        }
    }
}
