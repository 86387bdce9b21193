/*
 * Keeps a process-wide registry of COMETH_Environnement_ProcheDuProjetCourant objects keyed by an
 * integer, and every access takes the single lock syncRoot. AddEnvironnementProche must run before
 * get_Environnement_Proche for the same key, and RemoveEnvironnement_Proche drops the entry
 * belonging to the calling thread.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using COMETH.Exceptions;
using System.Threading;

namespace COMETH.Moteur.Eex.Meteo
{
    public class COMETH_Environnement_Proche : IObjetBase
    {
        #region private champ
        private static Dictionary<int,COMETH_Environnement_ProcheDuProjetCourant> _map;
        private static Object syncRoot = new Object();
        #endregion
        #region Constructeur
        private COMETH_Environnement_Proche()
        {
            _map = new Dictionary<int, COMETH_Environnement_ProcheDuProjetCourant>(0);
        }
        #endregion
        #region Methof
        public static COMETH_Environnement_ProcheDuProjetCourant get_Environnement_Proche(int managedThreadId)
        {
            lock (syncRoot)
            {
                // The map is created on first use by either a lookup or an add.
                if (_map == null)
                    _map = new Dictionary<int, COMETH_Environnement_ProcheDuProjetCourant>(0);

                if (!_map.ContainsKey(managedThreadId))
                {
                    // A missing key throws SimulationException rather than returning null.
                    throw new SimulationException("L'environnement proche "+managedThreadId +" n'a pas été initialisé."+
                        "Vérifiez l'appel à la méthode COMETH_PoolDeCadenceur.Add_Cadenceur().");
                }

                return _map[managedThreadId];
            }

  
        }
        public static void RemoveEnvironnement_Proche()
        {
            lock (syncRoot)
            {
                // Removes by the calling thread's ManagedThreadId, so it only drops an entry whose
                // Index equals that id; an absent key is ignored.
                if (_map != null)
                    _map.Remove(Thread.CurrentThread.ManagedThreadId);
            }
        }
        public static void AddEnvironnementProche(COMETH_Environnement_ProcheDuProjetCourant cOMETH_Environnement_ProcheDuProjetCourant)
        {
            lock (syncRoot)
            {
                if (_map == null)
                    _map = new Dictionary<int, COMETH_Environnement_ProcheDuProjetCourant>(0);
                // Entries are keyed by the object's Index, so a second object with the same Index
                // replaces the first.
                _map[cOMETH_Environnement_ProcheDuProjetCourant.Index] = cOMETH_Environnement_ProcheDuProjetCourant;
            }
        }
        #endregion Methof

        #region Interface IObjetBase
        public int Index
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
        #endregion Interface IObjetBase
    }
}
