using GARTARA_Data;
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques
{
    /// <summary>
    /// Ventilation naturelle hybride
    /// </summary>
    class COMETH_Data_Sortie_Ventilation_Naturelle_Hybride : COMETH_Data_Objet_Base, ICOMETH_Data_Sortie_Ventilation_Mecanique
    {
        #region Infos Ventilation Extension
        /// <summary>
        /// The field starts as null, so there is no associated extension until a caller sets one.
        /// Readers of the property must expect null.
        /// </summary>
        IMoteur_Ventilation_Mecanique_Extension m_Ventilation_Mecanique_Extension_Associe = null;

        public IMoteur_Ventilation_Mecanique_Extension Ventilation_Mecanique_Extension_Associe
        {
            get
            {
                return m_Ventilation_Mecanique_Extension_Associe;
            }

            set
            {
                m_Ventilation_Mecanique_Extension_Associe = value;
            }
        }

        /// <summary>
        /// This flag is independent of the extension reference above. Assigning
        /// Ventilation_Mecanique_Extension_Associe does not set it, and clearing it does not clear
        /// the reference, so callers must keep the two consistent.
        /// </summary>
        bool m_IsAssociatedToVentilationMecaniqueExtension = false;

        public bool IsAssociatedToVentilationMecaniqueExtension
        {
            get
            {
                return m_IsAssociatedToVentilationMecaniqueExtension;
            }

            set
            {
                m_IsAssociatedToVentilationMecaniqueExtension = value;
            }
        }
        #endregion


        #region Propriétés

        double[] m_Taux_AN;

        /// <summary>
        /// Taux d’air neuf du système de ventilation [-]
        /// </summary>
        [GARTARA_Data_Property(Title = "Taux d'air neuf du système de ventilation", Unit = "-")]
        public double[] Taux_AN
        { get { return m_Taux_AN; } set { m_Taux_AN = value; } }

        double[] m_C_Vent;
        /// <summary>
        /// Consommation ventilation mécanique [W]
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation ventilation mecanique", Unit = "W")]
        public double[] C_Vent
        { get { return m_C_Vent; } set { m_C_Vent = value; } }


        double[] m_q_spec_repris;

        /// <summary>
        /// Débit volumique spécifique repris [m3/h]
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit volumique spécifique repris", Unit = "m3/h")]
        public double[] q_spec_repris
        { get { return m_q_spec_repris; } set { m_q_spec_repris = value; } }

        double[] m_q_spec_souffle;
        /// <summary>
        /// Débit volumique spécifique soufflé [m3/h]
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit volumique spécifique soufflé", Unit = "m3/h")]
        public double[] q_spec_souffle
        { get { return m_q_spec_souffle; } set { m_q_spec_souffle = value; } }

        double[] m_T_extr_1;
        /// <summary>
        /// Température de l'air extrait avant impact du ventilateur [°C]
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de l'air extrait avant impact du ventilateur", Unit = "°C")]
        public double[] T_extr_1
        { get { return m_T_extr_1; } set { m_T_extr_1 = value; } }



        double[] m_Omega_air_souffle;

        /// <summary>
        /// Humidité de l'air soufflé (sortie CTA) [kg/kgas]
        /// </summary>
        [GARTARA_Data_Property(Title = "Humidité de l'air soufflé (sortie CTA)", Unit = "kg/kgas")]
        public double[] Omega_air_souffle
        { get { return m_Omega_air_souffle; } set { m_Omega_air_souffle = value; } }

        double[] m_Qv_cond;

        /// <summary>
        /// Débit volumique repris total avec prise en compte des fuites du réseau [m3/h]
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit volumique repris total avec prise en compte des fuites du réseau", Unit = "m3/h")]
        public double[] Qv_cond
        { get { return m_Qv_cond; } set { m_Qv_cond = value; } }


        double[] m_dP_bouche;

        /// <summary>
        /// Pertes de charge associées à la bouche d’extraction équivalente associée au conduit [Pa]
        /// </summary>
        [GARTARA_Data_Property(Title = "Pertes de charge associées à la bouche d’extraction équivalente associée au conduit", Unit = "Pa")]
        public double[] dP_bouche
        { get { return m_dP_bouche; } set { m_dP_bouche = value; } }

        double[] m_dP_cond;

        /// <summary>
        /// Pertes de charge du conduit de ventilation naturelle [Pa] 
        /// </summary>
        [GARTARA_Data_Property(Title = "Pertes de charge du conduit de ventilation naturelle", Unit = "Pa")]
        public double[] dP_cond
        { get { return m_dP_cond; } set { m_dP_cond = value; } }


        double[] m_dP_coud;

        /// <summary>
        /// Pertes de charge des confluences du conduit de ventilation naturelle, modélisées par un coude équivalent [Pa]
        /// </summary>
        [GARTARA_Data_Property(Title = "Pertes de charge des confluences du conduit de ventilation naturelle, modélisées par un coude équivalent", Unit = "Pa")]
        public double[] dP_coud
        { get { return m_dP_coud; } set { m_dP_coud = value; } }


        double[] m_dP_extr_lim1;

        /// <summary>
        /// Dépression au niveau de l’extracteur pour une vitesse vcond_lim1 [Pa]
        /// </summary>
        [GARTARA_Data_Property(Title = "Dépression au niveau de l’extracteur pour une vitesse vcond_lim1", Unit = "Pa")]
        public double[] dP_extr_lim1
        { get { return m_dP_extr_lim1; } set { m_dP_extr_lim1 = value; } }


        double[] m_dP_extr_lim2;

        /// <summary>
        /// Dépression au niveau de l’extracteur pour une vitesse vcond_lim2 [Pa] 
        /// </summary>
        [GARTARA_Data_Property(Title = "Dépression au niveau de l’extracteur pour une vitesse vcond_lim2", Unit = "Pa")]
        public double[] dP_extr_lim2
        { get { return m_dP_extr_lim2; } set { m_dP_extr_lim2 = value; } }

        double[] m_dP_mot;

        /// <summary>
        /// Différence de pression associé au tirage thermique dans le conduit [Pa] 
        /// </summary>
        [GARTARA_Data_Property(Title = "Différence de pression associé au tirage thermique dans le conduit", Unit = "Pa")]
        public double[] dP_mot
        { get { return m_dP_mot; } set { m_dP_mot = value; } }

        #endregion

        #region Constructeur
        /// <summary>
        /// Each array has one slot per time step of the simulation length, read once here. Unlike
        /// the mechanical ventilation output, this constructor does not subscribe to any Cadenceur
        /// event.
        /// </summary>
        public COMETH_Data_Sortie_Ventilation_Naturelle_Hybride() : base()
        {
            int Taille_Tableau = Cadenceur.Duree_Simul.Valeur;

            m_C_Vent = new double[Taille_Tableau];
            m_Taux_AN = new double[Taille_Tableau];
            m_q_spec_repris = new double[Taille_Tableau];
            m_q_spec_souffle = new double[Taille_Tableau];
            m_T_extr_1 = new double[Taille_Tableau];
            m_Omega_air_souffle = new double[Taille_Tableau];
            m_Qv_cond = new double[Taille_Tableau];

            m_dP_bouche = new double[Taille_Tableau];
            m_dP_cond = new double[Taille_Tableau];
            m_dP_coud = new double[Taille_Tableau];
            m_dP_extr_lim1 = new double[Taille_Tableau];
            m_dP_extr_lim2 = new double[Taille_Tableau];
            m_dP_mot = new double[Taille_Tableau];

            // C_Vent and Taux_AN start as NaN, so hours never computed stay distinguishable from a
            // real zero. NaN spreads through arithmetic. For example, summing C_Vent over 8760
            // hours gives NaN if a single hour was never written, so totals need every hour filled
            // or the NaN values skipped.
            for (int I_h = 0; I_h < Taille_Tableau; I_h++)
            {
                m_C_Vent[I_h] = double.NaN;
                m_Taux_AN[I_h] = double.NaN;
                // The remaining arrays are set to 0, which is also the default value for a new
                // double array. Unwritten hours in these arrays therefore read as zero flow,
                // pressure or temperature.
                m_q_spec_repris[I_h] = 0;
                m_q_spec_souffle[I_h] = 0;
                m_T_extr_1[I_h] = 0;
                m_Omega_air_souffle[I_h] = 0;
                m_Qv_cond[I_h] = 0;

                m_dP_bouche[I_h] = 0;
                m_dP_cond[I_h] = 0;
                m_dP_coud[I_h] = 0;
                m_dP_extr_lim1[I_h] = 0;
                m_dP_extr_lim2[I_h] = 0;
                m_dP_mot[I_h] = 0;

            }
        }
        #endregion
    }
}
