using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Source_Amont;
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Cooling tower used as a cooling generator. Its capacity and auxiliaries come from the
    /// upstream water-loop source, not from generator input data.
    /// </summary>
    class COMETH_Generateur_Tour_Refroidissement
        : COMETH_Generateur
        , IMoteur_Service_Refroidissement
    {
        // Boucle secondaire ayant comme générateur la tour refroidissement.
        // De cette source, on exploite les donnees :
        // 1 - Qv_nom_tour - debit nominal dans la boucle 
        // 2 - Ppompes_Tour - puissance consommee par les pompes de la boucle secondaire
        // 2 - Pvent_Tour - puissance consommee par les ventilateurs
        // 3 - Theta_Amont_Gnr - La temperature du fluide DANS le générateur
        // 4 - Temperature_consigne_tour - la temperature definie par le cahier des charges en sortir
        //     de la connexion générateur-source amont

        COMETH_Source_Amont m_Source_Amont_Boucle_Eau;

        #region Constructeur COMETH_Generateur_Tour_Refroidissement
        /// <summary>
        /// No generator input record is passed. The output record, the hourly handler and
        /// m_Idraccord_Gnr are assigned here directly.
        /// </summary>
        public COMETH_Generateur_Tour_Refroidissement(COMETH_Source_Amont  aSource_Amont_Tour_Refroidissement
                                                     ,Int32                aPos_Gen
                                                     ,Int32                aIdraccord_Gnr
                                                     ,COMETH_Data_Sortie_Generateur aDataSortieGenerateur_Tour_Refroidissement)
        {
           m_Data_Sortie_Generateur = aDataSortieGenerateur_Tour_Refroidissement;
           this.Cadenceur.OnNewHour += base.COMETH_Generateur_OnNewHour;
     
           m_Idraccord_Gnr           = aIdraccord_Gnr;
           m_Source_Amont_Boucle_Eau = aSource_Amont_Tour_Refroidissement;

           Q_Cef_Fr                  = new RT_Consommations_Energies();

       }
        #endregion

        #region IMoteur_Service_Refroidissement
        public Double Pn_Gen_Fr
        {
            // Not supported; reading the nominal cooling power of this generator throws.
            get { throw new NotSupportedException(); }
        }

        public RT_Consommations_Energies Q_Cef_Fr { get; private set; }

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
        #endregion

        public Double Run_Fr(Double aQreq, Double aTheta_aval, Double aRat_puiDispo) 
        {
           Init_Variables();
 
           // Capacity is flow * 1.163 * 998 * temperature difference. Math.Max makes it zero,
           // never negative, when the tower outlet is not colder than the generator fluid.
           // Example: 0.01 and a 5 K difference give about 58.0.
           m_Pmax = m_Source_Amont_Boucle_Eau.Qv_nom_tour * 1.163 * 998 * Math.Max(0,m_Source_Amont_Boucle_Eau.Theta_Amont_Gnr 
                                                                                     - m_Source_Amont_Boucle_Eau.Theta_es_tour);

           m_Q_fou = Math.Min(aQreq, m_Pmax);

           // Zero capacity gives a load ratio of 0 instead of a 0/0 NaN.
           if (m_Pmax != 0)
               m_Taux_Charge = m_Q_fou / m_Pmax;
           else
               m_Taux_Charge = 0;
           // The part of the request beyond capacity is passed on as unmet.
           m_Q_rest = aQreq - m_Q_fou;

           /// Maintenant on considère que la consommation des auxiliaires est proportionnelle au taux de charge de la tour.

           Double aPP_Tour  = m_Source_Amont_Boucle_Eau.Ppompes_Tour * m_Taux_Charge;   //  La puissance des pompes selon le taux de charge
           Double aPV_Tour  = m_Source_Amont_Boucle_Eau.Pvent_Tour   * m_Taux_Charge;   // Correspond à la consommation d'énérgie du secondaire

           m_Q_cons            = aPP_Tour + aPV_Tour;                             // Représente la consommation  en énérgie FINALE 

           // Only auxiliaries are recorded; the tower has no fuel entry.
           Q_Cef_Fr[E_Id_En_Gen.AUXILIAIRES_GENERALES] = m_Q_cons;

           /// Pour les tours de refroidissement la consommation est à partager, toujours en première approximation, entre les besoins
           /// en froid et en ECS. A étudier s'il y a lieu de considérer d'autres partitions.

           Calcul_Final_Donnees_Sortie(aQreq);

           Int32 aT = this.Cadenceur.T_Simul.Valeur;
           m_Data_Sortie_Generateur.O_Q_Cef[aT].Add(E_Fonction_Generateur.REFROIDISSEMENT, Q_Cef_Fr);
           m_Data_Sortie_Generateur.O_Q_fou_Fr[aT] += m_Q_fou;

           return(m_Q_fou);
        }
    }
}
