/*
 * Holds one electricity value per consumption category, sized to the number of
 * RT_TypesPosteConsommation members. It can be indexed by enum or by int, zeroed, added into
 * another vector, or summed.
 */
using RE2020.Extensions.Interfaces_Extension.Enums;
using System;

namespace COMETH.Data.Sortie.Vecteur_ConsoElec
{
    public class COMETH_Vecteur_ConsoElec
    {
        #region VARIABLES PRIVEES

        private double[] m_W;
        #endregion

        #region PROPERTIES
        public int Taille { get; private set; }
        #endregion

        #region CONSTRUCTORS
        public COMETH_Vecteur_ConsoElec()
        {
            // Taille counts the enum members, so casting a member to int as an index assumes the
            // values run from 0 to Taille-1.
            Taille = Enum.GetValues(typeof(RT_TypesPosteConsommation)).Length;
            m_W = new double[Taille];
        }
        #endregion

        #region INDEXOR
        public double this[RT_TypesPosteConsommation aIndex]
        {
            get { return m_W[(int)aIndex]; }
            set { m_W[(int)aIndex] = value; }
        }

        public double this[int aIndex]
        {
            get { return m_W[aIndex]; }
            set { m_W[aIndex] = value; }
        }
        #endregion


        #region PUBLIC METHODS
        public void Clear()
        {
            for (int i = 0; i < Taille; i++)
                m_W[i] = 0;
        }

        public void AddTo(COMETH_Vecteur_ConsoElec aEF_Poste_Elec)
        {
            // Adds this vector element by element into the argument and leaves this one unchanged;
            // a vector built here always has the same Taille as the argument.
            for (int i = 0; i < Taille; i++)
                aEF_Poste_Elec[i] += m_W[i];
        }

        public double Somme(COMETH_Vecteur_ConsoElec aEF_Poste_Elec)
        {
            double retour = 0;
            // The total covers only this instance's own values, for example 0 after Clear.
            for (int i = 0; i < Taille; i++)
                retour += m_W[i];
            return retour;
        }
        #endregion
    }
}
