using System;
using System.Collections.Generic;
using System.Linq;

using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement;

using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement
{
    /// <summary>
    /// Cooling-only gas engine heat pump stage. Its temperature limits are copied from the input
    /// data in the constructor, and nothing else in the class writes them.
    /// </summary>
    class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement : COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste, IMoteur_Service_Refroidissement
    {
        // ---------------------------------------------------------------------
        // VARIABLES MEMBRES 
        // ---------------------------------------------------------------------

        // Propriétés

        private double m_Theta_Min_Av;
        private double m_Theta_Max_Am;


        // ---------------------------------------------------------------------
        // CONSTRUCTEUR
        // ---------------------------------------------------------------------
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement aGenerateur_Thermodynamique_Moteur_Gaz_Refroidissement,
                                                                             COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
                                                                             int aPos_Gen,
                                                                             int aId_raccord_gnr)
                                                           : base(aGenerateur_Thermodynamique_Moteur_Gaz_Refroidissement,
                                                                 aData_Sortie_Generateur,
                                                                 aPos_Gen,
                                                                 aId_raccord_gnr)
        {
            // recopie des spécifiques à gaz
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_Refroidissement);

            // The parent production/storage id is copied here, so the factory does not set it for
            // this type.
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Moteur_Gaz_Refroidissement.Id_Parent_Production_Stockage;

            // Created once per instance and cleared at the start of each Run_Fr. A reversible
            // wrapper returns this same object from its own Q_Cef_Fr and writes into it after the
            // call.
            Q_Cef_Fr = new RT_Consommations_Energies();
        }

        /// <summary>
        /// Any get or set throws NotImplementedException, so callers of
        /// IMoteur_Service_Refroidissement must not touch parameters on this type.
        /// </summary>
        public List<double> parameters { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }

        public double Theta_Min_Av { get { return m_Theta_Min_Av; } }
        public double Theta_Max_Am { get { return m_Theta_Max_Am; } }

        public double Pn_Gen_Fr { get { return m_Pn_Gen; } }

        //RENSEIGNEE APRES CALCUL TOURS
        public RT_Consommations_Energies Q_Cef_Fr { get; private set; }

        // ---------------------------------------------------------------------
        private void Copy(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement aGenerateur_Thermodynamique_Moteur_Gaz)
        {
            // Pas d'efficacité dépendant de la température
            m_Theta_Min_Av = aGenerateur_Thermodynamique_Moteur_Gaz.Theta_Min_Av;
            m_Theta_Max_Am = aGenerateur_Thermodynamique_Moteur_Gaz.Theta_Max_Am;
        }

        /// <summary>
        /// Computes one time step of cooling and returns the energy delivered, writing results at
        /// index Cadenceur.T_Simul.Valeur. Clear and Init_Variables come first so that no value
        /// from the previous step survives.
        /// </summary>
        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Initialisation
            Q_Cef_Fr.Clear();
            Init_Variables();

            // Modulation (s'il y a de la demande)
            if (aQreq == 0 || aRat_puiDispo == 0)
            {
                m_LR = 0;
                m_Pgaz_Cons_LR = 0; // Pas de consos gaz
                m_Pfou_LR = 0;      // Pas de puissance phi distribuée chaude
                // Auxiliaries scale with the available share. With m_Paux0 = 200 and aRat_puiDispo
                // = 0.5, m_Paux is 100; with aRat_puiDispo = 0 it is 0.
                m_Paux = m_Paux0 * aRat_puiDispo; // Auxs si le générateur est en état de marche mais sans demande
            }
            else
            {
                Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            }

            // Calculs finaux
            Calcul_Final_Donnees_Sortie(aQreq);

            // Mise ŕ jour des consos
            Q_Cef_Fr[Id_En_Gen] = m_Pgaz_Cons_LR * Data.Rdim; // énergie consommée
            Q_Cef_Fr[E_Id_En_Gen.BOIL_IN_AUX] = Waux_Pro;   // auxs

            // Sauvegarde 
            int theta = Cadenceur.T_Simul.Valeur;
            // Load rate, reject and auxiliaries are overwritten, while O_Q_fou_Fr below is
            // accumulated. Two calls in the same step therefore add their delivered energy but
            // keep only the last of the other values.
            m_Data_Sortie_Generateur.O_Waux_Pro[theta] = m_Paux_LR;
            m_Data_Sortie_Generateur.O_Taux_Charge_Fr[theta] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Phi_Rejet[theta] = m_Phi_Rejet;

            m_Data_Sortie_Generateur.O_Q_Cef[theta].Add(E_Fonction_Generateur.FR, Q_Cef_Fr);
            m_Data_Sortie_Generateur.O_Q_fou_Fr[theta] += m_Q_fou;

            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo = 1)
        {
            // Puissance fournie en pleine charge
            m_Pfou_pc_Brut = m_Pgaz_pc * m_GUE_pc;

            switch (m_Type_Lim_T)
            {
                case E_Type_Lim_T.None:
                    // pas de limite de température considérée 
                    // attention, Qreq peut etre negatif en mode refroidissement
                    m_Pfou_pc = m_Pfou_pc_Brut;
                    // Only the unmet share is carried over, floored at 0. With aQreq = 10,
                    // aRat_puiDispo = 0.5 and m_Pfou_pc = 12, this gives 10 − 6 = 4; a negative
                    // aQreq gives 0.
                    m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
                    break;

                // Blocked as soon as one limit is crossed: upstream above Theta_Max_Am or
                // downstream below Theta_Min_Av. All demand then goes to m_Q_rest.
                case E_Type_Lim_T.Max_Or_Min:
                    // limite de température basse
                    if (m_Theta_amont > m_Theta_Max_Am || aTheta_aval < m_Theta_Min_Av)
                    {
                        // la puissance demandée ne peut etre fournie par l'appareil
                        m_Q_rest = aQreq;
                        m_Pfou_pc = 0;
                    }
                    else
                    {
                        // Puissance réellement fournie
                        m_Pfou_pc = m_Pfou_pc_Brut;
                    }
                    break;

                // Blocked only when both limits are crossed at once. A single crossed limit leaves
                // full power available.
                case E_Type_Lim_T.Max_And_Min:
                    // limites de températures
                    if (m_Theta_amont > m_Theta_Max_Am && aTheta_aval < m_Theta_Min_Av)
                    {
                        // la puissance demandée ne peut etre fournie par l'appareil
                        // toute la puissance est fournie par le système d'appuis.
                        m_Q_rest = aQreq;
                        m_Pfou_pc = 0;
                    }
                    else
                    {
                        // Puissance réellement fournie
                        m_Pfou_pc = m_Pfou_pc_Brut;
                    }
                    break;
            }

        }

        /// <summary>
        /// Gas input and delivered power both end up as reject, scaled to the step by Rdim.
        /// </summary>
        protected override void Calcul_Rejet()
        {
            // Les rejets correspondent ŕ l'énergie fournie +/- les pertes
            m_Phi_Rejet = (m_Pgaz_Cons_LR + m_Pfou_LR) * Data.Rdim;
        }

        /// <summary>
        /// Forced to 0 so that no ECS share is ever attributed to this cooling stage.
        /// </summary>
        internal override void Calcul_Rat_Fonct_ECS()
        {
            // Ce générateur ne fait pas de l'ECS
            m_Rat_Fonct_ECS = 0;
        }

    }
}
