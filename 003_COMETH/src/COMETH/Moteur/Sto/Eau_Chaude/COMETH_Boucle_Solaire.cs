using System;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Exceptions;
using Math_GARTARA;
using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.PlugOut;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    /// <summary>
    /// Boucle solaire simplifée V2015 N2_E4
    /// </summary>
    internal class COMETH_Boucle_Solaire : COMETH_Generateur, IMoteur_Boucle_Solaire
    {
        private delegate void D_Calcul_Pour_Boucle_Solaire();
        private D_Calcul_Pour_Boucle_Solaire Calcul_Puissance_Solaire_Intermediaire;
        private D_Calcul_Pour_Boucle_Solaire Calcul_Puissance_Solaire;

        /// <summary>
        /// température du capteur
        /// </summary>
        public double m_theta { get; set; }

        /// <summary>
        /// Identifiant de l'orientation du capteur sur le modèle
        /// </summary>
        private Int32 m_Id_Ori;

        /// <summary>
        /// Identifiant de l'orientation du capteur sur le modèle
        /// </summary>
        public Int32 Id_Ori
        {
            get { return m_Id_Ori; }
            set { m_Id_Ori = value; }
        }

        /// <summary>
        /// Valeur représentative de l'ensoleillement sur
        /// l'ensemble du masque de ciel
        /// </summary>
        private double m_Isr_star;

        /// <summary>
        /// Valeur représentative de l'ensoleillement sur l'ensemble du masque de ciel
        /// </summary>
        public double Isr_star
        {
            get { return m_Isr_star; }
            set { m_Isr_star = value; }
        }

        /// <summary>
        /// Identifiant pour le masque de ciel de type azimut minimal
        /// </summary>
        private Int32[] m_Id_Mass; //2

        /// <summary>
        /// Identifiant pour le masque de ciel de type azimut minimal
        /// </summary>
        public Int32[] Id_Mas //2
        {
            get { return m_Id_Mass; }
            set { m_Id_Mass = value; }
        }

        /// <summary>
        /// Valeur écrite dans rt (bugg) donc sans puissance
        /// </summary>
        private double m_theta_b1;
        public double theta_b1
        {
            set
            {
                m_theta_b1 = value;
            }
        }

        /// <summary>
        /// Surcharge du masque de ciel collecteur
        /// </summary>
        private IMoteur_Masque_Collection m_Masque_Collection;
        public IMoteur_Masque_Collection Masque_Collection
        {
            get { return m_Masque_Collection; }
            set { m_Masque_Collection = value; }
        }

        /// <summary>
        /// surface du capteur en m2
        /// </summary>
        private double m_a;
        public double a { get { return m_a; } }

        /// <summary>
        /// rendement optique du capteur
        /// </summary>
        private double m_nu_0;
        public double nu_0 { get { return m_nu_0; } }

        /// <summary>
        /// coeffcient du rendement en fonction de la température
        /// </summary>
        private double m_a_1;
        public double a_1 { get { return m_a_1; } }

        /// <summary>
        /// coeffcient du rendement en fonction de la température
        /// </summary>
        private double m_a_2;
        public double a_2 { get { return m_a_2; } }

        /// <summary>
        /// déperdition vers l'extérieur
        /// </summary>
        private double m_ua_te;
        public double ua_te { get { return m_ua_te; } }

        /// <summary>
        /// déperdition vers l'intérieur
        /// </summary>
        private double m_ua_ti;
        public double ua_ti { get { return m_ua_ti; } }

        /// <summary>
        /// coefficient associé à l'échangeur primaire-secondaire
        /// </summary>
        private double m_ua_hx;
        public double ua_hx { get { return m_ua_hx; } }

        /// <summary>
        /// coefficient correctif angulaire
        /// </summary>
        private double m_k_theta;
        public double k_theta { get { return m_k_theta; } }

        /// <summary>
        /// puissance du circulateur supplémentaire
        /// </summary>
        private double m_p_np;
        public double p_np { get { return m_p_np; } }

        /// <summary>
        /// partie de la puissance circulateur supplémentaire du circulateur transmise au réservoir
        /// </summary>
        private double m_alpha_p;
        public double alpha_p { get { return m_alpha_p; } }

        /// <summary>
        /// capacité thermique du circuit primaire
        /// </summary>
        private double m_mCp;
        public double mCp { get { return m_mCp; } set { m_mCp = value; } }

        /// <summary>
        /// Différence de température pour la mise en route de la boucle solaire
        /// </summary>
        private double m_delta_theta_reg;
        public double delta_theta_reg { get { return m_delta_theta_reg; } }

        /// <summary>
        /// irradiance requise pour la régulation
        /// </summary>
        private double m_Isr_min;
        public double Isr_min { get { return m_Isr_min; } }

        public bool Is_Connectee_Plancher_Solaire_Direct { get; set; }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        /// <summary>
        /// Puissance nominale de la boucle en ECS et en chauffage (Pn_Gen de ses données)
        /// </summary>
        public double Pn_Gen_Ecs { get { return m_Pmax; } }

        public double Pn_Gen_Ch { get { return m_Pmax; } }



        double m_theta_amb = 20.0;   //temperature ambiante

        /// <summary>
        /// Variables internes pour suivi de calcul
        /// </summary>
        private bool m_Is_PCAD;
        private double m_p_sol_int;
        private double m_theta_m; //température moyenne du capteur
        private double m_theta_comp;

        /// <summary>
        /// Variables de sortie pour l'itération
        /// </summary>
        private double m_p_sol;
        private double m_p_p;
        private double m_Pabs;
        private double m_theta_ec; //Température de l'eau en entrée P
        private double m_theta_sc; //Température de l'eau en sortie P
        private double m_theta_ee; //Température de l'eau en entrée S
        private double m_theta_se; //Température de l'eau en sortie S

        public double p_sol { get { return m_p_sol; } }
        public double p_p { get { return m_p_p; } }
        public double theta_ec { get { return m_theta_ec; } }
        public double theta_sc { get { return m_theta_sc; } }
        public double theta_ee { get { return m_theta_ee; } }
        public double theta_se { get { return m_theta_se; } }

        /// <summary>
        /// Définition des sorties associées à cette classe
        /// </summary>
        private COMETH_Data_Sortie_Boucle_Solaire m_Data_Sortie_Boucle_Solaire;
        public COMETH_Data_Sortie_Boucle_Solaire Data_Sortie_Boucle_Solaire
        {
            get { return m_Data_Sortie_Boucle_Solaire; }
            set
            {
                m_Data_Sortie_Boucle_Solaire = value;
                if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage)
                    m_Data_Sortie_Boucle_Solaire.GetRatio = new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(m_Data_Sortie_Boucle_Solaire.GetRatioCh);
                else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Froid)
                    m_Data_Sortie_Boucle_Solaire.GetRatio = new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(m_Data_Sortie_Boucle_Solaire.GetRatioFr);
                else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                    m_Data_Sortie_Boucle_Solaire.GetRatio = new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(m_Data_Sortie_Boucle_Solaire.GetRatioECS);
                else if (Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_ECS)
                    m_Data_Sortie_Boucle_Solaire.GetRatio = new COMETH_Data_Sortie_Boucle_Solaire.D_RatioBS(m_Data_Sortie_Boucle_Solaire.GetRatioChECS);
                else
                    throw new SimulationException("La boucle solaire ne connait pas ce mode de fonctionnement générateur");
            }
        }

        /// <summary>
        /// Consctructeur à N2_E4
        /// </summary>
        public COMETH_Boucle_Solaire(COMETH_Data_Boucle_Solaire aICOMETHBoucleSolaire, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr)
            : base(aICOMETHBoucleSolaire, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            m_theta = theta_max;
            if (aICOMETHBoucleSolaire.Is_avec_echangeur)
            {
                Calcul_Puissance_Solaire_Intermediaire = new D_Calcul_Pour_Boucle_Solaire(Calcul_Puissance_Solaire_Intermediaire_Avec_Echangeur);
            }
            else
            {
                Calcul_Puissance_Solaire_Intermediaire = new D_Calcul_Pour_Boucle_Solaire(Calcul_Puissance_Solaire_Intermediaire_Sans_Echangeur);
            }
            if (aICOMETHBoucleSolaire.Is_regulateur_temperature)
            {
                Calcul_Puissance_Solaire = new D_Calcul_Pour_Boucle_Solaire(Calcul_Puissance_Solaire_Avec_Regulateur_Temperature);
            }
            else
            {
                Calcul_Puissance_Solaire = new D_Calcul_Pour_Boucle_Solaire(Calcul_Puissance_Solaire_Avec_Regulateur_Irradiance);
            }
            Copy(aICOMETHBoucleSolaire);
            ExtensionsManager.AjoutMasquesBoucleSolaire(this, aICOMETHBoucleSolaire);

            //sorties
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        public void Copy(COMETH_Data_Boucle_Solaire aBoucle_solaire)
        {
            m_theta = aBoucle_solaire.m_theta_max;
            m_Is_PCAD = aBoucle_solaire.Is_PCAD;
            m_a = aBoucle_solaire.a;
            m_nu_0 = aBoucle_solaire.Eta;
            m_a_1 = aBoucle_solaire.a_1;
            m_a_2 = aBoucle_solaire.a_2;
            m_ua_te = aBoucle_solaire.ua_te;
            m_ua_ti = aBoucle_solaire.ua_ti;
            m_ua_hx = aBoucle_solaire.ua_hx;
            m_k_theta = aBoucle_solaire.k_theta;
            m_p_np = aBoucle_solaire.p_np;
            m_alpha_p = aBoucle_solaire.alpha_p;
            m_mCp = aBoucle_solaire.mCp;
            m_delta_theta_reg = aBoucle_solaire.delta_theta_reg;
            m_Isr_min = aBoucle_solaire.Isr_min;
        }

        /// <summary>
        /// Renvoi l'energie fournie par la boucle solaire
        /// </summary>
        /// <param name="aQreq"></param>
        /// <param name="aTheta_aval"></param>
        /// <param name="aRat_puiDispo"></param>
        /// <returns></returns>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ecs.Clear();

            double Theta_ext = Climat.Theta_ext.Valeur;

            m_theta_b1 = aTheta_aval;

            // calcul de la puissance de la boucle solaire
            Calcul_Puissance_Solaire_Intermediaire();
            Calcul_Puissance_Solaire();
            Calcul_Pertes_vers_Ambiance();
            if (!m_Is_PCAD && m_theta_b1 >= m_theta)
            {
                m_Q_fou = 0.0;
            }
            else
            {
                m_Q_fou = m_p_sol;
            }
            m_Q_rest = Math.Max(aQreq - m_Q_fou, 0.0);

            //température en entrée du primaire
            m_theta_ec = m_theta_m - ((m_nu_0 * m_a * m_Isr_star * m_k_theta - m_a_1 *
                (m_theta_m - Theta_ext) - m_a_2 * Math.Pow((m_theta_m - Theta_ext), 2.0)) / (
                2 * m_mCp));
            // température en sortie du primaire
            m_theta_sc = m_theta_m + ((m_nu_0 * m_a * m_Isr_star * m_k_theta - m_a_1 *
                (m_theta_m - Theta_ext) - m_a_2 * Math.Pow((m_theta_m - Theta_ext), 2.0)) / (
                2 * m_mCp));
            //température en entrée du secondaire
            m_theta_ee = m_theta_m + (m_p_sol / (2 * m_mCp));
            //température en sortie du secondaire
            m_theta_se = m_theta_m - (m_p_sol / (2 * m_mCp));

            Q_Cef_Ecs[E_Id_En_Gen.s_elec] = m_p_p;
            // Sortie
            m_Waux = m_p_p;
            m_Pthrecact = m_p_sol;
            m_Pabs = m_p_p;
            m_Rat_Fonct_ECS = 1.0;

            Int32 iZone = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[iZone].Add(E_Fonction_Generateur.fou, Q_Cef_Ecs);
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[iZone] += m_Q_fou;
            return m_Q_fou;
        }

        /// <summary>
        /// Renvoi l'energie fournie par la boucle solaire
        /// </summary>
        /// <param name="aQreq">l'énergie requise</param>
        /// <param name="aTheta_aval">Température fluide en aVal</param>
        /// <param name="aRat_puiDispo">Rat puissance dispo</param>
        /// <returns></returns>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();
            double Theta_ext = Climat.Theta_ext.Valeur;
            m_theta_b1 = aTheta_aval;

            // calcul de la puissance de la boucle solaire
            Calcul_Puissance_Solaire_Intermediaire();
            Calcul_Puissance_Solaire();

            // Sortie
            Q_Cef_Ch[E_Id_En_Gen.s_elec] = m_p_p;
            m_Waux = m_p_p;

            //calcul des pertes transmissibles

            Calcul_Pertes_vers_Ambiance();

            m_theta_ec = m_theta_m - ((m_nu_0 * m_a * m_Isr_star * m_k_theta - m_a_1 *
                (m_theta_m - Theta_ext) - m_a_2 * Math.Pow((m_theta_m - Theta_ext), 2.0)) / (
                2 * m_mCp));
            m_theta_sc = m_theta_m + ((m_nu_0 * m_a * m_Isr_star * m_k_theta - m_a_1 *
                (m_theta_m - Theta_ext) - m_a_2 * Math.Pow((m_theta_m - Theta_ext), 2.0)) / (
                2 * m_mCp));
            m_theta_ee = m_theta_m + (m_p_sol / (2 * m_mCp));
            m_theta_se = m_theta_m - (m_p_sol / (2 * m_mCp));

            m_Pthrecact = m_p_sol;
            m_Pabs = m_p_p;

            m_Q_fou = m_p_sol;

            m_Q_rest = Math.Max(aQreq - m_Q_fou, 0.0);

            Int32 iZone = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[iZone].Add(E_Fonction_Generateur.fou, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[iZone] += m_Q_fou;

            return m_Q_fou;
        }

        /// <summary>
        /// Calcul de la puissance solaire via collecteur avec échangeur
        /// </summary>
        private void Calcul_Puissance_Solaire_Intermediaire_Avec_Echangeur()
        {
            // Calcul de thétax
            Double[] coefs = new Double[3];  // Coef du polynome a resoudre
            Double a = m_a;                  // Constante
            Double b = m_a_2;                // Constante
            Double c = m_a_1;                // Constante
            Double d = m_ua_te;              // Constante
            Double e = m_ua_ti;              // Constante
            Double f = m_ua_hx;              // Constante
            Double g = m_nu_0 * m_Isr_star * m_k_theta;  // Constante
            Double h = m_alpha_p * m_p_np;       // Constante
            Double i = m_theta_amb;           // Variable
            Double k = m_theta_b1;              // Variable

            Double Theta_ext = Climat.Theta_ext.Valeur;

            // Calcul des coeficients des polynomes
            coefs[2] = b;

            coefs[1] = c + (d + e + f) / a - 2 * b * Theta_ext;

            coefs[0] = b * Theta_ext * Theta_ext - c * Theta_ext - g - (h +
                (d * Theta_ext + e * i + f * k)) / a;

            COMETH_EquationPolynomiale Polynome = new COMETH_EquationPolynomiale(2, coefs);
            double[] CoefPol = Polynome.Resoudre();

            if (CoefPol.Length >= 2)
            {
                m_theta_m = Math.Max(CoefPol[0], CoefPol[1]);
            }
            else
            {
                m_theta_m = CoefPol[0];
            }

            // Calcul du µp_sol
            m_p_sol_int = m_ua_hx * (m_theta_m - m_theta_b1);
            m_theta_comp = m_theta_m;

        }

        /// <summary>
        /// Calcul de la puissance solaire via collecteur sans échangeur
        /// </summary>
        private void Calcul_Puissance_Solaire_Intermediaire_Sans_Echangeur()
        {
            Double Theta_ext = Climat.Theta_ext.Valeur;

            // formule 299 (avec sup de theta_m) + formule 293
            m_p_sol_int = m_nu_0 * m_a * m_Isr_star * m_k_theta - m_a * (m_a_1 + m_a_2 * (m_theta_b1 - Theta_ext)) *
                (m_theta_b1 - Theta_ext) - m_ua_te * (m_theta_b1 - Theta_ext) - m_ua_ti *
                (m_theta_b1 - m_theta_amb) + m_alpha_p * m_p_np;
            m_theta_comp = m_theta_b1;
        }


        /// <summary>
        /// Régulation via température
        /// </summary>
        private void Calcul_Puissance_Solaire_Avec_Regulateur_Temperature()
        {
            Double A = (2 * m_p_sol_int + m_ua_te * (m_theta_comp - m_theta_amb) - m_alpha_p * m_p_np);

            Double t = (2 * m_mCp);

            Double p = A / t;

            // Régulation
            if (p < m_delta_theta_reg || (!m_Is_PCAD && m_theta_b1 >= m_theta))
            {
                m_p_sol = 0.0;
                m_p_p = 0.0;
            }
            else
            {
                m_p_sol = Math.Max(m_p_sol_int, 0.0);
                m_p_p = m_p_np;
            }
        }

        /// <summary>
        /// Régulation via irradiance
        /// </summary>
        private void Calcul_Puissance_Solaire_Avec_Regulateur_Irradiance()
        {
            // Régulation
            if (m_Isr_star < m_Isr_min || (!m_Is_PCAD && m_theta_b1 >= m_theta))
            {
                m_p_sol = 0.0;
                m_p_p = 0.0;
            }
            else
            {
                m_p_sol = Math.Max(m_p_sol_int, 0.0);
                m_p_p = m_p_np;
            }
        }

        /// <summary>
        /// Calcul des pertes vers l'ambiance
        /// </summary>
        private void Calcul_Pertes_vers_Ambiance()
        {
            // Calcul des pertes thermiques transmises par le capteur
            m_Phi_vc = Math.Max(m_ua_ti * (m_theta_comp - m_Theta_amb), 0.0);
        }


        /// <summary>
        /// Envoi des données au data sortie
        /// </summary>
        protected override void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            base.Injecte_Data_Sortie(sender, e);
            Int32 jj = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Boucle_Solaire.O_p_p[jj] = m_p_p;
            m_Data_Sortie_Boucle_Solaire.O_P_sol[jj] = m_p_sol;
            m_Data_Sortie_Generateur.O_P_sol[jj] = m_p_sol;
        }
    }



}
