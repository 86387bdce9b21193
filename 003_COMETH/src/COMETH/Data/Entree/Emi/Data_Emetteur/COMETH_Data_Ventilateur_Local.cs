/*
 * Carries local fan settings for one emitter: power at several speed levels, heating and cooling
 * speed-change thresholds, recirculation flows per speed, and cooling-coil regulation values. All
 * are plain properties with no validation.
 */
using COMETH.Moteur.Emi.Emetteur;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Emi.Data_Emetteur
{
    public class COMETH_Data_Ventilateur_Local : COMETH_Data_Input_Base, ICOMETH_Ventilateur_Local
    {


        public int Id_Em { get; set; }
        public int Gest_vcv { get; set; }
        public bool I_spv { get; set; }
        public double P_VCV_gv { get; set; }
        public double P_VCV_mv { get; set; }
        public double P_VCV_pv { get; set; }
        public double P_VCV_spv { get; set; }
        public double Seuil_VCV_pvmv_ch { get; set; }
        public double Seuil_VCV_pvmv_fr { get; set; }
        public double Q_v_recirc_GV { get; set; }
        public double Q_v_recirc_MV { get; set; }
        public double Q_v_recirc_PV { get; set; }
        /// <summary>
        /// Enum-typed, so an unset instance holds the enum's zero member.
        /// </summary>
        public E_Regul_Batt_Refroidissement Id_Regul_Batt { get; set; }
        public double Theta_batt_dim { get; set; }
        public double FB_batt { get; set; }

        /// <summary>
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Ventilateur_Local() : base()
        {
            // The hot and cold emitter records set this same name, so the name alone does not tell
            // these record types apart.
            m_Name = "emetteur";
        }
    }

    public class COMETH_Data_Ventilateur_Local_Collection : COMETH_Data_Base_Collection<COMETH_Data_Ventilateur_Local>
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Ventilateur_Local_Collection() : base()
        {
        }
    }
}
