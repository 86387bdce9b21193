/*
 * Models a hot water (ECS) tank assembly that serves ECS only and rejects the combined
 * heating-and-ECS mode when it is built. The tank physics is done by a wrapped
 * COMETH_Assemblage_Ballon_Generique. On each call, Run_Ecs takes it through drawn volume, losses,
 * base generator power, injection into the tank and consumption attribution. It then turns the
 * generic assembly's carried-over need into the delivered energy it returns. OnNewHour zeros the
 * hourly accumulators and OnEndHour rolls the tank temperatures forward. Injecte_Data_Sortie,
 * hooked on the scheduler's end-of-hour event, writes the remaining need at the current time
 * index.
 */
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_AS_Instantane;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    class COMETH_Assemblage_Ballon_AS_Instantane : COMETH_Assemblage_Ballon, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        /// <summary>
        /// Output record for this assembly: its Data_Sortie_Generateur part goes to the base class,
        /// its Data_Sortie_Assemblage_Ballon_Generique part goes to the generic assembly, and
        /// O_Q_rest is filled here at each end of hour.
        /// </summary>
        private COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane m_Data_Sortie_Assemblage_Ballon_AS_Instantane;

        public COMETH_Assemblage_Ballon_AS_Instantane(COMETH_Data_Assemblage_Ballon_AS_Instantane aAssemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane aData_Sortie_Assemblage_Ballon_AS_Instantane, int aPos_Gen, int aId_raccord_gnr) :
            base(aAssemblage_Ballon.IAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_AS_Instantane.Data_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Name = aAssemblage_Ballon.Name;
            this.Q_Cef_Ch = new RT_Consommations_Energies();
            this.Q_Cef_Ecs = new RT_Consommations_Energies();

            #region Test_Chauffage_ecs
            // The check runs after the base constructor, so a CHAUFFAGE_ECS configuration throws a
            // SimulationException before the generic assembly is created or the end-of-hour
            // handler is subscribed.
            if (aAssemblage_Ballon.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.CHAUFFAGE_ECS)
            {
                throw new SimulationException("Le ballon base et appoint séparé instantané ne fonctionne pas en mode chauffage et ECS");
            }
            #endregion

            #region Attribution_DataSortie
            m_Data_Sortie_Assemblage_Ballon_AS_Instantane = aData_Sortie_Assemblage_Ballon_AS_Instantane;
            #endregion

            #region Instance_Assemblage_Ballon_Generique
            // The generic assembly gets the same generator position and connection id as this one;
            // the last argument is true here, while the two other assemblies in this folder pass
            // false.
            m_Assemblage_Ballon_Generique = new COMETH_Assemblage_Ballon_Generique(aAssemblage_Ballon.IAssemblage_Ballon, m_Data_Sortie_Assemblage_Ballon_AS_Instantane.Data_Sortie_Assemblage_Ballon_Generique, aPos_Gen, aId_raccord_gnr, true);

            // Run_Ecs calls Attribution_Consommations_Base_Multiposte by name rather than through
            // this delegate, so changing this assignment does not change what Run_Ecs attributes.
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Monoposte;
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Un_Seul_Ballon;
            #endregion
            // After this subscription, each end of hour stores m_Q_rest into O_Q_rest at the
            // current simulation time.
            this.Cadenceur.OnEndHour += new EventHandler(this.Injecte_Data_Sortie);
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

        #region Accesseurs_Data_Sortie

        public COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane Data_Sortie_Assemblage_Ballon_AS_Instantane
        {
            get
            {
                return this.m_Data_Sortie_Assemblage_Ballon_AS_Instantane;
            }
            set
            {
                this.m_Data_Sortie_Assemblage_Ballon_AS_Instantane = value;
            }
        }

        #endregion

        #region Run

        /// <summary>
        /// The base handler runs first, then every hourly accumulator is zeroed, because Run_Ecs
        /// adds to m_Waux_Pro and m_Q_fou instead of overwriting them.
        /// </summary>
        public override void COMETH_Assemblage_Ballon_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Assemblage_Ballon_OnNewHour(sender, e);
            m_Q_fou = 0.0;
            m_Qconsact = 0.0;
            m_Waux_Pro = 0.0;
            m_Waux = 0.0;
            m_Q_req_CH = 0;
            m_Q_req_ECS = 0;
            m_Q_fou_CH = 0;
            m_Q_fou_ECS = 0;
            m_Q_fou_base = 0;
        }

        private double m_Waux_Pro;

        private double m_Q_req_CH;

        private double m_Q_req_ECS;

        private double m_Q_fou_CH, m_Q_fou_ECS, m_Q_fou_base;
        /// <summary>
        /// Delivered ECS energy is the request minus the generic assembly's Qw_report: with aQreq
        /// 10 and Qw_report 2, 8 is returned, written to O_Q_fou_Ecs and added to m_Q_fou. Tank
        /// steps run only when m_IdEcs_Seul is positive, and aTheta_aval and aRat_puiDispo are not
        /// read.
        /// </summary>
        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            m_Q_req_ECS = aQreq;

            // calcul du volume puisé réel
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise(aQreq, RT_Types_Fonctionnements_Generateur.ECS);

            // Attribution Puisage 
            if (m_IdEcs_Seul > 0)
            {
                // Attribution ECS

                // Calcul Pertes

                m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.EXISTANT, m_Theta_amb);

                // calcul des puissances requises pour le générateur 
                m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_Generateur_2018(E_Ballon.EXISTANT, m_Q_req_ECS, 0, RT_Gen_Ballon.FONCTION_BASE);

                // Rajoute dans le ballon de cumulus l'energie fournie
                m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_2018(E_Ballon.EXISTANT, RT_Gen_Ballon.FONCTION_BASE);


                // Calcul Attribution Q_Fou COMPLEXE POUR MOMENT EXISTANT
                m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Multiposte(0, m_Q_req_ECS, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou_base, ref m_Phi_vc, ref m_Qprelec);

            }
            // m_Waux_Pro holds the auxiliary energy summed since the hour began, and that whole
            // running total is what gets added to the ECS auxiliary consumption entry.
            m_Waux_Pro += m_Assemblage_Ballon_Generique.Waux;

            // attribution du Q_Cef d'auxiliaires en ECS
            Q_Cef_Ecs[E_Id_En_Gen.Cef_ECS_auxiliaire] += m_Waux_Pro;

            // Attribution Q_rest
            m_Q_rest = m_Assemblage_Ballon_Generique.Qw_report;

            // Attribution puissance fournie by generateur pour ECS seul
            m_Q_fou_ECS = aQreq - m_Q_rest; // ajout 29/04/15 pour gerer le cas ou il y a fourniture seule de ECS
                                              // Sera 0 en instantant car toute la chaleur est fournie en fonctionnement base  
            m_Q_fou += m_Q_fou_ECS;

            //Calcul des Donnees donnees en Sortie pass BaseSeule (Q_Fou, Q_Cef...)
            Calcul_Final_Donnees_Sortie(aQreq);

            // The scheduler's current simulation time is the index into every output array written
            // here.
            int cpos = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[cpos] = m_Q_fou_ECS;
            m_Data_Sortie_Generateur.O_Q_Cef[cpos].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            return m_Q_fou_ECS;
        }

        /// <summary>
        /// Heating requests are not computed here; the method returns m_Q_fou_CH, which this class
        /// only sets to zero at each new hour.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            return m_Q_fou_CH;
        }

        #endregion

        /// <summary>
        /// Once the base end-of-hour handling is done, the stored tank temperatures are set up for
        /// the next time step.
        /// </summary>
        public override void COMETH_Assemblage_Ballon_OnEndHour(object sender, EventArgs e)
        {
            base.COMETH_Assemblage_Ballon_OnEndHour(sender, e);
            m_Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();
        }

        /// <summary>
        /// The base class writes its own outputs first, then the remaining need for the current
        /// time index is recorded.
        /// </summary>
        protected override void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            base.Injecte_Data_Sortie(sender, e);
            int cpos = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Assemblage_Ballon_AS_Instantane.O_Q_rest[cpos] = this.m_Q_rest;
        }

        public override void Calcul_Nbh_temp_sto_insuff()
        {

        }
    }
}
