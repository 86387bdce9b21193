/*
 * Computes one heating time step for a warm-air combustion generator. It runs the shared
 * combustion sequence with its own power, load and efficiency steps. The constructor sets the
 * temperature-corrected efficiencies equal to the nominal ones before any run. Run_Ch then clears
 * its table, runs the steps in order, and adds the results to the shared output object at the
 * current simulation hour.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur
{
    class COMETH_Generateur_AirChaud
        : COMETH_Generateur_Combustion
        , IMoteur_Service_Chauffage
    {
        public COMETH_Generateur_AirChaud(COMETH_Data_Generateur_AirChaud aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, Int32 aPos_Gen, Int32 aId_raccord_gnr)
            : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Combustion);

            Q_Cef_Ch = new RT_Consommations_Energies();
        }

        #region IMoteur_Service_Chauffage
        public Double Pn_Gen_Ch
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        /// <summary>
        /// Same order as the ECS path, with the heating-specific step in the middle. Auxiliaries
        /// are added with += onto the table that was just cleared.
        /// </summary>
        public Double Run_Ch(Double aQreq, Double aTheta_aval, Double aRat_puiDispo) 
        {
            Q_Cef_Ch.Clear();

            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_Chauffage(aQreq, aRat_puiDispo);

            Post_Calculs_Communs_Tous_Postes(aQreq);

            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ch[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ch[E_Id_En_Gen.AUXILIAIRES_GENERALES] += bd;

            int aT = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[aT] += m_Q_fou;

            return (m_Q_fou);
        }
        #endregion

        protected override void PertesChargeNulle()
        {
            if (m_Theta_aval_corr < m_Theta_amb)
            {
                m_Qp0 = 0;
            }
            else
            {
                m_Qp0 = m_Qpo30 / (m_Rpn / 100.0) * Math.Pow((m_Theta_aval_corr - m_Theta_amb) / 30.0, 1.25);
            }
        }

        /// <summary>
        /// Maximum power is Pn_Gen alone; aRat_puiDispo is not applied here.
        /// </summary>
        protected override void PuissanceMaximale_Chauffage(Double aRat_puiDispo)
        {
            m_Pmax = m_Pn_Gen;
        }        

        /// <summary>
        /// Supplied energy is capped at Pmax and the load rate is its share of Pmax. For example,
        /// Qreqact 120 and Pmax 100 give 100 supplied and a rate of 1.0.
        /// </summary>
        protected override void EnergieFournie_Chauffage()
        {
            m_Qfouact = Math.Min(m_Qreqact, m_Pmax);

  
            m_Taux_Charge = m_Qfouact / m_Pmax;

        }

        /// <summary>
        /// Below Pint (load taken per unit of aRat_puiDispo), losses mix the minimum-power loss
        /// weighted by Fx with the stand-by loss weighted by 1−Fx. At or above Pint, efficiency
        /// moves linearly from Rpint_theta at aRat_puiDispo·Pint to Rpn_theta at Pmax. For example,
        /// rate 1, Pint 30, Pmax 100, Rpint 90, Rpn 85 and Qfouact 65 give 87.5. A negative load
        /// enters neither branch and leaves both fields unchanged.
        /// </summary>
        protected override void PertesEtRendementReel_Chauffage(Double aRat_puiDispo)
        {
            Double aChargePartielle = m_Qreqact / aRat_puiDispo;

            if (aChargePartielle >= 0 & aChargePartielle < m_Pint)
            {
                m_Qpmini = (100 - m_Rpint_theta / m_PCSI) * (m_Pint * m_PCSI / m_Rpint_theta);

                m_Fx = m_Qreqact / (aRat_puiDispo * m_Pint);

                m_Qparret = (1 - m_Fx) * m_Qp0;

                m_Qpx = aRat_puiDispo * (m_Fx * m_Qpmini + m_Qparret);

                m_ETAeff_pc = m_Qreqact / (m_Qreqact + m_Qpx) * m_PCSI * 100.0;
            }
            else if (m_Pint <= aChargePartielle)
            {
                // Rectification à partir de la v 3.0 pour que les calculs soient realisés à l'intérieur du domaine de puissance du générateur
                m_ETAeff_pc = m_Rpint_theta - (aRat_puiDispo * m_Pint - m_Qfouact) * ((m_Rpint_theta - m_Rpn_theta) / (aRat_puiDispo * m_Pint - m_Pmax));
                // Losses are derived back from that efficiency and the supplied energy.
                m_Qpx = (100.0 - m_ETAeff_pc / m_PCSI) * m_Qfouact * m_PCSI / m_ETAeff_pc;
            }
        }

        protected override void RendementEnCharge_Chauffage()
        {
        }

        /// <summary>
        /// Only the nominal efficiencies Rpint and Rpn are copied into the theta fields used by the
        /// interpolation above.
        /// </summary>
        private void Copy(COMETH_Data_Generateur_AirChaud aGenerateur_Combustion)
        {
            m_Rpint_theta = m_Rpint;
            m_Rpn_theta = m_Rpn;
        }
    }
}
