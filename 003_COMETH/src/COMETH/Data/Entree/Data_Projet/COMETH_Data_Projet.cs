/*
 * Holds the full input of one project for the calculation engine: the building, PV installation,
 * mask, generation, PCAD, parking and intergroup distribution collections, two orientation lists
 * and the simulation data. The constructor gives each collection and both orientation lists an
 * empty instance. The simulation data stays null until Simu is assigned. Each iterator property
 * copies the current collection into a new List typed by an interface from the Moteur namespaces
 * and returns that list's enumerator. Items added to a collection after an enumerator is taken do
 * not appear in it. The setters replace a collection outright, with no null check.
 */
using System;
using System.Collections.Generic;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Pv.Photovoltaique;
using RE2020.Extensions.PlugOut;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Entree.Bat.Data_Batiment;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Entree.Pv.Data_Photovoltaique;
using COMETH.Data.Entree.Eex.Data_Masque;
using COMETH.Data.Entree.Eex.Data_Meteo;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Data.Entree.Dis;
using COMETH.Moteur.Sto.PCAD;
using COMETH.Moteur.Gen.Parking;
using COMETH.Data.Entree.Data_Parking;

namespace COMETH.Data.Entree.Data_Projet
{
    /// <summary>
    /// Classe des données du projet
    /// </summary>
	[Serializable()]
	public class COMETH_Data_Projet : COMETH_Data_Input_Base
	{
        /// <summary>
        /// Nom du moteur calcul
        /// </summary>
        public string Name_Moteur { get; set; }


        #region Members

        /// <summary>
        /// Version du format des données d'entrée
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Both lists start empty and can each be replaced through their setters; nothing here
        /// keeps their lengths in step.
        /// </summary>
        private List<double> m_Ori_Alpha;
        private List<double> m_Ori_Beta;

        private COMETH_Data_Batiment_Collection m_batiment_Collection;
        private COMETH_Data_PV_install_Collection m_PV_install_Collection;
        private COMETH_Data_Masque_Collection m_Masque_Collection;
        /// <summary>
        /// Not created by the constructor, so Simu and IClimat return null until a caller assigns
        /// Simu.
        /// </summary>
        private COMETH_Data_Simu m_Data_Simu;

        private COMETH_Data_Generation_Collection m_Generation_Collection;
        private COMETH_Data_PCAD_Collection m_PCAD_Collection;
        private COMETH_Data_Parking_Collection m_Parking_Collection;

        private COMETH_Data_Distribution_Evacuation_EG_Intergroupe_Collection m_Distribution_Intergroupe_Evacuation_EG_Collection;

        private object mSyncObj = new object();
        private object mStaticSyncObj = new object();
        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Projet
        /// </summary>
        public COMETH_Data_Projet()
		{
            // m_Name comes from the base input class and names this node "projet", as the other
            // data classes set their own name in their constructors.
            m_Name = "projet";
            m_batiment_Collection = new COMETH_Data_Batiment_Collection();
            m_Generation_Collection = new COMETH_Data_Generation_Collection();
            m_PCAD_Collection = new COMETH_Data_PCAD_Collection();
            m_PV_install_Collection = new COMETH_Data_PV_install_Collection();
            m_Masque_Collection = new COMETH_Data_Masque_Collection();

            m_Distribution_Intergroupe_Evacuation_EG_Collection = new COMETH_Data_Distribution_Evacuation_EG_Intergroupe_Collection();
            m_Parking_Collection = new COMETH_Data_Parking_Collection();

            // A capacity of 0 allocates no backing array until the first Add; the lists are still
            // non-null, so readers of Ori_Alpha and Ori_Beta see a count of 0 rather than null.
            m_Ori_Alpha = new List<double>(0);
            m_Ori_Beta = new List<double>(0);
        }
        #endregion       
      
        #region Get/Set      
      
        /// <summary>
        /// Collection des datas batiment
        /// </summary>
        public COMETH_Data_Batiment_Collection Batiment_Collection
        {
            get { return m_batiment_Collection; }
            set { m_batiment_Collection = value; }
        }

        /// <summary>
        /// Collection des installations pv
        /// </summary>
        public COMETH_Data_PV_install_Collection PV_install_Collection
        {
            get { return m_PV_install_Collection; }
            set { m_PV_install_Collection = value; }
        }
        ///<summary>
        /// Collection des masques projet
        /// </summary>
        public COMETH_Data_Masque_Collection Masque_Collection
        {
            get { return m_Masque_Collection; }
            set { m_Masque_Collection = value; }
        }

        /// <summary>
        /// Données simu
        /// </summary>
        public COMETH_Data_Simu Simu
        {
            get { return m_Data_Simu; }
            set { m_Data_Simu = value; }
        }

        #region Distribution intergroupe évacuation E.G

        /// <summary>
        /// Collection des distributions intergroupe et évacuation E.G
        /// </summary>
        public COMETH_Data_Distribution_Evacuation_EG_Intergroupe_Collection Distribution_Intergroupe_Evacuation_EG_Collection
        {
            get { return m_Distribution_Intergroupe_Evacuation_EG_Collection; }
            set { m_Distribution_Intergroupe_Evacuation_EG_Collection = value; }
        }

        #endregion

