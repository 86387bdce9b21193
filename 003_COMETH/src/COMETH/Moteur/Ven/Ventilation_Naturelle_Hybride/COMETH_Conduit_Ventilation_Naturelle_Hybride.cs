using COMETH.Moteur.Ven.Ventilation_Specifique;
using System;
using Math_GARTARA;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using static Math_GARTARA.COMETH_Math_GARTARA;

namespace COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride
{
    /// <summary>
    /// Conduit de ventilation naturelle ou hybride
    /// </summary>
    class COMETH_Conduit_Ventilation_Naturelle_Hybride : COMETH_Objet, ICOMETH_Entree_Solveur
    {
        #region Attributs privés
        protected double m_Nid;                          // user
        protected double m_A_cond;                       // user
        protected double m_Kres;                         // user
        protected double m_dP_ref;                       // user
        protected double m_A_bouche_eq;                  // en cours de calcul dans this.calcul_debits_initial
        protected double m_A_section_cond;               // en cours de calcul dans this.calcul_debits_initial
        protected double m_Qv_fuites_Pref;    // Debit d'air de fuites calcule pour une difference de pression dP_ref en Mode Fonctionnement occupation
        protected double m_Qv_bouche_Pref;    // Débnit d'air de la bouche calcule pour une difference de pression dP_ref en Mode Fonctionnement occVS
        protected double[] m_dP_bea;                     // user
        protected double[] m_Qv_bea;                     // user
        protected double m_h_mot;                        // user
        protected double m_Crdbnr;                       // user
        protected double m_Cdep;                         // user
        protected double m_Qv_rep_dep_ven_hyb;           // user
        protected double m_Qv_rep_fuite_ven_hyb;         // user
        protected double m_Lambda_cond;                  // user
        protected double m_X_coud;                       // user
        protected double[] m_v_cond;                     // user
        protected double[] m_C_extr;                     // user
        protected double m_V_vent_ref;                   // user
        protected double m_Epsilon_Extr;                 // user
        /// <summary>
        /// Overwritten at every Run before the pressure balance is solved.
        /// </summary>
        protected double m_Pib;                          // en cours de calcul dans this.run
        private bool m_Is_Gestion_Assistance_Mecanique;

        // Resultats
        protected double m_D_cond;               //sera affiche dans les resultats
        protected double m_A_cond_rep_ext;
        protected double m_H_cond_rep_ext;
        protected double m_V_cond;
        protected double m_V_cond_corr;
        protected double m_V_cond_lim1;
        protected double m_V_cond_lim2;
        protected double m_C_extr_lim1;
        protected double m_dP_extr_lim1;
        protected double m_dP_extr_lim2;
        protected double m_C_extr_sta ;
        protected double m_dP_bouche;
        protected double m_dP_cond;
        protected double m_dP_coud;
        protected double m_dP_extr;
        protected double m_dP_mot;
        protected double m_Qv_rep_bou;               // Debit de repris des bouches du branchement
        /// <summary>
        /// Starting guess for the first solve. Each later solve starts from the previous solution,
        /// because Calcul_Qv_Cond seeds the solver with the current value.
        /// </summary>
        protected double m_Qv_cond = 0.1;            // Debit de repris des fuites du branchement plus le debit des dependitiers
        protected double m_Qv_rep_fuites;                // Debit de repris du conduit de ventilation naturelle
        protected double m_Q_rep_dep;
        protected double m_Theta_ET;
        private double m_Cdep_Cndbnr;
        private double m_Cd_A_bouche_eq_Rho_Ref;
        protected double m_T_extr1;
        protected double m_Cvent;
        private COMETH_Ventil_Specifique_Repris_Ven_Nat m_Ventil_Specifique_Repris_Ven_Nat;
        private COMETH_Ventil_Specifique_Souffle_Ven_Nat m_Ventil_Specifique_Souffle_Ven_Nat;
        #endregion

        #region Propriétées XML
        /// <summary>
        /// Caractéristique : 	perméabilité à l'air des dispositifs intérieurs d'obturation des trappes d'accès et gaines palières (CCTP)
        /// </summary>
        public double Nid
        {
            get { return m_Nid; }
            set { m_Nid = value; }
        }

        /// <summary>
        /// Caractéristique :	Section du conduit de ventilation naturelle.
        /// </summary>
        public double A_cond
        {
            get { return m_A_cond; }
            set { m_A_cond = value; }
        }

        /// <summary>
        /// Caractéristique : 	Kks : Coefficient de résistance hydraulique des conduits de ventilation naturelle (depend de la rugosite)
        /// </summary>
        public double Kres
        {
            get { return m_Kres; }
            set { m_Kres = value; }
        }

