namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
    using COMETH.Exceptions;
    using COMETH.Moteur.Bat.Groupe;
    using COMETH.Moteur.Ven.Puits_Climatique;
    using COMETH.Moteur.Ven.Puits_Hydraulique;
    using COMETH.Moteur.Ven.Ventilation_Specifique;
    using RE2020.Extensions;
    using System.Collections.Generic;

    /// <summary>
    /// Centrale double flux à débit d'air constant : modèle générique de ventilation mécanique (COMETH_Ventilation_Mecanique_Lorvolia)
    /// alimenté par les données ICOMETH_Centrale_Double_Flux_DAC
    /// </summary>
    internal class COMETH_Centrale_Double_Flux_DAC : COMETH_Ventilation_Mecanique_Lorvolia
    {
        #region Attributs

        /// <summary>
        /// Owned by this central and created in the constructor. It is exposed read-only through
        /// Ventil_Specifique_Soufflage_AN.
        /// </summary>
        private COMETH_Ventil_Specifique_Souffle m_Ventil_Specifique_Soufflage_AN;

        #endregion

        #region Constructeur

        /// <summary>
        /// Both fan lists start empty here. Copy runs last, once the lists and the fresh-air fan
        /// exist.
        /// </summary>
        public COMETH_Centrale_Double_Flux_DAC(ICOMETH_Centrale_Double_Flux_DAC aCentrale_Double_Flux_DAC, COMETH_Data_Sortie_Ventilation_Mecanique_Lorvolia aData_Sortie_Ventilation_Mecanique_Lorvolia)
            : base(aCentrale_Double_Flux_DAC, aData_Sortie_Ventilation_Mecanique_Lorvolia)
        {
            Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>();
            Ventil_Specifique_Soufflage_Collection = new List<IMoteur_Ventil_Specifique_Souffle>();
            m_Ventil_Specifique_Soufflage_AN = new COMETH_Ventil_Specifique_Souffle();
            Copy(aCentrale_Double_Flux_DAC);
        }

        #endregion

        #region Accesseurs

        public int Id_Puits_Climatique
        {
            // The input data is cast to ICOMETH_Centrale_Double_Flux_DAC on each read. An
            // IData_Entree of another type throws InvalidCastException.
            get { return ((ICOMETH_Centrale_Double_Flux_DAC)IData_Entree).Id_Puits_Climatique; }
        }

        public int Id_Puits_Hydraulique
        {
            get { return ((ICOMETH_Centrale_Double_Flux_DAC)IData_Entree).Id_Puits_Hydraulique; }
        }

        public COMETH_Puits_Climatique Puits_Climatique { get; set; }

        public COMETH_Puits_Hydraulique Puits_Hydraulique { get; set; }

        /// <summary>
        /// Ventilateur de soufflage d'air neuf de la centrale (raccordé au puits climatique), en amont de la boîte de mélange :
        /// la centrale lui donne son autorisation de chauffage et la température du groupe, et fixe elle-même le débit d'air neuf du puits
        /// </summary>
        public IMoteur_Ventil_Specifique_Souffle Ventil_Specifique_Soufflage_AN
        {
            get { return m_Ventil_Specifique_Soufflage_AN; }
        }

        /// <summary>
        /// Chaleur de la batterie de la centrale (recalcul de la partie II), que la distribution CTA chaud de la génération lui fournit
        /// </summary>
        public override double Q_Chaud
        {
            get { return Q_chaud_recalc; }
        }

        /// <summary>
        /// Froid de la batterie de la centrale (recalcul de la partie II), que la distribution CTA froid de la génération lui fournit
        /// </summary>
        public override double Q_Froid
        {
            get { return Q_froid_recalc; }
        }

        #endregion

        #region Methodes

        public void Copy(ICOMETH_Centrale_Double_Flux_DAC aCentrale_Double_Flux_DAC)
        {
            ba = aCentrale_Double_Flux_DAC.Index;
            // The flag passed on is true when either well id is positive. Zero or a negative id
            // counts as no well.
            Copy(aCentrale_Double_Flux_DAC, aCentrale_Double_Flux_DAC.Id_Puits_Hydraulique > 0 || aCentrale_Double_Flux_DAC.Id_Puits_Climatique > 0);
        }

        /// <summary>
        /// Une centrale avec humidification d'été au soufflage (rafraîchissement adiabatique) ne peut pas desservir un groupe climatisé (sauf climatisation fictive)
        /// </summary>
        public void Check_Coherence_Rafraichissement_Adiab()
        {
            // Only summer humidification at the supply is checked. Every other type returns
            // without any check.
            if (((ICOMETH_Centrale_Double_Flux_DAC)IData_Entree).Type_Humidification_Ete != E_Type_Humidification_Ete.Soufflage)
                return;

            bool lIs_Reliee_Clim = false;
            bool lPresenceClimFictive = false;
            // Fans are matched to groups by Index == Index_Groupe. A fan whose group is absent
            // from ParentZone contributes nothing.
            foreach (var lVentil in Ventil_Specifique_Repris_Collection)
            {
                foreach (var lGroupe in ParentZone.Groupe_Collection)
                {
                    if (lGroupe.Index == lVentil.Index_Groupe)
                    {
                        // A group with fictive air conditioning does not count as climatised, so
                        // it never triggers the exception.
                        lIs_Reliee_Clim |= ((COMETH_Groupe)lGroupe).Is_climatise && !((COMETH_Groupe)lGroupe).Is_climfictive;
                        lPresenceClimFictive |= ((COMETH_Groupe)lGroupe).Is_climfictive;
                    }
                }
            }
            foreach (var lVentil in Ventil_Specifique_Soufflage_Collection)
            {
                foreach (var lGroupe in ParentZone.Groupe_Collection)
                {
                    if (lGroupe.Index == lVentil.Index_Groupe)
                    {
                        lIs_Reliee_Clim |= ((COMETH_Groupe)lGroupe).Is_climatise && !((COMETH_Groupe)lGroupe).Is_climfictive;
                        lPresenceClimFictive |= ((COMETH_Groupe)lGroupe).Is_climfictive;
                    }
                }
            }
            // One climatised group reached by either an extracted or a supplied fan is enough to
            // stop the simulation.
            if (lIs_Reliee_Clim)
                throw new SimulationException("Ventilation_Mecanique (index:" + Index.ToString() + ", nom:" + Name + "): une centrale de ventilation disposant d'une fonction de rafraichissement adiabatique (humidificateur d'été) ne peut pas être reliée à un groupe climatisé.");
        }

        #endregion
    }
}
