/*
 * Sorts and groups the generators of a generation management unit by service (heating, cooling,
 * domestic hot water) and computes how demand is shared among them. Positions in
 * m_Generateur_Collection are collected into per-service lists (m_List_Pos_Gen_*). The sort
 * methods then reorder these lists in place, either by ascending priority index or by descending
 * nominal power, and keep parallel power arrays aligned with the positions. Share ratios come from
 * nominal power times Rdim for generators and from Adess for primary distributions. Upstream
 * sources are linked to thermodynamic generators; for multi-service or reversible units, the
 * per-service sub-generators are registered. The list-filling methods append without clearing, so
 * a sort works on whatever its list has accumulated.
 */
using System;
using System.Linq;
using COMETH.Exceptions;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe_ECS;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    internal partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        /// <summary>
        /// Links a thermodynamic generator to an upstream source when their ids match, in both
        /// directions: the source's Generateurs_Thermodynamiques_connectes receives the units that
        /// draw on it, and Source_Amont points back to the source.
        /// </summary>
        private void AddSourceAmontEnReferenceDansGenerateursThermos(IMoteur_Generateur lGene_Thermo, IMoteur_Source_Amont lSource_Amont)
        {
            if (lGene_Thermo is IMoteur_Generateur_Thermodynamique thermo)
            {
                // Requires Data to implement IData_Generateur_Thermodynamique: with the as-cast,
                // any other Data type gives null and the member access throws. When the ids
                // differ, neither side is touched by this block.
                if ((thermo.Data as IData_Generateur_Thermodynamique).Id_Source_Amont == lSource_Amont.Index)
                {
                    // The first matching case wins, so a type implementing several of these
                    // interfaces is handled by the earliest one. Multi-service units register
                    // their per-service sub-generators rather than themselves.
                    switch (lGene_Thermo)
                    {
                        case IMoteur_Generateur_Thermodynamique_Double_service lGen_DoubleService:
                        {
                            // Only the heating sub-generator is tested for presence. It marks that
                            // this unit's sub-generators were already added, which keeps repeated
                            // calls from adding them twice.
                            if (!lSource_Amont.Generateurs_Thermodynamiques_connectes.Contains(lGen_DoubleService.Generateur_Thermo_Chauffage))
                            {
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(lGen_DoubleService.Generateur_Thermo_Chauffage);
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(lGen_DoubleService.Generateur_Thermo_ECS);
                                // The link back is set on the outer unit, not on its
                                // sub-generators.
                                thermo.Source_Amont = lSource_Amont;
                            }

                            break;
                        }
                        // Triple service registers three sub-generators: heating, domestic hot
                        // water and cooling.
                        case IMoteur_Generateur_Thermodynamique_Triple_service _:
                        {
                            if (!lSource_Amont.Generateurs_Thermodynamiques_connectes.Contains(((IMoteur_Generateur_Thermodynamique_Triple_service)lGene_Thermo).Generateur_Thermo_Chauffage))
                            {
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(((IMoteur_Generateur_Thermodynamique_Triple_service)lGene_Thermo).Generateur_Thermo_Chauffage);
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(((IMoteur_Generateur_Thermodynamique_Triple_service)lGene_Thermo).Generateur_Thermo_ECS);
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(((IMoteur_Generateur_Thermodynamique_Triple_service)lGene_Thermo).Generateur_Thermo_Refroidissement);
                                thermo.Source_Amont = lSource_Amont;
                            }
                            break;
                        }
                        // A reversible unit registers its heating and cooling sub-generators.
                        case IMoteur_Generateur_Thermodynamique_Reversible _:
                        {
                            if (!lSource_Amont.Generateurs_Thermodynamiques_connectes.Contains(((IMoteur_Generateur_Thermodynamique_Reversible)lGene_Thermo).Generateur_Thermo_Chauffage))
                            {
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(((IMoteur_Generateur_Thermodynamique_Reversible)lGene_Thermo).Generateur_Thermo_Chauffage);
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(((IMoteur_Generateur_Thermodynamique_Reversible)lGene_Thermo).Generateur_Thermo_Refroidissement);
                                thermo.Source_Amont = lSource_Amont;
                            }

                            break;
                        }
                        // Single-service units register themselves, guarded by the same presence
                        // test.
                        default:
                        {
                            if (!lSource_Amont.Generateurs_Thermodynamiques_connectes.Contains(thermo))
                            {
                                lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(thermo);
                                thermo.Source_Amont = lSource_Amont;
                            }
                            break;
                        }
                    }
                }
            }

            // Independent check on the concrete reversible class: each half is matched against its
            // own Id_Source_Amont, so the heating and cooling sides can be tied to different
            // sources. Each matching half gets its own Source_Amont.
            if (lGene_Thermo is COMETH_Generateur_Thermodynamique_Reversible thermo_reversible)
            {
                if (thermo_reversible.Generateur_Thermo_Chauffage.Id_Source_Amont == lSource_Amont.Index)
                {
                    lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(thermo_reversible.Generateur_Thermo_Chauffage);
                    thermo_reversible.Generateur_Thermo_Chauffage.Source_Amont = lSource_Amont;
                }
                if (thermo_reversible.Generateur_Thermo_Refroidissement.Id_Source_Amont == lSource_Amont.Index)
                {
                    lSource_Amont.Generateurs_Thermodynamiques_connectes.Add(thermo_reversible.Generateur_Thermo_Refroidissement);
                    thermo_reversible.Generateur_Thermo_Refroidissement.Source_Amont = lSource_Amont;
                }
            }
        }

        /// <summary>
        /// Pour chauffage, refroidissement et ECS
        /// </summary>
        private void Calcul_Ratio_Repartition_Surfaciques()
        {
            // Three Adess totals are summed first. Each distribution's share is then its own Adess
            // over the total for its service, stored under the distribution's Index. Example:
            // heating distributions with Adess 300 and 100 give a total of 400 and ratios 0.75 and
            // 0.25.
            double lSai_A_dess_Ch = 0;
            double lSai_A_dess_Fr = 0;
            double lSai_A_dess_Ecs = 0;

            foreach (IMoteur_Distribution_Intergroupe_Chaud Dist_Prim_Ch in m_Dist_Primaire_Chaud_Collection)
            {
                lSai_A_dess_Ch += Dist_Prim_Ch.Ges_Reg_Primaire_Chaud.Adess;
            }
            foreach (COMETH_Distribution_Intergroupe_Froid Dist_Prim_Fr in m_Dist_Primaire_Froid_Collection)
            {
                lSai_A_dess_Fr += Dist_Prim_Fr.Ges_Reg_Primaire_Froid.Adess;
            }
            foreach (IMoteur_Distribution_Intergroupe_ECS Dist_Prim_Ecs in m_Dist_Primaire_ECS_Collection)
            {
                lSai_A_dess_Ecs += Dist_Prim_Ecs.Adess_e;
            }


            // Ratios are written only after all three totals are complete. If a service's total is
            // 0 while it has distributions, each of its ratios is 0/0 and becomes NaN in double
            // arithmetic.
            foreach (IMoteur_Distribution_Intergroupe_Chaud Dist_Prim_Ch in m_Dist_Primaire_Chaud_Collection)
            {
                m_Rat_Surf_Dess_Ch[Dist_Prim_Ch.Index] = Dist_Prim_Ch.Ges_Reg_Primaire_Chaud.Adess / lSai_A_dess_Ch;
            }
            foreach (COMETH_Distribution_Intergroupe_Froid Dist_Prim_Fr in m_Dist_Primaire_Froid_Collection)
            {
                m_Rat_Surf_Dess_Fr[Dist_Prim_Fr.Index] = Dist_Prim_Fr.Ges_Reg_Primaire_Froid.Adess / lSai_A_dess_Fr;
            }
            foreach (IMoteur_Distribution_Intergroupe_ECS Dist_Prim_Ecs in m_Dist_Primaire_ECS_Collection)
            {
                m_Rat_Surf_Dess_Ecs[Dist_Prim_Ecs.Index] = Dist_Prim_Ecs.Adess_e / lSai_A_dess_Ecs;
            }

            // Combined heating plus hot-water Adess; cooling is left out of this sum.
            m_A_dess_Ch_ECS = lSai_A_dess_Ch + lSai_A_dess_Ecs;
        }

        /// <summary>
        /// For each service, accumulates nominal power weighted by Rdim over the generators
        /// providing it and records each provider's position. It then sets each provider's ratio to
        /// its weighted power over the total. Example: two heating generators with Pn_Gen_Ch 10 and
        /// 30 and Rdim 1 give a total of 40 and ratios 0.25 and 0.75.
        /// </summary>
        protected void Calcul_Ratio_Repartitions_Puissances_Nominales_Generateurs()
        {
            // i is the generator's position in m_Generateur_Collection, used as the key in the
            // ratio maps and as the entry in the position lists.
            int i = 0;
            foreach (IMoteur_Generateur lGenerateur in m_Generateur_Collection)
            {
                // Same heating membership as Is_Chauffage. The direct cast below throws
                // InvalidCastException if a generator with this Id_Fou_Gen does not implement
                // IMoteur_Service_Chauffage.
                if ((lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_Refroidissement) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
                {
                    // The totals are accumulated with += and not reset in this method, so they
                    // must start at zero for one call's ratios of a service to sum to 1.
                    m_Pngen_Tot_Ch += ((IMoteur_Service_Chauffage)lGenerateur).Pn_Gen_Ch * lGenerateur.Data.Rdim;
                    // Registers the key with a placeholder 0; the real ratio is written in the
                    // second pass once the total is known.
                    m_Rat_Pngen_Ch.Add(i, 0);
                    // Tri_Generateur_Ch_Fr_Ecs also appends to these position lists, and none of
                    // them is cleared here, so each call adds further entries.
                    m_List_Pos_Gen_Ch.Add(i);
                }
                if ((lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_Refroidissement) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
                {
                    m_Pngen_Tot_Fr += ((IMoteur_Service_Refroidissement)lGenerateur).Pn_Gen_Fr * lGenerateur.Data.Rdim;
                    m_Rat_Pngen_Fr.Add(i, 0);
                    m_List_Pos_Gen_Fr.Add(i);
                }
                if ((lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) || (lGenerateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
                {
                    m_Pngen_Tot_Ecs += ((IMoteur_Service_ECS)lGenerateur).Pn_Gen_Ecs * lGenerateur.Data.Rdim;
                    m_Rat_Pngen_Ecs.Add(i, 0);
                    m_List_Pos_Gen_Ecs.Add(i);
                }
                i++;
            }

            // Second pass, run only after the total covers every provider, so the ratios of a
            // service add up to 1.
            foreach (int j in m_List_Pos_Gen_Ch)
            {
                m_Rat_Pngen_Ch[j] = (m_Generateur_Collection[j].Data.Rdim * ((IMoteur_Service_Chauffage)m_Generateur_Collection[j]).Pn_Gen_Ch) / m_Pngen_Tot_Ch;
            }

            foreach (int j in m_List_Pos_Gen_Fr)
            {
                m_Rat_Pngen_Fr[j] = (m_Generateur_Collection[j].Data.Rdim * ((IMoteur_Service_Refroidissement)m_Generateur_Collection[j]).Pn_Gen_Fr) / m_Pngen_Tot_Fr;
            }

            foreach (int j in m_List_Pos_Gen_Ecs)
            {
                m_Rat_Pngen_Ecs[j] = (m_Generateur_Collection[j].Data.Rdim * ((IMoteur_Service_ECS)m_Generateur_Collection[j]).Pn_Gen_Ecs) / m_Pngen_Tot_Ecs;
            }
        }

        /// <summary>
        /// Tells whether a service type includes heating: plain heating and the three multi-service
        /// combinations that contain it.
        /// </summary>
        private bool Is_Chauffage(RT_Types_Fonctionnements_Generateur aId_Fou_Gen)
        {
            if ((aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage) ||
                (aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_Refroidissement) ||
                (aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) ||
                (aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tells whether a service type includes domestic hot water: plain hot water, heating plus
        /// hot water, and full multi-service. Heating plus cooling is excluded.
        /// </summary>
        private bool Is_ECS(RT_Types_Fonctionnements_Generateur aId_Fou_Gen)
        {
            if ((aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS) ||
                (aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) ||
                (aId_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the three per-service position lists with generator positions, like the first pass
        /// of Calcul_Ratio_Repartitions_Puissances_Nominales_Generateurs. The difference is that
        /// multi-service generators listed as base/backup for a service are kept out of that
        /// service's list.
        /// </summary>
        private void Tri_Generateur_Ch_Fr_Ecs()
        {
            int i = 0;
            foreach (IMoteur_Generateur gen in m_Generateur_Collection)
            {
                // Plain heating and heating plus cooling always join. Heating plus hot water and
                // full multi-service join only when absent from m_Generateurs_Base_Appoint_CH.
                if ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage) || (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_Refroidissement)
                     || ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) && !m_Generateurs_Base_Appoint_CH.Contains(gen))
                     || ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service) && !m_Generateurs_Base_Appoint_CH.Contains(gen)))
                    m_List_Pos_Gen_Ch.Add(i);

                // Cooling has no base/backup exclusion.
                if ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement) || (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_Refroidissement) || (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
                    m_List_Pos_Gen_Fr.Add(i);

                // Hot water mirrors heating, using m_Generateurs_Base_Appoint_ECS. One generator
                // may land in several lists.
                if ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                     || ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service) && !m_Generateurs_Base_Appoint_ECS.Contains(gen))
                     || ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) && !m_Generateurs_Base_Appoint_ECS.Contains(gen))
                  )
                    m_List_Pos_Gen_Ecs.Add(i);
                i++;
            }
        }

        /// <summary>
        /// Collects only heating plus hot-water generators into m_List_Pos_Gen_Ch_Ecs, appending to
        /// whatever the list already holds.
        /// </summary>
        private void Tri_Generateur_Ch_Ecs()
        {
            int i = 0;
            foreach (IMoteur_Generateur gen in m_Generateur_Collection)
            {
                if (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS)
                {
                    m_List_Pos_Gen_Ch_Ecs.Add(i);
                }
                i++;
            }
        }

        /// <summary>
        /// Collects the generators that serve several services from one unit. Heating plus hot
        /// water and full multi-service go to m_List_Pos_Gen_Ch_Ecs; full multi-service alone goes
        /// to m_List_Pos_Gen_Fr_Ecs, so such a generator appears in both lists.
        /// </summary>
        private void Tri_Generateur_MultiPoste_Ch_Fr_Ecs()
        {
            int i = 0;
            foreach (IMoteur_Generateur gen in m_Generateur_Collection)
            {
                if ((gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_Chauffage_ECS) || (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service))
                {
                    m_List_Pos_Gen_Ch_Ecs.Add(i);
                }
                i++;
            }
            // The position counter is reset because the second loop walks the collection again
            // from the start.
            i = 0;
            foreach (IMoteur_Generateur gen in m_Generateur_Collection)
            {
                if (gen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Multi_service)
                {
                    m_List_Pos_Gen_Fr_Ecs.Add(i);
                }
                i++;
            }
        }

        /// <summary>
        /// Reorders m_List_Pos_Gen_Ch_Ecs by decreasing heating nominal power and leaves the
        /// matching powers in m_Pngen_Ch_Ecs. Slot n holds the power of the generator at list entry
        /// n.
        /// </summary>
        private void Tri_Generateurs_Ch_Ecs_Selon_Puissances_Nominales()
        {
            int i = 0;
            int Place_Tri;
            double Pn_Tri;

            // One slot more than the list size; the last slot is never written and stays 0. The
            // array is allocated even for an empty list, giving a one-slot array.
            m_Pngen_Ch_Ecs = new double[m_List_Pos_Gen_Ch_Ecs.Count + 1];
            if (m_List_Pos_Gen_Ch_Ecs.Count != 0)
            {
                // Powers are copied in list order so the array and the list start aligned.
                foreach (int j in m_List_Pos_Gen_Ch_Ecs)
                {
                    m_Pngen_Ch_Ecs[i] = ((IMoteur_Service_Chauffage)m_Generateur_Collection[j]).Pn_Gen_Ch;
                    i += 1;
                }
                // Exchange sort: each slot j is compared with every later slot and swapped when
                // the later one is larger, so after pass j slot j holds the largest remaining
                // power. Example: powers 10, 30, 20 at positions 4, 7, 9 end as 30, 20, 10 at
                // positions 7, 9, 4.
                for (int j = 0; j < m_List_Pos_Gen_Ch_Ecs.Count - 1; j++)
                {
                    for (int k = j + 1; k < m_List_Pos_Gen_Ch_Ecs.Count; k++)
                    {
                        if (m_Pngen_Ch_Ecs[j] < m_Pngen_Ch_Ecs[k])
                        {
                            Pn_Tri = m_Pngen_Ch_Ecs[k];
                            m_Pngen_Ch_Ecs[k] = m_Pngen_Ch_Ecs[j];
                            m_Pngen_Ch_Ecs[j] = Pn_Tri;
                            // The position is swapped together with the power so both sequences
                            // stay aligned.
                            Place_Tri = m_List_Pos_Gen_Ch_Ecs[k];
                            m_List_Pos_Gen_Ch_Ecs[k] = m_List_Pos_Gen_Ch_Ecs[j];
                            m_List_Pos_Gen_Ch_Ecs[j] = Place_Tri;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same descending sort for m_List_Pos_Gen_Fr_Ecs, keyed on cooling nominal power
        /// Pn_Gen_Fr. Each listed generator must implement IMoteur_Service_Refroidissement or the
        /// cast throws.
        /// </summary>
        private void Tri_Generateurs_Fr_Ecs_Selon_Puissances_Nominales()
        {
            int i = 0;
            int Place_Tri;
            double Pn_Tri;

            // As in the heating/hot-water sort, the extra trailing slot stays 0.
            m_Pngen_Fr_Ecs = new double[m_List_Pos_Gen_Fr_Ecs.Count + 1];
            if (m_List_Pos_Gen_Fr_Ecs.Count != 0)
            {
                foreach (int j in m_List_Pos_Gen_Fr_Ecs)
                {
                    m_Pngen_Fr_Ecs[i] = ((IMoteur_Service_Refroidissement)m_Generateur_Collection[j]).Pn_Gen_Fr;
                    i += 1;
                }
                for (int j = 0; j < m_List_Pos_Gen_Fr_Ecs.Count - 1; j++)
                {
                    for (int k = j + 1; k < m_List_Pos_Gen_Fr_Ecs.Count; k++)
                    {
                        if (m_Pngen_Fr_Ecs[j] < m_Pngen_Fr_Ecs[k])
                        {
                            Pn_Tri = m_Pngen_Fr_Ecs[k];
                            m_Pngen_Fr_Ecs[k] = m_Pngen_Fr_Ecs[j];
                            m_Pngen_Fr_Ecs[j] = Pn_Tri;
                            Place_Tri = m_List_Pos_Gen_Fr_Ecs[k];
                            m_List_Pos_Gen_Fr_Ecs[k] = m_List_Pos_Gen_Fr_Ecs[j];
                            m_List_Pos_Gen_Fr_Ecs[j] = Place_Tri;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reorders each per-service position list by increasing priority index, so the generator
        /// with the smallest Idpriorite comes first. A priority of 0 raises a SimulationException
        /// naming the generator, which stops the method before later services are sorted.
        /// </summary>
        private void Tri_Generateurs_Selon_Priorite()
        {
            // i, l and k are the fill counters for the heating, cooling and hot-water priority
            // arrays; i and j are then reused as sort indexes.
            int i = 0;
            int j = 0;
            int k = 0;
            int l = 0;
            int Place_Tri;
            int Pri_Tri;
            int[] Pri_Gen_Ch;
            int[] Pri_Gen_Fr;
            int[] Pri_Gen_Ecs;

            // Arrays are sized exactly to the lists, with no extra slot, and stay aligned with
            // them entry by entry.
            Pri_Gen_Ch = new int[m_List_Pos_Gen_Ch.Count];
            Pri_Gen_Fr = new int[m_List_Pos_Gen_Fr.Count];
            Pri_Gen_Ecs = new int[m_List_Pos_Gen_Ecs.Count];

            if (m_List_Pos_Gen_Ch.Count != 0)
            {
                foreach (int lPos in m_List_Pos_Gen_Ch)
                {
                    // Heating priority comes from the service data, or else from a ballon
                    // assembly's data. If Data is neither, the slot keeps its default 0 and sorts
                    // before any positive priority.
                    if (m_Generateur_Collection[lPos].Data is IData_Service_Chauffage iDataService)
                    {
                        if (iDataService.Idpriorite_Ch != 0)
                            Pri_Gen_Ch[i] = iDataService.Idpriorite_Ch;
                        else
                            throw new SimulationException("le generateur nommé : " + m_Generateur_Collection[lPos].Data.Name + " a un un index de priorité en chaud nul!");
                    }
                    else if (m_Generateur_Collection[lPos].Data is ICOMETH_Data_Assemblage_Ballon iDataAssBal)
                    {
                        if (iDataAssBal.Idpriorite_Ch != 0)
                            Pri_Gen_Ch[i] = iDataAssBal.Idpriorite_Ch;
                        else
                            throw new SimulationException("le generateur nommé : " + m_Generateur_Collection[lPos].Data.Name + " a un un index de priorité en chaud nul!");
                    }

                    i++;
                }
                // Exchange sort as in the power sorts, but ascending: swap when the earlier
                // priority is greater. Example: priorities 3, 1, 2 at positions 5, 6, 8 end as 1,
                // 2, 3 at positions 6, 8, 5.
                for (i = 0; i < m_List_Pos_Gen_Ch.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Ch.Count; j++)
                    {
                        if (Pri_Gen_Ch[i] > Pri_Gen_Ch[j])
                        {
                            Pri_Tri = Pri_Gen_Ch[j];
                            Pri_Gen_Ch[j] = Pri_Gen_Ch[i];
                            Pri_Gen_Ch[i] = Pri_Tri;
                            Place_Tri = m_List_Pos_Gen_Ch[j];
                            m_List_Pos_Gen_Ch[j] = m_List_Pos_Gen_Ch[i];
                            m_List_Pos_Gen_Ch[i] = Place_Tri;
                        }
                    }
                }
            }

            if (m_List_Pos_Gen_Fr.Count != 0)
            {
                foreach (int lPos in m_List_Pos_Gen_Fr)
                {
                    // Cooling data is read through an as-cast with no fallback, so Data must
                    // implement IData_Service_Refroidissement or the member access throws.
                    if ((m_Generateur_Collection[lPos].Data as IData_Service_Refroidissement).Idpriorite_Fr != 0)
                        Pri_Gen_Fr[l] = (m_Generateur_Collection[lPos].Data as IData_Service_Refroidissement).Idpriorite_Fr;
                    else
                        throw new SimulationException("le generateur nommé : " + m_Generateur_Collection[lPos].Data.Name + " a un un index de priorité en froid nul!");
                    l++;
                }
                for (i = 0; i < m_List_Pos_Gen_Fr.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Fr.Count; j++)
                    {
                        if (Pri_Gen_Fr[i] > Pri_Gen_Fr[j])
                        {
                            Pri_Tri = Pri_Gen_Fr[j];
                            Pri_Gen_Fr[j] = Pri_Gen_Fr[i];
                            Pri_Gen_Fr[i] = Pri_Tri;
                            Place_Tri = m_List_Pos_Gen_Fr[j];
                            m_List_Pos_Gen_Fr[j] = m_List_Pos_Gen_Fr[i];
                            m_List_Pos_Gen_Fr[i] = Place_Tri;
                        }
                    }
                }
            }

            if (m_List_Pos_Gen_Ecs.Count != 0)
            {
                foreach (int lPos in m_List_Pos_Gen_Ecs)
                {
                    // Hot-water priority is read from service data and then from ballon assembly
                    // data in two separate tests. If Data implements both, the ballon value
                    // overwrites the first; if neither, the slot stays 0.
                    if (m_Generateur_Collection[lPos].Data is IData_Service_ECS iDataService)
                    {
                        if (iDataService.Idpriorite_Ecs != 0)
                            Pri_Gen_Ecs[k] = iDataService.Idpriorite_Ecs;
                        else
                            throw new SimulationException("le generateur nommé : " + m_Generateur_Collection[lPos].Data.Name + " a un un index de priorité en ECS nul!");
                    }

                    if (m_Generateur_Collection[lPos].Data is ICOMETH_Data_Assemblage_Ballon iDataAssBal)
                    {
                        if (iDataAssBal.Idpriorite_Ecs != 0)
                            Pri_Gen_Ecs[k] = iDataAssBal.Idpriorite_Ecs;
                        else
                            throw new SimulationException("le generateur nommé : " + m_Generateur_Collection[lPos].Data.Name + " a un un index de priorité en ECS nul!");
                    }
                    k++;
                }
                // Ascending sort, same scheme as heating.
                for (i = 0; i < m_List_Pos_Gen_Ecs.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Ecs.Count; j++)
                    {
                        if (Pri_Gen_Ecs[i] > Pri_Gen_Ecs[j])
                        {
                            Pri_Tri = Pri_Gen_Ecs[j];
                            Pri_Gen_Ecs[j] = Pri_Gen_Ecs[i];
                            Pri_Gen_Ecs[i] = Pri_Tri;
                            Place_Tri = m_List_Pos_Gen_Ecs[j];
                            m_List_Pos_Gen_Ecs[j] = m_List_Pos_Gen_Ecs[i];
                            m_List_Pos_Gen_Ecs[i] = Place_Tri;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reorders the three per-service position lists by decreasing nominal power of their own
        /// service and fills m_Pngen_Ch, m_Pngen_Fr and m_Pngen_Ecs aligned with them. It
        /// rearranges the same lists as Tri_Generateurs_Selon_Priorite, so the order left is that
        /// of whichever sort ran last.
        /// </summary>
        private void Tri_Generateurs_Selon_Puissances_Nominales()
        {
            int i = 0;
            int j = 0;
            int k = 0;
            int l = 0;
            int Place_Tri;
            double Pn_Tri;

            // Each power array has one trailing slot beyond its list; it is never written and
            // stays 0.
            m_Pngen_Ch = new double[m_List_Pos_Gen_Ch.Count + 1];
            m_Pngen_Fr = new double[m_List_Pos_Gen_Fr.Count + 1];
            m_Pngen_Ecs = new double[m_List_Pos_Gen_Ecs.Count + 1];

            if (m_List_Pos_Gen_Ch.Count != 0)
            {
                // Each listed generator must implement the service interface of its list, or the
                // cast throws InvalidCastException.
                foreach (int lPos in m_List_Pos_Gen_Ch)
                {
                    m_Pngen_Ch[i] = ((IMoteur_Service_Chauffage)m_Generateur_Collection[lPos]).Pn_Gen_Ch;
                    i += 1;
                }
                // Descending exchange sort, swapping power and position together. The test is
                // strict, so two equal powers are never swapped with each other directly.
                for (i = 0; i < m_List_Pos_Gen_Ch.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Ch.Count; j++)
                    {
                        if (m_Pngen_Ch[i] < m_Pngen_Ch[j])
                        {
                            Pn_Tri = m_Pngen_Ch[j];
                            m_Pngen_Ch[j] = m_Pngen_Ch[i];
                            m_Pngen_Ch[i] = Pn_Tri;
                            Place_Tri = m_List_Pos_Gen_Ch[j];
                            m_List_Pos_Gen_Ch[j] = m_List_Pos_Gen_Ch[i];
                            m_List_Pos_Gen_Ch[i] = Place_Tri;
                        }
                    }
                }
            }

            // Cooling fills with its own counter l, since i was reused by the heating sort.
            if (m_List_Pos_Gen_Fr.Count != 0)
            {
                foreach (int lPos in m_List_Pos_Gen_Fr)
                {
                    m_Pngen_Fr[l] = ((IMoteur_Service_Refroidissement)m_Generateur_Collection[lPos]).Pn_Gen_Fr;
                    l += 1;
                }
                for (i = 0; i < m_List_Pos_Gen_Fr.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Fr.Count; j++)
                    {
                        if (m_Pngen_Fr[i] < m_Pngen_Fr[j])
                        {
                            Pn_Tri = m_Pngen_Fr[j];
                            m_Pngen_Fr[j] = m_Pngen_Fr[i];
                            m_Pngen_Fr[i] = Pn_Tri;
                            Place_Tri = m_List_Pos_Gen_Fr[j];
                            m_List_Pos_Gen_Fr[j] = m_List_Pos_Gen_Fr[i];
                            m_List_Pos_Gen_Fr[i] = Place_Tri;
                        }
                    }
                }
            }

            // Hot water likewise fills with its own counter k.
            if (m_List_Pos_Gen_Ecs.Count != 0)
            {
                foreach (int lPos in m_List_Pos_Gen_Ecs)
                {
                    m_Pngen_Ecs[k] = ((IMoteur_Service_ECS)m_Generateur_Collection[lPos]).Pn_Gen_Ecs;
                    k += 1;
                }
                for (i = 0; i < m_List_Pos_Gen_Ecs.Count - 1; i++)
                {
                    for (j = i + 1; j < m_List_Pos_Gen_Ecs.Count; j++)
                    {
                        if (m_Pngen_Ecs[i] < m_Pngen_Ecs[j])
                        {
                            Pn_Tri = m_Pngen_Ecs[j];
                            m_Pngen_Ecs[j] = m_Pngen_Ecs[i];
                            m_Pngen_Ecs[i] = Pn_Tri;
                            Place_Tri = m_List_Pos_Gen_Ecs[j];
                            m_List_Pos_Gen_Ecs[j] = m_List_Pos_Gen_Ecs[i];
                            m_List_Pos_Gen_Ecs[i] = Place_Tri;
                        }
                    }
                }
            }
        }
    }
}
