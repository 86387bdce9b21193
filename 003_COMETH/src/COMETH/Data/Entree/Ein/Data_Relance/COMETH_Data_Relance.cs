/*
 * Holds restart input data as four plain settable properties: a heating programme type, a cooling
 * programme type and two temperatures. None are validated, so unset values stay at the enum's zero
 * member and 0.0.
 */
using COMETH.Moteur.Ein.Relance;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Data.Entree.Ein.Data_Relance
{
    public class COMETH_Data_Relance : COMETH_Data_Input_Base, ICOMETH_Relance
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Relance() : base()
        {
        }

        public RT_Type_Pgrm_Ch Type_Pgrm_Ch { get; set; }

        public RT_Type_Pgrm_Fr Type_Pgrm_Fr { get; set; }

        public double Theta_iich { get; set; }

        public double Theta_iifr { get; set; }
    }
}
