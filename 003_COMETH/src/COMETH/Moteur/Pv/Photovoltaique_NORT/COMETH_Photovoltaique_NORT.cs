
namespace COMETH.Moteur.Pv.Photovoltaique_NORT
{
    #region Classe
    /// <summary>
    /// Classe des panneaux PV
    /// </summary>
    class COMETH_Photovoltaique_NORT : COMETH_Objet
    {
        #region Champs

        // propriétés des panneaux PV
        int m_annee;            // Année de mise en service
        double m_Spv;           // Surface des panneaux PV, m²
        double m_Qpv;           // Pourcentage de surface nuisible dans le panneau, [0:100]
        double m_nu_conv;       // Rendement de l'onduleur PV, [0:1]
        double m_nu_ombr;       // Masque proche ou lointain, [0:1]
        double m_nu_ond;        // Écart à la puissance optimale, [0:1]
        double m_nu_int;        // Écart dû aux inter-connexions yc tolérance sur le montage, [0:1]
        double m_nu_cabl;       // Câblage dans le panneau, [0:1]
        int m_Id_Ori;           // Orientation des panneaux PV
        double m_NOCT;          // Temperature de Fonctionnent Normale de la Cellule PV
        double m_Ct;            // Coefficient de température, %/K
        // sortie non exploitée
        double m_Isr;           // Ensoleillement réel
        double m_tm;            // température moyenne de la cellule
        double m_nu_global;     // rendement des panneaux 
        double m_nu_temp;       // rendement au regard de la température de la cellule
        public double m_Epv;    // Electricité produite par les panneaux PV
        double m_nu_vieill;     // Coeff de vieillissement

        #endregion

        #region Constructeurs

        /// <summary>
        /// Only the inputs are copied. init must still be called, otherwise m_nu_vieill stays 0 and
        /// so does m_Epv.
        /// </summary>
        public COMETH_Photovoltaique_NORT(ICOMETH_Photovoltaique_NORT aIPhotovoltaique)
        {
            Copy(aIPhotovoltaique);
        }
        #endregion
        #region Accesseurs

        public int annee
        {
            get { return m_annee; }
            set { m_annee = value; }
        }

        public double Spv
        {
            get { return m_Spv; }
            set { m_Spv = value; }
        }

        public double Qpv
        {
            get { return m_Qpv; }
            set { m_Qpv = value; }
        }

        public double nu_conv
        {
            get { return m_nu_conv; }
            set { m_nu_conv = value; }
        }

        public double nu_ombr
        {
            get { return m_nu_ombr; }
            set { m_nu_ombr = value; }
        }

        public double nu_ond
        {
            get { return m_nu_ond; }
            set { m_nu_ond = value; }
        }

        public double nu_int
        {
            get { return m_nu_int; }
            set { m_nu_int = value; }
        }

        public int Id_Ori
        {
            get { return m_Id_Ori; }
            set { m_Id_Ori = value; }
        }

        public double nu_cabl
        {
            get { return m_nu_cabl; }
            set { m_nu_cabl = value; }
        }

        public double NOCT
        {
            get { return m_NOCT; }
            set { m_NOCT = value; }
        }

        public double Ct
        {
            get { return m_Ct; }
            set { m_Ct = value; }
        }


        #endregion

        #region Méthodes obligatoires
        public void Copy(ICOMETH_Photovoltaique_NORT aIPhotovoltaique)
        {
            m_annee = aIPhotovoltaique.annee;
            m_Spv = aIPhotovoltaique.Spv;
            m_Qpv = aIPhotovoltaique.Qpv;
            m_nu_conv = aIPhotovoltaique.nu_conv;
            m_nu_ombr = aIPhotovoltaique.nu_ombr;
            m_nu_ond = aIPhotovoltaique.nu_ond;
            m_nu_int = aIPhotovoltaique.nu_int;
            m_nu_cabl = aIPhotovoltaique.nu_cabl;
            m_Id_Ori = aIPhotovoltaique.Id_Ori;
            m_NOCT = aIPhotovoltaique.NOCT;
            m_Ct = aIPhotovoltaique.Ct;
        }

        public void init()
        {
            m_Epv = 0;
            // m_annee is used here as a number of years, at 1% loss per year. 5 gives 0.95; beyond
            // 100 the factor goes negative.
            m_nu_vieill = 1.0 - 0.01 * m_annee;
        }


        public void init_pas_en_cours()
        {
            // Total incident radiation on the panel orientation (diffuse + direct + reflected). It
            // must be refreshed each step before Puissance_electrique_instantanee, which reads
            // m_Isr.
            m_Isr = EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori) +
                           EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori) +
                           EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori);
        }

        public void Puissance_electrique_instantanee()
        {
            // Calcul du rendement du panneau en fonction:
            m_tm = Climat.Theta_ext.Valeur + m_Isr * (m_NOCT - 20) / 800;      // temp de la cellule
            // Ct is in %/K, hence the division by 100. With tm 35 and Ct -0.4 this gives 1 - 0.04
            // = 0.96.
            m_nu_temp = 1 + (m_tm - 25) * m_Ct / 100;       // écart de rendement au regard de la température

            m_nu_global = m_nu_conv * m_nu_ombr * m_nu_temp * m_nu_ond * m_nu_int * m_nu_cabl * m_nu_vieill;    // rendement global pondéré

            // Calcul de la puissance électrique 
            m_Epv = m_Isr * m_Spv * (1 - m_Qpv / 100) * m_nu_global;
        }

        #endregion
    }//class

    class COMETH_Photovoltaique_NORT_Collection : COMETH_Collection_Base<COMETH_Photovoltaique_NORT>
    {
        #region Accesseurs
        public COMETH_Photovoltaique_NORT_Collection()
        { }
        #endregion
    }
    #endregion
}
