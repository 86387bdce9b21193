/*
 * Models a natural or hybrid (fan-assisted) ventilation system made of several conduits. Each Run
 * first decides whether mechanical assistance is on, either from two daily hour windows or from
 * low wind combined with a high outdoor temperature. It passes that decision to every conduit,
 * runs them, and then calls the consumption routine chosen in the constructor. In hybrid mode the
 * total fan power comes from a fixed peak value or a wind-by-temperature table and is split evenly
 * among the conduits. At each hour end the conduits' flows and pressure drops are summed into the
 * shared output object.
 */
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride
{
    class COMETH_Ventilation_Naturelle_Hybride : COMETH_Objet
    {
        //Entrées venant de l'IHM
        protected bool m_Is_Horaire_Ven_Hyb;
        /// <summary>
        /// Both flags are set by Gestion_Assistance_Mecanique each step and read by
        /// Calcul_Consommations_Ven_Hyb; at most one is true because the weather condition is
        /// tested only outside the hour windows.
        /// </summary>
        protected bool m_Is_Condition_Ven_Hyb;


        protected double[] m_Theta_ext_reg;

        protected double[] m_V_vent_reg;

        /// <summary>
        /// Fan power table indexed [wind row, temperature column], matching the V_vent_reg and
        /// Theta_ext_reg grids.
        /// </summary>
        protected double[,] m_Pvent;

        protected double m_Pvent_pointe;

        /// <summary>
        /// Four hours read as two inclusive windows, [H_gd[0], H_gd[1]] and [H_gd[2], H_gd[3]].
        /// </summary>
        protected int[] m_H_gd;

        protected double m_V_vent_hyb;

        protected double m_Theta_hyb;

        #region Champs privés .NET

        /// <summary>
        /// Grid lengths cached in the constructor; they stay 0 when the input arrays are null, and
        /// then the table lookup uses index 0.
        /// </summary>
        private int m_Dim_V_Vent_Reg_Tab;

        private int m_Dim_Theta_Reg_Tab;

        private double m_C_vent_Qv;

        private delegate void D_Calcul_Consommation();

        private D_Calcul_Consommation Calcul_Consommation; //appele une des deux méthodes de calcul des consommations liées aux conducts.

        private List<COMETH_Conduit_Ventilation_Naturelle_Hybride> m_Conduit_Ventilation_Naturelle_Hybride_Collection;

        #endregion

        #region Champs protected .NET

        protected COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Naturelle_Hybride m_Data_Sortie_Ventilation_Naturelle_Hybride;


        #endregion

        #region Propriétés publiques .NET

        /// <summary>
        ///Note correspond à l'AIRTH CEQV-04 Consommation électrique des auxiliaires
        /// </summary>
        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
        }

        public double[] V_vent_reg
        {
            get { return m_V_vent_reg; }
            set { m_V_vent_reg = value; }
        }

        public double[] Theta_ext_reg
        {
            get { return m_Theta_ext_reg; }
            set { m_Theta_ext_reg = value; }
        }

        public double[,] Pvent
        {
            get { return m_Pvent; }
            set { m_Pvent = value; }
        }

        public double Pvent_pointe
        {
            get { return m_Pvent_pointe; }
            set { m_Pvent_pointe = value; }
        }
        internal List<COMETH_Conduit_Ventilation_Naturelle_Hybride> Conduit_Ventilation_Naturelle_Hybride_Collection
        {
            get { return m_Conduit_Ventilation_Naturelle_Hybride_Collection; }
            set { m_Conduit_Ventilation_Naturelle_Hybride_Collection = value; }
        }
        #endregion

        #region Constructeur

        public COMETH_Ventilation_Naturelle_Hybride(ICOMETH_Ventilation_Naturelle_Hybride aVentilationData, COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Naturelle_Hybride a_Data_Sortie_Ventilation_Naturelle_Hybride)
        {
            Copy(aVentilationData);

            // Starts empty; Run, the consumption split and the end-hour handler all iterate
            // whatever list the internal property holds.
            m_Conduit_Ventilation_Naturelle_Hybride_Collection = new List<COMETH_Conduit_Ventilation_Naturelle_Hybride>();

            if (aVentilationData.V_vent_reg != null)
            {
                m_Dim_V_Vent_Reg_Tab = aVentilationData.V_vent_reg.Length;
            }
            if (aVentilationData.Theta_ext_reg != null)
            {
                m_Dim_Theta_Reg_Tab = aVentilationData.Theta_ext_reg.Length;
            }

            // The consumption delegate is chosen once here from the ventilation type.
            if (aVentilationData.id_type_vent == E_Type_Ventilation_NatHyb.NATURELLE)
            {
                Calcul_Consommation = new D_Calcul_Consommation(Calcul_Consommations_Ven_Nat);
            }
            else if (aVentilationData.id_type_vent == E_Type_Ventilation_NatHyb.HYBRIDE)
            {
                Calcul_Consommation = new D_Calcul_Consommation(Calcul_Consommations_Ven_Hyb);
            }
            m_Data_Sortie_Ventilation_Naturelle_Hybride = a_Data_Sortie_Ventilation_Naturelle_Hybride;

            Cadenceur.OnEndHour += new EventHandler(Set_Data_OnEndHour);

        }

        #region PrivateMethods
        private void Copy(ICOMETH_Ventilation_Naturelle_Hybride aVentilationData)
        {


            // Arrays are assigned by reference, so this object shares them with the input data.
            m_V_vent_reg = aVentilationData.V_vent_reg;

            m_Theta_ext_reg = aVentilationData.Theta_ext_reg;

            m_Pvent = aVentilationData.Pvent;

            m_Pvent_pointe = aVentilationData.Pvent_pointe;

            m_V_vent_hyb = aVentilationData.V_vent_hyb;

            m_H_gd = aVentilationData.H_gd;

            m_Theta_hyb = aVentilationData.Theta_hyb;


        }

        private bool Gestion_Assistance_Mecanique()
        {
            //Horaire
            m_Is_Horaire_Ven_Hyb = false;
            m_Is_Condition_Ven_Hyb = false;

            int m_T_Simul = Cadenceur.Heure_Legal.Valeur;
            // && binds tighter than ||, so the test reads as hour in the first window or hour in
            // the second. With windows 7–9 and 18–20, hour 19 sets the schedule flag and the
            // weather test is skipped.
            if (m_H_gd[0] <= m_T_Simul && m_T_Simul <= m_H_gd[1] || m_H_gd[2] <= m_T_Simul && m_T_Simul <= m_H_gd[3])
            {
                m_Is_Horaire_Ven_Hyb = true;
            }
            //Dépassement de NTM
            else if (Climat.Vent.Valeur < m_V_vent_hyb && Climat.Theta_ext.Valeur > m_Theta_hyb)
            {
                m_Is_Condition_Ven_Hyb = true;
            }
            return m_Is_Condition_Ven_Hyb || m_Is_Horaire_Ven_Hyb;
        }

        /// <summary>
        /// Natural ventilation has no fan: C_vent_Qv stays at its default 0 and nothing is sent to
        /// the conduits.
        /// </summary>
        private void Calcul_Consommations_Ven_Nat()
        {
        }

        private void Calcul_Consommations_Ven_Hyb()
        {
            // Inside a schedule window the peak power is used as it stands.
            if (m_Is_Horaire_Ven_Hyb)
            {
                //wtot = secours
                m_C_vent_Qv = m_Pvent_pointe;
            }
            else if (m_Is_Condition_Ven_Hyb)
            {
                int l_idx_vent = 0;
                int l_idx_temp = 0;

                double l_Vent = Climat.Vent.Valeur;
                double l_Theta_ext = Climat.Theta_ext.Valeur;

                // Each index advances while the next grid point is passed and stops at the last
                // index, so it never leaves the grid. Wind grid {10, 5, 2} with wind 3 stops at
                // row 1; temperature grid {0, 10, 20} at 15 stops at column 1.
                while (l_idx_vent < m_Dim_V_Vent_Reg_Tab - 1 && l_Vent < m_V_vent_reg[l_idx_vent + 1])
                {
                    l_idx_vent++;
                }
                while (l_idx_temp < m_Dim_Theta_Reg_Tab - 1 && l_Theta_ext > m_Theta_ext_reg[l_idx_temp + 1])
                {
                    l_idx_temp++;
                }
                m_C_vent_Qv = m_Pvent[l_idx_vent, l_idx_temp];
            }
            else
            {
                m_C_vent_Qv = 0;
            }

            // Called in every branch, so conduits receive 0 when assistance is off.
            AttributConsommationsAuxBouches(m_C_vent_Qv);

        }

        /// <summary>
        /// Cette méthode attribue aux bouches le même Datasortie :
        /// La consommation totale de la ventilation est repartie entre les bouches
        /// </summary>
        /// <param name="aConsommationTotale"></param>
        private void AttributConsommationsAuxBouches(double aConsommationTotale)
        {
            // Each conduit gets an equal share: 300 over 3 conduits gives 100 each. With no
            // conduits the loop body never runs.
            double l_ConsommationParBouche = aConsommationTotale / m_Conduit_Ventilation_Naturelle_Hybride_Collection.Count;

            foreach (COMETH_Conduit_Ventilation_Naturelle_Hybride l_Conduit in m_Conduit_Ventilation_Naturelle_Hybride_Collection)
            {
                l_Conduit.Ventil_Specifique_Repris_Ven_Nat.C_vent_Qv = l_ConsommationParBouche;
            }
        }
        #endregion Private Methods
        #endregion


        /// <summary>
        /// The assistance decision must come first: conduits run with it, and the hybrid
        /// consumption routine reads the flags it sets.
        /// </summary>
        public void Run(double aPib)
        {
            //Test pour savoir si on est en ventilation hybride ou pas avant le run

            bool l_Is_Gestion_Assistance_Mecanique = Gestion_Assistance_Mecanique();

            foreach (COMETH_Conduit_Ventilation_Naturelle_Hybride l_Conduit in m_Conduit_Ventilation_Naturelle_Hybride_Collection)
            {
                l_Conduit.Is_Gestion_Assistance_Mecanique = l_Is_Gestion_Assistance_Mecanique;
                l_Conduit.Run(aPib);
            }

            // En fonction de l'état de la ventilation, on déclenche le bon calcul de Consommations
            Calcul_Consommation();
            // Flow modulation for this system is always 1, written at index T_Simul.
            int l_idx = Cadenceur.T_Simul.Valeur;

            // Récupération des Outputs a la maille Ventilation : modulation de débit
            m_Data_Sortie_Ventilation_Naturelle_Hybride.Taux_AN[l_idx] = 1;

        }

        //fonction de mise à jour des indicateur à chaque fin d'heure
        public void Set_Data_OnEndHour(object sender, EventArgs e)
        {
            int l_idx = Cadenceur.T_Simul.Valeur;

            if (m_Data_Sortie_Ventilation_Naturelle_Hybride != null)
            {
                // Slots are reset only when there are conduits and then accumulated; with no
                // conduits the hour's values are left as they were.
                if (m_Conduit_Ventilation_Naturelle_Hybride_Collection.Count > 0)
                {
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.q_spec_repris[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.q_spec_souffle[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.Omega_air_souffle[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.Qv_cond[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_bouche[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_cond[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_coud[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_extr_lim1[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_extr_lim2[l_idx] = 0;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_mot[l_idx] = 0;
                }
                foreach (COMETH_Conduit_Ventilation_Naturelle_Hybride l_Bouche in m_Conduit_Ventilation_Naturelle_Hybride_Collection)
                {
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.q_spec_repris[l_idx] += l_Bouche.Ventil_Specifique_Repris_Ven_Nat.Qv_rep;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.q_spec_souffle[l_idx] += l_Bouche.Ventil_Specifique_Souffle_Ven_Nat.Qv_souf;
                    // Humidity is assigned, not summed, so the slot ends with the last conduit's
                    // value.
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.Omega_air_souffle[l_idx] = l_Bouche.Ventil_Specifique_Souffle_Ven_Nat.W_Souff;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.Qv_cond[l_idx] += l_Bouche.Ventil_Specifique_Repris_Ven_Nat.Qv_rep_cond;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_bouche[l_idx] += l_Bouche.dP_bouche;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_cond[l_idx] += l_Bouche.dP_cond;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_coud[l_idx] += l_Bouche.dP_coud;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_extr_lim1[l_idx] += l_Bouche.dP_extr_lim1;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_extr_lim2[l_idx] += l_Bouche.dP_extr_lim2;
                    m_Data_Sortie_Ventilation_Naturelle_Hybride.dP_mot[l_idx] += l_Bouche.dP_mot;

                }
            }
        }


    }
}
