using System;
using COMETH.Moteur.Bat.Groupe;

namespace COMETH.Moteur.Emi.Bilan_Hydrique
{
    /// <summary>
    /// Bilan hydrique d'un groupe : humidité intérieure (diffusée aux échanges d'air par Broadcast_Wi_Event), humidité relative et besoin latent
    /// </summary>
    internal class COMETH_Bilan_Hydrique : COMETH_Objet
    {
        internal delegate void Broadcast_Wi(COMETH_Groupe aSender);

        #region ATTRIBUTS

        protected COMETH_Groupe m_Groupe;
        protected double m_HR;
        protected double m_Q_sys_lat;

        #endregion

        internal event Broadcast_Wi Broadcast_Wi_Event;

        #region CONSTRUCTEUR

        public COMETH_Bilan_Hydrique(COMETH_Groupe aGroupe)
        {
            m_Groupe = aGroupe;
        }

        #endregion

        #region ACCESSEURS

        /// <summary>
        /// Humidité relative du groupe
        /// </summary>
        public double HR
        {
            get { return m_HR; }
        }

        /// <summary>
        /// Besoin latent des systèmes (W)
        /// </summary>
        public double Q_sys_lat
        {
            get { return m_Q_sys_lat; }
        }

        #endregion

        #region METHODES

        /// <summary>
        /// Calcul horaire du bilan hydrique du groupe
        /// </summary>
        public virtual void Bilan_hydrique()
        {
            // Le modèle du bilan hydrique ne fait pas partie de ce fragment.
            throw new NotImplementedException("COMETH_Bilan_Hydrique.Bilan_hydrique : modèle du bilan hydrique non écrit");
        }

        /// <summary>
        /// Diffuse l'humidité du groupe aux échanges d'air abonnés
        /// </summary>
        protected void Call_Broadcast_Wi_Event()
        {
            if (Broadcast_Wi_Event != null)
                Broadcast_Wi_Event(m_Groupe);
        }

        #endregion
    }

    /// <summary>
    /// Bilan hydrique d'un hall virtuel (sans prise en compte de la CTA)
    /// </summary>
    internal class COMETH_Bilan_Hydrique_Virtuel : COMETH_Bilan_Hydrique
    {
        public COMETH_Bilan_Hydrique_Virtuel(COMETH_Groupe aGroupe) : base(aGroupe)
        {
        }
    }
}
