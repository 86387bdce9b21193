/*
 * Input record that groups seven collections (generators, Amont sources, Intergroupe ECS, Chaud
 * and Froid distributions, and CTA Chaud and Froid distributions) with a set of scalar and enum
 * settings. Each collection sits in a private field behind a read/write property and is exposed
 * again for ICOMETH_Gestion_Regulation_Generation as an IEnumerator property that copies it into a
 * fresh list. The constructor creates every collection empty, and replacing one through its setter
 * changes what later enumerators return.
 */
#region Import

using System.Collections.Generic ;
using System.Xml.Serialization;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_CTA;
using COMETH.Data.Entree.Gen.Data_Generateur ;
using COMETH.Data.Entree.Gen.Data_Source_Amont ;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;

#endregion //Import

namespace COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation
{
    public class COMETH_Data_Gestion_Regulation_Generation : COMETH_Data_Input_Base, ICOMETH_Gestion_Regulation_Generation, IObjetBase
    {
        /// <summary>
        /// Each field backs one public property. The constructor fills all seven, but a setter may
        /// store null, which the iterator properties treat as an empty collection.
        /// </summary>
        private COMETH_Data_Generateur_Collection m_Generateur_Collection;
        private COMETH_Data_Source_Amont_Collection m_Source_Amont_Collection;
        private COMETH_Data_Distribution_Intergroupe_ECS_Collection m_Dist_Primaire_ECS_Collection;
        private COMETH_Data_Distribution_Intergroupe_Chaud_Collection m_Dist_Primaire_Chaud_Collection;
        private COMETH_Data_Distribution_Intergroupe_Froid_Collection m_Dist_Primaire_Froid_Collection;
        private COMETH_Data_Distribution_CTA_Chaud_Collection m_Dist_CTA_Chaud_Collection;
        private COMETH_Data_Distribution_CTA_Froid_Collection m_Dist_CTA_Froid_Collection;

        #region Properties

        /// <summary>
        /// The setter stores the given object as is, including null, and every iterator read looks
        /// at this field again.
        /// </summary>
        public COMETH_Data_Generateur_Collection Generateur_Collection
        {
            get { return m_Generateur_Collection; }
            set { m_Generateur_Collection = value; }
        }

        public COMETH_Data_Source_Amont_Collection Source_Amont_Collection
        {
            get { return m_Source_Amont_Collection; }
            set { m_Source_Amont_Collection = value; }
        }

        public COMETH_Data_Distribution_Intergroupe_ECS_Collection Dist_Primaire_ECS_Collection
        {
            get { return m_Dist_Primaire_ECS_Collection; }
            set { m_Dist_Primaire_ECS_Collection = value; }
        }

        public COMETH_Data_Distribution_Intergroupe_Chaud_Collection Dist_Primaire_Chaud_Collection
        {
            get { return m_Dist_Primaire_Chaud_Collection; }
            set { m_Dist_Primaire_Chaud_Collection = value; }
        }

        public COMETH_Data_Distribution_Intergroupe_Froid_Collection Dist_Primaire_Froid_Collection
        {
            get { return m_Dist_Primaire_Froid_Collection; }
            set { m_Dist_Primaire_Froid_Collection = value; }
        }

        public COMETH_Data_Distribution_CTA_Chaud_Collection Dist_CTA_Chaud_Collection
        {
            get { return m_Dist_CTA_Chaud_Collection; }
            set { m_Dist_CTA_Chaud_Collection = value; }
        }

        public COMETH_Data_Distribution_CTA_Froid_Collection Dist_CTA_Froid_Collection
        {
            get { return m_Dist_CTA_Froid_Collection; }
            set { m_Dist_CTA_Froid_Collection = value; }
        }

        #endregion //Properties

        #region Interfaces Properties

