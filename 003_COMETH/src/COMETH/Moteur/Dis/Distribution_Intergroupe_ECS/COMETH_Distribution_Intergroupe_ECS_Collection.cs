/*
 * Holds every primary hot water distribution engine and runs them each hour in a fixed order:
 * first each engine's secondary collection, then the engine, then the split of its results to the
 * emitter groups. It totals the upstream heat demand and the reheater energy, and turns the
 * engines' enclosure indicators into a single flag. Init must run first: it adds up the emitter
 * areas, starts the secondary collections and the engines, and records the highest mean
 * temperature. Read-only properties combine the engines' temperatures, flows and volumes, and
 * return sentinel values when an item is not the concrete engine type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMETH.Moteur.Projet;
using RE2020.Extensions.Distribution_Groupe_ECS;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using COMETH.Exceptions;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe_ECS
{
    internal class COMETH_Distribution_Intergroupe_ECS_Collection : COMETH_Collection_Base<IMoteur_Distribution_Intergroupe_ECS>
    {
        /// <summary>
        /// Sum of Phi_Sys_Prim_Ecs over all engines for the current hour; Run resets it and then
        /// rebuilds it.
        /// </summary>
        double m_Qw_prim;

        #region Class members

        /// <summary>
        /// Becomes 1 when any engine reports id_encl_e above 0 during Run, and stays 0 otherwise.
        /// </summary>
        int m_Id_encl_e;
        #region Dictionnaires pour les broadcasts de puissances spécifiques à chaque distribution intergroupe

        /// <summary>
        /// A chaque distribution interne donne la liste des émetteurs sur lequel les pertes seront broadcastés
        /// </summary>
        private Dictionary<int, List<Broadcast_Pertes>> m_Broadcast_Pertes_vc_Prim_Collection = new Dictionary<int, List<Broadcast_Pertes>>();

        /// <summary>
        /// A chaque distribution interne donne la liste des émetteurs sur lequel les consos seront broadcastés
        /// </summary>
        private Dictionary<int, List<Broadcast_Conso>> m_Broadcast_Conso_Prim_Collection = new Dictionary<int, List<Broadcast_Conso>>();

        #endregion
        double m_W_rechauf_e = 0;
        #endregion

        #region Constructor

        public COMETH_Distribution_Intergroupe_ECS_Collection()
        {
           
        }

        #endregion

        #region Properties

        public double Qw_prim
        {
            get { return m_Qw_prim; }
        }

        public double W_rechauf_e
        {
            get
            {
                return m_W_rechauf_e;
            }
        }
        public double Max_Theta_moy
        {
            get;
            set;
        }

        /// <summary>
        /// Return temperature weighted by each engine's demand. Example: demands 10 and 30 with
        /// returns 50 and 55 give (500 + 1650) / 40 = 53.75. When the total demand is 0 it falls
        /// back to T_depart, and it returns −99 as soon as an item is not the concrete type.
        /// </summary>
        public Double T_retour
        {
            get
            {
                Double T_retour = 0.0, tempTRetour = 0.0, Debit_Total = 0.0;
                foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Intergr_ECS in this)
                {
                    if (lDist_Intergr_ECS is COMETH_Distribution_Intergroupe_ECS)
                    {
                        tempTRetour = (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).Phi_Sys_Prim_Ecs * (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).Theta_retour_prim_e + tempTRetour;
                        Debit_Total += (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).Phi_Sys_Prim_Ecs;
                    }
                    else return -99.0;
                }
                if (Debit_Total > 0)
                {
                    T_retour = tempTRetour / Debit_Total;
                }
                else
                    T_retour = this.T_depart;

                return T_retour;
            }
        }
        /// <summary>
        /// Highest supply temperature across engines; it starts at −99, so an empty collection also
        /// returns −99.
        /// </summary>
        public Double T_depart
        {
            get
            {
                Double T_depart = -99.0;
                foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Intergr_ECS in this)
                {

                    if (lDist_Intergr_ECS is COMETH_Distribution_Intergroupe_ECS)
                        T_depart = Math.Max((lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).Theta_depart_prim_e, T_depart);
                    else
                        return -99.0;
                }
                return T_depart;
            }
        }

        /// <summary>
        /// Sums of the engine values; −1 signals an item of another type.
        /// </summary>
        public double qv_boucle_e
        {
            get
            {
                double qv_boucle_e = 0;
                foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Intergr_ECS in this)
                {

                    if (lDist_Intergr_ECS is COMETH_Distribution_Intergroupe_ECS)
                    {
                        qv_boucle_e = (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).qv_boucle_e + qv_boucle_e;
                    }
                    else
                        return -1.0;
                }
                return qv_boucle_e;
            }
        }

        public double Qw_rechauboucle
        {
            get
            {
                double Qw_rechauboucle = 0;
                foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Intergr_ECS in this)
                {
                    if (lDist_Intergr_ECS is COMETH_Distribution_Intergroupe_ECS)
                    {
                        Qw_rechauboucle = (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).Qw_rechauboucle + Qw_rechauboucle;
                    }
                    else
                        return -1.0;
                }
                return Qw_rechauboucle;
            }
        }

        public double V_ef_ECS
        {
            get
            {
                double V_ef_ECS = 0;
                foreach (IMoteur_Distribution_Intergroupe_ECS lDist_Intergr_ECS in this)
                {

                    if (lDist_Intergr_ECS is COMETH_Distribution_Intergroupe_ECS)
                    {
                        V_ef_ECS = (lDist_Intergr_ECS as COMETH_Distribution_Intergroupe_ECS).V_ef_e + V_ef_ECS;
                    }
                    else
                        return -1.0;
                }
                return V_ef_ECS;
            }
        }

        /// <summary>
        /// A chaque distribution interne donne la liste des émetteurs sur lequel les pertes seront broadcastés
        /// </summary>
        public Dictionary<int, List<Broadcast_Pertes>> Broadcast_Pertes_vc_Prim_Collection
        {
            get { return m_Broadcast_Pertes_vc_Prim_Collection; }
            set { m_Broadcast_Pertes_vc_Prim_Collection = value; }
        }

        /// <summary>
        /// A chaque distribution interne donne la liste des émetteurs sur lequel les consos seront broadcastés
        /// </summary>
        public Dictionary<int, List<Broadcast_Conso>> Broadcast_Conso_Prim_Collection
        {
            get { return m_Broadcast_Conso_Prim_Collection; }
            set { m_Broadcast_Conso_Prim_Collection = value; }
        }

        #endregion

        #region Horaire methods
        private void Init_horaire()
        {
            m_Qw_prim = 0;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Each engine's secondary collection is run with that engine's ratios before the engine
        /// itself, because the engine reads the secondary demand, supply temperature and volume.
        /// The summed demand is returned.
        /// </summary>
        public double Run()
        {
            Init_horaire();
            m_Qw_prim = 0;
            m_W_rechauf_e = 0;
            m_Id_encl_e = 0;

            foreach (IMoteur_Distribution_Intergroupe_ECS lDistpECS in this)
            {
                lDistpECS.Dist_Second_ECS_Collection.Run(lDistpECS.Rat_Bes_Gr_Ecs, lDistpECS.Rat_Surf_Gr_Ecs);
                lDistpECS.Run();
                Send_Donnnes_Aux_Groupes(lDistpECS);
                m_Qw_prim += lDistpECS.Phi_Sys_Prim_Ecs;
                m_W_rechauf_e += lDistpECS.W_rechauf_e;
                if (lDistpECS.id_encl_e > 0)
                    m_Id_encl_e = 1;
            }
            return m_Qw_prim;
        }
        #region Publication des groupes d'émetteurs à la distribution intergroupe ECS

        /// <summary>
        /// Publication des données d'entrée des groupes d'émetteurs 
        /// </summary>
        public void Send_Donnnes_Aux_Groupes(IMoteur_Distribution_Intergroupe_ECS lDistECS)
        {
            // Dictionnaires de travail     
            Dictionary<int, Double> lRes_p_ecs = new Dictionary<Int32, Double>(0);
            Dictionary<int, Double> lRes_Waux_prim = new Dictionary<Int32, Double>(0);

            foreach (int i in lDistECS.List_Gr)
            {
                lRes_p_ecs[i] = 0.0;
            }
            foreach (int i in lDistECS.List_Gr)
            {
                lRes_p_ecs[i] += lDistECS.Rat_Surf_Gr_Ecs[i] * lDistECS.phi_pertes_vc_prim_e;
            }
            foreach (int i in lDistECS.List_Gr)
            {
                lRes_Waux_prim[i] = 0;
            }
            foreach (int i in lDistECS.List_Gr)
            {
                lRes_Waux_prim[i] += lDistECS.Rat_Bes_Gr_Ecs[i] * lDistECS.W_aux_e;
            }
            foreach (Broadcast_Pertes vBroad in m_Broadcast_Pertes_vc_Prim_Collection[lDistECS.Index])
                vBroad(lRes_p_ecs);
            foreach (Broadcast_Conso vBroad in m_Broadcast_Conso_Prim_Collection[lDistECS.Index])
                vBroad(lRes_Waux_prim);

        }

        public int Id_encl_e
        {
            get
            {
                return m_Id_encl_e;
            }
        }
        #endregion

        #region Setup methods
        /// <summary>
        /// Méthode de setup chargée de l'attribution d'une méthode de calcul spécifique à chacun des moteurs de distribution intergroupe ECS
        /// </summary>
        public void Init()
        {
            foreach (IMoteur_Distribution_Intergroupe_ECS lDistECS in this)
            {
                foreach (IMoteur_Distribution_Groupe_ECS DistGr in lDistECS.Dist_Second_ECS_Collection)
                {
                    // Adds onto the current Adess_e rather than replacing it, so running Init
                    // again adds the areas a second time.
                    lDistECS.Adess_e += DistGr.Emetteur_ECS.Agr_em_e;
                }
                // The secondary collection is started before the engine, whose Init reads that
                // collection's supply temperature.
                lDistECS.Dist_Second_ECS_Collection.Init(lDistECS.Rat_Surf_Gr_Ecs, lDistECS.Adess_e);
                lDistECS.Init();
            }
            // Taken from each engine's theta_moy_prim_e, which the engine's Init has just seeded.
            Max_Theta_moy = 0.0;
            foreach (IMoteur_Distribution_Intergroupe_ECS item in this)
                Max_Theta_moy = Math.Max(item.theta_moy_prim_e, Max_Theta_moy);
        }
        #endregion

        #endregion

    }
}
