/*
 * Runs hourly generation on a water loop. Heat pumps on the loop draw heat from it or reject heat
 * into it, and the loop offsets these two flows against each other. The net remainder goes to
 * loop-side heating generators, or to cooling generators or a cooling tower. Transfert_Data must
 * run first to sort the generators and validate the setup, then Init builds the nominal power
 * totals and shares per group. Each hour, Gestion_Priorite_Fonctionnement_Gen runs the stages in a
 * fixed order, and unmet heat-pump demand per group is carried into that group's next request.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RE2020.Extensions;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using COMETH.Moteur.Gen.Source_Amont;
using COMETH.Moteur.Ven.Ventilation_Mecanique;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    internal class COMETH_Gestion_Regulation_Boucle_Eau
    :COMETH_Gestion_Regulation_Generation
    {
        #region Champs
        /// <summary>
        /// Sum of Rdim*Pn_Gen_Ch over the loop heat pumps of each heating group, keyed by group id.
        /// It is filled by Init.
        /// </summary>
        private Dictionary<int, double> m_Pngen_tot_ch_gr;
        private Dictionary<int, double> m_Pngen_tot_fr_gr;
        private Dictionary<int, double> m_Q_req_BE_Fr;
        private Dictionary<int, double> m_Q_req_BE_Ch;
        private Dictionary<int, double> m_Q_rep_BE_Fr;
        private Dictionary<int, double> m_Q_rep_BE_Ch;
        /// <summary>
        /// Per group, the sum of each heat pump's cooling power share. These sums divide the shares
        /// at dispatch, so that the split of a group's request adds up to the whole request.
        /// </summary>
        private Dictionary<int, double> m_Rat_Tot_Pngen_Fr_Tot;
        private Dictionary<int, double> m_Rat_Tot_Pngen_Ch_Tot;
        /// <summary>
        /// Heat passed directly between rejecting and drawing heat pumps in the current hour, after
        /// R_eff_trBE is applied.
        /// </summary>
        private double m_Q_transfert_BE;
        private List<COMETH_Generateur_Sur_Boucle_Eau> m_Generateur_Thermodynamique_BE_Collection;
        private List<IMoteur_Generateur> m_Generateur_Chauffage_Boucle_Eau_Collection;
        private List<IMoteur_Generateur> m_Generateur_Refroidissement_Boucle_Eau_Collection;
        private COMETH_Generateur_Tour_Refroidissement m_Tour_Refroidissement;
        private COMETH_Source_Amont m_Source_Amont_Boucle_Eau;
        private double m_Q_sys_BE_Ch;
        private double m_Q_sys_BE_Fr;
        private double m_R_eff_trBE;
        /// <summary>
        /// True when the loop's cooling side is a cooling tower rather than a list of cooling
        /// generators.
        /// </summary>
        private bool m_Is_Tour_Fr;
        private double m_Phi_Rejet_totBE_ch = 0;
        private double m_Phi_Rejet_totBE_fr = 0;
        #endregion

        #region Methodes
        #region Constructeurs - Destructeurs - Init - IsValid 
        public COMETH_Gestion_Regulation_Boucle_Eau(ICOMETH_Gestion_Regulation_Generation aCOMETH_Gestion_Regulation_Generation, Data.Sortie.Gen.Data_Gestion_Regulation_Generation.COMETH_Data_Sortie_Gestion_Regulation_Generation aData_Sortie_Gestion_Regulation_Generation, int aId_Gen)
        :base(aCOMETH_Gestion_Regulation_Generation,  aData_Sortie_Gestion_Regulation_Generation, aId_Gen,null)
        {
            // R_eff_trBE is read from the input here, before the base class is used further.
            Copy((ICOMETH_Gestion_Regulation_Boucle_Eau)aCOMETH_Gestion_Regulation_Generation);

            this.Cadenceur.OnEndHour += Injecte_Data_Sortie;
           
            m_Generateur_Thermodynamique_BE_Collection = new List<COMETH_Generateur_Sur_Boucle_Eau>(0);
            m_Pngen_tot_ch_gr = new Dictionary<int,double>(0);
            m_Pngen_tot_fr_gr = new Dictionary<int,double>(0);
            m_Q_rep_BE_Ch = new Dictionary<int,double>(0);
            m_Q_rep_BE_Fr = new Dictionary<int,double>(0);
            m_Q_req_BE_Ch = new Dictionary<int,double>(0);
            m_Q_req_BE_Fr = new Dictionary<int,double>(0);
            m_Rat_Tot_Pngen_Fr_Tot = new Dictionary<int,double>(0);
            m_Rat_Tot_Pngen_Ch_Tot = new Dictionary<int,double>(0);

            m_Generateur_Chauffage_Boucle_Eau_Collection = new List<IMoteur_Generateur>();
            m_Generateur_Refroidissement_Boucle_Eau_Collection = new List<IMoteur_Generateur>();
        }

        ~COMETH_Gestion_Regulation_Boucle_Eau()
        {
            m_Generateur_Thermodynamique_BE_Collection = null;
            m_Pngen_tot_ch_gr = null;
            m_Pngen_tot_fr_gr = null;
            m_Q_rep_BE_Ch = null;
            m_Q_rep_BE_Fr = null;
            m_Q_req_BE_Ch = null;
            m_Q_req_BE_Fr = null;
            m_Rat_Tot_Pngen_Fr_Tot = null;
            m_Rat_Tot_Pngen_Ch_Tot = null;
            m_Generateur_Refroidissement_Boucle_Eau_Collection = null;
            m_Generateur_Chauffage_Boucle_Eau_Collection = null;
        }
        #endregion

        #region Proprietes
        public double Q_sys_BE_Ch
        {
            get { return m_Q_sys_BE_Ch; }
        }

        public double Q_sys_BE_Fr
        {
            get { return m_Q_sys_BE_Fr; }
        }
        #endregion

        #region Besoins
        public override void Transfert_Data(ICOMETH_Gestion_Regulation_Generation aGeneration, COMETH_Ventilation_Mecanique_Collection aVentilation_Mecanique_Projet_Collection)
        {
            base.Transfert_Data(aGeneration, aVentilation_Mecanique_Projet_Collection);
           
            
            foreach (IMoteur_Source_Amont aSource in m_Source_Amont_Collection)
            {
                // Keeps the last source of type Boucle_Eau_Avec_Rafraichisseur that is not an
                // extension; every later loop temperature and tower setting is read from it.
                if(aSource.Idamont_Eau_Type== RT_Source_Amont_Eau.Boucle_Eau_Avec_Rafraichisseur &&! (aSource is IMoteur_Source_Amont_Extension) ) m_Source_Amont_Boucle_Eau = (COMETH_Source_Amont)aSource;
            }
            foreach (IMoteur_Generateur aGenerateur in m_Generateur_Collection)
            {
                if(aGenerateur is COMETH_Generateur_Thermodynamique_Reversible)
                {   
                    // A reversible heat pump is treated as a loop heat pump only when both its
                    // heating and its cooling parts are connected to the loop source. Otherwise
                    // its two parts are dispatched separately as loop-side generators.
                    if( m_Source_Amont_Boucle_Eau.Generateurs_Thermodynamiques_connectes.Contains(((COMETH_Generateur_Thermodynamique_Reversible)aGenerateur).Generateur_Thermo_Chauffage)
                     && m_Source_Amont_Boucle_Eau.Generateurs_Thermodynamiques_connectes.Contains(((COMETH_Generateur_Thermodynamique_Reversible)aGenerateur).Generateur_Thermo_Refroidissement))
                    m_Generateur_Thermodynamique_BE_Collection.Add(new COMETH_Generateur_Sur_Boucle_Eau( (COMETH_Generateur_Thermodynamique_Reversible)aGenerateur));
                    else
                    {
                        m_Generateur_Chauffage_Boucle_Eau_Collection.Add(((COMETH_Generateur_Thermodynamique_Reversible)aGenerateur).Generateur_Thermo_Chauffage);
                        m_Generateur_Refroidissement_Boucle_Eau_Collection.Add( ((COMETH_Generateur_Thermodynamique_Reversible)aGenerateur).Generateur_Thermo_Refroidissement);
                    }
                }
                else
                {
                    // Non-reversible generators join the heating list and/or the cooling list
                    // according to their service interface and Id_Fou_Gen. A generator that offers
                    // both services can land in both lists.
                    if (aGenerateur is IMoteur_Service_Chauffage && (aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage || aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_et_ECS || aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_et_Refroidissement || aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_et_ECS_et_Refroidissement))

                    {
                        m_Generateur_Chauffage_Boucle_Eau_Collection.Add(aGenerateur);
                    }
                    if (aGenerateur is IMoteur_Service_Refroidissement && (aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement || aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_et_Refroidissement || aGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage_et_ECS_et_Refroidissement))
                    {
                        m_Generateur_Refroidissement_Boucle_Eau_Collection.Add( aGenerateur);
                    }

                }
            }
             
            if (m_Source_Amont_Boucle_Eau.IdTour_Refroidissement==RT_Type_Generateur_Fr.Sans_Objet)
            {
                throw new COMETH.Exceptions.SimulationException("IdTour_Refroidissement doit être different de Sans_Objet");
            }

            // Only the adiabatic chiller of reversible heat pumps makes the cooling side use
            // generators. Every other tower type is run as a cooling tower.
            if (m_Source_Amont_Boucle_Eau.IdTour_Refroidissement == RT_Type_Generateur_Fr.Raffraichisseur_Adiabatic_PAC_Reversible)
            {
                m_Is_Tour_Fr = false;

                
            }
            else
            {
                m_Is_Tour_Fr = true;
            }
            if (m_Generateur_Refroidissement_Boucle_Eau_Collection.Count()>0 && m_Is_Tour_Fr)
            {
                throw new COMETH.Exceptions.SimulationException("La presence d'une tour de refroidissement interdit celle d'un générateur de refroidissement");
            }

            // Priorities must be unique because loop-side dispatch orders generators by priority.
            // The distinct count equals the list count only when no value repeats.
            if (!(m_Generateur_Chauffage_Boucle_Eau_Collection.Select(n => (n.Data as IData_Service_Chauffage).Idpriorite_Ch).ToList().Distinct().Count() == m_Generateur_Chauffage_Boucle_Eau_Collection.Count() ))
            {
                throw new COMETH.Exceptions.SimulationException("Plusieurs générateurs de chauffage comportent le même ordre de priorité");
            }
            if (!(m_Generateur_Refroidissement_Boucle_Eau_Collection.Select(n => (n.Data as IData_Service_Refroidissement).Idpriorite_Fr).Distinct().Count() == m_Generateur_Refroidissement_Boucle_Eau_Collection.Count()))
            {
                throw new COMETH.Exceptions.SimulationException("Plusieurs générateurs de refroidissement comportent le même ordre de priorité");
            }



            //creer data sortie generateur bidon pour tour de refroidissement

            if (m_Is_Tour_Fr)
            {
                // The tower needs its own output record, so one is created and added to the output
                // collection under a fixed name.
                COMETH.Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur aData_Sortie_Generateur = new COMETH.Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur();
                aData_Sortie_Generateur.Name = "Generateur_Fictif_Tour_Refroidissement";
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection.Add(aData_Sortie_Generateur);
                m_Tour_Refroidissement = new COMETH_Generateur_Tour_Refroidissement(m_Source_Amont_Boucle_Eau, 0, 0, aData_Sortie_Generateur);
            }
           
           
        }

        private void Copy(ICOMETH_Gestion_Regulation_Boucle_Eau aCOMETH_Gestion_Regulation_Generation)
        {

            m_R_eff_trBE = aCOMETH_Gestion_Regulation_Generation.R_eff_trBE;
        }
        #endregion
        

        public override void Init(COMETH.Moteur.Bat.Batiment.COMETH_Batiment_Collection bat_collection)
        {

            // Zeroes every group entry before base.Init and the power sums. The sums then
            // accumulate from 0, and the undersizing counters and flags start clear.
            foreach (int i in m_List_Gr_Ch)
            {
                m_Pngen_tot_ch_gr[i] = 0;
                m_Q_rep_BE_Ch[i] = 0;
                m_Q_req_BE_Ch[i] = 0;
                Nbsousdim_Ch_h_1_BE[i] = 0;
                Nbsousdim_Ch_BE[i] = 0;
                Idsousdim_Court_Ch_BE[i] = false;
                Idsousdim_Long_Ch_BE[i] = false;
                m_Rat_Tot_Pngen_Ch_Tot[i] = 0;
            }

         
            foreach (int i in m_List_Gr_Fr)
            {
                m_Pngen_tot_fr_gr[i] = 0;
                m_Q_rep_BE_Fr[i] = 0;
                m_Q_req_BE_Fr[i] = 0;
                Nbsousdim_Fr_h_1_BE[i] = 0;
                Nbsousdim_Fr_BE[i] = 0;
                Idsousdim_Court_Fr_BE[i] = false;
                Idsousdim_Long_Fr_BE[i] = false;
                m_Rat_Tot_Pngen_Fr_Tot[i] = 0;
            }
            base.Init(bat_collection);
            // Totals must exist before ratios, since each ratio divides by its group total.
            Calcul_Puissances_Nominales_Par_Groupe();
            Calcul_Ratio_Puissance_Nominale_Par_Groupe();
           
        }

        private void Calcul_Puissances_Nominales_Par_Groupe()
        {
            foreach (int i in m_List_Gr_Ch)
            {
                foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
                {
                    // Each generator contributes Rdim*Pn_Gen_Ch to the group whose id matches;
                    // generators in groups not listed are ignored.
                    if (aGenerateur.IdGroupe == i) m_Pngen_tot_ch_gr[i] = m_Pngen_tot_ch_gr[i] + ( aGenerateur.Data.Rdim * aGenerateur.Pn_Gen_Ch);
                }
            }

            foreach (int i in m_List_Gr_Fr)
            {
                foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
                {
                    if (aGenerateur.IdGroupe == i) m_Pngen_tot_fr_gr[i] = m_Pngen_tot_fr_gr[i] + (aGenerateur.Data.Rdim * aGenerateur.Pn_Gen_Fr);
                }
            }


        }

        private void Calcul_Ratio_Puissance_Nominale_Par_Groupe()
        {
            foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur  in m_Generateur_Thermodynamique_BE_Collection)
            {
                if (m_Pngen_tot_ch_gr.ContainsKey(aGenerateur.IdGroupe))
                {
                    // Each heat pump's heating share of its group, stored on the generator. For
                    // example, two heat pumps with Rdim*Pn of 10 and 30 kW give 0.25 and 0.75, and
                    // the group total ratio becomes 1.
                    aGenerateur.Rat_Pngen_gr = (double)(aGenerateur.Data.Rdim * aGenerateur.Pn_Gen_Ch) / m_Pngen_tot_ch_gr[aGenerateur.IdGroupe];
                    m_Rat_Tot_Pngen_Ch_Tot[aGenerateur.IdGroupe] = m_Rat_Tot_Pngen_Ch_Tot[aGenerateur.IdGroupe] + aGenerateur.Rat_Pngen_gr;
                }
                   
            }

            foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
            {
                if (m_Pngen_tot_fr_gr.ContainsKey(aGenerateur.IdGroupe))
                {
                    // The cooling share is only summed here. The per-generator cooling share is
                    // recomputed at dispatch.
                    double fRat_Pngen_fr_gr = (double)(aGenerateur.Data.Rdim * aGenerateur.Pn_Gen_Fr) / m_Pngen_tot_fr_gr[aGenerateur.IdGroupe];
                    m_Rat_Tot_Pngen_Fr_Tot[aGenerateur.IdGroupe] = m_Rat_Tot_Pngen_Fr_Tot[aGenerateur.IdGroupe] + fRat_Pngen_fr_gr;
                }
            }

        }

        #region Fonctionnement des générateurs
        protected override void Gestion_Priorite_Fonctionnement_Gen()
        {
            // Cooling runs first so that m_generateurs_en_froid is filled before the heating pass
            // skips those heat pumps. The energy balance then reads the Phi_Rejet of both passes,
            // and loop-side generation uses its result.
            Gestion_PAC_Boucle_Eau_Refroidissement();
            Gestion_PAC_Boucle_Eau_Chauffage();

            Bilan_Energetique_Boucle_Eau();
            Gestion_Chauffage_Boucle_Eau();            Gestion_Refroidissement_Boucle_Eau();
        }

        private void Gestion_PAC_Boucle_Eau_Chauffage()
        {
            foreach (int axGr in m_List_Gr_Ch)
            {
                double fQ_nn_req_ch_gr_i = m_Q_req_ch[axGr];
                // A group is run when the season allows heating or when it has a positive request.
                if (m_Saison_Generation.Aut_eff_gen_ch == 1 || fQ_nn_req_ch_gr_i > 0)
                {
                    // Adds the group's unmet amount from the previous run. The carry is then reset
                    // and rebuilt from each heat pump's Qrest in this run.
                    m_Q_req_BE_Ch[axGr] = fQ_nn_req_ch_gr_i + m_Q_rep_BE_Ch[axGr];
                    m_Q_rep_BE_Ch[axGr] = 0;
                    foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
                    {
                        // The next if is the body of this one: a heat pump already running in
                        // cooling this hour is not run in heating.
                        if(!m_generateurs_en_froid.Contains(aGenerateur))

                        if (aGenerateur.IdGroupe == axGr)
                        {
                            // Splits the group request by normalised share. For example, shares
                            // 0.25 and 0.75 with a total of 1 and a request of 8 kWh give 2 and 6
                            // kWh.
                            double fQNNCh_req_daug_gen_gr = (aGenerateur.Rat_Pngen_gr / m_Rat_Tot_Pngen_Ch_Tot[axGr]) * m_Q_req_BE_Ch[axGr];
                            aGenerateur.Run_Ch(fQNNCh_req_daug_gen_gr, m_Theta_Aval_Ch, 1);
                                  
                            m_Phi_Vc_Tot = m_Phi_Vc_Tot + aGenerateur.Phi_vc;
                            m_Qprelec_Tot = m_Qprelec_Tot + aGenerateur.Qprelec;
                            m_Q_rep_BE_Ch[axGr] = m_Q_rep_BE_Ch[axGr] + aGenerateur.Qrest;
                            // Called once per heat pump of the group, so the undersizing counter
                            // advances or resets on each call, not once per hour.
                            Sous_Dimensionnement_BE_Ch_Ecs(axGr, aGenerateur.Qrest);
                        }
                    }

                }

            }
        }

        private void Gestion_PAC_Boucle_Eau_Refroidissement()
        {
            // Clears only loop heat pumps from the shared cooling list at the start of each pass,
            // so the list reflects this hour.
            foreach (COMETH_Generateur_Sur_Boucle_Eau n in m_Generateur_Thermodynamique_BE_Collection) m_generateurs_en_froid.Remove(n);
            foreach (int axGr in m_List_Gr_Fr)
            {
                double fQ_nn_req_fr_gr_i = m_Q_req_fr[axGr];
                // Runs in a cooling-only season, or whenever the group has a positive cooling
                // request.
                if ((m_Saison_Generation.Aut_eff_gen_ch != 1 && m_Saison_Generation.Aut_eff_gen_fr == 1) || fQ_nn_req_fr_gr_i > 0)
                {
                    
                    
                    m_Q_req_BE_Fr[axGr] = fQ_nn_req_fr_gr_i + m_Q_rep_BE_Fr[axGr];
                    m_Q_rep_BE_Fr[axGr] = 0;

                    foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
                    {
                        if (aGenerateur.IdGroupe == axGr)
                        {
                            // Cooling share recomputed as Rdim*Pn_Gen_Fr over the group total,
                            // normalised by the summed shares, then applied to the request.
                            double fQNNFr_req_daug_gen_i = (((double)(aGenerateur.Data.Rdim * aGenerateur.Pn_Gen_Fr) / m_Pngen_tot_fr_gr[axGr]) / m_Rat_Tot_Pngen_Fr_Tot[axGr]) * m_Q_req_BE_Fr[axGr];
                            // Only a heat pump with a positive share is marked as cooling; heat
                            // pumps with a zero share stay free for the heating pass.
                            if (fQNNFr_req_daug_gen_i > 0) m_generateurs_en_froid.Add(aGenerateur);
                            aGenerateur.Run_Fr(fQNNFr_req_daug_gen_i, m_Theta_Aval_Fr, 1);
                            m_Phi_Vc_Tot = m_Phi_Vc_Tot + aGenerateur.Phi_vc;
                            m_Qprelec_Tot = m_Qprelec_Tot + aGenerateur.Qprelec;
                            m_Q_rep_BE_Fr[axGr] = m_Q_rep_BE_Fr[axGr] + aGenerateur.Qrest;
                            Sous_Dimensionnement_BE_Fr(axGr, aGenerateur.Qrest);
                        }
                    }
                }

            }
        }

        private void Bilan_Energetique_Boucle_Eau()
        {
            m_Phi_Rejet_totBE_ch = 0;
            m_Phi_Rejet_totBE_fr = 0;
            foreach (COMETH_Generateur_Sur_Boucle_Eau aGenerateur in m_Generateur_Thermodynamique_BE_Collection)
            {
                // A negative Phi_Rejet is heat drawn from the loop and a positive one is heat
                // rejected into it; they are summed separately.
                m_Phi_Rejet_totBE_ch += Math.Min(0, aGenerateur.Phi_Rejet);
                m_Phi_Rejet_totBE_fr += Math.Max(0, aGenerateur.Phi_Rejet);
            }
            // Example: rejections of -5 and +3 with R_eff_trBE 0.8 give a transfer of min(5,3)*0.8
            // = 2.4. The loop then needs 5-2.4 = 2.6 of heating and 3-2.4 = 0.6 of cooling.
            m_Q_transfert_BE = Math.Min(-m_Phi_Rejet_totBE_ch, m_Phi_Rejet_totBE_fr) * m_R_eff_trBE; //La boucle transfert en priorité avant de demander aux générateurs
            m_Q_sys_BE_Ch = -m_Phi_Rejet_totBE_ch - m_Q_transfert_BE;
            m_Q_sys_BE_Fr = m_Phi_Rejet_totBE_fr - m_Q_transfert_BE;
        }

        private void Gestion_Chauffage_Boucle_Eau()
        {
            if (m_Saison_Generation.Aut_eff_gen_ch == 1)
            {
                double fTheta_max_be = m_Source_Amont_Boucle_Eau.Theta_Max_Rech_BE;
                double fTheta_be = m_Source_Amont_Boucle_Eau.Theta_be;
                // The loop heating request adds m_Q_rep_Ch_h_1 to the net draw left after
                // transfer.
                double fQ_req = m_Q_sys_BE_Ch + m_Q_rep_Ch_h_1;
                double fQ_rest_gen_suiv = fQ_req;
                foreach (IMoteur_Generateur aGenerateur in m_Generateur_Chauffage_Boucle_Eau_Collection.OrderBy(n => (n.Data as IData_Service_Chauffage).Idpriorite_Ch))
                {
                    // The outlet temperature rises from Theta_be toward Theta_Max_Rech_BE in
                    // proportion to the total request over this generator's Pn_Gen_Ch, capped at
                    // the maximum. For example, Theta_be 15, max 30, request 5 and Pn 10 give
                    // 22.5.
                    double fTheta_aval_ch_pond = Math.Min(fTheta_max_be, fTheta_be + (fQ_req / (aGenerateur as IMoteur_Service_Chauffage).Pn_Gen_Ch) * (fTheta_max_be - fTheta_be));
                    (aGenerateur as IMoteur_Service_Chauffage).Run_Ch(fQ_rest_gen_suiv, fTheta_aval_ch_pond, 1);
                    m_Phi_Vc_Tot = m_Phi_Vc_Tot + aGenerateur.Phi_vc;
                    m_Qprelec_Tot = m_Qprelec_Tot + aGenerateur.Qprelec;
                    // Each generator in priority order receives what the previous one left. The
                    // last remainder becomes m_Q_rep_Ch.
                    fQ_rest_gen_suiv = aGenerateur.Qrest;
                }
                m_Q_rep_Ch = fQ_rest_gen_suiv;
            }
        }

        private void Gestion_Refroidissement_Boucle_Eau()
        {
            if (m_Saison_Generation.Aut_eff_gen_fr == 1)
            {
                if (m_Is_Tour_Fr)
                {
                    // In tower mode the whole loop cooling request, plus m_Q_rep_Fr_h_1, goes to
                    // the tower. Only its Phi_vc is added to the totals.
                    double fQ_req_fr = m_Q_sys_BE_Fr + m_Q_rep_Fr_h_1;

                    m_Tour_Refroidissement.Run_Fr(fQ_req_fr, 0, 1);
                    m_Phi_Vc_Tot = m_Phi_Vc_Tot + m_Tour_Refroidissement.Phi_vc;
                    m_Q_rep_Fr = m_Tour_Refroidissement.Qrest;
                }
                else
                {
                    double fTheta_min_be = m_Source_Amont_Boucle_Eau.Theta_Min_Fr_BE;
                    double fTheta_be = m_Source_Amont_Boucle_Eau.Theta_be;
                    double fQ_req_fr_tot = m_Q_sys_BE_Fr + m_Q_rep_Fr_h_1;
                    double fQ_rest_gen_suiv = fQ_req_fr_tot;

                    foreach (IMoteur_Generateur aGenerateur in m_Generateur_Refroidissement_Boucle_Eau_Collection.OrderBy(n => (n.Data as IData_Service_Refroidissement).Idpriorite_Fr))
                    {
                        // Mirror of the heating rule: the outlet temperature falls from Theta_be
                        // toward Theta_Min_Fr_BE, floored at the minimum. For example, Theta_be
                        // 30, min 20, request 5 and Pn 10 give 25.
                        double fTheta_aval_fr_pond = Math.Max(fTheta_min_be, fTheta_be + (fQ_req_fr_tot / (aGenerateur as IMoteur_Service_Refroidissement).Pn_Gen_Fr) * (fTheta_min_be - fTheta_be));
                        (aGenerateur as IMoteur_Service_Refroidissement).Run_Fr(fQ_rest_gen_suiv, fTheta_aval_fr_pond, 1);
                        m_Phi_Vc_Tot = m_Phi_Vc_Tot + aGenerateur.Phi_vc;
                        m_Qprelec_Tot = m_Qprelec_Tot + aGenerateur.Qprelec;
                        fQ_rest_gen_suiv = aGenerateur.Qrest;
                    }
                    m_Q_rep_Fr = fQ_rest_gen_suiv;
                }
            }
        }
        #endregion Fonctionnement des générateurs

        private void Sous_Dimensionnement_BE_Ch_Ecs(int index, double aQrep)
        {

            // Counts consecutive calls with unmet demand and returns to 0 on any call with none.
            if (aQrep > 0) Nbsousdim_Ch_BE[index] = Nbsousdim_Ch_h_1_BE[index] + 1;
            else Nbsousdim_Ch_BE[index] = 0;
            // More than 6 consecutive calls sets the short flag and more than 72 sets the long
            // flag. Neither flag is cleared here, so once set it stays set until Init.
            if (Nbsousdim_Ch_BE[index] > 6) Idsousdim_Court_Ch_BE[index] = true;
            if (Nbsousdim_Ch_BE[index] > 72) Idsousdim_Long_Ch_BE[index] = true;
            Nbsousdim_Ch_h_1_BE[index] = Nbsousdim_Ch_BE[index];
        }

        private void Sous_Dimensionnement_BE_Fr(int index, double aQrep)
        {
            // Same counting rule as the heating version, applied to the cooling counters of the
            // group.
            if (aQrep > 0) Nbsousdim_Fr_BE[index] = Nbsousdim_Fr_h_1_BE[index] + 1;
            else Nbsousdim_Fr_BE[index] = 0;
            if (Nbsousdim_Fr_BE[index] > 6) Idsousdim_Court_Fr_BE[index] = true;
            if (Nbsousdim_Fr_BE[index] > 72) Idsousdim_Long_Fr_BE[index] = true;
            Nbsousdim_Fr_h_1_BE[index] = Nbsousdim_Fr_BE[index];
        }

        private void Injecte_Data_Sortie(Object sender, EventArgs e)
        {
        }
        #endregion Methodes
    }
}
