/*
 * Holds the heating intergroup loops and drives them together. Init works out each loop's surface
 * and need ratios per group, prepares the downstream group distributions when the last one is a
 * full network, and binds each loop's network calculation. On each step, Run solves a loop's
 * downstream distributions, then the loop itself, then splits its losses and auxiliary energy
 * among its groups. The shares go to callbacks registered per loop Index in three dictionaries.
 */
using RE2020.Extensions;
using Enums = RE2020.Extensions.Enums;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using System;
using System.Collections.Generic;
using System.Linq;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe
{
    class COMETH_Distribution_Intergroupe_Chaud_Collection : COMETH_Collection_Base<IMoteur_Distribution_Intergroupe_Chaud>
    {
        public COMETH_Distribution_Intergroupe_Chaud_Collection()
        {

        }
        /// <summary>
        /// Highest mean water temperature over the loops, seeded from the first one; it reflects
        /// the most recent Run.
        /// </summary>
        public Double Max_Theta_moy
        {
            get
            {
                Double lMax_Theta_moy = this[0].Theta_moy;
                foreach (IMoteur_Distribution_Intergroupe_Chaud lDist in this)
                {
                    lMax_Theta_moy = Math.Max(lDist.Theta_moy, lMax_Theta_moy);
                }

                return lMax_Theta_moy;
            }
        }
        /// <summary>
        /// Highest maximum heating temperature held by any loop's regulation object.
        /// </summary>
        public Double Theta_Max_Ch
        {
            get
            {
                Double lTheta_Max_Ch = this[0].Ges_Reg_Primaire_Chaud.Theta_Max_Ch;
                foreach (var lDist in this)
                {
                    lTheta_Max_Ch = Math.Max(lDist.Ges_Reg_Primaire_Chaud.Theta_Max_Ch, lTheta_Max_Ch);
                }
                return lTheta_Max_Ch;
            }
        }

        /// <summary>
        /// Callbacks keyed by loop Index. Send_Donnnes_Aux_Groupes reads each loop's key directly,
        /// so every loop needs an entry in all three dictionaries, even an empty list, or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        Dictionary<Int32, List<Projet.Broadcast_Pertes>> m_Broadcast_Pertes_vc_Prim_Collection = new Dictionary<Int32, List<Projet.Broadcast_Pertes>>();
        Dictionary<Int32, List<Projet.Broadcast_Pertes>> m_Broadcast_Pertes_vc_Circ_Prim_Collection = new Dictionary<Int32, List<Projet.Broadcast_Pertes>>();
        Dictionary<Int32, List<Projet.Broadcast_Conso>> m_Broadcast_Conso_Prim_Collection = new Dictionary<Int32, List<Projet.Broadcast_Conso>>();

        public Dictionary<Int32, List<Projet.Broadcast_Pertes>> Broadcast_Pertes_vc_Prim_Collection
        {
            get => m_Broadcast_Pertes_vc_Prim_Collection;
            set => m_Broadcast_Pertes_vc_Prim_Collection = value;
        }
        public Dictionary<Int32, List<Projet.Broadcast_Pertes>> Broadcast_Pertes_vc_Circ_Prim_Collection
        {
            get => m_Broadcast_Pertes_vc_Circ_Prim_Collection;
            set => m_Broadcast_Pertes_vc_Circ_Prim_Collection = value;
        }
        public Dictionary<Int32, List<Projet.Broadcast_Conso>> Broadcast_Conso_Prim_Collection
        {
            get => m_Broadcast_Conso_Prim_Collection;
            set => m_Broadcast_Conso_Prim_Collection = value;
        }

        /// <summary>
        /// Downstream distributions run first so the loop's regulation object sees their current
        /// requests; sharing comes last so the groups receive this step's values.
        /// </summary>
        public void Run()
        {
            foreach (var lDist in this)
            {
                // 1) Calcul régulation secondaire
                lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Run(lDist.Ges_Reg_Primaire_Chaud);

                // 2) Calcul de l'état de la distribution
                lDist.Run();

                // 3) Envoi au méthodes de calcul des énergies des groupes
                Send_Donnnes_Aux_Groupes(lDist);
            }
        }

        /// <summary>
        /// New per-group dictionaries are built on every call, so values handed to callbacks are
        /// not overwritten by later steps.
        /// </summary>
        public void Send_Donnnes_Aux_Groupes(IMoteur_Distribution_Intergroupe_Chaud lDistCh)
        {
            Dictionary<Int32, Double> Phi_pertes_vc = new Dictionary<int, double>(0);
            Dictionary<Int32, Double> Phi_circ_primaire = new Dictionary<int, double>(0);
            Dictionary<Int32, Double> Waux = new Dictionary<int, double>(0);

            // Zeroing happens in its own pass, so a group id listed twice receives its share
            // twice.
            foreach (Int32 lIdGr in lDistCh.List_Gr)
            {
                Phi_pertes_vc[lIdGr] = 0;
                Phi_circ_primaire[lIdGr] = 0;
                Waux[lIdGr] = 0;
            }

            // Vc loss and Vc auxiliary energy are split by surface ratio: with ratios 0.6 and 0.4
            // and a loss of 100, the groups get 60 and 40.
            foreach (Int32 lIdGr in lDistCh.List_Gr)
            {
                Double rat_surf_gr = lDistCh.Ges_Reg_Primaire_Chaud.Rat_Surf_Gr[lIdGr];
                Phi_pertes_vc[lIdGr] += rat_surf_gr * lDistCh.Phi_Pertes_Vc;
                Phi_circ_primaire[lIdGr] += rat_surf_gr * lDistCh.Phi_Aux_Vc;
            }

            // Pump electricity is split by need ratio rather than by surface.
            foreach (Int32 lIdGr in lDistCh.List_Gr)
            {
                Double rat_bes_gr = lDistCh.Ges_Reg_Primaire_Chaud.Rat_Bes_Gr[lIdGr];
                Waux[lIdGr] += rat_bes_gr * lDistCh.Waux;
            }

            foreach (Projet.Broadcast_Pertes lBroadcast in m_Broadcast_Pertes_vc_Prim_Collection[lDistCh.Index])
            {
                lBroadcast(Phi_pertes_vc);
            }
            foreach (Projet.Broadcast_Pertes lBroadcast in m_Broadcast_Pertes_vc_Circ_Prim_Collection[lDistCh.Index])
            {
                lBroadcast(Phi_circ_primaire);
            }
            foreach (Projet.Broadcast_Conso lBroadcast in m_Broadcast_Conso_Prim_Collection[lDistCh.Index])
            {
                lBroadcast(Waux);
            }
        }

        /// <summary>
        /// Must run before Run, because lDist.Init binds the network delegate that Run calls.
        /// </summary>
        public void Init()
        {
            foreach (var lDist in this)
            {
                // 1) Calcul des surfaces et besoins des groupes.
                lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Calcul_Ratio_Repartition_Surfaciques
                    ( lDist.Ges_Reg_Primaire_Chaud.Rat_Surf_Gr
                    , lDist.Ges_Reg_Primaire_Chaud.Rat_Surf_Dess_Gr
                    , lDist.Ges_Reg_Primaire_Chaud.Adess);

                // 2) Calcul de la régulation du secondaire en amont
                // Récupération du dernier secondaire
                IMoteur_Distribution_Groupe_Chaud lDistSecondLast = lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection[lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Count - 1];

                // Only when the last group distribution is RESEAU_COMPLET is the secondary
                // collection initialised and its maximum heating temperature passed to the loop's
                // regulation object; otherwise that value stays as it was.
                if (lDistSecondLast.Gestion_Regulation_Chaud.Type_2nd == Enums.RT_Type_2nd.RESEAU_COMPLET)
                {
                    lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Init();
                    lDist.Ges_Reg_Primaire_Chaud.Theta_Max_Ch = lDist.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Theta_Max_Ch;
                }

                // Set before lDist.Init so the loop starts from this value.
                lDist.Aut_Ch_Eff = 1;

                lDist.Init();
            }
        }
    }
}
