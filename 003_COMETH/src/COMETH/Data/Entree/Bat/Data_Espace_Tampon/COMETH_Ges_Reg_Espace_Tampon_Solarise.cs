/*
 * Holds the management and regulation settings of a sunlit buffer space, which the engine reads
 * through ICOMETH_Ges_Reg_Espace_Tampon_Solarise. The constructor allocates nine array settings,
 * each with three zeroed entries, while the scalar and boolean settings start at 0 and false.
 * Unlike the other input classes here, it does not derive from COMETH_Data_Input_Base.
 */
using COMETH.Moteur.Bat.Espace_Tampon;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Espace_Tampon
{
    public class COMETH_Data_Ges_Reg_Espace_Tampon_Solarise : ICOMETH_Ges_Reg_Espace_Tampon_Solarise
    {
        
        #region Variables privées

        private double[] m_Rprotet_inocc;

        private double[] m_Theta_i_pm_limb;

        private double[] m_Theta_i_pm_limh;

        private double[] m_Thetaet_ouv1;

        private double[] m_Thetaet_ouv2;

        private double[] m_Thetaet_fer1;

        private double[] m_Thetaet_fer2;

        private double[] m_dTheta_ext_ouv;

        private double[] m_Theta_ext_seuil_ouv;

        #endregion

        #region Constructeurs

        public COMETH_Data_Ges_Reg_Espace_Tampon_Solarise()
        {
            // Every array starts with length 3 and all values 0.0, so an unset value reads as 0
            // for indices 0 to 2 instead of failing.
            m_Rprotet_inocc = new double[3];
            m_Theta_i_pm_limb = new double[3];
            m_Theta_i_pm_limh = new double[3];
            m_Thetaet_ouv1 = new double[3];
            m_Thetaet_ouv2 = new double[3];
            m_Thetaet_fer1 = new double[3];
            m_Thetaet_fer2 = new double[3];
            m_dTheta_ext_ouv = new double[3];
            m_Theta_ext_seuil_ouv = new double[3];
        }

        #endregion

        #region Propriétés accessibles

        public double Partouv_inocc
        {
            get; set;
        }

        public bool Protet_ext
        {
            get; set;
        }

        /// <summary>
        /// Arrays are returned and stored by reference, so writing into a returned array changes
        /// this object. The setters keep whatever array they are given, including null or one whose
        /// length is not 3.
        /// </summary>
        public double[] Rprotet_inocc
        {
            get { return this.m_Rprotet_inocc; }
            set { this.m_Rprotet_inocc = value; }
        }

        public double Vventc_lim
        {
            get; set;
        }

        public double[] Theta_i_pm_limb
        {
            get { return this.m_Theta_i_pm_limb; }
            set { this.m_Theta_i_pm_limb = value; }
        }

        public double[] Theta_i_pm_limh
        {
            get { return this.m_Theta_i_pm_limh; }
            set { this.m_Theta_i_pm_limh = value; }
        }

        public double[] Thetaet_ouv1
        {
            get { return this.m_Thetaet_ouv1; }
            set { this.m_Thetaet_ouv1 = value; }
        }

        public double[] Thetaet_ouv2
        {
            get { return this.m_Thetaet_ouv2; }
            set { this.m_Thetaet_ouv2= value; }
        }
        public double[] Thetaet_fer1
        {
            get { return this.m_Thetaet_fer1; }
            set { this.m_Thetaet_fer1 = value; }
        }

        public double[] Thetaet_fer2
        {
            get { return this.m_Thetaet_fer2; }
            set { this.m_Thetaet_fer2 = value; }
        }

        public double[] dTheta_ext_ouv
        {
            get { return this.m_dTheta_ext_ouv; }
            set { this.m_dTheta_ext_ouv = value; }
        }

        public double[] Theta_ext_seuil_ouv
        {
            get { return this.m_Theta_ext_seuil_ouv; }
            set { this.m_Theta_ext_seuil_ouv = value; }
        }

        public bool Is_Surventilated
        {
            get; set;
        }

        public bool Is_Protected
        {
            get; set;
        }

        #endregion
    }
}
