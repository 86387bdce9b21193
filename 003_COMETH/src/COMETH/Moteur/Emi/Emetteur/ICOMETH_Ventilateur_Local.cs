/*
 * Read-write contract, extending IObjetBase, that groups four P_VCV doubles, two Seuil thresholds
 * for ch and fr, three Q_v_recirc flows and a battery block around the integer Id_Em.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Emi.Emetteur
{
    public interface ICOMETH_Ventilateur_Local : IObjetBase
    {
        int Id_Em { get; set; }
        int Gest_vcv { get; set; }
        bool I_spv { get; set; }
        double P_VCV_gv { get; set; }
        double P_VCV_mv { get; set; }
        double P_VCV_pv { get; set; }
        double P_VCV_spv { get; set; }

        double Seuil_VCV_pvmv_ch { get; set; }
        double Seuil_VCV_pvmv_fr { get; set; }

        /// <summary>
        /// The GV, MV and PV suffixes repeat those of P_VCV_gv, P_VCV_mv and P_VCV_pv, one flow per
        /// suffix.
        /// </summary>
        double Q_v_recirc_GV { get; set; }
        double Q_v_recirc_MV { get; set; }
        double Q_v_recirc_PV { get; set; }

        /// <summary>
        /// Unlike the integer Gest_vcv, this setting is an E_Regul_Batt_Refroidissement enum value.
        /// </summary>
        E_Regul_Batt_Refroidissement Id_Regul_Batt { get; set; }
        double Theta_batt_dim { get; set; }
        double FB_batt { get; set; }
    }
}
