/*
 * Prepares and runs the hourly apportioning of a generation system's demand and consumption among
 * the zone groups it serves, for heating, cooling and domestic hot water (ECS). Init binds
 * delegate fields to "with network" or "without network" variants, depending on whether each
 * primary distribution collection is empty, so the hourly steps can call them without testing
 * again. Init also picks the generator priority strategy and sets up the per-group dictionaries
 * and output lists. Each hour, Calcul_Energie_Total_Requise fills the totals that the
 * Calcul_Ratio_Besoins family divides by, and the resulting ratios then drive per-group requests,
 * consumption and electricity production, and the downstream temperatures.
 */
using System;
using System.Collections.Generic;
using G = RE2020.Extensions.Distribution_Groupe_Chaud.IMoteur_Distribution_Groupe_Chaud;
using Enumerable = System.Linq.Enumerable;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Dis.Distribution_Intergroupe_ECS;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    internal partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, RE2020.Extensions.EspaceTampon.IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        #region Public

        /// <summary>
        /// Must run once before any hourly step, because the hourly steps go through the delegates
        /// assigned here. Each service is handled on its own: a non-empty primary collection is
        /// initialised and gets the "Avec" or "Active" variants. An empty one gets the "Sans"
        /// variants, which do nothing. The per-group demand delegates
        /// (Calcul_Demande_energie_par_groupe_*) are assigned only in the non-empty branch;
        /// otherwise they keep whatever value they already had.
        /// </summary>
        public virtual void Init(COMETH_Batiment_Collection cometh_batiment_collection)
        {
            if (m_Dist_Primaire_ECS_Collection.Count != 0)
            {
                m_Dist_Primaire_ECS_Collection.Init();
                m_Calcul_Dist_Primaire_ECS = Run_Avec_Dist_Primaire_ECS;               
                m_Calcul_Ratio_Besoins_Ecs = Calcul_Ratio_Besoins_Avec_Ecs;
                Calcul_Demande_energie_par_groupe_Ecs = Calcul_Demande_energie_par_groupe_Ecs_Active;
            }
            else
            {
                m_Calcul_Dist_Primaire_ECS = Run_Sans_Dist_Primaire_ECS;               
                m_Calcul_Ratio_Besoins_Ecs = Calcul_Ratio_Besoins_Sans_Ecs;
            }

            if (m_Dist_Primaire_Chaud_Collection.Count != 0)
            {
                m_Dist_Primaire_Chaud_Collection.Init();
                m_Calcul_Dist_Primaire_Chaud = Run_Avec_Dist_Primaire_Chaud;
                Calcul_Demande_energie_par_groupe_Chaud = Calcul_Demande_energie_par_groupe_Avec_Chaud;
                m_Calcul_Ratio_Besoins_Chaud = Calcul_Ratio_Besoins_Avec_Chaud;
                // Read once at initialisation; the hydraulic heating temperature step returns this
                // value whenever a boost (relance) is flagged.
                m_Theta_Max_Ch_dp = m_Dist_Primaire_Chaud_Collection.Theta_Max_Ch;

                // Only the last primary heating distribution is consulted: a mixed primary type
                // selects the weighted equivalent-air temperature, and any other type selects the
                // hydraulic rules.
                if (m_Dist_Primaire_Chaud_Collection[m_Dist_Primaire_Chaud_Collection.Count - 1].Ges_Reg_Primaire_Chaud.Type_Prim == RE2020.Extensions.Enums.RT_Type_2nd.Fonctionnement_mixte)
                    m_Calcul_Temperatures_Fonctionnement_Generation_Chaud = Calcul_Temperatures_Fonctionnement_Generation_Fictif_Chaud;
                else
                    m_Calcul_Temperatures_Fonctionnement_Generation_Chaud = Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_Chaud;
            }
            else
            {
                m_Calcul_Dist_Primaire_Chaud = Run_Sans_Dist_Primaire_Chaud;               
                m_Calcul_Ratio_Besoins_Chaud = Calcul_Ratio_Besoins_Sans_Chaud;
                m_Calcul_Temperatures_Fonctionnement_Generation_Chaud = Calcul_Temperatures_Fonctionnement_Generation_Sans_Reseaux;
            }

            if (m_Dist_Primaire_Froid_Collection.Count != 0)
            {
                // If no building in the collection has Index equal to Id_Bat, this freshly
                // constructed building is the one handed to the cooling collection's Init.
                COMETH_Batiment l_batiment_ref = new COMETH_Batiment();
                foreach(COMETH_Batiment l in cometh_batiment_collection)
                {
                    if (l.Index == Id_Bat)
                    {
                        l_batiment_ref = l;
                        break;
                    }
                }


                m_Dist_Primaire_Froid_Collection.Init(l_batiment_ref);

                m_Calcul_Dist_Primaire_Froid = Run_Avec_Dist_Primaire_Froid;
                Calcul_Demande_energie_par_groupe_Froid = Calcul_Demande_energie_par_groupe_Froid_Active;
                m_Calcul_Ratio_Besoins_Froid = Calcul_Ratio_Besoins_Avec_Froid;
                m_Theta_Min_Fr_dp = m_Dist_Primaire_Froid_Collection.Theta_Min_Fr;
                
                if(m_Dist_Primaire_Froid_Collection[m_Dist_Primaire_Froid_Collection.Count - 1].Ges_Reg_Primaire_Froid.Type_Prim == RE2020.Extensions.Enums.RT_Type_2nd.Fonctionnement_mixte)
                    m_Calcul_Temperatures_Fonctionnement_Generation_Froid = Calcul_Temperatures_Fonctionnement_Generation_Fictif_Froid;
                else
                    m_Calcul_Temperatures_Fonctionnement_Generation_Froid = Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_Froid;
            }
            else
            {
                m_Calcul_Dist_Primaire_Froid = Run_Sans_Dist_Primaire_Froid;
                m_Calcul_Ratio_Besoins_Froid = Calcul_Ratio_Besoins_Sans_Froid;
                m_Calcul_Temperatures_Fonctionnement_Generation_Froid = Calcul_Temperatures_Fonctionnement_Generation_Sans_Reseaux;
            }

            // Runs after all distribution collections are initialised and before the priority
            // setup.
            m_Saison_Generation.Init();

            // priorité
            if(m_Type_Priorite == RE2020.Extensions.E_Type_Priorite.Puissance)
            {

                // Power priority: the ratios by nominal power are computed here once. For each
                // service, the strategy is the real one if that service has distributions, and
                // Gestion_Sans_Priorite_Sans_Generateur if it has none. The cascade and
                // alternating branches below follow the same pattern.
                Calcul_Ratio_Repartitions_Puissances_Nominales_Generateurs();
                m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Sans_Priorite_Fonctionnement_Generateur;

                if (m_Dist_Primaire_Chaud_Collection.Count != 0)               
                    m_Gestion_Sans_Priorite_Avec_Sans_Chauffage = Gestion_Sans_Priorite_Chauffage;               
                else               
                    m_Gestion_Sans_Priorite_Avec_Sans_Chauffage = Gestion_Sans_Priorite_Sans_Generateur; 


                if (m_Dist_Primaire_Froid_Collection.Count != 0)
                    m_Gestion_Sans_Priorite_Avec_Sans_Refroidissement = Gestion_Sans_Priorite_Refroidissement;
                else
                    m_Gestion_Sans_Priorite_Avec_Sans_Refroidissement = Gestion_Sans_Priorite_Sans_Generateur;


                if (m_Dist_Primaire_ECS_Collection.Count != 0)                
                    m_Gestion_Sans_Priorite_Avec_Sans_Ecs = Gestion_Sans_Priorite_Ecs;
                
                else
                    m_Gestion_Sans_Priorite_Avec_Sans_Ecs = Gestion_Sans_Priorite_Sans_Generateur;

            }
            else if (m_Type_Priorite == RE2020.Extensions.E_Type_Priorite.Cascade)
            {
                // Cascade: the priority sort runs after Tri_Generateur_Ch_Fr_Ecs, so generators
                // are first split by service and then ordered within each service.
                Tri_Generateur_Ch_Fr_Ecs();
                Tri_Generateurs_Selon_Priorite();
                m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Cascade_Fonctionnement_Generateur;

                if (m_Dist_Primaire_Chaud_Collection.Count != 0)               
                    m_Gestion_Cascade_Avec_Sans_Chauffage = Gestion_Cascade_Chauffage;              
                else               
                    m_Gestion_Cascade_Avec_Sans_Chauffage = Gestion_Sans_Priorite_Sans_Generateur; 


                if (m_Dist_Primaire_Froid_Collection.Count != 0)
                    m_Gestion_Cascade_Avec_Sans_Refroidissement = Gestion_Cascade_Refroidissement;
                else
                    m_Gestion_Cascade_Avec_Sans_Refroidissement = Gestion_Sans_Priorite_Sans_Generateur;


                if (m_Dist_Primaire_ECS_Collection.Count != 0)                
                    m_Gestion_Cascade_Avec_Sans_Ecs = Gestion_Cascade_Ecs;
                else
                    m_Gestion_Cascade_Avec_Sans_Ecs = Gestion_Sans_Priorite_Sans_Generateur;

            }
            else if(m_Type_Priorite == RE2020.Extensions.E_Type_Priorite.Alternee)
            {
                // Alternating mode looks only at the last generator, so the generator collection
                // must be non-empty here. If that generator is neither heating+ECS nor
                // heating+cooling, the mono-poste strategies are used. If it is heating+ECS, the
                // combined heating-and-ECS strategy is used. The only case left, heating+cooling,
                // reaches the final else and throws. If m_Type_Priorite matches none of the three
                // modes, no priority strategy is assigned in Init.
                if(m_Generateur_Collection[m_Generateur_Collection.Count - 1].Id_Fou_Gen != RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage_ECS
                    &&
                    m_Generateur_Collection[m_Generateur_Collection.Count - 1].Id_Fou_Gen != RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement
                    )
                {
                    Tri_Generateur_Ch_Fr_Ecs();
                    Tri_Generateurs_Selon_Puissances_Nominales();
                    m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Alterne_Fonctionnement_Generateur_Mono_Poste;
                    if (m_Dist_Primaire_Chaud_Collection.Count != 0)
                        m_Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste = Gestion_Alterne_Chauffage_Mono_Poste;
                    else
                        m_Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste = Gestion_Sans_Priorite_Sans_Generateur;


                    if (m_Dist_Primaire_Froid_Collection.Count != 0)
                        m_Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste = Gestion_Alterne_Refroidissement_Mono_Poste;
                    else
                        m_Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste = Gestion_Sans_Priorite_Sans_Generateur;


                    if (m_Dist_Primaire_ECS_Collection.Count != 0)
                        m_Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste = Gestion_Alterne_Ecs_Mono_Poste;
                    else
                        m_Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste = Gestion_Sans_Priorite_Sans_Generateur;

                }
                else if (m_Generateur_Collection[m_Generateur_Collection.Count - 1].Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage_ECS)
                {
                    Tri_Generateur_Ch_Ecs();
                    Tri_Generateurs_Ch_Ecs_Selon_Puissances_Nominales();
                    m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Alterne_Fonctionnement_Generateur_Chauffage_Et_ECS;
                }
                else if (m_Generateur_Collection[m_Generateur_Collection.Count - 1].Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Refroidissement_ECS)
                {
                    Tri_Generateur_MultiPoste_Ch_Fr_Ecs();
                    Tri_Generateurs_Ch_Ecs_Selon_Puissances_Nominales();
                    m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Alterne_Fonctionnement_Generateur_Chauffage_Et_ECS;

                    Tri_Generateurs_Fr_Ecs_Selon_Puissances_Nominales();
                    m_Gestion_Priorite_Fonctionnement_Generateur = Gestion_Alterne_Fonctionnement_Generateur_Refroidissement_Et_ECS;
                }
                else
                    throw new NotSupportedException("La gestion régulation altérnée n'accepte pas de générateurs multiposte chauffage/refroidissement.");
            }

            // Runs before the loops below, which read m_Rat_Surf_Dess_Ch and m_Rat_Surf_Dess_Ecs.
            Calcul_Ratio_Repartition_Surfaciques();

            // Part de chaque groupe dans les pertes de la génération : sa part de la surface desservie en chauffage, à défaut en ECS
            foreach (int lGr in m_List_Gr) m_Rat_Surf_Gen[lGr] = 0.0;
            // Each group's share is the sum, over the heating distributions that list it, of that
            // distribution's surface share times the group's surface share within it. Example: two
            // distributions with shares 0.6 and 0.4, and group 1 holding half of each: 0.6×0.5 +
            // 0.4×0.5 = 0.5. The reset just above keeps the += from adding to an older value.
            foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud lDist in m_Dist_Primaire_Chaud_Collection)
                foreach (int lGr in lDist.List_Gr) m_Rat_Surf_Gen[lGr] += m_Rat_Surf_Dess_Ch[lDist.Index] * ((RE2020.Extensions.Distribution_Intergroupe.IMoteur_Gestion_Regulation_Intergroupe)lDist.Ges_Reg_Primaire_Chaud).Rat_Surf_Gr[lGr];
            // The ECS surface shares are used only when no heating distribution exists; otherwise
            // ECS contributes nothing to these shares.
            if (m_Dist_Primaire_Chaud_Collection.Count == 0)
                foreach (RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS lDist in m_Dist_Primaire_ECS_Collection)
                    foreach (KeyValuePair<int, double> lGr in lDist.Rat_Surf_Gr_Ecs) m_Rat_Surf_Gen[lGr.Key] += m_Rat_Surf_Dess_Ecs[lDist.Index] * lGr.Value;

            // Each group's request is set to zero and gets a new consumption matrix, and the group
            // is recorded in the output lists. A group that appears in several service lists keeps
            // the matrix created last, since each loop overwrites the same key.
            foreach (int set in m_List_Gr_Ch)
            {
                m_Q_req_ch[set] = 0.0;
                m_Q_Cef_gr[set] = new COMETH_Matrice_Consommation();
                m_Data_Sortie_Gestion_Regulation_Generation.O_List_Gr_Ch.Add(set);
            }
            foreach (int sep in m_List_Gr_ECS)
            {
                m_Q_req_ecs[sep] = 0.0;
                m_Q_Cef_gr[sep] = new COMETH_Matrice_Consommation();
                m_Data_Sortie_Gestion_Regulation_Generation.O_List_Gr_ECS.Add(sep);
            }
            foreach (int seq in m_List_Gr_Fr)
            {
                m_Q_req_fr[seq] = 0.0;
                m_Q_Cef_gr[seq] = new COMETH_Matrice_Consommation();
                m_Data_Sortie_Gestion_Regulation_Generation.O_List_Gr_Fr.Add(seq);
            }


            // Builds the union of heating groups and ECS groups: heating groups first, then ECS
            // groups not already present. Example: heating {1,2} and ECS {2,3} give {1,2,3}. The
            // output list receives the same entries in the same order.
            foreach (int set in m_List_Gr_Ch)
            {
                m_List_Gr_Ch_Ecs.Add(set);
                m_Data_Sortie_Gestion_Regulation_Generation.O_List_Gr_Ch_Ecs.Add(set);

            }


            foreach (int ser in m_List_Gr_ECS)
            {
                if (!m_List_Gr_Ch_Ecs.Contains(ser))
                {
                    m_List_Gr_Ch_Ecs.Add(ser);
                    m_Data_Sortie_Gestion_Regulation_Generation.O_List_Gr_Ch_Ecs.Add(ser);
                }

            }
        
        }

        /// <summary>
        /// Sums the primary flows of each service. Each _SR total is the current hour's demand
        /// alone; each _AR total also adds the amount carried over from the previous hour
        /// (m_Q_rep_*_h_1). The cooling sum is negated. Example: cooling flows of -5 and -3 give
        /// _SR = 8, and with a carry-over of 1, _AR = 9. The ratio methods divide by these _SR
        /// totals, so this method must run before them each hour.
        /// </summary>
        protected virtual void Calcul_Energie_Total_Requise()
        {
            double Q_Netat_Gen = 0.0;
            double Q_Netnt_Gen = 0.0;
            foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
            {
                Q_Netat_Gen += m_Dist_Primaire_Chaud.Phi_Sys_Prim;
            }
            m_Q_req_Ch_Tot_AR = Q_Netat_Gen + m_Q_rep_Ch_h_1;
            m_Q_req_Ch_Tot_SR = Q_Netat_Gen;
            foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
            {
                Q_Netnt_Gen += m_Dist_Primaire_Froid.Phi_Sys_Prim;
            }
            m_Q_req_Fr_Tot_AR = - Q_Netnt_Gen + m_Q_rep_Fr_h_1;
            m_Q_req_Fr_Tot_SR = -Q_Netnt_Gen;
            m_Q_req_Ecs_Tot_SR = m_Dist_Primaire_ECS_Collection.Qw_prim;
            m_Q_req_Ecs_Tot_AR = m_Dist_Primaire_ECS_Collection.Qw_prim + m_Q_rep_Ecs_h_1;

        }
        #endregion


        // -------------------------------------------------------------------------------------------
        // Calcul_Demande_energie_par_groupe
        #region Calcul_Demande_energie_par_groupe
        internal void Calcul_Demande_energie_par_groupe_Avec_Chaud()
        {
            // For each heating group, the generation-wide heating line is first added into the
            // group's matrix, and that line is then scaled by the group's demand share; the add
            // must come before the multiply. If the line starts at zero, a share of 0.25 of 100
            // gives 25. The group requests are then broadcast.
            foreach (int i in m_List_Gr_Ch)
            {
                m_Q_Cef_Gen.AddLineTo(RE2020.Extensions.E_Fonction_Generateur.Chaud, m_Q_Cef_gr[i]);
                m_Q_Cef_gr[i].Multiply_Line(RE2020.Extensions.E_Fonction_Generateur.Chaud, m_Rat_Bes_gr_Ch[i]);
            }
            Broadcast_Qreq_Ch(m_Q_req_ch);
        }

        /// <summary>
        /// Same steps as Calcul_Demande_energie_par_groupe_Avec_Chaud.
        /// </summary>
        internal void Calcul_Demande_energie_par_groupe_Avec_Chaud_Mixte()
        {
            foreach (int i in m_List_Gr_Ch)
            {
                m_Q_Cef_Gen.AddLineTo(RE2020.Extensions.E_Fonction_Generateur.Chaud, m_Q_Cef_gr[i]);
                m_Q_Cef_gr[i].Multiply_Line(RE2020.Extensions.E_Fonction_Generateur.Chaud, m_Rat_Bes_gr_Ch[i]);
            }
            Broadcast_Qreq_Ch(m_Q_req_ch);
        }

        /// <summary>
        /// Cooling counterpart: it uses m_Rat_Bes_gr_Fr as the share and broadcasts the cooling
        /// requests.
        /// </summary>
        internal void Calcul_Demande_energie_par_groupe_Froid_Active()
        {
            foreach(int i in m_List_Gr_Fr)
            {
                m_Q_Cef_Gen.AddLineTo(RE2020.Extensions.E_Fonction_Generateur.Froid, m_Q_Cef_gr[i]);
                m_Q_Cef_gr[i].Multiply_Line(RE2020.Extensions.E_Fonction_Generateur.Froid, m_Rat_Bes_gr_Fr[i]);
            }
            Broadcast_Qreq_Fr(m_Q_req_fr);
        }

        /// <summary>
        /// ECS counterpart, using m_Rat_Bes_gr_Ecs; no broadcast follows.
        /// </summary>
        internal void Calcul_Demande_energie_par_groupe_Ecs_Active()
        {
            foreach (int i in m_List_Gr_ECS)
            {
                m_Q_Cef_Gen.AddLineTo(RE2020.Extensions.E_Fonction_Generateur.ECS, m_Q_Cef_gr[i]);
                m_Q_Cef_gr[i].Multiply_Line(RE2020.Extensions.E_Fonction_Generateur.ECS, m_Rat_Bes_gr_Ecs[i]);
            }
        }
        /// <summary>
        /// Splits the total electricity production m_Qprelec_Tot among the heating/ECS groups by
        /// their combined share. Example: a total of 10 with shares 0.7 and 0.3 gives 7 and 3. If
        /// no combined shares exist yet, every group gets 0. The broadcast is sent only when at
        /// least one group entry exists.
        /// </summary>
        internal void Calcul_Production_Electricité_par_groupe()
        {
            foreach(int i in m_List_Gr_Ch_Ecs)
            {
                if(m_Rat_Bes_gr_Ch_Ecs.Count > 0)
                {
                    m_Q_prelec_gr[i] = m_Qprelec_Tot * m_Rat_Bes_gr_Ch_Ecs[i];
                }
                else
                {
                    m_Q_prelec_gr[i] = 0.0;
                }
            }
            if(m_Q_prelec_gr.Count > 0) Broadcast_Qprelec_Groupes(m_Q_prelec_gr) ;
        }
        /// <summary>
        /// Empty body: a delegate pointing at this method or one of the two below does nothing when
        /// invoked.
        /// </summary>
        internal void Calcul_Demande_energie_par_groupe_chaud_Inactive()
        {
        }

        internal void Calcul_Demande_energie_par_groupe_froid_Inactive()
        {
        }

        internal void Calcul_Demande_energie_par_groupe_ecs_Inactive()
        {
        }
        #endregion



        // -------------------------------------------------------------------------------------------
        // Calcul_Ratio_Besoins
        #region Calcul_Ratio_Besoins

        protected void Calcul_Ratio_Besoins()
        {
            // The three service delegates fill the per-group shares and requests that
            // Calcul_Ratio_Besoin_Chaud_Ecs reads, so it has to run last.
            m_Calcul_Ratio_Besoins_Chaud();
            m_Calcul_Ratio_Besoins_Froid();
            m_Calcul_Ratio_Besoins_Ecs();
            Calcul_Ratio_Besoin_Chaud_Ecs();
        }

        private void Calcul_Ratio_Besoin_Chaud_Ecs()
        {
            // When there is combined heating+ECS demand, each group's share is its own heating
            // plus ECS request over the combined total. A group missing from either dictionary
            // counts as 0. Example: 6 + 2 over 10 + 10 gives 0.4.
            if (m_Q_req_Ch_Tot_SR + m_Q_req_Ecs_Tot_SR > 0.0)
            {
                foreach (int i in m_List_Gr_Ch_Ecs)
                {
                    m_Rat_Bes_gr_Ch_Ecs[i] = ((m_Q_req_ch.ContainsKey(i) ? m_Q_req_ch[i] : 0.0) + (m_Q_req_ecs.ContainsKey(i) ? m_Q_req_ecs[i] : 0.0)) / (m_Q_req_Ch_Tot_SR + m_Q_req_Ecs_Tot_SR);
                }
            }
            else
            {
                // With no demand, the shares fall back to surfaces. The fallback sums each heating
                // distribution's Adess times the group's heating share, adds each ECS
                // distribution's Adess_e times the group's ECS share, and divides the result by
                // m_A_dess_Ch_ECS.
                foreach (int i in m_List_Gr_Ch_Ecs)
                {
                    double mt_q_ch = 0, m_t_q_ecs = 0.0;
                    foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
                        mt_q_ch += m_Dist_Primaire_Chaud.Ges_Reg_Primaire_Chaud.Adess * (m_Rat_Bes_gr_Ch.ContainsKey(i) ? m_Rat_Bes_gr_Ch[i] : 0.0);

                    foreach (RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS m_Dist_Primaire_ECS in m_Dist_Primaire_ECS_Collection)
                        m_t_q_ecs += m_Dist_Primaire_ECS.Adess_e * (m_Rat_Bes_gr_Ecs.ContainsKey(i) ? m_Rat_Bes_gr_Ecs[i] : 0.0);
                    
                    m_Rat_Bes_gr_Ch_Ecs[i] = (mt_q_ch + m_t_q_ecs) / m_A_dess_Ch_ECS;
                }
            }
        }

        /// <summary>
        /// First, each distribution's share of the demand is its primary flow over the total. If
        /// the total is not positive, its surface share is used instead, so the ratios stay defined
        /// in hours without demand. Next, each group's share is accumulated from the distributions
        /// that serve it. Example: distributions A and B with flows 30 and 70 give shares 0.3 and
        /// 0.7. A group holding half of A gets 0.15, and a group holding the other half of A plus
        /// all of B gets 0.85. Their requests are 15 and 85.
        /// </summary>
        private void Calcul_Ratio_Besoins_Avec_Chaud()
        {
           
            if (m_Q_req_Ch_Tot_SR > 0.0)
            {
                foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
                    m_Rat_Bes_Gen_Ch[m_Dist_Primaire_Chaud.Index] = m_Dist_Primaire_Chaud.Phi_Sys_Prim / m_Q_req_Ch_Tot_SR;               
            }
            else
            {
                foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
                    m_Rat_Bes_Gen_Ch[m_Dist_Primaire_Chaud.Index] = m_Rat_Surf_Dess_Ch[m_Dist_Primaire_Chaud.Index];
            }

            // The reset is required because the accumulation below uses +=, and it would otherwise
            // add onto the previous hour's values.
            foreach (int key in m_List_Gr_Ch)            
               m_Rat_Bes_gr_Ch[key] = 0.0;
            
            foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
            {
                foreach (KeyValuePair<int, double> key in m_Dist_Primaire_Chaud.Ges_Reg_Primaire_Chaud.Rat_Bes_Gr)              
                    m_Rat_Bes_gr_Ch[key.Key] += key.Value * m_Rat_Bes_Gen_Ch[m_Dist_Primaire_Chaud.Index];
            }

            // When the total is zero, the requests come out as zero even though the surface-based
            // shares stay in place for the other users of m_Rat_Bes_gr_Ch.
            foreach (int key in m_List_Gr_Ch)            
                m_Q_req_ch[key] = m_Q_req_Ch_Tot_SR * m_Rat_Bes_gr_Ch[key];
            
        }

        /// <summary>
        /// Cooling counterpart. The flow is negated to match the negated total, so the shares come
        /// out positive. Example: flows of -30 and -70 with a total of 100 give 0.3 and 0.7.
        /// </summary>
        private void Calcul_Ratio_Besoins_Avec_Froid()
        {
            if (m_Q_req_Fr_Tot_SR > 0.0)
            {
                foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
                    m_Rat_Bes_Gen_Fr[m_Dist_Primaire_Froid.Index] = -m_Dist_Primaire_Froid.Phi_Sys_Prim / m_Q_req_Fr_Tot_SR;
            }
            else
            {
                foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
                    m_Rat_Bes_Gen_Fr[m_Dist_Primaire_Froid.Index] = m_Rat_Surf_Dess_Fr[m_Dist_Primaire_Froid.Index];
            }

            foreach (int key in m_List_Gr_Fr)
                m_Rat_Bes_gr_Fr[key] = 0.0;
            
            foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
            {
                foreach (KeyValuePair<int, double> key in m_Dist_Primaire_Froid.Ges_Reg_Primaire_Froid.Rat_Bes_Gr)                
                    m_Rat_Bes_gr_Fr[key.Key] += key.Value * m_Rat_Bes_Gen_Fr[m_Dist_Primaire_Froid.Index];
                
            }

            foreach (int key in m_List_Gr_Fr)
                m_Q_req_fr[key] = m_Q_req_Fr_Tot_SR * m_Rat_Bes_gr_Fr[key];
        }

        /// <summary>
        /// ECS counterpart. It divides each distribution's Phi_Sys_Prim_Ecs by the collection total
        /// Qw_prim and spreads the result through each distribution's Rat_Bes_Gr_Ecs.
        /// </summary>
        private void Calcul_Ratio_Besoins_Avec_Ecs()
        {

            if (m_Q_req_Ecs_Tot_SR > 0.0)
            {
                foreach (RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS m_Dist_Primaire_ECS in m_Dist_Primaire_ECS_Collection)
                    m_Rat_Bes_Gen_Ecs[m_Dist_Primaire_ECS.Index] = m_Dist_Primaire_ECS.Phi_Sys_Prim_Ecs / m_Q_req_Ecs_Tot_SR;
            }
            else
            {
                foreach (RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS m_Dist_Primaire_ECS in m_Dist_Primaire_ECS_Collection)
                    m_Rat_Bes_Gen_Ecs[m_Dist_Primaire_ECS.Index] = m_Rat_Surf_Dess_Ecs[m_Dist_Primaire_ECS.Index];
            }

            foreach (int key in m_List_Gr_ECS)
                m_Rat_Bes_gr_Ecs[key] = 0.0;
            
            foreach (RE2020.Extensions.Distribution_Intergroupe_ECS.IMoteur_Distribution_Intergroupe_ECS m_Dist_Primaire_ECS in m_Dist_Primaire_ECS_Collection)
            {
                foreach (KeyValuePair<int, double> key in m_Dist_Primaire_ECS.Rat_Bes_Gr_Ecs)                
                    m_Rat_Bes_gr_Ecs[key.Key] += key.Value * m_Rat_Bes_Gen_Ecs[m_Dist_Primaire_ECS.Index];
                
            }

            foreach (int key in m_List_Gr_ECS)
                m_Q_req_ecs[key] = m_Q_req_Ecs_Tot_SR * m_Rat_Bes_gr_Ecs[key];
            
        }

        private void Calcul_Ratio_Besoins_Avec_Chaud_Ecs()
        {
        }

        /// <summary>
        /// Bound by Init when there are no heating distributions, so the heating shares and
        /// requests are left as Init set them. The two methods below play the same role for cooling
        /// and ECS.
        /// </summary>
        private void Calcul_Ratio_Besoins_Sans_Chaud()
        {
        }

        private void Calcul_Ratio_Besoins_Sans_Froid()
        {
        }

        private void Calcul_Ratio_Besoins_Sans_Ecs()
        {
        }
        #endregion


        // -------------------------------------------------------------------------------------------
        // Cacul_Indicateur_Relance
        #region Cacul_Indicateur_Relance
        protected void Indicateur_Relance_Ch()
        {
            // The flag is cleared first so a boost from a previous hour does not persist. It
            // becomes true as soon as any secondary heating distribution under any primary
            // distribution reports Irelance, and the search stops at that first hit.
            m_Irelance_Ch = false;
            foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
            {
                foreach (G m_Dist_Secondaire_Chaud in m_Dist_Primaire_Chaud.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                {
                    if (m_Dist_Secondaire_Chaud.Gestion_Regulation_Chaud.Irelance)
                    {
                        m_Irelance_Ch = true;
                        return;
                    }
                }
            }
        }

        protected void Indicateur_Relance_Fr()
        {
            // For cooling, the flag is read from the primary distributions' own controllers, not
            // from secondary distributions.
            m_Irelance_Fr = false;
            foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
            {
                if (m_Dist_Primaire_Froid.Ges_Reg_Primaire_Froid.Irelance)
                {
                    m_Irelance_Fr = true;
                    return;
                }
            }
        }

        #endregion


        // -------------------------------------------------------------------------------------------
        // Cacul_Theta_Ambiante       
        protected void Calcul_Theta_Ambiante()
        {
            // Copies the single ambient temperature onto every generator; this has to happen
            // before the generators compute with it.
            foreach(RE2020.Extensions.IMoteur_Generateur m_Generateur in m_Generateur_Collection)
            {
                m_Generateur.Theta_amb = mAmbiance.Theta_amb;
            }
        }


        protected void Calcul_Temp_Amont()
        {
            // Asks each upstream source to update its temperature.
            foreach (RE2020.Extensions.IMoteur_Source_Amont m_Source_Amont in m_Source_Amont_Collection)
                m_Source_Amont.Run_Temp_Amont();

        }


        protected void Calcul_Aux_Amont()
        {
            // Only upstream sources of the concrete COMETH_Source_Amont type are processed; all
            // others are skipped. Each call receives the seasonal heating and cooling
            // authorisations, the ECS collection's Id_encl_e and m_generateurs_en_froid.
            foreach (RE2020.Extensions.IMoteur_Source_Amont m_Source_Amont in m_Source_Amont_Collection)
            {
                // The service row for each connected generator is chosen in this order: ECS if
                // Id_Fou_Gen is ECS, otherwise FROID if the generator implements the cooling
                // service interface, otherwise CHAUFFAGE. Waux_Am is always added on the
                // electricity row, and connected generators of type
                // COMETH_Interaction_Source_Amont are left out.
                if (!(m_Source_Amont is COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont)) continue;
                ((COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont)m_Source_Amont).Run_Conso_Aux(m_Saison_Generation.Aut_eff_gen_ch, m_Saison_Generation.Aut_eff_gen_fr, m_Dist_Primaire_ECS_Collection.Id_encl_e, m_generateurs_en_froid);
                // Les consommations des générateurs sont déjà sommées dans la génération : la part des auxiliaires amont que Run_Conso_Aux leur ajoute y est ajoutée sous le même service
                foreach (RE2020.Extensions.IMoteur_Generateur_Thermodynamique lGen in m_Source_Amont.Generateurs_Thermodynamiques_connectes)
                    if (!(lGen is COMETH_Interaction_Source_Amont))
                        m_Q_Cef_Gen[lGen.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.ECS ? RE2020.Extensions.E_Fonction_Generateur.ECS : lGen is RE2020.Extensions.IMoteur_Service_Refroidissement ? RE2020.Extensions.E_Fonction_Generateur.FROID : RE2020.Extensions.E_Fonction_Generateur.CHAUFFAGE, RE2020.Extensions.E_Id_En_Gen.Ele] += lGen.Waux_Am;
            }
        }


        // -------------------------------------------------------------------------------------------
        // Calcul_Temperatures_Fonctionnement_Generation
        #region Calcul_Temperatures_Fonctionnement_Generation

        /// <summary>
        /// Réseau primaire fictif : température aval pondérée par les besoins des températures d'air équivalentes
        /// </summary>
        private void Calcul_Temperatures_Fonctionnement_Generation_Fictif_Chaud()
        {
            // Reads the shares from Calcul_Ratio_Besoins_Avec_Chaud, so it must run after that
            // step in the same hour. Example: shares 0.3 and 0.7 with temperatures 40 and 30 give
            // 0.3×40 + 0.7×30 = 33. The reset is needed because of the +=.
            m_Theta_Aval_Ch = 0.0;
            foreach (RE2020.Extensions.Distribution_Intergroupe_Chaud.IMoteur_Distribution_Intergroupe_Chaud m_Dist_Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
                m_Theta_Aval_Ch += m_Rat_Bes_Gen_Ch[m_Dist_Primaire_Chaud.Index] * m_Dist_Primaire_Chaud.Ges_Reg_Primaire_Chaud.Theta_air_aval_eq;
        }

        private void Calcul_Temperatures_Fonctionnement_Generation_Fictif_Froid()
        {
            // Same weighting for cooling, using the cooling shares and each cooling controller's
            // Theta_air_aval_eq.
            m_Theta_Aval_Fr = 0.0;
            foreach (COMETH_Distribution_Intergroupe_Froid m_Dist_Primaire_Froid in m_Dist_Primaire_Froid_Collection)
                m_Theta_Aval_Fr += m_Rat_Bes_Gen_Fr[m_Dist_Primaire_Froid.Index] * m_Dist_Primaire_Froid.Ges_Reg_Primaire_Froid.Theta_air_aval_eq;
        }

        /// <summary>
        /// Réseau primaire hydraulique : température aval selon le type de gestion, la relance et le report de l'heure précédente
        /// </summary>
        private void Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_Chaud()
        {
            // The cases are checked in order, and the first one that holds wins.
            // Variation-of-setpoint management uses m_Theta_Wm_Ch. A boost uses the maximum
            // captured at Init. No demand with a positive carry-over keeps the previous hour's
            // value. Any other case uses the collection's highest mean temperature.
            if (m_Type_Gest_Ch == RE2020.Extensions.E_Type_Gestion_Chaud.Variation_Consigne)
                m_Theta_Aval_Ch = m_Theta_Wm_Ch;
            else if (m_Irelance_Ch)
                m_Theta_Aval_Ch = m_Theta_Max_Ch_dp;
            else if (m_Q_req_Ch_Tot_SR == 0 && m_Q_rep_Ch_h_1 > 0)
                m_Theta_Aval_Ch = m_Theta_Aval_Ch_h_1;
            else
                m_Theta_Aval_Ch = m_Dist_Primaire_Chaud_Collection.Max_Theta_moy;

            // Stored so the "no demand but carry-over" case of the next hour can reuse this value.
            m_Theta_Aval_Ch_h_1 = m_Theta_Aval_Ch;
        }

        private void Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_Froid()
        {
            // Same order as for heating, but without the setpoint-variation case: a boost gives
            // the minimum captured at Init, and the normal case uses the collection's lowest mean
            // temperature.
            if (m_Irelance_Fr)
                m_Theta_Aval_Fr = m_Theta_Min_Fr_dp;
            else if (m_Q_req_Fr_Tot_SR == 0 && m_Q_rep_Fr_h_1 > 0)
                m_Theta_Aval_Fr = m_Theta_Aval_Fr_h_1;
            else
                m_Theta_Aval_Fr = m_Dist_Primaire_Froid_Collection.Min_Theta_moy;

            // Kept for the next hour's carry-over case.
            m_Theta_Aval_Fr_h_1 = m_Theta_Aval_Fr;
        }

        /// <summary>
        /// Température aval ECS et variables de la distribution ECS primaire transmises aux ballons de stockage
        /// </summary>
        protected void Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_ECS()
        {
            // The downstream ECS temperature is set in every case. The departure, return, loop
            // flow, volume and loop reheat values are refreshed only when ECS distributions exist;
            // otherwise they keep their earlier values.
            m_Theta_Aval_Ecs = m_Theta_Wm_Ecs;

            if (m_Dist_Primaire_ECS_Collection.Count != 0)
            {
                m_Theta_Depart_Ecs = m_Dist_Primaire_ECS_Collection.T_depart;
                m_Theta_Retour_Ecs = m_Dist_Primaire_ECS_Collection.T_retour;
                m_qv_boucle_e = m_Dist_Primaire_ECS_Collection.qv_boucle_e;
                m_V_ef_ECS = m_Dist_Primaire_ECS_Collection.V_ef_ECS;
                m_Qw_rechauboucle = m_Dist_Primaire_ECS_Collection.Qw_rechauboucle;
            }
        }

        /// <summary>
        /// Bound when a service has no primary network, so that service's downstream temperature is
        /// left unchanged.
        /// </summary>
        private void Calcul_Temperatures_Fonctionnement_Generation_Sans_Reseaux()
        {
            //Rien
        }
        #endregion
    }
}
