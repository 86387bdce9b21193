using COMETH.Moteur.Dis.Distribution_Evacuation_EG;
using COMETH.Data.Entree.Dis;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis
{
    /// <summary>
    /// Récupérateur de chaleur sur les eaux grises d'un émetteur ECS : reçoit les puisages (sources) de l'heure et alimente son échangeur,
    /// ou, sans échangeur propre, l'échangeur de la distribution intergroupe d'évacuation Id_distribution_inter
    /// </summary>
    internal class COMETH_Recuperateur_EG : COMETH_Distribution_Evacuation_EG
    {
        #region Attributs

        protected E_Position_Recuperateur m_Position_recuperateur;
        protected int m_Nb_echangeurs;
        protected int m_Nb_douches_bains_relies;
        protected int m_Nb_douches_bains_non_relies;
        protected int m_Id_distribution_inter;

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

        public int Id_distribution_inter
        {
            get { return m_Id_distribution_inter; }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// L_evac est la longueur de l'évacuation entre les douches et bains reliés et l'échangeur, L_evac_vc et L_evac_vnc ses parts en volume chauffé ou non
        /// (ceux de la donnée du récupérateur, qui masquent ceux de sa classe de base)
        /// </summary>
        public void Transfert_Data(COMETH_Data_Recuperateur_EG aData)
        {
            // The base transfer runs first. The lines below then replace its lengths with the
            // récupérateur's own values.
            Transfert_Data_Evacuation(aData);
            m_Position_recuperateur = aData.Position_recuperateur;
            m_Nb_echangeurs = aData.Nb_echangeurs;
            m_Nb_douches_bains_relies = aData.Nb_douches_bains_relies;
            m_Nb_douches_bains_non_relies = aData.Nb_douches_bains_non_relies;
            m_L_evac_vc = aData.L_evac_vc;
            m_L_evac_vnc = aData.L_evac_vnc;
            // L_evac is taken as given and need not equal L_evac_vc + L_evac_vnc. It sets the
            // exponent of Theta_fin_conduite, while the two parts only weight the ambient.
            m_L_evac = aData.L_evac;
            m_Id_distribution_inter = aData.Id_distribution_inter;
        }

        #endregion
    }

    /// <summary>
    /// Distribution intergroupe d'évacuation des eaux grises : échangeur commun aux récupérateurs sans échangeur propre qui la désignent (Id_distribution_inter)
    /// </summary>
    internal class COMETH_Distribution_Evacuation_EG_Intergroupe : COMETH_Distribution_Evacuation_EG
    {
        protected COMETH_Recuperateur_EG_Collection m_Recuperateur_EG_Collection = new COMETH_Recuperateur_EG_Collection();

        public COMETH_Recuperateur_EG_Collection Recuperateur_EG_Collection
        {
            get { return m_Recuperateur_EG_Collection; }
        }

        public void Transfert_Data(COMETH_Data_Distribution_Evacuation_EG_Intergroupe aData)
        {
            Transfert_Data_Evacuation(aData);
        }

        /// <summary>
        /// Rassemble les eaux grises des récupérateurs raccordés, telles qu'elles arrivent au bout de leur évacuation (ceux pas encore calculés dans l'heure
        /// apportent celles de leur dernier calcul), les mène par son évacuation à l'échangeur commun et son eau préchauffée par sa conduite en aval
        /// </summary>
        public void Run()
        {
            // Clears the previous hour's sources, which AddSource would otherwise keep
            // accumulating.
            ResetSource();
            foreach (COMETH_Recuperateur_EG lRecuperateur in m_Recuperateur_EG_Collection)
                AddSource(lRecuperateur);
            Calcul_pertes_thermiques_en_amont();
            // Requires that this intergroup distribution was given an echangeur, since m_Echangeur
            // is used unchecked.
            TransmetVersEchangeur();
            Calcul_pertes_thermiques_en_aval();
        }
    }
}
