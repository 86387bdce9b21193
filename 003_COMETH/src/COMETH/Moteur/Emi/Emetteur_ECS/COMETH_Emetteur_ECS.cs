/*
 * Models one domestic hot-water emission point. From the draw volumes it works out how much water
 * goes down connected shower and bath drains, drives an optional greywater recovery object to get
 * a preheated cold-water temperature, and derives the hot-water volume and heat need qw.
 * Calcul_EauxGrises must run before Calcul_Besoins_ECS in a step, since the latter reads the
 * preheated temperature held by the recovery object and the shower/bath counts that
 * Calcul_EauxGrises copies. The recovery position decides both how greywater flows are fed to the
 * recovery object and which need formula applies. Theta_ec can be updated from outside through
 * SetThetaEC.
 */
using System;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis;
using COMETH.Moteur.Sto.Eau_Chaude;

namespace COMETH.Moteur.Emi.Emetteur_ECS
{
    class COMETH_Emetteur_ECS : 
        COMETH_Objet,
        RE2020.Extensions.Emetteur_ECS.IMoteur_Emetteur_ECS
    {
        #region Méthodes
        /// <summary>
        /// Parameterless form: the draw volume starts at zero and the generation index array is
        /// sized to the simulation length; everything else keeps its field default.
        /// </summary>
        public COMETH_Emetteur_ECS()
        {
            V_uw_h = 0;
            m_index_generation_ecs = new double[Cadenceur.Duree_Simul.Valeur];
        }

        /// <summary>
        /// Parents are set before Copy; the zone and building are reached through the group, which
        /// must therefore already have a zone.
        /// </summary>
        public COMETH_Emetteur_ECS(ICOMETH_Emetteur_ECS aEmetteur_ECS, COMETH_Groupe aCOMETH_Groupe)
        {
            ParentGroupe = aCOMETH_Groupe;
            ParentZone = aCOMETH_Groupe.ParentZone;
            ParentBatiment = aCOMETH_Groupe.ParentZone.ParentBatiment;
            Copy(aEmetteur_ECS);
        }

        /// <summary>
        /// The shower/bath counts and Index_semaine_ecs are copied only when a greywater recovery
        /// is present; without one they stay zero, and the total-count guards then make both
        /// shower/bath volumes zero.
        /// </summary>
        public void Copy(ICOMETH_Emetteur_ECS aEmetteur_ECS)
        {
            ba = aEmetteur_ECS.Index;
            m_v40_h = aEmetteur_ECS.V40_h;
            m_corr_em_e = aEmetteur_ECS.Corr_em_e;
            m_rat_douches_bains = aEmetteur_ECS.Rat_douches_bains;
            m_index_generation_ecs = aEmetteur_ECS.Index_generation_ecs;
            m_agr_em_e = aEmetteur_ECS.Agr_em_e;
            if (aEmetteur_ECS.Evacuation_eg != null)
            {
                // Each emitter builds its own recovery object and fills it from the input
                // description.
                m_evacuation_eg = new COMETH_Recuperateur_EG();
                m_evacuation_eg.Transfert_Data(aEmetteur_ECS.Evacuation_eg);

                m_nb_douches_bains_relies = aEmetteur_ECS.Nb_douches_bains_relies;
                m_nb_douches_bains_non_relies = aEmetteur_ECS.Nb_douches_bains_non_relies;
                m_index_semaine_ecs = aEmetteur_ECS.Index_semaine_ecs;
                m_nb_total_douches_bains = aEmetteur_ECS.Nb_total_douches_bains;
            }
        }

        /// <summary>
        /// Does nothing without a recovery object. Otherwise it sets this step's draw volume,
        /// preheated temperature and greywater flows, then runs the recovery chain once, or
        /// repeatedly upstream of the mixer, so that Theta_prechauffee and Q_relevage are current.
        /// </summary>
        public void Calcul_EauxGrises()
        {
            if (m_evacuation_eg != null)
            {
                // A positive volume reported by the generic tank assembly is added to this
                // emitter's own corrected draw; the draw is read at index Cadenceur.Htsmd.
                if(Assemblage_Ballon_Generique!=null && Assemblage_Ballon_Generique.V_uw_h_report>0)
                { //Ballon instantané ou ballon combiné en mode intégré
                    V_uw_h = Assemblage_Ballon_Generique.V_uw_h_report + m_v40_h[Cadenceur.Htsmd.Valeur] * m_corr_em_e;
                }
                else
                { //Autres cas
                    V_uw_h = m_v40_h[Cadenceur.Htsmd.Valeur] * m_corr_em_e;
                }
                

                m_theta_cw = Climat.Teau.Valeur;

                // The exchanger's last preheated temperature is kept only if it is above the mains
                // water temperature, so the preheated value never falls below it.
                if ((m_evacuation_eg.Echangeur != null) && (m_evacuation_eg.Echangeur.Theta_CW_prechauff != double.NaN))
                {
                    if(m_evacuation_eg.Echangeur.Theta_CW_prechauff > m_theta_cw)
                    {
                        m_theta_cw_prechauffee = m_evacuation_eg.Echangeur.Theta_CW_prechauff;
                    }
                    else
                    {
                        m_theta_cw_prechauffee = m_theta_cw;
                    }
                }
                else
                {
                    m_theta_cw_prechauffee = m_theta_cw;
                }

                // Clears sources left from the previous call before new ones are added below.
                m_evacuation_eg.ResetSource();

                m_nb_echangeurs = m_evacuation_eg.Nb_echangeurs;

                double theta_ec = Theta_ec;

                Nb_total_douches_bains_relies = m_nb_douches_bains_relies;
                Nb_total_douches_bains_non_relies = m_nb_douches_bains_non_relies;

                // Share of the draw reaching connected drains: ratio × connected/total × volume.
                // Example: ratio 0.5, 3 of 4 connected and 100 L give 37.5 L. A total of zero
                // gives 0 rather than a division by zero.
                if (m_nb_total_douches_bains > 0)
                    m_v_uw_rat_douches_bains_relies = m_rat_douches_bains * (((double)m_nb_total_douches_bains_relies) / m_nb_total_douches_bains) * V_uw_h;
                else
                   
                    m_v_uw_rat_douches_bains_relies = 0;

                if (m_nb_total_douches_bains > 0)
                    m_v_uw_rat_douches_bains_non_relies = m_rat_douches_bains * (((double)m_nb_total_douches_bains_non_relies) / m_nb_total_douches_bains) * V_uw_h;
                else
                    
                    m_v_uw_rat_douches_bains_non_relies = 0;

                m_v_eg_u = V_uw_h;
                m_v_eg_recup_u = m_v_uw_rat_douches_bains_relies;
                m_v_eg_non_recup_u = m_v_uw_rat_douches_bains_non_relies;

                // Both factors are the same volume, so this reduces to m_theta_em −
                // m_delta_theta_douches_bains, 37 °C with the defaults, or 0 when there is no
                // connected volume.
                if (m_v_eg_recup_u > 0)
                    m_theta_douches_bains = m_v_uw_rat_douches_bains_relies * (m_theta_em - m_delta_theta_douches_bains) / m_v_eg_recup_u;
                else
                    m_theta_douches_bains = 0;

                m_theta_eg = m_theta_douches_bains;

                // Volume of one nominal draw: 480 × 0.083 = 39.84 with the defaults.
                double Q_douches_bains_debit_nominal_coulee = m_q_nominal_douches_bains * m_delta_t_nominal_douches_bains;

                // Equivalent draw count, rounded up and shared over the exchangers. Example: 100 L
                // with one exchanger gives 100 / 39.84 ≈ 2.51, so 3.
                if (Q_douches_bains_debit_nominal_coulee > 0)
                    m_nb_puisages_eq_relies_douches_bains = Math.Ceiling(m_v_uw_rat_douches_bains_relies / (Q_douches_bains_debit_nominal_coulee * m_nb_echangeurs));
                else
                    m_nb_puisages_eq_relies_douches_bains = 0;

                if (Q_douches_bains_debit_nominal_coulee > 0)
                    m_nb_puisages_eq_non_relies_douches_bains = Math.Ceiling(m_v_uw_rat_douches_bains_non_relies / (Q_douches_bains_debit_nominal_coulee * m_nb_echangeurs));
                else
                    m_nb_puisages_eq_non_relies_douches_bains = 0;


                // Mean flow over those draws; continuing the example, 100 / (3 × 0.083) ≈ 401.6.
                if (m_nb_puisages_eq_relies_douches_bains * m_delta_t_nominal_douches_bains > 0)
                    m_q_effectif_moyen_relies = m_v_uw_rat_douches_bains_relies / (m_nb_puisages_eq_relies_douches_bains * m_delta_t_nominal_douches_bains);
                else
                    m_q_effectif_moyen_relies = 0;

                if (m_nb_puisages_eq_non_relies_douches_bains * m_delta_t_nominal_douches_bains > 0)
                    m_q_effectif_moyen_non_relies = m_v_uw_rat_douches_bains_non_relies / (m_nb_puisages_eq_non_relies_douches_bains * m_delta_t_nominal_douches_bains);
                else
                    m_q_effectif_moyen_non_relies = 0;


                // For more than one draw, a simultaneity factor 0.8/√(n−1) reduces the summed
                // flow: with n = 3, Fd ≈ 0.566 and the flow is 3 × 401.6 × 0.566 ≈ 681.6. One draw
                // or none keeps the mean flow.
                if (m_nb_puisages_eq_relies_douches_bains <= 1)
                {
                    m_q_eg_recup = m_q_effectif_moyen_relies;
                }
                else
                {
                    double Fd = 0.8 / Math.Sqrt(Math.Max(m_nb_puisages_eq_relies_douches_bains - 1, 0));
                    m_q_eg_recup = m_nb_puisages_eq_relies_douches_bains * m_q_effectif_moyen_relies * Fd;
                }

                if (m_nb_puisages_eq_non_relies_douches_bains <= 1)
                {
                    m_q_eg_non_recup = m_q_effectif_moyen_non_relies;
                }
                else
                {
                    double Fd = 0.8 / Math.Sqrt(Math.Max(m_nb_puisages_eq_non_relies_douches_bains - 1, 0));
                    m_q_eg_non_recup = m_nb_puisages_eq_non_relies_douches_bains * m_q_effectif_moyen_non_relies * Fd;
                }

                double m_q_eg = 0.0;

                // NaN or negative flows are forced to zero before they reach the recovery object.
                if ((Double.IsNaN(m_q_eg_recup)) || (m_q_eg_recup < 0))
                { m_q_eg_recup = 0; }
                if ((Double.IsNaN(m_q_eg_non_recup)) || (m_q_eg_non_recup < 0))
                { m_q_eg_non_recup = 0; }

                // Every branch feeds the recovery object in the same order: add source, upstream
                // losses, exchanger or intergroup distribution, downstream losses, draw time, then
                // lift-pump energy. When the recovery has no exchanger,
                // Distribution_Evacuation_EG_Intergroupe must already be set.
                switch (m_evacuation_eg.Position_recuperateur)
                {
                    // Downstream of the mixer, connected and unconnected flows are passed together
                    // as mixed water.
                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurAvalMitigeur:
                        //On apporte les puisages à la colonne d'évacuation de l'immeuble ou à l'échangeur intergroupe
                        m_q_eg = m_q_eg_recup + m_q_eg_non_recup;

                        m_evacuation_eg.AddSource(m_theta_eg, m_q_eg_recup, m_q_eg, m_v_uw_rat_douches_bains_relies, Nb_total_douches_bains_relies);

                        m_evacuation_eg.Calcul_pertes_thermiques_en_amont();

                        if (m_evacuation_eg.Echangeur != null)
                            m_evacuation_eg.TransmetVersEchangeur();
                        else
                        {                            
                            Distribution_Evacuation_EG_Intergroupe.Run();
                            m_evacuation_eg.Theta_prechauffee = Distribution_Evacuation_EG_Intergroupe.Theta_prechauffee;
                            
                            // The preheated temperature taken from the intergroup distribution is
                            // capped at 25 °C.
                            m_evacuation_eg.Theta_prechauffee = Math.Min(m_evacuation_eg.Theta_prechauffee, 25.0);
                        }

                        m_evacuation_eg.Calcul_pertes_thermiques_en_aval();

                        m_evacuation_eg.Calcul_Temps_moyen_puisage_par_heure_relies();
                        m_evacuation_eg.Calcul_energie_consommee_pompe_de_relevage();
                        break;

                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurInstantane:
                        //Avec un échangeur, un ballon instantané
                        m_q_eg = m_q_eg_recup + m_q_eg_non_recup;
                        // Mixed-water flow and volume are converted to hot water at Theta_ec by
                        // the ratio (θem − θcw)/(θec − θcw); with 40, 10 and 55 °C that is 30/45 ≈
                        // 0.667. No 25 °C cap applies in this branch.
                        m_q_eg *= (m_theta_em - m_theta_cw) / (theta_ec - m_theta_cw);

                        m_v_ec = m_v_eg_u;
                        m_v_ec *= (m_theta_em - m_theta_cw) / (theta_ec - m_theta_cw);

                        m_evacuation_eg.AddSource(m_theta_eg, m_q_eg_recup, m_q_eg, m_v_uw_rat_douches_bains_relies, Nb_total_douches_bains_relies);

                        m_evacuation_eg.Calcul_pertes_thermiques_en_amont();

                        if (m_evacuation_eg.Echangeur != null)
                            m_evacuation_eg.TransmetVersEchangeur();
                        else
                        {
                            Distribution_Evacuation_EG_Intergroupe.Run();
                            m_evacuation_eg.Theta_prechauffee = Distribution_Evacuation_EG_Intergroupe.Theta_prechauffee;
                        }

                        m_evacuation_eg.Calcul_pertes_thermiques_en_aval();

                        m_evacuation_eg.Calcul_Temps_moyen_puisage_par_heure_relies();
                        m_evacuation_eg.Calcul_energie_consommee_pompe_de_relevage();
                        break;

                    // Upstream of the mixer, the hot-water flow sent to the recovery depends on
                    // the preheated temperature it returns, so the two are iterated to a fixed
                    // point.
                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurAmontMitigeur:

                        int index_fp = 0;
                       
                        int maxit_fp = 1000; //nombre maxi de boucles
                        double Theta_cw_fp = m_theta_cw; //température de l'eau froide
                        double Q_eg_bi = 0.0; //débit d'eau ramené sur boucle i
                        double Q_eg_precedent = 0.0; //Débit d'eau ramené sur boucle précédent
                        Q_eg_bi = m_q_eg_recup * ((m_theta_em - Theta_cw_fp) /
                        (theta_ec - Theta_cw_fp));

                        // A zero starting flow skips the loop, which also keeps the
                        // relative-change test from dividing by zero; otherwise the first pass
                        // always runs, because the previous flow starts at 0.
                        if (Q_eg_bi != 0)
                        {
                            // Stops once the flow changes by at most 5 % between passes, or after
                            // at most 1001 passes.
                            while ((index_fp <= maxit_fp) && ((Math.Abs(Q_eg_bi - Q_eg_precedent) / Q_eg_bi) > 0.05))
                            {
                                Q_eg_precedent = Q_eg_bi;

                                // Sources are cleared on each pass so only the latest flow
                                // estimate is fed in.
                                m_evacuation_eg.ResetSource();
                                m_evacuation_eg.AddSource(m_theta_eg, m_q_eg_recup, Q_eg_bi, m_v_uw_rat_douches_bains_relies, Nb_total_douches_bains_relies);

                                m_evacuation_eg.Calcul_pertes_thermiques_en_amont();

                                if (m_evacuation_eg.Echangeur != null)
                                    m_evacuation_eg.TransmetVersEchangeur();
                                else
                                {
                                    Distribution_Evacuation_EG_Intergroupe.Run();
                                    m_evacuation_eg.Theta_prechauffee = Distribution_Evacuation_EG_Intergroupe.Theta_prechauffee;

                                    m_evacuation_eg.Theta_prechauffee = Math.Min(m_evacuation_eg.Theta_prechauffee, 25.0);
                                }

                                m_evacuation_eg.Calcul_pertes_thermiques_en_aval();

                                m_evacuation_eg.Calcul_Temps_moyen_puisage_par_heure_relies();
                                m_evacuation_eg.Calcul_energie_consommee_pompe_de_relevage();

                                Theta_cw_fp = m_evacuation_eg.Theta_prechauffee; //sortie FP56 théta CW precedent au moins tous les mois

                                Q_eg_bi = m_q_eg_recup * ((m_theta_em - Theta_cw_fp) / (theta_ec - Theta_cw_fp)); //Q recupération moyen/ jour

                                index_fp++;

                            }
                        }

                        break;

                    default:
                        break;
                }

                // The lift-pump flow is read back after whichever branch ran.
                m_q_relevage = m_evacuation_eg.Q_relevage;
            }
        }




        /// <summary>
        /// Recomputes the draw volume and the shower/bath split for the step, then picks the need
        /// formula from the recovery position; a position not listed leaves qw and qw_brut
        /// unchanged.
        /// </summary>
        public void Calcul_Besoins_ECS()
        {
            int Day = Cadenceur.T_Simul.Valeur;

            m_theta_cw = Climat.Teau.Valeur;


            // The preheated temperature is refreshed only when an exchanger exists on the recovery
            // object or on the intergroup distribution; otherwise the value left by
            // Calcul_EauxGrises or an earlier step stays.
            if (m_evacuation_eg != null && m_evacuation_eg.Echangeur != null)
            {
                m_theta_cw_prechauffee = m_evacuation_eg.Theta_prechauffee;
            }
            else
            {
                if ((m_evacuation_eg != null) && (Distribution_Evacuation_EG_Intergroupe != null) && (Distribution_Evacuation_EG_Intergroupe.Echangeur != null))
                { m_theta_cw_prechauffee = m_evacuation_eg.Theta_prechauffee; }
            }

            // Here the volume is indexed by T_Simul and leaves out the tank assembly's reported
            // volume, unlike Calcul_EauxGrises.
            V_uw_h = m_v40_h[Day] * m_corr_em_e;

            if (m_nb_total_douches_bains > 0)
                m_v_uw_rat_douches_bains_relies = m_rat_douches_bains * (((double)m_nb_total_douches_bains_relies) / m_nb_total_douches_bains) * V_uw_h;
            else
                
                m_v_uw_rat_douches_bains_relies = 0;

            if (m_nb_total_douches_bains > 0)
                m_v_uw_rat_douches_bains_non_relies = m_rat_douches_bains * (((double)m_nb_total_douches_bains_non_relies) / m_nb_total_douches_bains) * V_uw_h;
            else
                m_v_uw_rat_douches_bains_non_relies = 0;

            if (m_evacuation_eg == null)
            {
                Calcul_Besoins_ECS_SansRecuperateur();
            }
            else
            {
                switch (m_evacuation_eg.Position_recuperateur)
                {
                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurAvalMitigeur:
                        Calcul_Besoins_ECS_AvecRecuperateur();
                        break;

                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurInstantane:
                        // With a generic tank assembly present, the instantaneous case falls back
                        // to the no-recovery formula.
                        if (Assemblage_Ballon_Generique != null)
                        {
                            Calcul_Besoins_ECS_SansRecuperateur();
                        }
                        else
                        {
                            Calcul_Besoins_ECS_AvecRecuperateur_BallonInst();
                        }

                        break;

                    case RE2020.Extensions.Enums.E_Position_Recuperateur.eRecuperateurAmontMitigeur:
                        Calcul_Besoins_ECS_AvecRecuperateurAmontMitigeur();
                        break;

                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Hot water needed to reach θem from mains water, with its heat as 1.160674 × volume ×
        /// (θec − θcw). Example: 100 L at 40, 10 and 55 °C gives ≈ 66.7 L and ≈ 3482. qw_brut
        /// divides out the correction factor Corr_em_e.
        /// </summary>
        public void Calcul_Besoins_ECS_SansRecuperateur()
        {
            m_V_EC_u = V_uw_h * ((m_theta_em - m_theta_cw) / (Theta_ec - m_theta_cw));
            m_v_ec = m_V_EC_u;
            m_qw = 1.160674 * m_v_ec * (Theta_ec - m_theta_cw);
            m_qw_brut = 1.160674 * m_v_ec * (1/m_corr_em_e) * (Theta_ec - m_theta_cw);
        }

        /// <summary>
        /// The volume uses the preheated temperature in the mixing ratio, while the heat still uses
        /// the mains temperature. Example: 100 L with 20 °C preheated, 40 and 55 °C gives 100 ×
        /// 20/35 ≈ 57.1 L.
        /// </summary>
        public void Calcul_Besoins_ECS_AvecRecuperateur()
        {
            m_V_EC_u = V_uw_h * (m_theta_em - m_theta_cw_prechauffee) / (Theta_ec - m_theta_cw_prechauffee);
            m_v_ec = m_V_EC_u;
            m_qw = 1.160674 * m_v_ec * (Theta_ec - m_theta_cw);
            m_qw_brut = 1.160674 * m_v_ec * (1 / m_corr_em_e) * (Theta_ec - m_theta_cw);
        }

        /// <summary>
        /// Connected shower/bath volume is mixed from preheated water and unconnected volume from
        /// mains water; the two hot-water volumes are summed.
        /// </summary>
        public void Calcul_Besoins_ECS_AvecRecuperateurAmontMitigeur()
        {
            m_V_EC_u = m_v_uw_rat_douches_bains_relies * (m_theta_em - m_theta_cw_prechauffee) / (Theta_ec - m_theta_cw_prechauffee);
            m_V_EC_u += m_v_uw_rat_douches_bains_non_relies * (m_theta_em - m_theta_cw) / (Theta_ec - m_theta_cw);
            m_v_ec = m_V_EC_u;
            m_qw = 1.160674 * m_v_ec * (Theta_ec - m_theta_cw);
            m_qw_brut = 1.160674 * m_v_ec * (1 / m_corr_em_e) * (Theta_ec - m_theta_cw);
        }

        /// <summary>
        /// The shower/bath share is first computed as without recovery, then scaled by
        /// (Theta_Wm_Ecs − preheated)/(Theta_Wm_Ecs − mains); the remaining share uses the plain
        /// mixing ratio.
        /// </summary>
        public void Calcul_Besoins_ECS_AvecRecuperateur_BallonInst()
        {
            m_V_EC_u = m_rat_douches_bains * V_uw_h * (m_theta_em - m_theta_cw) / (Theta_ec - m_theta_cw);
            m_V_EC_u *= (Theta_Wm_Ecs - m_theta_cw_prechauffee) / (Theta_Wm_Ecs - m_theta_cw);
            m_V_EC_u += (1 - m_rat_douches_bains) * V_uw_h * (m_theta_em - m_theta_cw) / (Theta_ec - m_theta_cw);
            m_v_ec = m_V_EC_u;
            m_qw = 1.160674 * m_v_ec * (Theta_ec - m_theta_cw);
            m_qw_brut = 1.160674 * m_v_ec * (1 / m_corr_em_e) * (Theta_ec - m_theta_cw);
        }

        /// <summary>
        /// Has the (object, double) shape of an event handler, so it can be attached to a
        /// temperature event; it only stores the value that every need formula uses.
        /// </summary>
        public void SetThetaEC(object sender, double aTheta)
        {
            Theta_ec = aTheta;

        }
        #endregion

        #region Accesseurs

        public double[] V40_h { get => m_v40_h; set => m_v40_h = value; }
        public double Agr_em_e { get => m_agr_em_e; set => m_agr_em_e = value; }
        public double Corr_em_e { get => m_corr_em_e; set => m_corr_em_e = value; }
        public double[,] Index_semaine_ecs { get => m_index_semaine_ecs; set => m_index_semaine_ecs = value; }
        public double[] Index_generation_ecs { get => m_index_generation_ecs; set => m_index_generation_ecs = value; }

        public double Rat_douches_bains { get => m_rat_douches_bains; set => m_rat_douches_bains = value; }
        public int Nb_douches_bains_relies { get => m_nb_douches_bains_relies; set => m_nb_douches_bains_relies = value; }
        public int Nb_douches_bains_non_relies { get => m_nb_douches_bains_non_relies; set => m_nb_douches_bains_non_relies = value; }
        public int Nb_total_douches_bains { get => m_nb_total_douches_bains; set => m_nb_total_douches_bains = value; }
        public double Theta_ec { get => m_theta_ec; set => m_theta_ec = value; }
        public COMETH_Recuperateur_EG Evacuation_eg { get => m_evacuation_eg; set => m_evacuation_eg = value; }

        public double V_uw_h { get; set; } // V_uw_hECS
        public double V_ec { get => m_v_ec; set => m_v_ec = value; }
        /// <summary>
        /// Property named m_V_EC_u, backed by the field V_EC_u.
        /// </summary>
        public double m_V_EC_u { get => V_EC_u; set => V_EC_u = value; }

        public double Nb_total_douches_bains_relies { get => m_nb_total_douches_bains_relies; set => m_nb_total_douches_bains_relies = value; }
        public double Nb_total_douches_bains_non_relies { get => m_nb_total_douches_bains_non_relies; set => m_nb_total_douches_bains_non_relies = value; }

        public double qw { get => m_qw; }
        public double qw_brut { get => m_qw_brut; }
        public double Q_relevage { get => m_q_relevage; }
        #endregion

        #region Attributs RE2020

        /// <summary>
        /// Set from outside: the tank assembly switches branches in Calcul_EauxGrises and
        /// Calcul_Besoins_ECS, the intergroup distribution serves recovery objects that have no
        /// exchanger, and Theta_Wm_Ecs is used only by the instantaneous-tank formula.
        /// </summary>
        public COMETH_Assemblage_Ballon_Generique Assemblage_Ballon_Generique;
        public COMETH_Distribution_Evacuation_EG_Intergroupe Distribution_Evacuation_EG_Intergroupe;
        public double Theta_Wm_Ecs;

        private double[] m_v40_h; //V40_h

        private double m_agr_em_e; // DEF AGR_em_e
        private double m_corr_em_e; //AECS_CORR_EM_E

        private double[,] m_index_semaine_ecs;// ind_jour_brutecs_[an]semaine[jour]ECS
        private double[] m_index_generation_ecs; //DEF ind_gen_brutecs_cons_an_semECS

        private double m_rat_douches_bains; // Rat_douches_bainsECS

        /// <summary>
        /// Default hot-water temperature until SetThetaEC or the property changes it.
        /// </summary>
        private double m_theta_ec = 55; // ThetaEC [°C]

        private int m_nb_douches_bains_relies; // Nb_douches_bains_reliesECS [-]
        private int m_nb_douches_bains_non_relies; // Nb_douches_bains_non_reliesECS [-]
        private int m_nb_total_douches_bains; // Nb_totalECS [-]
        private COMETH_Recuperateur_EG m_evacuation_eg; // Evacuation_egECS

        private double m_nb_total_douches_bains_relies;
        private double m_nb_total_douches_bains_non_relies;

        private double m_v_ec = 0; // VECECS

        /// <summary>
        /// Replaced on each Calcul_EauxGrises by the recovery object's count.
        /// </summary>
        private int m_nb_echangeurs = 1; // N_echanECS

        private double m_theta_cw;
        private double m_theta_cw_prechauffee;
        

        private double m_v_uw_rat_douches_bains_relies = 0; //V_uw_rat_douches_bainsECS
        private double m_v_uw_rat_douches_bains_non_relies = 0; //V_uw_rat_douches_bains_non_reliesECS

        private double m_q_effectif_moyen_relies = 0; //Q_effectif_moyen_reliesECS
        private double m_q_effectif_moyen_non_relies = 0; //Q_effectif_moyen_relies_non_reliesECS

        private double m_v_eg_u; //Veg [L]

        private double m_v_eg_recup_u; // Veg_recup

        private double m_v_eg_non_recup_u; // Veg_non_recup

        private double m_q_eg_recup = 0; // Qeg_recup
        private double m_q_eg_non_recup = 0; // Qeg_non_recup

        /// <summary>
        /// Default mixed-water temperature at the tap, used in all mixing ratios.
        /// </summary>
        private double m_theta_em = 40; // ThetaEm
        public double m_theta_eg; // ThetaEg

        private double m_q_nominal_douches_bains = 480; //Q_nominal_douches_bains

        private double m_delta_theta_douches_bains = 3; //[°C] 38 - 35 delta theta douche bain

        private double m_theta_douches_bains; //ThetadouchesECS
        private double m_delta_t_nominal_douches_bains = 0.083; // [h] = 5min deltat_nominal_douches_bains

        private double m_nb_puisages_eq_relies_douches_bains = 0; // NP_eq_relies_douches_bainsECS
        private double m_nb_puisages_eq_non_relies_douches_bains = 0; // NP_eq_non_relies_douches_bainsECS

        #region Besoins ECS et volume eau mélange
        private double m_qw;
        public double m_qw_brut;
        public double m_q_relevage;
        private double m_V_EM = 0; //VEM
        private double V_EC_u = 0; //VEC
        private double m_V_EC_douches = 0; //VECdouches
        #endregion Besoins ECS et volume eau mélange

        #endregion Attributs RE29020
    }
}
