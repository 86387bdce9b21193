using System.Threading;
using COMETH.Moteur.Cadenceur;
using RE2020.Extensions;

namespace COMETH.Moteur.Generique
{
    /// <summary>
    /// Accès au cadenceur du projet courant (celui du thread appelant) pour les objets qui ne dérivent pas de COMETH_Objet
    /// </summary>
    public static class Cadenceur
    {
        /// <summary>
        /// Looked up by the calling thread's id, so it only resolves on the thread that registered
        /// the cadenceur, which is the one that built the project.
        /// </summary>
        public static ISortieMoteur<int> Duree_Simul
        {
            get { return COMETH_PoolDeCadenceur.get_Cadenceur(Thread.CurrentThread.ManagedThreadId).Duree_Simul; }
        }
    }
}
