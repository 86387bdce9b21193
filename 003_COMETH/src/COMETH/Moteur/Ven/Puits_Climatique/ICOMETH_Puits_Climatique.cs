/*
 * Contract, extending IObjetBase, for a Puits_Climatique object. Tair_in is its only read-only
 * member. The settable values cover m_air, n_d, the geometric and tube values, gm, an
 * E_Type_gest_PC management type, and hiver and ete stop temperatures.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

using System.ComponentModel.Composition;

using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Ven.Puits_Climatique
{
    public interface ICOMETH_Puits_Climatique : RE2020.Extensions.IObjetBase
        {
            /// <summary>
            /// No setter, unlike every other member here.
            /// </summary>
            double Tair_in { get;}

            double m_air { get; set; }
            double n_d { get; set; }

            double Z { get; set; }
            double L { get; set; }
            double d_i { get; set; }
            double e_p { get; set; }
            double Lamda_tube { get; set; }

            double gm { get; set; }

            E_Type_gest_PC Type_gest_PC { get; set; }
            /// <summary>
            /// The hiver and ete thresholds are separate doubles, and the contract does not say
            /// which applies under each E_Type_gest_PC value.
            /// </summary>
            double Theta_ext_arret_PC_hiver { get; set; }

            double Theta_ext_arret_PC_ete { get; set; }


        }
}