        /// <summary>
        /// Caractéristique :	Différence de pression de référence entre le réglage de la bouche (à 20 Pa) et celui de la résistance minimale.
        /// </summary>
        public double dP_ref 
        {
            get { return m_dP_ref; }
            set { m_dP_ref = value; }
        }
        
        /// <summary>
        /// Caractéristique : Section aéraulique équivalente du dispositif auto-réglable à l'unité de ventilation naturelle (induit à partir des propriétées physiques de cette unité)
        /// </summary>
        public double A_bouche_eq 
        {
            get { return m_A_bouche_eq; }
            set { m_A_bouche_eq = value; }
        }  
                
        /// <summary>
        /// Caractéristique : Section aéraulique du sous conducteur de suspente -> flu2 -> denominateur*D-Hydraulique²-> D-Hydraulique = rac(4/3,141592654*suspente¨ou)
        /// </summary>
        public double A_section_cond 
        {
            get { return m_A_section_cond; }
            set { m_A_section_cond = value; }
        }

        /// <summary>
        /// Caractéristique : Débit d'air de fuites pour la surperssion de référence.
        /// </summary>
        public double Qv_fuites_Pref 
        {
            get { return m_Qv_fuites_Pref; }
            set { m_Qv_fuites_Pref = value; }
        }

        /// <summary>
        /// Caractéristique : Débit d'air de la bouche d'extraction pour la surperssion de référence.
        /// </summary>
        public double Qv_bouche_Pref 
        {
            get { return m_Qv_bouche_Pref; }
            set { m_Qv_bouche_Pref = value; }
        }
        
        /// <summary>
        /// Caractéristique : 	Tableau des groupe bornes du débit de maximum/minimum
        /// </summary>
        public double[] dP_bea 
        {
            get { return m_dP_bea; }
            set { m_dP_bea = value; }
        }

        /// <summary>
        /// Caractéristique : Tableau des groupe bornes du débit de maximum/minimum
        /// </summary>
        public double[] Qv_bea 
        {
            get { return m_Qv_bea; }
            set { m_Qv_bea = value; }
        }
    
        /// <summary>
        /// Caractéristique : 	Hauteur motrice disponible
        /// </summary>
        public double h_mot 
        { 
            get { return m_h_mot; }
            set { m_h_mot = value; }
        }

        /// <summary>
        /// Caractéristique : Coefficient d'efficacité (CRDBNR) du groupe
        /// </summary>
        public double Crdbnr 
        {
            get { return m_Crdbnr; }
            set { m_Crdbnr = value; }
        }

        /// <summary>
        /// Caractéristique :	Débit d'air minimum du dépendityier (WC)
        /// </summary>
        public double Cdep 
        {
            get { return m_Cdep; }
            set { m_Cdep = value; }
        }

        /// <summary>
        /// Caractéristique : 	Débit d'air de dépendantier pour la ventilation hybride
        /// </summary>
        public double Qv_rep_dep_ven_hyb 
        {
            get { return m_Qv_rep_dep_ven_hyb; }
            set { m_Qv_rep_dep_ven_hyb = value; }
        }

        /// <summary>
        /// Caractéristique : 	Débit d'air de fuites pour la ventilation hybride
        /// </summary>
        public double Qv_rep_fuite_ven_hyb 
        {
            get { return m_Qv_rep_fuite_ven_hyb; }
            set { m_Qv_rep_fuite_ven_hyb = value; }
        }

        /// <summary>
        /// Caractéristique : 	Coefficient linéique de perte de charge des conduits circulaires
        /// </summary>
        public double Lambda_cond 
        {
            get { return m_Lambda_cond; }
            set { m_Lambda_cond = value; }
        }

        /// <summary>
        /// Caractéristique : Coefficient de perte de charge du coude
        /// </summary>
        public double X_coud 
        {
            get { return m_X_coud; }
            set { m_X_coud = value; }
        }

        /// <summary>
        /// Caractéristique : 	Tableau : vitesses de l'air
        /// </summary>
        public double[] v_cond 
        {
            get { return m_v_cond; }
            set { m_v_cond = value; }
        }

        /// <summary>
        /// Caractéristique : 	Tableau : Coefficient d'extraction en sortie de toiture 
        /// </summary>
        public double[] C_extr 
        {
            get { return m_C_extr; }
            set { m_C_extr = value; }
        }

        /// <summary>
        /// Caractéristique : 	Vitesse de référence
        /// </summary>
        public double V_vent_ref 
        {
            get { return m_V_vent_ref; }
            set { m_V_vent_ref = value; }
        }

        public double Epsilon_Extr 
        {
            get { return m_Epsilon_Extr; }
            set { m_Epsilon_Extr = value; }
        }

