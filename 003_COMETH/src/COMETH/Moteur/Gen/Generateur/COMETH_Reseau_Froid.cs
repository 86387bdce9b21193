/*
 * Runs a cooling time step for a network connection. Supply is the demand capped by available
 * power, and consumption equals supply with no loss term. Results go into a freshly cleared
 * consumption table. They are then added to the output object under the cooling key at the current
 * simulation hour.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Génerateur RESEAU DE CHALEUR/GEOTHERMIE FROID pour le calcul par les moteurs
    /// </summary>
    class COMETH_Reseau_Froid
        : COMETH_Generateur_Reseau_Chaleur
        , IMoteur_Service_Refroidissement
    {
        public COMETH_Reseau_Froid(COMETH_Data_Generateur_Reseau_Chaleur aGenerateur_Reseau_Chaleur
                                  ,COMETH_Data_Sortie_Generateur        aData_Sortie_Generateur
                                  ,Int32                                aId_raccord_gnr
                                  )
            : base(aGenerateur_Reseau_Chaleur, aData_Sortie_Generateur, 0, aId_raccord_gnr)
        {
            // Pn_Gen and Id_En_Gen are already set by the base constructor; only the consumption
            // table is created here.
            Q_Cef_Fr = new RT_Consommations_Energies();
        }

        // Implémentation de Froid pour le moteur :

        #region IMoteur_Service_Refroidissement

        public Double Pn_Gen_Fr
        {
            get { return m_Pn_Gen; }
        }

        public RT_Consommations_Energies Q_Cef_Fr { get; private set; }

        /// <summary>
        /// Not supported by this generator: both accessors throw NotSupportedException.
        /// </summary>
        public List<double> parameters
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public Double Run_Fr(Double aQreq, Double aTheta_aval, Double aRat_puiDispo)
        {
            Q_Cef_Fr.Clear();

           Init_Variables();

            m_Q_req_eff = aQreq / this.Data.Rdim;

            // Per-unit demand is capped at Pn_Gen·aRat_puiDispo. For example, demand 120, Rdim 2
            // and a cap of 50 give 50 per unit, 100 supplied and 20 unmet.
            m_Qfouact = Math.Min(m_Q_req_eff, this.m_Pn_Gen * aRat_puiDispo);

            m_Q_fou = this.Data.Rdim * m_Qfouact;

           m_Q_cons = m_Q_fou;

           // Added with += onto the cleared table. Id_En_Gen is the network entry set by the base
           // constructor, which is assigned again after the final step.
           Q_Cef_Fr[this.Id_En_Gen] += m_Q_cons;

           // Efficiency is 1 whenever something is supplied; with zero supply it is 0/0.
           m_Eta_eff = m_Q_fou / Q_Cef_Fr[this.Id_En_Gen];

           m_Q_rest = Data.Rdim*(m_Q_req_eff - m_Qfouact);

           Calcul_Final_Donnees_Sortie(aQreq);

           Q_Cef_Fr[E_Id_En_Gen.RESEAU_CHALEUR_OU_GEOTHERMIE_EAU] = m_Q_cons;

            Int32 aT = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.REFROIDISSEMENT, Q_Cef_Fr);
            m_Data_Sortie_Generateur.O_Q_fou_Fr[aT] += m_Q_fou;

            return (m_Q_fou);
        }
        #endregion

    }
}
