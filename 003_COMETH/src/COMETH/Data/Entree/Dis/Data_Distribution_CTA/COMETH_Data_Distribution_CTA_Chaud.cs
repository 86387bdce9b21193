/*
 * Specialises the CTA distribution record for heating. The constructor overwrites the inherited
 * m_Name and creates a heating regulation object, which is exposed both as its concrete type and,
 * read-only, through an engine interface.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;

namespace COMETH.Data.Entree.Dis.Data_Distribution_CTA
{
    public class COMETH_Data_Distribution_CTA_Chaud : COMETH_Data_Distribution_CTA, ICOMETH_Distribution_CTA_Chaud
	{
        /// <summary>
        /// The constructor does not set this, so it stays null until it is assigned.
        /// </summary>
        public IRT_Data_Ventilation_Mecanique IData_Ventilation_Mecanique { get; set; }

        COMETH_Data_Gestion_Regulation_CTA_Chaud m_Gestion_Regulation_CTA_Chaud;
		public COMETH_Data_Distribution_CTA_Chaud()
		{
			m_Name = "distribution_cta_chaud";
			m_Gestion_Regulation_CTA_Chaud = new COMETH_Data_Gestion_Regulation_CTA_Chaud();
		}
		public COMETH_Data_Gestion_Regulation_CTA_Chaud Gestion_Regulation_CTA_Chaud
        {
            get { return m_Gestion_Regulation_CTA_Chaud; }
            set { m_Gestion_Regulation_CTA_Chaud = value; }
        }
        /// <summary>
        /// Returns the same instance as Gestion_Regulation_CTA_Chaud, so a replacement assigned
        /// through that setter is what this property then returns.
        /// </summary>
        public ICOMETH_Gestion_Regulation_CTA_Chaud IGestion_Regulation_CTA_Chaud
        {
            get { return m_Gestion_Regulation_CTA_Chaud; }
            
        }
	}
}
