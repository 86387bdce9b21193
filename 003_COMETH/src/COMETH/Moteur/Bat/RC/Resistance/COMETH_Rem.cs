/*
 * Derives a resistance from the total linear and opaque-wall conductances minus the COMETH_Rms_q
 * resistance, so that Rem and Rms_q in series give the whole resistance of those elements.
 * Calculer_H returns the matching conductance and Calculer_R caches R. Lineare_Collection,
 * Paroi_Opaque_Collection and Rms must be set before either method is called.
 */
using COMETH.Moteur.Bat.Enveloppe;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Paroi_Opaque;
using COMETH.Moteur.Ein.Apport_Interne;

namespace COMETH.Moteur.Bat.RC.Resistance
{
    internal class COMETH_Rem : COMETH_Objet, COMETH_IResistance
    {
        private COMETH_Rms_q m_Rms;
        private COMETH_Lineaire_Collection m_Lineare_Collection;
        private COMETH_Paroi_Opaque_Collection m_Paroi_Opaque_Collection;
        private double m_Rem;
        public COMETH_Rem()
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
        public COMETH_Rms_q Rms
        {
            get { return m_Rms; }
            set { m_Rms = value;}
        }
        public COMETH_Lineaire_Collection Lineare_Collection
        {
            get
            {
                return m_Lineare_Collection;
            }
            set
            {
                m_Lineare_Collection = value;
            }
        }
        public double R
        {
            get
            {
                return m_Rem;
            }
        }

        public double Calculer_H(I_COMETH_Enveloppe aEnveloppe)
        {
            double linear = Lineare_Collection.Calcul_H_THl_Total();
            double par = Paroi_Opaque_Collection.Calcul_Total_H_THk();
            double f = linear + par;
            double g = Rms.Calculer_H(aEnveloppe);
            // Series split: 1/(1/f - 1/g) = f*g/(g - f). Example: f = 100 and g = 400 give
            // 40000/300 ≈ 133.33, which matches 1/R from Calculer_R (0.01 - 0.0025 = 0.0075). When
            // g equals f the division is by zero.
            return f * g / (g - f);
        }

        public double Calculer_R(I_COMETH_Enveloppe aEnveloppe)
        {
            m_Rem = 1 / (Lineare_Collection.Calcul_H_THl_Total() + Paroi_Opaque_Collection.Calcul_Total_H_THk()) - Rms.Calculer_R(aEnveloppe);
            return m_Rem;
        }
    }
}
