/*
 * Adds Calcul_Flux_s3_baie over every bay in the assigned collection, returning 0 for an empty
 * collection, while an unset collection throws in the loop. COMETH_Flux_i adds this total
 * unweighted, unlike the Fsa-weighted Flux_sd sum.
 */
using COMETH.Moteur.Bat.Baie;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_svl
    {
        private COMETH_Baie_Collection m_Baie_Collection; 
        public COMETH_Flux_svl()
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
        
        public double Calcul_Flux_svl()
        {
            double FsvwD = 0.0;
            foreach( COMETH_Baie baie in m_Baie_Collection)
            {
                FsvwD += baie.Calcul_Flux_s3_baie();
            }
            return FsvwD;
        }
    }
}
