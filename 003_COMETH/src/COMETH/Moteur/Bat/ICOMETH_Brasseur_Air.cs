/*
 * Read-only description of an air mixer for the engine: index, count, surface ratio, day or night
 * use, management mode, temperature offsets and triggers, airflows, electrical powers and an
 * activation flag.
 */
#region "COMETH_Data"
using System;
using System.ComponentModel.Composition;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
#endregion

namespace COMETH.Moteur.Bat
{
    public interface ICOMETH_Brasseur_Air
    {
        #region parametres
        int Index
        {
            get;
        }
        int Nb
        {
            get;
        }

        double Rat_surf
        {
            get;
        }        

        /// <summary>
        /// Rat_Us is the only member with a setter, so it is the one value engine code can change
        /// through this interface.
        /// </summary>
        double Rat_Us { set; get; }

        E_Jour_Nuit Us
        {
            get;
        }

        E_Mode_gestion_brasseur Mode_gestion_brasseur { get; }

        double DTheta_op1 { get; }
        double DTheta_op2 { get; }
        double DTheta_op3 { get; }
        double Theta_op_dec_auto { get; }

        double Qv_air_int { get; }
        double Qv_air_max { get; }
        double P_elec_int { get; }
        double P_elec_max { get; }
        bool Is_activable { get; }
        #endregion
    }
}
