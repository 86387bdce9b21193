/*
 * Models an electric refrigeration machine that supplies cooling. It reads full-load EER and
 * absorbed power from two matrices by bilinear interpolation. The cooling output is capped by what
 * the upstream source can take, and it is cut to zero when the temperature limits are broken.
 * Run_Fr runs one time step and records electric consumption, supplied cooling and EER in the
 * output.
 */
using System;

using RE2020.Extensions;


using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement
{
    internal class COMETH_Generateur_Thermodynamique_Elec_Refroidissement : COMETH_Generateur_Thermodynamique_Elec_MonoPoste, IMoteur_Service_Refroidissement
    {
        #region Attributs

        private double m_Theta_Min_Av;
        private double m_Theta_Max_Am;

        /// <summary>
        /// Set by Calcul_Performance_Pleine_Charge_Final and written to the output by Run_Fr. It is
        /// 0 before the first calculation.
        /// </summary>
        public double m_EER_pc = 0;

        #endregion
        #region Constructeur
        public COMETH_Generateur_Thermodynamique_Elec_Refroidissement(COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
         : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Algo_RT.Id_Parent_Production_Stockage;
            Q_Cef_Fr = new RT_Consommations_Energies();
        }

        #endregion
        #region Accesseurs

        public RT_Consommations_Energies Q_Cef_Fr { get; private set; }

        public double Pn_Gen_Fr { get { return m_Pn_Gen; } }

        public double Theta_Min_Av { get { return m_Theta_Min_Av; } }
        public double Theta_Max_Am { get { return m_Theta_Max_Am; } }
        #endregion

        #region Methodes 

        private void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement aGenerateur_Thermodynamique_Algo_RT)
        {
            m_Theta_Min_Av = aGenerateur_Thermodynamique_Algo_RT.Theta_Min_Av;
            m_Theta_Max_Am = aGenerateur_Thermodynamique_Algo_RT.Theta_Max_Am;
        }

        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            int T_Simulation = Cadenceur.T_Simul.Valeur;
            Q_Cef_Fr.Clear();
            Init_Variables();
            Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Fr[Id_En_Gen] = m_Pabs_LR * Data.Rdim;

            m_Data_Sortie_Generateur.O_Q_Cef[T_Simulation].Add(E_Fonction_Generateur.Refroidissement, Q_Cef_Fr);
            m_Data_Sortie_Generateur.O_Q_fou_Fr[T_Simulation] += m_Q_fou;
            // The EER is overwritten rather than added, unlike the supplied energy on the line
            // above.
            m_Data_Sortie_Generateur.O_Eer_Fr[T_Simulation] = m_EER_pc;
            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aTheta_aval, double aRat_puiDispo)
        {
            // Unlike the capped value on the next line, this raw figure multiplies availability
            // into the product directly. For example, 1 × 2 × 3 gives 6.
            m_Pfou_pc_brut = aRat_puiDispo * m_Pabs_pc * m_EER_pc;
            // Modif diagnostique: Modif utlisation de puissance :
            m_Pfou_pc = aRat_puiDispo * Math.Min(m_Pabs_pc * m_EER_pc, mSourceAmont.Calcul_Puissance_Fournie_Maximale(Data.Rdim, m_EER_pc / (m_EER_pc + 1), RT_Types_Fonctionnements_Generateur.Refroidissement));

            // The limits are mirrored from heating: the unit stops if upstream is above its
            // maximum or downstream is below its minimum.
            if (m_Type_Lim_T == E_Type_Lim_T.Moyen)
            {
                if (m_Theta_amont > m_Theta_Max_Am || aTheta_aval < m_Theta_Min_Av)
                {
                    m_Pfou_pc = 0.0;
                }
            }
            if (m_Type_Lim_T == E_Type_Lim_T.Inferieur)
            {
                // Inferieur stops the unit only when both limits are broken at once.
                if (m_Theta_amont > m_Theta_Max_Am && aTheta_aval < m_Theta_Min_Av)
                {
                    m_Pfou_pc = 0.0;
                }
            }
        }

        protected override void Calcul_Performance_Pleine_Charge_Final()
        {
            double p_A = 1.0 - m_CTheta_Av;
            double p_B = 1.0 - m_CTheta_Am;
            // Same bilinear weighting as the absorbed-power table. The indexes are 1-based, and
            // the four weights add up to 1.
            m_EER_pc = p_A * p_B * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                       p_A * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                       m_CTheta_Av * p_B * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                       m_CTheta_Av * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        protected override void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            double p_A = 1.0 - m_CTheta_Av;
            double p_B = 1.0 - m_CTheta_Am;
            m_Pabs_pc = p_A * p_B * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                        p_A * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                        m_CTheta_Av * p_B * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                        m_CTheta_Av * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }

        protected override void Calcul_Rejet()
        {
            // For cooling, rejected heat is the positive sum of compressor power and cooling
            // supplied. For example, 2 + 0 + 6 with Rdim 1 gives 8.
            m_Phi_Rejet = (m_Pcomp_LR + m_Pcompma_LR + m_Pfou_LR) * Data.Rdim;
        }
        #endregion

        internal override void Calcul_Rat_Fonct_ECS()
        {
            // A cooling unit has no ECS function, so the ratio is always 0.
            m_Rat_Fonct_ECS = 0.0;
        }
    }
}
