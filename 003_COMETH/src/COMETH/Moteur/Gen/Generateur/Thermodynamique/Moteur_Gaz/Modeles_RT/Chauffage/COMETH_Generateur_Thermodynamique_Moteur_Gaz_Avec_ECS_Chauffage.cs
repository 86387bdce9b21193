/*
 * Models a gas engine heat pump that heats and can also pass recovered heat to hot water through a
 * nested indirect-ECS generator built from the same input data. Run_Ch sizes the hourly heating
 * operation through the inherited load calculation, records gas and electrical use, and writes
 * per-step results. If the unit is not reversible, Run_Ch then asks the nested generator to turn
 * the consumed energy into available hot-water heat. Run_Ecs draws only on that availability, so
 * recovered heat reaches hot water only when Run_Ch runs before Run_Ecs in the step.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS;
using RE2020.Extensions;
using System;
namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage
{
    internal class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage : COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        #region Variables membres
        
        #region Variables externes
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Chauffage;
        public COMETH_Data_Sortie_Generateur m_Data_Sortie_Thermo_Production_Indirecte_ECS;
        /// <summary>
        /// Owned here and fed by Run_Ch: its Qecs_dispo carries the recovered heat from the heating
        /// calculation to the next Run_Ecs call.
        /// </summary>
        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS m_Production_Indirecte_ECS;
        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;
        
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS Production_Indirecte_ECS { 
            get { return m_Production_Indirecte_ECS; } 
        }
        
        #endregion Variables externes
        
        #region Variables internes
        private COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste m_Poste_Utilise_En_Dernier = null;
        
        #endregion Variables internes
        
		#endregion Variables membres
        
        #region Constructeur et destructeur
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage,
            COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
            int aPos_Gen,
            int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage.Id_Parent_Production_Stockage;
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
            // Built from the same input, output object, position and connection id as this
            // generator.
            m_Production_Indirecte_ECS = new COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS(aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr);
        }
        #endregion Constructeur et destructeur

        #region Fonctions accesseurs
        public double Theta_Max_Av { get { return m_Theta_Max_Av; } }
        public double Theta_Min_Am { get { return m_Theta_Min_Am; } }
        public double Pn_Gen_Ch { get { return m_Pn_Gen; } }
        /// <summary>
        /// Heating and hot-water nominal power both return the single m_Pn_Gen value.
        /// </summary>
        public double Pn_Gen_Ecs { get { return m_Pn_Gen; } }
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        #endregion Fonctions accesseurs

        #region Fonctions privées

        #region Méthodes pour la classe
        private void Copy(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS) {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Theta_Min_Am;
            m_Matrice_Eff_ECS = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Matrice_Eff_ECS;
            m_Tecs_max = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Tecs_max;
            m_Taval_ecs_nom = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Taval_ecs_nom;
            m_Ppompe_ECS = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Ppompe_ECS;
            m_Eff_ECS_pivot = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Eff_ECS_pivot;
            m_Val_Theta_Aval = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Aval;
            m_Val_Theta_Amont = aGenerateur_Thermodynamique_Moteur_Gaz_Avec_ECS.Val_Temp_Amont;
        }        
        #endregion Méthodes pour la classe

        #region Méthodes Métier
        public void Initialise()
        {
        }
        /// <summary>
        /// Returns the heat supplied for the step. A zero aQreq or a zero aRat_puiDispo takes the
        /// no-load path instead of the differentiated calculation.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();
            Init_Variables();

            // Cas où la charge est nulle :
            if (aQreq == 0 || aRat_puiDispo == 0)
            {
                m_LR = 0;
                m_Pgaz_Cons_LR = 0;
                m_Pfou_LR = 0;
                // With no demand, the standby auxiliary power still scales with availability:
                // aQreq 0 and aRat_puiDispo 0.5 give half of m_Paux0, and aRat_puiDispo 0 gives
                // none.
                m_Paux = m_Paux0 * aRat_puiDispo;
            }
            // Calcul du fonctionnement différencié (charge en retour)
            else Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);

            Calcul_Final_Donnees_Sortie(aQreq);
            // Gas use is the load-dependent gas power times Data.Rdim; the electrical entry takes
            // the auxiliary energy.
            Q_Cef_Ch[Id_En_Gen] = m_Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Ch[E_Id_En_Gen.ELECTRIQUE] = Waux_Pro;

            if (m_Is_Reversible == 0)
            {
                // The nested generator turns m_Q_cons into Qecs_dispo at the current upstream and
                // requested downstream temperatures, for use by the following Run_Ecs.
                m_Production_Indirecte_ECS.Calcul_RecupECS_Ch(m_Q_cons, m_Theta_amont, aTheta_aval);
            }

            // Results go into the slot of the current simulation step. The other outputs are
            // overwritten, but the supplied heat is added, so repeated calls in one step
            // accumulate.
            int PosC = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Waux_Pro[PosC] = Waux_Pro;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[PosC] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Phi_Rejet[PosC] = m_Phi_Rejet;
            m_Data_Sortie_Generateur.O_Q_Cef[PosC].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[PosC] += m_Q_fou;
            
            return m_Q_fou;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo) {
            double Q_fou = 0;
            Init_Variables();
            // Serves the demand only from heat recovered by an earlier Run_Ch; the nested pump
            // energy then becomes this generator's auxiliary and electrical consumption.
            Q_fou = m_Production_Indirecte_ECS.Run_Ecs(aQreq, aTheta_aval,aRat_puiDispo);
            Waux_Pro = m_Production_Indirecte_ECS.Wpompe_ecs;
            Q_Cef_Ecs[E_Id_En_Gen.ELECTRIQUE] = m_Production_Indirecte_ECS.Wpompe_ecs;
            
            int PosC = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[PosC] += Q_fou;
            return Q_fou;
        }

        #region Gel protection
        // Non implémenté
        #endregion Gel protection
        #endregion Méthodes Métier

        #region Méthodes d'Action
        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, Double aTheta_aval, double aRat_puiDispo = 1.0)
        {
            // Gross full-load output is the full-load gas power times the full-load GUE ratio.
            m_Pfou_pc_Brut = m_Pgaz_pc * m_GUE_pc;

            // Sans contrainte de temperature
            if (m_Type_Lim_T == E_Type_Lim_T.Aucun)
            {
                m_Pfou_pc = m_Pfou_pc_Brut;
                // Unmet demand is the part that full-load output scaled by availability cannot
                // cover, floored at 0: aQreq 10, aRat_puiDispo 0.5 and m_Pfou_pc 12 leave 10 - 6 =
                // 4.
                m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
            }
            // Contraintes avec température Stricte
            if (m_Type_Lim_T == E_Type_Lim_T.Strict)
            {
                // Strict limit: output drops to 0 and all demand stays unmet if either the
                // upstream temperature is under its minimum or the requested downstream
                // temperature is over its maximum.
                if ((m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av))
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else m_Pfou_pc = m_Pfou_pc_Brut;
            }
            else if (m_Type_Lim_T == E_Type_Lim_T.Dynamique)
            {
                // Dynamic limit: the unit is cut only when both temperatures are out of range at
                // once.
                if (m_Theta_amont < m_Theta_Min_Am && aTheta_aval > m_Theta_Max_Av)
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else m_Pfou_pc = m_Pfou_pc_Brut;
            }
        }
        protected override void Calcul_Rejet()
        {
            // The result is zero or negative: gas 12 and supplied 10 give 0, while gas 10 and
            // supplied 12 give -2 times Data.Rdim.
            m_Phi_Rejet = Math.Min(0, m_Pgaz_Cons_LR - m_Pfou_LR) * Data.Rdim;
        }
        #endregion Méthodes d'Action
        internal override void Calcul_Rat_Fonct_ECS()
        {
            // The hot-water operating ratio is fixed at 0 for this model.
            m_Rat_Fonct_ECS = 0;
        }
        #endregion Fonctions privées
    }
}
