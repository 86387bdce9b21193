using System;
using COMETH.Data.Entree.Dis;
using COMETH.Moteur.Emi.Emetteur_ECS;

namespace COMETH.Moteur.Dis
{
    /// <summary>
    /// Distribution d'évacuation des eaux grises : reçoit les puisages (sources) de l'heure, les mène à son échangeur par l'évacuation en amont
    /// et porte la température de l'eau froide préchauffée par l'échangeur, après la conduite d'eau préchauffée en aval.
    /// Débits en L/h, volumes en L, températures en °C, énergies en Wh.
    /// </summary>
    internal class COMETH_Distribution_Evacuation_EG : COMETH_Objet
    {
        #region Attributs

        /// <summary>
        /// Coefficient de pertes linéique conventionnel des conduites d'évacuation et d'eau préchauffée non isolées (W/(m.K))
        /// </summary>
        protected const double U_LINEIQUE = 0.5;

        /// <summary>
        /// Température conventionnelle du volume chauffé (°C), comme pour les distributions intergroupes ECS
        /// </summary>
        protected const double THETA_VC = 20;

        protected double m_Theta_prechauffee;
        protected double m_L_evac;
        protected double m_L_evac_vc;
        protected double m_L_evac_vnc;
        protected double m_L_aval_vc;
        protected double m_L_aval_vnc;
        protected double m_P_relevage_nominale;
        protected COMETH_Echangeur_EG m_Echangeur;

        // Sources de l'heure (puisages reliés)
        protected double m_Theta_eg_source;
        protected double m_Q_eg_recup_source;
        protected double m_Q_eg_source;
        protected double m_V_uw_rat_source;
        protected double m_Nb_source;

        // Résultats de l'heure
        protected double m_Theta_eg_echangeur;
        protected double m_Temps_moyen_puisage_par_heure_relies;
        protected double m_Q_relevage;

        #endregion

        #region Propriétés

        /// <summary>
        /// Température de l'eau froide préchauffée (°C).
        /// </summary>
        public double Theta_prechauffee
        {
            get { return m_Theta_prechauffee; }
            set { m_Theta_prechauffee = value; }
        }

        public COMETH_Echangeur_EG Echangeur
        {
            get { return m_Echangeur; }
        }

