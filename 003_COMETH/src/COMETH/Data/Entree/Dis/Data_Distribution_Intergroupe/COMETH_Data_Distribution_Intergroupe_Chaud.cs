/*
 * Adds a regulation object to the intergroup distribution, created in the constructor and exposed
 * both as an XML-ignored interface property and as a serializable wrapper property.
 * Create_HydrauliqueSansPertes writes the same Fonction_Prim and Type_Prim values onto this object
 * and onto the regulation object, so the two agree.
 */
namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe
{
    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Intergroupe_Chaud;
    using RE2020.Extensions.Enums;
    using System.Xml.Serialization;
    using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;

    /// <summary>
    /// COMETH_Data_Distribution_Intergroupe
    /// </summary>
    public class COMETH_Data_Distribution_Intergroupe_Chaud : COMETH_Data_Distribution_Intergroupe, ICOMETH_Distribution_Intergroupe_Chaud, ICOMETH_Data_Distribution_Intergroupe_Chaud
    {
        #region Fields
        private ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud m_Ges_Reg_Primaire_Chaud;

        #endregion

        #region Constructor.

        /// <summary>
        /// Constructor.
        /// </summary>
        public COMETH_Data_Distribution_Intergroupe_Chaud() : base()
        {
            this.m_Name = "distribution_intergroupe_chaud";
            // Created eagerly so the regulation property is non-null after construction, which
            // Create_HydrauliqueSansPertes relies on.
            this.m_Ges_Reg_Primaire_Chaud = new COMETH_Data_Gestion_Regulation_Intergroupe_Chaud();
        }
        #endregion

        #region Property
        [XmlIgnore()]
        public ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud Ges_Reg_Primaire_Chaud
        {
            get
            {
                return m_Ges_Reg_Primaire_Chaud;
            }

            set
            {
                m_Ges_Reg_Primaire_Chaud = value;
            }
        }


        /// <summary>
        /// Each read wraps the current field in a new COMETH_Data_Serialisable; each write takes
        /// the wrapper's Element back, so a null wrapper passed to set throws.
        /// </summary>
        public COMETH_Data_Serialisable<ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud> Ges_Reg_Primaire_Chaud_DTO
        {
            get
            {
                return new COMETH_Data_Serialisable<ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud>(m_Ges_Reg_Primaire_Chaud);
            }

            set
            {
                m_Ges_Reg_Primaire_Chaud = value.Element;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Precondition: the regulation field must still hold a
        /// COMETH_Data_Gestion_Regulation_Intergroupe_Chaud, otherwise the as casts give null and
        /// the assignments throw NullReferenceException.
        /// </summary>
        public void Create_HydrauliqueSansPertes()
        {
            this.Fonction_Prim = E_Fonction_Prim.Alimentation_Principale;
            this.Type_Prim = RT_Type_2nd.CE_Distribut_Principal_Sans_Pertes;


            (this.m_Ges_Reg_Primaire_Chaud as COMETH_Data_Gestion_Regulation_Intergroupe_Chaud).Fonction_Prim = E_Fonction_Prim.Alimentation_Principale;
            (this.m_Ges_Reg_Primaire_Chaud as COMETH_Data_Gestion_Regulation_Intergroupe_Chaud).Type_Prim = RT_Type_2nd.CE_Distribut_Principal_Sans_Pertes;
        }
        #endregion
    }
}
