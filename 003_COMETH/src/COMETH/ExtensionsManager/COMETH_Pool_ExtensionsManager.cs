using System;
using System.Collections.Generic;
using System.Threading;

namespace COMETH.ExtensionsManager
{
    /// <summary>
    /// One manager per managed thread id; add and remove act only on the calling thread, while
    /// lookup takes any id.
    /// </summary>
    class COMETH_Pool_ExtensionsManager
    {
        private static Dictionary<int, ExtensionsManager> _map;
        private static object syncRoot = new Object();

        /// <summary>
        /// Retourne l'ExtensionsManager associé au Thread indiqué. 
        /// Attention si l'ExtensionsManager n'a pas été initialisé lors de l'appel de cette methode 
        /// une Exception est levée.
        /// </summary>
        public static ExtensionsManager get_ExtensionsManager(int managedThreadId)
        {
            lock (syncRoot)
            {
                // Creating the map here means a lookup before any add reports the missing manager
                // rather than a null map.
                if (_map == null) _map = new Dictionary<int, ExtensionsManager>(0);
                if (!_map.ContainsKey(managedThreadId))
                {
                    throw new COMETH.Exceptions.SimulationException("L'Extensions Manager " + managedThreadId.ToString() + " n'a pas été initialisé." +
                        "Vérifiez l'appel à la méthode ExtensionsManager.Add_ExtensionsManager().");
                }
                return _map[managedThreadId];
            }
        }

        /// <summary>
        /// Suppression de l'ExtensionsManager en cours d'utilisation
        /// si celui-ci existe. Sinon aucun effet et pas d'erreur.
        /// </summary>
        public static void RemoveExtensionsManager()
        {
            lock (syncRoot)
            {
                if (_map != null) _map.Remove(Thread.CurrentThread.ManagedThreadId);

            }

        }

        /// <summary>
        /// Ajout de l'Extensions Manager pour le Thread courant.
        /// </summary>
        public static void AddExtensionsManager(ExtensionsManager _ExtensionsManager)
        {
            lock (syncRoot)
            {
                if (_map == null) _map = new Dictionary<int, ExtensionsManager>(0);
                // The indexer replaces any manager already registered for this thread instead of
                // throwing on a duplicate key.
                _map[Thread.CurrentThread.ManagedThreadId] = _ExtensionsManager;

            }
        }
    }
}