        /// <summary>
        /// Énergie électrique consommée dans l'heure par la pompe de relevage (Wh)
        /// </summary>
        public double Q_relevage
        {
            get { return m_Q_relevage; }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Longueurs de l'évacuation en amont (L_evac = L_evac_vc + L_evac_vnc) et de la conduite d'eau préchauffée en aval, pompe de relevage et échangeur
        /// </summary>
        protected void Transfert_Data_Evacuation(COMETH_Data_Distribution_Evacuation_EG aData)
        {
            Index = aData.Index;
            Name = aData.Name;
            m_L_evac_vc = aData.L_evac_vc;
            m_L_evac_vnc = aData.L_evac_vnc;
            // Here L_evac is always the sum of its two parts. COMETH_Recuperateur_EG overwrites it
            // afterwards with its own given value.
            m_L_evac = m_L_evac_vc + m_L_evac_vnc;
            m_L_aval_vc = aData.L_aval_vc;
            m_L_aval_vnc = aData.L_aval_vnc;
            m_P_relevage_nominale = aData.P_relevage_nominale;
            // Without echangeur data m_Echangeur stays null. TransmetVersEchangeur calls it
            // unchecked, so it must only run on a distribution that has an echangeur.
            if (aData.Echangeur != null)
                m_Echangeur = new COMETH_Echangeur_EG(this, aData.Echangeur);
        }

        /// <summary>
        /// Efface les sources de l'heure, et avec elles le temps de puisage et la consommation de la pompe de relevage
        /// </summary>
        public void ResetSource()
        {
            m_Theta_eg_source = 0;
            m_Q_eg_recup_source = 0;
            m_Q_eg_source = 0;
            m_V_uw_rat_source = 0;
            m_Nb_source = 0;
            m_Temps_moyen_puisage_par_heure_relies = 0;
            m_Q_relevage = 0;
        }

        /// <summary>
        /// Ajoute une source : température des eaux grises, débit d'eaux grises récupérables (douches et bains reliés), débit d'eau froide traversant l'échangeur,
        /// volume puisé des douches et bains reliés, nombre de douches et bains reliés
        /// </summary>
        public void AddSource(double aTheta_eg, double aQ_eg_recup, double aQ_eg, double aV_uw_rat, double aNb)
        {
            // température moyenne pondérée par les débits récupérables
            if (m_Q_eg_recup_source + aQ_eg_recup > 0)
                m_Theta_eg_source = (m_Theta_eg_source * m_Q_eg_recup_source + aTheta_eg * aQ_eg_recup) / (m_Q_eg_recup_source + aQ_eg_recup);
            // A source with no recoverable flow leaves the temperature unchanged but still adds
            // its cold-water flow, volume and count. Example: 40 °C at 100 L/h, then 30 °C at 300
            // L/h, gives (40x100 + 30x300) / 400 = 32.5 °C.
            m_Q_eg_recup_source += aQ_eg_recup;
            m_Q_eg_source += aQ_eg;
            m_V_uw_rat_source += aV_uw_rat;
            m_Nb_source += aNb;
        }

        /// <summary>
        /// Ajoute comme source une évacuation raccordée en amont, avec ses eaux grises telles qu'elles arrivent au bout de son évacuation
        /// </summary>
        public void AddSource(COMETH_Distribution_Evacuation_EG aAmont)
        {
            // Takes the upstream's temperature at the end of its evacuation, not its source
            // temperature. If the upstream's Calcul_pertes_thermiques_en_amont has not run this
            // hour, its previous value is used.
            AddSource(aAmont.m_Theta_eg_echangeur, aAmont.m_Q_eg_recup_source, aAmont.m_Q_eg_source, aAmont.m_V_uw_rat_source, aAmont.m_Nb_source);
        }

        /// <summary>
        /// Température en bout d'une conduite de longueur aL (m) parcourue au débit aQ (L/h), dont les parts aL_vc et aL_vnc sont en volume chauffé (THETA_VC)
        /// et hors volume chauffé (température extérieure) : θ_sortie = θ_amb + (θ_entrée − θ_amb).exp(−U_LINEIQUE.aL / (1,160674.aQ)),
        /// solution du bilan de pertes U_LINEIQUE.(θ − θ_amb) le long de la conduite, θ_amb moyenne des ambiances pondérée par leurs longueurs.
        /// Sans débit ou sans longueur, la température ne change pas.
        /// </summary>
        protected double Theta_fin_conduite(double aTheta, double aL, double aL_vc, double aL_vnc, double aQ)
        {
            if (aQ <= 0 || aL_vc + aL_vnc <= 0)
                return aTheta;
            // Ambient weighted by length. Example: 3 m at 20 °C and 1 m outside at 0 °C give 15
            // °C.
            double lTheta_amb = (aL_vc * THETA_VC + aL_vnc * Climat.Theta_ext.Valeur) / (aL_vc + aL_vnc);
            // 1.160674 converts the water flow in L/h into W/K. The exponent uses aL, while the
            // ambient uses only aL_vc and aL_vnc. For a récupérateur these may differ. Example: U
            // 0.5, aL 10 m, aQ 100 L/h give exp(-0.0431) ≈ 0.958, so 40 °C into a 15 °C ambient
            // leaves at about 38.9 °C.
            return lTheta_amb + (aTheta - lTheta_amb) * Math.Exp(-U_LINEIQUE * aL / (1.160674 * aQ));
        }

        /// <summary>
        /// Pertes des eaux grises dans l'évacuation en amont de l'échangeur (longueur L_evac, parts L_evac_vc et L_evac_vnc), au débit récupérable :
        /// donne la température des eaux grises en entrée de l'échangeur
        /// </summary>
        public void Calcul_pertes_thermiques_en_amont()
        {
            // The evacuation carries only the recoverable grey water, so its flow sets the losses,
            // not the cold-water flow.
            m_Theta_eg_echangeur = Theta_fin_conduite(m_Theta_eg_source, m_L_evac, m_L_evac_vc, m_L_evac_vnc, m_Q_eg_recup_source);
        }

        /// <summary>
        /// L'échangeur reçoit les eaux grises en entrée et les débits d'eaux grises et d'eau froide (convertis de L/h en m3/s) ;
        /// il écrit la température préchauffée dans Theta_prechauffee
        /// </summary>
        public void TransmetVersEchangeur()
        {
            // 1 m3 = 1000 L and 1 h = 3600 s, so L/h / 3.6e6 gives m3/s. Example: 360 L/h becomes
            // 1e-4 m3/s.
            m_Echangeur.Run(m_Theta_eg_echangeur, m_Q_eg_recup_source / 3.6e6, m_Q_eg_source / 3.6e6);
        }

        /// <summary>
        /// Pertes de l'eau préchauffée dans sa conduite en aval de l'échangeur (parts L_aval_vc et L_aval_vnc), au débit d'eau froide ;
        /// l'eau préchauffée ne descend pas sous l'eau froide du réseau, qui passerait là de toute façon
        /// </summary>
        public void Calcul_pertes_thermiques_en_aval()
        {
            // Reads the value the echangeur wrote in TransmetVersEchangeur, so it must run after
            // it. The floor is the network cold water temperature Climat.Teau.
            m_Theta_prechauffee = Math.Max(Climat.Teau.Valeur, Theta_fin_conduite(m_Theta_prechauffee, m_L_aval_vc + m_L_aval_vnc, m_L_aval_vc, m_L_aval_vnc, m_Q_eg_source));
        }

        /// <summary>
        /// Temps d'écoulement dans l'heure des eaux grises des douches et bains reliés (h) : volume puisé / débit récupérable, une heure au plus ;
        /// écrit dans les sorties de l'échangeur
        /// </summary>
        public void Calcul_Temps_moyen_puisage_par_heure_relies()
        {
            // Example: 50 L drawn at 600 L/h gives 0.083 h. Capped at one hour, and 0 without
            // recoverable flow.
            m_Temps_moyen_puisage_par_heure_relies = m_Q_eg_recup_source > 0 ? Math.Min(1, m_V_uw_rat_source / m_Q_eg_recup_source) : 0;
            if (m_Echangeur != null)
                m_Echangeur.Data_Sortie_Echangeur.Temps_moyen_puisage_par_heure_relies[Cadenceur.T_Simul.Valeur] = m_Temps_moyen_puisage_par_heure_relies;
        }

        /// <summary>
        /// La pompe de relevage tourne à sa puissance nominale (W) pendant l'écoulement des eaux grises : Q_relevage = P_relevage_nominale x temps (Wh)
        /// </summary>
        public void Calcul_energie_consommee_pompe_de_relevage()
        {
            // Uses the time from Calcul_Temps_moyen_puisage_par_heure_relies, which must run first
            // in the hour. Example: 100 W over 0.25 h gives 25 Wh.
            m_Q_relevage = m_P_relevage_nominale * m_Temps_moyen_puisage_par_heure_relies;
        }

        #endregion
    }
}
