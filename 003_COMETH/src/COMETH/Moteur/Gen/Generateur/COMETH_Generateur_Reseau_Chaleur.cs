/*
 * Abstract base for network generators, holding network parameters and the supply-side values that
 * subclasses compute during a run. The constructor fixes the energy identifier to the
 * network/geothermal entry and copies the nominal power. Both are therefore set before a subclass
 * constructor body runs. It also replaces the final output step, so m_Phi_vc and bd end each run
 * at zero.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Génerateur RESEAU DE CHALEUR/GEOTHERMIE pour le calcul par les moteurs
    /// </summary>
    abstract class COMETH_Generateur_Reseau_Chaleur
        : COMETH_Generateur
    {
        #region Membres

        /// <summary>
        /// Nominal power copied from the input data. Subclasses cap the supplied energy with it,
        /// and Reseau_Chaud derives H_ss from it.
        /// </summary>
        protected Double m_Pn_Gen;

        /// <summary>
        /// Coefficient that Reseau_Chaud scales by the cube root of Pn_Gen/1e6 to get m_H_ss.
        /// </summary>
        protected Double m_B_ss;

        /// <summary>
        /// Weight of Theta_prs when Reseau_Chaud mixes it with the supply temperature to get
        /// m_Theta_ss.
        /// </summary>
        protected Double m_D_ss;

        protected Double m_Theta_prs;

        protected Double m_P_Ess;

        /// <summary>
        /// Demand per unit after dividing by Data.Rdim; it is the basis for the supplied and unmet
        /// amounts.
        /// </summary>
        protected Double m_Q_req_eff;

        protected Double m_H_ss;

        protected Double m_Theta_ss;

        protected Double m_Qfouact;

        #endregion

        public Double B_ss
        {
            get { return m_B_ss; }
            set { m_B_ss = value; }
        }

        public Double D_ss
        {
            get { return m_D_ss; }
            set { m_D_ss = value; }
        }

        public Double Theta_prs
        {
            get { return m_Theta_prs; }
            set { m_Theta_prs = value; }
        }

        public Double P_Ess
        {
            get { return m_P_Ess; }
            set { m_P_Ess = value; }
        }

        /// <summary> Temperature As For The SS (Supply Side) Of Tha Network </summary>
        protected Double m_Theta_wh_ss = 0;

        public Double Theta_wh_ss
        {
            get { return m_Theta_wh_ss; }
        }

        public Double Q_req_eff
        {
            get { return m_Q_req_eff; }
        }

        public Double H_ss
        {
            get { return m_H_ss; }
        }

        public Double Theta_ss
        {
            get { return m_Theta_ss; }
        }

        public COMETH_Generateur_Reseau_Chaleur(COMETH_Data_Generateur_Reseau_Chaleur aGenerateur_Reseau_Chaleur
                                               ,COMETH_Data_Sortie_Generateur        aData_Sortie_Generateur
                                               ,Int32                                a_Pos_Gen
                                               ,Int32                                aId_raccord_gnr
                                               )
            : base(aGenerateur_Reseau_Chaleur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr)
        {
            this.Id_En_Gen = E_Id_En_Gen.RESEAU_CHALEUR_OU_GEOTHERMIE_EAU;
            Copy(aGenerateur_Reseau_Chaleur);
        }

        private void Copy(COMETH_Data_Generateur_Reseau_Chaleur aGenerateur_Reseau_Chaleur)
        {
            this.m_Pn_Gen = aGenerateur_Reseau_Chaleur.Pn_Gen;
        }

        /// <summary>
        /// Replaces the base final step entirely: only m_Phi_vc and bd are set, both to zero, and
        /// aQreq is not used.
        /// </summary>
        protected override void Calcul_Final_Donnees_Sortie(Double aQreq)
        {
            m_Phi_vc = 0;
            bd = 0;
        }


    }
}
