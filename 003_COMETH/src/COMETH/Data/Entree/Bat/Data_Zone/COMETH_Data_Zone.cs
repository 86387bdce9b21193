using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Bat.Data_Groupe;
using COMETH.Data.Entree.Ven.Data_Ventilation_Mecanique;
using COMETH.Data.Entree.Ven.Data_Ventilation_Naturelle_Hybride;
using COMETH.Data.Entree.Ven.Data_Puits_Climatique;
using COMETH.Data.Entree.Ven.Data_Puits_Hydraulique;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Typologie;

namespace COMETH.Data.Entree.Bat.Data_Zone
{
    /// <summary>
    /// Classe des données d'zones du bâtiment
    /// </summary>
    public class COMETH_Data_Zone : COMETH_Data_Input_Base, ICOMETH_Zone, IObjetBase 
    {
        #region Members
        /// <summary>
        /// Collection des data groupes
        /// </summary>
        private COMETH_Data_Groupe_Collection m_Groupe_Collection;

        /// <summary>
        /// Collection des data ventilations mécaniques
        /// </summary>
        private COMETH_Data_Ventilation_Mecanique_Collection m_Ventilation_Mecanique_Collection;

        /// <summary>
        /// Collection des data ventilations naturelles hybride
        /// </summary>
        private COMETH_Data_Ventilation_Naturelle_Hybride_Collection m_Ventilation_Naturelle_Hybride_Collection;

        /// <summary>
        /// Collection des data puits climatiques
        /// </summary>
        private COMETH_Data_Puits_Climatique_Collection m_Puits_Climatique_Collection;

        /// <summary>
        /// Collection des data puits hydrauliques
        /// </summary>
        private COMETH_Data_Puits_Hydraulique_Collection m_Puits_Hydraulique_Collection;

        /// <summary>
        /// Typologie
        /// </summary>
        private Typologie_Base m_Typologie;

        /// <summary>
        /// Hall index 
        /// </summary>
        private int m_Hall_Index;

        /// <summary>
        /// Hauteur de la zone (RT Simplifiée)
        /// </summary>
        private double m_Hauteur_Zone = 0.0;

        /// <summary>
        /// Hauteur moyenne
        /// </summary>
        private double m_Hauteur_Moyenne = 0.0;

        /// <summary>
        /// The heights start at 0.0, but Azone starts at 60. A zone whose Azone is never assigned
        /// still reports 60 rather than 0.
        /// </summary>
        private double m_Azone = 60;

        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Zone
        /// </summary>
        public COMETH_Data_Zone()
        {
            // The label is "zone_collection" even though this object is a single zone, and every
            // zone carries the same name.
            m_Name = "zone_collection";
            // All five collections are created here, so a new zone returns empty collections
            // rather than null. The setters below still accept null, which is why the iterators
            // check for it.
            m_Groupe_Collection = new COMETH_Data_Groupe_Collection();
            m_Ventilation_Mecanique_Collection = new COMETH_Data_Ventilation_Mecanique_Collection();
            m_Ventilation_Naturelle_Hybride_Collection = new COMETH_Data_Ventilation_Naturelle_Hybride_Collection();
            m_Puits_Climatique_Collection = new COMETH_Data_Puits_Climatique_Collection();
            m_Puits_Hydraulique_Collection = new COMETH_Data_Puits_Hydraulique_Collection();
        }
        #endregion
       
        #region Get/Set

        /// <summary>
        /// Collection des data groupes
        /// </summary>
        public COMETH_Data_Groupe_Collection Groupe_Collection
        {
            // Replacing the collection does not reset the hall index, so Hall then reads whichever
            // group sits at the old index.
            get { return m_Groupe_Collection; }
            set { m_Groupe_Collection = value; }
        }

        /// <summary>
        /// Collection des data ventilations mécaniques
        /// </summary>
        public COMETH_Data_Ventilation_Mecanique_Collection Ventilation_Mecanique_Collection
        {
            get { return m_Ventilation_Mecanique_Collection; }
            set { m_Ventilation_Mecanique_Collection = value; }
        }

        /// <summary>
        /// Collection des data ventilations naturelles hybride
        /// </summary>
        public COMETH_Data_Ventilation_Naturelle_Hybride_Collection Ventilation_Naturelle_Hybride_Collection
        {
            get { return m_Ventilation_Naturelle_Hybride_Collection; }
            set { m_Ventilation_Naturelle_Hybride_Collection = value; }
        }

        /// <summary>
        /// Collection des data puits climatique
        /// </summary>
        public COMETH_Data_Puits_Climatique_Collection Puits_Climatique_Collection
        {
            get { return m_Puits_Climatique_Collection; }
            set { m_Puits_Climatique_Collection = value; }
        }

        /// <summary>
        /// Collection des data puits hydraulique
        /// </summary>
        public COMETH_Data_Puits_Hydraulique_Collection Puits_Hydraulique_Collection
        {
            get { return m_Puits_Hydraulique_Collection; }
            set { m_Puits_Hydraulique_Collection = value; }
        }


        /// <summary>
        /// Vrai si la zone est traversante
        /// </summary>
        public bool Is_Traversant { get; set; }

