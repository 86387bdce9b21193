/*
 * Represents one exterior wall of a buffer space. It copies geometry and optical inputs from a
 * data object once, then computes the solar irradiance and illuminance on the wall from the wall's
 * orientation index. Each sum weights the direct and diffuse parts by FfDir and FfDiff and adds
 * the reflected part unweighted. The collection class totals the Aue values of its walls.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Bat.Espace_Tampon
{
    /// <summary>
    /// Isr and Etp only change when Calcul_Isr or Calcul_Etp is called, so a reader sees the value
    /// from the last call.
    /// </summary>
    internal class COMETH_Paroi_Ext_Espace_Tampon : COMETH_Objet, IMoteur_Paroi_Ext_Espace_Tampon
    {

        //variables d'entrée
        private Int32[] m_Id_Mas;
        private int m_Id_Ori;
        private double m_Rouv_max;
        private double m_Swe_ap;
        private double m_Swe_sp;
        private double m_Tle_ap;
        private double m_Tle_sp;
        private double m_Uue;
        private double m_Aue;

        //variables d'état
        private double m_Isr;
        private double m_Etp;
        /// <summary>
        /// Both factors default to 1, which leaves the direct and diffuse parts unscaled until a
        /// caller sets them.
        /// </summary>
        private double m_FfDir = 1;
        private double m_FfDiff = 1;

        //Constructeur
        public COMETH_Paroi_Ext_Espace_Tampon(ICOMETH_Data_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            // Only the input fields are copied; Isr and Etp stay 0 until first computed.
            Copy(aParoi_Ext_Espace_Tampon);
        }

        //Accesseurs
        public Int32[] Id_Mas
        {
            get
            {
                return m_Id_Mas;
            }

            set
            {
                m_Id_Mas = value;
            }
        }
        public int Id_Ori
        {
            get
            {
                return m_Id_Ori;
            }

            set
            {
                m_Id_Ori = value;
            }
        }
        public double Rouv_max
        {
            get
            {
                return m_Rouv_max;
            }

            set
            {
                m_Rouv_max = value;
            }
        }
        public double Swe_ap
        {
            get
            {
                return m_Swe_ap;
            }

            set
            {
                m_Swe_ap = value;
            }
        }
        public double Swe_sp
        {
            get
            {
                return m_Swe_sp;
            }

            set
            {
                m_Swe_sp = value;
            }
        }
        public double Tle_ap
        {
            get
            {
                return m_Tle_ap;
            }

            set
            {
                m_Tle_ap = value;
            }
        }
        public double Tle_sp
        {
            get
            {
                return m_Tle_sp;
            }

            set
            {
                m_Tle_sp = value;
            }
        }
        public double Uue
        {
            get
            {
                return m_Uue;
            }

            set
            {
                m_Uue = value;
            }
        }
        public double Aue
        {
            get
            {
                return m_Aue;
            }

            set
            {
                m_Aue = value;
            }
        }
        //variables d'état
        public double Isr
        {
            get
            {
                return m_Isr;
            }
        }
        public double Etp
        {
            get
            {
                return m_Etp;
            }
        }
        public double FfDir
        {
            get
            {
                return m_FfDir;
            }

            set
            {
                m_FfDir = value;
            }
        }
        public double FfDiff
        {
            get
            {
                return m_FfDiff;
            }

            set
            {
                m_FfDiff = value;
            }
        }



        //Methodes
        private void Copy(ICOMETH_Data_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            m_Id_Mas = aParoi_Ext_Espace_Tampon.Id_Mas;
            m_Id_Ori = aParoi_Ext_Espace_Tampon.Id_Ori;
            m_Rouv_max = aParoi_Ext_Espace_Tampon.Rouv_max;
            m_Swe_ap = aParoi_Ext_Espace_Tampon.Swe_ap;
            m_Swe_sp = aParoi_Ext_Espace_Tampon.Swe_sp;
            m_Tle_ap = aParoi_Ext_Espace_Tampon.Tle_ap;
            m_Tle_sp = aParoi_Ext_Espace_Tampon.Tle_sp;
            m_Uue = aParoi_Ext_Espace_Tampon.Uue;
            m_Aue = aParoi_Ext_Espace_Tampon.Aue;

        }

        public double Calcul_Isr()
        {
            // The reflected term is added without a factor. For example, direct 300, diffuse 100,
            // reflected 20 with FfDir 0.5 and FfDiff 1 give 150 + 100 + 20 = 270.
            m_Isr = m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori)
                    + m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori)
                    + EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori);

            // The value is both stored and returned, so callers may use either the return value or
            // the Isr property afterwards.
            return m_Isr;
        }

        public void Calcul_Etp()
        {
            // Unlike Calcul_Isr, the result is only stored in Etp and not returned.
            m_Etp = m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori)
                    + m_FfDiff * EnvironnementProcheDuProjet.Get_Eclairement_Diffus(m_Id_Ori)
                    + EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);
        }
    }

    public class COMETH_Paroi_Ext_Espace_Tampon_Collection : COMETH_Collection_Base<IMoteur_Paroi_Ext_Espace_Tampon>, IMoteur_Paroi_Ext_Espace_Tampon_Collection
    {
        public double Aue_Total
        {
            get
            {
                // Sums Aue over every wall in the collection, giving 0 when it is empty.
                double lAue_Total = 0;

                foreach (IMoteur_Paroi_Ext_Espace_Tampon Paroi in this)
                    lAue_Total += Paroi.Aue;

                return lAue_Total;
            }
        }
    }
}
