/*
 * Describes a cooling intergroup distribution record. The constructor sets the record's name and
 * creates its cooling regulation object, which is exposed as the concrete type and, read-only,
 * through an engine interface.
 */
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Enums;
using RE2020.Extensions;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe
{
	public class COMETH_Data_Distribution_Intergroupe_Froid : COMETH_Data_Distribution_Intergroupe, ICOMETH_Distribution_Intergroupe_Froid
    {
		COMETH_Data_Gestion_Regulation_Intergroupe_Froid m_Ges_Reg_Primaire_Froid;
		public COMETH_Data_Distribution_Intergroupe_Froid()
		{
			m_Name = "distribution_intergroupe_froid";
			m_Ges_Reg_Primaire_Froid = new COMETH_Data_Gestion_Regulation_Intergroupe_Froid();
		}
		public COMETH_Data_Gestion_Regulation_Intergroupe_Froid Ges_Reg_Primaire_Froid
        {
            get { return m_Ges_Reg_Primaire_Froid; }
            set { m_Ges_Reg_Primaire_Froid = value; }
        }

		/// <summary>
		/// Returns the same instance as Ges_Reg_Primaire_Froid, so a replacement assigned there is
		/// what this returns.
		/// </summary>
		public ICOMETH_Gestion_Regulation_Intergroupe_Froid IGes_Reg_Primaire_Froid
        {
            get { return m_Ges_Reg_Primaire_Froid; }
        }
	}
}
