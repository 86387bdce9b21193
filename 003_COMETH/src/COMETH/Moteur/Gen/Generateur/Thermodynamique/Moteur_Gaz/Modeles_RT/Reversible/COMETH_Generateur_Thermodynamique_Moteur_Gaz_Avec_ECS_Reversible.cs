/*
 * Combines three gas-engine sub-generators, heating, cooling and indirect domestic hot water,
 * behind one reversible generator, each writing to its own output record. Run_Ch and Run_Fr reset
 * the state of all sub-generators, run the matching one as reversible and copy its energy and
 * auxiliary consumption. They then remember it as the last used post and compute hot-water heat
 * recovery from its gas consumption. Final outputs are derived from that post and written into
 * this generator's hourly outputs. Run_Ecs delegates to the indirect hot-water production attached
 * to the heating sub-generator. Init_Variables clears the last used post, so final outputs are
 * computed only after a heating or cooling run has set it.
 */
using System.Collections.Generic;
using COMETH.Moteur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage;
using RE2020.Extensions;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Reversible
{
    internal class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible
        : COMETH_Generateur_Thermodynamique_Reversible
        , IMoteur_Service_Chauffage
        , IMoteur_Service_Refroidissement
        , IMoteur_Service_ECS
    {
        public int m_IdGroupe;

        COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage m_Generateur_Thermo_Chauffage;
        COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Refroidissement m_Generateur_Thermo_Refroidissement;

        COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS m_Production_Indirecte_ECS;

        /// <summary>
        /// Separate output records keep each sub-generator's hourly writes apart from this
        /// generator's own outputs.
        /// </summary>
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Refroidissement;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Production_Indirecte_ECS;

        /// <summary>
        /// Post whose results Calcul_Final_Donnees_Sortie reads; null after Init_Variables until a
        /// heating or cooling run sets it.
        /// </summary>
        COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste m_Poste_Utilise_En_Dernier = null;

        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible(COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_Refroidissement = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_Production_Indirecte_ECS = new COMETH_Data_Sortie_Generateur();

            m_Generateur_Thermo_Chauffage = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible.IGenerateur_Thermo_MG_Chauffage, m_Data_Sortie_Thermo_Chauffage, aPos_Gen, aId_raccord_gnr);
            // The heating and cooling sub-generators get their Data set again after construction;
            // the hot-water production does not.
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible.IGenerateur_Thermo_MG_Chauffage;

            m_Generateur_Thermo_Refroidissement = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Refroidissement(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible.IGenerateur_Thermo_MG_Refroidissement, m_Data_Sortie_Thermo_Refroidissement, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Refroidissement.Data = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible.IGenerateur_Thermo_MG_Refroidissement;

            m_Production_Indirecte_ECS = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible.IProduction_Indirecte_ECS, m_Data_Sortie_Thermo_Production_Indirecte_ECS, aPos_Gen, aId_raccord_gnr);


        }

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage { get { return m_Generateur_Thermo_Chauffage; } }
        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement { get { return m_Generateur_Thermo_Refroidissement; } }
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS Production_Indirecte_ECS { get { return m_Production_Indirecte_ECS; } }
        public override int IdGroupe { get { return m_IdGroupe; } }
        /// <summary>
        /// Nominal powers and consumption records are read straight from the sub-generators.
        /// </summary>
        public double Pn_Gen_Ch { get { return m_Generateur_Thermo_Chauffage.Pn_Gen_Ch; } }
        public double Pn_Gen_Fr { get { return m_Generateur_Thermo_Refroidissement.Pn_Gen_Fr; } }
        public double Pn_Gen_Ecs { get { return m_Production_Indirecte_ECS.Pn_Gen_Ecs; } }
        public RT_Consommations_Energies Q_Cef_Ch { get { return m_Generateur_Thermo_Chauffage.Q_Cef_Ch; } }
        public RT_Consommations_Energies Q_Cef_Fr { get { return m_Generateur_Thermo_Refroidissement.Q_Cef_Fr; } }
        public RT_Consommations_Energies Q_Cef_Ecs { get { return m_Production_Indirecte_ECS.Q_Cef_Ecs; } }


        #region IMoteur_Service_Chauffage Membres

        public List<double> parameters { get; set; }

        /// <summary>
        /// Runs the heating sub-generator and returns the heat supplied by the whole generator for
        /// the step.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Q_Cef_Ecs.Clear();

            // Resets this generator and all three sub-generators, which also clears the last used
            // post.
            Init_Variables();

            m_Generateur_Thermo_Chauffage.m_Is_Reversible = 1;
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Q_Cef_Ch[Id_En_Gen];
            Q_Cef_Ch[E_Id_En_Gen.Waux_Pro] = m_Generateur_Thermo_Chauffage.Waux_Pro;
            m_Taux_Charge += aRat_puiDispo * m_Generateur_Thermo_Chauffage.Taux_Charge;


            // Must be set before Calcul_Final_Donnees_Sortie, which reads the results from this
            // post.
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;
            // Heat recovery for hot water uses the heating post's consumption and upstream
            // temperature of this step.
            m_Generateur_Thermo_Chauffage.Production_Indirecte_ECS.Calcul_RecupECS_Ch(m_Generateur_Thermo_Chauffage.Q_cons, m_Generateur_Thermo_Chauffage.Theta_amont, aTheta_aval);


            #region Variables de sorties spécifiques du générateur

            Calcul_Final_Donnees_Sortie(aQreq);


            // Hourly outputs are indexed by the current simulation time.
            int lTemps_Simule = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Generateur.O_Q_fou_Ch[lTemps_Simule] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[lTemps_Simule] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[lTemps_Simule].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);

            #endregion

            return m_Q_fou;
        }

        #endregion

        #region IMoteur_Service_Refroidissement Membres



        /// <summary>
        /// Same sequence as Run_Ch, using the cooling sub-generator and the cooling output series.
        /// </summary>
        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Q_Cef_Ecs.Clear();

            Init_Variables();

            m_Generateur_Thermo_Refroidissement.m_Is_Reversible = 1;
            m_Generateur_Thermo_Refroidissement.Run_Fr(aQreq, aTheta_aval, aRat_puiDispo);
            Q_Cef_Fr[Id_En_Gen] = m_Generateur_Thermo_Refroidissement.Q_Cef_Fr[Id_En_Gen];
            Q_Cef_Fr[E_Id_En_Gen.Waux_Pro] = m_Generateur_Thermo_Refroidissement.Waux_Pro;

            m_Taux_Charge += aRat_puiDispo * m_Generateur_Thermo_Refroidissement.Taux_Charge;

            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Refroidissement;
            m_Generateur_Thermo_Refroidissement.Production_Indirecte_ECS.Calcul_RecupECS_Fr(m_Generateur_Thermo_Refroidissement.Q_cons, m_Generateur_Thermo_Refroidissement.Theta_amont, aTheta_aval);


            #region Variables de sorties spécifiques du générateur

            Calcul_Final_Donnees_Sortie(aQreq);

            int lTemps_Simule = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Generateur.O_Q_fou_Fr[lTemps_Simule] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Fr[lTemps_Simule] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[lTemps_Simule].Add(E_Fonction_Generateur.Fraicheur, Q_Cef_Fr);

            #endregion

            return m_Q_fou;
        }




        #endregion

        /// <summary>
        /// Hot-water production runs through the heating sub-generator's attached production, not
        /// the heating model itself, so no last used post is set and no final outputs are computed.
        /// </summary>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            double Qfou_cumul = 0;

            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Q_Cef_Ecs.Clear();

            Init_Variables();
            Qfou_cumul = m_Generateur_Thermo_Chauffage.Production_Indirecte_ECS.Run_Ecs(aQreq, aTheta_aval, aRat_puiDispo);

            bd = m_Generateur_Thermo_Chauffage.Production_Indirecte_ECS.Wpompe_ecs;
            Q_Cef_Ecs[E_Id_En_Gen.Waux_Pro] = m_Generateur_Thermo_Chauffage.Production_Indirecte_ECS.Wpompe_ecs;

            int lTemps_Simule = Cadenceur.T_Simul.Valeur;
            // Added rather than assigned, so several hot-water calls within one time step
            // accumulate.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[lTemps_Simule] += Qfou_cumul;

            return Qfou_cumul;
        }






        #region Private

        /// <summary>
        /// Derives outputs from the last used post, scaled by this generator's Data.Rdim; a post
        /// with no full-load capacity gives a load ratio of 1, not 0 as in the single-use model.
        /// </summary>
        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {

            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0) m_Taux_Charge = 1;
            else m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;


            m_Pmax = m_Poste_Utilise_En_Dernier.Pfou_pc;
            m_Q_cons = this.Data.Rdim * m_Poste_Utilise_En_Dernier.Pgaz_Cons_LR;
            m_Q_fou = this.Data.Rdim * m_Poste_Utilise_En_Dernier.Pfou_LR;
            m_Eta_eff = m_Q_fou / m_Q_cons;
            m_Q_rest = this.Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();
            // Rejection is copied from the post's own value, already scaled by its own Rdim.
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;            
        }


        #endregion

        /// <summary>
        /// Resets all three sub-generators so a run for one use never sees values left by another.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();
            m_Generateur_Thermo_Chauffage.Init_Variables();
            m_Generateur_Thermo_Refroidissement.Init_Variables();
            m_Production_Indirecte_ECS.Init_Variables();
            m_Poste_Utilise_En_Dernier = null;
        }

    }
}
