/*
 * Tracks the running maximum of hourly operative temperature. At legal hour 23, 47 and so on it
 * stores that maximum as the previous day's value and resets it to 0. The value returned is 18
 * until the first day closes.
 */
using System;
using System.Linq;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    class COMETH_CTRL_Gestion_PM_Service
    {
        double m_Topjmax = 18;
        double m_Topjmax_prec = 18;

        internal double Calcul_Temp_Max_Jour_Precedent(double aTemp_op_h_1, int aHeureLegal)
        {
            m_Topjmax = Math.Max(m_Topjmax, aTemp_op_h_1);

            if (aHeureLegal % 24 == 23)
            {
                m_Topjmax_prec = m_Topjmax;
                m_Topjmax = 0;
            }

            return m_Topjmax_prec;
        }
    }
}