        /// <summary>
        /// Collection des parking
        /// </summary>
        public COMETH_Data_Parking_Collection Parking_Collection
        {
            get { return m_Parking_Collection; }
            set { m_Parking_Collection = value; }
        }

        /// <summary>
        /// Orientations alpha
        /// </summary>
        public List<double> Ori_Alpha
        {
            get { return m_Ori_Alpha; }
            set { m_Ori_Alpha = value; }
        }

        /// <summary>
        /// Orientations beta
        /// </summary>
        public List<double> Ori_Beta
        {
            get { return m_Ori_Beta; }
            set { m_Ori_Beta = value; }
        }

        /// <summary>
        /// Collection des générateurs
        /// </summary>
        public COMETH_Data_Generation_Collection Generation_Collection
        {
            get { return m_Generation_Collection; }
            set { m_Generation_Collection = value; }
        }

        /// <summary>
        /// Collection des générateurs ECS
        /// </summary>
        public COMETH_Data_PCAD_Collection PCAD_Collection
        {
            get { return m_PCAD_Collection; }
            set { m_PCAD_Collection = value; }
        }

        /// <summary>
        /// Data climat proxy
        /// </summary>
        public ICOMETH_Simu IClimat
        {
            // Returns the same object as Simu, seen through ICOMETH_Simu, so a value set through
            // Simu is what the engine reads as climate data.
            get
            {
                return m_Data_Simu;
            }
        }

        /// <summary>
        /// Itération sur la collection de batiment
        /// </summary>
        public IEnumerator<ICOMETH_Batiment> IBatiment_iterator
        {
            get { 
            // The list is a fresh copy on every get, so two reads of this property return
            // independent enumerators over separate lists.
            List<ICOMETH_Batiment> lst = new List<ICOMETH_Batiment>();
            // When the collection has been set to null this returns a null enumerator rather than
            // an empty one, so a caller must test for null before calling MoveNext.
            if (m_batiment_Collection == null) return null;
            // Items are copied in index order; with three buildings at indexes 0, 1 and 2, the
            // enumerator yields them in that order, and an empty collection yields an enumerator
            // whose first MoveNext returns false.
            for (int i = 0; i < m_batiment_Collection.Count; ++i)
                lst.Add(m_batiment_Collection[i]);

            return lst.GetEnumerator();
            }
        }

              
        /// <summary>
        /// Itération sur la collection d'installation pv
        /// </summary>
        public IEnumerator<ICOMETH_PV_install> IPV_install_iterator
        {
            get
            {
                List<ICOMETH_PV_install> lst = new List<ICOMETH_PV_install>();
                // Same rule as the building iterator: a null collection gives a null enumerator,
                // an empty one gives an empty enumerator.
                if (m_PV_install_Collection == null) return null;
                for (int i = 0; i < m_PV_install_Collection.Count; ++i)
                    lst.Add(m_PV_install_Collection[i]);
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des masques projet
        /// </summary>
        public IEnumerator<ICOMETH_Data_Masque> IMasque_iterator
        {
            get
            {
                List<ICOMETH_Data_Masque> lst = new List<ICOMETH_Data_Masque>();
                // A null mask collection gives a null enumerator, so the caller has to tell the
                // null and empty cases apart.
                if (m_Masque_Collection == null) return null;
                for (int i = 0; i < m_Masque_Collection.Count; ++i)
                    lst.Add(m_Masque_Collection[i]);
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des générateurs
        /// </summary>
        public IEnumerator<ICOMETH_Generation> IGeneration_Iterator
        {
            get
            {
                List<ICOMETH_Generation> lst = new List<ICOMETH_Generation>();
                // Follows the same null-then-copy pattern as the other iterators, yielding
                // generators in index order.
                if (m_Generation_Collection == null) return null;
                for (int i = 0; i < m_Generation_Collection.Count; ++i)
                    lst.Add(m_Generation_Collection[i]);
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des générateurs ECS
        /// </summary>
        public IEnumerator<ICOMETH_PCAD> IPCAD_Iterator
        {
            get
            {
                List<ICOMETH_PCAD> lst = new List<ICOMETH_PCAD>();
                // Unlike the iterators above, this one tests nothing for null, so it needs
                // PCAD_Collection to be non-null; the constructor supplies an empty one. The
                // explicit COMETH_Data_PCAD type in foreach casts each element, and an element of
                // another type raises InvalidCastException.
                foreach (COMETH_Data_PCAD donnee in m_PCAD_Collection)
                {
                    lst.Add(donnee);
                }
                return lst.GetEnumerator();
            }
        }

        /// <summary>
        /// Itération sur la collection des parkings
        /// </summary>
        public IEnumerator<ICOMETH_Parking> IParking_Iterator
        {
            get
            {
                List<ICOMETH_Parking> lst = new List<ICOMETH_Parking>();
                // Needs Parking_Collection to be non-null, as the PCAD iterator does. Each element
                // is cast to COMETH_Data_Parking and then added as ICOMETH_Parking, which that
                // class implements.
                foreach (COMETH_Data_Parking donnee in m_Parking_Collection)
                {
                    lst.Add(donnee);
                }
                return lst.GetEnumerator();
            }
        }

        #endregion
    }
}
