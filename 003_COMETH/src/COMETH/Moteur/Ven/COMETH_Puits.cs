/*
 * Gives the ground temperature at the current simulation hour as a sine of the climate's annual
 * mean and amplitude. The sine is damped by m_AH, shifted by m_VS and scaled by m_gm.
 * Init_Temp_Sol must run after m_Z is set and before Temperature_Sol.
 */
using System;

namespace COMETH.Moteur.Ven
{
	abstract class COMETH_Puits : COMETH_Objet
	{
		public int is_survent_Puits_active { get; set; }

		protected double m_Z, m_AH, m_VS, m_T_AM, m_Delta_T_A, m_gm, m_Tsol;

		public COMETH_Puits() { }
		protected void Init_Temp_Sol()
		{
			m_T_AM = Climat.TAM;
			m_Delta_T_A = Climat.Delta_Ta;
			// Polynomial in m_Z. Math.Max keeps the damping factor from going below 0.
			m_AH = Math.Max(0.0, 1 - (0.1993 * m_Z) + 0.01381 * Math.Pow(m_Z, 2) - 0.000335 * Math.Pow(m_Z, 3));
			m_VS = 24 * (0.1786 + 10.298 * m_Z - 1.0156 * Math.Pow(m_Z, 2) + 0.3385 * Math.Pow(m_Z, 3) - 0.0195 * Math.Pow(m_Z, 4));
		}


		public double Temperature_Sol()
		{
			m_Tsol = m_gm * (m_T_AM - m_AH * m_Delta_T_A * Math.Sin(2 * Math.PI * (Cadenceur.T_Simul.Valeur - m_VS + 0.5 * 1200) / 8760));
			return m_Tsol;

		}
	}
}
