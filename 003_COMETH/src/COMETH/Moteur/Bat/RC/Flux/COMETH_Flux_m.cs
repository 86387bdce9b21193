/*
 * Computes the flux applied at a second node of the RC model from the radiative side of the
 * inputs: the 1 - Fsa share of the Flux_sd bay sum weighted by Frmd, plus Frm times the sum of the
 * radiative part Phi_Int_Rad of every internal gain and the recoverable-loss term Phi_int_rad. The
 * formula mirrors COMETH_Flux_s with Frm and Frmd in place of Frs and Frsd, so the two nodes split
 * the same radiative inputs. The caller sets the weights and sources, and Inertie and Enveloppe
 * are also exposed as public fields.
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
    internal class COMETH_Flux_m : COMETH_IFlux
    {
        private double m_Fsa;
        private double m_Frm;
        private double m_Frmd;
        private COMETH_Apport_Interne_Collection m_COMETH_Apport_Interne_Collection;
        public COMETH_Inertie m_COMETH_Inertie;
        public COMETH_Enveloppe m_COMETH_Enveloppe;
        private COMETH_Flux_sd m_COMETH_Flux_sd;
        private COMETH_Calcul_Pertes_Recuperables m_COMETH_Pertes_Recuperable;
        /// <summary>
        /// Default 50 is replaced by the constructor argument, which is also passed to the default
        /// envelope.
        /// </summary>
        private double m_Agr = 50;
        public COMETH_Flux_m(double aAgr)
        {
            m_Agr=aAgr;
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
        public double Frm
        {
            get
            {
                return m_Frm;
            }
            set
            {
                m_Frm = value;
            }
        }
        public double Frmd
        {
            get
            {
                return m_Frmd;
            }
            set
            {
                m_Frmd = value;
            }
        }
        public COMETH_Calcul_Pertes_Recuperables Pertes_Recuperable
        {
            get 
            { 
                return m_COMETH_Pertes_Recuperable;
            }
            set 
            { 
                m_COMETH_Pertes_Recuperable = value;
            }
        }

        /// <summary>
        /// Flux_sd, Apport_Interne and Pertes_Recuperable must be set before calling, otherwise a
        /// NullReferenceException is thrown; an empty gain collection adds 0.
        /// </summary>
        public double Calculer_Flux(I_COMETH_Enveloppe aEnveloppe)
        {
            double apport_int = 0.0;
            foreach (I_COMETH_Apport_Interne apport in m_COMETH_Apport_Interne_Collection)
            {
                apport_int += apport.Phi_Int_Rad;
            }
            // Example: Frmd 0.6, Fsa 0.3, Flux_sd 1000, Frm 0.5, radiative gains 100 and losses 20
            // give 0.6*0.7*1000 + 0.5*120 = 420 + 60 = 480.
            return m_Frmd * (1 - m_Fsa) * Flux_sd.Calcul_Flux_sd() + m_Frm * (apport_int + m_COMETH_Pertes_Recuperable.Phi_int_rad);
        }
    }
}
