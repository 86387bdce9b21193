using RE2020.Entree.Gen;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    /// <summary>
    /// The class is internal, so its public setters are already limited to this assembly. The
    /// internal setters only differ from them if the class is made public. In the status enums, the
    /// summaries put the thetaE 30 boundary differently: Statut_chp100sup100 type 2 needs thetaE
    /// &gt; 30, while Statut_chp100sup0 type 2 needs thetaE &gt;= 30, so exactly 30 falls in
    /// different types. For example, with Pth_chp_30 = 10000 W, Statut_Pth_chp_min type 1 gives
    /// Pth_chp_min = 5000 W and type 2 gives 8000 W.
    /// </summary>
    internal class COMETH_Data_MicroCogenerationChp : COMETH_Data_Generateur
    {

        #region Param Calcul

        /// <summary>
        /// Pci1s_chp [Wh/Wh]
        /// </summary>
        public double PCSI { get; internal set; }

        /// <summary>
        /// corr_eta_el [-]
        /// </summary>
        public double CoefCorrRendementElec { get; internal set; }

        /// <summary>
        /// corr_eta_th [-]
        /// </summary>
        public double CoefCorrRendementTh { get; internal set; }

        /// <summary>
        /// Theta av ref_chp [degC]
        /// </summary>
        public double ThetaAvalRefChp { get; internal set; }

        /// <summary>
        /// Theta av ref_chp_sup [degC]
        /// </summary>
        public double ThetaAvalRefChpSup { get; internal set; }

        /// <summary>
        /// Fpa [Wh/Wh]
        /// </summary>
        public double Fpa { get; internal set; }

        /// <summary>
        /// eta_th_chp_30 [-]
        /// </summary>
        public double RendThChpSup { get; set; }

        /// <summary>
        /// eta_el_chp_30 [-]
        /// </summary>
        public double RendElChpSup { get; set; }

        /// <summary>
        /// eta_th_chp_100 [-]
        /// </summary>
        public double RendThChp { get; set; }

        /// <summary>
        /// eta_el_chp_100 [-]
        /// </summary>
        public double RendElChp { get; set; }

        /// <summary>
        /// p_35_a [Wh/h]
        /// </summary>
        public double PhiStab { get; set; }

        /// <summary>
        /// Pth_chp_sup [W]
        /// </summary>
        public double PthChpSup { get; internal set; }

        /// <summary>
        /// Pth_chp [W]
        /// </summary>
        public double PthCHP { get; set; }

        /// <summary>
        /// Pth_chp_min [W]
        /// </summary>
        public double PthCHPmin { get; internal set; }

        /// <summary>
        /// p_chp_veille [W]
        /// </summary>
        public double Pveilleuse { get; internal set; }

        /// <summary>
        /// p_aux_chp_30 [Wh/h]
        /// </summary>
        public double PwAuxVeille { get; internal set; }

        /// <summary>
        /// p_aux_chp_100 [Wh/h]
        /// </summary>
        public double PwAuxChp { get; set; }

        /// <summary>
        /// p_aux_chp_30 [Wh/h]
        /// </summary>
        public double PwAuxChpSup { get; internal set; }

        /// <summary>
        /// booleen_app_chp [-]
        /// </summary>
        public bool AppointBruleur { get; internal set; }
        #endregion
        #region Données THU
        /// <summary>
        /// type 1 : IW <= thetaE <= 30 type 2 : thétaE > 30
        /// </summary>
        public E_Statut_chp100sup100 Statut_chp100sup100 { get; set; }
        /// <summary>
        /// type 1 : thetaE < 30 type 2 : thétaE >= 30
        /// </summary>
        public E_Statut_chp100sup0 Statut_chp100sup0 { get; set; }
        /// <summary>
        /// type 1 : Pth_chp_min= 0,5*Pth_chp_30 type 2 : PPth_chp_min= 0,8*Pth_chp_30
        /// </summary>
        public E_Statut_Pth_chp_min Statut_Pth_chp_min { get; set; }
        /// <summary>
        /// type 1 : Phi_stab = 173 type 2 : Phi_stab = 218
        /// </summary>
        public E_Statut_Phi_th_stab_30 Statut_Phi_th_stab_30 { get; set; }
        /// <summary>
        /// Type 1 : Pw_aux_veille = 3 type 2 : Pw_aux_veille = 4
        /// </summary>
        public E_Statut_Pw_aux_veille Statut_Pw_aux_veille { get; set; }
        #endregion
    }
}
