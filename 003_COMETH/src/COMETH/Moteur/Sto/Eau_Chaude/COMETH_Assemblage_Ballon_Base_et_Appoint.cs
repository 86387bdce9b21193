/*
 * Models an ECS tank with a base and an integrated back-up heat source, and rejects the combined
 * heating-and-ECS mode. Run_Ecs drives a COMETH_Assemblage_Ballon_Generique in a fixed order. It
 * first computes the drawn volume. When m_IdEcs_Seul is positive, it then computes losses,
 * computes and injects base power, clears losses through Annule_Pertes_Appoint, computes and
 * injects back-up power, and attributes base and back-up consumptions through the delegates set in
 * the constructor. The returned delivery is the request minus the carried-over need. OnNewHour
 * zeros the hourly accumulators, and the insufficient-temperature hour counter works as in the
 * base-only tank.
 */
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    class COMETH_Assemblage_Ballon_Base_et_Appoint : COMETH_Assemblage_Ballon, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {

        public COMETH_Assemblage_Ballon_Base_et_Appoint(COMETH_Data_Assemblage_Ballon_Base_et_Appoint aAssemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_Autre aData_Sortie_Assemblage_Ballon_Autre, int aPos_Gen, int aId_raccord_gnr) :
            base(aAssemblage_Ballon.IAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Name = aAssemblage_Ballon.Name;
            this.Q_Cef_Ch = new RT_Consommations_Energies();
            this.Q_Cef_Ecs = new RT_Consommations_Energies();

            #region Test_Chauffage_ECS
            // This runs after the base constructor, so a CHAUFFAGE_ECS configuration throws a
            // SimulationException before any generic assembly is built.
            if (aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CHAUFFAGE_ECS)
            {
                throw new SimulationException("Le ballon base & appoint intégré ne fonctionne pas en mode chauffage et ECS");
            }
            #endregion


            #region Instance_Assemblage_Ballon_Generique
            // The generic assembly writes into the generic part of the shared Autre output record
            // and receives false as its last argument.
            m_Assemblage_Ballon_Generique = new COMETH_Assemblage_Ballon_Generique(aAssemblage_Ballon.IAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Assemblage_Ballon_Generique, aPos_Gen, aId_raccord_gnr, false);

            // Run_Ecs calls both attribution delegates rather than named methods, so changing
            // these two assignments changes how base and back-up consumptions are attributed.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Multiposte;
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint = m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Multiposte;
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Un_Seul_Ballon;
            #endregion

        }


        #region IMoteur_Service_Chauffage Membres

        public double Pn_Gen_Ch
        {
            get { throw new NotImplementedException(); }
        }

        public RT_Consommations_Energies Q_Cef_Ch
        {
            get;
            private set;
        }

        #endregion

        #region IMoteur_Service_ECS Membres

        public double Pn_Gen_Ecs
        {
            get { throw new NotImplementedException(); }
        }

        public RT_Consommations_Energies Q_Cef_Ecs
        {
            get;
            private set;
        }
        #endregion


        #region Run

        /// <summary>
        /// Besides the fields also reset by the base-only tank, m_Q_fou_app, the back-up share, is
        /// cleared here too, so each hour's attribution starts from zero.
        /// </summary>
        public override void COMETH_Assemblage_Ballon_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Assemblage_Ballon_OnNewHour(sender, e);
            this.m_Q_fou = 0.0;
            this.m_Qconsact = 0.0;
            this.m_Waux_Pro = 0.0;
            this.m_Waux = 0.0;
            m_Q_req_CH = 0;
            m_Q_req_ECS = 0;
            m_Q_fou_CH = 0;
            m_Q_fou_ECS = 0;
            m_Q_fou_base = 0;
            m_Q_fou_app = 0;
        }



        public virtual double Waux_Pro
        {
            get { return m_Waux_Pro; }
        }

        private double m_Waux_Pro;

        private double m_Q_req_CH;

        private double m_Q_req_ECS;

        private double m_Q_fou_CH, m_Q_fou_ECS, m_Q_fou_base, m_Q_fou_app;
        /// <summary>
        /// Base power is computed and injected before the back-up pass runs, and losses are
        /// computed once, before the base pass. With aQreq 12 and a final Qw_report of 3, 9 is
        /// returned, stored at cpos and added to m_Q_fou.
        /// </summary>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            m_Q_req_ECS = aQreq;
            int cpos = this.Cadenceur.T_Simul.Valeur;


            // calcul du volume puisé réel
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise(aQreq, RT_Types_Fonctionnements_Generateur.ECS);

            // Besoins (d'entrée)
            m_Q_rest = m_Assemblage_Ballon_Generique.Qw_report;

            // Attribution Puisage
            if (m_IdEcs_Seul > 0)
            {
                // Attribution ECS

                // Calcul Pertes

                m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.EXISTANT, m_Theta_amb);

                // calcul des puissances requises pour le générateur en base
                m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon.EXISTANT, m_Q_req_ECS, 0, RT_Gen_Ballon.FONCTION_BASE);

                // Rajoute dans le ballon de cumulus l'energie fournie
                m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_2018(E_Ballon.EXISTANT, RT_Gen_Ballon.FONCTION_BASE);


                //annulation des pertes 
                m_Assemblage_Ballon_Generique.Annule_Pertes_Appoint();
                // calcul des puissances requises pour le générateur en appoint
                m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon.EXISTANT, m_Q_req_ECS, 0, RT_Gen_Ballon.FONCTION_APPOINT);

                // Rajoute dans le ballon de cumulus l'energie fournie
                m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_2018(E_Ballon.EXISTANT, RT_Gen_Ballon.FONCTION_APPOINT);

                // Calcul Attribution Q_Fou COMPLEXE POUR MOMENT EXISTANT
                m_Assemblage_Ballon_Generique.Attribution_Consommations_Base(m_Q_req_CH, m_Q_req_ECS, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou_base, ref m_Phi_vc, ref m_Qprelec);
                // Base attribution runs first, then back-up attribution. Both receive the same
                // m_Phi_vc and m_Qprelec by reference, and both are passed m_Q_req_CH, which this
                // class only ever sets to zero.
                m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint(m_Q_req_CH, m_Q_req_ECS, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou_app, ref m_Phi_vc, ref m_Qprelec);

            }

            // Attribution Q_rest
            m_Q_rest = m_Assemblage_Ballon_Generique.Qw_report;
            // Qw_report is read again here after the base and back-up passes; it is this value,
            // not the one read before the passes, that sets m_Q_fou_ECS.
            m_Waux_Pro += m_Assemblage_Ballon_Generique.Waux;

            // attribution du Q_Cef d'auxiliaires en ECS
            Q_Cef_Ecs[E_Id_En_Gen.Cef_ECS_auxiliaire] += m_Waux_Pro;

            // Attribution puissance fournie by generateur pour ECS seul
            m_Q_fou_ECS = aQreq - m_Q_rest; // ajout 29/04/15 pour gerer le cas ou il y a fourniture seule de ECS
            // Calls within the same hour keep adding to m_Q_fou until OnNewHour clears it.
            m_Q_fou += m_Q_fou_ECS;

            //Calcul des Donnees donnees en Sortie pass BaseSeule (Q_Fou, Q_Cef...)
            Calcul_Final_Donnees_Sortie(aQreq);

            // Delivery and the ECS consumption breakdown are stored at the current simulation time
            // index.
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[cpos] = m_Q_fou_ECS;
            m_Data_Sortie_Generateur.O_Q_Cef[cpos].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            return m_Q_fou_ECS;
        }

        /// <summary>
        /// Heating is not computed here; m_Q_fou_CH is only ever zeroed by OnNewHour in this class.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            return m_Q_fou_CH;
        }

        #endregion

        /// <summary>
        /// After the base end-of-hour step, the stored tank temperatures are initialised for the
        /// next time step.
        /// </summary>
        public override void COMETH_Assemblage_Ballon_OnEndHour(object sender, EventArgs e)
        {
            base.COMETH_Assemblage_Ballon_OnEndHour(sender, e);
            this.m_Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();
        }

        /// <summary>
        /// Keeps a running count of hours in which the first tank's last zone, rounded to two
        /// decimals, sits below the first thermostat's theta_c. Each such hour stores the previous
        /// slot's count plus one, so 167 at cPos - 1 becomes 168 at cPos.
        /// </summary>
        public override void Calcul_Nbh_temp_sto_insuff()
        {
            //La fonction permet de de compter le nombre d'heures durant lequel le ballon n'a pas atteint sa temperature de consigne 
            // des l'istant t = ecc

            int cPos = this.Cadenceur.T_Simul.Valeur;
            COMETH_Ballon_Stockage cBallon = this.m_Assemblage_Ballon_Generique.Ballon_Stockage[0];

            // Rounding to two decimals means a zone at 49.996 counts as 50.00 and does not
            // register against a setpoint of 50.
            if (Math.Round(cBallon.Theta_bz_t[cBallon.n_zone - 1], 2) < m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].theta_c)
            {
                if (cPos == 0)
                {
                    this.m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[cPos]++;
                }
                else
                {
                    this.m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[cPos] = this.m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[cPos - 1] + 1;
                }
            }

            // Vérification que ce nombre d'heure ne dépasse par 168 depuis l'istant t =ecc
            if (!this.Cadenceur.IsEtudeSensibilite)
            {
                // Outside sensitivity studies, a count above 168 stops the simulation with a
                // SimulationException.
                if (m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[cPos] > 168)
                    throw new SimulationException(@"Sur les 168 dernières heures, le ballon n'a jamais atteint sa température de consigne)");
            }

        }
    }
}