        /// <summary>
        /// Read only by Calcul_Debit_Repris_Ventilation_Hybride, so it has no effect on a conduit
        /// built as Naturelle. Copy does not set it, so it stays false until assigned.
        /// </summary>
        internal bool Is_Gestion_Assistance_Mecanique
        {
            get { return m_Is_Gestion_Assistance_Mecanique; }
            set { m_Is_Gestion_Assistance_Mecanique = value; }
        }
        #endregion

        #region Propriétées Calculées
        /// <summary>
        /// Diamètre induit à partir de la section du conduit de ventilation naturelle.
        /// </summary>
        public double D_cond
        {
            get { return m_D_cond; }
        }

        /// <summary>
        /// Caractéristique :	Surface calculée du conduit en zone extérieur
        /// </summary>
        public double A_cond_rep_ext
        {
            get { return m_A_cond_rep_ext; }
        }

        /// <summary>
        /// Caractéristique : hauteur en zone extérieur de la cheminée, considéré pour le calcul dP_coeff de dépression engendrée par le conduit de cheminée en extérieur
        /// </summary>
        public double H_cond_rep_ext
        {
            get { return m_H_cond_rep_ext; }
        }

        /// <summary>
        /// Caractéristique :	Vitesse de l'air dans le conduit de circulation d'air
        /// </summary>
        public double V_cond
        {
            get { return m_V_cond; }
        }

        /// <summary>
        /// Caractéristique :	Vitesse de l'air dans le conduit de circulation d'air corrigé
        /// </summary>
        public double V_cond_corr
        {
            get { return m_V_cond_corr; }
        }

        /// <summary>
        /// Caractéristique :	Vitesse lim1 de l'air dans le conduit corrigé
        /// </summary>
        public double V_cond_lim1
        {
            get { return m_V_cond_lim1; }
        }

        /// <summary>
        /// Caractéristique :	Vitesse lim2 de l'air dans le conduit corrigé
        /// </summary>
        public double V_cond_lim2
        {
            get { return m_V_cond_lim2; }
        }

        /// <summary>
        /// Caractéristique :	Vitesse corrigé au dessus de la vitesse de l'air limite du conduit de circulation d'air
        /// </summary>
        public double C_extr_lim1
        {
            get { return m_C_extr_lim1; }
        }

        /// <summary>
        /// Caractéristique :   Différence de pression lim1 dans le conduit
        /// </summary>
        public double dP_extr_lim1
        {
            get { return m_dP_extr_lim1; }
        }

        /// <summary>
        /// Caractéristique :  Différence de pression lim2 dans le conduit
        /// </summary>
        public double dP_extr_lim2
        {
            get { return m_dP_extr_lim2; }
        }

        /// <summary>
        /// Caractéristique :	Coefficient de débit de l'air extrait par le conduit de ventilation naturelle
        /// </summary>
        public double C_extr_sta
        {
            get { return m_C_extr_sta; }
        }

        /// <summary>
        /// Caractéristique :	Différence de pression au niveau de l'extraction de l'air
        /// </summary>
        public double dP_bouche 
        {
            get { return m_dP_bouche; }
        }  
        
        /// <summary>
        /// Caractéristique :	Différence de pression hors extraction des propriétés du conduit de ventilation naturelle
        /// </summary>
        public double dP_cond
        {
            get { return m_dP_cond; }
        }

        /// <summary>
        /// Caractéristique : 	Différence de pression hors extraction des propriétés du conduit
        /// </summary>
        public double dP_coud
        {
            get { return m_dP_coud; }
        }

        /// <summary>
        /// Caractéristique :	Différence de pression d'extraction du conduit de ventilation naturelle
        /// </summary>
        public double dP_extr
        {
            get { return m_dP_extr; }
        }

        /// <summary>
        /// Fonction :	Estime la différence de pression produite par la différence des poids volumiques du conduit intérieur (relatif à la bouche de sortie d'air) et de l'air extérieur
        /// </summary>
        public double dP_mot
        {
            get { return m_dP_mot; }
        }

        /// <summary>
        /// Caractéristique : Débit d'air de la bouche d'extraction dans le conduit.
        /// </summary>
        public double Qv_rep_bou
        {
            get { return m_Qv_rep_bou; }
        }

        /// <summary>
        /// Caractéristique : 	Débit d'air de la bouche d'extraction dans le conduit.
        /// </summary>
        public double Qv_cond
        {
            get { return m_Qv_cond; }
        }

        /// <summary>
        /// Caractéristique :	Débit d'air de fuites dans le conduit.
        /// </summary>
        public double Qv_rep_fuites 
        {
            get { return m_Qv_rep_fuites; }
        }

        /// <summary>
        /// Caractéristique :	Débit d'air du dépendantier dans le conduit.
        /// </summary>
        public double Q_rep_dep 
        {
            get { return m_Q_rep_dep; }
        }

