using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;
using COMETH.Exceptions;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    /// <summary>
    /// Point d'entrée pour les calculs d'eau chaude sanitaire avec un ballon en base et un ballon d'appoint.
    /// </summary>
    internal class COMETH_Assemblage_Ballon_AS_Ballon : COMETH_Assemblage_Ballon, IMoteur_Service_ECS, IMoteur_Service_Chauffage
    {
        #region Membres
        /// <summary>
        /// Output object shared with the generic assembly; its generator outputs are passed to the
        /// base constructor.
        /// </summary>
        COMETH_Data_Sortie_Assemblage_Ballon_Autre m_Data_Sortie_Assemblage_Ballon_Autre;
        // Variables internes
        //variable interne permettant de stocker la valeur de waux pro
        double m_Waux_Pro;
        //Besoin chauffage demandé [Wh]
        double m_Q_req_CH;
        //Besoin ECS demandé [Wh]
        double m_Q_req_ECS;
        //Variables échangées avec les équipements externes
        //puissance fournie par l'ensemble du système de traitement d'eau chaude sanitaire [W]
        double m_Q_fou_CH;
        //puissance fournie par l'ensemble du système de traitement d'eau chaude sanitaire [W]
        double m_Q_fou_ECS;
        //puissance fournie par le ballon de base [W]
        double m_Q_fou_base = 0;
        //puissance fournie par le ballon d'appoint [W]
        double m_Q_fou_app = 0;
        #endregion
        /// <summary>
        /// Constructeur pour une installation à 2 ballons. 
        /// </summary>
        /// <param name="aAssemblage_Ballon"></param>
        /// <param name="aData_Sortie_Assemblage_Ballon_Generique"></param>
        public COMETH_Assemblage_Ballon_AS_Ballon(COMETH_Data_Assemblage_Ballon_AS_Ballon aAssemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_Autre aData_Sortie_Assemblage_Ballon_Autre, int aPos_Gen, int aId_raccord_gnr) : base(aAssemblage_Ballon.IAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {

            // Nom du générateur
            Name = aAssemblage_Ballon.Name;

            // Début Partie : Conso Chauffage et ECS
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
            // Fin Partie : Conso Chauffage et ECS

            if (aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS_et_Chauffage)
                throw new SimulationException("Le ballon base & appoint séparé stockage ne fonctionne pas en mode chauffage et ECS");


            // Reached only when Id_Fou_Gen is not ECS_et_Chauffage. The generic assembly below is
            // built with false as its last argument. Next, both thermostats get the smaller of
            // their two v_zone_min values.
            m_Data_Sortie_Assemblage_Ballon_Autre = aData_Sortie_Assemblage_Ballon_Autre;

            //Gestion des structures de stockage de l'ECS.
            m_Assemblage_Ballon_Generique = new COMETH_Assemblage_Ballon_Generique(aAssemblage_Ballon.IAssemblage_Ballon, m_Data_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Assemblage_Ballon_Generique, aPos_Gen, aId_raccord_gnr, false);

            // Uniformisation du v_min entre le bas et le haut .. l'erreur de paramétrage doit provoquer une valeur différente entre les deux ECS. 
            if (m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(0)].v_zone_min > m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(1)].v_zone_min)
                m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(0)].v_zone_min = m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(1)].v_zone_min;
            else
                m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(1)].v_zone_min = m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(0)].v_zone_min;

            //Mise à jour des fonctions du délégué Methode_Puisage_Generique pour le cas d'un générateur de base et d'appoint.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Monoposte;
            // The base and top-up generators are each wired to their own Monoposte attribution.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint = m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Monoposte;
            // Run_Ecs calls the drawn-volume step through this delegate, so it must be the
            // two-tank variant for the top/bottom split to apply.
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Deux_Ballons;

        }

        #region Accesseurs/Mutateurs
        /// <summary>
        /// Created once in the constructor. Run_Ecs adds into it, and the same instance is passed
        /// to O_Q_Cef each hour.
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        public double Pn_Gen_Ch
        {
            get { throw new NotImplementedException(); }
        }

        public double Pn_Gen_Ecs
        {
            get { throw new NotImplementedException(); }
        }


        public COMETH_Data_Sortie_Assemblage_Ballon_Autre Data_Sortie_Assemblage_Ballon_Autre
        {
            get { return m_Data_Sortie_Assemblage_Ballon_Autre; }
            set { m_Data_Sortie_Assemblage_Ballon_Autre = value; }
        }
        #endregion
        /// <summary>
        /// réinitialisation des variables en début d'heure de simulation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void COMETH_Assemblage_Ballon_OnNewHour(object sender, EventArgs e)
        {
            // The base runs first so that outputs and exchangers are reset before this class
            // clears its own accumulators.
            base.COMETH_Assemblage_Ballon_OnNewHour(sender, e);

            // Run_Ecs adds to m_Q_fou with +=. Without this reset, the previous hour's supply
            // would carry into the new hour.
            m_Q_fou = 0; //nécessaire
            m_Qconsact = 0;
            m_Waux_Pro = 0;
            m_Waux = 0;

            m_Q_req_CH = 0;
            m_Q_req_ECS = 0;

            m_Q_fou_CH = 0; //sitôt connu : puissances fournies
            m_Q_fou_ECS = 0; //sitôt connu : puissances fournies

            m_Q_fou_base = 0; // Puissance du générateur de base
            m_Q_fou_app = 0; // Puissance du générateur d'appoint
        }


        #region Interface système d'appoint:

        /// <summary>
        /// Appel des modules de calcul pour équipements mutualisés ECS
        /// </summary>
        /// <param name="aQreq">besoin en [Wh]</param>
        /// <param name="aTheta_aval">température aval [-]</param>
        /// <param name="aRat_puiDispo">SCOP variable </param>
        /// <returns>prestation fournie : ECS ou chauffage en [Wh]</returns>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            //1. Calcul générique commun aux chauffe-eau à base et appoint séparés: La rattachement ECS/Chauffage se calcule en 1ère hypothèse de la méthode
            m_Q_req_ECS = aQreq;
            // The drawn volume must be computed first, because Qw_report read next depends on it.
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise(aQreq, RT_Types_Fonctionnements_Generateur.ECS);


            //1 bis. Besoin restant - 0 si pas de besoin restant.
            m_Q_rest = m_Assemblage_Ballon_Generique.Qw_report;

            //10. Diagnostique des puisages
            if (m_IdEcs_Seul > 0)
            {
                // Losses of both tanks are computed before any supply. The top tank is then served
                // by the base generator and the bottom tank by the top-up generator, each
                // injection following its own requirement step.
                m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.Haut, m_Theta_amb);
                m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.Bas, m_Theta_amb); //Calcul des pertes

                // Calcul 1er la puissance fournie
                m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon.Haut, m_Q_req_ECS, 0, RT_Gen_Ballon.BallonBase);

                m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_2018(E_Ballon.Haut, RT_Gen_Ballon.BallonBase);


                m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon.Bas, m_Q_req_ECS, 0, RT_Gen_Ballon.BallonAppoint);

                m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_2018(E_Ballon.Bas, RT_Gen_Ballon.BallonAppoint);


                // Attributions des consommations aux générateurs associés à chaque ballons
                m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Multiposte(m_Q_req_CH, m_Q_req_ECS, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou_base, ref m_Phi_vc, ref m_Qprelec);
                // Base attribution runs before top-up attribution. Both write into m_Phi_vc and
                // m_Qprelec by reference, so the order decides the final values.
                m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Multiposte(m_Q_req_CH, m_Q_req_ECS, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou_app, ref m_Phi_vc, ref m_Qprelec);
            }

            //3. Puissances fournies: sortie persistée en [Wh] pour un système réel - Les générateurs fournissent sur le pas de temps
            // Cumul des consommations des auxiliares sur la période précédente -  Conso gén
            m_Waux_Pro += m_Assemblage_Ballon_Generique.Waux;

            // Ajout aux consommation de chaud les consommations auxilliaires du ballon
            Q_Cef_Ecs[E_Id_En_Gen.ElecAutre] += m_Waux_Pro;     // Ajout


            // Résultat des besoins ECS hors dernère itération -> besoin satisfait complètement ou pas
            m_Q_fou_ECS = aQreq - m_Q_rest;   // Attention : l'API demande un retour en [Wh]

            //Reintégration dans le champ m_Q_fou
            m_Q_fou += m_Q_fou_ECS;

            // Post- total des puissances fournies sur le pas de temps
            Calcul_Final_Donnees_Sortie(aQreq);


            // Sortie de la méthode de calcul
            int iIndex = Cadenceur.T_Simul.Valeur;
            // The supplied energy is the demand minus the unmet remainder. For example, a 1000 Wh
            // demand with a 150 Wh report gives 850 Wh. The value is stored per hour index and
            // also returned.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[iIndex] = m_Q_fou_ECS;
            // Vue GUI du résultat de puissance fournie cumulée sur les générateurs pilotés
            m_Data_Sortie_Generateur.O_Q_Cef[iIndex].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);

            return m_Q_fou_ECS;
        }


        /// <summary>
        /// Heating is not served by this assembly. m_Q_fou_CH is only ever set to 0 here, so this
        /// returns 0.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            return m_Q_fou_CH;

        }
        #endregion

        public override void COMETH_Assemblage_Ballon_OnEndHour(object sender, EventArgs e)
        {
            // The base handler reads the current tank temperatures for the deficit count and the
            // broadcast. It must therefore run before the tanks are prepared for the next step.
            base.COMETH_Assemblage_Ballon_OnEndHour(sender, e);

            // Initialisation Calcul de température d'ECS en début de pas de temps suivant
            m_Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();
        }

        /// <summary>
        /// calcul du nombre d'heures avec le ballon présentant un déficit de température.
        /// </summary>
        public override void Calcul_Nbh_temp_sto_insuff()
        {
            int it = Cadenceur.T_Simul.Valeur;

            // The second tank is checked against thermostat 1, so this assembly needs at least two
            // tanks.
            COMETH_Ballon_Stockage mBallon_Sto_ECS = m_Assemblage_Ballon_Generique.Ballon_Stockage[(1)];

            //NB: du fait de l'initialisation erronée des Theta_bz_t issus de Ballon_PAC_Eau_Chaude_Constructeur, on recherche un hack vis à vis du dernier pas de temps valué:
            //    Theta_bz_t(9) aura toutes les chances d'être non optimal -> on prend le dernier valué Theta_bz_t(mBallon_Sto_ECS.n_zone-1)
            if (Math.Round(mBallon_Sto_ECS.Theta_bz_t[(mBallon_Sto_ECS.n_zone - 1)], 2) < m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(1)].theta_c)
            {
                if (it == 0)
                {
                    ++m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it];
                }
                else
                    m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it] = m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it - 1] + 1;
            }

            // The same 168-hour limit applies as in the base class: the 169th consecutive
            // deficient hour throws.
            if (!Cadenceur.IsEtudeSensibilite)
            {
                // L'incrémentation est arrétée dès l'instant que cet indicateur atteint 169
                if (m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it] > 168)
                    throw new SimulationException("Sur les 168 dernières heures, le ballon n'a jamais atteint sa température de consigne)");
            }

        }


    }
}
