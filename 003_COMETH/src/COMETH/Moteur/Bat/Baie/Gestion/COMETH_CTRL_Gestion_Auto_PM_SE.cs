/*
 * Computes the automatic closure ratio for shutters and blinds from a rule matrix, passed through
 * a hysteresis on operative temperature.
 */
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using Math_GARTARA.Hysteresis;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    /// <summary>
    /// Classe de la gestion automatique des pm Volet et Store
    /// </summary>
    internal class COMETH_CTRL_Gestion_Auto_PM_SE : COMETH_CTRL_Gestion_Auto_PM_V
    {
        public COMETH_CTRL_Gestion_Auto_PM_SE(ICOMETH_CTRL_Gestion_Auto_PM_SE aCOMETH_CTRL_Gestion_Auto_PM_SE, bool a_Is_ProtExt, double[] aInd_occ, int aId_Ori) 
            : base(aCOMETH_CTRL_Gestion_Auto_PM_SE, a_Is_ProtExt, aInd_occ, aId_Ori)
        {
        }
        protected override void Calcul_Rprot1_Auto(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            // Wind above the limit retracts an exterior protection (ratio 0). Otherwise the matrix
            // values at the chosen column and the next one, with the next one passed first, go to
            // the hysteresis along with the low and high temperature limits and both operative
            // temperatures.
            if ((Climat.Vent.Valeur > m_Vvent_lim_Auto) && m_Is_ProtExt)
            {
                Rprot1_Auto_b = 0;
            }
            else
            {
                int lLine = getLineAuto(aSaisonGroupe);
                int lColumn = getColoneAuto(aEtp);
                Rprot1_Auto_b = new COMETH_Hysteresis().Run(m_Temp_op_limb_Auto, m_Temp_op_limh_Auto, m_M_Rprot1_Auto[lLine, lColumn + 1],
                    m_M_Rprot1_Auto[lLine, lColumn], aTemp_op_h_1, aTemp_op_h_2);
            }
        }
    }
}
