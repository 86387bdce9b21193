/*
 * Subtype of the tank thermostat regulation data that adds no members and inherits the base
 * constructor's name.
 */
namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    public class COMETH_Data_Gestion_Regulation_Thermostat_Ballon_AS_Instantane : COMETH_Data_Gestion_Regulation_Thermostat_Ballon
    {
    }
}
