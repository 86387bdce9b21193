/*
 * Regulation data of the Chaud intergroup variant, owning a list of group-level Chaud
 * distributions that the constructor creates empty. The list is reachable three ways: an
 * XML-ignored List property, a DTO wrapper property for serialization, and an enumerator over a
 * fresh copy.
 */
namespace COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe
{
    using System.Collections.Generic;
    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Groupe_Chaud;
    using RE2020.Extensions.Distribution_Intergroupe_Chaud;
    using System.Xml.Serialization;
    using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe.Data_Gestion_Regulation_Intergroupe;
    using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;

    /// <summary>
    /// COMETH_Data_Gestion_Regulation_Intergroupe_Chaud
    /// </summary>
    public class COMETH_Data_Gestion_Regulation_Intergroupe_Chaud : COMETH_Data_Gestion_Regulation_Intergroupe, ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud
    {
        #region Fields
        private List<ICOMETH_Data_Distribution_Groupe_Chaud> m_Dist_Second_Chaud_Collection;
        #endregion

        public COMETH_Data_Gestion_Regulation_Intergroupe_Chaud() : base()
        {
            this.m_Dist_Second_Chaud_Collection = new List<ICOMETH_Data_Distribution_Groupe_Chaud>();
        }

        #region Properties

        [XmlIgnore()]
        public List<ICOMETH_Data_Distribution_Groupe_Chaud> Dist_Second_Chaud_Collection { get => m_Dist_Second_Chaud_Collection; set => m_Dist_Second_Chaud_Collection = value; }

        public COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Groupe_Chaud> Dist_Second_Chaud_Collection_DTO
        {
            get
            {
                return new COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Groupe_Chaud>(m_Dist_Second_Chaud_Collection);
            }

            set
            {
                // Requires an implicit conversion from COMETH_Data_Base_Collection<T> to List<T>;
                // the incoming collection replaces the list, and null leaves it null.
                this.m_Dist_Second_Chaud_Collection = value;
            }
        }

        /// <summary>
        /// Copies the list item by item into a new List and returns that copy's enumerator, so
        /// adding or removing items afterwards does not break an enumeration in progress. A null
        /// list yields an empty enumerator. Example: with 3 items, the enumerator still yields 3
        /// even if one is removed mid-loop.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Distribution_Groupe_Chaud> IDist_Second_Chaud_iterator {
            get
            {
                List<ICOMETH_Data_Distribution_Groupe_Chaud> lDistribution_groupe_chaud_Collection = new List<ICOMETH_Data_Distribution_Groupe_Chaud>();
                if (m_Dist_Second_Chaud_Collection != null)
                {
                    for (int i = 0; i < m_Dist_Second_Chaud_Collection.Count; i++)
                        lDistribution_groupe_chaud_Collection.Add(m_Dist_Second_Chaud_Collection[i]);
                }
                return lDistribution_groupe_chaud_Collection.GetEnumerator();
            }
        }
        #endregion

    }
}
