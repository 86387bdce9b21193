/*
 * Adds Calcul_Flux_s1_baie over every bay in the assigned collection, returning 0 for an empty
 * collection and throwing if none was set. The sum is recomputed on each call, and COMETH_Flux_i,
 * COMETH_Flux_m and COMETH_Flux_s each call it, splitting it with Fsa.
 */
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.RC.Resistance;
using COMETH.Moteur.Ein.Apport_Interne;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_sd
    {
        private COMETH_Baie_Collection m_Baie_Collection;
        public COMETH_Flux_sd()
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

        public double Calcul_Flux_sd()
        {
            double FsD = 0.0;
            foreach( COMETH_Baie baie in m_Baie_Collection )
            {
                FsD += baie.Calcul_Flux_s1_baie();
            }
            return FsD;
        }
    }
}
