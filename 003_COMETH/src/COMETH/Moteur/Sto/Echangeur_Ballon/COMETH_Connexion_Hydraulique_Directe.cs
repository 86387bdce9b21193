/*
 * Models a direct hydraulic connection: the downstream temperature is returned unchanged, whatever
 * the requested power or the sizing cap.
 */
namespace COMETH.Moteur.Sto.Echangeur_Ballon
{
    internal class COMETH_Connexion_Hydraulique_Directe : COMETH_Echangeur_Ballon
    {
        public COMETH_Connexion_Hydraulique_Directe()
        {
        }

        public override double CalculThetaAval(double m_Q_req, double m_Theta_aval, double aPmax_Rdim)
        {
            return m_Theta_aval;
        }
    }
}
