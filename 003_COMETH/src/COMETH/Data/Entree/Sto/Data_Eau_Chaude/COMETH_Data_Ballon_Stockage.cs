/*
 * Holds one tank's per-zone data. The total volume is computed from the zone volumes rather than
 * stored.
 */
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
	public class COMETH_Data_Ballon_Stockage : COMETH_Data_Input_Base, ICOMETH_Data_Ballon_Stockage
	{
		/// <summary>
		/// Sums the first n_zone entries of v_z. For example, n_zone 2 with v_z {100, 50, 30} gives
		/// 150, and n_zone 0 gives 0. An n_zone larger than the array throws
		/// IndexOutOfRangeException, and a null v_z with n_zone above 0 throws
		/// NullReferenceException.
		/// </summary>
		public double v_tot
		{
			get
			{
				double _v_tot = 0;
				for (int i = 0; i < this.m_n_zone; i++)
					_v_tot += m_v_z[i];
				return _v_tot;
			}
		}

		private double[] m_v_z;
		private int m_n_zone;


		public double[] v_z
		{
			get => m_v_z;
			set => m_v_z = value;
		}

		public double[] Theta_initiale_z { get; set; }

		public double b_sto_e { get; set; }

		public double UA_S { get; set; }

		public int n_zone
		{
			get => m_n_zone;
			set => m_n_zone = value;
		}

		public double Theta_Max { get; set; }

		public double hech_base { get; set; }

		public double hech_appoint { get; set; }

		public COMETH_Data_Ballon_Stockage()
		{
			this.m_Name = "Ballon_Stockage";
		}
	}
}
