/*
 * Models an electric heat-pump-type generator serving a single use and computes its absorbed power
 * for one call from full-load and part-load performance. Calcul_Differencie is the entry point. It
 * turns the request into a per-unit power by dividing by Data.Rdim, then runs the full-load
 * temperatures and interpolation, the subclass full-load absorbed and supplied powers, the
 * part-load step and the heat reject, in that order. The part-load formula is fixed once in the
 * constructor through a delegate chosen from the compressor mode. Calcul_Final_Donnees_Sortie
 * multiplies the per-unit results by Data.Rdim again, and Init_Variables clears the per-call
 * fields between calls.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT
{
    internal abstract class COMETH_Generateur_Thermodynamique_Elec_MonoPoste : COMETH_Generateur_Thermodynamique_MonoPoste
    {
        protected double m_Pn_Gen;
        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;
        protected double[,] m_Matrice_Performances;
        protected E_Type_Lim_T m_Type_Lim_T;
        protected E_Fonctionnement_Compresseur m_Fonctionnement_Compresseur;

        protected double m_LRcontmin;
        protected double m_CCP_LRcontmin;
        protected double m_Deq;
        protected double m_Dfou0;
        protected double m_Waux_0;
        protected double m_Pabs_Nom;

        /// <summary>
        /// Per-call intermediate powers shared across the calculation steps. This class only reads
        /// m_Pabs_pc and m_Pfou_pc_brut, so they must hold this call's full-load values before the
        /// part-load step runs.
        /// </summary>
        protected double m_Pabs_pc = 0;
        protected double m_Pfou_pc = 0;
        protected double m_Pfou_pc_brut = 0;
        protected double m_Pfou_pc_lim = 0;
        protected double m_Pcomp_pc = 0;
        protected double m_Pfou_LR = 0;
        protected double m_LR = 0;
        protected double m_Ccp = 0;
        protected double m_Pcomp_LR = 0;
        protected double m_Pcomp_LRcontmin = 0;
        protected double m_Pcons = 0;
        protected double m_Pcompma_LR = 0;
        protected double m_LR_cycl = 0;
        protected double m_CCP_LRcontmin_net = 0;
        protected double m_COP_LR_net = 0;
        protected double m_Pabs_LR = 0;
        protected double m_COP_pc = 0, m_COP_pc_net = 0;

        protected abstract void Calcul_Performance_Pleine_Charge_Final();

        protected abstract void Calcul_Puissance_Absorbee_Pleine_Charge();
        protected abstract void Calcul_Puissance_Fournie_Pleine_Charge(double aTheta_aval, double aRat_puiDispo);

        private delegate void D_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo);

        /// <summary>
        /// Holds either the continuous or the on/off part-load method, chosen once in the
        /// constructor from m_Fonctionnement_Compresseur.
        /// </summary>
        private D_Calcul_Performance_Charge_Non_Nulle_Partielle Calcul_Performance_Charge_Non_Nulle_Partielle;

        protected COMETH_Generateur_Thermodynamique_Elec_MonoPoste(COMETH_Data_Generateur_Thermodynamique_Elec_MonoPoste aGenerateur_Thermodynamique_Algo_RT, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr) : base(aGenerateur_Thermodynamique_Algo_RT, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            // Copy must run first, because it sets m_Waux_0 and the compressor mode that the next
            // lines read.
            Copy(aGenerateur_Thermodynamique_Algo_RT);
            m_Paux = m_Waux_0;

            if (m_Fonctionnement_Compresseur == E_Fonctionnement_Compresseur.Mode_Continu)
                Calcul_Performance_Charge_Non_Nulle_Partielle = new D_Calcul_Performance_Charge_Non_Nulle_Partielle(Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu);
            else if (m_Fonctionnement_Compresseur == E_Fonctionnement_Compresseur.Mode_Cycle_Marche_Arret)
                Calcul_Performance_Charge_Non_Nulle_Partielle = new D_Calcul_Performance_Charge_Non_Nulle_Partielle(Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret);
            else
                throw new NotSupportedException("Ce type de fonctionnement du compresseur n'est pas supporté.");
        }

        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge { get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; } }

        public double[,] Matrice_Performances { get { return m_Matrice_Performances; } }

        public E_Type_Lim_T Type_Lim_T { get { return m_Type_Lim_T; } }

        public E_Fonctionnement_Compresseur Fonctionnement_Compresseur { get { return m_Fonctionnement_Compresseur; } set { m_Fonctionnement_Compresseur = value; } }

        public double LRcontmin { get { return m_LRcontmin; } set { m_LRcontmin = value; } }
        public double CCP_LRcontmin { get { return m_CCP_LRcontmin; } set { m_CCP_LRcontmin = value; } }
        public double Deq { get { return m_Deq; } set { m_Deq = value; } }
        public double Dfou0 { get { return m_Dfou0; } set { m_Dfou0 = value; } }
        public double Waux_0 { get { return m_Waux_0; } set { m_Waux_0 = value; } }
        public double Pabs_Nom { get { return m_Pabs_Nom; } set { m_Pabs_Nom = value; } }

        public double Pabs_LR { get { return m_Pabs_LR; } }

        public double Pfou_LR { get { return m_Pfou_LR; } }

        public double Pfou_pc_brut { get { return m_Pfou_pc_brut; } }

        public double Pfou_pc { get { return m_Pfou_pc; } }

        internal double Qreqact { get; private set; }
        public double COP_pc { get { return m_Ccp; } }

        void Copy(COMETH_Data_Generateur_Thermodynamique_Elec_MonoPoste aGenerateur_Thermodynamique_Algo_RT)
        {
            m_Matrice_Puissance_Absorbee_Pleine_Charge = aGenerateur_Thermodynamique_Algo_RT.Matrice_Puissance_Absorbee_Pleine_Charge;
            m_Matrice_Performances = aGenerateur_Thermodynamique_Algo_RT.Matrice_Performances;
            m_Type_Lim_T = aGenerateur_Thermodynamique_Algo_RT.Type_Lim_T;
            m_CCP_LRcontmin = aGenerateur_Thermodynamique_Algo_RT.CCP_LRcontmin;



            m_LRcontmin = aGenerateur_Thermodynamique_Algo_RT.LRcontmin;
            m_Deq = aGenerateur_Thermodynamique_Algo_RT.Deq;
            m_Dfou0 = aGenerateur_Thermodynamique_Algo_RT.Dfou0;
            m_Fonctionnement_Compresseur = aGenerateur_Thermodynamique_Algo_RT.Fonctionnement_Compresseur;
            m_Pabs_Nom = aGenerateur_Thermodynamique_Algo_RT.Pabs_Nom;

            // Auxiliary power is a fraction of the nominal absorbed power, so m_Pabs_Nom must be
            // assigned before this line; for example, Taux 0.02 and Pabs_Nom 10 give 0.2.
            m_Waux_0 = aGenerateur_Thermodynamique_Algo_RT.Taux * m_Pabs_Nom;
            m_Pn_Gen = aGenerateur_Thermodynamique_Algo_RT.Pn_Gen;
            m_Pmax = m_Pn_Gen;
        }

        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);
        }



        /// <summary>
        /// Upstream and downstream temperatures and the interpolation coefficients must exist
        /// before the subclass final step reads them.
        /// </summary>
        private void Calcul_Performance_Pleine_Charge(double aTheta_aval)
        {
            Calcul_Theta_Amont();
            Calcul_Theta_Aval(aTheta_aval);
            Calcul_Coefficients_interpolation(aTheta_aval);
            Calcul_Performance_Pleine_Charge_Final();
        }




        protected virtual void Calcul_Performance_Charge_Partielle(double aRat_puiDispo)
        {
            // The non-short-circuit & evaluates both sides; any zero full-load output or zero
            // request takes the path where only auxiliaries are charged.
            if (m_Pfou_pc != 0 & Qreqact != 0)
            {
                Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            }
            else
            {

                Calcul_Performance_Charge_Nulle(aRat_puiDispo);
            }
        }



        protected virtual void Calcul_Rejet() { }

        internal virtual void Calcul_Rat_Fonct_ECS() { }



        void Init_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo = 1)
        {
            // Compressor power at full load is the absorbed power minus auxiliaries, scaled by the
            // available-power ratio; for example, Pabs_pc 5, Paux 0.2 and ratio 1 give 4.8.
            m_Pcomp_pc = aRat_puiDispo * (m_Pabs_pc - m_Paux);
            // Supplied power is capped by the limited full-load output, while the load ratio is
            // taken against the raw output: Qreqact 3, Pfou_pc 6 and brut 8 give Pfou_LR 3 and LR
            // 0.375.
            m_Pfou_LR = Math.Min(Qreqact, m_Pfou_pc);
            m_LR = m_Pfou_LR / m_Pfou_pc_brut;
        }



        /// <summary>
        /// Above LRcontmin, the net COP is interpolated linearly from its full-load value at LR 1
        /// to COP times the net CCP at LRcontmin. Below LRcontmin, compressor power falls linearly
        /// from its value at LRcontmin and an on/off cycling loss is added.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu(double aRat_puiDispo = 1)
        {
            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            m_LR_cycl = m_LR / m_LRcontmin;
            m_COP_pc_net = m_Pfou_pc_brut / m_Pcomp_pc;
            // Converts the gross CCP to a net one by removing the auxiliary share. With Paux 0 and
            // ratio 1, Pcomp_pc equals Pabs_pc and the expression reduces to m_CCP_LRcontmin.
            m_CCP_LRcontmin_net = m_LRcontmin * m_Pcomp_pc * m_CCP_LRcontmin / (m_LRcontmin * aRat_puiDispo * m_Pabs_pc - m_CCP_LRcontmin * aRat_puiDispo * m_Paux);

            if (m_LR >= m_LRcontmin)
            {
                // The branch avoids dividing by 1 - LRcontmin when it is zero; for example,
                // LRcontmin 0.5, LR 0.75 and net CCP 1.2 give 1 + 0.2 × 0.25 / 0.5, so 1.1 ×
                // COP_pc_net.
                if (m_LRcontmin < 1)
                    m_COP_LR_net = m_COP_pc_net * (1 + (m_CCP_LRcontmin_net - 1) * ((1 - m_LR) / (1 - m_LRcontmin)));
                else
                    m_COP_LR_net = m_COP_pc_net * m_CCP_LRcontmin_net;
                m_Pcomp_LR = m_Pfou_LR / m_COP_LR_net;

                // There is no cycling loss while the compressor can modulate continuously.
                m_Pcompma_LR = 0;
            }
            else
            {
                m_Pcomp_LRcontmin = m_Pfou_pc_brut * m_LRcontmin / (m_COP_pc_net * m_CCP_LRcontmin_net);
                // This equals Pcomp_LRcontmin × LR / LRcontmin, so LR 0.25 with LRcontmin 0.5
                // gives half the power at LRcontmin.
                m_Pcomp_LR = m_Pcomp_LRcontmin * (1 - (m_LRcontmin - m_LR) / m_LRcontmin);
                // The cycling loss is zero at LR_cycl 0 and 1 and largest at 0.5, weighted by the
                // Deq / Dfou0 ratio.
                m_Pcompma_LR = m_Pcomp_LRcontmin * m_Deq * m_LR_cycl * (1 - m_LR_cycl) / m_Dfou0;
            }
            // Total absorbed power is compressor power plus scaled auxiliaries plus cycling loss.
            m_Pabs_LR = m_Pcomp_LR + aRat_puiDispo * m_Paux + m_Pcompma_LR;
        }

        /// <summary>
        /// Compressor power is proportional to LR, plus a loss LR(1 - LR): Pcomp_pc 4, LR 0.5 and
        /// Deq/Dfou0 0.1 give 2 + 0.1.
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret(double aRat_puiDispo = 1)
        {
            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            m_Pcomp_LR = m_Pcomp_pc * m_LR;
            m_Pcompma_LR = m_Pcomp_pc * m_Deq * m_LR * (1 - m_LR) / m_Dfou0;
            m_Pabs_LR = m_Pcomp_LR + aRat_puiDispo * m_Paux + m_Pcompma_LR;
        }

        /// <summary>
        /// Clears the per-call results, so a call that skips part of the calculation does not reuse
        /// the previous call's values.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Pcomp_pc = 0;
            m_Pfou_LR = 0;
            m_LR = 0;
            m_Pfou_pc = 0;
            m_Pabs_LR = 0;
            Qreqact = 0;
            m_Phi_Rejet = 0;
            m_Pcomp_LR = 0;
            m_Pcompma_LR = 0;
        }

        /// <summary>
        /// With zero load or zero availability, only auxiliaries run; m_Paux is restored to its
        /// nominal value first.
        /// </summary>
        private void Calcul_Performance_Charge_Nulle(double aRat_puiDispo)
        {
            m_Paux = m_Waux_0;
            m_Pabs_LR = aRat_puiDispo * m_Paux;
        }


        /// <summary>
        /// Load factor is supplied power over limited full-load output, and 0 when the generator
        /// can supply nothing. Energies are per-unit powers multiplied by Data.Rdim, and Q_rest is
        /// the unmet part of the request.
        /// </summary>
        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            if (m_Pfou_pc == 0)

                m_Taux_Charge = 0;
            else
                m_Taux_Charge = m_Pfou_LR / m_Pfou_pc;
            m_Q_cons = Data.Rdim * m_Pabs_LR;
            m_Q_fou = Data.Rdim * m_Pfou_LR;
            m_Eta_eff = m_Q_fou / m_Q_cons;
            m_Q_rest = Data.Rdim * (Qreqact - m_Pfou_LR);
            Calcul_Rat_Fonct_ECS();
        }

        protected void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo = 1) //Theta aval de calcul associé à Qreqact
        {
            // Qreqact is the request per unit, so that it can be compared with the per-unit power
            // curves.
            Qreqact = aQreq / Data.Rdim;
            Calcul_Performance_Pleine_Charge(aTheta_aval);
            Calcul_Puissance_Absorbee_Pleine_Charge();
            Calcul_Puissance_Fournie_Pleine_Charge(aTheta_aval, aRat_puiDispo);
            Calcul_Performance_Charge_Partielle(aRat_puiDispo);
            Calcul_Rejet();
        }
    }
}
