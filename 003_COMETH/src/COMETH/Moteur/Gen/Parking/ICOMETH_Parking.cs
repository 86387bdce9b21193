using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

using System.ComponentModel.Composition;

using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Gen.Parking
{
    /// <summary>
    /// Every member is writable, so the object can be filled field by field after it is created.
    /// </summary>
    public interface ICOMETH_Parking : IObjetBase

        {
        RE2020.Extensions.E_Type_Parking Type_Parking { get; set; }

        int[] NbjO { get; set; }

        double Pec_ins { get; set; }

        /// <summary>
        /// Weekday and weekend ranges are kept in separate arrays, and each start array has a
        /// matching end array below.
        /// </summary>
        int[] PlagOse { get; set; } // début de la plage d’éclairage en semaine
        int[] PlagOwe { get; set; } // début de la plage d’éclairage le week-end
        int[] PlagDse { get; set; } // fin de la plage d’éclairage en semaine
        int[] PlagDwe { get; set; } // fin de la plage d’éclairage le week-end
        int Ex { get; set; }

        E_Typologie_Parking Type_Usage
        {
            get;
            set;
        }

        int Net { get; set; }
        double Npl { get; set; }

        double Dvent1 { get; set; }
        double Dvent2 { get; set; }

        double Pvent1 { get; set; }
        double Pvent2 { get; set; }

        double Pvent600 { get; set; }
        int Reg { get; set; }

        /// <summary>
        /// There is one default flag for each lighting or ventilation parameter group.
        /// </summary>
        bool IsParamEclJoDefaut { get; set; }
        bool IsParamEclHoDefaut { get; set; }
        bool IsParamEclHdDefaut { get; set; }
        bool IsParamEclPuisDefaut { get; set; }

        bool IsParamVentilationDefaut { get; set; }
        bool IsParamVentilationHabDefaut { get; set; }
        bool IsVent { get; set; }
   }
}
