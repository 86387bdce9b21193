/*
 * Adds Calcul_Flux_sl_baie over every bay in the assigned collection and returns the total, which
 * is 0 when the collection is empty. COMETH_Temp_es multiplies it by the COMETH_Res resistance,
 * and the collection must be set before calling.
 */
using COMETH.Moteur.Bat.Baie;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_sl
    {
        private COMETH_Baie_Collection m_Baie_Collection;
        public COMETH_Flux_sl()
        {
        }
        public COMETH_Baie_Collection Baie_Collection
        {
            get
            {
                return m_Baie_Collection;
            }
            set
            {
                m_Baie_Collection = value;
            }
        }

        public double Calcul_Flux_sl()
        {
            double FslD = 0.0;
            foreach( COMETH_Baie baie in Baie_Collection )
            {
                FslD += baie.Calcul_Flux_sl_baie();
            }
            return FslD;
        }
    }
}
