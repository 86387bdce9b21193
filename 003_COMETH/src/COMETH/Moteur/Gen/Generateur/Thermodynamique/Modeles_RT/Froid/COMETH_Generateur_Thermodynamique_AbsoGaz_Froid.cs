/*
 * Models a gas absorption machine used for cooling. Run_Fr clears the consumption record and
 * resets state, runs the inherited calculation and final outputs, then stores gas and auxiliary
 * energy for the current simulated time step. It also adds the supplied cooling to that step's
 * output and returns it. The full-load supplied power is overridden to switch the machine off
 * outside its temperature limits, according to the configured limit type.
 */
using System;
using System.Collections.Generic;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid
{
    internal class COMETH_Generateur_Thermodynamique_AbsoGaz_Froid : COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste, IMoteur_Service_Refroidissement
    {
        /// <summary>
        /// Upstream maximum and downstream minimum temperatures, copied from the input data and
        /// used by the limit checks.
        /// </summary>
        private double m_Theta_Max_Am;
        private double m_Theta_Min_Av;

        public COMETH_Generateur_Thermodynamique_AbsoGaz_Froid(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid aGenerateur_Thermodynamique_Gaz_Froid, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aId_raccord_gnr) : base(aGenerateur_Thermodynamique_Gaz_Froid, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            Copy(aGenerateur_Thermodynamique_Gaz_Froid);
            Id_Parent_Production_Stockage = aGenerateur_Thermodynamique_Gaz_Froid.Id_Parent_Production_Stockage;
            Q_Cef_Fr = new RT_Consommations_Energies();
        }


        public double Theta_Max_Am { get { return m_Theta_Max_Am; } }
        public double Theta_Min_Av { get { return m_Theta_Min_Av; } }

        public double Pn_Gen_Fr { get { return m_Pn_Gen; } }

        public RT_Consommations_Energies Q_Cef_Fr { get; private set; }
        
        public List<double> parameters
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        void Copy(COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid aGenerateur_Thermodynamique_Gaz)
        {
            m_Theta_Max_Am = aGenerateur_Thermodynamique_Gaz.Theta_Max_Am;
            m_Theta_Min_Av = aGenerateur_Thermodynamique_Gaz.Theta_Min_Av;
        }

        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Clearing the record before the run keeps the previous step's consumptions out of
            // this step's entry.
            Q_Cef_Fr.Clear();
            Init_Variables();
            Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            Calcul_Final_Donnees_Sortie(aQreq);

            // Consumed energies are per-unit powers multiplied by Data.Rdim, keyed by the
            // generator's energy and by auxiliaries.
            Q_Cef_Fr[Id_En_Gen] = m_Pgaz_Cons_LR * Data.Rdim;
            Q_Cef_Fr[E_Id_En_Gen.Auxiliaire] = m_Paux * Data.Rdim;
            var _time = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[_time].Add(E_Fonction_Generateur.Refroidissement, Q_Cef_Fr);
            // Uses +=, so cooling from several calls in the same time step accumulates.
            m_Data_Sortie_Generateur.O_Q_fou_Fr[_time] += m_Q_fou;

            return m_Q_fou;
        }

        protected override void Calcul_Puissance_Fournie_Pleine_Charge(double aQreq, double aTheta_aval, double aRat_puiDispo = 1)
        {
            // Raw cooling output is gas consumption times GUE; for example, 10 × 0.6 gives 6.
            m_Pfou_pc_Brut = m_Pgaz_Cons_pc * m_GUE_pc;
            // Without a limit, output is the raw value, and the part of the request not covered at
            // the available ratio is left as Q_rest.
            if (m_Type_Lim_T == E_Type_Lim_T.non_utilise)
            {
                m_Pfou_pc = m_Pfou_pc_Brut;
                m_Q_rest = Math.Max(0, aQreq - aRat_puiDispo * m_Pfou_pc);
            }
            if (m_Type_Lim_T == E_Type_Lim_T.refroidissement)
            {
                // With cooling limits, either condition alone stops the machine; for example, an
                // upstream temperature of 40 against a maximum of 35 is enough.
                if (m_Theta_amont > m_Theta_Max_Am | aTheta_aval < m_Theta_Min_Av)
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else m_Pfou_pc = m_Pfou_pc_Brut;
            }
            else if (m_Type_Lim_T == E_Type_Lim_T.paire_de_temperature)
            {
                // With a temperature pair, output drops to zero only when both limits are exceeded
                // at once.
                if (m_Theta_amont > m_Theta_Max_Am & aTheta_aval < m_Theta_Min_Av)
                {
                    m_Q_rest = aQreq;
                    m_Pfou_pc = 0;
                }
                else m_Pfou_pc = m_Pfou_pc_Brut;
            }

        }

        protected override void Calcul_Rejet()
        {
            // Reject is the gas power consumed minus the cooling supplied, converted to energy
            // with Data.Rdim.
            m_Phi_Rejet = (m_Pgaz_Cons_LR - m_Pfou_LR) * Data.Rdim;
        }

        internal override void Calcul_Rat_Fonct_ECS()
        {
            // The cooling machine never serves hot water, so its hot-water share is zero.
            m_Rat_Fonct_ECS = 0;
        }

    }
}