        /// <summary>
        /// Caractéristique :	Température des extractions
        /// </summary>
        public double Theta_ET 
        {
            get { return m_Theta_ET; }
        }

        public double T_extr1
        {
            get { return m_T_extr1; }
        }

        public double Cvent
        {
            get { return m_Cvent; }
        }

        /// <summary>
        /// Caractéristique :	référence à la ventilation spécifique de repris de la VMCII Naturelle correspondant à la bouche considéré
        /// </summary>
        public COMETH_Ventil_Specifique_Repris_Ven_Nat Ventil_Specifique_Repris_Ven_Nat
        {
            get { return m_Ventil_Specifique_Repris_Ven_Nat; }
            set { m_Ventil_Specifique_Repris_Ven_Nat = value; }
        }

        /// <summary>
        /// Caractéristique :	référence à la ventilation spécifique de souffle de la VMCII Naturelle correspondant à la bouche considéré
        /// </summary>
        public COMETH_Ventil_Specifique_Souffle_Ven_Nat Ventil_Specifique_Souffle_Ven_Nat
        {
            get { return m_Ventil_Specifique_Souffle_Ven_Nat; }
            set { m_Ventil_Specifique_Souffle_Ven_Nat = value; }
        }
        #endregion

        #region Constantes
        /// <summary>
        /// Exponent of the leak law Qv = Kres * A_cond * dP^0.667, used for both bouche types and
        /// for the leak split.
        /// </summary>
        private const double m_exp_dP = 0.667;
        #endregion

        #region Déclaration objets
        private ICOMETH_Solveur_Zero m_Solveur_Zero;
        #endregion

        #region Delegate and Event



        /// <summary>
        /// Both delegates are bound once in the constructor, so the ventilation type and bouche
        /// type cannot change after construction.
        /// </summary>
        delegate void D_Calcul_Debit_Repris();
        D_Calcul_Debit_Repris Calcul_Debit_Repris;

        delegate void D_Calcul_dP_bouche();
        D_Calcul_dP_bouche Calcul_dP_Bouche;
        #endregion

        public COMETH_Conduit_Ventilation_Naturelle_Hybride(ICOMETH_Conduit_Ventilation_Naturelle_Hybride aVentilation_Naturelle_Hybride,E_Type_Ventilation_NatHyb a_type_vent)
        {
            // Copy must run first, because the two products below read the copied fields.
            Copy(aVentilation_Naturelle_Hybride);
            // Cdep * Crdbnr is used as a fixed product in every leak split.
            m_Cdep_Cndbnr = m_Cdep * m_Crdbnr;
            // sqrt(1/0.6) is about 1.291, so this is about 0.878 * A_bouche_eq. For example,
            // A_bouche_eq = 0.01 gives about 0.00878.
            m_Cd_A_bouche_eq_Rho_Ref = 0.68 * m_A_bouche_eq * System.Math.Pow(1/0.6, 0.5);

            
            // Any type other than Naturelle or Hybride throws here, at construction.
            if (a_type_vent == E_Type_Ventilation_NatHyb.Naturelle)
            {
                Calcul_Debit_Repris = Calcul_Debit_Repris_Ventilation_Naturelle;
            }
            else if (a_type_vent == E_Type_Ventilation_NatHyb.Hybride)
            {
                Calcul_Debit_Repris = Calcul_Debit_Repris_Ventilation_Hybride;
            }
            else
            {
                //E_Type_Ventilation_Naturelle_Hybride.Performance est traité apart
                throw new System.NotImplementedException();
            }

            // Any bouche type other than Fixe or AutoReglable throws here, so Calcul_dP_Bouche is
            // never left unbound.
            if (aVentilation_Naturelle_Hybride.id_type_bouche == E_Type_Bouche_Extraction.Fixe)
            {
                Calcul_dP_Bouche = Calcul_dP_Extraction_Bouche_Fixe;
            }
            else if (aVentilation_Naturelle_Hybride.id_type_bouche == E_Type_Bouche_Extraction.AutoReglable)
            {
                Calcul_dP_Bouche = Calcul_dP_Extraction_Bouche_Autoreglable;
            }
            else
            {
                throw new NotImplementedException();
            }

            // One solver per conduit, reused on every Run. Its name carries the group index.
            m_Solveur_Zero = new COMETH_Solveur_Zero_Brent(System.Math.Pow(10, -4), 500, - 0.1, 0.1, - 0.1, "Ventilation Naturelle Hybride du groupe " + aVentilation_Naturelle_Hybride.Groupe_Index.ToString());
        }

