using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

using System;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Base for combustion generators. Subclasses must provide PertesChargeNulle and may override
    /// the efficiency, power and energy steps. Internal values ending in "act" are per unit of
    /// Data.Rdim and are scaled back up in Calcul_Final_Donnees_Sortie.
    /// </summary>
    internal abstract class COMETH_Generateur_Combustion : COMETH_Generateur
    {
        protected double m_Pn_Gen;                //Pnom_i     [W]       [1;100000000][5000,0;...]
        protected double m_Wveille;              //Wveille      [W]       [1;10000]
        protected double m_Waux_nom;           //P_el aux [W]       [1;10000]
        protected double m_Qpo30;                //Via Presgen [W]       [1;10000]
        protected double m_Rpn;                  //Rendement nominal [%]       [50;100]
        protected double m_Rpint;                //Rendement intermédiaire [%]       [50;100]
        protected double m_Pint;                 //Puissance intermédiaire [%]         [30;100]
        private double m_Theta_Fonc_Max;       //Température de fonctionnement [?C]      [<60?C, =60?C, >60?C (?C)]
        private double m_Theta_Fonc_Min;       //Température de fonctionnement [?C]      [<60?C, =60?C, >60?C (?C)]

        //Déclarations
        protected double m_P_elec_aux { get { return bd; } set { bd = value; } }   //Consommation électrique des auxiliaires [W] (Waux_Pro du générateur)
        protected double m_Qp0;          //Pertes de charge lorsque générateur en fonctionnement
        /// <summary>
        /// Updated only in Post_Calculs_Communs_Tous_Postes when aQreq &gt; 0, so it holds the
        /// losses of the last hour that had demand.
        /// </summary>
        protected double m_Qp0_prev;     //Pertes de charge du pas de temps précédant le fonctionnement
        protected double m_Qpx;          //Perte chargées durant les phases de fonctionnement
        protected double m_Qreqact;      //Besoin réel via intégration SaunAmont
        private double m_Qprelec_act; //Productions électriques, mise à jour à chaque fois que le générateur fonctionne, nulle sinon

        protected double m_Qfouact;      //Energie fournie générateur


        public RE2020.Extensions.E_Mode_Fonctionnement_Combustion Id_a_fonctionne { get; set; } //RT2012 : Indicateur_fonct_ch|Indicateur_fonct_ecs
        public RE2020.Extensions.E_Mode_Fonctionnement_Combustion Id_a_fonctionne_h_plus_1 { get; set; }//RT2012 : Indicateur_Fonct_ch_prev,Indicateur_Fonct_ecs_prev
        /// <summary>
        /// Set from Id_a_fonctionne_h_plus_1 at each new hour. That field is then reset to Aucun
        /// and set again only when the generator runs, so this one tells whether it ran in the
        /// previous hour and in which mode.
        /// </summary>
        protected RE2020.Extensions.E_Mode_Fonctionnement_Combustion m_Id_a_fonctionne_h_1;

        protected double m_Phi_threcact; //Assimilé à du chauffage
        protected double m_Wauxact;      //électricité consommée par les auxiliaires
        protected double m_ETAeff_pc;    //Rendement effectif en %
        protected double m_PCSI;         //Pouvoir calorifique supérieur internet correspond au gaz naturel
        protected double m_a_nom;         //Pente à charge nomcale
        protected double m_a_int;         //Pente à charge intermédiaire
        protected double m_Rpn_theta;     //Rendement à charge nominale corrigé par la température
        protected double m_Rpint_theta;   //Rendement a charge intermédiaire corrigé par la température
        protected double m_Fx;
        protected double m_Parret = 0;   //Pertes à l'arrêt du générateur

        protected double m_Q_veilleuse;

        protected bool m_Iecs_seule = false;//si générateur autonomePV alors ecs seule et on fait les calculs spécifiques 
        protected double m_Theta_mes_nom = 0;//Température de mesure du rendement à charge nominale                        
        protected double m_Theta_mes_int = 0;//Température de mesure du rendement à charge intermediaire                     
        private COMETH_Module_Cogeneration m_Module_Cogeneration;
        protected double m_Qpmini = 0;
        protected double m_Qparret = 0;
        protected double m_Fmaj = 0;
        protected double m_Rat_Fonct_ECS_h_1 = 0;
        protected double m_P_Qp_g = 0;
        protected double m_P_Qp_g_fonc = 0;
        protected double m_Theta_aval_corr = 0;
        /// <summary>
        /// Caps on the nominal and intermediate efficiencies in percent, computed in the
        /// constructor. Example without cogeneration: PCSI 0.9 gives 0.999 * 0.9 * 100 = 89.91.
        /// </summary>
        public double Rpnom_max;
        public double Rpint_max;



        public double Theta_Fonc_Min { get { return m_Theta_Fonc_Min; } set { m_Theta_Fonc_Min = value; } }
        public double Theta_Fonc_Max { get { return m_Theta_Fonc_Max; } set { m_Theta_Fonc_Max = value; } }
        public double Wveille { get { return m_Wveille; } set { m_Wveille = value; } }
        public double Waux_nom { get { return m_Waux_nom; } set { m_Waux_nom = value; } }
        public double Qpo30 { get { return m_Qpo30; } set { m_Qpo30 = value; } }
        public double Rpn { get { return m_Rpn; } set { m_Rpn = value; } }
        public double Rpint { get { return m_Rpint; } set { m_Rpint = value; } }
        public double Pint { get { return m_Pint; } set { m_Pint = value; } }
        public double Qp0 { get { return m_Qp0; } }
        public double Qpx { get { return m_Qpx; } }
        public double Qreqact { get { return m_Qreqact; } }
        public double Qfouact { get { return m_Qfouact; } }
        public double Qprelec_act { get { return m_Qprelec_act; } set { m_Qprelec_act = value; } }
        public double PHIthrecaxt { get { return m_Phi_threcact; } }
        public double Wauxact { get { return m_Wauxact; } }
        public double ETAeff_pc { get { return m_ETAeff_pc; } }
        public double PCSI { get { return m_PCSI; } }
        public double a_nom { get { return m_a_nom; } }
        public double Rpn_teta { get { return m_Rpn_theta; } }
        public double Rpint_teta { get { return m_Rpint_theta; } }
        public double Fx { get { return m_Fx; } }
        public double Parret { get { return m_Parret; } }
        public double Tcharge { get { return m_Taux_Charge; } }
        public double Waux_pro { get { return m_P_elec_aux; } }

        /// <summary>
        /// Set by the constructor, either to the cogeneration module's indicator or to
        /// Indicateur_Fonctionnement_Sans_Cogeneration.
        /// </summary>
        internal delegate void D_Indicateur_Fonctionnement(double aQreq, double aRat_puiDispo);
        internal D_Indicateur_Fonctionnement Indicateur_Fonctionnement_Ch;

        private delegate void D_PertesEtConsommationsArret_Chauffage(double aRat_puiDispo);
        private D_PertesEtConsommationsArret_Chauffage PertesEtConsommationsArret_Chauffage;

        private delegate void D_PertesEtConsommationsArret_ECS();
        private D_PertesEtConsommationsArret_ECS PertesEtConsommationsArret_ECS;

        private delegate void D_ProductionElectrique_Chauffage(double aRat_puiDispo);
        private D_ProductionElectrique_Chauffage ProductionElectrique_Chauffage;

        private delegate void D_ProductionElectrique_ECS(double aRat_puiDispo);
        private D_ProductionElectrique_ECS ProductionElectrique_ECS;

        //-------------------Methodes------------------
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="aGenerateur_Combustion"></param>
        /// <param name="aData_Sortie_Generateur"></param>
        /// <param name="aPos_Gen"></param>
        /// <param name="Id_raccord_gnr"></param>
        protected COMETH_Generateur_Combustion(COMETH_Data_Generateur_Combustion aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int Id_raccord_gnr) : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, Id_raccord_gnr)
        {
          // This must come before the Rpnom_max and Rpint_max lines, which read m_PCSI and
          // m_Pn_Gen. The base constructor has already set m_Pmax.
          Copy(aGenerateur_Combustion);
          // Only these two connection types assign the stop-loss delegates. With any other value
          // they stay null, and the first stopped hour throws when they are invoked.
          if (m_Idraccord_Gnr == (int)E_Raccord_Gnr.Raccord_Permanent)
          {
            PertesEtConsommationsArret_Chauffage = PertesEtConsommationsArret_Chauffage_Raccord_Permanent;
            PertesEtConsommationsArret_ECS = PertesEtConsommationsArret_ECS_Raccord_Permanent;
          }
          else if (m_Idraccord_Gnr == (int)E_Raccord_Gnr.Collecteur_Aller)
          {
            PertesEtConsommationsArret_Chauffage = PertesEtConsommationsArret_Chauffage_Isole_Hydrauliquement;
            PertesEtConsommationsArret_ECS = PertesEtConsommationsArret_ECS_Isole_Hydrauliquement;
          }

          Indicateur_Fonctionnement_Ch = null;
          m_Module_Cogeneration = null;
          if (aGenerateur_Combustion.IModule_Cogeneration != null)
          {
            m_Module_Cogeneration = new COMETH_Module_Cogeneration(aGenerateur_Combustion.IModule_Cogeneration);
            // With cogeneration, both the operating indicator and the electrical production come
            // from the module. Transfert_Data is called after the delegates are wired.
            Indicateur_Fonctionnement_Ch = m_Module_Cogeneration.Indicateur_Fonctionnement;
            ProductionElectrique_Chauffage = m_Module_Cogeneration.Production_Electricite_Mode_Chauffage;
            ProductionElectrique_ECS = m_Module_Cogeneration.Production_Electricite_Mode_ECS;
            m_Module_Cogeneration.Transfert_Data(this);
            // Example: PCSI 0.9, Pn_Prelec 1000 and Pn_Gen 20000 give 0.05, and R_Prelec 9 gives 9
            // / 90 = 0.1. The minimum, 0.05, yields 0.999 * 90 * 0.95 ≈ 85.41. The same inputs
            // give Rpint_max = 0.999 * 0.9 * (100 - 10) ≈ 80.92.
            Rpnom_max = 0.999 * m_PCSI * 100 * (1.0 - Math.Min(m_Module_Cogeneration.Pn_Prelec / m_Pn_Gen, m_Module_Cogeneration.R_Prelec / (100 * m_PCSI)));
            Rpint_max = 0.999 * m_PCSI * (100 - m_Module_Cogeneration.R_Prelec / m_PCSI);
          }
          else
          {
            Indicateur_Fonctionnement_Ch = Indicateur_Fonctionnement_Sans_Cogeneration;
            ProductionElectrique_Chauffage = ProductionElectrique_Chauffage_Sans_Coge;
            ProductionElectrique_ECS = ProductionElectrique_ECS_Sans_Coge;
            Rpnom_max = 0.999 * m_PCSI * 100;
            Rpint_max = 0.999 * m_PCSI * 100;
          }
        }

        /// <summary>
        /// Transfert des datas dans l'objet
        /// </summary>
        /// <param name="aGenerateur_Combustion"></param>
        private void Copy(COMETH_Data_Generateur_Combustion aGenerateur_Combustion)
        {
          m_Wveille = aGenerateur_Combustion.W_veille;
          m_Waux_nom = aGenerateur_Combustion.W_aux_nom;
          m_Qpo30 = aGenerateur_Combustion.Q_po_30;
          m_Rpn = aGenerateur_Combustion.R_pn;
          m_Rpint = aGenerateur_Combustion.R_Pint;
          m_Pint = aGenerateur_Combustion.Pint;
          m_PCSI = aGenerateur_Combustion.PCSI;

          m_P_Qp_g = aGenerateur_Combustion.P_Qp_g;
          m_P_Qp_g_fonc = aGenerateur_Combustion.P_Qp_g_fonc;

          m_Pn_Gen = aGenerateur_Combustion.Pn_Gen;
          m_Theta_Fonc_Max = aGenerateur_Combustion.Theta_Fonc_Max;
          m_Theta_Fonc_Min = aGenerateur_Combustion.Theta_Fonc_Min;

          m_Fmaj = aGenerateur_Combustion.Fmaj;
          m_Q_veilleuse = aGenerateur_Combustion.P_abs_veilleuse;

        }
        /// <summary>
        /// Initialisation des variables au nouveau pas d'heure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
          // This must run before the base reset, which sets m_Rat_Fonct_ECS to 0; the
          // isolated-circuit stop losses need last hour's ratio.
          m_Rat_Fonct_ECS_h_1 = m_Rat_Fonct_ECS;
          m_Qfouact = 0;
          base.COMETH_Generateur_OnNewHour(sender, e);
          m_Id_a_fonctionne_h_1 = Id_a_fonctionne_h_plus_1;
          Id_a_fonctionne_h_plus_1 = E_Mode_Fonctionnement_Combustion.Aucun;
        }
        /// <summary>
        /// Calcul des différentes consommations poste de chauffage
        /// </summary>
        /// <param name="aQreq"></param>
        /// <param name="aRat_puiDispo"></param>
        protected void Calcul_Differencies_Par_Poste_Chauffage(double aQreq, double aRat_puiDispo)
        {
          Indicateur_Fonctionnement_Ch(aQreq, aRat_puiDispo);
          Calcul_Qreqact(aQreq);

          // Running requires both the indicator and some available power. Otherwise the stop
          // losses apply, scaled by aRat_puiDispo.
          if (Id_a_fonctionne != E_Mode_Fonctionnement_Combustion.Aucun && aRat_puiDispo > 0)//Si ON alors ...
          {
            RunFonctionnementEnChauffage(aRat_puiDispo);
          }
          else
          {
            PertesEtConsommationsArret_Chauffage(aRat_puiDispo);
          }
        }

        protected void Calcul_Differencies_Par_Poste_ECS(double aQreq, double aRat_puiDispo)
        {
          // Demand marks ECS mode for this hour and also for the next hour's stop-loss choice.
          if (aQreq > 0) //Si ON alors ...
          {
            Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.ECS;  //Indic de fonctionnement
            Id_a_fonctionne_h_plus_1 = E_Mode_Fonctionnement_Combustion.ECS;//En prévision de l'heure suivante
          }
          else
          {
            Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.Aucun;
          }
          Calcul_Qreqact(aQreq);//qreqact

          if (aQreq > 0)//Si on est en fonctionnement
          {
            RunFonctionnementEnECS(aRat_puiDispo);
          }
          else
          {
            PertesEtConsommationsArret_ECS();
          }
        }

        /// <summary>
        /// Initialiser les variables de sorties du moteur
        /// </summary>
        public override void Init_Variables()
        {
          base.Init_Variables();
          m_Qfouact = 0.0;                    //Energie fournie générateur
          m_Qconsact = 0.0;                   //Energie consommée par le générateur
          m_Phi_threcact = 0.0;               //Récuperation de chaleur
          m_Wauxact = 0.0;                    //électricité consommée par les auxiliaires
          m_Qreqact = 0.0;                    //Besoin via intégration SaunAmont
          m_Qpx = 0.0;                        //Pertes en phase d'arret
          m_Qprelec_act = 0.0;                //Production electrique de l'heure actuelle (sortie moteur)

        }

        /// <summary>
        /// Indicateur de fonctionnement du générateur sans cogénération
        /// </summary>
        /// <param name="aQreq"></param>
        private void Indicateur_Fonctionnement_Sans_Cogeneration(double aQreq, double aRat_puiDispo)
        {
          if (aQreq > 0)
          {
            Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.Chauffage;
            Id_a_fonctionne_h_plus_1 = E_Mode_Fonctionnement_Combustion.Chauffage;
          }
          else
          {
            Id_a_fonctionne = E_Mode_Fonctionnement_Combustion.Aucun;
          }
        }

        /// <summary>
        /// Calcul de la production electrique sans cogeneration
        /// </summary>
        /// <param name="aRat_puiDispo"></param>
        private void ProductionElectrique_Chauffage_Sans_Coge(double aRat_puiDispo)
        {
          //Sans module de cogénération, le prelec est a 0 par défaut
        }
        /// <summary>
        /// Scenario de fonctionnement si le générateur fonctionne en chauffage
        /// </summary>
        /// <param name="aRat_puiDispo"></param>
        protected void RunFonctionnementEnChauffage(double aRat_puiDispo)
        {
          // Order matters: each step reads fields written by the previous ones. In particular,
          // m_ETAeff_pc must be non-zero before DebitCalorifique_Chauffage divides by it.
          RendementEnCharge_Chauffage();
          PuissanceMaximale_Chauffage(aRat_puiDispo);
          EnergieFournie_Chauffage();
          PertesEtRendementReel_Chauffage(aRat_puiDispo);
          DebitCalorifique_Chauffage();
          ConsommationAuxiliaires_Chauffage(aRat_puiDispo);
          ProductionElectrique_Chauffage(aRat_puiDispo);
        }

        /// <summary>
        /// Calcul des rendements en fonction de la charge et de la température
        /// de fonctionnement pour le chauffage (par défaut)
        /// </summary>
        protected virtual void RendementEnCharge_Chauffage()
        {
        }

        /// <summary>
        /// Calcul de la puissance maximale fournie par le générateur
        /// </summary>
        protected virtual void PuissanceMaximale_Chauffage(double aRat_puiDispo)
        {
          // Remplacé dans les générateurs enfants, si besoin
        }

        /// <summary>
        /// Calcul de l'énergie fournie et le taux de charge
        /// </summary>
        protected virtual void EnergieFournie_Chauffage()
        {
        }

        protected virtual void PertesEtRendementReel_Chauffage(double aRat_puiDispo)
        {
        }

        protected void DebitCalorifique_Chauffage()
        {
          // Example: m_Qfouact 9000 W at 90 % efficiency gives 10000 W consumed.
          m_Qconsact = m_Qfouact / m_ETAeff_pc * 100.0;
        }

        protected void ConsommationAuxiliaires_Chauffage(double aRat_puiDispo)
        {
          // Linear between standby and nominal auxiliary power. Example: Waux_nom 100, Wveille 10,
          // load 0.5 and aRat_puiDispo 1 give 55 W.
          m_Wauxact = aRat_puiDispo * (m_Taux_Charge * (m_Waux_nom - m_Wveille) + m_Wveille);
        }

        private void ProductionElectrique_ECS_Sans_Coge(double aRat_puiDispo)
        {

        }

        /// <summary>
        /// Scenario de fonctionnement si le générateur fonctionne en ECS
        /// </summary>
        /// <param name="aRat_puiDispo"></param>
        protected virtual void RunFonctionnementEnECS(double aRat_puiDispo)
        {
          RendementEnCharge_ECS();
          EnergieFournie_ECS();
          TempsFonctionnement_ECS();
          PertesGenerateur_ECS();
          ConsommationGenerateurECS();
          ConsommationAuxiliaires_ECS();
          ProductionElectrique_ECS(aRat_puiDispo);
        }

        private void ConsommationGenerateurECS()
        {
          // With IdEcs_Seul = 1, the losses Qp0 are added for the part of the hour spent outside
          // ECS operation.
          m_Qconsact = (100.0 * m_Qfouact / m_ETAeff_pc + IdEcs_Seul * (1.0 - R_fonctecs) * Qp0);
        }


        /// <summary>
        /// Calcul des rendements en fonction de la charge et de la température
        /// de fonctionnement pour l'ECS
        /// </summary>
        protected virtual void RendementEnCharge_ECS()
        {

        }

        /// <summary>
        /// Calcul de l'énergie fournie et du taux de charge
        /// </summary>
        protected void EnergieFournie_ECS()
        {
          // Supply is capped at m_Pmax, which must be non-zero for the load rate. Example: Qreqact
          // 3000 and Pmax 12000 give 0.25.
          m_Qfouact = Math.Min(m_Qreqact, m_Pmax);
          m_Taux_Charge = m_Qfouact / m_Pmax;
        }

        /// <summary>
        /// Ratio de fonctionnement
        /// </summary>
        protected void TempsFonctionnement_ECS()
        {
          // This ratio is also kept into the next hour through m_Rat_Fonct_ECS_h_1.
          m_Rat_Fonct_ECS = m_Taux_Charge;
        }

        protected void PertesGenerateur_ECS()
        {
          // m_ETAeff_pc is in percent. Example: PCSI 0.9, efficiency 81 and m_Qfouact 8100 give
          // (100 - 90) * 8100 * 0.9 / 81 = 900, plus standby losses when m_IdEcs_Seul is 1.
          m_Qpx = (100.0 - m_ETAeff_pc / m_PCSI) * m_Qfouact * m_PCSI / m_ETAeff_pc + m_IdEcs_Seul * (1.0 - m_Rat_Fonct_ECS) * (m_Qp0 + m_Q_veilleuse);
        }

        protected void ConsommationAuxiliaires_ECS()
        {
          // Nominal auxiliaries apply while running; standby applies for the rest of the hour, but
          // only for an ECS-only generator.
          m_Wauxact = m_Rat_Fonct_ECS * m_Waux_nom + m_IdEcs_Seul * (1.0 - m_Rat_Fonct_ECS) * m_Wveille;
        }

        /// <summary>
        /// Set le générateur à l'arret : Energie fournie et temps de fonctionnement
        /// </summary>
        protected void setGenerateurArret()
        {
          m_Qfouact = 0.0;
          m_Q_rest = 0.0;
          m_Taux_Charge = 0.0;
        }

        /// <summary>
        /// Pertes et consommations à l'arret sur un raccorement permmanent
        /// </summary>
        private void PertesEtConsommationsArret_Chauffage_Raccord_Permanent(double aRat_puiDispo)
        {
          // After a heating hour, or with partial availability, the larger of the current losses
          // and the last running hour's losses is used.
          if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Combustion.Chauffage || aRat_puiDispo < 1)
          {
            m_Qpx = aRat_puiDispo * Math.Max(m_Qp0, m_Qp0_prev);
          }
          else
          {
            m_Qpx = aRat_puiDispo * m_Qp0;
          }
          m_Qpx += aRat_puiDispo * m_Q_veilleuse;
          m_Qconsact = m_Qpx;
          m_ETAeff_pc = 0;
          Calcul_Wauxact(aRat_puiDispo);
        }

        /// <summary>
        /// Pertes et consommations a l'arret sur un circut fermé hydrauliquement
        /// </summary>
        private void PertesEtConsommationsArret_Chauffage_Isole_Hydrauliquement(double aRat_puiDispo)
        {

          // With a hydraulically isolated circuit, losses arise only from heat left over from a
          // previous operating hour.
          if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Combustion.Chauffage || aRat_puiDispo < 1)
          {
            m_Qpx = aRat_puiDispo * m_Qp0_prev;
          }
          else
          {
            if (m_Id_a_fonctionne_h_1 == E_Mode_Fonctionnement_Combustion.ECS)//generateur partagé en mode ECS?
            {
              // After an ECS hour, last hour's losses are weighted by that hour's ECS operating
              // ratio.
              m_Qpx = m_Rat_Fonct_ECS_h_1 * m_Qp0_prev;
            }
            else
            {
              m_Qpx = 0;
            }
          }
          m_Qpx += aRat_puiDispo * m_Q_veilleuse;
          m_Qconsact = m_Qpx;
          m_ETAeff_pc = 0;
          Calcul_Wauxact(aRat_puiDispo);
        }


        private void Calcul_Wauxact(double aRat_puiDispo)
        {
          m_Wauxact = aRat_puiDispo * m_Wveille;
        }

        private void Calcul_Qreqact(double aQreq)
        {
          // This converts to a per-unit demand; Calcul_Final_Donnees_Sortie multiplies the results
          // back by Data.Rdim.
          m_Qreqact = aQreq / Data.Rdim;
        }

        /// <summary>
        /// Pertes et consommations à l'arret sur un raccordement permmanent
        /// </summary>
        protected void PertesEtConsommationsArret_ECS_Raccord_Permanent()
        {
          // When m_IdEcs_Seul is not 1, nothing is written. m_Qpx, m_Qconsact and m_Wauxact then
          // keep their values, which are zero after Init_Variables.
          if (m_IdEcs_Seul == 1)
          {
            if (m_Id_a_fonctionne_h_1 != E_Mode_Fonctionnement_Combustion.Aucun)
            {
              m_Qpx = Math.Max(m_Qp0, m_Qp0_prev);
            }
            else
            {
              m_Qpx = m_Qp0;
            }
            m_Qpx += m_Q_veilleuse;
            m_Qconsact = m_Qpx;
            m_ETAeff_pc = 0;
            m_Wauxact = m_Wveille;
          }
        }

        /// <summary>
        /// Pertes et consommations a l'arret sur un circut fermé hydrauliquement
        /// </summary>
        protected void PertesEtConsommationsArret_ECS_Isole_Hydrauliquement()
        {

          if (m_IdEcs_Seul == 1)
          {
            if (m_Id_a_fonctionne_h_1 != E_Mode_Fonctionnement_Combustion.Aucun)
            {
              m_Qpx = m_Rat_Fonct_ECS_h_1 * m_Qp0_prev;
            }
            else
            {
              m_Qpx = 0;
            }
            m_Qpx += m_Q_veilleuse;
            m_Qconsact = m_Qpx;
            m_ETAeff_pc = 0;
            m_Wauxact = m_Wveille;
          }
        }


        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
          // Example: Rdim 2, Qreqact 5000 and Qfouact 4000 give Q_rest = 2000.
          m_Q_rest = Data.Rdim * (m_Qreqact - m_Qfouact);
          m_Q_cons = m_Qconsact * Data.Rdim;
          m_P_elec_aux = m_Wauxact * Data.Rdim;
          m_Q_fou = m_Qfouact * Data.Rdim;
          // Converts the efficiency from percent to a fraction.
          m_Eta_eff = m_ETAeff_pc / 100;
          m_Qprelec = m_Qprelec_act * Data.Rdim;
          // This must come after m_Qprelec is set, because the base adds it into the hourly total.
          base.Calcul_Final_Donnees_Sortie(aQreq);
        }


        protected void Pre_Calculs_Communs_Tous_Postes(double aTheta_aval)
        {
          Temperature_Fonctionnement_Corrige(aTheta_aval);
          PertesChargeNulle();//(abstraite remplacé dans les générateurs enfants, si besoin)
        }

        protected void Post_Calculs_Communs_Tous_Postes(double aQreq)
        {
          FluxThermiques(aQreq);
          if (aQreq > 0)
          {
            // Hours without demand keep the previous m_Qp0_prev, which the stop-loss methods read.
            m_Qp0_prev = m_Qp0;
          }
        }

        /// <summary>
        /// Calcul des pertes de charge si le générateur est en fonctionnement
        /// </summary>
        protected abstract void PertesChargeNulle();
        protected void FluxThermiques(double aQreq)
        {
          // The share of losses released into the volume uses m_P_Qp_g_fonc in heating mode and
          // m_P_Qp_g otherwise, plus the auxiliaries, all scaled by Rdim.
          if (Pos_Gen == 1)
          {
            if (Id_a_fonctionne == E_Mode_Fonctionnement_Combustion.Chauffage)
              m_Phi_vc = Data.Rdim * (m_Qpx * m_P_Qp_g_fonc + m_Wauxact);
            else
              m_Phi_vc = Data.Rdim * (m_Qpx * m_P_Qp_g + m_Wauxact);
          }
          else
            m_Phi_vc = 0;
        }

        /// <summary>
        /// Verification des bornes de la température de fonctionnement
        /// </summary>
        /// <param name="aTheta_aval"></param>
        protected void Temperature_Fonctionnement_Corrige(double aTheta_aval)
        {
          // Only the lower bound is applied: values below Theta_Fonc_Min are raised to it, and
          // higher values pass unchanged.
          m_Theta_aval_corr = Math.Max(aTheta_aval, m_Theta_Fonc_Min);
        }
    }
}
