/*
 * Models the heating post of an electric heat pump, built on the mono-post electric model.
 * Full-load COP and absorbed power are interpolated in two tables at the current downstream and
 * upstream temperature position. The full-load output is then capped by what the upstream source
 * can deliver and cut to zero by the temperature limits. Run_Ch books part-load electricity and
 * supplied heat into the generator output for the current step. The double-service and reversible
 * generators use this class as their heating sub-post.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage
{
    class COMETH_Generateur_Thermodynamique_Elec_Chauffage : COMETH_Generateur_Thermodynamique_Elec_MonoPoste, IMoteur_Service_Chauffage
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Limits copied from input data by Copy and checked against the temperatures in
        /// Calcul_Puissance_Fournie_Pleine_Charge.
        /// </summary>
        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;

        #endregion

        #region PROPERTIES

        public double Theta_Max_Av { get { return m_Theta_Max_Av; } }
        public double Theta_Min_Am { get { return m_Theta_Min_Am; } }

        public double Pn_Gen_Ch { get { return m_Pn_Gen; } }
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        #endregion

        #region CONSTRUCTORS

        public COMETH_Generateur_Thermodynamique_Elec_Chauffage(COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            Q_Cef_Ch = new RT_Consommations_Energies();
        }

        #endregion

        #region METHODS

        #region PRIVATE METHODS

        private void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage aGenerateur_Thermodynamique_Algo_RT)
        {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Algo_RT.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Algo_RT.Theta_Min_Am;
        }

        #endregion PRIVATE METHODS

        #endregion METHODS

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Same sequence as the other posts: clear the record, reset, run the part-load
            // calculation, then book part-load electricity times Rdim and add the supplied heat to
            // step n.
            Q_Cef_Ch.Clear();
            Init_Variables();
            Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Ch[Id_En_Gen] = m_Pabs_LR * this.Data.Rdim;

            int n = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[n] += m_Q_fou;
            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aTheta_aval, double aRat_puiDispo)
        {
            // The gross value keeps the uncapped product. The net value is also limited by the
            // upstream source, which receives Rdim and COP/(COP − 1), e.g. 4/3 for a COP of 4.
            m_Pfou_pc_brut = aRat_puiDispo * m_Pabs_pc * m_COP_pc;
            m_Pfou_pc = aRat_puiDispo * Math.Min(m_Pabs_pc * m_COP_pc, mSourceAmont.Calcul_Puissance_Fournie_Maximale(Data.Rdim, m_COP_pc / (m_COP_pc - 1), RT_Types_Fonctionnements_Generateur.E_CHAUFFAGE));

            // DIRECT cuts output if either temperature is out of range, REVERSE only if both are.
            // With Theta_amont −10, Theta_Min_Am −7, aTheta_aval 40 and Theta_Max_Av 55, DIRECT
            // stops and REVERSE runs.
            if (m_Type_Lim_T == E_Type_Lim_T.DIRECT)
            {
                if (m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av)
                {
                    m_Pfou_pc = 0;
                }
            }
            else if(m_Type_Lim_T == E_Type_Lim_T.REVERSE)
            {
                if (m_Theta_amont < m_Theta_Min_Am && aTheta_aval > m_Theta_Max_Av)
                {
                    m_Pfou_pc = 0;
                }
            }
        }

        protected override void Calcul_Performance_Pleine_Charge_Final()
        {
            // Bilinear weighting of the four table cells around the operating point; table indices
            // are 1-based, hence the −1. With CTheta_Av 0.25 and CTheta_Am 0.5 the weights are
            // 0.375, 0.375, 0.125 and 0.125, and they always sum to 1.
            var aw = 1 - m_CTheta_Av;
            var am = 1 - m_CTheta_Am;
            m_COP_pc =
                aw * am * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                aw * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                m_CTheta_Av * am * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                m_CTheta_Av * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        protected override void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            // Same weights as the COP, applied to the full-load absorbed-power table.
            var aw = 1 - m_CTheta_Av;
            var am = 1 - m_CTheta_Am;

            m_Pabs_pc =
                aw * am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                aw * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                m_CTheta_Av * am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                m_CTheta_Av * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        protected override void Calcul_Rejet()
        {
            // Rejection is m_Pcomp_LR plus m_Pcompma_LR minus supplied power, times Rdim, capped
            // at zero, so it is never positive.
            m_Phi_Rejet = Math.Min(0, ((m_Pcomp_LR) + (m_Pcompma_LR) - m_Pfou_LR) * Data.Rdim);
        }

        internal override void Calcul_Rat_Fonct_ECS()
        {
            // A heating-only post spends no share of its operation on DHW.
            m_Rat_Fonct_ECS = 0;
        }
    }
}