        /// <summary>
        /// The array fields dP_bea, Qv_bea, v_cond and C_extr share their arrays with the source
        /// object rather than holding copies.
        /// </summary>
        private void Copy(ICOMETH_Conduit_Ventilation_Naturelle_Hybride aVentilation_Naturelle_Hybride)
        {
            m_Nid = aVentilation_Naturelle_Hybride.Nid;
            m_A_cond = aVentilation_Naturelle_Hybride.A_cond;
            m_Kres = aVentilation_Naturelle_Hybride.Kres;
            m_dP_ref = aVentilation_Naturelle_Hybride.dP_ref;
            m_dP_bea = aVentilation_Naturelle_Hybride.dP_bea;
            m_Qv_bea = aVentilation_Naturelle_Hybride.Qv_bea;
            m_h_mot = aVentilation_Naturelle_Hybride.h_mot;
            m_Crdbnr = aVentilation_Naturelle_Hybride.Crdbnr;
            m_Cdep = aVentilation_Naturelle_Hybride.Cdep;
            m_Qv_rep_dep_ven_hyb = aVentilation_Naturelle_Hybride.Qv_rep_dep_ven_hyb;
            m_Qv_rep_fuite_ven_hyb = aVentilation_Naturelle_Hybride.Qv_rep_fuite_ven_hyb;
            m_Lambda_cond = aVentilation_Naturelle_Hybride.Lambda_cond;
            m_X_coud = aVentilation_Naturelle_Hybride.X_coud;
            m_v_cond = aVentilation_Naturelle_Hybride.v_cond;
            m_C_extr = aVentilation_Naturelle_Hybride.C_extr;
            m_V_vent_ref = aVentilation_Naturelle_Hybride.V_vent_ref;
            m_Epsilon_Extr = aVentilation_Naturelle_Hybride.Epsilon_Extr;
            m_Qv_bouche_Pref = aVentilation_Naturelle_Hybride.Qv_bouche_Pref;
            m_Qv_fuites_Pref = aVentilation_Naturelle_Hybride.Qv_fuites_Pref;
            m_A_bouche_eq = aVentilation_Naturelle_Hybride.A_bouche_eq;
            m_A_section_cond = aVentilation_Naturelle_Hybride.A_section_cond;
            m_Qv_rep_dep_ven_hyb = aVentilation_Naturelle_Hybride.Qv_rep_dep_ven_hyb;
            m_Qv_rep_fuite_ven_hyb = aVentilation_Naturelle_Hybride.Qv_rep_fuite_ven_hyb;
        }

        /// <summary>
        /// Méthode : 	Calcul la première résistance du conduit de ventilation naturelle avec le débit d'air forfaitaire puis permet la mise à jour régulière du débit d'air de la ventilation naturelle.
        /// </summary>
        /// <param name="aPib"> Différence de poids volumiques entre l'air extérieur Rho_ext et l'air des conduits Rho_conduit</param>
        public void Run(double aPib)
        {
            // Calcul_dP_Tirage_Thermique must run before the solve. Function_To_Solve subtracts
            // m_dP_mot but never recomputes it.
            m_Pib = aPib;
            Calcul_dP_Tirage_Thermique();
           
            Calcul_Qv_Cond();

            // Runs after the solve because it reads m_Qv_cond, m_V_cond and m_dP_bouche. The last
            // two hold what the solver's last Function_To_Solve evaluation left.
            Calcul_Debit_Repris();
        }

        public double Function_To_Solve(double x)
        {
            // Writes m_Qv_cond as a side effect, so every solver evaluation changes the object's
            // state.
            m_Qv_cond = x;
            Calcul_dP_Hors_Tirage_Thermique();
            // The residual is zero when the losses through the bouche, the conduit, the bend and
            // the roof outlet equal the driving pressure.
            return m_dP_extr + m_dP_cond + m_dP_coud + m_dP_bouche - m_dP_mot;
        }

        /// <summary>
        /// Méthode : 	Calcul le débit ventilation dans le conduit de ventilation naturelle
        /// </summary>
        public void Calcul_Qv_Cond()
        {
            // Warm start from the last solution, or from 0.1 on the first call.
            m_Solveur_Zero.xinit = m_Qv_cond;
            COMETH_SolutionSolveur lSolutionSolveur = m_Solveur_Zero.Solve(this);
            m_Qv_cond = lSolutionSolveur.Solution;
        }


        public void Calcul_dP_Hors_Tirage_Thermique()
        {
            // Calcul_dP_Conduit_Coude must come before Calcul_dP_Extracteur, because it sets
            // m_V_cond, which the extractor calculation reads.
            Calcul_dP_Bouche();
            Calcul_dP_Conduit_Coude();
            Calcul_dP_Extracteur();
        }

