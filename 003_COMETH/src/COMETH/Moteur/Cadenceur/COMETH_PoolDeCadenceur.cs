/*
 * Keeps one clock per integer key in a static dictionary shared by all threads, and every access
 * takes the same lock. AddCadenceur stores a clock under its Index, replacing any earlier entry.
 * get_Cadenceur looks a clock up by a managed thread id, so it is found only if its Index was set
 * to that id. The dictionary is created on the first add, and removal does nothing before then or
 * for an absent key.
 */
using System.Collections.Generic;
using COMETH.Exceptions;

namespace COMETH.Moteur.Cadenceur
{
    public class COMETH_PoolDeCadenceur
    {
        static Dictionary<int, COMETH_CadenceurDuProjetCourant> _map;

        public static COMETH_CadenceurDuProjetCourant get_Cadenceur(int managedThreadId)
        {
            lock (syncRoot)
            {
                if (_map == null || !_map.ContainsKey(managedThreadId))
                {
                    throw new SimulationException("Le cadenceur " + managedThreadId.ToString() + " n'a pas été initialisé." +
                        "Vérifiez l'appel à la méthode COMETH_PoolDeCadenceur.Add_Cadenceur().");
                }
                return _map[managedThreadId];
            }
        }

        public static void RemoveCadenceur()
        {
            lock (syncRoot)
            {
                if (_map != null)
                    _map.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }

        public static void RemoveCadenceur(int managedThreadId)
        {
            lock (syncRoot)
            {
                if (_map != null)
                {
                    _map.Remove(managedThreadId);
                }
            }
        }

        public static void AddCadenceur(COMETH_CadenceurDuProjetCourant COMETH_CadenceurDuProjetCourant)
        {

            lock (syncRoot)
            {
                if (_map == null)
                    _map = new Dictionary<int, COMETH_CadenceurDuProjetCourant>();
                _map[COMETH_CadenceurDuProjetCourant.Index] = COMETH_CadenceurDuProjetCourant;
            }
        }
        public bool IsEtudeSensibilite { get; set; }
        /// <summary>
        /// Static lock object taken by every static member before it touches the dictionary.
        /// </summary>
        private static object syncRoot = new object();

    }
}
