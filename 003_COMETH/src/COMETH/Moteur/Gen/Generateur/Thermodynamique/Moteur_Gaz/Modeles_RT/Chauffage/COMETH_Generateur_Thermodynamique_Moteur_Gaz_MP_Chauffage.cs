/*
 * Models a gas engine heat pump that serves heating only. Run_Ch takes the hourly demand and lets
 * the inherited load calculation size the operation, unless demand or available power is zero. It
 * then records gas and electrical consumption and writes per-step results into the shared output
 * object. The overrides decide how much full-load output the upstream and downstream temperature
 * limits allow, and how rejected heat is counted.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using System;
namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage
{
    internal class COMETH_Generateur_Thermodynamique_Moteur_Gaz_Chauffage : COMETH_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste, IMoteur_Service_Chauffage
    {
        #region Variables membres
        
        #region Variables externes
        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;
        #endregion Variables externes
        
        #region Variables internes
        
        #endregion Variables internes
        
		#endregion Variables membres
        
        #region Constructeur et destructeur
        public COMETH_Generateur_Thermodynamique_Moteur_Gaz_Chauffage(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage aGenerateur_Thermodynamique_Moteur_Gaz_Chauffage,
            COMETH_Data_Sortie_Generateur aData_Sortie_Generateur,
            int aPos_Gen,
            int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Moteur_Gaz_Chauffage, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Moteur_Gaz_Chauffage);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Moteur_Gaz_Chauffage.Id_Parent_Production_Stockage;

            Q_Cef_Ch = new RT_Consommations_Energies();
        }
        #endregion Constructeur et destructeur

        #region Fonctions accesseurs
        public double Theta_Max_Av { get { return m_Theta_Max_Av; } }
        public double Theta_Min_Am { get { return m_Theta_Min_Am; } }
        public double Pn_Gen_Ch{ get { return m_Pn_Gen; } }
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        #endregion Fonctions accesseurs

        #region Fonctions privées

        #region Méthodes pour la classe
        private void Copy(COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage aGenerateur_Thermodynamique_Moteur_Gaz) {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Moteur_Gaz.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Moteur_Gaz.Theta_Min_Am;
        }
        #endregion Méthodes pour la classe

        #region Méthodes Métier
        /// <summary>
        /// Returns the heat supplied this step; Q_Cef_Ch is cleared first so no consumption from an
        /// earlier step carries over.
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
                // Zero-load case: the load ratio, gas and output are 0, but auxiliaries still draw
                // m_Paux0 scaled by availability, e.g. half of it when aRat_puiDispo is 0.5.
                m_Paux = m_Paux0 * aRat_puiDispo;
            }
            // Calcul du fonctionnement différencié (charge en retour)
            else Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);

            Calcul_Final_Donnees_Sortie(aQreq);
            // Gas consumption is the load-dependent gas power times Data.Rdim.
            Q_Cef_Ch[Id_En_Gen] = m_Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Ch[E_Id_En_Gen.ELECTRIQUE] = Waux_Pro;

            int PosC = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Waux_Pro[PosC] = Waux_Pro;
            m_Data_Sortie_Generateur.O_Taux_Charge_Ch[PosC] = m_Taux_Charge;
            m_Data_Sortie_Generateur.O_Phi_Rejet[PosC] = m_Phi_Rejet;
            m_Data_Sortie_Generateur.O_Q_Cef[PosC].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
            // Supplied heat is added into the step slot, while the other outputs overwrite it.
            m_Data_Sortie_Generateur.O_Q_fou_Ch[PosC] += m_Q_fou;
            return m_Q_fou;
        }
        #region Gel protection
        // Non implémenté
        #endregion Gel protection
        #endregion Méthodes Métier

        #region Méthodes d'Action
        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, Double aTheta_aval, double aRat_puiDispo = 1.0)
        {
            // Gross full-load output is gas power times GUE at full load.
            m_Pfou_pc_Brut = m_Pgaz_pc * m_GUE_pc;

            // Sans contrainte de temperature
            if (m_Type_Lim_T == E_Type_Lim_T.Aucun)
            {
                m_Pfou_pc = m_Pfou_pc_Brut;
                // With no temperature limit, unmet demand is demand minus available full-load
                // output, never below 0: 8 requested against 1.0 × 5 leaves 3.
                m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
            }
            // Contraintes avec température Stricte
            if (m_Type_Lim_T == E_Type_Lim_T.Strict)
            {
                // Strict: one out-of-range temperature, either upstream below its minimum or
                // downstream above its maximum, is enough to stop output and leave the whole
                // demand unmet.
                if (( m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av))
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else m_Pfou_pc = m_Pfou_pc_Brut;
            }
            else if (m_Type_Lim_T == E_Type_Lim_T.Dynamique)
            {
                // Dynamic: output stops only when both temperatures are out of range together.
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
            // Min with 0 keeps the rejection at zero or below; it is negative only when supplied
            // output exceeds gas use.
            m_Phi_Rejet = Math.Min(0, m_Pgaz_Cons_LR - m_Pfou_LR) * Data.Rdim;
        }
        #endregion Méthodes d'Action
		internal override void Calcul_Rat_Fonct_ECS()
        {
            // Heating-only model, so the hot-water operating ratio is 0.
            m_Rat_Fonct_ECS = 0;
        }
        #endregion Fonctions privées
    }
}
