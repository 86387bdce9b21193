/*
 * Totals a flux over the opaque walls and linear elements: Flux_sh_s plus Flux_sh_vc for each
 * wall, and the Calcul_Flux_sh_vc and Calcul_Flux_sh_s results for each linear element.
 * COMETH_Temp_em multiplies this total by a resistance to raise the Theta_ext value.
 */
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Paroi_Opaque;
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_sh
    {
        private COMETH_Lineaire_Collection m_Lineaire_Collection;
        private COMETH_Paroi_Opaque_Collection m_Paroi_Opaque_Collection;
        public COMETH_Flux_sh()
        {
        }
        public COMETH_Paroi_Opaque_Collection Paroi_Opaque_Collection
        {
            get
            {
                return m_Paroi_Opaque_Collection;
            }
            set
            {
                m_Paroi_Opaque_Collection = value;
            }
        }
        public COMETH_Lineaire_Collection Lineare_Collection
        {
            get
            {
                return m_Lineaire_Collection;
            }
            set
            {
                m_Lineaire_Collection = value;
            }
        }


        /// <summary>
        /// Both collections must be set and an empty one adds 0. Example: walls totalling 120 and
        /// linear elements totalling 30 give 150.
        /// </summary>
        public double Calcul_Flux_sh()
        {
            double linear = 0, paroi = 0;
            foreach( IMoteur_Paroi_Opaque paroi_opaque in Paroi_Opaque_Collection )
            {
                paroi += paroi_opaque.Flux_sh_s + paroi_opaque.Flux_sh_vc;
            }

            foreach( COMETH_Lineaire lineaire in Lineare_Collection )
            {
                linear += lineaire.Calcul_Flux_sh_vc() + lineaire.Calcul_Flux_sh_s();
            }

            return paroi + linear;
        }
    }
}
