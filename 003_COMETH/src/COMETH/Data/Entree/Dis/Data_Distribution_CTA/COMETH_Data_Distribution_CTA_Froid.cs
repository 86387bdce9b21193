/*
 * Specialises the CTA distribution record for cooling, in the same way as the heating record. The
 * constructor sets the cooling name and creates a cooling regulation object, which is reachable
 * both as its concrete type and through an engine interface.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;

namespace COMETH.Data.Entree.Dis.Data_Distribution_CTA
{
    public class COMETH_Data_Distribution_CTA_Froid : COMETH_Data_Distribution_CTA, ICOMETH_Distribution_CTA_Froid
	{
        /// <summary>
        /// The constructor does not set this, so it remains null until assigned.
        /// </summary>
        public IRT_Data_Ventilation_Mecanique IData_Ventilation_Mecanique { get; set; }

        COMETH_Data_Gestion_Regulation_CTA_Froid m_Gestion_Regulation_CTA_Froid;
		public COMETH_Data_Distribution_CTA_Froid()
		{
			m_Name = "distribution_cta_froid";
			m_Gestion_Regulation_CTA_Froid = new COMETH_Data_Gestion_Regulation_CTA_Froid();
		}
		public COMETH_Data_Gestion_Regulation_CTA_Froid Gestion_Regulation_CTA_Froid
        {
            get { return m_Gestion_Regulation_CTA_Froid; }
            set { m_Gestion_Regulation_CTA_Froid = value; }
        }

        /// <summary>
        /// Returns the same object as Gestion_Regulation_CTA_Froid, so assigning a new one there
        /// also changes what this returns.
        /// </summary>
        public ICOMETH_Gestion_Regulation_CTA_Froid IGestion_Regulation_CTA_Froid => m_Gestion_Regulation_CTA_Froid;
        
    }
}
