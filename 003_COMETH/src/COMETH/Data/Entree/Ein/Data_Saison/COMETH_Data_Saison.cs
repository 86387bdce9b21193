/*
 * Describes season input data: start and end thresholds for the heating and cooling seasons, plus
 * an outdoor-temperature category. Two subclasses add integer day bounds and switching limits for
 * two algorithm variants. The base class keeps its values in backing fields that carry defaults,
 * while the subclasses use auto-properties that start at 0.
 */
using COMETH.Moteur.Ein.Saisons;
using RE2020.Extensions;
using System.Xml.Serialization;

namespace COMETH.Data.Entree.Ein.Data_Saison
{
    /// <summary>
    /// These attributes let XmlSerializer write and read either subclass through a member typed as
    /// COMETH_Data_Saison; without them such an instance fails to serialize.
    /// </summary>
    [XmlInclude(typeof(COMETH_Data_Saison_Groupe_Algo2012))]
    [XmlInclude(typeof(COMETH_Data_Saison_Groupe_Algo2014))]
    public class COMETH_Data_Saison : COMETH_Data_Input_Base, ICOMETH_Saison_Groupe
    {
        #region Variables internes
        /// <summary>
        /// These defaults hold until a caller or the deserializer sets them: both start thresholds
        /// are 20 and both end thresholds are 1, the same for heating and cooling.
        /// </summary>
        private double m_seuil_debut_ch = 20;
        private double m_seuil_fin_ch = 1;
        private double m_seuil_debut_fr = 20;
        private double m_seuil_fin_fr = 1;
        /// <summary>
        /// The category is stored as a plain int, so any integer is accepted here, not only values
        /// of the enum the summary names.
        /// </summary>
        private int m_cat_amb = 0;

        #endregion

        #region Variables Parametrables
        /// <summary>
        /// Catégorie pour la température extérieure -> Voir enum_cat_amb
        /// </summary>
        public int cat_amb
        {
            get { return m_cat_amb; }
            set { m_cat_amb = value; }
        }

        /// <summary>
        /// Seuil de température de début de saison de chauffage
        /// </summary>
        public double seuil_debut_ch
        {
            get { return m_seuil_debut_ch; }
            set { m_seuil_debut_ch = value; }
        }

        /// <summary>
        /// Seuil de température de fin de saison de chauffage
        /// </summary>
        public double seuil_fin_ch
        {
            get { return m_seuil_fin_ch; }
            set { m_seuil_fin_ch = value; }
        }
        /// <summary>
        /// Seuil de température de début de saison de refroidissement
        /// </summary>
        public double seuil_debut_fr
        {
            get { return m_seuil_debut_fr; }
            set { m_seuil_debut_fr = value; }
        }

        /// <summary>
        /// Seuil de température de fin de saison de refroidissement
        /// </summary>
        public double seuil_fin_fr
        {
            get { return m_seuil_fin_fr; }
            set { m_seuil_fin_fr = value; }
        }

        public int Nb_occ_ref { get; set; }

        #endregion
    }

    public class COMETH_Data_Saison_Groupe_Algo2012 : COMETH_Data_Saison
    {
        public int jour_debut_vrai_ch { get; set; }

        public int jour_fin_vrai_ch { get; set; }

        public int jour_debut_faux_ch { get; set; }

        public int jour_fin_faux_ch { get; set; }

        public int jour_debut_vrai_fr { get; set; }

        public int jour_fin_vrai_fr { get; set; }

        public int jour_debut_faux_fr { get; set; }

        public int jour_fin_faux_fr { get; set; }

        #region Variables internes

        /// <summary>
        /// This defaults to 1, unlike the other Algo2012 members, which start at 0.
        /// </summary>
        private int m_seuil_nb_redemarrage = 1;
        #endregion

        public int Seuil_nb_redemarrage
        {
            get { return m_seuil_nb_redemarrage; }
            set { m_seuil_nb_redemarrage = value; }
        }
    }

    /// <summary>
    /// These day bounds repeat those of the Algo2012 class rather than sitting in the shared base,
    /// so code must cast to the concrete subclass to reach them.
    /// </summary>
    public class COMETH_Data_Saison_Groupe_Algo2014 : COMETH_Data_Saison
    {
        public int Aut_ch_initiale { get; set; }
        public int Aut_fr_initiale { get; set; }
        public int jour_debut_vrai_ch { get; set; }
        public int jour_fin_vrai_ch { get; set; }
        public int jour_debut_faux_ch { get; set; }
        public int jour_fin_faux_ch { get; set; }
        public int jour_debut_vrai_fr { get; set; }
        public int jour_fin_vrai_fr { get; set; }
        public int jour_debut_faux_fr { get; set; }
        public int jour_fin_faux_fr { get; set; }

        public int seuil_nb_basculement_ch { get; set; }
        public int seuil_nb_basculement_fr { get; set; }
    }
}
