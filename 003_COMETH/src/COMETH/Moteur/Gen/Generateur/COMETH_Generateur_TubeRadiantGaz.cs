using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

using System;

namespace COMETH.Moteur.Gen.Generateur
{  
    /// <summary>
    /// Gas radiant tube generator for heating. It uses the shared combustion calculation steps and
    /// stores energy consumption per use.
    /// </summary>
    internal class COMETH_Generateur_TubeRadiantGaz : COMETH_Generateur_Combustion,
                                                       IMoteur_Service_Chauffage
    {
       public double Pn_Gen_Ch { get { return m_Pn_Gen; } }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        //-------------------Methodes------------------

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="aGenerateur_Combustion"></param>
        /// <param name="aData_Sortie_Generateur"></param>
        /// <param name="aPos_Gen"></param>
        /// <param name="Id_raccord_gnr"></param>
        public COMETH_Generateur_TubeRadiantGaz(COMETH_Data_Generateur_TubeRadiantGaz aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int Id_raccord_gnr) : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, Id_raccord_gnr)
        {
            Q_Cef_Ch = new RT_Consommations_Energies();
        }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
          // The same Q_Cef_Ch instance is reused on every call, so it is cleared before being
          // refilled.
          Q_Cef_Ch.Clear();
          Init_Variables();


          Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

          Calcul_Differencies_Par_Poste_Chauffage(aQreq, aRat_puiDispo);

          Post_Calculs_Communs_Tous_Postes(aQreq);

          Calcul_Final_Donnees_Sortie(aQreq);


          Q_Cef_Ch[Id_En_Gen] = m_Q_cons;
          // Added, not assigned, so when the generator's own energy is electricity it sums with
          // m_Q_cons.
          Q_Cef_Ch[E_Id_En_Gen.ELECTRICITE] += m_P_elec_aux;

          int id = Cadenceur.T_Simul.Valeur;

          m_Data_Sortie_Generateur.O_Q_Cef[id].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);

          // Accumulated with +=, so several calls in one simulation step add up.
          m_Data_Sortie_Generateur.O_Q_fou_Ch[id] += m_Q_fou;

          return m_Q_fou;
        }

        /// <summary>
        /// Calcul des pertes de charge si le générateur est en fonctionnement
        /// </summary>
        protected override void PertesChargeNulle()
        {
          m_Qp0 = 0;
        }


        /// <summary>
        /// Calcul de la puissance maximale fournie par le générateur
        /// </summary>
        protected override void PuissanceMaximale_Chauffage(double aRat_puiDispo)
        {
          // The available power ratio is ignored; the nominal power is always the limit.
          m_Pmax = m_Pn_Gen;
        }

        /// <summary>
        /// Calcul de l'énergie fournie et le taux de charge
        /// </summary>
        protected override void EnergieFournie_Chauffage()
        {
          m_Qfouact = Math.Min(m_Qreqact, m_Pmax);
          // Capped delivery keeps the ratio at most 1. A Pmax of zero yields a non-finite ratio.
          m_Taux_Charge = m_Qfouact / m_Pmax;
        }

        /// <summary>
        /// Calcul des rendements en fonction de la charge et de la température
        /// de fonctionnement pour le chauffage (par défaut)
        /// </summary>
        protected override void RendementEnCharge_Chauffage()
        {
          // Lower corrected downstream temperatures raise the efficiency up to the max. Higher
          // ones lower it with no floor.
          m_Rpn_theta = Math.Min(Rpnom_max, m_Rpn + m_a_nom * (m_Theta_mes_nom - m_Theta_aval_corr));
          m_Rpint_theta = Math.Min(Rpint_max, m_Rpint + m_a_int * (m_Theta_mes_int - m_Theta_aval_corr));
        }

        protected override void PertesEtRendementReel_Chauffage(double aRat_puiDispo)
        {
          // Example: Fmaj 1, Rpn 90, PCSI 1, Qfouact 9 gives Qpx = 1; with Qreqact 9, ETAeff_pc =
          // 90.
          m_Qpx = m_Fmaj * (100.0 - m_Rpn / m_PCSI) * m_Qfouact * m_PCSI / m_Rpn;
          m_ETAeff_pc = m_Qreqact / (m_Qreqact + m_Qpx) * 100 * m_PCSI;
        }

        protected override void RendementEnCharge_ECS()
        {
          // Domestic hot water takes nominal efficiency and power without temperature correction.
          m_ETAeff_pc = m_Rpn;
          m_Pmax = m_Pn_Gen;
        }
    }
}
