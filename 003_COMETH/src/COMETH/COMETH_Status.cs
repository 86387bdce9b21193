using System;
using System.Diagnostics;

namespace COMETH
{
    /// <summary>
    /// Statut du calcul : diffuse les messages d'avancement du moteur et mesure la durée de la simulation
    /// </summary>
    public class COMETH_Status
    {
        #region ATTRIBUTS

        /// <summary>
        /// Single shared instance, which callers reach through Status.
        /// </summary>
        private static readonly COMETH_Status m_Status = new COMETH_Status();
        private readonly Stopwatch m_Timer = new Stopwatch();
        private readonly object m_Lock = new object();
        private string m_Message;
        private int m_Duree_Simul;

        #endregion

        /// <summary>
        /// Evénement déclenché à chaque nouveau message de statut
        /// </summary>
        public event EventHandler<string> On_Status;

        #region ACCESSEURS

        public static COMETH_Status Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Dernier message de statut
        /// </summary>
        public string Message
        {
            get { lock (m_Lock) { return m_Message; } }
        }

        /// <summary>
        /// Nombre de pas de temps de la simulation en cours
        /// </summary>
        public int Duree_Simul
        {
            get { lock (m_Lock) { return m_Duree_Simul; } }
        }

        /// <summary>
        /// Temps écoulé depuis le démarrage du timer
        /// </summary>
        public TimeSpan Temps_Ecoule
        {
            get { lock (m_Lock) { return m_Timer.Elapsed; } }
        }

        #endregion

        #region METHODES

        /// <summary>
        /// The message is stored under the lock, but the event is raised outside it. Handlers run
        /// on the caller's thread and do not hold the lock while they work.
        /// </summary>
        public void Declenche_Status(string aMessage)
        {
            lock (m_Lock)
            {
                m_Message = aMessage;
            }
            On_Status?.Invoke(this, aMessage);
        }

        /// <summary>
        /// Démarre le timer d'une simulation de aDuree_Simul pas de temps
        /// </summary>
        public void Init_Timer(int aDuree_Simul)
        {
            // Restarts the stopwatch from zero, so Temps_Ecoule counts from the latest call.
            lock (m_Lock)
            {
                m_Duree_Simul = aDuree_Simul;
                m_Timer.Restart();
            }
        }

        #endregion
    }
}
