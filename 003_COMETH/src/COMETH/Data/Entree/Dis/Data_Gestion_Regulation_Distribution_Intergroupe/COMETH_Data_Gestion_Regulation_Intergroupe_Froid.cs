/*
 * Regulation data of the Froid intergroup variant, owning a
 * COMETH_Data_Distribution_Groupe_Froid_Collection that the constructor creates empty. It can be
 * read as an enumerator over a copy cast to ICOMETH_Distribution_Groupe_Froid.
 */
namespace COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe
{
    using System.Collections.Generic;
    using RE2020.Extensions;
    using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
    using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;
    using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe.Data_Gestion_Regulation_Intergroupe;
    using COMETH.Moteur.Dis.Distribution_Groupe;

    /// <summary>
    /// COMETH_Data_Gestion_Regulation_Intergroupe_Froid
    /// </summary>
    public class COMETH_Data_Gestion_Regulation_Intergroupe_Froid : COMETH_Data_Gestion_Regulation_Intergroupe, ICOMETH_Gestion_Regulation_Intergroupe_Froid
    {
        #region Fields
        private COMETH_Data_Distribution_Groupe_Froid_Collection m_Dist_Second_Froid_Collection;
        #endregion

        public COMETH_Data_Gestion_Regulation_Intergroupe_Froid() : base()
        {
            this.m_Dist_Second_Froid_Collection = new COMETH_Data_Distribution_Groupe_Froid_Collection();
        }

        #region Properties

        public COMETH_Data_Distribution_Groupe_Froid_Collection Dist_Second_Froid_Collection { get => m_Dist_Second_Froid_Collection; set => m_Dist_Second_Froid_Collection = value; }


        /// <summary>
        /// Builds a new list on every read and returns its enumerator, so later changes to the
        /// collection do not affect an enumeration already started; a null collection gives an
        /// empty enumerator.
        /// </summary>
        public IEnumerator<ICOMETH_Distribution_Groupe_Froid> IDist_Second_Froid_iterator
        {
            get
            {
                List<ICOMETH_Distribution_Groupe_Froid> lDistribution_groupe_Froid_Collection = new List<ICOMETH_Distribution_Groupe_Froid>();
                if (m_Dist_Second_Froid_Collection != null)
                {
                    // The explicit cast runs here while copying, so an element not implementing
                    // ICOMETH_Distribution_Groupe_Froid throws InvalidCastException when the
                    // property is read, before any enumeration.
                    for (int i = 0; i < m_Dist_Second_Froid_Collection.Count; i++)
                        lDistribution_groupe_Froid_Collection.Add((ICOMETH_Distribution_Groupe_Froid)m_Dist_Second_Froid_Collection[i]);
                }

                return lDistribution_groupe_Froid_Collection.GetEnumerator();
            }
        }
        #endregion
    }
}
