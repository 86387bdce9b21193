using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;

namespace COMETH.Moteur.Bat.RC.Resistance
{
    internal class COMETH_Rms_s : COMETH_Objet, COMETH_IResistance
    {
        private COMETH_Inertie m_COMETH_Inertie;
        private double m_Rms_s;

        public COMETH_Rms_s()
        {
        }

        public double R 
        { 
            get 
            {
                return m_Rms_s;
            }
        }
        public COMETH_Inertie Inertie
        {
            get
            {
                return m_COMETH_Inertie;
            }
            set
            {
                m_COMETH_Inertie = value;
            }
        }

        /// <summary>
        /// Inertie must be set first. For example, Ams = 50 gives H = 455, and Calculer_R then
        /// gives about 0.0022.
        /// </summary>
        public double Calculer_H(I_COMETH_Enveloppe aEnveloppe)
        {
            return m_COMETH_Inertie.Ams*9.1 ;//il n'y a pas de volet roulant traité ds ce module
        }
        /// <summary>
        /// Only this method updates R; a zero Ams makes R infinite.
        /// </summary>
        public double Calculer_R(I_COMETH_Enveloppe aEnveloppe)
        {
            m_Rms_s = 1 / (m_COMETH_Inertie.Ams * 9.1);//il n'y a pas de volet roulant traité ds ce module
            return m_Rms_s;
        }
    }
}
