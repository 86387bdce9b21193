/*
 * Input data for one exterior wall of a buffer space. Auto-properties hold its parameters, and
 * Beta is kept on a 5-unit grid. A management and regulation object for the sunlit buffer space is
 * created on demand and exposed to the engine only through the IGes_Reg_Espace_Tampon_Solarise
 * interface. The constructor only sets the node name.
 */
using RE2020.Extensions;
using System;
using System.Collections.Generic;
using Xml = System.Xml.Serialization;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Data.Entree.Bat.Data_Espace_Tampon
{
    public class COMETH_Data_Paroi_Ext_Espace_Tampon : COMETH_Data_Input_Base, RE2020.Extensions.EspaceTampon.ICOMETH_Data_Paroi_Ext_Espace_Tampon
    {
        #region Variables privée

        private double m_Beta;

        /// <summary>
        /// Filled only through the private property below, which creates an empty list on first
        /// read.
        /// </summary>
        private List<RE2020.Extensions.EspaceTampon.ICOMETH_Data_Paroi_Ext_Espace_Tampon> m_Paroi_Ext_Espace_Tampon_Collection;

        private COMETH_Data_Ges_Reg_Espace_Tampon_Solarise m_Ges_Reg_Espace_Tampon_Solarise;
        #endregion

        #region Pproriétés
        public COMETH_Data_Paroi_Ext_Espace_Tampon() 
        {
            this.m_Name = "Paroi_Espace_Tampon";
        }
        /// <summary>
        /// No initial value, so it is null until assigned.
        /// </summary>
        public int[] Id_Mas
        {
            get;
            set;
        }

        public int Id_Ori
        {
            get; set;
        }

        public double Rouv_max
        {
            get; set;
        }

        public double Swe_ap
        {
            get; set;
        }

        
        public double Swe_sp
        {
            get; set;
        }

        public double Tle_ap
        {
            get; set;
        }

        public double Tle_sp
        {
            get; set;
        }

        public double Uue
        {
            get; set;
        }

        public double Aue
        {
            get; set;
        }


        public double Beta
        {
            // Both accessors round to the nearest multiple of 5, using Math.Round's default
            // round-to-even rule at the midpoint. For example, 13 gives 13/5 = 2.6, rounded to 3,
            // stored as 15; 12.5 gives 2.5, rounded to 2, stored as 10; 17.5 gives 3.5, rounded to
            // 4, stored as 20. Rounding again in the getter leaves a stored multiple of 5
            // unchanged.
            get { return Math.Round(this.m_Beta / 5) * 5; }
            set { this.m_Beta = Math.Round(value / 5) * 5; }
        }

        private List<ICOMETH_Data_Paroi_Ext_Espace_Tampon> Paroi_Ext_Espace_Tampon_Collection
        {
            get
            {
                if (this.m_Paroi_Ext_Espace_Tampon_Collection == null)
                    this.m_Paroi_Ext_Espace_Tampon_Collection = new List<ICOMETH_Data_Paroi_Ext_Espace_Tampon>();
                return this.m_Paroi_Ext_Espace_Tampon_Collection;
            }
            set
            {
                // A null assignment is ignored, so the getter never returns null.
                if (value != null)
                    this.m_Paroi_Ext_Espace_Tampon_Collection = value;
            }
        }

        private COMETH_Data_Ges_Reg_Espace_Tampon_Solarise Ges_Reg_Espace_Tampon_Solarise
        {
            get
            {
              if (m_Ges_Reg_Espace_Tampon_Solarise == null)
                    m_Ges_Reg_Espace_Tampon_Solarise = new COMETH_Data_Ges_Reg_Espace_Tampon_Solarise();
                return m_Ges_Reg_Espace_Tampon_Solarise;
            }
            set
            {
                if (value != null)
                    m_Ges_Reg_Espace_Tampon_Solarise = value;
            }
        }

        public Moteur.Bat.Espace_Tampon.ICOMETH_Ges_Reg_Espace_Tampon_Solarise IGes_Reg_Espace_Tampon_Solarise
        {
            // Goes through the private getter, so the first read creates a management object with
            // the defaults set by its constructor.
            get { return Ges_Reg_Espace_Tampon_Solarise; }
        }
        #endregion
    }
}
