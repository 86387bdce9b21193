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
            // Bilan de masse de vapeur sur l'heure (schéma implicite) : air du groupe (kg) et air entrant équivalent (Meq en kg/s, Weq en kg/kg)
            double lMasse_Air = m_Groupe.Rho_Int * m_Groupe.V;
            // Meq is a flow in kg/s, so over the 3600 s hour it gives the mass of air that enters.
            // Example: Rho_Int 1.2 and V 100 give 120 kg of room air, and Meq 0.01 gives 36 kg
            // entering. With Wi_prev 0.008 and Weq 0.004, Wi_fin = (0.96 + 0.144) / 156 ≈ 0.00708.
            double lMasse_Entrante = 3600.0 * m_Groupe.Meq;
            // When both masses are zero the division is skipped and Wi_fin keeps whatever value it
            // already held.
            if (lMasse_Air + lMasse_Entrante > 0)
                m_Groupe.Wi_fin = (lMasse_Air * m_Groupe.Wi_prev + lMasse_Entrante * m_Groupe.Weq) / (lMasse_Air + lMasse_Entrante);

            // Humidité relative à la température d'air du groupe (pression atmosphérique normale)
            double lTemp_Air = m_Groupe.Croisement_Emetteur_Rc.Rc.Temp_air;
            // Vapour pressure in Pa from specific humidity, and saturation pressure at the air
            // temperature. Example: Wi_fin 0.007 gives about 1128 Pa; at 20 °C saturation is about
            // 2337 Pa, so HR ≈ 0.48.
            double lP_Vapeur = m_Groupe.Wi_fin * 101325.0 / (0.622 + m_Groupe.Wi_fin);
            double lP_Saturation = 610.5 * Math.Exp(17.27 * lTemp_Air / (237.3 + lTemp_Air));
            // Capped at 1, so supersaturated air reports 1 rather than more.
            m_HR = Math.Min(1.0, lP_Vapeur / lP_Saturation);

            // Aucun système ne traite l'humidité : pas de besoin latent
            m_Q_sys_lat = 0;

            // Raised last, so subscribers read this hour's final Wi_fin.
            Call_Broadcast_Wi_Event();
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

        /// <summary>
        /// Le hall mélange l'air que lui passent les groupes et donne sa température et son humidité aux groupes qui le reprennent
        /// </summary>
        public override void Bilan_hydrique()
        {
            // Order matters: the blowing mix must be computed before its Meq, Weq and Teq are
            // copied, and those must be set before the base balance reads them.
            m_Groupe.Echange_Air_Souffle.Melange_Air();
            m_Groupe.Meq = m_Groupe.Echange_Air_Souffle.Meq;
            m_Groupe.Weq = m_Groupe.Echange_Air_Souffle.Weq;
            if (m_Groupe.Meq != 0) m_Groupe.Croisement_Emetteur_Rc.Rc.Temp_air = m_Groupe.Echange_Air_Souffle.Teq;   // sans air qui le traverse, le hall garde sa température
            // Temperature is broadcast before the humidity balance runs, even when it was left
            // unchanged.
            m_Groupe.Croisement_Emetteur_Rc.Rc.Call_Broadcast_Ti_Event();
            base.Bilan_hydrique();
        }
    }
}
