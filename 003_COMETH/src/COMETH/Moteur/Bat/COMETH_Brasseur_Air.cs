/*
 * Simulates a group's air mixers hour by hour. Each Run picks a per-unit airflow from the previous
 * hour's operative temperature, using a hysteresis over stop, dead-band, intermediate and
 * full-speed thresholds. It turns that airflow into an operative-temperature drop and an
 * electrical draw. The constructor copies the input description, derives Rat_Us from zone usage,
 * and in HORAIRE mode fixes the thresholds once; CLASSIQUE and OPTI recompute them on every Run.
 * Two end-of-hour handlers keep the hour's airflow for the next hysteresis step and write the
 * hourly outputs. The collection sums draw and heat gain over its members.
 */
using System;
using System.Linq;
using RE2020.Extensions;
using COMETH.Data.Sortie.Bat.Data_Brasseur_Air;
using COMETH.Moteur.Bat.Groupe;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Bat
{
    /// <summary>
    /// Gestion du brasseur d'air d'un batiment...
    /// </summary>
    class COMETH_Brasseur_Air : COMETH_Objet
    {
        /// <summary>
        /// Count of identical units; it multiplies the electrical draw, the total airflow output
        /// and the airflow term of the temperature-drop formula.
        /// </summary>
        private int m_Nb;

        #region Objet util pour calcul 
        /// <summary>
        /// Rapport entre la surface des baies et la surface totale de baies et parois opaques du niveau, Iref / Σ Ai + Σ (Iref_k × Aj × Ug,j)
        /// </summary>
        private double m_Rat_surf;
        #endregion

        /// <summary>
        /// Threshold offsets: op3 shifts every threshold, op2 is the gap from start to full speed,
        /// and op1 is how far below start the mixer stops.
        /// </summary>
        private double m_DTheta_op1;
        private double m_DTheta_op2;
        private double m_DTheta_op3;
        private double m_Theta_v1;                      // température de consigne de début de recyclage
        private double m_Theta_v2;                      // température de consigne de pleine puissance du recyclage
        private double m_Theta_arr;                     // température de consigne d'arrêt du recyclage
        private double m_Theta_op_dec_h;                // pour la gestion horaire
        /// <summary>
        /// Hysteresis_Debit reads this value only through the property and never updates it itself;
        /// until it is set, the decision uses 18.
        /// </summary>
        private double m_Theta_op_h_1 = 18.0;           // la température opérative 1h avant, pour le calcul d'hystérésis, = 18° au départ
        private double m_Theta_op_h_2 = 18.0;           // la température opérative 2h avant, pour le calcul d'hystérésis, = 18° au départ
        private RE2020.Extensions.Enums.E_Mode_gestion_brasseur m_Mode_gestion_brasseur;
        /// <summary>
        /// Starting at 0 means that a first hour falling in the dead band gives zero airflow.
        /// </summary>
        private double m_Qv_air_h_1 = 0.0;              // le débit d'air 1h avant, pour le calcul d'hystérésis
        /// <summary>
        /// Per-unit airflows at intermediate and full speed; Calcul_Puissances matches m_Qv_air
        /// against them exactly to pick the matching per-unit power below.
        /// </summary>
        private double m_Qv_air_int;
        private double m_Qv_air_max;
        private double m_P_elec_int;
        private double m_P_elec_max;
        /// <summary>
        /// Volume used in the denominator of the temperature-drop term; it must be non-zero.
        /// </summary>
        private double m_Vol_gr;
        /// <summary>
        /// Values below 1e-6 are treated as unoccupied and force zero airflow.
        /// </summary>
        private double m_Ind_occ_gr;
        private bool m_Is_activable;
        /// <summary>
        /// Day/night declaration; it selects which hours may run and which column of the Rat_Us
        /// table applies.
        /// </summary>
        private RE2020.Extensions.Enums.E_Jour_Nuit m_Us;
        private double m_Qv_air;
        private double m_Dtheta_op;
        private double m_Pelec;
        private COMETH_Data_Sortie_Brasseur_Air m_Data_Sortie_Brasseur_Air;
       

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aIBrasseur_Air"></param>
        /// <param name="aVol_gr"></param>
        /// <param name="aData_Sortie_Brasseur_Air"></param>
        /// <param name="aCOMETH_Groupe"></param>
        public COMETH_Brasseur_Air(ICOMETH_Brasseur_Air aIBrasseur_Air, double aVol_gr, COMETH_Data_Sortie_Brasseur_Air aData_Sortie_Brasseur_Air, COMETH_Groupe aCOMETH_Groupe)
        {
            // Parents must be set before Calcul_Rat_Us, which reads ParentZone.Usage.
            ParentGroupe = aCOMETH_Groupe;
            ParentZone = aCOMETH_Groupe.ParentZone;
            ParentBatiment = aCOMETH_Groupe.ParentZone.ParentBatiment;

            // Copy must run first because it sets m_Us and the mode that the steps below read; the
            // Rat_Us it copies is then replaced by the table value.
            Copy(aIBrasseur_Air);
            m_Vol_gr = aVol_gr;

            // calcul du coef en fonction de l'utilisation
            Calcul_Rat_Us();


            // In HORAIRE mode the thresholds are fixed here from Theta_op_dec_auto. For example,
            // with dec 27, op3 0.5, op2 2 and op1 1 this gives v1 27.5, v2 29.5 and arr 26.5.
            if(m_Mode_gestion_brasseur == E_Mode_gestion_brasseur.HORAIRE)
            {
                // calcul du set point de température horaire
                m_Theta_op_dec_h = aIBrasseur_Air.Theta_op_dec_auto;
                // calcul des coefs d'hystérésis
                m_Theta_v1 = m_Theta_op_dec_h + m_DTheta_op3;
                m_Theta_v2 = m_Theta_op_dec_h + m_DTheta_op2 + m_DTheta_op3;
                m_Theta_arr = m_Theta_op_dec_h - m_DTheta_op1 + m_DTheta_op3;
            }

            // On s'abonne à des evenements
            Cadenceur.OnEndHour += Update_end_hour;
            // Handlers on a multicast event run in subscription order, so the airflow is saved
            // before the outputs are written; both read the same m_Qv_air.
            Cadenceur.OnEndHour += Injecte_Data_Sortie_Horaire;

            // Its arrays must be long enough for every T_Simul index that
            // Injecte_Data_Sortie_Horaire writes.
            m_Data_Sortie_Brasseur_Air = aData_Sortie_Brasseur_Air;

        }


        internal int Nb
        {
            get { return m_Nb; }
            set { m_Nb = value; }
        }

        /// <summary>
        /// This is the temperature the hysteresis compares against the thresholds.
        /// </summary>
        internal double Theta_op_h_1
        {
            get { return m_Theta_op_h_1; }
            set { m_Theta_op_h_1 = value; }
        }

        internal double Theta_op_h_2
        {
            get { return m_Theta_op_h_2; }
            set { m_Theta_op_h_2 = value; }
        }

        public double Ind_occ_gr
        {
            get { return m_Ind_occ_gr; }
            set { m_Ind_occ_gr = value; }
        }

        /// <summary>
        /// Defaults to false, so the mixer stays off until this flag and the copied activable flag
        /// are both true.
        /// </summary>
        public bool Aut_fr_pro { get; set; }

        public RE2020.Extensions.Enums.E_Jour_Nuit Us
        {
            get { return m_Us; }
            set { m_Us = value; }
        }

        /// <summary>
        /// Rapport entre la surface des baies et la surface totale de baies et parois opaques du niveau, Iref / Σ Ai + Σ (Iref_k × Aj × Ug,j)
        /// </summary>
        public double Rat_surf
        {
            get { return m_Rat_surf; }
            set { m_Rat_surf = value; }
        }

        /// <summary>
        /// Holds the usage-table coefficient from Calcul_Rat_Us rather than the copied input value.
        /// </summary>
        public double Rat_Us { get; set; }

        /// <summary>
        /// l'écart de température induit par les brasseurs d’air
        /// </summary>
        public double Dtheta_op
        {
            get { return m_Dtheta_op; }
            set { m_Dtheta_op = value; }
        }

        /// <summary>
        /// consommation électrique (Wh)
        /// </summary>
        public double W_abs_BA
        {
            // Backed by m_Pelec; after Calcul_Puissances it holds the total for all units and
            // equals Phi_th_BA_vc.
            get { return m_Pelec; }
            set { m_Pelec = value; }
        }


        /// <summary>
        /// apport thermique sur volume conditionné
        /// </summary>
        public double Phi_th_BA_vc { get; set; }


        public COMETH_Data_Sortie_Brasseur_Air Data_Sortie_Brasseur_Air
        {
            get { return m_Data_Sortie_Brasseur_Air; }
            set { m_Data_Sortie_Brasseur_Air = value; }
        }



        /// <summary>
        /// Calling this again after construction neither recomputes Rat_Us nor the HORAIRE
        /// thresholds.
        /// </summary>
        public void Copy(ICOMETH_Brasseur_Air aBrasseur_Air)
        {
            Index = aBrasseur_Air.Index;
            m_Nb = aBrasseur_Air.Nb;
            m_P_elec_int = aBrasseur_Air.P_elec_int;
            m_P_elec_max = aBrasseur_Air.P_elec_max;
            m_Qv_air_int = aBrasseur_Air.Qv_air_int;
            m_Qv_air_max = aBrasseur_Air.Qv_air_max;
            m_Rat_surf = aBrasseur_Air.Rat_surf;
            Rat_Us = aBrasseur_Air.Rat_Us;
            m_DTheta_op1 = aBrasseur_Air.DTheta_op1;
            m_DTheta_op2 = aBrasseur_Air.DTheta_op2;
            m_DTheta_op3 = aBrasseur_Air.DTheta_op3;
            m_Us = aBrasseur_Air.Us;
            m_Is_activable = aBrasseur_Air.Is_activable;
            m_Mode_gestion_brasseur = aBrasseur_Air.Mode_gestion_brasseur;
        }

        /// <summary>
        /// The base temperature is the comfort temperature plus the adaptive delta plus op3, and v1
        /// equals that base. For example, 26 + 0 + 0 with op2 2 and op1 1 gives v1 26, v2 28 and
        /// arr 25.
        /// </summary>
        public void Calcul_coefs_hysterisis(double aTheta_iifr, double aDelta_Theta_Conf_Adap)
        {
            m_Theta_op_dec_h = aTheta_iifr + aDelta_Theta_Conf_Adap + m_DTheta_op3;
            // calcul des coefs d'hystérésis
            m_Theta_v1 = m_Theta_op_dec_h;
            m_Theta_v2 = m_Theta_op_dec_h + m_DTheta_op2;
            m_Theta_arr = m_Theta_op_dec_h - m_DTheta_op1;
        }


        /// <summary>
        /// The saved airflow lets the next hour's dead band and intermediate zone hold their value.
        /// </summary>
        public void Update_end_hour(object sender, EventArgs e)
        {
            m_Qv_air_h_1 = m_Qv_air;
        }


        /// <summary>
        /// fonction de calcul
        /// </summary>
        public void Run(double Theta_i_gr, double Theta_rm_gr, double aTheta_iifr, double aDelta_Theta_Conf_Adap)
        {
            // If either flag is false, airflow and temperature drop are zero, and
            // Calcul_Puissances still runs so the draw becomes zero.
            if (Aut_fr_pro && m_Is_activable)
            {
                // HORAIRE keeps the constructor's thresholds; the other modes refresh them from
                // the current comfort inputs.
                if (m_Mode_gestion_brasseur == E_Mode_gestion_brasseur.CLASSIQUE || m_Mode_gestion_brasseur == E_Mode_gestion_brasseur.OPTI)
                {
                    // calculer la temperature opérative de hystérésis
                    Calcul_coefs_hysterisis(aTheta_iifr, aDelta_Theta_Conf_Adap);
                }
                

                // JOUR_NUIT uses the night branch for legal hours ≤6 or >22 and the day branch
                // otherwise. With any other Us value neither branch runs and m_Qv_air keeps its
                // last value.
                if (Us == E_Jour_Nuit.NUIT || (Us == E_Jour_Nuit.JOUR_NUIT && (Cadenceur.Heure_Legal.Valeur <= 6 || Cadenceur.Heure_Legal.Valeur > 22)))
                    Calcul_Debit_Nuit();
                else if (Us == E_Jour_Nuit.JOUR || Us == E_Jour_Nuit.JOUR_NUIT)
                    Calcul_Debit_Jour();

                // Uses the airflow chosen just above.
                Calcul_Delta_theta_op_BA(Theta_i_gr, Theta_rm_gr);
                
            }
            else
            {
                m_Qv_air = 0;
                m_Dtheta_op = 0;
            }

            // Runs whether or not the mixer is enabled, so the draw always follows the current
            // airflow.
            Calcul_Puissances();

            
        }

        #region Calcul de débit d'air
        /// <summary>
        /// pour calcul de débit d'air en Nuit
        /// </summary>
        private void Calcul_Debit_Nuit()
        {
            var heureJournee = Cadenceur.Heure_Legal.Valeur;

            // && binds tighter than ||, so this reads as "hours 7 to 22, or unoccupied"; for
            // example hour 12 gives 0 and hour 23 goes to the hysteresis.
            if ((heureJournee > 6) && (heureJournee <= 22) || m_Ind_occ_gr < 1e-6)
            {
                // pendant la journée le brasseur est débranché prise coupée
                // ou la zone est inoccupée ind = inoccupation
                m_Qv_air = 0;
            }
            else
            {
                Hysteresis_Debit(m_Theta_v1, m_Theta_v2, m_Theta_arr);
            }
        }


        

        /// <summary>
        /// pour calcul de débit d'air en Jour
        /// </summary>
        private void Calcul_Debit_Jour()
        {
            var heureJournee = Cadenceur.Heure_Legal.Valeur;

            // Mirror of the night test: only hours 7 to 22 in an occupied zone reach the
            // hysteresis.
            if ((heureJournee <= 6 || heureJournee > 22) || m_Ind_occ_gr < 1e-6)
            {
                // la nuit le brasseur est débranché prise coupée
                // ou la zone est inoccupée ind = inoccupation
                m_Qv_air = 0;
            }
            else
            {
                Hysteresis_Debit(m_Theta_v1, m_Theta_v2, m_Theta_arr);
                
            }
        }

        /// <summary>
        /// calcul d'hystérésis
        /// </summary>
        /// <param name="aTv1"></param>
        /// <param name="aTv2"></param>
        /// <param name="aTarr"></param>
        private void Hysteresis_Debit(double aTv1, double aTv2, double aTarr)
        {
            // With arr 25, v1 26 and v2 28: 24.9 gives 0; 25.5 keeps last hour's flow; 27 gives
            // max(int, last), so a unit at full speed stays there; 28 or more gives full speed.
            // The flow drops only once the temperature falls below arr.
            if (m_Theta_op_h_1 < aTarr)
                // zone "arrêt"
                m_Qv_air = 0;
            else if (m_Theta_op_h_1 >= aTarr && m_Theta_op_h_1 < aTv1)
                // zone "dead band"
                m_Qv_air = m_Qv_air_h_1;
            else if (m_Theta_op_h_1 >= aTv1 && m_Theta_op_h_1 < aTv2)
                // zone "intermédiaire"
                m_Qv_air = Math.Max(m_Qv_air_int, m_Qv_air_h_1);
            else if (m_Theta_op_h_1 >= aTv2)
                // zone "grande vitesse"
                m_Qv_air = m_Qv_air_max;

            if (Us == E_Jour_Nuit.NUIT ||   Us == E_Jour_Nuit.JOUR_NUIT)
            {
                // For hosted groups (Iheberge == 1) at night, the flow is capped at intermediate
                // speed.
                if (ParentGroupe.Iheberge == 1 && ((Cadenceur.Heure_Legal.Valeur > 22) || (Cadenceur.Heure_Legal.Valeur <= 6)))
                {
                    m_Qv_air = Math.Min(m_Qv_air, m_Qv_air_int);
                    // In CLASSIQUE mode the cap still applies at hour 23, and after that the
                    // previous hour's flow replaces it, so the flow reached at hour 23 is carried
                    // through the early hours.
                    if (m_Mode_gestion_brasseur == E_Mode_gestion_brasseur.CLASSIQUE && ((Cadenceur.Heure_Legal.Valeur > 23) || (Cadenceur.Heure_Legal.Valeur <= 6)))
                    {
                        m_Qv_air = m_Qv_air_h_1;
                    }
                }
            }
            

        }
        #endregion

        /// <summary>
        /// calcul du delta température opérative induite par le brasseur d'air
        /// </summary>
        private void Calcul_Delta_theta_op_BA(double Theta_i_gr, double Theta_rm_gr)
        {

            // Example: a flow of 1000, 2 units, a volume of 50 and Rat_surf 0.5 give aux 6.4 / 25
            // = 0.256. With equal radiant and air temperatures the drop is 1.8322 × ln(0.256) +
            // 3.0498 ≈ 0.55.
            var aux = 0.0032 * m_Qv_air * m_Nb / (m_Vol_gr * m_Rat_surf);

            // At or below 0.2 the formula is skipped and the drop is zero, which also avoids
            // taking the logarithm of zero when the flow is 0.
            if (aux > 0.2)
                m_Dtheta_op = 1.8322 * Math.Exp(0.0361 * (Theta_rm_gr - Theta_i_gr)) * Math.Log(aux) +
                3.0498 * Math.Exp(0.0368 * (Theta_rm_gr - Theta_i_gr));
            else
                m_Dtheta_op = 0;

        }


        private void Calcul_Puissances()
        {
            // Exact comparison works because the hysteresis only assigns 0, the configured flows
            // or a previous flow; if the intermediate and full flows are equal, the intermediate
            // power is chosen.
            if (m_Qv_air == 0)
                m_Pelec = 0;
            else if (m_Qv_air == m_Qv_air_int)
                m_Pelec = m_P_elec_int;
            else if (m_Qv_air == m_Qv_air_max)
                m_Pelec = m_P_elec_max;

            // Converts the per-unit power into the total for all units.
            m_Pelec *= m_Nb;

            // sortie
            W_abs_BA = m_Pelec;
            // All of the electrical draw is counted as heat gain to the conditioned volume.
            Phi_th_BA_vc = m_Pelec;

        }


        /// <summary>
        /// A partir de l'usage de le zone et la déclaration Jour/Nuit du brasseur d'air, on détermine le coefficient
        /// tableau 4.3. Rs,u en fonction de l'usage et de la déclaration Jour/Nuit
        /// </summary>
        private void Calcul_Rat_Us()
        {

            // For a day declaration the coefficient comes from the zone usage, for example BUREAUX
            // 0.728; any usage not listed throws.
            if (Us == E_Jour_Nuit.JOUR)
            {
                switch (ParentZone.Usage)
                {
                    case RT_Usage.ENSEIGNEMENT_MATERNEL:
                        Rat_Us = 0.6; break;
                    case RT_Usage.ENSEIGNEMENT_PRIMAIRE_SECONDAIRE:
                        Rat_Us = 0.54; break;
                    case RT_Usage.HOPITAL:
                        Rat_Us = 0.75; break;
                    case RT_Usage.CRECHE:
                        Rat_Us = 0.85; break;
                    case RT_Usage.RESTAURANT:
                        Rat_Us = 0.75; break;
                    case RT_Usage.BUREAUX:
                        Rat_Us = 0.728; break;
                    case RT_Usage.ENSEIGNEMENT_SUPERIEUR:
                        Rat_Us = 0.728; break;
                    case RT_Usage.COMMERCES:
                        Rat_Us = 0.5179; break;
                    case RT_Usage.GYMNASE:
                        Rat_Us = 0.79; break;
                    case RT_Usage.CELLULAIRE:
                        Rat_Us = 0.7; break;
                    case RT_Usage.AUTRES_USAGES:
                        Rat_Us = 0.7; break;
                    case RT_Usage.CELLULE_COMMERCIALE:
                        Rat_Us = 0.7; break;
                    case RT_Usage.HOTEL:
                        Rat_Us = 0.7; break;
                    case RT_Usage.ENTREPOTS:
                        Rat_Us = 0.7; break;
                    case RT_Usage.MUSEE:
                        Rat_Us = 0.93; break;
                    case RT_Usage.SPORT:
                        Rat_Us = 0.75; break;
                    case RT_Usage.CINEMA:
                        Rat_Us = 0.6; break;
                    case RT_Usage.SALLE_DE_CONCERT:
                        Rat_Us = 0.75; break;
                    case RT_Usage.PALAIS_DE_CONGRES:
                        Rat_Us = 0.65; break;
                    case RT_Usage.PISCINE:
                        Rat_Us = 1; break;
                    case RT_Usage.BUREAUX_ENSEIGNEMENT:
                        Rat_Us = 0.7; break;
                    case RT_Usage.BATIMENT_MIXTE:
                        Rat_Us = 0.7; break;
                    case RT_Usage.EHPAD:
                        Rat_Us = 0.75; break;
                    case RT_Usage.MAISON_DE_RETRAITE:
                        Rat_Us = 0.75; break;
                    case RT_Usage.CELLULAIRE_CLIMAT_DEUX_ET_TROIS:
                        Rat_Us = 0.75; break;
                    case RT_Usage.CENTRE_JEUNE_ENFANT:
                        Rat_Us = 0.7; break;
                    case RT_Usage.RESIDENCE_SERVICE:
                        Rat_Us = 0.7; break;

                    default:
                        throw new Exception("Cet usage " + ParentZone.Usage + " au niveau zone n'existe pas ! (dans COMETH_Brasseur_Air)");
                        
                }
            }
            else if (Us == E_Jour_Nuit.NUIT)
            {
                // For a night declaration many usages get 0; an unlisted usage also throws.
                switch (ParentZone.Usage)
                {
                    case RT_Usage.ENSEIGNEMENT_MATERNEL:
                        Rat_Us = 0.4; break;
                    case RT_Usage.CELLULE_COMMERCIALE:
                        Rat_Us = 0; break;
                    case RT_Usage.COMMERCES:
                        Rat_Us = 0; break;
                    case RT_Usage.GYMNASE:
                        Rat_Us = 0; break;
                    case RT_Usage.AUTRES_USAGES:
                        Rat_Us = 0.7; break;
                    case RT_Usage.CRECHE:
                        Rat_Us = 0; break;
                    case RT_Usage.HOPITAL:
                        Rat_Us = 0; break;
                    case RT_Usage.CELLULAIRE:
                        Rat_Us = 0; break;
                    case RT_Usage.ENSEIGNEMENT_PRIMAIRE_SECONDAIRE:
                        Rat_Us = 0.36; break;
                    case RT_Usage.RESTAURANT:
                        Rat_Us = 0; break;
                    case RT_Usage.BUREAUX:
                        Rat_Us = 0.728; break;
                    case RT_Usage.ENSEIGNEMENT_SUPERIEUR:
                        Rat_Us = 0.728; break;
                    case RT_Usage.MUSEE:
                        Rat_Us = 0; break;
                    case RT_Usage.HOTEL:
                        Rat_Us = 0; break;
                    case RT_Usage.BATIMENT_MIXTE:
                        Rat_Us = 0; break;
                    case RT_Usage.ENTREPOTS:
                        Rat_Us = 0; break;
                    case RT_Usage.SPORT:
                        Rat_Us = 0; break;
                    case RT_Usage.PISCINE:
                        Rat_Us = 0; break;
                    case RT_Usage.CINEMA:
                        Rat_Us = 0.5; break;
                    case RT_Usage.SALLE_DE_CONCERT:
                        Rat_Us = 0.45; break;
                    case RT_Usage.PALAIS_DE_CONGRES:
                        Rat_Us = 0; break;
                    case RT_Usage.BUREAUX_ENSEIGNEMENT:
                        Rat_Us = 0.6; break;
                    case RT_Usage.CELLULAIRE_CLIMAT_DEUX_ET_TROIS:
                        Rat_Us = 0; break;
                    case RT_Usage.EHPAD:
                        Rat_Us = 0; break;
                    case RT_Usage.MAISON_DE_RETRAITE:
                        Rat_Us = 0; break;
                    case RT_Usage.CENTRE_JEUNE_ENFANT:
                        Rat_Us = 0; break;
                    case RT_Usage.RESIDENCE_SERVICE:
                        Rat_Us = 0; break;

                    default:
                        throw new Exception("Cet usage " + ParentZone.Usage + " au niveau zone n'existe pas ! (dans COMETH_Brasseur_Air)");
                }
            }
            else
            {
                // JOUR_NUIT and any other declaration get 1 regardless of usage.
                Rat_Us = 1;

            }
        }

        private void Injecte_Data_Sortie_Horaire(object sender, EventArgs e)
        {
            // Outputs are indexed by the simulation time step; the total airflow is the per-unit
            // flow times the unit count.
            var index = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Brasseur_Air.O_D_Theta_op[index] = m_Dtheta_op;
            m_Data_Sortie_Brasseur_Air.O_Theta_v1[index] = m_Theta_v1;
            m_Data_Sortie_Brasseur_Air.O_Theta_v2[index] = m_Theta_v2;
            m_Data_Sortie_Brasseur_Air.O_Theta_arr[index] = m_Theta_arr;
            m_Data_Sortie_Brasseur_Air.O_W_abs_BA[index] = W_abs_BA;
            m_Data_Sortie_Brasseur_Air.O_Qv_air[index] = m_Qv_air;
            m_Data_Sortie_Brasseur_Air.O_Qv_air_tot[index] = m_Qv_air * m_Nb;

        }

    }

    /// <summary>
    /// Both sums loop over every member and return 0 for an empty collection.
    /// </summary>
    class COMETH_Brasseur_Air_Collection : COMETH_Collection_Base<COMETH_Brasseur_Air>
    {

        public double Phi_th_BA_vc
        {
            get
            {
                double result = 0.0;
                foreach (COMETH_Brasseur_Air brasseur in this)
                    result += brasseur.Phi_th_BA_vc;
                return result;
            }
        }

        public double W_abs_BA
        {
            get
            {
                double result = 0.0;
                foreach (COMETH_Brasseur_Air brasseur in this)
                    result += brasseur.W_abs_BA;
                return result;
            }
        }
    }
}
