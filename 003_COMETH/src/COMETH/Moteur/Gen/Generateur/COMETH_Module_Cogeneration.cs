/*
 * Holds cogeneration parameters copied from input and drives the combustion generator passed in
 * through Transfert_Data, which must be called before any other method. Indicateur_Fonctionnement
 * sets the generator's run or stop flags from the demand and the backup mode. Each of the two
 * production methods first computes a load rate in Production_Electricité. It then writes
 * Qprelec_act to the generator: zero when the load rate does not exceed R_activ_Prelec, otherwise
 * a mode-specific amount.
 */
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    internal class COMETH_Module_Cogeneration
    {
        private COMETH_Generateur_Combustion m_Generateur_Combustion;
        private double m_Pn_th_coge;
        private double m_Taux_Ch_Activ_Coge;
        private double m_Pn_Prelec;
        private double m_R_Prelec;
        private double m_R_activ_Prelec;
        private double m_Taux_activ_coge;
        private E_Type_Appoint m_Id_app_inte;

        public double Pn_th_coge
        {
            get { return m_Pn_th_coge; }
        }
        public double Taux_Ch_Activ_Coge
        {
            get { return m_Taux_Ch_Activ_Coge; }
        }
        public double Pn_Prelec
        {
            get { return m_Pn_Prelec; }
        }
        public double R_Prelec
        {
            get { return m_R_Prelec; }
        }
        public double R_activ_Prelec
        {
            get { return m_R_activ_Prelec; }
        }
        public E_Type_Appoint Id_app_inte
        {
            get { return m_Id_app_inte; }
        }
        public double Taux_activ_coge
        {
            get { return m_Taux_activ_coge; }
        }

        public COMETH_Module_Cogeneration(ICOMETH_Module_Cogeneration aICOMETH_Cogeneration)
        {
            Copy(aICOMETH_Cogeneration);
        }

        private void Copy(ICOMETH_Module_Cogeneration aICOMETH_Cogeneration)
        {
            m_Pn_Prelec = aICOMETH_Cogeneration.Pn_Prelec;
            m_Id_app_inte = aICOMETH_Cogeneration.Id_app_inte;
            m_Pn_th_coge = aICOMETH_Cogeneration.Pn_th_coge;
            m_R_activ_Prelec = aICOMETH_Cogeneration.R_activ_Prelec;
            m_R_Prelec = aICOMETH_Cogeneration.R_Prelec;
            m_Taux_activ_coge = aICOMETH_Cogeneration.Taux_activ_coge;
            m_Taux_Ch_Activ_Coge = aICOMETH_Cogeneration.Taux_Ch_Activ_Coge;
        }

        internal void Transfert_Data(COMETH_Generateur_Combustion aCOMETH_Generateur_Combustion)
        {
            m_Generateur_Combustion = aCOMETH_Generateur_Combustion;
        }

        /// <summary>
        /// Example: with a ratio of 1, Pn_Prelec 5, Qfouact 4, R_Prelec 0.3 and Rpn 0.9, the output
        /// is min(5, 4×0.3/0.9) = 1.33, once the load rate is above the threshold.
        /// </summary>
        public void Production_Electricite_Mode_Chauffage(double aRat_puiDispo)
        {
            Production_Electricité(aRat_puiDispo);
            // The comparison is inclusive, so a load rate exactly equal to R_activ_Prelec still
            // produces no electricity.
            if (m_Taux_charge_coge <= m_R_activ_Prelec)
                m_Generateur_Combustion.Qprelec_act = 0;
            else
                m_Generateur_Combustion.Qprelec_act = Math.Min(aRat_puiDispo * m_Pn_Prelec, m_Generateur_Combustion.Qfouact * m_R_Prelec / m_Generateur_Combustion.Rpn);
        }

        /// <summary>
        /// In ECS mode, the output above the threshold is R_fonctecs scaled by Pn_Prelec;
        /// aRat_puiDispo only affects the load rate.
        /// </summary>
        public void Production_Electricite_Mode_ECS(double aRat_puiDispo)
        {
            Production_Electricité(aRat_puiDispo);
            if (m_Taux_charge_coge <= m_R_activ_Prelec)
                m_Generateur_Combustion.Qprelec_act = 0;
            else
                m_Generateur_Combustion.Qprelec_act = m_Generateur_Combustion.R_fonctecs * m_Pn_Prelec;
        }

        private double m_P_activ_coge;
        /// <summary>
        /// Written by Production_Electricité and read straight afterwards by the calling production
        /// method.
        /// </summary>
        private double m_Taux_charge_coge;

        internal void Indicateur_Fonctionnement(double aQreq, double aRat_puiDispo)
        {
            //Appoint gaz couplé cogénération:
            m_P_activ_coge = (m_Generateur_Combustion as IMoteur_Service_Chauffage).Pn_Gen_Ch * m_Taux_Ch_Activ_Coge;
            // In EN_Relai mode the generator runs only when the demand exceeds aRat_puiDispo ×
            // Pn_Gen_Ch × Taux_Ch_Activ_Coge. For example, 20 × 0.5 = 10 at a ratio of 1, so a
            // demand of 12 runs it. In EN_Direct mode any positive demand runs it.
            if ((m_Id_app_inte == E_Type_Appoint.EN_Relai && aQreq > aRat_puiDispo * m_P_activ_coge) ||
                (m_Id_app_inte == E_Type_Appoint.EN_Direct && aQreq > 0))
            {
                m_Generateur_Combustion.Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.Marche;
                // The next-hour flag is set only when running; in the stop branch it keeps its
                // previous value.
                m_Generateur_Combustion.Id_a_fonctionne_h_plus_1 = E_Mode_Fonctionnement_Combustion.Marche;
            }
            else
                m_Generateur_Combustion.Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.Arret;
        }

        private void Production_Electricité(double aRat_puiDispo)
        {
            // The maximum thermal output is aRat_puiDispo × Pn_th_coge / Rpn × Rpn_teta, and the
            // load rate is Qfouact over it, capped at 1. For example, 1 × 10 / 0.9 × 0.9 = 10, so
            // Qfouact 4 gives 0.4.
            double Qfou_th_maxcoge = aRat_puiDispo * m_Pn_th_coge / m_Generateur_Combustion.Rpn * m_Generateur_Combustion.Rpn_teta;
            m_Taux_charge_coge = Math.Min(1, m_Generateur_Combustion.Qfouact / Qfou_th_maxcoge);
        }
    }
}