        /// <summary>
        /// Hauteur de la zone (RT Simplifiée)
        /// </summary>
        public double Hauteur_Zone
        {
            get { return m_Hauteur_Zone; }
            set { m_Hauteur_Zone = value; }
        }

        /// <summary>
        /// Groupe Hall
        /// </summary>
        public ICOMETH_Groupe Hall { get { return m_Groupe_Collection[m_Hall_Index]; } }

        /// <summary>
        /// Surface de déperdition en façade de la zone
        /// </summary>
        public double Af_zone { get; set; }

        /// <summary>
        /// Surface de déperditions toiture et sol de la zone
        /// </summary>
        public double At_zone { get; set; }

        public double Azone
        {
            get { return m_Azone; }
            set { m_Azone = value; }
        }

        /// <summary>
        /// Hauteur moyenne
        /// </summary>
        public double Hauteur_Moyenne
        {
            get { return m_Hauteur_Moyenne; }
            set { m_Hauteur_Moyenne = value; }
        }

        /// <summary>
        /// Hall index 
        /// </summary>
        public int Hall_Index
        {
            // Write-only. The index is read back only through Hall, which uses it to index
            // Groupe_Collection. It defaults to 0, so Hall means the first group unless set. Hall
            // is only meaningful while the index is below the group count, and nothing here
            // adjusts the index when groups are added or removed.
            set { m_Hall_Index = value; }
        }

        /// <summary>
        /// Usage
        /// </summary>
        public RT_Usage Usage { get; set; }

        /// <summary>
        /// Typologie
        /// </summary>
        public Typologie_Base Typologie
        {
            get { return m_Typologie; }
            set { m_Typologie = value; }
        }

        /// <summary>
        ///Itération sur la collection de groupe
        /// </summary>
        public IEnumerator<ICOMETH_Groupe> IGroupe_iterator
        {
            get
            {
                
                // Copies the groups into a new list on each read, so the enumerator is a snapshot.
                // Groups added later are not seen, and each access allocates. When the collection
                // has been set to null this returns null, not an empty enumerator, so callers must
                // check before calling MoveNext.
                List<ICOMETH_Groupe> lst=new List<ICOMETH_Groupe>();
                if (m_Groupe_Collection == null)
                {
                    return null;
                }
                for (int i=0; i<m_Groupe_Collection.Count; ++i)
                {
                    lst.Add(m_Groupe_Collection[i]);
                }
                
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection de ventilation mécanique
        /// </summary>
        public IEnumerator<ICOMETH_Data_Ventilation_Mecanique> IVentilation_Mecanique_Iterator
        {
            get
            {
                
                // Same snapshot pattern as IGroupe_iterator, including the null return when the
                // collection was set to null.
                List<ICOMETH_Data_Ventilation_Mecanique> lst=new List<ICOMETH_Data_Ventilation_Mecanique>();
                if (m_Ventilation_Mecanique_Collection == null)
                {
                    return null;
                }
                for (int i=0; i<m_Ventilation_Mecanique_Collection.Count; ++i)
                {
                    lst.Add(m_Ventilation_Mecanique_Collection[i]);
                }
                
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection de ventilation naturelle hybride
        /// </summary>
        public IEnumerator<ICOMETH_Ventilation_Naturelle_Hybride> IVentilation_Naturelle_Hybride_Iterator
        {
            get
            {
                
                List<ICOMETH_Ventilation_Naturelle_Hybride> lst=new List<ICOMETH_Ventilation_Naturelle_Hybride>();
                if (m_Ventilation_Naturelle_Hybride_Collection == null)
                {
                    return null;
                }
                for (int i=0; i<m_Ventilation_Naturelle_Hybride_Collection.Count; ++i)
                {
                    lst.Add(m_Ventilation_Naturelle_Hybride_Collection[i]);
                }
                
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des puits climatiques
        /// </summary>
        public IEnumerator<ICOMETH_Puits_Climatique> IPuits_Climatique_Iterator
        {
            get
            {
                List<ICOMETH_Puits_Climatique> lst = new List<ICOMETH_Puits_Climatique>();
                // The group and ventilation iterators return null for a null collection, but this
                // one yields an empty enumerator and never returns null.
                if (m_Puits_Climatique_Collection != null)
                {
                    for (int i = 0; i < m_Puits_Climatique_Collection.Count; ++i)
                    {
                        lst.Add(m_Puits_Climatique_Collection[i]);
                    }
                }

                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des puits hydrauliques
        /// </summary>
        public IEnumerator<COMETH_Data_Puits_Hydraulique> IPuits_Hydraulique_Iterator
        {
            // Exposes the concrete COMETH_Data_Puits_Hydraulique type rather than an interface. A
            // null collection gives an empty enumerator.
            get
            {
                List<COMETH_Data_Puits_Hydraulique> lst = new List<COMETH_Data_Puits_Hydraulique>();
                if (m_Puits_Hydraulique_Collection != null)
                {
                    for (int i = 0; i < m_Puits_Hydraulique_Collection.Count; ++i)
                    {
                        lst.Add(m_Puits_Hydraulique_Collection[i]);
                    }
                }

                return lst.GetEnumerator();
            }
        }
        #endregion
    }
}
