using System;
using COMETH.Data.Entree.Dis;
using COMETH.Moteur.Emi.Emetteur_ECS;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis
{
    /// <summary>
    /// Récupérateur de chaleur sur les eaux grises d'un émetteur ECS : reçoit les puisages (sources) de l'heure et alimente son échangeur
    /// </summary>
    internal class COMETH_Recuperateur_EG : COMETH_Distribution_Evacuation_EG
    {
        #region Attributs

        protected E_Position_Recuperateur m_Position_recuperateur;
        protected int m_Nb_echangeurs;
        protected int m_Nb_douches_bains_relies;
        protected int m_Nb_douches_bains_non_relies;
        protected double m_L_evac_vc;
        protected double m_L_evac_vnc;
        protected double m_L_evac;
        protected int m_Id_distribution_inter;
        protected COMETH_Echangeur_EG m_Echangeur;

        // Sources de l'heure (puisages reliés au récupérateur)
        protected double m_Theta_eg_source;
        protected double m_Q_eg_recup_source;
        protected double m_Q_eg_source;
        protected double m_V_uw_rat_source;
        protected double m_Nb_source;

        #endregion

        #region Propriétés

        public E_Position_Recuperateur Position_recuperateur
        {
            get { return m_Position_recuperateur; }
        }

        public int Nb_echangeurs
        {
            get { return m_Nb_echangeurs; }
        }

        public COMETH_Echangeur_EG Echangeur
        {
            get { return m_Echangeur; }
        }

        #endregion

        #region Méthodes

        public void Transfert_Data(COMETH_Data_Recuperateur_EG aData)
        {
            Index = aData.Index;
            Name = aData.Name;
            m_Position_recuperateur = aData.Position_recuperateur;
            m_Nb_echangeurs = aData.Nb_echangeurs;
            m_Nb_douches_bains_relies = aData.Nb_douches_bains_relies;
            m_Nb_douches_bains_non_relies = aData.Nb_douches_bains_non_relies;
            m_L_evac_vc = aData.L_evac_vc;
            m_L_evac_vnc = aData.L_evac_vnc;
            m_L_evac = aData.L_evac;
            m_Id_distribution_inter = aData.Id_distribution_inter;
            if (aData.Echangeur != null)
                m_Echangeur = new COMETH_Echangeur_EG(this, aData.Echangeur);
        }

        /// <summary>
        /// Efface les sources de l'heure
        /// </summary>
        public void ResetSource()
        {
            m_Theta_eg_source = 0;
            m_Q_eg_recup_source = 0;
            m_Q_eg_source = 0;
            m_V_uw_rat_source = 0;
            m_Nb_source = 0;
        }

        /// <summary>
        /// Ajoute une source : température des eaux grises, débit récupérable, débit total, volume puisé des douches et bains reliés, nombre de douches et bains reliés
        /// </summary>
        public void AddSource(double aTheta_eg, double aQ_eg_recup, double aQ_eg, double aV_uw_rat, double aNb)
        {
            // température moyenne pondérée par les débits récupérables
            if (m_Q_eg_recup_source + aQ_eg_recup > 0)
                m_Theta_eg_source = (m_Theta_eg_source * m_Q_eg_recup_source + aTheta_eg * aQ_eg_recup) / (m_Q_eg_recup_source + aQ_eg_recup);
            m_Q_eg_recup_source += aQ_eg_recup;
            m_Q_eg_source += aQ_eg;
            m_V_uw_rat_source += aV_uw_rat;
            m_Nb_source += aNb;
        }

        // Les modèles ci-dessous (pertes de l'évacuation, échange, pompe de relevage) ne font pas partie de ce fragment.

        public void Calcul_pertes_thermiques_en_amont()
        {
            throw new NotImplementedException("COMETH_Recuperateur_EG.Calcul_pertes_thermiques_en_amont : modèle non écrit");
        }

        public void TransmetVersEchangeur()
        {
            throw new NotImplementedException("COMETH_Recuperateur_EG.TransmetVersEchangeur : modèle non écrit");
        }

        public void Calcul_pertes_thermiques_en_aval()
        {
            throw new NotImplementedException("COMETH_Recuperateur_EG.Calcul_pertes_thermiques_en_aval : modèle non écrit");
        }

        public void Calcul_Temps_moyen_puisage_par_heure_relies()
        {
            throw new NotImplementedException("COMETH_Recuperateur_EG.Calcul_Temps_moyen_puisage_par_heure_relies : modèle non écrit");
        }

        public void Calcul_energie_consommee_pompe_de_relevage()
        {
            throw new NotImplementedException("COMETH_Recuperateur_EG.Calcul_energie_consommee_pompe_de_relevage : modèle non écrit");
        }

        #endregion
    }

    /// <summary>
    /// Distribution intergroupe d'évacuation des eaux grises (échangeur commun à plusieurs émetteurs ECS)
    /// </summary>
    internal class COMETH_Distribution_Evacuation_EG_Intergroupe : COMETH_Distribution_Evacuation_EG
    {
        protected COMETH_Echangeur_EG m_Echangeur;

        public COMETH_Echangeur_EG Echangeur
        {
            get { return m_Echangeur; }
        }

        public void Run()
        {
            // Le modèle de la distribution intergroupe d'évacuation ne fait pas partie de ce fragment.
            throw new NotImplementedException("COMETH_Distribution_Evacuation_EG_Intergroupe.Run : modèle non écrit");
        }
    }
}
