using COMETH.Moteur.Bat.Espace_Tampon;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using System.Collections.Generic;

namespace COMETH.Data.Entree.Bat.Data_Espace_Tampon
{
	public class COMETH_Data_Espace_Tampon_Solarise : COMETH_Data_Input_Base, ICOMETH_Data_Espace_Tampon_Solarise
	{

		COMETH_Data_Ges_Reg_Espace_Tampon_Solarise m_Ges_Reg_Espace_Tampon_Solarise;
		List<ICOMETH_Data_Paroi_Ext_Espace_Tampon> m_Paroi_Ext_Espace_Tampon_Collection;


		/// <summary>
		/// Constructeur de l'espace tampon solarisé
		/// </summary>
		public COMETH_Data_Espace_Tampon_Solarise()
		{
			// Both owned objects are created here, so they are non-null unless a caller assigns
			// null through a setter.
			m_Ges_Reg_Espace_Tampon_Solarise = new COMETH_Data_Ges_Reg_Espace_Tampon_Solarise();
			m_Paroi_Ext_Espace_Tampon_Collection = new List<ICOMETH_Data_Paroi_Ext_Espace_Tampon>();
		}

		/// <summary>
		/// Surface des planchers
		/// </summary>
		public double A_et { get; set; }

		/// <summary>
		/// Capacité Thermique surfacique
		/// </summary>
		public double Cm_et_surf { get; set; }

		/// <summary>
		/// Coefficient surfacique de transfert thermique des surfaces adiabatiques plancher supérieur / hors planchers pour le chauffage en W/m² pour espace tampon
		/// </summary>
		public double Httfet { get; set; }

		/// <summary>
		/// Coefficient surfacique de transfert thermique des murs extérieurs de l'espace tampon en W/m².K
		/// </summary>
		public double Uet_pb { get; set; }

		/// <summary>
		/// Volume de la zone
		/// </summary>
		public double Volet { get; set; }

		/// <summary>
		/// Débit d'air minimum de ventilation renouvellement d'air
		/// </summary>
		public double Qv_et_base { get; set; }


		/// <summary>
		/// IGes_Reg_Espace_Tampon_Solarise reads this same field, so a replacement assigned here is
		/// also what the interface view returns.
		/// </summary>
		public COMETH_Data_Ges_Reg_Espace_Tampon_Solarise Ges_Reg_Espace_Tampon_Solarise
		{
			get
			{
				return m_Ges_Reg_Espace_Tampon_Solarise;
			}
			set
			{
				m_Ges_Reg_Espace_Tampon_Solarise = value;
			}
		}

		/// <summary>
		/// The list is handed out by reference, and walls are added to it in place by callers.
		/// </summary>
		public List<ICOMETH_Data_Paroi_Ext_Espace_Tampon> Paroi_Ext_Espace_Tampon_Collection
		{
			get
			{
				return m_Paroi_Ext_Espace_Tampon_Collection;
			}
			set
			{
				m_Paroi_Ext_Espace_Tampon_Collection = value;
			}
		}

		/// <summary>
		/// Paramètres de gestion de reglementaire espace tampon solarisé
		/// </summary>
		public ICOMETH_Ges_Reg_Espace_Tampon_Solarise IGes_Reg_Espace_Tampon_Solarise { get { return m_Ges_Reg_Espace_Tampon_Solarise; } }
	}
}
