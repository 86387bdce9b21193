/*
 * Holds the bay conductance and its inverse, refreshed only when Cadenceur raises OnNewHour, when
 * the handler reads Coef_Trans_Ther from the current Baie_Collection and stores H and R = 1/H.
 * Calculer_H and Calculer_R just return those cached values, so both are 0 before the first hour,
 * and a zero conductance makes R infinite.
 */
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Enveloppe;
using System;

namespace COMETH.Moteur.Bat.RC.Resistance
{
    internal class COMETH_Res : COMETH_Objet, COMETH_IResistance
    {
        public COMETH_Baie_Collection m_Baie_Collection;
        private double m_Res = 0;
        private double m_Hes = 0;
        public COMETH_Res()
        {
            m_Baie_Collection = new COMETH_Baie_Collection();
            Cadenceur.OnNewHour += COMETH_Res_init_pas_en_cours;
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

        public double R
        {
            get
            {
                return m_Res;
            }
        }

        void COMETH_Res_init_pas_en_cours(object sender, EventArgs e)
        {
            m_Hes = Baie_Collection.Coef_Trans_Ther() ;
            m_Res = 1 / m_Hes ;
        }

        public double Calculer_H(I_COMETH_Enveloppe aEnveloppe)
        {
            return m_Hes;
        }
        public double Calculer_R(I_COMETH_Enveloppe aEnveloppe)
        {
            return m_Res;
        }
    }
}
