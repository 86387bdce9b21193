/*
 * Holds four envelope area totals (opaque walls, baies, deperditive walls and MCP), all zero by
 * default and read or written through properties.
 */
using System;

namespace COMETH.Moteur.Bat.Enveloppe
{
    internal class COMETH_Enveloppe : COMETH_Objet, I_COMETH_Enveloppe
    {

        double m_A_totale_paroi_opaques = 0;
        double m_A_totale_baie = 0;
        double m_A_totale_parois_deperditives = 0;
        double m_A_totale_MCP = 0;

        #region constructeurs

        public COMETH_Enveloppe()
        {
        }

        /// <summary>
        /// Estimates the deperditive wall area as 4.5 × aAutile, so 100 gives 450; the other totals
        /// stay zero.
        /// </summary>
        public COMETH_Enveloppe(Double aAutile)
        {
            m_A_totale_parois_deperditives = 4.5 * aAutile;
        }

        #endregion

        #region les get_set

        public double A_totale_paroi_opaque { get { return m_A_totale_paroi_opaques; } set { m_A_totale_paroi_opaques = value; } }
        public double A_totale_baie { get { return m_A_totale_baie; } set { m_A_totale_baie = value; } }
        public double A_totale_parois_deperditives { get { return m_A_totale_parois_deperditives; } set { m_A_totale_parois_deperditives = value; } }
        public double A_totale_MCP { get { return m_A_totale_MCP; } set { m_A_totale_MCP = value; } }
        
        #endregion
    }

}
