/*
 * Models a reversible gas absorption generator as two single-mode generators, one for heating and
 * one for cooling, each built from its part of the reversible input and writing to its own private
 * output object. Run_Ch and Run_Fr reset both parts and the shared state, run only the matching
 * part and remember it as the last used. They then derive load ratio, supplied, consumed and
 * remaining energy from it, scaled by Rdim. The combined results go into the inherited output
 * object at the current simulation step, while the nominal powers and consumption containers are
 * read straight from the parts.
 */
using RE2020.Extensions;
using COMETH.Data.Entree.Data_Generation.Generateurs;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid;

namespace COMETH.Moteur.Generation.Machines_Thermodynamiques.Reversible
{
    internal class COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible : COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Reversible, IMoteur_Service_Chauffage, IMoteur_Service_Refroidissement
    {
        /// <summary>
        /// Public field returned by IdGroupe; nothing in this class assigns it.
        /// </summary>
        public int m_IdGroupe;

        private COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage m_Generateur_Thermo_Chauffage;

        private COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid.COMETH_Generateur_Thermodynamique_AbsoGaz_Froid m_Generateur_Thermo_Refroidissement;

        /// <summary>
        /// Receives the heating part's own outputs, separate from the inherited
        /// m_Data_Sortie_Generateur that gets the combined values.
        /// </summary>
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;

        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Refroidissement;

        /// <summary>
        /// Part whose results Calcul_Final_Donnees_Sortie reads; null after Init_Variables until a
        /// Run method sets it.
        /// </summary>
        private COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste m_Poste_Utilise_En_Dernier = null;

        public override COMETH.Moteur.Gen.Generateur.COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage => m_Generateur_Thermo_Chauffage;

        public override COMETH.Moteur.Gen.Generateur.COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement => m_Generateur_Thermo_Refroidissement;

        public override int IdGroupe => m_IdGroupe;

        public double Pn_Gen_Ch => m_Generateur_Thermo_Chauffage.Pn_Gen_Ch;

        public double Pn_Gen_Fr => m_Generateur_Thermo_Refroidissement.Pn_Gen_Fr;

        public RT_Consommations_Energies Q_Cef_Ch => m_Generateur_Thermo_Chauffage.Q_Cef_Ch;

        public RT_Consommations_Energies Q_Cef_Fr => m_Generateur_Thermo_Refroidissement.Q_Cef_Fr;

        public COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible(
            COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Reversible aGenerateur_Thermodynamique_Gaz_Reversible, 
            COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, 
            int aPos_Gen, 
            int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Gaz_Reversible, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            m_Data_Sortie_Thermo_Chauffage = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Thermo_Refroidissement = new COMETH_Data_Sortie_Generateur();
            // Both parts receive the same position and connection id as this generator; Data is
            // then set to the same input part passed to the constructor.
            m_Generateur_Thermo_Chauffage = new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage(aGenerateur_Thermodynamique_Gaz_Reversible.IGenerateur_Thermo_Chauffage, m_Data_Sortie_Thermo_Chauffage, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Chauffage.Data = aGenerateur_Thermodynamique_Gaz_Reversible.IGenerateur_Thermo_Chauffage;
            m_Generateur_Thermo_Refroidissement = new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid.COMETH_Generateur_Thermodynamique_AbsoGaz_Froid(aGenerateur_Thermodynamique_Gaz_Reversible.IGenerateur_Thermo_Refroidissement, m_Data_Sortie_Thermo_Refroidissement, aPos_Gen, aId_raccord_gnr);
            m_Generateur_Thermo_Refroidissement.Data = aGenerateur_Thermodynamique_Gaz_Reversible.IGenerateur_Thermo_Refroidissement;
        }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Initialisations et incrémentations
            Q_Cef_Ch.Clear();
            // Both containers are cleared, so the mode not run in this step reports no consumption
            // left over from an earlier step.
            Q_Cef_Fr.Clear();
            Init_Variables();
            // The caller's availability ratio is not passed on; the part always runs with 1.
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, 1);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;
            // Must follow the assignment above, since it reads the last-used part.
            Calcul_Final_Donnees_Sortie(aQreq);
            // Gas consumption scaled by Rdim goes under the generator's energy key, e.g. 10 * 3 =
            // 30; auxiliary electricity goes under ELEC unscaled.
            Q_Cef_Ch[Id_En_Gen] = m_Generateur_Thermo_Chauffage.Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Ch[E_Id_En_Gen.ELEC] = m_Generateur_Thermo_Chauffage.Waux_Pro;
            int num = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Ch[num] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[num] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[num].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            return m_Q_fou;
        }

        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Initialisations et incrémentations
            Q_Cef_Ch.Clear();
            Q_Cef_Fr.Clear();
            Init_Variables();
            // Same sequence as Run_Ch, with the cooling part and the cooling output arrays.
            m_Generateur_Thermo_Refroidissement.Run_Fr(aQreq, aTheta_aval, 1);
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Refroidissement;
            Calcul_Final_Donnees_Sortie(aQreq);
            Q_Cef_Fr[Id_En_Gen] = m_Generateur_Thermo_Refroidissement.Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Fr[E_Id_En_Gen.ELEC] = m_Generateur_Thermo_Refroidissement.Waux_Pro;
            int num = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Fr[num] = m_Q_fou;
            m_Data_Sortie_Generateur.O_Taux_Charge_Fr[num] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Q_Cef[num].Add(E_Fonction_Generateur.REFROIDISSEMENT, Q_Cef_Fr);
            return m_Q_fou;
        }

        protected sealed override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // A zero full-load power gives load ratio 1 instead of a division by zero; otherwise
            // e.g. 6 / 8 = 0.75.
            if (m_Poste_Utilise_En_Dernier.Pfou_pc == 0)
            {
                m_Taux_Charge = 1.0;
            }
            else
            {
                m_Taux_Charge = m_Poste_Utilise_En_Dernier.Pfou_LR / m_Poste_Utilise_En_Dernier.Pfou_pc;
            }
            // Pmax stays at part scale, while the energy values below are multiplied by Rdim.
            m_Pmax = m_Poste_Utilise_En_Dernier.Pfou_pc;
            m_Q_cons = Data.Rdim * m_Poste_Utilise_En_Dernier.Pgaz_Cons_LR;
            m_Q_fou = Data.Rdim * m_Poste_Utilise_En_Dernier.Pfou_LR;
            // Rdim cancels, so the efficiency is the part's Pfou_LR / Pgaz_Cons_LR.
            m_Eta_eff = m_Q_fou / m_Q_cons;
            // Unmet demand at generator scale, e.g. Rdim 2, Qreqact 10 and Pfou_LR 8 give 4.
            m_Q_rest = Data.Rdim * (m_Poste_Utilise_En_Dernier.Qreqact - m_Poste_Utilise_En_Dernier.Pfou_LR);
            m_Poste_Utilise_En_Dernier.Calcul_Rat_Fonct_ECS();
            m_Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;
        }

        public override void Init_Variables()
        {
            // Base reset first, then both parts, so a later Run starts from cleared state in all
            // three; clearing the last-used part forces each Run to set it again.
            base.Init_Variables();
            m_Generateur_Thermo_Chauffage.Init_Variables();
            m_Generateur_Thermo_Refroidissement.Init_Variables();
            m_Poste_Utilise_En_Dernier = null;
        }
    }
}
