/*
 * Models one gas-engine thermodynamic generator serving a single use, one time step at a time,
 * working per unit of generator and scaling by Data.Rdim only when outputs are written.
 * Calcul_Differencie drives the step. It gets temperatures and interpolation coefficients from the
 * base class, then reads full-load efficiency, gas power and external auxiliary power from three
 * temperature matrices. A subclass supplies full-load output, and the part-load model follows. The
 * constructor picks the part-load model, continuous or on/off cycling, through a delegate from the
 * engine operating mode. Results stay in protected fields that Calcul_Final_Donnees_Sortie and
 * enclosing reversible generators read afterwards.
 */
using System;
using System.Linq;
using COMETH.Moteur;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT
{
    /// <summary>
    /// Abstract base for the single-use gas-engine models; subclasses fill m_Pfou_pc,
    /// m_Pfou_pc_Brut, m_Paux_uint and the rejection through the virtual hooks called by
    /// Calcul_Differencie.
    /// </summary>
    internal abstract class COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste : COMETH_Generateur_Thermodynamique_MonoPoste
    {

        protected double m_Pn_Gen;
        double m_Pertes;
        public int Is_Reversible = 0;

        protected double[,] m_Matrice_Puissance_Auxi_Pleine_Charge;
        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;
        protected double[,] m_Matrice_Performances;

        /// <summary>
        /// Full-load values for the current step, recomputed each call to Calcul_Differencie.
        /// </summary>
        protected double m_Pgaz_pc = 0;
        protected double m_Pfou_pc_Brut = 0;
        protected double m_Pfou_pc = 0;
        protected double m_Paux_pc = 0;
        protected double m_Paux_uext = 0;
        protected double m_Paux_uint = 0;

        protected E_Type_Lim_T m_Type_Lim_T;
        protected E_Fonctionnement_Moteur m_Fonctionnement_Moteur;
        /// <summary>
        /// Part-load values for the current step; m_LR is the load ratio and m_LR_cycl the same
        /// ratio relative to LRcontmin.
        /// </summary>
        protected double m_Pfou_LR = 0;
        protected double m_LR = 0;
        protected double m_LR_cycl = 0;
        protected double m_LRcontmin;
        protected double m_Ccp_LR = 0;
        protected double m_CCP_LRcontmin;
        protected double m_Ccp_LRcontmin = 0;
        protected double m_Deq;
        protected double m_Dfou0;
        protected double m_Taux;

        protected double m_Pabs_Nom;
        protected double m_Paux_LR = 0;
        public double m_Paux0;

        protected double m_Pgaz_ma_LR = 0;
        protected double m_GUE_pc;
        protected double m_GUE_LR;
        protected double m_Pgaz_Cons_LR = 0;
        protected double m_Pgaz_LR = 0;
        protected double m_Pgaz_LRcontmin = 0;
        protected double m_Pgazma = 0;
        protected double m_Tcyc;
        protected double m_Acont = 0;

        /// <summary>
        /// Request of the current step per unit of generator, i.e. the caller's request divided by
        /// Data.Rdim.
        /// </summary>
        internal double Qreqact { get; private set; }


        /// <summary>
        /// Part-load routine chosen once in the constructor, so the operating mode is fixed for the
        /// generator's life.
        /// </summary>
        delegate void D_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo); D_Calcul_Performance_Charge_Non_Nulle_Partielle m_Calcul_Performance_Charge_Non_Nulle_Partielle;





        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste(COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz_MonoService, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Moteur_Gaz_MonoService, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            // Copy must run before the mode test below, because it is what sets
            // m_Fonctionnement_Moteur.
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_MonoService);

            if (m_Fonctionnement_Moteur == E_Fonctionnement_Moteur.Continu)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu;
            }
            else if (m_Fonctionnement_Moteur == E_Fonctionnement_Moteur.Marche_arret)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret;
            }
            else
            {
                // Any operating mode other than continuous or on/off makes construction fail.
                throw new NotSupportedException("Ce type de fonctionnement du moteur n'est pas supporté.");
            }

        }


        #region Getter

        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge { get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; } }
        public double[,] Matrice_Performances { get { return m_Matrice_Performances; } }
        public double Pgaz_Cons_LR { get { return m_Pgaz_Cons_LR; } }
        public double Paux_LR { get { return m_Paux_LR; } }
        public E_Fonctionnement_Moteur Fonctionnement_Moteur { get { return m_Fonctionnement_Moteur; } }
        public double LRcontmin { get { return m_LRcontmin; } set { m_LRcontmin = value; } }
        public double CCP_LRcontmin { get { return m_CCP_LRcontmin; } set { m_CCP_LRcontmin = value; } }
        public double Deq { get { return m_Deq; } set { m_Deq = value; } }
        public double Dfou0 { get { return m_Dfou0; } set { m_Dfou0 = value; } }
        public double Taux { get { return m_Taux; } set { m_Taux = value; } }
        public double Pabs_Nom { get { return m_Pabs_Nom; } set { m_Pabs_Nom = value; } }
        public double Pfou_LR { get { return m_Pfou_LR; } }
        public double Pfou_pc { get { return m_Pfou_pc; } set { m_Pfou_pc = value; } }

        #endregion

        /// <summary>
        /// Takes the input matrices and scalars; the matrices are assigned by reference.
        /// </summary>
        void Copy(COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz)
        {
            m_Matrice_Puissance_Auxi_Pleine_Charge = aGenerateur_Thermodynamique_Moteur_Gaz.Matrice_Puissance_Auxi_Pleine_Charge;
            m_Matrice_Puissance_Absorbee_Pleine_Charge = aGenerateur_Thermodynamique_Moteur_Gaz.Matrice_Puissance_Absorbee_Pleine_Charge;
            m_Matrice_Performances = aGenerateur_Thermodynamique_Moteur_Gaz.Matrice_Performances;
            m_Val_Theta_Aval = aGenerateur_Thermodynamique_Moteur_Gaz.Val_Temp_Aval;
            m_CCP_LRcontmin = aGenerateur_Thermodynamique_Moteur_Gaz.CCP_LRcontmin;
            m_LRcontmin = aGenerateur_Thermodynamique_Moteur_Gaz.LRcontmin;
            m_Deq = aGenerateur_Thermodynamique_Moteur_Gaz.Deq;
            m_Dfou0 = aGenerateur_Thermodynamique_Moteur_Gaz.Dfou0;
            m_Fonctionnement_Moteur = aGenerateur_Thermodynamique_Moteur_Gaz.Fonct_Moteur;
            m_Paux0 = aGenerateur_Thermodynamique_Moteur_Gaz.Paux0;
            // Auxiliary power starts at its zero-load value until the first part-load calculation
            // replaces it.
            m_Paux = m_Paux0;
            m_Pabs_Nom = aGenerateur_Thermodynamique_Moteur_Gaz.Pabs_Nom;
            m_Pn_Gen = aGenerateur_Thermodynamique_Moteur_Gaz.Pn_Gen;
        }
        #region Calculs



        /// <summary>
        /// Hook where subclasses must set m_Pfou_pc (and m_Pfou_pc_Brut) before the part-load step
        /// reads them.
        /// </summary>
        protected virtual void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {

        }

        protected virtual void Calcul_Rejet() { }

        internal virtual void Calcul_Rat_Fonct_ECS() { }

        protected override void COMETH_Generateur_OnNewHour(object sender, System.EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);

        }

        /// <summary>
        /// Bilinear interpolation of full-load efficiency between the two downstream and two
        /// upstream temperature points; the stored indices are one-based, hence the -1. With
        /// CTheta_Av = 0.25 and CTheta_Am = 0.5 the four weights are 0.375, 0.375, 0.125 and 0.125,
        /// summing to 1.
        /// </summary>
        private void Calcul_Performance_Pleine_Charge()
        {

            double lCtheta_amont1 = 1 - m_CTheta_Av;
            double lCtheta_amont2 = 1 - m_CTheta_Am;

            m_GUE_pc = lCtheta_amont1 * lCtheta_amont2 * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                         + lCtheta_amont1 * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                         + m_CTheta_Av * lCtheta_amont2 * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                         + m_CTheta_Av * m_CTheta_Am * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];

        }


        /// <summary>
        /// Same bilinear interpolation as the efficiency, applied to the full-load gas power
        /// matrix.
        /// </summary>
        private void Calcul_Puissance_Absorbee_Pleine_Charge()
        {

            double lCtheta_amont1 = 1 - m_CTheta_Av;
            double lCtheta_amont2 = 1 - m_CTheta_Am;

            m_Pgaz_pc = lCtheta_amont1 * lCtheta_amont2 * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                         + lCtheta_amont1 * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                         + m_CTheta_Av * lCtheta_amont2 * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                         + m_CTheta_Av * m_CTheta_Am * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];

        }


        /// <summary>
        /// Same interpolation on the auxiliary matrix; the result is only the external part, the
        /// internal part being added in Calcul_Puissance_Auxiliaire_Charge_Partielle.
        /// </summary>
        private void Calcul_Puissance_Auxiliaire_Pleine_Charge()
        {
            double lCtheta_amont1 = 1 - m_CTheta_Av;
            double lCtheta_amont2 = 1 - m_CTheta_Am;

            m_Paux_uext = lCtheta_amont1 * lCtheta_amont2 * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                         + lCtheta_amont1 * m_CTheta_Am * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                         + m_CTheta_Av * lCtheta_amont2 * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                         + m_CTheta_Av * m_CTheta_Am * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }


        /// <summary>
        /// At full load gas equals output over full-load efficiency. Between LRcontmin and 1 the
        /// engine modulates, and efficiency is multiplied by a factor running linearly from 1 at LR
        /// = 1 to CCP_LRcontmin at LR = LRcontmin. Below LRcontmin it cycles between off and
        /// LRcontmin.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu(double aRat_puiDispo)
        {
            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            if (m_LR == 1)
            {
                m_Pgaz_LR = m_Pfou_LR / m_GUE_pc;
                m_Pgaz_ma_LR = 0;
            }
            else
            {
                if (m_LR >= LRcontmin)

                {

                    // Ccp_LR reduces to 1 + (CCP_LRcontmin - 1)(1 - LR)/(1 - LRcontmin); with
                    // LRcontmin 0.3, CCP_LRcontmin 0.9 and LR 0.65 that gives 1 - 0.1·0.35/0.7 =
                    // 0.95.
                    m_Acont = m_GUE_pc * (CCP_LRcontmin - 1) / (1 - LRcontmin);
                    m_Ccp_LR = 1 + m_Acont * (1 - m_LR) / m_GUE_pc;

                    m_Pgaz_LR = m_Pfou_LR / (m_Ccp_LR * m_GUE_pc);
                    m_Pgaz_ma_LR = 0;
                }
                else
                {
                    // Gas power while running at the minimum continuous load, scaled by the
                    // running fraction m_LR_cycl.
                    m_Pgaz_LRcontmin = m_Pfou_pc * LRcontmin / (m_GUE_pc * CCP_LRcontmin);
                    m_Pgaz_LR = m_Pgaz_LRcontmin * m_LR_cycl;
                    // Cycle duration is shortest at m_LR_cycl = 0.5 (4·Dfou0), so start-up losses
                    // Pgaz_LRcontmin·Deq/Tcyc peak at half cycling.
                    m_Tcyc = Dfou0 / (m_LR_cycl * (1 - m_LR_cycl));
                    m_Pgaz_ma_LR = m_Pgaz_LRcontmin * Deq / m_Tcyc;
                }
            }
            // Consumed gas includes start-up losses, so m_GUE_LR is the effective efficiency of
            // the step.
            m_Pgaz_Cons_LR = m_Pgaz_ma_LR + m_Pgaz_LR;
            m_GUE_LR = m_Pfou_LR / m_Pgaz_Cons_LR;

            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        }

        /// <summary>
        /// On/off mode always uses the cycling formula, whatever the load ratio, with m_LR_cycl =
        /// LR / LRcontmin as running fraction.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret(double aRat_puiDispo = 1)
        {

            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            m_Pgaz_LRcontmin = m_Pfou_pc * LRcontmin / (m_GUE_pc * CCP_LRcontmin);
            m_Pgaz_LR = m_Pgaz_LRcontmin * m_LR_cycl;

            m_Tcyc = Dfou0 / (m_LR_cycl * (1 - m_LR_cycl));

            m_Pgaz_ma_LR = m_Pgaz_LRcontmin * Deq / m_Tcyc;
            m_Pgaz_Cons_LR = m_Pgaz_ma_LR + m_Pgaz_LR;
            m_GUE_LR = m_Pfou_LR / m_Pgaz_Cons_LR;

            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        }


        #endregion

        /// <summary>
        /// Sets the load ratio against the available capacity aRat_puiDispo·m_Pfou_pc, then runs
        /// the chosen part-load model. It runs only when both capacity and request are non-zero;
        /// otherwise only auxiliaries are computed.
        /// </summary>
        protected virtual void Calcul_Performance_Charge_Partielle(double aRat_puiDispo = 1)
        {

            // No full-load capacity means no load ratio and no maximum power, avoiding a division
            // by zero.
            if (m_Pfou_pc == 0)
            {
                m_Taux_Charge = 0;
                m_Pmax = 0;
            }
            else
            {
                m_Taux_Charge = m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc);
                m_Pmax = aRat_puiDispo * m_Pfou_pc;
            }


            if (m_Pfou_pc != 0 && Qreqact != 0)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            }
            else
            {
                Calcul_Performance_Charge_Nulle(aRat_puiDispo);
            }
        }



        /// <summary>
        /// Calcul de la performance pour une charge nulle
        /// </summary>
        /// <param name="aRat_puiDispo">Ratio de puissance disponible</param>
        private
             void Calcul_Performance_Charge_Nulle(double aRat_puiDispo)
        {
            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        }

        /// <summary>
        /// Calcul de la puissance aux en charge partielle
        /// </summary>
        /// <param name="aRat_puiDispo">Ratio de puissance disponible</param>
        private void Calcul_Puissance_Auxiliaire_Charge_Partielle(double aRat_puiDispo)
        {
            m_Paux_pc = m_Paux_uext + m_Paux_uint;

            m_Paux = aRat_puiDispo * Math.Min(m_Paux_pc, m_Paux0 + (m_Paux_pc - m_Paux0) * m_LR / m_LRcontmin);
        }

        /// <summary>
        /// Turns per-unit step results into generator totals by multiplying by Data.Rdim; the load
        /// ratio here ignores aRat_puiDispo, unlike in the part-load step.
        /// </summary>
        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {

            if (m_Pfou_pc == 0) m_Taux_Charge = 0;
            else m_Taux_Charge = m_Pfou_LR / m_Pfou_pc;

            bd = this.Data.Rdim * m_Paux;
            m_Q_fou = this.Data.Rdim * m_Pfou_LR;
            m_Q_rest = this.Data.Rdim * (Qreqact - m_Pfou_LR);
            m_Q_cons = this.Data.Rdim * m_Pgaz_Cons_LR;
            // Zero consumption gives zero effective efficiency instead of a division by zero.
            if (m_Q_cons == 0) m_Eta_eff = 0;
            else m_Eta_eff = m_Q_fou / m_Q_cons;
            m_Pmax = m_Pfou_pc;
            // Rejection is taken as consumed gas plus supplied heat.
            m_Phi_Rejet = (m_Pgaz_Cons_LR + m_Pfou_LR) * this.Data.Rdim;
            Calcul_Rat_Fonct_ECS();
        }



        /// <summary>
        /// Order matters: the interpolation coefficients feed every matrix read, the full-load
        /// output must exist before part-load, and the rejection hook comes last.
        /// </summary>
        internal void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo = 1)
        {


            Qreqact = aQreq / this.Data.Rdim;


            Calcul_Theta_Amont();

            Calcul_Theta_Aval(aTheta_aval);

            Calcul_Coefficients_interpolation(aTheta_aval);

            //Calcul performance pleine charge

            Calcul_Performance_Pleine_Charge();

            // Puissance absorbé pleine charge

            Calcul_Puissance_Absorbee_Pleine_Charge();

            //Puissance auxilliare pleine charge

            Calcul_Puissance_Auxiliaire_Pleine_Charge();

            //Puissance fournie pleine charge

            Calcul_Puissance_Fournie_Pleine_Charge(aQreq, aTheta_aval, aRat_puiDispo);


            //Calcul charge partielle

            Calcul_Performance_Charge_Partielle(aRat_puiDispo);

            Calcul_Rejet();

        }

        /// <summary>
        /// Clears per-step results so a step that skips part-load does not reuse the previous
        /// step's values.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Pfou_LR = 0;
            m_LR = 0;
            m_Pfou_pc = 0;
            Qreqact = 0;
            m_Pgaz_LR = 0;
            m_Pgaz_Cons_LR = 0;
            m_Phi_Rejet = 0;
        }

        /// <summary>
        /// Supplied power is the request capped at available capacity. The load ratio is taken
        /// against the gross full-load output.
        /// </summary>
        void Init_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo)
        {
            m_Pfou_LR = Math.Min(Qreqact, aRat_puiDispo * m_Pfou_pc);
            m_LR = m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc_Brut);
            m_LR_cycl = m_LR / LRcontmin;
        }
    }
}