        /// <summary>
        /// Méthode : 	Calcul le dP de la bouche d'extraction dans le conduit (extraction n'Bouche_V2018_Fixe Extraction),Sans fonction dans le XLM
        /// </summary>
        public void Calcul_dP_Extraction_Bouche_Fixe()
        {
            // Qv * |Qv| keeps the sign, so reverse flow gives a negative dP. The law passes
            // through dP_ref at Qv = Qv_bouche_Pref + Qv_fuites_Pref. Example: dP_ref 20, that sum
            // 0.02 and Qv 0.01 give 20 * 0.0001 / 0.0004 = 5.
            m_dP_bouche = m_dP_ref * m_Qv_cond * System.Math.Abs(m_Qv_cond) / System.Math.Pow(m_Qv_bouche_Pref + m_Qv_fuites_Pref, 2);
        }

        /// <summary>
        /// Méthode : 	Calcul le dP de la bouche par interpolations de tableaux (extraction de l'air).
        /// </summary>
        public void Calcul_dP_Extraction_Bouche_Autoreglable()
        {
            // dP_bea and Qv_bea need at least six entries, indices 0 to 5. The leak at each table
            // point is evaluated at that point's pressure.
            double lQv_fuites_min = m_Kres * m_A_cond * System.Math.Pow(dP_bea[5], m_exp_dP);
            double lQv_fuites_max = m_Kres * m_A_cond * System.Math.Pow(dP_bea[0], m_exp_dP);

            // Above the last table point, the curve is extrapolated quadratically through
            // dP_bea[5].
            if (m_Qv_cond > m_Qv_bea[5] + lQv_fuites_min)
            {   //Qv_cond > Qv_bea(6)+Qv_fuites_min
                // This method overwrites m_Qv_fuites_Pref, so the Qv_fuites_Pref property
                // afterwards reflects the last branch taken, not the copied input.
                m_Qv_fuites_Pref = lQv_fuites_min;
                m_dP_bouche = dP_bea[5] * System.Math.Pow(m_Qv_cond / (m_Qv_bea[5] + m_Qv_fuites_Pref), 2);
            }
            else if (m_Qv_cond <= 0)
            {
                // Zero or reverse flow uses a quadratic through the first point. Squaring drops
                // the sign, so the leading minus restores it.
                m_Qv_fuites_Pref = lQv_fuites_max;
                m_dP_bouche = -dP_bea[0] * Math.Pow(m_Qv_cond / (m_Qv_bea[0] + m_Qv_fuites_Pref), 2);
            }
            else
            {
                // Between zero and the first point, the curve is a quadratic through the origin
                // and dP_bea[0].
                if (m_Qv_cond <= m_Qv_bea[0] + lQv_fuites_max)
                {   //0<=Qv_cond <= Qv_bea(1)+Qv_fuites_max
                    m_Qv_fuites_Pref = lQv_fuites_max;
                    m_dP_bouche = dP_bea[0] * System.Math.Pow(m_Qv_cond / (m_Qv_bea[0] + m_Qv_fuites_Pref), 2);
                }
                else
                {
                    // lQv_fuites_1 keeps the previous point's leak, so each interval uses its own
                    // two end flows, Qv_bea plus the leak at that point.
                    double lQv_fuites_1 = lQv_fuites_max;
                    m_Qv_fuites_Pref = lQv_fuites_max;
                    int t = 1;
                    // The outer test keeps t at 5 or below. At t = 5 the bound equals Qv_bea[5] +
                    // lQv_fuites_min, which was already excluded, so t < 6 is only a backstop.
                    while (m_Qv_cond > m_Qv_bea[t] + m_Qv_fuites_Pref && t < 6)
                    {   //.Qv_fuites_min <Qv_cond <Qv_bea(6)+Qv_fuites_min
                        t++;
                        lQv_fuites_1 = m_Qv_fuites_Pref;
                        m_Qv_fuites_Pref = m_Kres * m_A_cond * System.Math.Pow(dP_bea[t], m_exp_dP);
                    }
                    // Linear interpolation in flow. Example: points (flow 0.02, dP 10) and (0.03,
                    // 20) with Qv_cond 0.025 give 10 + 10 / 0.01 * 0.005 = 15.
                    m_dP_bouche = m_dP_bea[t - 1] + (m_dP_bea[t] - m_dP_bea[t - 1]) / (m_Qv_bea[t] + m_Qv_fuites_Pref - m_Qv_bea[t - 1] - lQv_fuites_1) * (m_Qv_cond - m_Qv_bea[t - 1] - lQv_fuites_1);
                }
            }
        }

