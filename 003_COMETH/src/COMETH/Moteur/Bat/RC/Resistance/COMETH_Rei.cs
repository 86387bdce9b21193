/*
 * Gives a conductance H = Meq * (1006 + 1830 * Weq) and its inverse as the resistance R, which is
 * stored for the R property only when Calculer_R runs.
 */
using COMETH.Moteur.Bat.Enveloppe;

namespace COMETH.Moteur.Bat.RC.Resistance
{
    internal class COMETH_Rei : COMETH_Objet, COMETH_IResistance
    {
        private double m_Rei;
        private double m_Weq = 0.002; //pour calcul du flux rad et thermique
        private double m_Meq = 0.0; //pour calcul du flux rad et thermique

        public COMETH_Rei()
        {
        }

        public double Weq
        {
            get { return m_Weq; }
            set { m_Weq = value; }
        }
        public double Meq
        {
            get { return m_Meq; }
            set { m_Meq = value; }
        }
        public double R
        {
            get
            {
                return m_Rei;
            }
        }

        /// <summary>
        /// With the default Weq of 0.002 the factor is 1009.66, and the default Meq of 0 gives H =
        /// 0 and an infinite R until Meq is set.
        /// </summary>
        public double Calculer_H(I_COMETH_Enveloppe aEnveloppe)
        {
            return m_Meq * (1006 + 1830 * m_Weq);
        }
        public double Calculer_R(I_COMETH_Enveloppe aEnveloppe)
        {
            m_Rei = 1 / (m_Meq * (1006 + 1830 * m_Weq));
            return m_Rei;
        }
    }
}
