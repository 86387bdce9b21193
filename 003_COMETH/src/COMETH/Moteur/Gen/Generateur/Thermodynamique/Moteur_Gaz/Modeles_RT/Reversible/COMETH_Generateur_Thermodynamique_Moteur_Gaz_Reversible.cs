/*
 * Models a reversible gas-engine generator that serves either heating or cooling through one of
 * two mono-post sub-generators, each built from the matching part of its input data and writing to
 * its own output record. Run_Ch and Run_Fr reset the wrapper and both sub-generators, hand the
 * time step to one sub-generator, and remember it as the last post used. They then derive the
 * wrapper's load rate, energies, remaining need and rejection from that post. The consumption maps
 * exposed here are the sub-generators' own objects, so the wrapper's writes replace entries those
 * sub-generators filled.
 */
using System;
using System.Collections.Generic;

using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement;

using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Reversible
{
    class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Reversible : COMETH_Generateur_Thermodynamique_Reversible, IMoteur_Service_Chauffage, IMoteur_Service_Refroidissement
    {
        /// <summary>
        /// Public group id returned by the IdGroupe override; this constructor does not set it.
        /// </summary>
        public int m_IdGroupe;

        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement m_Generateur_Thermo_Refroidissement;

        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Refroidissement;

        /// <summary>
        /// Sub-generator that handled the current step. Init_Variables sets it to null, so each run
        /// must assign it after delegating and before Calcul_Final_Donnees_Sortie, which
        /// dereferences it.
        /// </summary>
        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste m_Poste_Utilise_En_Dernier = null;

        // ---------------------------------------------------------------------
        //                           Constructeur
        // ---------------------------------------------------------------------
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Reversible(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible aGenerateur_Thermodynamique_Moteur_Gaz_Reversible,
                                                                        COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
                                                                        int aPos_Gen,
                                                                        int aId_raccord_gnr)
                                                                          : base(aGenerateur_Thermodynamique_Moteur_Gaz_Reversible,
                                                                                  aData_Sortie_Generateur,
                                                                                  aPos_Gen,
                                                                                  aId_raccord_gnr)
        {
            // Separate output records keep each sub-generator's per-step results apart from the
            // wrapper's own m_Data_Sortie_Generateur.
            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_Refroidissement = new COMETH_Data_Sortie_Generateur();

            // chauffage
            m_Generateur_Thermo_Chauffage = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Chauffage(aGenerateur_Thermodynamique_Moteur_Gaz_Reversible.IGenerateur_Thermo_MG_Chauffage,
                                                                                                           m_Data_Sortie_Thermo_Chauffage,
                                                                                                           aPos_Gen,
                                                                                                           aId_raccord_gnr);
            // Points the sub-generator's Data at its own heating input, so values its run reads
            // through Data, such as Rdim, come from that input.
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Moteur_Gaz_Reversible.IGenerateur_Thermo_MG_Chauffage;

            // refroidissement
            m_Generateur_Thermo_Refroidissement = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement(aGenerateur_Thermodynamique_Moteur_Gaz_Reversible.IGenerateur_Thermo_MG_Refroidissement,
                                                                                                                      m_Data_Sortie_Thermo_Refroidissement,
                                                                                                                      aPos_Gen,
                                                                                                                      aId_raccord_gnr);
            // Same pairing for cooling: the cooling run scales gas consumption by this object's
            // Rdim.
            m_Generateur_Thermo_Refroidissement.Data = aGenerateur_Thermodynamique_Moteur_Gaz_Reversible.IGenerateur_Thermo_MG_Refroidissement;
        }

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage
        {
            get { return m_Generateur_Thermo_Chauffage; }
        }

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement
        {
            get { return m_Generateur_Thermo_Refroidissement; }
        }

        public override int IdGroupe
        {
            get { return m_IdGroupe; }
        }

        public double Pn_Gen_Ch { get { return m_Generateur_Thermo_Chauffage.Pn_Gen_Ch; } }
        public double Pn_Gen_Fr { get { return m_Generateur_Thermo_Refroidissement.Pn_Gen_Fr; } }

        /// <summary>
        /// These return the sub-generators' objects themselves, so clearing or writing them here
        /// changes what the sub-generators hold.
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Ch { get { return m_Generateur_Thermo_Chauffage.Q_Cef_Ch; } }
        public RT_Consommations_Energies Q_Cef_Fr { get { return m_Generateur_Thermo_Refroidissement.Q_Cef_Fr; } }

        public List<double> parameters { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Initialisation
            Q_Cef_Ch.Clear();
            // Both maps are cleared although only heating runs, so a cooling result from an
            // earlier step does not stay visible.
            Q_Cef_Fr.Clear();
            // Must precede the delegated run: it resets both sub-generators and clears the
            // last-used post.
            Init_Variables();

            // calcul du chauffage
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);
            // Set before the final calculation, which reads every result from this post.
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;

            // Calculs Finaux
            Calcul_Final_Donnees_Sortie(aQreq);

            // Mise ŕ jour des consos
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Pgaz_Cons_LR * Data.Rdim; // énergie consommée
            // Overwrites the entries the heating sub-generator wrote during its run, now scaled by
            // the wrapper's Data.Rdim.
            Q_Cef_Ch[E_Id_En_Gen.BOIL_IN_AUX] = m_Generateur_Thermo_Chauffage.Waux_Pro; // auxs

            // ecriture dans la sortie
            int theta = Cadenceur.T_Simul.Valeur;
            // Assigned rather than accumulated into the wrapper's record for the current step.
            m_Data_Sortie_Generateur.O_Q_fou_Ch[theta] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[theta] = m_Taux_Charge;
            // Stores the shared heating consumption map under the heating function for this step.
            m_Data_Sortie_Generateur.O_Q_Cef[theta].Add(E_Fonction_Generateur.CH, Q_Cef_Ch);

            return m_Q_fou;

        }

        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Initialisation
            Q_Cef_Ch.Clear();
            // Cleared for the same reason as in Run_Ch, with the roles swapped.
            Q_Cef_Fr.Clear();
            Init_Variables();

            // calcul du refroidissement
            m_Generateur_Thermo_Refroidissement.Run_Fr(aQreq, aTheta_aval, aRat_puiDispo);
            // Must be assigned before Calcul_Final_Donnees_Sortie, or that method would
            // dereference the null set by Init_Variables.
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Refroidissement;

            // Calculs Finaux
            Calcul_Final_Donnees_Sortie(aQreq);

            // Mise ŕ jour des consos
            Q_Cef_Fr[Id_En_Gen] = m_Generateur_Thermo_Refroidissement.Pgaz_Cons_LR * Data.Rdim; // énergie consommée
            // Replaces the auxiliary entry the cooling sub-generator set from its own Waux_Pro.
            Q_Cef_Fr[E_Id_En_Gen.BOIL_IN_AUX] = m_Generateur_Thermo_Refroidissement.Waux_Pro; // auxs

            // ecriture dans la sortie
            int theta = Cadenceur.T_Simul.Valeur;
            // Cooling delivery for this step replaces any earlier value at the same index.
            m_Data_Sortie_Generateur.O_Q_fou_Fr[theta] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Fr[theta] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[theta].Add(E_Fonction_Generateur.FR, Q_Cef_Fr);

            return m_Q_fou;

        }

        /// <summary>
        /// Takes every figure from the last-used post; aQreq is not read here. Load rate is Pfou_LR
        /// / Pfou_pc, for example 6 / 10 = 0.6, and is set to 1 when full-load power is zero, so
        /// there is no division by zero.
        /// </summary>
        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // Taux de charge instantané
            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0) m_Taux_Charge = 1;
            else m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;

            // Puissance installée
            m_Pmax = m_Poste_Utilise_En_Dernier.Pfou_pc;

            // Besoins
            m_Q_cons = Data.Rdim * m_Poste_Utilise_En_Dernier.Pgaz_Cons_LR;
            // With Rdim = 2, Pfou_LR = 6 and Qreqact = 10, Q_fou is 12 and the remaining need
            // below is 2 × (10 − 6) = 8.
            m_Q_fou = Data.Rdim * m_Poste_Utilise_En_Dernier.Pfou_LR;

            // Efficacité instantanée
            m_Eta_eff = m_Q_fou / m_Q_cons;

            // Reste ŕ fournir sur le pas de temps.
            m_Q_rest = Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);

            // ECS
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();

            // Rejets
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;
        }

        /// <summary>
        /// Resets the wrapper, then both sub-generators, whichever service runs next.
        /// </summary>
        public override void Init_Variables()
        {
            base.Init_Variables();

            m_Generateur_Thermo_Chauffage.Init_Variables();
            m_Generateur_Thermo_Refroidissement.Init_Variables();

            // Forces each run to name its post again before final outputs are computed.
            m_Poste_Utilise_En_Dernier = null;

        }

    }
}
