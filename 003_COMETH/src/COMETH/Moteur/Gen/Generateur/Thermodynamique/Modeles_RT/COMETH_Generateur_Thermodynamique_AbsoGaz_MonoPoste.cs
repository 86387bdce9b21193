using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using System;
using System.Linq;
using RE2020.Extensions;
namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT
{
    /// <summary>
    /// Gas absorption generator with one service. Each time step runs through Calcul_Differencie,
    /// and the part-load method is chosen by burner mode.
    /// </summary>
    abstract class COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste : COMETH_Generateur_Thermodynamique_MonoPoste
    {
        private double m_Pertes;
        private delegate void D_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo);
        /// <summary>
        /// Assigned once in the constructor and never changed afterwards.
        /// </summary>
        private D_Calcul_Performance_Charge_Non_Nulle_Partielle m_Calcul_Performance_Charge_Non_Nulle_Partielle;
        #region Membres privés et protégés
        protected double m_Pn_Gen;                                                // Puissance nominale à fournir par le générateur en kW
        protected double[,] m_Matrice_Puissance_Auxi_Pleine_Charge;               // Matrice de puissance electrique auxilliaire à pleine charge [PAC, 2], en kW  
        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;           // Matrice de puissance absorbée à pleine charge [PAC, 2], en kW
        protected double[,] m_Matrice_Performances;                               // Matrice de rendement à pleine charge [PAC, 2] 
        protected RE2020.Extensions.E_Type_Lim_T m_Type_Lim_T;                    // Type de limite basse
        protected RE2020.Extensions.E_Fonctionnement_Bruleur m_Fonctionnement_Bruleur;              // Type de fonctionnement du bruleur
        protected double m_LRcontmin;                                             // Valeur du LR minimum recommandé
        protected double m_CCP_LRcontmin;                                         // Valeur du coefficient CCP pour un LR égal au LR minimum recommandé
        protected double m_Deq;                                                   // Durée équivalente d'un cycle on/off, en s
        protected double m_Dfou0;                                                 // Facteur de régularité de l'appareil sans correcteur LR
        protected double m_Taux;                                                  // Taux moyen de performance du bruleur
        protected double m_Pabs_Nom;                                              // Puissance absorbée nominale de l'appareil
        protected double m_Pgaz_Cons_pc = 0.0d;                                   // Puissance de gaz consommé à pleine charge, en kW
        private double m_Paux0;                                                   // Valeur minimale recommandée de la puissance électrique auxiliaire, en kW
        protected double m_Pabs_pc = 0.0d;                                        // Puissance absorbée à pleine charge, en kW
        private double m_Rdt_Comp;                                                // Rendement de combustion, en %
        protected double m_Pfou_pc = 0.0d;                                        // Puissance fournie à pleine charge, en kW
        private double m_Pertes_40deg;                                            // Pertes lorsque la température de l'espace entourant l'appareil est 40°C, en W
        protected double m_GUE_pc;                                                // Efficacité fournie à pleine charge
        protected double m_Paux_pc = 0.0d;                                        // Puissance électrique auxiliaire à pleine charge, en kW
        protected double m_GUE_LR;                                                // Efficacité fournie à charge partielle
        protected double m_Pgaz_Cons_LR;                                          // Puissance de gaz consommée à charge partielle, en kW
        protected double m_Pgaz_LR;                                               // Puissance moyenne de gaz consommée à charge partielle, en kW
        protected double m_Pgaz_LRcontmin;                                        // Puissance moyenne de gaz consommée pour un LR égal au LR minimum recommandé
        protected double m_Pgazma;                                                // Puissance de gaz consommé en mode maintien de veille
        protected double m_Acont;                                                 // Variable Acont intermédiaire de calcul
        protected double m_Un_Sur_Tcyc;                                           // Inverse de la durée du cycle marche/arrêt de l'appareil à charge partielle
        protected double m_Pfou_pc_Brut = 0.0d;                                   // Puissance fournie à pleine charge avant le calcul de correction
        protected double m_Pfou_LR = 0.0d;                                        // Puissance fournie à charge partielle 
        protected double m_LR = 0.0d;                                             // Taux de charge partielle
        protected double m_Ccp_LR = 0.0d;                                         // Valeur du coefficient CCP pour un LR
        protected double m_Ccp_LRcontmin = 0.0d;                                  // Valeur du coefficient CCP pour un LR égal au LR minimum recommandé
        protected double m_Paux_LR = 0.0d;                                        // Puissance de la ventilation à charge partielle en kW
        protected bool m_echangeur_eau_fumees;
        #endregion

        #region Crëation et destruction
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste"/>.
        /// </summary>
        /// <param name="aGenerateur_Thermodynamique_Gaz_MonoService">données du générateur dont on veut les propriétés</param>
        /// <param name="aData_Sortie_Generateur">données de sortie du générateur</param>
        /// <param name="aPos_Gen">Position du générateur dans la configuration</param>
        /// <param name="aId_raccord_gnr">Identifiant du raccordement</param>
        public COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste aGenerateur_Thermodynamique_Gaz_MonoService, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Gaz_MonoService, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            // Copy must run before the burner-mode test because m_Fonctionnement_Bruleur is read
            // from the data there.
            Copy(aGenerateur_Thermodynamique_Gaz_MonoService);

            if (m_Fonctionnement_Bruleur == RE2020.Extensions.E_Fonctionnement_Bruleur.Continu)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = this.Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu;
            }
            else if (m_Fonctionnement_Bruleur == RE2020.Extensions.E_Fonctionnement_Bruleur.MarcheArretAuto)
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle = this.Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret;
            }
            else
            {
                // Only continuous and automatic on/off burner modes have a part-load model.
                throw new NotSupportedException("Ce type de fonctionnement du bruleur n'est pas supporté.");
            }
        }

        /// <summary>
        /// Copie des propriétés stockées sous forme de liste dans l'interface du moteur passé en passé en paramètre a la classe dans
        /// des variables privées.
        /// </summary>
        /// <param name="aGenerateur_Thermodynamique_Gaz">interface du moteur défini en paramètre</param>
        private void Copy(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste aGenerateur_Thermodynamique_Gaz)
        {
            // début de copie des différentes propriétés privées stockées sous forme de liste
            this.m_Matrice_Puissance_Auxi_Pleine_Charge = aGenerateur_Thermodynamique_Gaz.Matrice_Puissance_Auxi_Pleine_Charge;
            this.m_Matrice_Puissance_Absorbee_Pleine_Charge = aGenerateur_Thermodynamique_Gaz.Matrice_Puissance_Absorbee_Pleine_Charge;
            this.m_Matrice_Performances = aGenerateur_Thermodynamique_Gaz.Matrice_Performances;
            this.m_Val_Theta_Aval = aGenerateur_Thermodynamique_Gaz.Val_Temp_Aval;

            this.m_Type_Lim_T = aGenerateur_Thermodynamique_Gaz.Type_Lim_T;
            this.m_CCP_LRcontmin = aGenerateur_Thermodynamique_Gaz.CCP_LRcontmin;
            this.m_LRcontmin = aGenerateur_Thermodynamique_Gaz.LRcontmin;
            this.m_Deq = aGenerateur_Thermodynamique_Gaz.Deq;
            this.m_Dfou0 = aGenerateur_Thermodynamique_Gaz.Dfou0;
            this.m_Fonctionnement_Bruleur = aGenerateur_Thermodynamique_Gaz.Fonctionnement_Bruleur;

            this.m_Paux0 = aGenerateur_Thermodynamique_Gaz.Paux0;
            // m_Paux holds Paux0 until the first time step recomputes it.
            this.m_Paux = m_Paux0;
            this.m_Pabs_Nom = aGenerateur_Thermodynamique_Gaz.Pabs_Nom;
            this.m_Pn_Gen = aGenerateur_Thermodynamique_Gaz.Pn_Gen;
            this.m_Pertes_40deg = aGenerateur_Thermodynamique_Gaz.Pertes_40deg;
            this.m_Rdt_Comp = aGenerateur_Thermodynamique_Gaz.Rdt_Comp;
            this.m_echangeur_eau_fumees = aGenerateur_Thermodynamique_Gaz.EchangeurEauFumees;
        } // fin de la methode Copy
        #endregion

        #region Propriétés
        /// <summary>
        /// Accès à la propriéte lecture seule de la matrice [PAC, 2], en kW
        /// </summary>
        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; }
        }
        /// <summary>
        /// Accès à la propriéte lecture seule de la matrice [PAC, 2]
        /// </summary>
        public double[,] Matrice_Performances
        {
            get { return m_Matrice_Performances; }
        }

        /// <summary>
        /// Accès à la propriéte lecture seule de Puissance de gaz consommée à charge partielle, en kW
        /// </summary>
        public double Pgaz_Cons_LR
        {
            get
            {
                return m_Pgaz_Cons_LR;
            }
        }

        /// <summary>
        /// Accès à la propriéte lecture seule de Puissance de la ventilation à charge partielle en kW
        /// </summary>
        public double Paux_LR
        {
            get
            {
                return m_Paux_LR;
            }
        }

        /// <summary>
        /// Accès en lecture à la propriété type de limite basse
        /// </summary>
        public RE2020.Extensions.E_Type_Lim_T Type_Lim_T
        {
            get { return m_Type_Lim_T; }
        }

        /// <summary>
        /// Accès en lecture à la propriété type de fonctionnement du bruleur          
        /// </summary>
        public RE2020.Extensions.E_Fonctionnement_Bruleur Fonctionnement_Bruleur
        {
            get { return m_Fonctionnement_Bruleur; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété valeur du LR minimum recommandé
        /// </summary>
        public double LRcontmin
        {
            get { return m_LRcontmin; }
            set { m_LRcontmin = value; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété valeur du coefficient CCP pour un LR égal au LR minimum recommandé
        /// </summary>
        public double CCP_LRcontmin
        {
            get { return m_CCP_LRcontmin; }
            set { m_CCP_LRcontmin = value; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété Durée équivalente d'un cycle on/off, en s
        /// </summary>
        public double Deq
        {
            get { return m_Deq; }
            set { m_Deq = value; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété Facteur de régularité de l'appareil sans correcteur LR
        /// </summary>
        public double Dfou0
        {
            get { return m_Dfou0; }
            set { m_Dfou0 = value; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété Taux moyen de performance du bruleur
        /// </summary>
        public double Taux
        {
            get { return m_Taux; }
            set { m_Taux = value; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété Puissance absorbée nominale de l'appareil
        /// </summary>
        public double Pabs_Nom
        {
            get { return m_Pabs_Nom; }
            set { m_Pabs_Nom = value; }
        }

        /// <summary>
        /// Accès en lecture à la propriété Puissance fournie à  charge partielle 
        /// </summary>
        public double Pfou_LR
        {
            get { return m_Pfou_LR; }
        }

        /// <summary>
        /// Accès en lecture/écriture à la propriété Puissance fournie à pleine charge
        /// </summary>
        public double Pfou_pc
        {
            get { return m_Pfou_pc; }
            set { m_Pfou_pc = value; }
        }

        /// <summary>
        /// Accès à la demande actualisée à un pas de temps
        /// </summary>
        internal double Qreqact { get; private set; }

        #endregion

        #region Méthodes
        /// <summary>
        /// Calcul de la performance à pleine charge
        /// </summary>
        private void Calcul_Performance_Pleine_Charge()
        {
            // Bilinear interpolation between the two downstream and the two upstream grid points.
            // With CTheta_Av = 0.25 and CTheta_Am = 0.5, the four weights are 0.375, 0.375, 0.125
            // and 0.125, and they sum to 1.
            double lCom_Av = 1.0d - m_CTheta_Av;
            double lCom_Am = 1.0d - m_CTheta_Am;

            // The m_I_Theta indices are one-based, hence the "- 1". They and the coefficients must
            // come from Calcul_Coefficients_interpolation in the same step.
            this.m_GUE_pc = (lCom_Av * lCom_Am * this.m_Matrice_Performances[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_1 - 1]) +
                            (lCom_Av * m_CTheta_Am * this.m_Matrice_Performances[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_2 - 1]) +
                            (m_CTheta_Av * lCom_Am * this.m_Matrice_Performances[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_1 - 1]) +
                            (m_CTheta_Av * m_CTheta_Am * this.m_Matrice_Performances[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_2 - 1]);
        }

        /// <summary>
        /// Calcul de la consommation à pleine charge
        /// </summary>
        private void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            double lCom_Av = 1.0d - m_CTheta_Av;
            double lCom_Am = 1.0d - m_CTheta_Am;

            // Same weights and indices as the performance interpolation, applied to the full-load
            // gas consumption table.
            this.m_Pgaz_Cons_pc = (lCom_Av * lCom_Am * this.m_Matrice_Puissance_Absorbee_Pleine_Charge[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_1 - 1]) +
                                  (lCom_Av * m_CTheta_Am * this.m_Matrice_Puissance_Absorbee_Pleine_Charge[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_2 - 1]) +
                                  (m_CTheta_Av * lCom_Am * this.m_Matrice_Puissance_Absorbee_Pleine_Charge[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_1 - 1]) +
                                  (m_CTheta_Av * m_CTheta_Am * this.m_Matrice_Puissance_Absorbee_Pleine_Charge[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_2 - 1]);
        }

        /// <summary>
        /// Calcul de la puissance auxiliaire à pleine charge
        /// </summary>
        private void Calcul_Puissance_Auxiliaire_Pleine_Charge()
        {
            double lCom_Av = 1.0d - m_CTheta_Av;
            double lCom_Am = 1.0d - m_CTheta_Am;

            // Same interpolation, applied to the full-load auxiliary electric power table.
            this.m_Paux_pc = (lCom_Av * lCom_Am * this.m_Matrice_Puissance_Auxi_Pleine_Charge[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_1 - 1]) +
                             (lCom_Av * m_CTheta_Am * this.m_Matrice_Puissance_Auxi_Pleine_Charge[this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_2 - 1]) +
                             (m_CTheta_Av * lCom_Am * this.m_Matrice_Puissance_Auxi_Pleine_Charge[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_1 - 1]) +
                             (m_CTheta_Av * m_CTheta_Am * this.m_Matrice_Puissance_Auxi_Pleine_Charge[this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_2 - 1]);
        }

        /// <summary>
        /// Calcul charge partielle en fonctionnement continu
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu(double aRat_puiDispo)
        {
            double lFloat1 = 0.0d;

            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            // Acont is the slope that makes the CCP coefficient run linearly from CCP_LRcontmin at
            // LR = LRcontmin to 1 at LR = 1. This needs LRcontmin < 1. With GUE_pc = 1.2,
            // CCP_LRcontmin = 1.1 and LRcontmin = 0.5, Acont = 0.24, which gives a CCP of 1.05 at
            // LR = 0.75.
            this.m_Acont = this.m_GUE_pc * (m_CCP_LRcontmin - 1.0d) / (1.0d - m_LRcontmin);

            // Above the minimum modulation rate the burner runs continuously, so there is no
            // standby gas.
            if (m_LR > m_LRcontmin)
            {
                this.m_Ccp_LR = 1.0d + m_Acont / m_GUE_pc * (1.0d - m_LR);
                this.m_Pgaz_LR = m_Pfou_LR / (m_Ccp_LR * m_GUE_pc);
                this.m_Pgazma = 0.0d;
            }


            else
            {
                // Below LRcontmin the burner cycles at LRcontmin, and lFloat1 is its running
                // fraction (0 to 1).
                lFloat1 = m_LR / m_LRcontmin;
                // The cycling frequency term is zero at both ends (lFloat1 = 0 or 1) and largest
                // at 0.5.
                this.m_Un_Sur_Tcyc = lFloat1 * (1.0d - lFloat1) / m_Dfou0;
                // m_Ccp_LRcontmin and m_CCP_LRcontmin are distinct fields. Algebraically this
                // result equals m_CCP_LRcontmin whenever GUE_pc is non-zero.
                this.m_Ccp_LRcontmin = 1.0d + m_Acont / m_GUE_pc * (1.0d - m_LRcontmin);
                this.m_Pgaz_LRcontmin = aRat_puiDispo * m_Pfou_pc * LRcontmin / (m_Ccp_LRcontmin * m_GUE_pc);
                this.m_Pgaz_LR = m_Pgaz_LRcontmin * lFloat1;
                // Standby gas is the start/stop cycling cost plus the thermal losses, converted to
                // gas through m_Rdt_Comp, over the off fraction. m_Pertes must already be set by
                // Calcul_Pertes.
                this.m_Pgazma = (m_Pgaz_LRcontmin * m_Deq * m_Un_Sur_Tcyc) + (m_Pertes / m_Rdt_Comp * (1.0d - lFloat1));

            }

            this.m_Pgaz_Cons_LR = this.m_Pgazma + this.m_Pgaz_LR;
            // Only reached when Qreqact and Pfou_pc are both non-zero; see
            // Calcul_Performance_Charge_Partielle.
            this.m_GUE_LR = m_Pfou_LR / m_Pgaz_Cons_LR;
            this.Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        } // fin de la methode Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu

        /// <summary>
        /// Calcul charge partielle en mode Marche/arrêt automatique
        /// </summary>
        private void Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret(double aRat_puiDispo = 1.0d)
        {
            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            // In on/off mode gas scales with LR at the full-load gas power, plus cycling and
            // off-time losses.
            this.m_Un_Sur_Tcyc = m_LR * (1.0d - m_LR) / m_Dfou0;
            this.m_Pgaz_LR = aRat_puiDispo * m_Pgaz_Cons_pc * m_LR;
            this.m_Pgazma = (aRat_puiDispo * m_Pgaz_Cons_pc * m_Deq * m_Un_Sur_Tcyc) + (m_Pertes / m_Rdt_Comp * (1.0d - m_LR));
            this.m_Pgaz_Cons_LR = this.m_Pgazma + this.m_Pgaz_LR;
            this.m_GUE_LR = m_Pfou_LR / m_Pgaz_Cons_LR;
            this.Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        } // fin de la methode Calcul_Performance_Charge_Non_Nulle_Partielle_En_Fonctionnement_Cycle_Marche_Arret

        /// <summary>
        /// Initialise les différentes variables à 0
        /// </summary>
        public override void Init_Variables()
        {
            // Qreqact, Pfou_pc and the gas values return to zero. m_Pfou_pc_Brut and m_Paux are
            // not reset here.
            base.Init_Variables();
            this.m_Pfou_LR = 0.0d;
            this.m_LR = 0.0d;
            this.m_Pfou_pc = 0.0d;
            this.Qreqact = 0.0d;
            this.m_Pgaz_LR = 0.0d;
            this.m_Pgaz_Cons_LR = 0.0d;
            this.m_Phi_Rejet = 0.0d;
        }

        /// <summary>
        /// Méthode d'initialisation du calcul des performances en charge partielle
        /// </summary>
        private void Init_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo)
        {
            // Delivered power is capped at the available full-load power. LR divides by the
            // uncorrected m_Pfou_pc_Brut, not by m_Pfou_pc.
            this.m_Pfou_LR = Math.Min(Qreqact, aRat_puiDispo * m_Pfou_pc);
            m_LR = m_Pfou_LR / (aRat_puiDispo * m_Pfou_pc_Brut);
        }

        /// <summary>
        /// Calcul de performance lorsque la charge est nulle.
        /// </summary>

        private void Calcul_Performance_Charge_Nulle(double aRat_puiDispo)
        {
            // Calcul de la puissance auxiliaire consommée
            Calcul_Puissance_Auxiliaire_Charge_Partielle(aRat_puiDispo);
        }

        /// <summary>
        /// Calcul de la puissance auxiliaire consommée à la charge partielle considérée (attribut renseigné de Paux par 
        /// interpolation de Paux à pleine charge et Paux0)
        /// </summary>
        private void Calcul_Puissance_Auxiliaire_Charge_Partielle(double aRat_puiDispo)
        {
            // Paux rises linearly from Paux0 at LR = 0 to Paux_pc at LR = LRcontmin, then holds at
            // Paux_pc. With Paux0 = 0.1, Paux_pc = 0.5, LRcontmin = 0.4 and LR = 0.2, this gives
            // 0.3 before scaling. On the zero-load path m_LR is not recomputed, so this uses its
            // last value (0 after Init_Variables).
            this.m_Paux = aRat_puiDispo * Math.Min(this.m_Paux_pc, m_Paux0 + (m_Paux_pc - m_Paux0) * m_LR / m_LRcontmin);
        }
        /// <summary>
        /// Calcul de pertes à charge partielle (attribut renseigné de Pertes par interpolation des pertes à pleine charge et des
        /// pertes à 40°C)
        /// </summary>
        private void Calcul_Pertes()
        {
            // The loss factor is 1 at 20 °C ambient, 0.5 at 40 °C and 0 at 60 °C. It becomes
            // negative above 60 °C.
            m_Pertes = m_Pertes_40deg * (60.0d - Theta_amb) / 40.0d;
        }

        #region Méthodes virtuelles

        /// <summary>
        /// Traitement lors de l'arrivée d'un événement de type "Nouvelle heure"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);
        }

        /// <summary>
        /// calcul des variables au pas de temps à partir des variables d'état et d'entrée de la stratégie de régulation
        /// </summary>

        protected virtual void Calcul_Performance_Charge_Partielle(double aRat_puiDispo = 1.0d)
        {
            // With zero full-load power, load rate and Pmax are forced to 0 to avoid dividing by
            // zero.
            if (m_Pfou_pc == 0.0d)
            {
                m_Taux_Charge = 0.0d;
                m_Pmax = 0.0d;
            }
            else
            {
                // The demand is capped at available power, so the load rate stays within 0 to 1.
                m_Taux_Charge = Math.Min(Qreqact, aRat_puiDispo * m_Pfou_pc)/(aRat_puiDispo* m_Pfou_pc);
                m_Pmax = aRat_puiDispo* m_Pfou_pc;
            }

            // The non-zero-load model divides by Pfou_pc and by the resulting gas consumption, so
            // it runs only when both power and demand are non-zero. Otherwise only auxiliary power
            // is updated.
            if (m_Pfou_pc != 0.0d && !(this.Qreqact == 0.0d))
            {
                m_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            }
            else
            {
                Calcul_Performance_Charge_Nulle(aRat_puiDispo);
            }
        }

        /// <summary>
        /// Calcul des variables de sortie au pas de temps
        /// </summary>
        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // Internal values are for one unit, because Calcul_Differencie divided the demand by
            // Rdim. Outputs are multiplied back by Rdim; with Rdim = 3 and aQreq = 30, Qreqact =
            // 10 and m_Q_fou is at most 30.
            m_Eta_eff = m_GUE_LR;
            bd = this.Data.Rdim * m_Paux;
            m_Q_fou = this.Data.Rdim * m_Pfou_LR;
            // The unmet part of the demand, which is never negative because m_Pfou_LR never
            // exceeds Qreqact.
            m_Q_rest = this.Data.Rdim * (Qreqact - m_Pfou_LR);
            m_Q_cons = this.Data.Rdim * m_Pgaz_Cons_LR;
            Calcul_Rat_Fonct_ECS();
        }

        /// <summary>
        /// Méthode virtuelle définie dans les classes dérivées et permettant de rechercher le point de fonctionnement exact sur la courbe monotone
        /// avec un système d'interpolation basé sur la technique de dichotomie
        /// </summary>
        /// <param name="aQreq">chaleur requise en kW</param>
        /// <param name="aTheta_aval">température aval de l'appareil en entrée de la méthode</param>
        /// <param name="aRat_puiDispo">ratio de puissance dispoible</param>
        protected virtual void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
        }

        /// <summary>
        /// Hook for derived classes; does nothing here.
        /// </summary>
        protected virtual void Calcul_Rejet()
        {

        }

        /// <summary>
        /// Hook for derived classes; does nothing here.
        /// </summary>
        internal virtual void Calcul_Rat_Fonct_ECS()
        {
        }

        /// <summary>
        /// méthode permettant de connaître les puissances fournie et consommée par le générateur à un instant donnée et de savoir
        /// si le différentiel de température de l'eau à l'entrée/sortie du générateur est bien respecté ou non
        /// </summary>

        internal void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo = 1.0d)
        {
            // Demand is divided by Rdim so that every later step works on one unit.
            Qreqact = aQreq / this.Data.Rdim;
        
            // The order matters: interpolation coefficients must precede the three full-load
            // interpolations, and those, together with full-load delivered power, must precede the
            // part-load calculation. Losses must be known before part-load standby gas.
            Calcul_Theta_Amont();
            Calcul_Pertes();
            Calcul_Theta_Aval(aTheta_aval);
            Calcul_Coefficients_interpolation(aTheta_aval);
            Calcul_Performance_Pleine_Charge();
            Calcul_Puissance_Absorbee_Pleine_Charge();
            Calcul_Puissance_Auxiliaire_Pleine_Charge();
            // Receives the undivided aQreq, while the other steps use the per-unit Qreqact.
            Calcul_Puissance_Fournie_Pleine_Charge(aQreq,aTheta_aval, aRat_puiDispo);
            Calcul_Performance_Charge_Partielle(aRat_puiDispo);
            Calcul_Rejet();
        }
        #endregion
        #endregion

    } // fin de classe COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste
} //fin de namespace
