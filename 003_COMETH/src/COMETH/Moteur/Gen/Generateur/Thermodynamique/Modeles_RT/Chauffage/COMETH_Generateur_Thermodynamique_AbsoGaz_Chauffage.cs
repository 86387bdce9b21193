/*
 * Models the heating post of a gas absorption thermodynamic generator, built on the mono-post gas
 * absorption model. Run_Ch resets the consumption record and the working variables, then lets the
 * base class compute part-load operation through the overridden full-load power, rejection and
 * DHW-share steps. It then books gas consumption and supplied heat into the shared generator
 * output for the current time step. The two temperature limits, copied from input data, decide
 * whether the machine may run, depending on the limitation type.
 */
using System;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Exceptions;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage
{
    class COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage : COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste,IMoteur_Service_Chauffage
    {
        #region PROPERTIES
        /// <summary>
        /// Highest downstream and lowest upstream operating temperatures; only Copy writes them,
        /// from the input data at construction.
        /// </summary>
        private double m_Theta_Max_Av;
        private double m_Theta_Min_Am;
        public double Theta_Max_Av { get { return m_Theta_Max_Av; } }
        public double Theta_Min_Am { get { return m_Theta_Min_Am; } }
        public double Pn_Gen_Ch { get { return m_Pn_Gen; } }

        public RT_Consommations_Energies Q_Cef_Ch
        {
            get;
            private set;
        }

        #endregion

        #region CONSTRUCTORS
        public COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage aGenerateur_Thermodynamique_Gaz_Chauffage, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen,int aId_raccord_gnr)
            : base(aGenerateur_Thermodynamique_Gaz_Chauffage, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Gaz_Chauffage);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Gaz_Chauffage.Id_Parent_Production_Stockage;
            Q_Cef_Ch = new RT_Consommations_Energies(); 
        }

        #endregion
        #region METHODS
        #region PRIVATE METHODS
           private void Copy(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage aGenerateur_Thermodynamique_Gaz)
        {
            m_Theta_Max_Av = aGenerateur_Thermodynamique_Gaz.Theta_Max_Av;
            m_Theta_Min_Am = aGenerateur_Thermodynamique_Gaz.Theta_Min_Am;
        }

        #endregion
        #endregion METHODS
        #region RUN
        /// <summary>
        /// Méthode RUN pour le calcul du poste chauffage
        /// </summary>
        /// <param name="aQreq">Besoin chauffage demandée</param>
        /// <param name="aTheta_aval">Theta_aval</param>
        /// <param name="aRat_puiDispo">Ratio de puissance disponible</param>
        /// <returns>Quantité de chaleur</returns>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Clearing first keeps energies from the previous time step out of the record that is
            // appended to the output below.
            Q_Cef_Ch.Clear();
            Init_Variables();
            Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            Calcul_Final_Donnees_Sortie(aQreq);
            // Gas absorbed at part load, scaled by Rdim, is booked under the generator's own
            // energy, and the upstream entry is set to zero.
            Q_Cef_Ch[Id_En_Gen] = m_Pgaz_Cons_LR * this.Data.Rdim;
            Q_Cef_Ch[E_Id_En_Gen.AMONT] = 0;
            // n is the current simulation step; supplied heat is added with +=, so several calls
            // in one step sum up.
            int n = this.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[n].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[n] += m_Q_fou;

            return m_Q_fou;
        }


        /// <summary>
        /// Gross full-load output is gas input times full-load GUE, e.g. 20 × 1.5 = 30. With no
        /// limitation, the remaining need is what the available share cannot cover: aQreq 40 and
        /// ratio 0.5 give max(0, 40 − 15) = 25.
        /// </summary>
        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo = 1)
        {
            m_Pfou_pc_Brut = m_Pgaz_Cons_pc * m_GUE_pc;

            if (m_Type_Lim_T == E_Type_Lim_T.AUCUNE)
            {
                m_Pfou_pc = m_Pfou_pc_Brut;
                m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
            }
            if (m_Type_Lim_T == E_Type_Lim_T.DIRECT)
            {
                // DIRECT: the machine stops and the whole need stays unmet as soon as either
                // temperature is out of range.
                if (m_Theta_amont < m_Theta_Min_Am || aTheta_aval > m_Theta_Max_Av)
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else
                    m_Pfou_pc = m_Pfou_pc_Brut;
            }
            else if (m_Type_Lim_T == E_Type_Lim_T.REVERSE)
            {
                // REVERSE: the machine stops only when both temperatures are out of range at once.
                if (m_Theta_amont < m_Theta_Min_Am && aTheta_aval > m_Theta_Max_Av)
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else
                    m_Pfou_pc = m_Pfou_pc_Brut;
            }
        }

        protected override void Calcul_Rejet()
        {
            // Rejection is never positive: part-load gas input minus supplied power, capped at
            // zero, times Rdim; 10 − 14 = −4 with Rdim 2 gives −8, while a positive difference
            // gives 0.
            m_Phi_Rejet = Math.Min(0, m_Pgaz_Cons_LR - m_Pfou_LR) * Data.Rdim;
        }

        internal override void Calcul_Rat_Fonct_ECS()
        {
            // A heating-only post spends no share of its operation on DHW.
            m_Rat_Fonct_ECS = 0;
        }
        #endregion RUN
    }
}
