/*
 * Raises the downstream temperature by the requested power, capped at the sizing maximum, divided
 * by UA_hx_Vtot copied from the input data. Subclasses override this to pass the temperature
 * through unchanged.
 */
using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using System;

namespace COMETH.Moteur.Sto.Echangeur_Ballon
{
    internal class COMETH_Echangeur_Ballon : COMETH_Objet
    {
        double m_UA_hx_Vtot;
        public COMETH_Echangeur_Ballon()
        {

        }

        public COMETH_Echangeur_Ballon(COMETH_Data_Echangeur_Ballon aEchangeurBallon)
        {
            Copy(aEchangeurBallon);

        }

        private void Copy(COMETH_Data_Echangeur_Ballon aEchangeurBallon)
        {
            m_UA_hx_Vtot = aEchangeurBallon.UA_hx_Vtot;
        }

        public virtual double CalculThetaAval(double aQ_req, double aTheta_aval, double aPmax_Rdim)
        {
            double m_Theta_aval = aTheta_aval; 
            // Example: a request of 3000 with a cap of 2000, UA_hx_Vtot of 100 and an input of 20
            // gives 20 + 2000/100 = 40.
            m_Theta_aval = aTheta_aval + Math.Min(aQ_req, aPmax_Rdim)/ m_UA_hx_Vtot;
            return m_Theta_aval;
        }
    }
}
