using System.Collections.Generic;

namespace COMETH.Moteur.Eex.Meteo
{
    /// <summary>
    /// Classe définissant un ensemble de climat lors d'une gestion en multi thread
    /// </summary>
    public class COMETH_PoolDeClimat : RE2020.Extensions.IObjetBase
    {

        /// <summary>
        /// One shared dictionary serves every calculation thread, so all reads and writes go
        /// through syncRoot.
        /// </summary>
        private static Dictionary<int, COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant> _map;
        private static object syncRoot = new object();
        private COMETH_PoolDeClimat()
        {
            _map = new Dictionary<int, COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant>(0);
        }

        public static COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant get_Climat(int managedThreadId)
        {
            lock (syncRoot)
            {
                if (!_map.ContainsKey(managedThreadId))
                {
                    throw new COMETH.Exceptions.SimulationException("Le climat " + managedThreadId.ToString() + " n'a pas été initialisé." +
                        "Vérifiez l'appel à la méthode COMETH_PoolDeCadenceur.Add_Cadenceur().");
                }
                
                return _map[managedThreadId];
            }
        }

        /// <summary>
        /// Suppression du climat du thread de calcul courant avant un nouveau calcul
        /// </summary>
        public static void RemoveClimat()
        {
            lock (syncRoot)
            {
                // This does nothing if no climate was ever added.
                if(_map!=null)
                _map.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// Ajout d'un climat au pool pour un thread de calcul courant
        /// </summary>
        /// <param name="aCOMETH_ClimatDuProjetCourant"></param>
        public static void AddClimat(COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant aCOMETH_ClimatDuProjetCourant)
        {
            lock (syncRoot) //vérouillage nécassaire. utile dans les cas de backup des simulation
            {
                // The map is created on the first addition, not when the class loads.
                if (_map == null)
                    _map = new Dictionary<int, COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant>(0);
                // The key is the climate's Index, while RemoveClimat removes by the current thread
                // id, so Index must hold the calling thread's ManagedThreadId for removal to
                // match. A second climate with the same Index replaces the first.
                _map[aCOMETH_ClimatDuProjetCourant.Index] = aCOMETH_ClimatDuProjetCourant;
            }
        }


        public int Index
        {
            get;set;
        }

        public string Name
        {
            get;set;
        }



    }
}