        /// <summary>
        /// Méthode : 	Calcul le dP au niveau du coude du conduit de ventilation naturelle. 
        /// </summary>
        private void Calcul_dP_Conduit_Coude()
        {
            // A_section_cond must be nonzero. The sign of m_V_cond follows m_Qv_cond, and later
            // branches rely on that sign.
            m_V_cond = m_Qv_cond / m_A_section_cond;
            // V * |V| keeps the loss in the same direction as the flow, as in the bend line below.
            m_dP_cond = 0.125 * m_Lambda_cond * m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int * m_V_cond * System.Math.Abs(m_V_cond);
            m_dP_coud = 0.5 * m_X_coud * m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int * m_V_cond * System.Math.Abs(m_V_cond);
        }


        /// <summary>
        /// Méthode : 	Calcul la pression du conduit de ventilation naturelle en fonction de la vitesse du vent.
        /// </summary>
        private void Calcul_dP_Extracteur()
        {
            // With no wind and upward flow, only the Epsilon quadratic law applies and the table
            // is not used.
            if (Climat.Vent.Valeur == 0 & m_V_cond > 0.0)
            {
                m_dP_extr = 0.25 * (m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int + Climat.Rho_ext.Valeur) * m_Epsilon_Extr * System.Math.Pow(m_V_cond, 2);
            }
            else
            {
                // Brings the speed back to the reference wind so that v_cond and C_extr apply.
                // Example: V_cond 2, V_vent_ref 4 and wind 8 give 1.
                m_V_cond_corr = m_V_cond * m_V_vent_ref / Climat.Vent.Valeur;
                // lim1 is the last tabulated speed converted to the actual wind. C_extr is read at
                // v_cond's last index, so it must be at least as long as v_cond.
                m_V_cond_lim1 = (m_v_cond[m_v_cond.Length - 1]) * Climat.Vent.Valeur / m_V_vent_ref;
                m_C_extr_lim1 = m_C_extr[m_v_cond.Length - 1];
                m_dP_extr_lim1 = 0.5 * Climat.Rho_ext.Valeur * m_C_extr_lim1 * Math.Pow(Climat.Vent.Valeur, 2);

                // Finds the first multiplier from 2 up to 20 at which the Epsilon law reaches the
                // lim1 pressure. At 20 the search stops even if it does not.
                int t = 2;

                while ((0.25 * (m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int + Climat.Rho_ext.Valeur) * m_Epsilon_Extr * Math.Pow(t * m_V_cond_lim1, 2) < m_dP_extr_lim1) && (t < 20))
                {
                    t++;
                }
                m_V_cond_lim2 = t * m_V_cond_lim1;
                m_dP_extr_lim2 = 0.25 * (m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int + Climat.Rho_ext.Valeur) * m_Epsilon_Extr * Math.Pow(m_V_cond_lim2, 2);
                int i = 1;
                if (m_V_cond <= 0)
                {
                    // Zero or reverse flow takes the first table coefficient, C_extr[0].
                    m_dP_extr = 0.5 * Climat.Rho_ext.Valeur * m_C_extr[0] * Math.Pow(Climat.Vent.Valeur, 2);
                }
                else
                {
                    if (m_V_cond < m_V_cond_lim1)
                    {
                        // Finds i with v_cond[i-1] < V_cond_corr <= v_cond[i], stopping at the
                        // last index. v_cond needs at least two entries, with no two equal
                        // consecutive values. Below v_cond[0] the first interval is extrapolated.
                        i = 1;
                        while (m_V_cond_corr > m_v_cond[i] && i < m_v_cond.Length - 1)
                        {
                            i++;
                        }

                        double lC_extr_sta = m_C_extr[i - 1] + (m_C_extr[i] - m_C_extr[i - 1]) / (m_v_cond[i] - m_v_cond[i - 1]) * (m_V_cond_corr - m_v_cond[i - 1]);
                        m_dP_extr = 0.5 * Climat.Rho_ext.Valeur * lC_extr_sta * Math.Pow(Climat.Vent.Valeur, 2);

                    }
                    else
                    {
                        if (m_V_cond < m_V_cond_lim2)
                        {
                            // Linear blend between lim1 and lim2, so the tabulated law and the
                            // Epsilon law meet without a jump.
                            m_dP_extr = m_dP_extr_lim1 + (m_V_cond - m_V_cond_lim1) / (m_V_cond_lim2 - m_V_cond_lim1) * (m_dP_extr_lim2 - m_dP_extr_lim1);
                        }
                        else
                        {
                            // Beyond lim2, wind no longer enters and only the Epsilon quadratic
                            // law applies.
                            m_dP_extr = 0.25 * (m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int + Climat.Rho_ext.Valeur) * m_Epsilon_Extr * Math.Pow(m_V_cond, 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Méthode : 	Estime la différence de pression produite par la différence des poids volumiques du conduit intérieur (relatif à la bouche de sortie d'air) et de l'air extérieur.
        /// </summary>
        private void Calcul_dP_Tirage_Thermique()
        {
            // Stack pressure is h_mot * g * (Rho_ext - Rho_int) plus Pib. Example: h_mot 10 and a
            // density difference of 0.05 give 4.905 Pa, before Pib.
            m_dP_mot = m_h_mot * 9.81 * (Climat.Rho_ext.Valeur - m_Ventil_Specifique_Repris_Ven_Nat.Rho_Int) + m_Pib;
        }


        /// <summary>
        /// Méthode : 	Calcul les relations de débits de fuites et de bouche dans le conduit de ventilation naturelle. (utile pour la ventilation de notion 2 (ventilation hybride))
        /// </summary>
        private void Calcul_Debit_Repris_Ventilation_Naturelle()
        {

            // The leak is driven by |dP_bouche|, so it is never negative, whatever the flow
            // direction.
            double lQv_fuites = m_Kres * m_A_cond * Math.Pow(Math.Abs(m_dP_bouche), m_exp_dP);

            // The sign of m_V_cond picks one direction. The other pair is zeroed, so extraction
            // and supply never both carry leak flows. The fuite flow is set before the dep flow
            // because the dep flow reads it.
            if (m_V_cond >= 0)
            {
                //Mode repris          
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_fuite = -lQv_fuites * m_Nid * m_Qv_cond / (m_Cd_A_bouche_eq_Rho_Ref + lQv_fuites); //depend de m_Qv_cond
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_dep = -m_Cdep_Cndbnr * (m_Nid * m_Qv_cond + m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_fuite);     //depend de m_Qv_cond

                //Mode soufflage
                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_fuite = 0;
                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_dep = 0;
            }
            else
            {
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_fuite = 0;
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_dep = 0;

                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_fuite = -lQv_fuites * m_Nid * m_Qv_cond / (m_Cd_A_bouche_eq_Rho_Ref + lQv_fuites); //depend de m_Qv_cond;
                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_dep = -m_Cdep_Cndbnr * (m_Nid * m_Qv_cond + m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_fuite);//depend de m_Qv_cond
            }
            MAJ_Debit_Volumique_Massique();
        }

        /// <summary>
        /// Méthode : 	Calcul les relations de débits de fuites et de bouche dans le conduit de ventilation naturelle. (pour le mode performance de la ventilation hybride)
        /// </summary>
        private void Calcul_Debit_Repris_Ventilation_Hybride()
        {
            if (m_Is_Gestion_Assistance_Mecanique)
            {
                // In assisted mode the user's fixed hybrid flows are used, whatever the solved
                // Qv_cond.
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_fuite = m_Qv_rep_fuite_ven_hyb;
                m_Ventil_Specifique_Repris_Ven_Nat.Qv_rep_dep = m_Qv_rep_dep_ven_hyb;

                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_fuite = 0;
                m_Ventil_Specifique_Souffle_Ven_Nat.Qv_souf_dep = 0;

                //Mode hybride//
                MAJ_Debit_Volumique_Massique();
            }
            else
            {
                Calcul_Debit_Repris_Ventilation_Naturelle();
            }
        }

        /// <summary>
        /// Extraction is updated first. Supply air is then set to outdoor conditions before its
        /// flows are recomputed.
        /// </summary>
        private void MAJ_Debit_Volumique_Massique()
        {
            //repris
            m_Ventil_Specifique_Repris_Ven_Nat.Calcul_Debits_Volumiques();
            m_Ventil_Specifique_Repris_Ven_Nat.Calcul_Massique_Specifique();

            //soufflage
            m_Ventil_Specifique_Souffle_Ven_Nat.Temp_Souff = Climat.Theta_ext.Valeur;
            // Air density from temperature in degrees Celsius. Example: 20 °C gives 350.4 / 293 =
            // 1.196.
            m_Ventil_Specifique_Souffle_Ven_Nat.Rho_Souff = 350.4 / (273.0 + m_Ventil_Specifique_Souffle_Ven_Nat.Temp_Souff);
            m_Ventil_Specifique_Souffle_Ven_Nat.W_Souff = Climat.Wesite.Valeur;
            m_Ventil_Specifique_Souffle_Ven_Nat.Set_Type_Echange_Air(E_Type_Echange_Air.Emetteur_Naturel_Emetteur_Mecanique_Exterieur);
            m_Ventil_Specifique_Souffle_Ven_Nat.Set_Type_Echange_Air(E_Type_Echange_Air.Emetteur_Naturel_Emetteur_Mecanique_Exterieur);
            m_Ventil_Specifique_Souffle_Ven_Nat.Calcul_Debits_Volumiques();
            m_Ventil_Specifique_Souffle_Ven_Nat.Calcul_Massique_Specifique();
        }

    }
}
