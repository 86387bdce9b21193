/*
 * Computes H as the envelope's A_totale_parois_deperditives divided by a fixed divisor, and R as
 * its inverse, cached for the R property. Example: an area of 100 gives an H of about 344.70, and
 * a zero area makes R infinite.
 */
using COMETH.Moteur.Bat.Enveloppe;

namespace COMETH.Moteur.Bat.RC.Resistance
{
    internal class COMETH_Ris : COMETH_Objet, COMETH_IResistance
    {
        private double m_Ris;
        private double m_diviseur = 0.0;
        public COMETH_Ris()
        {
            m_diviseur = 0.29010989010989013;
        }

        public double R
        {
            get
            {
                return m_Ris;
            }
        }

        public double Calculer_H(I_COMETH_Enveloppe aEnveloppe)
        {
            return aEnveloppe.A_totale_parois_deperditives / m_diviseur;
        }
        public double Calculer_R(I_COMETH_Enveloppe aEnveloppe)
        {
            m_Ris = 1 / (aEnveloppe.A_totale_parois_deperditives / m_diviseur);
            return m_Ris;
        }
    }
}
