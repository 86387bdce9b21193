/*
 * Runs the hourly generation management for heating, cooling and domestic hot water (ECS). Run
 * computes distributions, demands and temperatures, then dispatches demand to the generators
 * through delegate-selected strategies: cascade, no-priority split, alternating single-service, or
 * alternating combined service. Every strategy goes through the per-service
 * Fonctionnement_Generateur_* helpers or equivalent inline code. These divide demand by the
 * generator's assembly count, run it, scale consumption back, and add Phi_vc and Qprelec to the
 * shared hourly totals. Uncovered demand ends in m_Q_rep_Ch, m_Q_rep_Fr and m_Q_rep_Ecs. These
 * feed the undersizing counters and the broadcasts. Injecte_Data_Sortie copies the hour's state to
 * the output structures at end of hour.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using System.Linq;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        /// <summary>
        /// Signature of Broadcast_Cef, raised in Repartition_Conso with the consumption matrix of
        /// each group id from m_List_Gr.
        /// </summary>
        internal delegate void Broadcast_Matrice_Conso(Dictionary<int, COMETH_Matrice_Consommation> aQ_cef);
        /// <summary>
        /// Signature shared by the Broadcast_Qreq_Ch and Broadcast_Qreq_Fr events, each carrying
        /// one demand value per integer key.
        /// </summary>
        internal delegate void Broadcast_Qreq(Dictionary<int, Double> aQreq);
        /// <summary>
        /// Signature of the Broadcast_Qprelec_Groupes event, one value per integer key.
        /// </summary>
        internal delegate void Broadcast_Qprelec(Dictionary<int, Double> aQprelec);
        /// <summary>
        /// Signature of Broadcast_Qrep, raised at the end of Repartition_Conso with the uncovered
        /// heating and cooling demands of the hour.
        /// </summary>
        internal delegate void Broadcast_Qrep_Ch_Fr(Double aQrep_Ch, Double aQrep_Fr);

        #region Méthodes

        #region Générateurs bouclés dédiés Chauffage/ECS ou Froid/ECS en Alterné

        /// <summary>
        /// Dispatches to generators that serve both heating and ECS in alternation, walking
        /// m_List_Pos_Gen_Ch_Ecs in order. Each engaged generator first serves the remaining ECS
        /// demand over the whole step, then heating over the time fraction left. What it leaves
        /// uncovered in each service becomes the demand of the next generator. The final remainders
        /// go to m_Q_rep_Ch and m_Q_rep_Ecs.
        /// </summary>
        private void Gestion_Alterne_Fonctionnement_Generateur_Chauffage_Et_ECS()
        {
            int lIndice_Gr = 0;
            double lQ_req_Ch = 0;
            double lQrest_Ch = 0;
            double lqrest = 0;
            double lQ_req_Tot_Loc = 0;
            double lQrest_Ecs = 0;
            double lratio = 0;
            double lRat_uti = 1;

            // ECS demand is tracked in two locals: lQ_req_Tot_Loc is what the next generator must
            // cover, lQrest_Ecs the last remainder recorded.
            lQ_req_Tot_Loc = m_Q_req_Ecs_Tot_AR;
            lQrest_Ecs = m_Q_req_Ecs_Tot_AR;

            lQ_req_Ch = m_Q_req_Ch_Tot_AR;
            lQrest_Ch = m_Q_req_Ch_Tot_AR;

            // The loop also runs outside the heating season when Id_encl_e is 1, so ECS can still
            // be produced. If neither holds, m_Q_rep_Ch and m_Q_rep_Ecs keep their earlier values.
            if (m_Saison_Generation.Aut_eff_gen_ch == 1 || m_Dist_Primaire_ECS_Collection.Id_encl_e == 1)
            {
                //Boucle sur les groupes de générateurs
                foreach (int lPos_Gen in m_List_Pos_Gen_Ch_Ecs)
                {
                    IMoteur_Generateur lGen = m_Generateur_Collection[lPos_Gen];

                    #region Nombre de Basculement de générateur mono service en Chauffage

                    //premier cas :  on est en dessous de la puissance seuil d'un générateur bi-service en Chauffage
                    if ((lQ_req_Ch + lQ_req_Tot_Loc) < lGen.Data.Rdim * m_Pngen_Ch_Ecs[lIndice_Gr + 1])
                    {
                        // Clamped at 0; once the counter reaches 0 the generator is skipped until
                        // demand crosses the threshold again.
                        m_Nb_Basculements_Generateurs[lGen] = Math.Max(0, m_Nb_Basculements_Generateurs[lGen] - 1);
                    }
                    //deuxieme cas : on est au-dessus de la puissance seuil du générateur => il bascule sur du bi-service en Chauffage jusqu'à la fin de la période de simulation
                    else
                    {
                        // Example with m_Nbasculement 3: the generator runs now, and if demand
                        // then stays below threshold it runs two more calls (counter 2, then 1)
                        // before being skipped at 0.
                        m_Nb_Basculements_Generateurs[lGen] = m_Nbasculement;
                    }

                    #endregion Nombre de Basculement de générateur mono service en Chauffage

                    //Si nombre de basculements des générateurs est différent de 0 (Chauffage)
                    if (m_Nb_Basculements_Generateurs[lGen] > 0)
                    {

                        #region Calcul du nombre d'utilisation du générateur si celui ci est utilisé en assemblage

                        // Assembly count of identical units, 1 when the generator is not listed.
                        // Demand is divided by it before running and results multiplied back: a
                        // demand of 30 with 3 units runs one unit at 10, and a unit remainder of 2
                        // returns 6.
                        lRat_uti = Ratio_Utilisation_Generateur(lGen);

                        #endregion

                        #region Calcul selon le service en Chauffage si pas de bouclage ECS

                        // ECS is served first and gets the whole time step.
                        lratio = 1;

                        //On prend en compte la puissance Ecs dans la puissance total quand le ballon placé en amont du générateur est extérieur aux systèmes
                        ((IMoteur_Service_ECS)lGen).Run_Ecs(lQ_req_Tot_Loc / lRat_uti, m_Theta_Aval_Ecs, lratio);
                        // The remaining ECS demand, scaled back to all units, becomes the ECS
                        // demand seen by the next generator.
                        lqrest = lGen.Qrest * lRat_uti;
                        lQ_req_Tot_Loc = lqrest;

                        ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs.Multiply(lRat_uti);
                        // These totals are reset to 0 in OnNewHour, so they accumulate over every
                        // generator run in the hour.
                        m_Phi_Vc_Tot += lGen.Phi_vc * lRat_uti;
                        m_Qprelec_Tot += lGen.Qprelec * lRat_uti;

                        // Heating gets what ECS did not use: R_fonctecs 0.3 leaves a ratio of 0.7.
                        lratio = 1 - ((IMoteur_Service_ECS)lGen).R_fonctecs;

                        // Heating is skipped when no time is left or when OnNewHour flagged the
                        // generator as ECS-only for this hour.
                        if (lratio > 0 && ((IMoteur_Service_ECS)lGen).IdEcs_Seul == 0)
                        {
                            ((IMoteur_Service_Chauffage)lGen).Run_Ch(lQ_req_Ch / lRat_uti, m_Theta_Aval_Ch, lratio);
                            lQrest_Ch = lGen.Qrest;

                            lQ_req_Ch = lQrest_Ch;

                            ((IMoteur_Service_Chauffage)lGen).Q_Cef_Ch.Multiply(lRat_uti);
                            m_Phi_Vc_Tot += lGen.Phi_vc * lRat_uti;
                            m_Qprelec_Tot += lGen.Qprelec * lRat_uti;
                        }

                        #endregion Calcul selon le service en Chauffage si pas de bouclage ECS  
                    }

                    // Both remainders are copied on every pass, including skipped generators, so
                    // after the loop they hold the demand left by the last generator.
                    lQrest_Ecs = lQ_req_Tot_Loc;
                    lQrest_Ch = lQ_req_Ch;

                    lIndice_Gr++;
                }

                m_Q_rep_Ch = lQrest_Ch;
                m_Q_rep_Ecs = lQrest_Ecs;
            }
        }

        /// <summary>
        /// Cooling counterpart of the combined heating and ECS dispatch. It walks
        /// m_List_Pos_Gen_Fr_Ecs with thresholds from m_Pngen_Fr_Ecs and is gated by the cooling
        /// authorization or Id_encl_e. The difference is that a triple-service thermodynamic
        /// generator also loses its switching time from the cooling fraction.
        /// </summary>
        private void Gestion_Alterne_Fonctionnement_Generateur_Refroidissement_Et_ECS()
        {
            int lIndice_Gr = 0;
            double lQ_req_Fr = 0;
            double lQrest_Fr = 0;
            double lqrest = 0;
            double lQ_req_Tot_Loc = 0;
            double lQrest_Ecs = 0;
            double lratio = 0;
            double lRat_uti = 1;

            lQ_req_Tot_Loc = m_Q_req_Ecs_Tot_AR;
            lQrest_Ecs = m_Q_req_Ecs_Tot_AR;

            lQ_req_Fr = m_Q_req_Fr_Tot_AR;
            lQrest_Fr = m_Q_req_Fr_Tot_AR;

            if (m_Saison_Generation.Aut_eff_gen_fr == 1 || m_Dist_Primaire_ECS_Collection.Id_encl_e == 1)
            {
                //Boucle sur les groupes de générateurs
                foreach (int lPos_Gen in m_List_Pos_Gen_Fr_Ecs)
                {
                    IMoteur_Generateur lGen = m_Generateur_Collection[lPos_Gen];

                    #region Nombre de Basculement de générateur mono service en Refroidissement

                    //premier cas :  on est en dessous de la puissance seuil d'un générateur bi-service en Refroidissement
                    if ((lQ_req_Fr + lQ_req_Tot_Loc) < lGen.Data.Rdim * m_Pngen_Fr_Ecs[lIndice_Gr + 1])
                    {
                        m_Nb_Basculements_Generateurs[lGen] = Math.Max(0, m_Nb_Basculements_Generateurs[lGen] - 1);
                    }
                    //deuxieme cas : on est au-dessus de la puissance seuil du générateur => il bascule sur du bi-service en Refroidissement jusqu'à la fin de la période de simulation
                    else
                    {
                        m_Nb_Basculements_Generateurs[lGen] = m_Nbasculement;
                    }

                    #endregion Nombre de Basculement de générateur mono service en Refroidissement

                    //Si nombre de basculements des générateurs est différent de 0 (Refroidissement)
                    if (m_Nb_Basculements_Generateurs[lGen] > 0)
                    {

                        #region Calcul du nombre d'utilisation du générateur si celui ci est utilisé en assemblage

                        // Same divide-then-multiply scaling by the assembly count as the heating
                        // variant.
                        lRat_uti = Ratio_Utilisation_Generateur(lGen);

                        #endregion

                        #region Calcul selon le service en Refroidissement si pas de bouclage ECS

                        lratio = 1;

                        //On prend en compte la puissance Ecs dans la puissance total quand le ballon placé en amont du générateur est extérieur aux systèmes
                        ((IMoteur_Service_ECS)lGen).Run_Ecs(lQ_req_Tot_Loc / lRat_uti, m_Theta_Aval_Ecs, lratio);
                        lqrest = lGen.Qrest * lRat_uti;
                        lQ_req_Tot_Loc = lqrest;

                        ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs.Multiply(lRat_uti);
                        m_Phi_Vc_Tot += lGen.Phi_vc * lRat_uti;
                        m_Qprelec_Tot += lGen.Qprelec * lRat_uti;

                        //cas où le générateur est un green isol aero triple service
                        if (lGen is IMoteur_Generateur_Thermodynamique_Triple_service)
                        {
                            // A triple-service generator that produced ECS also loses its
                            // switching time. Example: R_fonctecs 0.3 and
                            // Rat_TempsdeBasculement_Fr 0.1 leave 0.6 for cooling. With no ECS
                            // time, cooling keeps the whole step.
                            if (((IMoteur_Service_ECS)lGen).R_fonctecs > 0)
                            {
                                lratio = 1 - ((IMoteur_Service_ECS)lGen).R_fonctecs - ((IMoteur_Generateur_Thermodynamique_Triple_service)lGen).Rat_TempsdeBasculement_Fr;
                            }
                            else
                            {
                                lratio = 1;
                            }
                        }
                        else
                        {
                            lratio = 1 - ((IMoteur_Service_ECS)lGen).R_fonctecs;
                        }

                        // A ratio of 0 or less, or the ECS-only flag, leaves the cooling demand
                        // untouched for the next generator.
                        if (lratio > 0 && ((IMoteur_Service_ECS)lGen).IdEcs_Seul == 0)
                        {
                            ((IMoteur_Service_Refroidissement)lGen).Run_Fr(lQ_req_Fr / lRat_uti, m_Theta_Aval_Fr, lratio);
                            lQrest_Fr = lGen.Qrest;

                            lQ_req_Fr = lQrest_Fr;

                            ((IMoteur_Service_Refroidissement)lGen).Q_Cef_Fr.Multiply(lRat_uti);
                            m_Phi_Vc_Tot += lGen.Phi_vc * lRat_uti;
                            m_Qprelec_Tot += lGen.Qprelec * lRat_uti;
                        }

                        #endregion Calcul selon le service en Refroidissement si pas de bouclage ECS

                    }

                    // Updated for every generator, engaged or not, so the values after the loop
                    // are the last remainders.
                    lQrest_Ecs = lQ_req_Tot_Loc;
                    lQrest_Fr = lQ_req_Fr;

                    lIndice_Gr++;
                }

                m_Q_rep_Fr = lQrest_Fr;
                m_Q_rep_Ecs = lQrest_Ecs;
            }
        }

        /// <summary>
        /// Virtual entry point for dispatch. It invokes whichever strategy was assigned to
        /// m_Gestion_Priorite_Fonctionnement_Generateur, so that field must be set before Run.
        /// </summary>
        protected virtual void Gestion_Priorite_Fonctionnement_Gen()
        {
            //Méthode invoquant la bonne méthode de priorité
            m_Gestion_Priorite_Fonctionnement_Generateur();
        }
        #endregion

        #region Fonctionnement d'un générateur pour un service

        /// <summary>
        /// Nombre d'utilisations du générateur s'il est utilisé en assemblage
        /// </summary>
        private double Ratio_Utilisation_Generateur(IMoteur_Generateur aGen)
        {
            // Default of 1 means a generator without an assembly entry is run and reported
            // unscaled.
            double lRat_uti = 1;
            if (m_Nb_Assemblage_Generateurs_Base_Appoint.ContainsKey(aGen)) lRat_uti = m_Nb_Assemblage_Generateurs_Base_Appoint[aGen];
            return lRat_uti;
        }

        /// <summary>
        /// Fait fonctionner le générateur en chauffage pour la demande <paramref name="aQ_req"/> et renvoie la demande restante
        /// </summary>
        private double Fonctionnement_Generateur_Chauffage(IMoteur_Generateur aGen, double aQ_req)
        {
            // Runs one generator in heating and returns the remainder scaled to all units.
            // Whenever it declines to run the generator, the demand comes back unchanged, so a
            // cascade passes it to the next generator and a split adds it to the uncovered total.
            double lratio = 1;
            double lRat_uti = Ratio_Utilisation_Generateur(aGen);

            //Un générateur en froid sur ce pas horaire ne fonctionne pas en chauffage
            if (m_generateurs_en_froid.Contains(aGen)) return aQ_req;

            if (aGen is IMoteur_Service_ECS)
            {
                // An ECS-only generator (flag set in OnNewHour) takes no heating at all.
                if (((IMoteur_Service_ECS)aGen).IdEcs_Seul == 1) return aQ_req;
                // Heating gets the time left after ECS. R_fonctecs of 1 or more gives a ratio of 0
                // or less and the demand is returned as is.
                lratio = 1 - ((IMoteur_Service_ECS)aGen).R_fonctecs;
                if (lratio <= 0) return aQ_req;
            }

            ((IMoteur_Service_Chauffage)aGen).Run_Ch(aQ_req / lRat_uti, m_Theta_Aval_Ch, lratio);

            ((IMoteur_Service_Chauffage)aGen).Q_Cef_Ch.Multiply(lRat_uti);
            m_Phi_Vc_Tot += aGen.Phi_vc * lRat_uti;
            m_Qprelec_Tot += aGen.Qprelec * lRat_uti;

            // The remainder is in the caller's units, for example a unit remainder of 4 with 2
            // units returns 8.
            return aGen.Qrest * lRat_uti;
        }

        /// <summary>
        /// Fait fonctionner le générateur en refroidissement pour la demande <paramref name="aQ_req"/> et renvoie la demande restante
        /// </summary>
        private double Fonctionnement_Generateur_Refroidissement(IMoteur_Generateur aGen, double aQ_req)
        {
            // Runs one generator in cooling and returns the remainder scaled to all units. It
            // applies the same ECS-only and time-fraction rules as heating, plus the
            // triple-service switching time. A cooling run with positive demand marks the
            // generator so heating skips it in the same hour.
            double lratio = 1;
            double lRat_uti = Ratio_Utilisation_Generateur(aGen);

            if (aGen is IMoteur_Service_ECS)
            {
                if (((IMoteur_Service_ECS)aGen).IdEcs_Seul == 1) return aQ_req;

                //cas où le générateur est un green isol aero triple service
                if (aGen is IMoteur_Generateur_Thermodynamique_Triple_service)
                {
                    // For a triple-service generator without ECS time, lratio keeps its initial
                    // value of 1.
                    if (((IMoteur_Service_ECS)aGen).R_fonctecs > 0)
                        lratio = 1 - ((IMoteur_Service_ECS)aGen).R_fonctecs - ((IMoteur_Generateur_Thermodynamique_Triple_service)aGen).Rat_TempsdeBasculement_Fr;
                }
                else
                {
                    lratio = 1 - ((IMoteur_Service_ECS)aGen).R_fonctecs;
                }
                if (lratio <= 0) return aQ_req;
            }

            ((IMoteur_Service_Refroidissement)aGen).Run_Fr(aQ_req / lRat_uti, m_Theta_Aval_Fr, lratio);
            // Only a generator that had positive cooling demand is registered. With a demand of 0
            // it stays available for heating in this hour.
            if (aQ_req > 0) m_generateurs_en_froid.Add(aGen);

            ((IMoteur_Service_Refroidissement)aGen).Q_Cef_Fr.Multiply(lRat_uti);
            m_Phi_Vc_Tot += aGen.Phi_vc * lRat_uti;
            m_Qprelec_Tot += aGen.Qprelec * lRat_uti;

            return aGen.Qrest * lRat_uti;
        }

        /// <summary>
        /// Fait fonctionner le générateur en ECS pour la demande <paramref name="aQ_req"/> et renvoie la demande restante
        /// </summary>
        private double Fonctionnement_Generateur_Ecs(IMoteur_Generateur aGen, double aQ_req)
        {
            // ECS always runs with the full time ratio of 1, with no ECS-only or season check.
            // Scaling by the assembly count matches the heating and cooling helpers.
            double lRat_uti = Ratio_Utilisation_Generateur(aGen);

            ((IMoteur_Service_ECS)aGen).Run_Ecs(aQ_req / lRat_uti, m_Theta_Aval_Ecs, 1);

            ((IMoteur_Service_ECS)aGen).Q_Cef_Ecs.Multiply(lRat_uti);
            m_Phi_Vc_Tot += aGen.Phi_vc * lRat_uti;
            m_Qprelec_Tot += aGen.Qprelec * lRat_uti;

            return aGen.Qrest * lRat_uti;
        }

        /// <summary>
        /// Service sans distribution : aucun générateur à faire fonctionner
        /// </summary>
        private void Gestion_Sans_Priorite_Sans_Generateur()
        {
            //Rien
        }

        #endregion

        #region Générateurs sans priorité (répartition selon les puissances nominales)

        /// <summary>
        /// Dispatch order is ECS, then cooling, then heating. Cooling before heating is needed so
        /// Fonctionnement_Generateur_Chauffage sees the generators already used in cooling this
        /// hour.
        /// </summary>
        private void Gestion_Sans_Priorite_Fonctionnement_Generateur()
        {
            m_Gestion_Sans_Priorite_Avec_Sans_Ecs();
            m_Gestion_Sans_Priorite_Avec_Sans_Refroidissement();
            m_Gestion_Sans_Priorite_Avec_Sans_Chauffage();
        }

        /// <summary>
        /// Splits the total heating demand by each generator's share in m_Rat_Pngen_Ch, keyed by
        /// position, and sums what each leaves. Example: demand 100, shares 0.6 and 0.4 give 60 and
        /// 40. Remainders 0 and 5 make m_Q_rep_Ch 5.
        /// </summary>
        private void Gestion_Sans_Priorite_Chauffage()
        {
            double lQrest_Ch = 0;

            if (m_Saison_Generation.Aut_eff_gen_ch == 1)
            {
                foreach (int lPos_Gen in m_List_Pos_Gen_Ch)
                    lQrest_Ch += Fonctionnement_Generateur_Chauffage(m_Generateur_Collection[lPos_Gen], m_Q_req_Ch_Tot_AR * m_Rat_Pngen_Ch[lPos_Gen]);

                // Assigned only when heating is authorized; otherwise the previous value is kept.
                m_Q_rep_Ch = lQrest_Ch;
            }
        }

        /// <summary>
        /// Same share-based split for cooling with m_Rat_Pngen_Fr, gated by the cooling
        /// authorization.
        /// </summary>
        private void Gestion_Sans_Priorite_Refroidissement()
        {
            double lQrest_Fr = 0;

            if (m_Saison_Generation.Aut_eff_gen_fr == 1)
            {
                foreach (int lPos_Gen in m_List_Pos_Gen_Fr)
                    lQrest_Fr += Fonctionnement_Generateur_Refroidissement(m_Generateur_Collection[lPos_Gen], m_Q_req_Fr_Tot_AR * m_Rat_Pngen_Fr[lPos_Gen]);

                m_Q_rep_Fr = lQrest_Fr;
            }
        }

        /// <summary>
        /// Share-based ECS split with m_Rat_Pngen_Ecs; unlike heating and cooling, no season gate
        /// applies.
        /// </summary>
        private void Gestion_Sans_Priorite_Ecs()
        {
            double lQrest_Ecs = 0;

            foreach (int lPos_Gen in m_List_Pos_Gen_Ecs)
                lQrest_Ecs += Fonctionnement_Generateur_Ecs(m_Generateur_Collection[lPos_Gen], m_Q_req_Ecs_Tot_AR * m_Rat_Pngen_Ecs[lPos_Gen]);

            m_Q_rep_Ecs = lQrest_Ecs;
        }

        #endregion

        #region Générateurs en cascade (ordre des priorités)

        /// <summary>
        /// Cascade dispatch, with the same ECS, cooling, heating order as the split version.
        /// </summary>
        private void Gestion_Cascade_Fonctionnement_Generateur()
        {
            m_Gestion_Cascade_Avec_Sans_Ecs();
            m_Gestion_Cascade_Avec_Sans_Refroidissement();
            m_Gestion_Cascade_Avec_Sans_Chauffage();
        }

        /// <summary>
        /// Cascade: the order of m_List_Pos_Gen_Ch is the priority order, and each generator gets
        /// what the previous ones left. Example: demand 100, first generator covers 70, second
        /// receives 30.
        /// </summary>
        private void Gestion_Cascade_Chauffage()
        {
            double lQ_req_Ch = m_Q_req_Ch_Tot_AR;

            if (m_Saison_Generation.Aut_eff_gen_ch == 1)
            {
                foreach (int lPos_Gen in m_List_Pos_Gen_Ch)
                    lQ_req_Ch = Fonctionnement_Generateur_Chauffage(m_Generateur_Collection[lPos_Gen], lQ_req_Ch);

                m_Q_rep_Ch = lQ_req_Ch;
            }
        }

        /// <summary>
        /// Cooling cascade over m_List_Pos_Gen_Fr, gated by the cooling authorization.
        /// </summary>
        private void Gestion_Cascade_Refroidissement()
        {
            double lQ_req_Fr = m_Q_req_Fr_Tot_AR;

            if (m_Saison_Generation.Aut_eff_gen_fr == 1)
            {
                foreach (int lPos_Gen in m_List_Pos_Gen_Fr)
                    lQ_req_Fr = Fonctionnement_Generateur_Refroidissement(m_Generateur_Collection[lPos_Gen], lQ_req_Fr);

                m_Q_rep_Fr = lQ_req_Fr;
            }
        }

        /// <summary>
        /// ECS cascade over m_List_Pos_Gen_Ecs, always run.
        /// </summary>
        private void Gestion_Cascade_Ecs()
        {
            double lQ_req_Ecs = m_Q_req_Ecs_Tot_AR;

            foreach (int lPos_Gen in m_List_Pos_Gen_Ecs)
                lQ_req_Ecs = Fonctionnement_Generateur_Ecs(m_Generateur_Collection[lPos_Gen], lQ_req_Ecs);

            m_Q_rep_Ecs = lQ_req_Ecs;
        }

        #endregion

        #region Générateurs mono poste en Alterné (ordre des puissances nominales)

        /// <summary>
        /// Alternating single-service dispatch, same ECS, cooling, heating order.
        /// </summary>
        private void Gestion_Alterne_Fonctionnement_Generateur_Mono_Poste()
        {
            m_Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste();
            m_Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste();
            m_Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste();
        }

        /// <summary>
        /// Nombre de basculements du générateur : en dessous de la puissance seuil du générateur suivant il décompte, 
        /// au-dessus il bascule pour <see cref="Nbasculement"/> pas de temps
        /// </summary>
        private void Basculement_Generateur(IMoteur_Generateur aGen, double aQ_req, double aPn_Seuil)
        {
            // Single-service form of the switching rule used in the combined methods. The
            // decrement branch reads the current count, so every generator passed here must
            // already have an entry in m_Nb_Basculements_Generateurs.
            if (aQ_req < aGen.Data.Rdim * aPn_Seuil)
                m_Nb_Basculements_Generateurs[aGen] = Math.Max(0, m_Nb_Basculements_Generateurs[aGen] - 1);
            else
                m_Nb_Basculements_Generateurs[aGen] = m_Nbasculement;
        }

        /// <summary>
        /// The method group Fonctionnement_Generateur_Chauffage is passed as the Func, so the
        /// shared loop applies heating rules.
        /// </summary>
        private void Gestion_Alterne_Chauffage_Mono_Poste()
        {
            if (m_Saison_Generation.Aut_eff_gen_ch == 1)
                m_Q_rep_Ch = Gestion_Alterne_Mono_Poste(m_List_Pos_Gen_Ch, m_Pngen_Ch, m_Q_req_Ch_Tot_AR, Fonctionnement_Generateur_Chauffage);
        }

        private void Gestion_Alterne_Refroidissement_Mono_Poste()
        {
            if (m_Saison_Generation.Aut_eff_gen_fr == 1)
                m_Q_rep_Fr = Gestion_Alterne_Mono_Poste(m_List_Pos_Gen_Fr, m_Pngen_Fr, m_Q_req_Fr_Tot_AR, Fonctionnement_Generateur_Refroidissement);
        }

        /// <summary>
        /// ECS alternation has no season gate, like the other ECS dispatches.
        /// </summary>
        private void Gestion_Alterne_Ecs_Mono_Poste()
        {
            m_Q_rep_Ecs = Gestion_Alterne_Mono_Poste(m_List_Pos_Gen_Ecs, m_Pngen_Ecs, m_Q_req_Ecs_Tot_AR, Fonctionnement_Generateur_Ecs);
        }

        /// <summary>
        /// Générateurs d'un service en alternance : chacun, s'il est basculé, couvre ce qui reste du besoin ; retourne le besoin non couvert
        /// </summary>
        private double Gestion_Alterne_Mono_Poste(List<int> aList_Pos_Gen, double[] aPngen, double aQ_req, Func<IMoteur_Generateur, double, double> aFonctionnement)
        {
            // aPngen is read at index + 1, so it must be one slot longer than aList_Pos_Gen.
            // Because aQ_req shrinks as engaged generators cover it, each later generator is
            // compared with the remaining demand, not the initial total. The counter of every
            // listed generator is updated, even when nothing is left.
            int lIndice_Gr = 0;
            foreach (int lPos_Gen in aList_Pos_Gen)
            {
                IMoteur_Generateur lGen = m_Generateur_Collection[lPos_Gen];

                Basculement_Generateur(lGen, aQ_req, aPngen[lIndice_Gr + 1]);
                if (m_Nb_Basculements_Generateurs[lGen] > 0) aQ_req = aFonctionnement(lGen, aQ_req);

                lIndice_Gr++;
            }
            return aQ_req;
        }

        #endregion

        #region Diffusion des variables indépendantes X et Y de distribution ECS secondaire aux ballons de stockage 

        /// <summary>
        /// Raised with the return and flow temperatures, loop flow, drawn volume and loop reheat
        /// value of the secondary ECS distribution.
        /// </summary>
        internal event Broadcast_Variables_Distribution Broadcast_Variables_Distribution_ECS_Event;
        
        /// <summary>
        /// Raises the event once per tank assembly, each time with the same five values; with no
        /// assemblies nothing is raised. Run calls this right after
        /// Initialise_Consos_Generateurs_Dans_Generation, which raises the same event per assembly
        /// too.
        /// </summary>
        private void Broadcast_Temperature_ECS_Aux_Ballons()
        {
            foreach (IMoteur_Generateur lAssemblage in m_Assemblage_Ballon_Collection)
            {
                if (Broadcast_Variables_Distribution_ECS_Event != null)
                {
                    Broadcast_Variables_Distribution_ECS_Event(m_Theta_Retour_Ecs, m_Theta_Depart_Ecs, m_qv_boucle_e, m_V_ef_ECS, m_Qw_rechauboucle);
                }
            }
        }

        #endregion

        #region Initialisation et addition des conso des générateurs dans la méthode Gen régulée

        /// <summary>
        /// Collection walked to reset and then aggregate per-service consumption matrices;
        /// replacing it changes which generators are counted.
        /// </summary>
        public COMETH_Generateur_Collection Generateur_Collection_2018
        {
            get { return m_Generateur_Collection_2018; }
            set { m_Generateur_Collection_2018 = value; }
        }

        /// <summary>
        /// Méthode de remise à zéro des conso
        /// </summary>
        private void Initialise_Consos_Generateurs_Dans_Generation()
        {
            // Matrices are cleared before dispatch because the helpers multiply them in place and
            // Ajout_Consos_Generateurs_Dans_Generation adds them afterwards. Stale values would
            // otherwise be scaled and counted again.
            foreach (IMoteur_Generateur lGen in m_Generateur_Collection_2018)
            {
                if (lGen is IMoteur_Service_Chauffage) ((IMoteur_Service_Chauffage)lGen).Q_Cef_Ch.Clear();
                if (lGen is IMoteur_Service_Refroidissement) ((IMoteur_Service_Refroidissement)lGen).Q_Cef_Fr.Clear();
                if (lGen is IMoteur_Service_ECS) ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs.Clear();
            }

            // Tank assemblies are cleared by service in the same way and are also sent the
            // distribution values here.
            foreach (IMoteur_Generateur lAssemblage in m_Assemblage_Ballon_Collection)
            {
                if (lAssemblage is IMoteur_Service_Chauffage) ((IMoteur_Service_Chauffage)lAssemblage).Q_Cef_Ch.Clear();
                if (lAssemblage is IMoteur_Service_Refroidissement) ((IMoteur_Service_Refroidissement)lAssemblage).Q_Cef_Fr.Clear();
                if (lAssemblage is IMoteur_Service_ECS) ((IMoteur_Service_ECS)lAssemblage).Q_Cef_Ecs.Clear();

                #region Diffusion des variables indépendantes X et Y (T1, T2, debit boucle ECS, debit puisage ECS) de distribution ECS secondaire aux ballons de stockage 

                if (Broadcast_Variables_Distribution_ECS_Event != null)
                {
                    Broadcast_Variables_Distribution_ECS_Event(m_Theta_Retour_Ecs, m_Theta_Depart_Ecs, m_qv_boucle_e, m_V_ef_ECS, m_Qw_rechauboucle);
                }
            }

            #endregion
        }

        /// <summary>
        /// Méthode d'ajout des conso des générateurs dans la conso de la gestion de régulation
        /// </summary>
        private void Ajout_Consos_Generateurs_Dans_Generation()
        {
            // Adds each generator's heating, cooling and ECS matrices into m_Q_Cef_Gen. For ECS
            // with a non-empty HELIOPAC/Geopac collection, a generator whose parent index matches
            // a system contributes that system's matrix instead of its own. Otherwise its own
            // matrix is multiplied by its assembly count and added.
            int lNb_Assemblage_Generateurs_Base_Appoint;
            //Dans le cas où la conso du générateur est pas dans le splitteur appoint principal
            foreach (IMoteur_Generateur lGen in m_Generateur_Collection_2018)
            {
                lNb_Assemblage_Generateurs_Base_Appoint = 1;
                // Assembly count used only for the ECS multiplication below; heating and cooling
                // matrices are added as they are.
                if (m_Nb_Assemblage_Generateurs_Base_Appoint.ContainsKey(lGen)) lNb_Assemblage_Generateurs_Base_Appoint = m_Nb_Assemblage_Generateurs_Base_Appoint[lGen];

                if (lGen is IMoteur_Service_Chauffage)
                {
                    m_Q_Cef_Gen.Add(E_Fonction_Generateur.CHAUFFAGE, ((IMoteur_Service_Chauffage)lGen).Q_Cef_Ch);
                }

                if (lGen is IMoteur_Service_Refroidissement)
                {
                    m_Q_Cef_Gen.Add(E_Fonction_Generateur.FROID, ((IMoteur_Service_Refroidissement)lGen).Q_Cef_Fr);
                }

                if (lGen is IMoteur_Service_ECS)
                {
                    // Each system of the collection is visited for every ECS generator, so the
                    // branches below must avoid adding the same matrix more than once.
                    if (m_t5_HELIOPAC_Geopacsystem_Collection.Count > 0)
                    {
                        foreach (IMoteur_Generateur lHeliopac_geopac in m_t5_HELIOPAC_Geopacsystem_Collection)
                        {
                            if (lGen.Id_Parent_Production_Stockage == lHeliopac_geopac.Data.Index)
                            {
                                if (lHeliopac_geopac is IMoteur_Heliopac)
                                {
                                    // The flag lets a system's matrix be added once even when
                                    // several generators share it as parent.
                                    if (((IMoteur_Heliopac)lHeliopac_geopac).drapeau_Q_cef_ECS == 0)
                                    {
                                        m_Q_Cef_Gen.Add(E_Fonction_Generateur.ECS, ((IMoteur_Service_ECS)lHeliopac_geopac).Q_Cef_Ecs);
                                        ((IMoteur_Heliopac)lHeliopac_geopac).drapeau_Q_cef_ECS = 1;
                                    }
                                }
                            }
                            else if (lHeliopac_geopac == m_t5_HELIOPAC_Geopacsystem_Collection.First() && !m_t5_HELIOPAC_Geopacsystem_Collection.Any(lH => lGen.Id_Parent_Production_Stockage == lH.Data.Index))
                            {
                                ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs.Multiply(lNb_Assemblage_Generateurs_Base_Appoint);
                                // Reached only while visiting the first system and only when no
                                // system matches the parent index, so an unmatched generator's own
                                // matrix is added exactly once.
                                m_Q_Cef_Gen.Add(E_Fonction_Generateur.ECS, ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs);
                            }
                        }
                    }
                    else
                    {
                        ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs.Multiply(lNb_Assemblage_Generateurs_Base_Appoint);
                        // With no HELIOPAC/Geopac systems every ECS generator adds its own matrix,
                        // scaled by its assembly count.
                        m_Q_Cef_Gen.Add(E_Fonction_Generateur.ECS, ((IMoteur_Service_ECS)lGen).Q_Cef_Ecs);
                    }
                }
            }
        }

        #endregion

        #region Indicateurs de sous-dimensionnement / insuffisance en dernier recours chauffage/froid/ecs

        /// <summary>
        /// Counts consecutive hours with uncovered heating plus ECS demand outside relaunch
        /// periods. Any covered hour or relaunch hour resets the count to 0. More than 6 hours sets
        /// the short flag and more than 72 the long flag. Example: 7 consecutive short hours set
        /// the short flag.
        /// </summary>
        private void Sous_Dimensionnement_Generation_Ch_Ecs(Double aQrep)
        {
            if (aQrep > 0 && (m_Irelance_Ch == false))
            {
                m_Nbsousdim_Ch = m_Nbsousdim_Ch_h_1 + 1;
            }
            else
            {
                m_Nbsousdim_Ch = 0;
            }
            // Neither flag is cleared here, so once set it stays true for the rest of the run.
            if (m_Nbsousdim_Ch > 6) m_Idsousdim_Court_Ch = true;
            if (m_Nbsousdim_Ch > 72) m_Idsousdim_Long_Ch = true;

            m_Nbsousdim_Ch_h_1 = m_Nbsousdim_Ch;
        }

        /// <summary>
        /// Cooling counterpart without the relaunch exclusion; thresholds and latching are the
        /// same.
        /// </summary>
        private void Sous_Dimensionnement_Generation_Fr(Double aQrep)
        {
            if (aQrep > 0)
            {
                m_Nbsousdim_Fr = m_Nbsousdim_Fr_h_1 + 1;
            }
            else
            {
                m_Nbsousdim_Fr = 0;
            }
            if (m_Nbsousdim_Fr > 6) m_Idsousdim_Court_Fr = true;
            if (m_Nbsousdim_Fr > 72) m_Idsousdim_Long_Fr = true;

            m_Nbsousdim_Fr_h_1 = m_Nbsousdim_Fr;
        }
        #endregion

        #region Methodes de M_MELA

        /// <summary>
        /// Adds the primary ECS loop reheating, W_rechauf_e, to the ECS electricity cell. Run calls
        /// it after Ajout_Consos_Generateurs_Dans_Generation, once the generator consumptions are
        /// in m_Q_Cef_Gen.
        /// </summary>
        private void Calcul_Conso_Rechauf_Boucle_Dist1re_ECS()
        {
            m_Q_Cef_Gen[E_Fonction_Generateur.ECS, E_Id_En_Gen.ELECTRICITE] += m_Dist_Primaire_ECS_Collection.W_rechauf_e;
        }

        #region Clonage de la macro

        public void Run()
        {
            int lt = this.Cadenceur.T_Simul.Valeur;

            // Each of these delegates points to a Run_Avec_* or Run_Sans_* method, so the
            // distributions run first and the demands computed next see their results.
            m_Calcul_Dist_Primaire_ECS();
            m_Calcul_Dist_Primaire_Chaud();
            m_Calcul_Dist_Primaire_Froid();

            // Total demands must exist before the demand ratios and relaunch indicators are
            // derived from them.
            Calcul_Energie_Total_Requise();
            Calcul_Ratio_Besoins();

            Indicateur_Relance_Ch();
            Indicateur_Relance_Fr();

            // Ambient and upstream temperatures come before the operating temperatures, which the
            // generators then use in dispatch.
            Calcul_Theta_Ambiante();
            Calcul_Temp_Amont();

            //calcul des températures de fonctionnement en gestion
            m_Calcul_Temperatures_Fonctionnement_Generation_Chaud();
            Calcul_Temperatures_Fonctionnement_Generation_Hydraulique_ECS();
            m_Calcul_Temperatures_Fonctionnement_Generation_Froid();

            //Compilation sur la conso des générateurs
            Initialise_Consos_Generateurs_Dans_Generation();

            #region Diffusion des variables indépendantes X et Y de distribution ECS secondaire aux ballons de stockage 

            // Distribution values reach the tanks before StartCalculGenerateur and dispatch.
            Broadcast_Temperature_ECS_Aux_Ballons();

            #endregion 

            // Dispatch runs between StartCalculGenerateur and FinishCalculGenerateur. The direct
            // cooling distribution is also run inside that window when present.
            StartCalculGenerateur();

            //Mise en service significative des générateurs dont Q_req > 0 répartis dans les groupes sans surcapacité (cascade et alterné)
            Gestion_Priorite_Fonctionnement_Gen();

            // ensemble des méthodes de gestion conditionnées par la présence d’un niveau de raccordement intermédiaire
            if (m_Dist_Raf_Direct != null) m_Dist_Raf_Direct.Run_Distribution();

            FinishCalculGenerateur();

            // Aggregation follows dispatch because it reads the matrices the helpers just scaled.
            Ajout_Consos_Generateurs_Dans_Generation();
            Calcul_Aux_Amont();

            Calcul_Conso_Rechauf_Boucle_Dist1re_ECS();

            // Heating shortfall is used as a multiplier with Aut_eff_gen_ch, while ECS shortfall
            // always counts. Example: with Aut_eff_gen_ch 0, 5 left in heating and 2 in ECS, the
            // value passed is 2.
            Double lQrep_ch = m_Q_rep_Ch * m_Saison_Generation.Aut_eff_gen_ch + m_Q_rep_Ecs;

            Sous_Dimensionnement_Generation_Ch_Ecs(lQrep_ch);
            Sous_Dimensionnement_Generation_Fr(m_Q_rep_Fr);

            // Groups are filled and broadcast before the current remainders are stored as
            // previous-hour values.
            Repartition_Conso();

            // Kept as the previous-hour values for the next call.
            m_Q_rep_Ch_h_1 = m_Q_rep_Ch;
            m_Q_rep_Fr_h_1 = m_Q_rep_Fr;
            m_Q_rep_Ecs_h_1 = m_Q_rep_Ecs;

            if (m_Dist_Raf_Direct != null) m_Dist_Raf_Direct.Run_Consommation();
        }

        /// <summary>
        /// Matches the Run_Dist_Primaire_ECS delegate that Run invokes through
        /// m_Calcul_Dist_Primaire_ECS; the Sans variant below does nothing.
        /// </summary>
        public void Run_Avec_Dist_Primaire_ECS()
        {
            m_Dist_Primaire_ECS_Collection.Run();
        }

        public void Run_Sans_Dist_Primaire_ECS()
        {
            //Rien
        }

        /// <summary>
        /// Same pattern for the heating distribution, invoked through m_Calcul_Dist_Primaire_Chaud.
        /// </summary>
        public void Run_Avec_Dist_Primaire_Chaud()
        {
            m_Dist_Primaire_Chaud_Collection.Run();
        }

        public void Run_Sans_Dist_Primaire_Chaud()
        {
            //Rien
        }

        /// <summary>
        /// Same pattern for the cooling distribution, invoked through m_Calcul_Dist_Primaire_Froid.
        /// </summary>
        public void Run_Avec_Dist_Primaire_Froid()
        {
            m_Dist_Primaire_Froid_Collection.Run();
        }

        public void Run_Sans_Dist_Primaire_Froid()
        {
            //Rien
        }

        /// <summary>
        /// Chargeur de résultat
        /// </summary>
        private void Repartition_Conso()
        {
            // Every id in m_List_Gr must have a matrix in m_Q_Cef_gr, since the dictionary indexer
            // throws on a missing key. Clearing first means the per-group handlers start from zero
            // each hour.
            foreach (int lGr in m_List_Gr) m_Q_Cef_gr[lGr].Clear();

            // Gr = Gr + Gr_Pv ; Calcul de la demande / besoin énergétique par groupe
            Calcul_Demande_energie_par_groupe_Chaud();
            Calcul_Demande_energie_par_groupe_Froid();
            Calcul_Demande_energie_par_groupe_Ecs();

            // Runs after the three demand handlers, so broadcasts below carry complete group
            // matrices.
            Calcul_Production_Electricité_par_groupe();

            // Subscribers receive the dictionary itself, not a copy.
            if (Broadcast_Cef != null) Broadcast_Cef(m_Q_Cef_gr);
            if (Broadcast_Qrep != null) Broadcast_Qrep(m_Q_rep_Ch, m_Q_rep_Fr);
        }
        #endregion

        /// <summary>
        /// Calcul des ratios de besoins
        /// </summary>
        protected delegate void Calcul_Ratio_Besoins_Chaud();
        /// <summary>
        /// Ratio and temperature delegates are chosen per configuration and invoked from Run.
        /// </summary>
        protected delegate void Calcul_Ratio_Besoins_Froid();
        public delegate void Calcul_Ratio_Besoins_Ecs();

        /// <summary>
        /// Calcul des températures de fonctionnement des générateurs en gestion
        /// </summary>
        protected delegate void Calcul_Temperatures_Fonctionnement_Generation_Chaud();
        protected delegate void Calcul_Temperatures_Fonctionnement_Generation_Froid();

        /// <summary>
        /// Gestion des priorités de fonctionnement des générateurs
        /// </summary>
        private delegate void Gestion_Alterne_Avec_Sans_Chauffage_Mono_Poste();
        private delegate void Gestion_Alterne_Avec_Sans_Refroidissement_Mono_Poste();
        private delegate void Gestion_Alterne_Avec_Sans_Ecs_Mono_Poste();

        private delegate void Gestion_Cascade_Avec_Sans_Chauffage();
        private delegate void Gestion_Cascade_Avec_Sans_Refroidissement();
        private delegate void Gestion_Cascade_Avec_Sans_Ecs();

        /// <summary>
        /// Each service's strategy is a delegate, so a missing service can be bound to a method
        /// that does nothing.
        /// </summary>
        private delegate void Gestion_Sans_Priorite_Avec_Sans_Chauffage();
        private delegate void Gestion_Sans_Priorite_Avec_Sans_Refroidissement();
        private delegate void Gestion_Sans_Priorite_Avec_Sans_Ecs();

        /// <summary>
        /// Invoked from Gestion_Priorite_Fonctionnement_Gen; it selects the dispatch strategy for
        /// the hour.
        /// </summary>
        public delegate void Gestion_Priorite_Fonctionnement_Generateur();

        /// <summary>
        /// Calcul de la demande/besoin énergétique par groupe
        /// </summary>
        internal delegate void Calcul_Demande_energie_par_groupe();

        /// <summary>
        /// Dc boucle entre gestion régulation et macro distribution
        /// </summary>
        public delegate void Run_Dist_Primaire_ECS();
        protected delegate void Run_Dist_Primaire_Chaud();
        protected delegate void Run_Dist_Primaire_Froid();

        /// <summary>
        /// The five arguments are passed in this order by both raisers: return temperature, flow
        /// temperature, loop flow, drawn volume, loop reheat.
        /// </summary>
        internal delegate void Broadcast_Variables_Distribution(Double aT1,Double aT2,Double aqv,Double aVef,Double aQw_rechauboucle);
        #endregion

        #endregion

        /// <summary>
        /// Subscribed to OnEndHour in the constructor. Every per-hour series is indexed by the
        /// simulated hour lt. Dictionary Add is used, so the output dictionaries for lt must not
        /// already contain the keys.
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            int lt = this.Cadenceur.T_Simul.Valeur;
			
			foreach (var lKvp in m_Rat_Bes_gr_Ch)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gr_Ch[lt].Add(lKvp.Key, lKvp.Value);
			}

			foreach (var lKvp in m_Rat_Bes_gr_Fr)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gr_Fr[lt].Add(lKvp.Key, lKvp.Value);
			}

			foreach (var lKvp in m_Rat_Bes_gr_Ecs)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gr_Ecs[lt].Add(lKvp.Key, lKvp.Value);
			}

			foreach (var lKvp in m_Rat_Bes_gr_Ch_Ecs)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gr_Ch_Ecs[lt].Add(lKvp.Key, lKvp.Value);
			}
			
			// Undersizing flags are stored as scalars, so the output holds the latest latched
			// value and not a series.
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Court_Ch			= Idsousdim_Court_Ch;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Long_Ch				= Idsousdim_Long_Ch;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Court_Fr			= Idsousdim_Court_Fr;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Long_Fr				= Idsousdim_Long_Fr;
			
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Court_Ch_BE			= Idsousdim_Court_Ch_BE;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Long_Ch_BE			= Idsousdim_Long_Ch_BE;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Court_Fr_BE			= Idsousdim_Court_Fr_BE;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Idsousdim_Long_Fr_BE			= Idsousdim_Long_Fr_BE;
			
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ch_Tot_SR[lt]			= m_Q_req_Ch_Tot_SR;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ecs_Tot_SR[lt]			= m_Q_req_Ecs_Tot_SR;
			
			m_Data_Sortie_Gestion_Regulation_Generation.O_Autorisation_Gen_Ch[lt]		= m_Saison_Generation.Aut_eff_gen_ch;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Autorisation_Gen_Fr[lt]		= m_Saison_Generation.Aut_eff_gen_fr;
			
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ch_Tot_AR[lt]			= m_Q_req_Ch_Tot_AR;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Fr_Tot_AR[lt]			= m_Q_req_Fr_Tot_AR;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Fr_Tot_SR[lt]			= m_Q_req_Fr_Tot_SR;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Q_req_Ecs_Tot_AR[lt]			= m_Q_req_Ecs_Tot_AR;
			
			// The whole consumption matrix of the hour is copied into the slot for lt.
			m_Q_Cef_Gen.CopyTo(m_Data_Sortie_Gestion_Regulation_Generation.O_Q_Cef[lt]);
			
			m_Data_Sortie_Gestion_Regulation_Generation.O_Nbsousdim_Ch[lt]				= m_Nbsousdim_Ch;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Nbsousdim_Fr[lt]				= m_Nbsousdim_Fr;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Theta_aval_ch[lt]				= m_Theta_Aval_Ch;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Theta_aval_fr[lt]				= m_Theta_Aval_Fr;
			m_Data_Sortie_Gestion_Regulation_Generation.O_Theta_aval_ecs[lt]			= m_Theta_Aval_Ecs;

			foreach (var lKvp in m_Rat_Bes_Gen_Ch)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gen_Ch[lt].Add(lKvp.Key, lKvp.Value);
			}
			
			foreach (var lKvp in m_Rat_Bes_Gen_Fr)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gen_Fr[lt].Add(lKvp.Key, lKvp.Value);
			}
			
			foreach (var lKvp in m_Rat_Bes_Gen_Ecs)
			{
				m_Data_Sortie_Gestion_Regulation_Generation.O_Rat_Bes_Gen_Ecs[lt].Add(lKvp.Key, lKvp.Value);
			}

			// The index is shared between the source collection and the output collection, so both
			// must list sources in the same order. Only COMETH_Source_Amont instances write
			// temperature and auxiliaries.
			for (int lIndice_Source = 0; lIndice_Source < m_Source_Amont_Collection.Count; lIndice_Source++)
			{
				if (m_Source_Amont_Collection[lIndice_Source] is COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont)
				{
					m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Source_Amont_Collection[lIndice_Source].O_Theta_Amont[lt] = m_Source_Amont_Collection[lIndice_Source].Theta_Amont_Gnr;
					m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Source_Amont_Collection[lIndice_Source].O_Waux_Am[lt] = ((COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont)m_Source_Amont_Collection[lIndice_Source]).Waux_Am;
				}
			}
            #region Sorties de l'Id autorisation de fonctioner en chaud au niveau générateur

            // The same hourly authorization values are written to every generator output.
            foreach (var lGestion_Generateur in m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection)
            {
                lGestion_Generateur.O_Autorisation_Gen_Ch[lt]   = m_Saison_Generation.Aut_eff_gen_ch;
                lGestion_Generateur.O_Autorisation_Gen_Fr[lt]   = m_Saison_Generation.Aut_eff_gen_fr;
                lGestion_Generateur.O_Id_encl_e[lt]             = m_Dist_Primaire_ECS_Collection.Id_encl_e;
            }

            #endregion Sorties de l'Id autorisation de fonctioner en chaud au niveau générateur

            #region
            // Tank assemblies write the same flags for each generator they contain.
            foreach (var lGestion_Assemblage_Ballon_Autre in m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection)
            {


                #region Sorties de l'Id autorisation de fonctioner en chaud au niveau ballon

                foreach (var lGestion_Generateur in lGestion_Assemblage_Ballon_Autre.Data_Sortie_Assemblage_Ballon_Generique.Data_Generateur_Ballon_Collection)
                {
                    lGestion_Generateur.O_Id_encl_e[lt]             = m_Dist_Primaire_ECS_Collection.Id_encl_e;
                    lGestion_Generateur.O_Autorisation_Gen_Ch[lt]   = m_Saison_Generation.Aut_eff_gen_ch;
                    lGestion_Generateur.O_Autorisation_Gen_Fr[lt]   = m_Saison_Generation.Aut_eff_gen_fr;
                }

                #endregion Sorties de l'Id autorisation de fonctioner en chaud au niveau ballon
            }

            foreach (var lGestion_Assemblage_Ballon_AS_Instantane in m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection)
            {

                #region Sorties de l'Id autorisation de fonctioner en chaud au niveau ballon

                foreach (var lGestion_Generateur in lGestion_Assemblage_Ballon_AS_Instantane.Data_Sortie_Assemblage_Ballon_Generique.Data_Generateur_Ballon_Collection)
                {
                    lGestion_Generateur.O_Id_encl_e[lt]             = m_Dist_Primaire_ECS_Collection.Id_encl_e;
                    lGestion_Generateur.O_Autorisation_Gen_Ch[lt]   = m_Saison_Generation.Aut_eff_gen_ch;
                    lGestion_Generateur.O_Autorisation_Gen_Fr[lt]   = m_Saison_Generation.Aut_eff_gen_fr;
                }

                #endregion Sorties de l'Id autorisation de fonctioner en chaud au niveau ballon
            }
            #endregion
        }
    }
}
