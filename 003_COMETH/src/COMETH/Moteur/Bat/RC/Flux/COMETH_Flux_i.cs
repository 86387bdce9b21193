/*
 * Sums the flux injected at this node of the RC model: the Flux_svl sum over bays, the Fsa share
 * of the Flux_sd sum, the convective part Phi_Int_Conv of every internal gain and the
 * recoverable-loss term Phi_int_conv. Each source is an object assigned through a setter and is
 * recomputed on every call, so no result is cached here. COMETH_Flux_m and COMETH_Flux_s use the
 * other 1 - Fsa share of the same Flux_sd sum, so the three nodes should be given the same Fsa.
 */
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Paroi_Opaque;
using COMETH.Moteur.Bat.Pertes_Recuperable;
using COMETH.Moteur.Bat.RC.Resistance;
using COMETH.Moteur.Ecl.Eclairage;
using COMETH.Moteur.Ein.Apport_Interne;

namespace COMETH.Moteur.Bat.RC.Flux
{
    internal class COMETH_Flux_i : COMETH_Objet, COMETH_IFlux
    {
        private double m_Fsa;
        private COMETH_Apport_Interne_Collection m_COMETH_Apport_Interne_Collection;
        private COMETH_Flux_svl m_COMETH_Flux_svl;
        private COMETH_Calcul_Pertes_Recuperables m_COMETH_Pertes_Reccuperable;
        private COMETH_Enveloppe m_COMETH_Enveloppe;
        private COMETH_Eclairage_Collection m_Eclairage_Collection;
        private COMETH_Flux_sd m_COMETH_Flux_sd;
        /// <summary>
        /// The initial 50 is always overwritten by the constructor, which also passes the same
        /// value to the default envelope.
        /// </summary>
        private double m_Agr = 50;
        public COMETH_Flux_i(double aAgr)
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
        public COMETH_Flux_svl Flux_svl
        {
            get
            {
                return m_COMETH_Flux_svl;
            }
            set
            {
                m_COMETH_Flux_svl = value;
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
        public COMETH_Calcul_Pertes_Recuperables Pertes_Reccuperable
        {
            get 
            { 
                return m_COMETH_Pertes_Reccuperable;
            }
            set 
            { 
                m_COMETH_Pertes_Reccuperable = value;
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
        /// <summary>
        /// Apport_Interne, Flux_svl, Flux_sd and Pertes_Reccuperable must all be set first, because
        /// a null one throws NullReferenceException; an empty gain collection just adds 0.
        /// </summary>
        public double Calculer_Flux(I_COMETH_Enveloppe aEnveloppe)
        {
            double apport_int = 0.0;
        foreach (I_COMETH_Apport_Interne apport in m_COMETH_Apport_Interne_Collection)
            {
                apport_int += apport.Phi_Int_Conv;
            }
            // Example: Flux_svl 200, Fsa 0.3, Flux_sd 1000, gains 150 and recoverable losses 50
            // give 200 + 300 + 150 + 50 = 700.
            double tflux = Flux_svl.Calcul_Flux_svl() + m_Fsa * Flux_sd.Calcul_Flux_sd() + apport_int + Pertes_Reccuperable.Phi_int_conv;
            return tflux;
        }
    }
}
