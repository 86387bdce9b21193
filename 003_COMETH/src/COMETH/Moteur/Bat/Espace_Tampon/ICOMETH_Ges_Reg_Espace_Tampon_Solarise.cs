/*
 * Settings for control of a solarised buffer space: a protection flag, array-valued temperature
 * thresholds for the protection and for opening or closing, over-ventilation and protection flags,
 * and a wind limit. No array length is set here.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Espace_Tampon
{
    public interface  ICOMETH_Ges_Reg_Espace_Tampon_Solarise
    {
        bool Protet_ext { set; get; }
        double[] Theta_i_pm_limb { set; get; }
        double[] Theta_i_pm_limh { set; get; }
        double[] Thetaet_ouv1 { set; get; }
        double[] Thetaet_ouv2 { set; get; }
        double[] Thetaet_fer1 { set; get; }
        double[] Thetaet_fer2 { set; get; }
        double[] dTheta_ext_ouv { set; get; }
        double[] Theta_ext_seuil_ouv { set; get; }
        bool Is_Surventilated { set; get; }

        bool Is_Protected { set; get; }
        double Vventc_lim { set; get; }
    }
}
