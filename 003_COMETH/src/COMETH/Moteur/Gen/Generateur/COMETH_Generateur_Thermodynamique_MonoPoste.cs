/*
 * Base class for single-station thermodynamic generators. It finds where an upstream value and a
 * downstream value fall within their tabulated grids, then turns each position into a linear
 * interpolation fraction. The grids and their sizes are copied from the input data when the object
 * is built. Callers must set Theta_amont and call Calcul_Theta_Amont, then call Calcul_Theta_Aval
 * with the downstream value, and only then call Calcul_Coefficients_interpolation, because it
 * reads the bracketing values that the two searches leave in fields. Waux_Am and Phi_Rejet are
 * zeroed at the start of every hour.
 */
using COMETH.Data;
using COMETH.Moteur.Gen.Generateur;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    abstract class COMETH_Generateur_Thermodynamique_MonoPoste : COMETH_Generateur, IMoteur_Generateur_Thermodynamique
    {
        protected int m_Id_Source_Amont = 0;
        protected RT_Id_Fl_Amont m_Id_Fl_Amont;
        /// <summary>
        /// Count read from input and exposed through Nb_Temp_Amont; the search itself uses
        /// m_Nb_Theta_Amont, which is copied from this value only once, in Copy.
        /// </summary>
        protected int m_Nb_Theta_Amont_Lu = 0;
        /// <summary>
        /// Upstream grid; the bracket search assumes ascending order and at least m_Nb_Theta_Amont
        /// entries.
        /// </summary>
        public double[] m_Val_Theta_Amont;
        protected double[] m_Val_Theta_Aval;
        protected double m_Theta_amont;
        protected double m_Waux_Am = 0;

        protected IMoteur_Source_Amont mSourceAmont = null;

        //I_Theta_Am_1, I_Theta_Am_2
        protected int m_I_Theta_Am_1 = 0;
        /// <summary>
        /// One-based positions in m_Val_Theta_Amont of the lower and upper bracketing points; they
        /// are equal when the value lies outside the grid or the grid has one point.
        /// </summary>
        protected int m_I_Theta_Am_2 = 0;
        /// <summary>
        /// Bracketing values used as the denominator bounds in Calcul_Coefficients_interpolation.
        /// </summary>
        protected double m_Theta_Am_1 = 0;
        protected double m_Theta_Am_2 = 0;
        /// <summary>
        /// Bound for the upstream search; set from the read count in Copy and not changed by the
        /// Nb_Temp_Amont setter.
        /// </summary>
        private int m_Nb_Theta_Amont = 0;

        //Calcul_Coefficients_interpolation
        protected double m_CTheta_Am = 0;
        protected double m_CTheta_Av = 0;
        protected double m_Theta_Av_1 = 0;
        protected double m_Theta_Av_2 = 0;
        private int m_Nb_Theta_Aval = 0;

        //Calcul_Theta_Aval
        protected int m_I_Theta_Av_1 = 0;
        protected int m_I_Theta_Av_2 = 0;

        public COMETH_Generateur_Thermodynamique_MonoPoste(COMETH.Data.Entree.Gen.Data_Generateur.COMETH_Data_Generateur_Thermodynamique_MonoPoste aGenerateur,
            COMETH.Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
            int aPos_Gen,
            int aId_raccord_gnr)
            : base(aGenerateur,
                 aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            // Runs after the base constructor, so the grids are available to any later call.
            Copy(aGenerateur);
        }

        private void Copy(COMETH.Data.Entree.Gen.Data_Generateur.COMETH_Data_Generateur_Thermodynamique_MonoPoste aGenerateur)
        {
            m_Nb_Theta_Aval = aGenerateur.Nb_Temp_Aval;
            m_Id_Source_Amont = aGenerateur.Id_Source_Amont;
            m_Id_Fl_Amont = aGenerateur.Id_Fl_Amont;
            m_Nb_Theta_Amont_Lu = aGenerateur.Nb_Temp_Amont;
            m_Val_Theta_Amont = aGenerateur.Val_Temp_Amont;
            // Arrays are assigned, not cloned, so these fields share the instances held by the
            // input object.
            m_Val_Theta_Aval = aGenerateur.Val_Temp_Aval;
            //***Mise à jour des nombres de températures amont***
            m_Nb_Theta_Amont = m_Nb_Theta_Amont_Lu;
        }


        #region "IMoteur_Generateur_Thermodynamique"
        public int Id_Source_Amont
        {
            get { return m_Id_Source_Amont; }
            set { m_Id_Source_Amont = value; }
        }

        public RT_Id_Fl_Amont Id_Fl_Amont
        {
            get { return m_Id_Fl_Amont; }
            set { m_Id_Fl_Amont = value; }
        }

        public int Nb_Temp_Amont
        {
            // Reads and writes the read count only; changing it does not move the search bound
            // m_Nb_Theta_Amont.
            get { return m_Nb_Theta_Amont_Lu; }
            set { m_Nb_Theta_Amont_Lu = value; }
        }

        public double[] Val_Temp_Amont
        {
            get { return m_Val_Theta_Amont; }
            set { m_Val_Theta_Amont = value; }
        }

        /// <summary>
        /// Must be set before Calcul_Theta_Amont, which reads m_Theta_amont directly.
        /// </summary>
        public virtual double Theta_amont
        {
            set
            {
                m_Theta_amont = value;
            }
            get
            {
                return m_Theta_amont;
            }
        }

        public double Waux_Am
        {
            set
            {
                m_Waux_Am = value;
            }
            get
            {
                return m_Waux_Am;
            }
        }

        /// <summary>
        /// Stores into m_Phi_Rejet, which is declared in the base class and zeroed at each new
        /// hour.
        /// </summary>
        public virtual double Phi_Rejet
        {
            set
            {
                m_Phi_Rejet = value;
            }
            get
            {
                return m_Phi_Rejet;
            }
        }

        public IMoteur_Source_Amont Source_Amont
        {
            set
            {
                mSourceAmont = value;
            }
            get
            {
                return mSourceAmont;
            }
        }
        #endregion

        protected override void COMETH_Generateur_OnNewHour(Object sender, EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);
            // Both values are reset every hour so that nothing from the previous hour carries
            // over.
            m_Waux_Am = 0;
            m_Phi_Rejet = 0;
        }

        protected void Calcul_Theta_Amont()
        {
            // Below the grid, the bracket becomes [value, first point]. For the grid {0,10,20} and
            // the value -5, both indices are 1 and the fraction is (-5 - -5)/(0 - -5) = 0, which
            // selects the first point.
            if (m_Theta_amont < m_Val_Theta_Amont[0])
            {
                m_I_Theta_Am_1 = 1;
                m_I_Theta_Am_2 = 1;
                m_Theta_Am_1 = m_Theta_amont;
                m_Theta_Am_2 = m_Val_Theta_Amont[0];
            }
            else if (m_Theta_amont > m_Val_Theta_Amont[m_Nb_Theta_Amont - 1])
            {
                // Above the grid, the bracket becomes [last point, value]. For the value 25 on
                // {0,10,20}, both indices are 3 and the fraction is (25-20)/(25-20) = 1, so both
                // ends still point at the last entry.
                m_I_Theta_Am_1 = m_Nb_Theta_Amont;
                m_I_Theta_Am_2 = m_Nb_Theta_Amont;
                m_Theta_Am_1 = m_Val_Theta_Amont[m_Nb_Theta_Amont - 1];
                m_Theta_Am_2 = m_Theta_amont;
            }
            else
            {
                // A one-point grid with an in-range value (equal to that point) uses index 1 for
                // both ends.
                if (m_Nb_Theta_Amont == 1)
                {
                    m_I_Theta_Am_1 = 1;
                    m_I_Theta_Am_2 = 1;
                }
                else
                {
                    // Stops at the first grid entry that is greater than or equal to the value.
                    // For 12 on {0,10,20}: at i=2, 12<=10 fails; at i=3, 12<=20 holds, giving
                    // indices 2 and 3, bounds 10 and 20, and a fraction of 0.2.
                    for (int i = 2; i <= m_Nb_Theta_Amont; i++)
                    {
                        if (m_Theta_amont <= m_Val_Theta_Amont[i - 1])
                        {
                            m_I_Theta_Am_1 = i - 1;
                            m_I_Theta_Am_2 = i;
                            // The indices are one-based, so each is shifted by one when the array
                            // is read.
                            m_Theta_Am_1 = m_Val_Theta_Amont[m_I_Theta_Am_1 - 1];
                            m_Theta_Am_2 = m_Val_Theta_Amont[m_I_Theta_Am_2 - 1];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same bracket search as Calcul_Theta_Amont, but applied to the argument over
        /// m_Val_Theta_Aval and m_Nb_Theta_Aval.
        /// </summary>
        protected void Calcul_Theta_Aval(double aTheta_aval)
        {
            if (aTheta_aval < m_Val_Theta_Aval[0])
            {
                m_I_Theta_Av_1 = 1;
                m_I_Theta_Av_2 = 1;
                m_Theta_Av_1 = aTheta_aval;
                m_Theta_Av_2 = m_Val_Theta_Aval[0];
            }
            else if (aTheta_aval > m_Val_Theta_Aval[m_Nb_Theta_Aval - 1])
            {
                m_I_Theta_Av_1 = m_Nb_Theta_Aval;
                m_I_Theta_Av_2 = m_Nb_Theta_Aval;
                m_Theta_Av_1 = m_Val_Theta_Aval[m_Nb_Theta_Aval - 1];
                m_Theta_Av_2 = aTheta_aval;
            }
            else
            {
                if (m_Nb_Theta_Aval == 1)
                {
                    m_I_Theta_Av_1 = 1;
                    m_I_Theta_Av_2 = 1;
                }
                else
                {
                    for (int i = 2; i <= m_Nb_Theta_Aval; i++)
                    {
                        if (aTheta_aval <= m_Val_Theta_Aval[i - 1])
                        {
                            m_I_Theta_Av_1 = i - 1;
                            m_I_Theta_Av_2 = i;
                            m_Theta_Av_1 = m_Val_Theta_Aval[m_I_Theta_Av_1 - 1];
                            m_Theta_Av_2 = m_Val_Theta_Aval[m_I_Theta_Av_2 - 1];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the brackets into fractions: (value - lower) / (upper - lower). Equal bounds give
        /// 0 instead of dividing by zero.
        /// </summary>
        protected virtual void Calcul_Coefficients_interpolation(double aTheta_aval)
        {
            //Calcul des coefficients d'interpolation
            if (m_Theta_Am_2 == m_Theta_Am_1)
            {
                m_CTheta_Am = 0;
            }
            else
            {
                m_CTheta_Am = (m_Theta_amont - m_Theta_Am_1) / (m_Theta_Am_2 - m_Theta_Am_1);
            }
            if (m_Theta_Av_2 == m_Theta_Av_1)
            {
                m_CTheta_Av = 0;
            }
            else
            {
                // aTheta_aval should be the same value that was passed to Calcul_Theta_Aval;
                // otherwise the fraction does not match the stored bracket.
                m_CTheta_Av = (aTheta_aval - m_Theta_Av_1) / (m_Theta_Av_2 - m_Theta_Av_1);
            }
        }
    }
}
