/*
 * Sums per-bridge results over every COMETH_Lineaire in the collection; an empty collection gives
 * 0 for each total. The solar total depends on each bridge's current m_Sfl and stored irradiance.
 * The sky total calls whichever delegate each bridge bound in its constructor.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Lineaire
{
    public class COMETH_Lineaire_Collection : COMETH_Collection_Base<COMETH_Lineaire>
    {
        public double Calcul_H_THl_Total()
        {
            double H_THl = 0.0;
            foreach (COMETH_Lineaire cm_liner in this)
            {
                // Includes each bridge's Bther factor.
                H_THl = H_THl + cm_liner.Calcul_H_THl();
            }
            return H_THl;
        }

        public double Calcul_Flux_sh_s_Total()
        {
            double flux_sh_s = 0.0;
            foreach (COMETH_Lineaire cm_liner in this)
            {
                flux_sh_s = flux_sh_s + cm_liner.Calcul_Flux_sh_s();
            }
            return flux_sh_s;
        }

        public double Calcul_Flux_sh_vc_Total()
        {
            double flux_sh_vc = 0.0;
            foreach (COMETH_Lineaire cm_liner in this)
            {
                flux_sh_vc = flux_sh_vc + cm_liner.Calcul_Flux_sh_vc();
            }
            return flux_sh_vc;
        }

        public double Calcul_Longueur_Total()
        {
            double Ll_total = 0.0;
            foreach (COMETH_Lineaire cm_liner in this)
            {
                // Adds raw lengths only, with no coefficient or multiplier applied.
                Ll_total = Ll_total + cm_liner.Ll;
            }
            return Ll_total;
        }
    } 
}
