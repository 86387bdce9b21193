/*
 * Computes the operating figures of a single gas-fired thermodynamic generator that also carries
 * ECS settings, using temperature-indexed performance tables and a requested heat load.
 * Calcul_Differencie drives each step in turn. It divides the request by Data.Rdim into Qreqact
 * and lets the base class locate the temperatures and interpolation coefficients. It then
 * interpolates full-load efficiency, gas power and auxiliary power, and calls virtual hooks around
 * a partial-load step that is chosen once, in the constructor, from the engine's operating mode.
 * Calcul_Final_Donnees_Sortie multiplies the per-unit results back by Rdim, so it must run after
 * Calcul_Differencie.
 */
using System;
using System.Linq;

using RE2020.Extensions;

using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;

using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT
{
    /// <summary>
    /// Abstract: the full-load delivered power, the rejection and the ECS ratio are left to
    /// overrides of the empty virtual hooks, while this class supplies the interpolation and
    /// part-load arithmetic they feed.
    /// </summary>
    internal abstract class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste : COMETH_Generateur_Thermodynamique_MonoPoste
    {

        public Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_MonoPoste;

        public Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Production_Indirecte_ECS;

        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste m_Generateur_Thermo_MonoPoste;

        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS m_Production_Indirecte_ECS;

        private double m_Pertes;

        #region Attributs et proprietes

        protected double m_Pn_Gen;

        /// <summary>
        /// The three performance tables and the ECS table are indexed [downstream temperature
        /// index, upstream temperature index], and the interpolation methods read them with the
        /// base class's 1-based indices minus one.
        /// </summary>
        protected double[,] m_Matrice_Puissance_Auxi_Pleine_Charge;

        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;

        protected double[,] m_Matrice_Performances;

        public double[,] m_Matrice_Eff_ECS;

        // Donnees issues de la partie eau

        public double m_Eff_ECS_pivot;

        protected E_Type_Lim_T m_Type_Lim_T;

        protected E_Fonctionnement_Moteur m_Fonctionnement_Moteur;

        // Declaration de toutes les grandeurs utilisées


        protected double m_LRcontmin;

        /// <summary>
        /// Load-correction coefficient at LRcontmin; in continuous mode the coefficient moves
        /// linearly from this value at LRcontmin to 1 at full load.
        /// </summary>
        protected double m_CCP_LRcontmin;

        /// <summary>
        /// Deq and Dfou0 feed only the cycling formulas: Dfou0 sets the cycle period and Deq sets
        /// the extra start-up gas per cycle.
        /// </summary>
        protected double m_Deq;

        protected double m_Dfou0;

        protected double m_Taux;

        protected double m_Pabs_Nom;

        /// <summary>
        /// Auxiliary power at zero load; the part-load auxiliary ramp starts from this value.
        /// </summary>
        public double m_Paux0;

        public double m_Taval_ecs_nom;
        public double m_Tecs_max;
        public double m_Ppompe_ECS;




        protected double m_GUE_pc;

        protected double m_GUE_LR;

        protected double m_Pgaz_Cons_LR;

        protected double m_Pgaz_LR;

        protected double m_Pgaz_LRcontmin;

        protected double m_Pgazma;

        protected double m_Tcyc;

        protected double m_Acont;

        /// <summary>
        /// Set once in the constructor to the continuous or the on/off part-load method;
        /// Calcul_Performance_Charge_Partielle calls it only when the load is non-zero.
        /// </summary>
        private D_Calcul_Performance_Charge_Non_Nulle_Partielle m_Calcul_Performance_Charge_Non_Nulle_Partielle;

        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste m_Poste_Utilise_En_Dernier = null;

        public int m_Is_Reversible = 0;

        protected double m_Pgaz_pc = 0;

        protected double m_Pfou_pc_Brut = 0;

        protected double m_Pfou_pc = 0;

        protected double m_Paux_pc = 0;

        protected double m_Paux_uext = 0;

        protected double m_Paux_uint = 0;

        protected double m_Pfou_LR = 0;

        /// <summary>
        /// Load ratio: delivered power over the available gross full-load power, m_Pfou_pc_Brut
        /// scaled by the availability ratio.
        /// </summary>
        protected double m_LR = 0;

        /// <summary>
        /// Load expressed as a fraction of LRcontmin; below the threshold it serves as the fraction
        /// of time the engine runs.
        /// </summary>
        protected double m_LR_cycl = 0;

        protected double m_Ccp_LR = 0;

        protected double m_Ccp_LRcontmin = 0;

        protected double m_Paux_LR = 0;

        protected double m_Pgaz_ma_LR = 0;

        #endregion

        #region Constructor

        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService,
                                                                               COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
                                                                               int aPos_Gen,
                                                                               int aId_raccord_gnr)
                              : base(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService,
                                     aData_Sortie_Generateur,
                                     aPos_Gen,
                                     aId_raccord_gnr)
        {

            // Must run before the mode test below, because Copy is what sets
            // m_Fonctionnement_Moteur.
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoService);

            if (m_Fonctionnement_Moteur == E_Fonctionnement_Moteur.Continu)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu;
            }
            else if (m_Fonctionnement_Moteur == E_Fonctionnement_Moteur.Cycle_Marche_Arret)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret;
            }
            else
            {
                // Any mode other than continuous or on/off stops construction, so the delegate is
                // never left null.
                throw new NotSupportedException($"Ce type de fonctionnement du moteur n'est pas supporté.");
            }

        }
        #endregion

        #region Accesseurs

        public double Taval_ecs_nom
        {
            get
            {
                return m_Taval_ecs_nom;
            }
        }

        public double Tecs_max
        {
            get
            {
                return m_Tecs_max;
            }
        }

        public double Ppompe_ECS
        {
            get
            {
                return m_Ppompe_ECS;
            }
        }



        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge
        {
            get
            {
                return m_Matrice_Puissance_Absorbee_Pleine_Charge;
            }
        }

        public double[,] Matrice_Performances
        {
            get
            {
                return m_Matrice_Performances;
            }
        }

        public double[,] Matrice_Eff_ECS
        {
            get
            {
                return m_Matrice_Eff_ECS;
            }
        }


        public double Pgaz_Cons_LR
        {
            get
            {
                return m_Pgaz_Cons_LR;
            }
        }

        public double Paux_LR
        {
            get
            {
                return m_Paux_LR;
            }
        }

        public E_Fonctionnement_Moteur Fonctionnement_Moteur
        {
            get
            {
                return m_Fonctionnement_Moteur;
            }
        }

        public double LRcontmin
        {
            set
            {
                m_LRcontmin = value;
            }
            get
            {
                return m_LRcontmin;
            }
        }

        public double CCP_LRcontmin
        {
            set
            {
                m_CCP_LRcontmin = value;
            }
            get
            {
                return m_CCP_LRcontmin;
            }
        }

        public double Deq
        {
            set
            {
                m_Deq = value;
            }
            get
            {
                return m_Deq;
            }
        }

        public double Dfou0
        {
            set
            {
                m_Dfou0 = value;
            }
            get
            {
                return m_Dfou0;
            }
        }

        public double Taux
        {
            set
            {
                m_Taux = value;
            }
            get
            {
                return m_Taux;
            }
        }


        public double Eff_ECS_pivot
        {
            set
            {
                m_Eff_ECS_pivot = value;
            }
            get
            {
                return m_Eff_ECS_pivot;
            }
        }

        public double Pabs_Nom
        {
            set
            {
                m_Pabs_Nom = value;
            }
            get
            {
                return m_Pabs_Nom;
            }
        }

        public double Pfou_LR
        {
            get
            {
                return m_Pfou_LR;
            }
        }

        public double Pfou_pc
        {
            set
            {
                m_Pfou_pc = value;
            }
            get
            {
                return m_Pfou_pc;
            }
        }

        /// <summary>
        /// Demand per unit, that is the requested heat divided by Data.Rdim; for example a request
        /// of 30 with Rdim 2 gives 15.
        /// </summary>
        internal double Qreqact { get; private set; }

        #endregion

        #region Methodes

        /// <summary>
        /// Arrays are reference types, so the matrices are shared with the input data object rather
        /// than copied, and a change to one is seen by both.
        /// </summary>
        private void Copy(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS)
        {
            m_Matrice_Puissance_Auxi_Pleine_Charge = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Puissance_Auxi_Pleine_Charge;
            m_Matrice_Puissance_Absorbee_Pleine_Charge = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Puissance_Absorbee_Pleine_Charge;
            m_Matrice_Performances = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Performances;
            m_Matrice_Eff_ECS = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Eff_ECS;


            m_Tecs_max = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Tecs_max;
            m_Taval_ecs_nom = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Taval_ecs_nom;
            m_Ppompe_ECS = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Ppompe_ECS;

            m_Eff_ECS_pivot = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Eff_ECS_pivot;

            m_Val_Theta_Aval = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Aval;
            m_Val_Theta_Amont = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Amont;

            m_CCP_LRcontmin = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.CCP_LRcontmin;
            m_LRcontmin = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.LRcontmin;
            m_Deq = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Deq;
            m_Dfou0 = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Dfou0;
            m_Fonctionnement_Moteur = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Fonct_Moteur;
            m_Paux0 = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Paux0;
            // Auxiliary power starts at its zero-load value until the first part-load calculation
            // overwrites it.
            m_Paux = m_Paux0;
            m_Pabs_Nom = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Pabs_Nom;
            m_Pn_Gen = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Pn_Gen;
        }

        /// <summary>
        /// Empty in this class. It receives the raw request aQreq, not the Rdim-scaled Qreqact, and
        /// the part-load step that follows reads m_Pfou_pc and m_Pfou_pc_Brut.
        /// </summary>
        protected virtual void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq,
                                                                      double aTheta_aval,
                                                                      double aRat_puiDispo)
        {

        }

        /// <summary>
        /// Empty hook called last in Calcul_Differencie, after the part-load figures are known.
        /// </summary>
        protected virtual void Calcul_Rejet()
        {

        }

        /// <summary>
        /// Empty hook called at the end of Calcul_Final_Donnees_Sortie, once the output quantities
        /// are set.
        /// </summary>
        internal virtual void Calcul_Rat_Fonct_ECS()
        {

        }

        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);
        }

        private void Calcul_Performance_Pleine_Charge()
        {
            double lDiff_Av = 1 - m_CTheta_Av;
            double lDiff_Am = 1 - m_CTheta_Am;

            // Bilinear interpolation between the four surrounding table cells, with weights that
            // sum to 1. For example, with CTheta_Av 0.25 and CTheta_Am 0.5 the weights are 0.375,
            // 0.375, 0.125 and 0.125, so corner values 1.0, 1.2, 1.4 and 1.6 give 1.2. The checked
            // context affects only the integer index subtractions.
            m_GUE_pc = checked((lDiff_Av) * (lDiff_Am) * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                             + (lDiff_Av) * (m_CTheta_Am) * m_Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                             + (m_CTheta_Av) * (lDiff_Am) * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                             + (m_CTheta_Av) * (m_CTheta_Am) * m_Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1]);

        }

        private void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            double lDiff_Av = 1 - m_CTheta_Av;
            double lDiff_Am = 1 - m_CTheta_Am;
            // Same weighting as the full-load efficiency, applied to the absorbed gas power table.
            m_Pgaz_pc = checked((lDiff_Av) * (lDiff_Am) * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                              + (lDiff_Av) * (m_CTheta_Am) * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                              + (m_CTheta_Av) * (lDiff_Am) * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                              + (m_CTheta_Av) * (m_CTheta_Am) * m_Matrice_Puissance_Absorbee_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1]);
        }

        private void Calcul_Puissance_Auxiliaire_Pleine_Charge()
        {
            double lDiff_Av = 1 - m_CTheta_Av;
            double lDiff_Am = 1 - m_CTheta_Am;

            // Gives only the external part of full-load auxiliary power;
            // Calcul_Puissance_Auxiliaire_Charge_Partielle adds m_Paux_uint to it.
            m_Paux_uext = checked((lDiff_Av) * (lDiff_Am) * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1]
                                    + (lDiff_Av) * (m_CTheta_Am) * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1]
                                    + (m_CTheta_Av) * (lDiff_Am) * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1]
                                    + (m_CTheta_Av) * (m_CTheta_Am) * m_Matrice_Puissance_Auxi_Pleine_Charge[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1]);
        }

        /// <summary>
        /// Continuous mode takes one of three branches: exactly full load, a corrected efficiency
        /// down to LRcontmin, and on/off cycling at LRcontmin below it.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu(double aRat_puiDispo)
        {

            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            if (m_LR == 1)
            {
                m_Pgaz_LR = m_Pfou_LR / m_GUE_pc;
                m_Pgaz_ma_LR = 0;
            }
            else if (m_LR >= LRcontmin)
            {
                // The correction reduces to Ccp = 1 + (CCP_LRcontmin - 1)(1 - LR)/(1 - LRcontmin).
                // With LRcontmin 0.3, CCP 1.1 and LR 0.65, Ccp is 1 + 0.1 × 0.35/0.7 = 1.05, so
                // gas power is the delivered power divided by 1.05 × GUE_pc.
                m_Acont = m_GUE_pc * ((CCP_LRcontmin) - 1) / (1 - LRcontmin);
                m_Ccp_LR = 1 + (m_Acont) * (1 - m_LR) / m_GUE_pc;
                m_Pgaz_LR = m_Pfou_LR / ((m_Ccp_LR) * m_GUE_pc);
                m_Pgaz_ma_LR = 0;
            }
            else
            {
                // Below the threshold the engine is treated as running at LRcontmin for a fraction
                // LR_cycl of the time. The cycle period is Dfou0/(x(1-x)), so with x 0.5 and Dfou0
                // 0.1 the period is 0.4, and with Deq 0.02 start-up gas is 0.05 × Pgaz_LRcontmin.
                m_Pgaz_LRcontmin = m_Pfou_pc * LRcontmin / (m_GUE_pc * CCP_LRcontmin);
                m_Pgaz_LR = m_Pgaz_LRcontmin * m_LR_cycl;
                m_Tcyc = Dfou0 / (m_LR_cycl * (1 - m_LR_cycl));
                m_Pgaz_ma_LR = m_Pgaz_LRcontmin * Deq / m_Tcyc;
            }

            // Total gas includes start-up losses, and GUE_LR is the delivered power over that
            // total.
            m_Pgaz_Cons_LR = m_Pgaz_ma_LR + m_Pgaz_LR;
            m_GUE_LR = m_Pfou_LR / m_Pgaz_Cons_LR;

            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);

        }

        /// <summary>
        /// On/off mode applies the cycling formulas at every non-zero load, with no continuous
        /// branch.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret(double aRat_puiDispo = 1.0)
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


        /// <summary>
        /// Clears the per-call results. Calcul_Performance_Charge_Nulle then sees LR 0 unless a
        /// later calculation has set it.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Pfou_LR = 0;

            m_LR = 0;

            m_Pfou_pc = 0;

            Qreqact = 0.0;

            m_Pgaz_LR = 0.0;

            m_Pgaz_Cons_LR = 0.0;

            m_Phi_Rejet = 0.0;
        }

        private void Init_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo)
        {
            // Delivered power is the smaller of the demand and the available full-load power, so
            // an unmet demand is left for Q_rest.
            m_Pfou_LR = Math.Min(Qreqact, aRat_puiDispo * m_Pfou_pc);

            // The denominator is the gross full-load power, whereas the cap above uses m_Pfou_pc,
            // so LR can differ from m_Pfou_LR/m_Pfou_pc.
            m_LR = m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc_Brut);

            m_LR_cycl = m_LR / LRcontmin;
        }

        /// <summary>
        /// With no load, only the auxiliary power is updated, using the m_LR value that is current
        /// at that point.
        /// </summary>
        private void Calcul_Performance_Charge_Nulle(double aRat_puiDispo)
        {

            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        }

        private void Calcul_Puissance_Auxiliaire_Charge_Partielle(double aRat_puiDispo)
        {
            m_Paux_pc = m_Paux_uext + m_Paux_uint;

            // Auxiliary power ramps linearly from Paux0 at zero load to Paux_pc at LRcontmin and
            // then stays at Paux_pc. For example, Paux0 10, Paux_pc 50, LRcontmin 0.4 and LR 0.2
            // give 10 + 40 × 0.5 = 30, which is then scaled by the availability ratio.
            m_Paux = aRat_puiDispo * Math.Min(m_Paux_pc, m_Paux0 + (m_Paux_pc - m_Paux0) * m_LR / m_LRcontmin);
        }

        /// <summary>
        /// The load rate and Pmax set here include the availability ratio;
        /// Calcul_Final_Donnees_Sortie later overwrites both without it.
        /// </summary>
        protected virtual void Calcul_Performance_Charge_Partielle(double aRat_puiDispo = 1.0)
        {
            if (m_Pfou_pc == 0.0)
            {
                m_Taux_Charge = 0.0;
                m_Pmax = 0.0;
            }
            else
            {
                m_Taux_Charge = m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc);
                m_Pmax = aRat_puiDispo * m_Pfou_pc;
            }

            // The part-load delegate runs only when there is both capacity and demand, which keeps
            // it clear of a zero delivered power.
            if (m_Pfou_pc != 0.0 && Qreqact != 0.0)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            }
            else
            {
                Calcul_Performance_Charge_Nulle(aRat_puiDispo);
            }

        }

        /// <summary>
        /// Per-unit results are turned into totals by multiplying by Data.Rdim. Efficiency is
        /// guarded against zero consumption, and the rejection term is min(0, consumed - delivered)
        /// × Rdim, so it is zero or negative.
        /// </summary>
        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            //Taux_Charge
            if (m_Pfou_pc == 0.0)
                m_Taux_Charge = 0.0;
            else
                m_Taux_Charge = m_Pfou_LR / m_Pfou_pc;

            //Q_fou 
            m_Q_fou = this.Data.Rdim * m_Pfou_LR;
            // Unmet demand: the per-unit request minus the delivered power, scaled back up.
            m_Q_rest = this.Data.Rdim * (Qreqact - m_Pfou_LR);
            m_Q_cons = this.Data.Rdim * m_Pgaz_Cons_LR;
            // Set to zero rather than divided when nothing is consumed.
            m_Eta_eff = m_Q_cons == 0.0 ? 0.0 : m_Q_fou / m_Q_cons;

            //Pmax
            m_Pmax = m_Pfou_pc;

            //bd 
            bd = this.Data.Rdim * m_Paux;

            //Qrejete
            m_Phi_Rejet = Math.Min(0, m_Pgaz_Cons_LR - m_Pfou_LR) * this.Data.Rdim;

            // The ECS ratio hook runs last, so an override can read all the outputs computed
            // above.
            Calcul_Rat_Fonct_ECS();
        }

        /// <summary>
        /// The steps must run in this order: the temperatures and coefficients feed the three
        /// interpolations, those feed the delivered-power hook, and all of them feed the part-load
        /// step.
        /// </summary>
        internal void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo = 1.0)
        {
            // The Rdim division makes every later calculation per unit; the outputs are multiplied
            // back by Rdim in Calcul_Final_Donnees_Sortie.
            Qreqact = aQreq / this.Data.Rdim;    //The reduction coefficient is taken into consideration in the input requirement

            //Les temperatures sont 0 non comprises
            Calcul_Theta_Amont();

            Calcul_Theta_Aval(aTheta_aval);

            // Sets the table indices and the CTheta weights that the three full-load
            // interpolations read.
            Calcul_Coefficients_interpolation(aTheta_aval);

            //Calcul performances pleine charge
            Calcul_Performance_Pleine_Charge();

            //Calcul puissances absorbees pleine charge
            Calcul_Puissance_Absorbee_Pleine_Charge();

            //Calcul puissances auxiliaires pleine charge
            Calcul_Puissance_Auxiliaire_Pleine_Charge();

            // Runs after the interpolations so that an override can use GUE_pc, Pgaz_pc and
            // Paux_uext.
            Calcul_Puissance_Fournie_Pleine_Charge(aQreq, aTheta_aval, aRat_puiDispo);

            // Uses the overrides' full-load delivered power together with Qreqact to pick between
            // the zero-load and the non-zero-load calculation.
            Calcul_Performance_Charge_Partielle(aRat_puiDispo);

            // Runs last, after the consumed and delivered powers are known.
            Calcul_Rejet();

        }
        #endregion

        #region Delegate

        /// <summary>
        /// The shared signature of the continuous and the on/off part-load methods, so the
        /// constructor can bind either one to the same field.
        /// </summary>
        private delegate void D_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo);

        #endregion
    }
}