        /// <summary>
        /// Each read builds a new List by copying elements at index 0 to Count - 1 and returns that
        /// list's enumerator, which sits before the first item until MoveNext is called. For
        /// example, with three generators stored it yields all three in index order; adding a
        /// fourth later leaves an enumerator already obtained at three, while the next read sees
        /// four. A null collection gives an empty enumerator instead of an exception.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Generateur> IGenerateur_iterator
        {
            get
            {
                List<ICOMETH_Data_Generateur> gen_list = new List<ICOMETH_Data_Generateur>();
                if (m_Generateur_Collection != null)
                {
                    for (int i = 0; i < m_Generateur_Collection.Count; i++)
                        gen_list.Add(m_Generateur_Collection[i]);
                }
                return gen_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot copy as IGenerateur_iterator, for the Amont source collection; each read
        /// costs one full pass over it.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Source_Amont> ISource_Amont_iterator
        {
            get
            {
                List<ICOMETH_Data_Source_Amont> srcamt_list = new List<ICOMETH_Data_Source_Amont>();
                if (m_Source_Amont_Collection != null)
                {
                    for (int i = 0; i < m_Source_Amont_Collection.Count; i++)
                        srcamt_list.Add(m_Source_Amont_Collection[i]);
                }
                return srcamt_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot pattern for the ECS collection, with no cast, so its elements already
        /// convert implicitly to the interface type.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Distribution_Intergroupe_ECS> IDist_Primaire_ECS_iterator
        {
            get
            {
                List<ICOMETH_Data_Distribution_Intergroupe_ECS> disecs_list = new List<ICOMETH_Data_Distribution_Intergroupe_ECS>();
                if (m_Dist_Primaire_ECS_Collection != null)
                {
                    for (int i = 0; i < m_Dist_Primaire_ECS_Collection.Count; i++)
                        disecs_list.Add(m_Dist_Primaire_ECS_Collection[i]);
                }
                return disecs_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot pattern again, for the Intergroupe Chaud collection, also without a cast.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Distribution_Intergroupe_Chaud> IDist_Primaire_Chaud_iterator
        {
            get
            {
                List<ICOMETH_Data_Distribution_Intergroupe_Chaud> discd_list = new List<ICOMETH_Data_Distribution_Intergroupe_Chaud>();
                if (m_Dist_Primaire_Chaud_Collection != null)
                {
                    for (int i = 0; i < m_Dist_Primaire_Chaud_Collection.Count; i++)
                        discd_list.Add(m_Dist_Primaire_Chaud_Collection[i]);
                }
                return discd_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Unlike the first four iterators, this one casts each element to
        /// ICOMETH_Distribution_Intergroupe_Froid, so the element type is not statically that
        /// interface. An element that does not implement it throws InvalidCastException while the
        /// getter builds the list, before any iteration starts.
        /// </summary>
        public IEnumerator<ICOMETH_Distribution_Intergroupe_Froid> IDist_Primaire_Froid_iterator
        {
            get
            {
                List<ICOMETH_Distribution_Intergroupe_Froid> disfr_list = new List<ICOMETH_Distribution_Intergroupe_Froid>();
                if (m_Dist_Primaire_Froid_Collection != null)
                {
                    for (int i = 0; i < m_Dist_Primaire_Froid_Collection.Count; i++)
                        disfr_list.Add(( ICOMETH_Distribution_Intergroupe_Froid )m_Dist_Primaire_Froid_Collection[i]);
                }
                return disfr_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Also casts each element, here to ICOMETH_Distribution_CTA_Chaud, and any failing cast is
        /// raised inside this getter.
        /// </summary>
        public IEnumerator<ICOMETH_Distribution_CTA_Chaud> IDist_CTA_Chaud_iterator
        {
            get
            {
                List<ICOMETH_Distribution_CTA_Chaud> discatacd_list = new List<ICOMETH_Distribution_CTA_Chaud>();
                if (m_Dist_CTA_Chaud_Collection != null)
                {
                    for (int i = 0; i < m_Dist_CTA_Chaud_Collection.Count; i++)
                        discatacd_list.Add(( ICOMETH_Distribution_CTA_Chaud )m_Dist_CTA_Chaud_Collection[i]);
                }
                return discatacd_list.GetEnumerator();
            }
        }

        /// <summary>
        /// Same cast-and-copy pattern for the CTA Froid collection, with the same point of failure.
        /// </summary>
        public IEnumerator<ICOMETH_Distribution_CTA_Froid> IDist_CTA_Froid_iterator
        {
            get
            {
                List<ICOMETH_Distribution_CTA_Froid> discatafr_list = new List<ICOMETH_Distribution_CTA_Froid>();
                if (m_Dist_CTA_Froid_Collection != null)
                {
                    for (int i = 0; i < m_Dist_CTA_Froid_Collection.Count; i++)
                        discatafr_list.Add(( ICOMETH_Distribution_CTA_Froid )m_Dist_CTA_Froid_Collection[i]);
                }
                return discatafr_list.GetEnumerator();
            }
        }

        #endregion //Interfaces Properties

        #region Constructeurs

        /// <summary>
        /// Allocates all seven collections, so a freshly built object enumerates as empty on every
        /// iterator rather than depending on the null checks; m_Name is then set to
        /// "gestion_regulation_generation".
        /// </summary>
        public COMETH_Data_Gestion_Regulation_Generation()
        {
            m_Generateur_Collection = new COMETH_Data_Generateur_Collection();
            m_Dist_Primaire_Chaud_Collection = new COMETH_Data_Distribution_Intergroupe_Chaud_Collection();
            m_Dist_Primaire_Froid_Collection = new COMETH_Data_Distribution_Intergroupe_Froid_Collection();
            m_Dist_Primaire_ECS_Collection = new COMETH_Data_Distribution_Intergroupe_ECS_Collection();
            m_Dist_CTA_Chaud_Collection = new COMETH_Data_Distribution_CTA_Chaud_Collection();
            m_Dist_CTA_Froid_Collection = new COMETH_Data_Distribution_CTA_Froid_Collection();
            m_Source_Amont_Collection = new COMETH_Data_Source_Amont_Collection();
            m_Name = "gestion_regulation_generation";
        }

        #endregion //Constructeurs

        #region Interfaces Properties
        /// <summary>
        /// These settings are plain auto-properties with no checks: ints and doubles start at 0,
        /// and enums start at their value 0 until assigned.
        /// </summary>
        public int Pos_Gen { get; set; }

        /// <summary>
        /// numéro du bâtiment considéré
        /// </summary>
        public int Id_Bat { get; set; }

        public E_Type_Gestion_Chaud Type_Gest_Ch { get; set; }

        public E_Type_Gestion_Froid Type_Gest_Fr { get; set; }

        public double Theta_Wm_Ch { get; set; }

        public double Theta_Wm_Fr { get; set; }

        public double Theta_Wm_Ecs { get; set; }

        public double Theta_Wm_ProdSto_Ecs { get; set; }

        public int Idraccord_Reseau_Gen { get; set; }

        public E_Type_Priorite Type_Priorite { get; set; }

        public int Idraccord_Gnr { get; set; }

        public int Nbasculement { get; set; }

        public int Id_Et { get; set; }
        #endregion //Interfaces Properties
    }
}
