/*
 * Read-write contract, extending IObjetBase, that holds a heating and a cooling programme type
 * together with two settable temperature doubles.
 */
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ein.Relance
{
    public interface ICOMETH_Relance : RE2020.Extensions.IObjetBase
    {
        RT_Type_Pgrm_Ch Type_Pgrm_Ch { get; set; }
        RT_Type_Pgrm_Fr Type_Pgrm_Fr { get; set; }
        double Theta_iich { get; set; }
        double Theta_iifr { get; set; }
    }
}
