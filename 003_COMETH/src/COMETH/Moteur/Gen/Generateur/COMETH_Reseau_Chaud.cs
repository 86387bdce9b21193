/*
 * Runs heating and ECS time steps for a heat-network connection. Supplied energy is the demand
 * capped by available power, and consumption adds a substation loss to it. The constructor derives
 * H_ss once from B_ss and Pn_Gen. Each run sets the supply temperature, the capped supply and the
 * service-specific loss, then efficiency, unmet demand and load rate, and records the results at
 * the current simulation hour.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur
{
    class COMETH_Reseau_Chaud
        : COMETH_Generateur_Reseau_Chaleur
        , IMoteur_Service_Chauffage
        , IMoteur_Service_ECS
    {
        /// <summary>
        /// Loss for the current step, set by the service-specific method and added to m_Q_fou to
        /// give consumption.
        /// </summary>
        private Double m_Q_ss;

        public COMETH_Reseau_Chaud(COMETH_Data_Generateur_Reseau_Chaleur aGenerateur_Reseau_Chaleur
                                  ,COMETH_Data_Sortie_Generateur        aData_Sortie_Generateur
                                  ,Int32                                aId_raccord_gnr
                                  )
            : base(aGenerateur_Reseau_Chaleur, aData_Sortie_Generateur, 0, aId_raccord_gnr)
        {
            Copy(aGenerateur_Reseau_Chaleur);
            
            Q_Cef_Ch  = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();

            m_Data_Sortie_Generateur.O_IsRd_Chaleur = true;
        }

        #region IMoteur_Service_Chauffage
        public Double Pn_Gen_Ch
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        #endregion

        #region IMoteur_Service_ECS
        public Double Pn_Gen_Ecs
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        #endregion

        /// <summary>
        /// Runs after the base constructor, so m_Pn_Gen is already set when H_ss is computed.
        /// </summary>
        private void Copy(COMETH_Data_Generateur_Reseau_Chaleur aGenerateur_Reseau_Chaleur)
        {
            m_Theta_prs = aGenerateur_Reseau_Chaleur.Theta_prs;

            m_B_ss = aGenerateur_Reseau_Chaleur.B_ss;
            m_D_ss = aGenerateur_Reseau_Chaleur.D_ss;

            // H_ss grows with the cube root of Pn_Gen/1e6: Pn_Gen 8e6 gives 2·B_ss, and 1e6 gives
            // B_ss.
            m_H_ss = m_B_ss * Math.Pow(m_Pn_Gen / 1e6, 1 / 3.0);
        }

        public Double Run_Ch(Double aQreq, Double aTheta_aval, Double aRat_puiDispo) 
        {
           Init_Variables();

           Calcul_Energie_Fournie(aQreq, aTheta_aval, aRat_puiDispo);

           // Must follow Calcul_Energie_Fournie, which sets the m_Theta_ss this loss uses.
           Calcul_Differencies_Par_Poste_Chauffage(aRat_puiDispo);

           m_Q_cons = m_Q_fou + m_Q_ss;

           Q_Cef_Ch[this.Id_En_Gen] = m_Q_cons;

           // Efficiency is supplied over consumed; with no supply and no loss this is 0/0.
           m_Eta_eff = m_Q_fou/Q_Cef_Ch[this.Id_En_Gen];

           m_Q_rest = Data.Rdim*(m_Q_req_eff - m_Qfouact);

           // Load rate against the scaled available power. For example, Q_fou 30, Pn_Gen 100, Rdim
           // 1 and aRat_puiDispo 0.5 give 0.6.
           m_Taux_Charge = m_Q_fou/(m_Pn_Gen*Data.Rdim*aRat_puiDispo);

           Calcul_Final_Donnees_Sortie(aQreq);

           // The base constructor sets Id_En_Gen to this same entry, so this writes the value
           // again after Calcul_Final_Donnees_Sortie.
           Q_Cef_Ch[E_Id_En_Gen.RESEAU_CHALEUR_OU_GEOTHERMIE_EAU] = m_Q_cons;

           Int32 aT = this.Cadenceur.T_Simul.Valeur;
           m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.CHAUFFAGE, Q_Cef_Ch);
           m_Data_Sortie_Generateur.O_Q_fou_Ch[aT] += m_Q_fou;

           return (m_Q_fou);
        }

        public Double Run_Ecs(Double aQreq, Double aTheta_aval, Double aRat_puiDispo) 
        {
           Init_Variables();

           Calcul_Energie_Fournie(aQreq, aTheta_aval, aRat_puiDispo);

           Calcul_Differencies_Par_Poste_ECS(aRat_puiDispo);

           m_Q_cons = m_Q_fou + m_Q_ss;

           Q_Cef_Ecs[this.Id_En_Gen] = m_Q_cons;

           m_Eta_eff = m_Q_fou/Q_Cef_Ecs[this.Id_En_Gen];

           m_Q_rest = Data.Rdim*(m_Q_req_eff - m_Qfouact);

           m_Taux_Charge = m_Q_fou/(m_Pn_Gen*Data.Rdim*aRat_puiDispo);

           Calcul_Final_Donnees_Sortie(aQreq);

           Q_Cef_Ecs[E_Id_En_Gen.RESEAU_CHALEUR_OU_GEOTHERMIE_EAU] = m_Q_cons;

           Int32 aT = this.Cadenceur.T_Simul.Valeur;
           m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
           m_Data_Sortie_Generateur.O_Q_fou_Ecs[aT] += m_Q_fou;

           return (m_Q_fou);
        }

        private void Calcul_Energie_Fournie(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
           /// Température de départ côté source supposée égale à la température de consigne de départ du réseau :
           /// IMPACT DES PERTES THERMIQUES : Supposement réseau "bien calorifugé"...

           m_Theta_wh_ss = aTheta_aval;

           // Mix weighted by D_ss: D_ss 0.2, Theta_prs 20 and a supply of 60 give 4 + 48 = 52.
           m_Theta_ss = m_D_ss*m_Theta_prs + (1 - m_D_ss)*m_Theta_wh_ss;
            
           /// 3 - Energie fournie par la source :

           m_Q_req_eff = aQreq/Data.Rdim;

           // Per-unit supply is capped at aRat_puiDispo·Pn_Gen and then scaled back by Rdim.
           m_Qfouact = Math.Min(m_Q_req_eff, aRat_puiDispo * m_Pn_Gen);

           m_Q_fou = Data.Rdim * m_Qfouact;
        }

        /// <summary>
        /// The loss is proportional to the gap between m_Theta_ss and ambient. It is not clamped,
        /// so it turns negative when m_Theta_ss is below ambient.
        /// </summary>
        protected void Calcul_Differencies_Par_Poste_Chauffage(Double aRat_puiDispo) 
        {
           // Chauffage :
           m_Q_ss = Data.Rdim * aRat_puiDispo * m_H_ss * (m_Theta_ss - m_Theta_amb);
        }

        /// <summary>
        /// Reads m_Q_fou, so Calcul_Energie_Fournie must run first.
        /// </summary>
        protected void Calcul_Differencies_Par_Poste_ECS(Double aRat_puiDispo) 
        {
           // Rescalage des pertes de stockage globales par le rapport de l'energie fournie par la somme des efecacites : 
           // On suppose le meme etat de charge des corps PCMdans les differents reservoirs (réalisme discutable, il faudrait une autre méthode de ventilation
           // des  pertes entre differents reservoirs en electricite...

           // Recherche du taux de rechargement pour la ventilation des pertes entre les reservoirs
           m_Rat_Fonct_ECS = m_Q_fou / (m_Pn_Gen*Data.Rdim * aRat_puiDispo); 
           // When m_IdEcs_Seul is 1 the full loss is charged to ECS. Otherwise it is scaled by the
           // recharge ratio, e.g. 0.6 of the loss in the example above.
           if (m_IdEcs_Seul == 1)
               m_Q_ss = Data.Rdim * m_H_ss * (m_Theta_ss - m_Theta_amb);
           else
               m_Q_ss = m_Rat_Fonct_ECS * Data.Rdim * m_H_ss * (m_Theta_ss - m_Theta_amb);
        }
    }
}
