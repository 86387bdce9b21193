/*
 * Computes the flux applied at a third node of the RC model with the same formula as
 * COMETH_Flux_m, but weighted by Frsd and Frs: the 1 - Fsa share of the Flux_sd bay sum times
 * Frsd, plus Frs times the radiative internal gains and the Phi_int_rad recoverable-loss term.
 * When Frmd and Frsd sum to 1, the 1 - Fsa share of Flux_sd is split exactly between this node and
 * COMETH_Flux_m, and COMETH_Flux_i takes the Fsa share, so the whole Flux_sd sum is distributed
 * once. The sources, weights and other objects are all assigned by the caller.
 */
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Pertes_Recuperable;
using COMETH.Moteur.Bat.RC.Resistance;
using COMETH.Moteur.Ecl.Eclairage;
using COMETH.Moteur.Ein.Apport_Interne;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_s : COMETH_IFlux
    {
        private double m_Fsa;
        private double m_Frs;
        private double m_Frsd;
        private COMETH_Inertie m_COMETH_Inertie;
        private COMETH_Res m_COMETH_Res;
        private COMETH_Apport_Interne_Collection m_COMETH_Apport_Interne_Collection;
        private COMETH_Eclairage_Collection m_Eclairage_Collection;
        private COMETH_Enveloppe m_COMETH_Enveloppe;
        private COMETH_Flux_sd m_COMETH_Flux_sd;
        private COMETH_Calcul_Pertes_Recuperables m_Pertes_Recuperable;
        /// <summary>
        /// Overwritten by the constructor, which also passes the same value to the default
        /// COMETH_Enveloppe.
        /// </summary>
        private double m_Agr = 50;
        public COMETH_Flux_s(double aAgr)
        {
            m_Agr = aAgr;
            m_COMETH_Enveloppe = new COMETH_Enveloppe(aAgr);
        }
        public COMETH_Enveloppe Enveloppe
        {
            get
            {
                return m_COMETH_Enveloppe;
            }
            set
            {
                m_COMETH_Enveloppe = value;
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
        public COMETH_Res Res
        {
            get
            {
                return m_COMETH_Res;
            }
            set 
            { 
                m_COMETH_Res = value;
            }
        }
        internal COMETH_Apport_Interne_Collection Apport_Interne
        {
            get
            {
                return m_COMETH_Apport_Interne_Collection; 
            }
            set
            { 
                m_COMETH_Apport_Interne_Collection = value; 
            }
        } 
        public COMETH_Eclairage_Collection Eclairage_Collection
        {
            get
            {
                return m_Eclairage_Collection;
            }
            set
            {
                m_Eclairage_Collection = value;
            }
        }
        public COMETH_Flux_sd Flux_sd
        {
            get
            {
                return m_COMETH_Flux_sd;
            }
            set
            {
                m_COMETH_Flux_sd = value;
            }
        }
        public double Fsa
        {
            get
            {
                return m_Fsa;
            }
            set
            {
                m_Fsa = value;
            }
        }
        public double Frs
        {
            get
            {
                return m_Frs;
            }
            set
            {
                m_Frs = value;
            }
        }
        public double Frsd
        {
            get
            {
                return m_Frsd;
            }
            set
            {
                m_Frsd = value;
            }
        }
        public COMETH_Calcul_Pertes_Recuperables Pertes_Recuperable
        {
            get 
            { 
                return m_Pertes_Recuperable;
            }
            set 
            { 
                m_Pertes_Recuperable = value;
            }
        }
        /// <summary>
        /// Flux_sd, Apport_Interne and Pertes_Recuperable must be set, because a null source
        /// throws; an empty gain collection leaves only the Flux_sd term and Frs times the loss
        /// term.
        /// </summary>
        public double Calculer_Flux(I_COMETH_Enveloppe aEnveloppe)
        {
            double apport_int = 0.0;
            foreach (I_COMETH_Apport_Interne apport in m_COMETH_Apport_Interne_Collection)
            {
                apport_int += apport.Phi_Int_Rad;
            }
            // Example with the COMETH_Flux_m figures, Frs 0.5 and Frsd 0.4: 0.4*0.7*1000 + 0.5*120
            // = 280 + 60 = 340, and with Frmd 0.6 the two Flux_sd terms 420 + 280 = 700 equal the
            // 0.7 share of 1000.
            return m_Frsd * (1 - m_Fsa) * Flux_sd.Calcul_Flux_sd() + m_Frs * (apport_int + m_Pertes_Recuperable.Phi_int_rad);
        }
    }
}
