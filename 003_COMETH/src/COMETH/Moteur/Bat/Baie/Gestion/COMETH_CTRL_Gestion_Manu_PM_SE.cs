/*
 * Sets the manual mobile-protection positions for occupied and unoccupied hours at each step, from
 * a table line whose columns 0 and 1 drive an Etp interpolation and whose columns 2 and 3 hold
 * fixed day and night positions. The constructor hands the shared inputs to the base class, then
 * keeps the two tables and the wind limit. The overridden Calcul_Rprot1_Part_GPM fills
 * m_Rprot1_manu_Occ_b and m_Rprot1_manu_inocc_b from the current step's occupancy, wind, day flag,
 * PM2 state and GPM type.
 */
using COMETH.Exceptions;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    /// <summary>
    /// Gestion des protections mobiles en fonction de l'radiation reçu au niveau de la baie
    /// </summary>
    internal class COMETH_CTRL_Gestion_Manu_PM_SE : COMETH_CTRL_Gestion_Manu_PM_V
    {
        /// <summary>
        /// Température limite de la gestion manuelle
        /// </summary>
        protected double m_Temp_op_lim_manu_se;

        /// <summary>
        /// Vitesse limite de la gestion manuelle
        /// </summary>
        protected double m_Vvent_lim_manu_se;

        /// <summary>
        /// Tableau des position des protections mobiles en occupation en 2020
        /// </summary>
        protected double[,] m_M_Rprot1_manu_occ_se;

        /// <summary>
        /// Tableau des position des protections mobiles en inoccupation en 2020
        /// </summary>
        protected double[,] m_M_Rprot1_manu_inocc_se;

        public COMETH_CTRL_Gestion_Manu_PM_SE(ICOMETH_CTRL_Gestion_Manu_PM_SE aCOMETH_CTRL_Gestion_Manu_PM_SE, 
            bool aProt_Ext, double[] aIndOcc, double aPocc, double aPderog,bool aPM2, double[] aM_Ecl2_Occ, double aRprot_Occ0) : base(aCOMETH_CTRL_Gestion_Manu_PM_SE, aProt_Ext, aIndOcc, aPocc, aPderog, aPM2,
               aM_Ecl2_Occ, aRprot_Occ0)
        {

            this.m_M_Rprot1_manu_inocc_se = aCOMETH_CTRL_Gestion_Manu_PM_SE.M_Rprot1_Man_Inocc;
            this.m_M_Rprot1_manu_occ_se = aCOMETH_CTRL_Gestion_Manu_PM_SE.M_Rprot1_Man_Occ;
            this.m_Vvent_lim_manu_se = aCOMETH_CTRL_Gestion_Manu_PM_SE.Vvent_Lim_Manu;
        }

        protected override void Calcul_Rprot1_Part_GPM(double aEtp)
        {
            // Runs before m_Is_PM2_active is read in the daytime test below.
            this.Set_Is_PM2_active();
            int lLine = this.getLine();
            int lColInocc = this.getColoneInocc();
            int lColOcc = this.getColoneOcc();
            // Column 0 is the occupied position at zero Etp, and column 1 is the Etp at which that
            // position reaches 1.
            double lPosOccMax = this.m_M_Rprot1_manu_occ_se[lLine, 0];
            double lEtpMax = this.m_M_Rprot1_manu_occ_se[lLine, 1];
            if (this.m_Ind_occ_gpm[Cadenceur.T_Simul.Valeur] == 1d)
            {
                // Above the wind limit, exterior protections go to 0 whatever the light or hour;
                // interior ones follow the normal rules.
                if (this.Climat.Vent.Valeur > this.m_Vvent_lim_manu_se && this.m_Prot_Ext)
                    this.m_Rprot1_manu_Occ_b = 0d;
                else
                {
                    if (this.m_Is_Jour_GPM && !m_Is_PM2_active)
                    {
                        // Linear rise from the column-0 value to 1, capped at 1. For example, with
                        // a floor of 0.2, a limit of 500 and Etp 250, the result is 0.2 + 0.8 ×
                        // 0.5 = 0.6.
                        if (aEtp >= lEtpMax) this.m_Rprot1_manu_Occ_b = 1;
                        else this.m_Rprot1_manu_Occ_b = lPosOccMax + (1 - lPosOccMax) * aEtp / lEtpMax;
                    }
                    else
                        this.m_Rprot1_manu_Occ_b = this.m_M_Rprot1_manu_occ_se[lLine, lColOcc];
                }
            }
            else
                this.m_Rprot1_manu_Occ_b = 0d;
            // Unoccupied position defaults to 0. Only GPM2 (fixed at 1) and GPM2_Sensible or GPM3
            // (read from the unoccupied table) change it.
            this.m_Rprot1_manu_inocc_b = 0d;
            if (this.m_Type_GPM_SE_V == E_Type_GPM_SE_V.GPM2)
            {
                this.m_Rprot1_manu_inocc_b = 1;
            }
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.GPM2_Sensible || m_Type_GPM_SE_V == E_Type_GPM_SE_V.GPM3)
            {
                this.m_Rprot1_manu_inocc_b = m_M_Rprot1_manu_inocc_se[lLine,lColInocc];
            }


        }
        /// <summary>
        /// Day reads column 2 and night column 3, after the two interpolation columns.
        /// </summary>
        private int getColoneOcc()
        {
            if (this.m_Is_Jour_GPM)
            {
                return 2;
            }
            else
                return 3;
        }
    }

}
