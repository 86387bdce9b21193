/*
 * Holds the building-level input data and exposes it to the calculation engine through
 * ICOMETH_Batiment. Typed collections and one Bati_Ori object are kept in fields. The engine
 * reaches them either through settable properties or through the I..._iterator properties, each of
 * which copies the current collection into a new list and returns an enumerator over that copy.
 * Some fields are created in the constructor and others only on first read of their property, so
 * an iterator can return null even when the matching property would not.
 */
using COMETH.Data.Entree.Bat.Data_Ascenseur;
using COMETH.Data.Entree.Bat.Data_Escalator;
using COMETH.Data.Entree.Bat.Data_Zone;
using COMETH.Data.Entree.Eex.Data_Masque;
using COMETH.Data.Entree.Eex.Data_Meteo;
using COMETH.Data.Entree.Pv.Data_Photovoltaique_NORT;
using COMETH.Extensions;
using COMETH.Moteur.Bat.Ascenseur;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Bat.Escalator;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Moteur.Pv.Photovoltaique;
using COMETH.Moteur.Pv.Photovoltaique_NORT;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.PlugOut;
using System.Collections.Generic;
using Xml = System.Xml.Serialization;
using COMETH.Data.Entree.Bat.Data_Espaces_Tampons;

namespace COMETH.Data.Entree.Bat.Data_Batiment
{
    public class COMETH_Data_Batiment : COMETH_Data_Input_Base, ICOMETH_Batiment
    {
        #region Variables privées

        /// <summary>
        /// Created in the constructor and exposed without a setter, so this instance is kept for
        /// the object's lifetime.
        /// </summary>
        private COMETH_Data_Base_Collection<COMETH_Data_Ascenseur> m_Ascenseur_Collection;

        private COMETH_Data_Base_Collection<COMETH_Data_Escalator> m_Escalator_Collection;

        private COMETH_Data_Zone_Collection m_Zone_Collection;

        /// <summary>
        /// Not created in the constructor and has no property setter here; while it is null,
        /// IPhotovoltaique_NORT_iterator returns null rather than an empty enumerator.
        /// </summary>
        private COMETH.Data.Entree.Pv.Data_Photovoltaique_NORT.COMETH_Data_Photovoltaique_Collection_NORT m_Photovoltaique_Collection_NORT;

        private COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_PV_install_Collection m_PV_install_Collection;

        private COMETH_Data_Masque_Collection m_Masque_Collection;

        private COMETH_Data_Bati_Ori m_Bati_Ori;

        /// <summary>
        /// Left null by the constructor; created on first read of Espace_Tampon_Collection.
        /// </summary>
        private COMETH_Data_Espace_Tampon_Collection m_Espace_Tampon_Collection;
        /// <summary>
        /// Left null by the constructor; created on first read of
        /// Gestion_Auto_PM_Extension_Collection, and kept out of XML through that property's
        /// XmlIgnore.
        /// </summary>
        private Data_Gestion_Auto_PM_Extension_Collection m_Gestion_Auto_PM_Extension_Collection;
        #endregion

        #region Constructeurs

        public COMETH_Data_Batiment() : base()
        {
            // Sets the name the base class holds for this node; the constructor then creates six
            // of the nine held objects, leaving the NORT PV, buffer-space and mobile-protection
            // collections null.
            m_Name = "batiment";
            m_Ascenseur_Collection = new COMETH_Data_Base_Collection<COMETH_Data_Ascenseur>();

            m_Escalator_Collection = new COMETH_Data_Base_Collection<COMETH_Data_Escalator>();

            m_Zone_Collection = new COMETH_Data_Zone_Collection();

            m_Masque_Collection = new COMETH_Data_Masque_Collection(); 

            m_Bati_Ori = new COMETH_Data_Bati_Ori();

            m_PV_install_Collection = new COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_PV_install_Collection();
        }

        #endregion

        #region Propriétés accessibles

        public COMETH_Data_Base_Collection<COMETH_Data_Ascenseur> Ascenseur_Collection
        {
            get { return this.m_Ascenseur_Collection; }
        }

        public COMETH_Data_Base_Collection<COMETH_Data_Escalator> Escalator_Collection
        {
            get { return m_Escalator_Collection; }
            // Setters such as this one store null as given; a null collection makes the matching
            // iterator return null instead of an empty enumerator.
            set { this.m_Escalator_Collection = value; }
        }

        public COMETH_Data_Zone_Collection Zone_Collection
        {
            get { return this.m_Zone_Collection; }
            set { m_Zone_Collection = value;} 
        }

        public COMETH.Data.Entree.Pv.Data_Photovoltaique.COMETH_Data_PV_install_Collection PV_install_Collection
        {
            get { return this.m_PV_install_Collection; }
            set { this.m_PV_install_Collection = value; }
        }

        public COMETH_Data_Masque_Collection Masque_Collection
        {
            get { return this.m_Masque_Collection; }
            set { this.m_Masque_Collection = value; }
        }

        public COMETH_Data_Bati_Ori Bati_Ori
        {
            get { return m_Bati_Ori; }
            set { m_Bati_Ori = value; }
        }

        public COMETH_Data_Espace_Tampon_Collection Espace_Tampon_Collection
        {
            // Readers of this property never see null, but IEspace_Tampon_iterator reads the field
            // directly and returns null until this getter or the setter has run.
            get 
            {
                if(m_Espace_Tampon_Collection==null)
                    m_Espace_Tampon_Collection = new COMETH_Data_Espace_Tampon_Collection();
                return m_Espace_Tampon_Collection; }
            // A null value is ignored and the current collection is kept, unlike every other
            // setter of this class.
            set { if (value != null)
                    m_Espace_Tampon_Collection = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this collection out of XML written or read by XmlSerializer.
        /// </summary>
        [Xml.XmlIgnore]
        public Data_Gestion_Auto_PM_Extension_Collection Gestion_Auto_PM_Extension_Collection
        {
            get
            {
                if (m_Gestion_Auto_PM_Extension_Collection == null)
                    m_Gestion_Auto_PM_Extension_Collection = new Data_Gestion_Auto_PM_Extension_Collection();
                return this.m_Gestion_Auto_PM_Extension_Collection;
            }
            set
            {
                // Null is stored here; the next read of the getter then creates an empty
                // collection, while IGestion_Auto_PM_Iterator returns null in between.
                m_Gestion_Auto_PM_Extension_Collection = value;
            }
        }

        public IEnumerator<ICOMETH_Photovoltaique_NORT> IPhotovoltaique_NORT_iterator
        {
            get
            {
                // Each read builds a fresh list, so the enumerator is a snapshot: items added to
                // or removed from the collection afterwards are not seen, and two reads give
                // independent enumerators.
                List<ICOMETH_Photovoltaique_NORT> list = new List<ICOMETH_Photovoltaique_NORT>();
                if (this.m_Photovoltaique_Collection_NORT == null)
                    return (IEnumerator<ICOMETH_Photovoltaique_NORT>)null;
                for (int index = 0; index < this.m_Photovoltaique_Collection_NORT.Count; ++index)
                    list.Add((ICOMETH_Photovoltaique_NORT)this.m_Photovoltaique_Collection_NORT[index]);
                return (IEnumerator<ICOMETH_Photovoltaique_NORT>)list.GetEnumerator();
            }
        }

        public IEnumerator<ICOMETH_PV_install> IPV_install_iterator
        {
            get
            {
                List<ICOMETH_PV_install> list = new List<ICOMETH_PV_install>();
                if (this.m_PV_install_Collection == null)
                    return (IEnumerator<ICOMETH_PV_install>)null;
                for (int index = 0; index < this.m_PV_install_Collection.Count; ++index)
                    list.Add((ICOMETH_PV_install)this.m_PV_install_Collection[index]);
                return (IEnumerator<ICOMETH_PV_install>)list.GetEnumerator();
            }
        }

        public IEnumerator<ICOMETH_Data_Masque> IMasque_iterator
        {
            get
            {
                List<ICOMETH_Data_Masque> list = new List<ICOMETH_Data_Masque>();
                if (this.m_Masque_Collection == null)
                    return (IEnumerator<ICOMETH_Data_Masque>)null;
                for (int index = 0; index < this.m_Masque_Collection.Count; ++index)
                    list.Add(this.m_Masque_Collection[index]);
                return (IEnumerator<ICOMETH_Data_Masque>)list.GetEnumerator();
            }
        }

        public IEnumerator<ICOMETH_Ascenseur> IAscenseur_iterator
        {
            get
            {
                List<ICOMETH_Ascenseur> list = new List<ICOMETH_Ascenseur>();
                if (this.m_Ascenseur_Collection == null)
                    return (IEnumerator<ICOMETH_Ascenseur>)null;
                for (int index = 0; index < this.m_Ascenseur_Collection.Count; ++index)
                    list.Add((ICOMETH_Ascenseur)this.m_Ascenseur_Collection[index]);
                return (IEnumerator<ICOMETH_Ascenseur>)list.GetEnumerator();
            }
        }

        public IEnumerator<ICOMETH_Escalator> IEscalator_iterator
        {
            get
            {
                List<ICOMETH_Escalator> list = new List<ICOMETH_Escalator>();
                // The cast to object forces a reference comparison, bypassing any == operator the
                // collection type may define.
                if ((object)this.m_Escalator_Collection == null)
                    return (IEnumerator<ICOMETH_Escalator>)null;
                // COMETH_Data_Escalator implements ICOMETH_Escalator, so this cast cannot fail for
                // the stored elements.
                for (int index = 0; index < this.m_Escalator_Collection.Count; ++index)
                    list.Add((ICOMETH_Escalator)this.m_Escalator_Collection[index]);
                return (IEnumerator<ICOMETH_Escalator>)list.GetEnumerator();
            }
        }

        public IEnumerator<ICOMETH_Zone> IZone_iterator
        {
            get
            {
                List<ICOMETH_Zone> list = new List<ICOMETH_Zone>();
                if (this.m_Zone_Collection == null)
                    return (IEnumerator<ICOMETH_Zone>)null;
                for (int index = 0; index < this.m_Zone_Collection.Count; ++index)
                    list.Add((ICOMETH_Zone)this.m_Zone_Collection[index]);
                return (IEnumerator<ICOMETH_Zone>)list.GetEnumerator();
            }
        }

        public ICOMETH_Bati_Ori IBati_Ori
        {
            get
            {
                // Returns the instance held in the field, not a copy; null if Bati_Ori was set to
                // null.
                return (ICOMETH_Bati_Ori)this.m_Bati_Ori;
            }
        }

        public IEnumerator<ICOMETH_Data_Espace_Tampon> IEspace_Tampon_iterator
        {
            get
            {
                List<ICOMETH_Data_Espace_Tampon> list = new List<ICOMETH_Data_Espace_Tampon>();
                if (this.m_Espace_Tampon_Collection == null)
                    return (IEnumerator<ICOMETH_Data_Espace_Tampon>)null;
                for (int index = 0; index < this.m_Espace_Tampon_Collection.Count; ++index)
                    list.Add(this.m_Espace_Tampon_Collection[index]);
                return (IEnumerator<ICOMETH_Data_Espace_Tampon>)list.GetEnumerator();
            }
        }


        public IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension> IGestion_Auto_PM_Iterator
        {
            get
            {
                // Checks the field before allocating the list, giving the same null result as the
                // other iterators when the collection was never read or was set to null.
                if (this.m_Gestion_Auto_PM_Extension_Collection == null)
                    return (IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension>)null;
                List<IData_Gestion_Auto_Protection_Mobile_Extension> list = new List<IData_Gestion_Auto_Protection_Mobile_Extension>();
                for (int index = 0; index < this.m_Gestion_Auto_PM_Extension_Collection.Count; ++index)
                { list.Add(this.m_Gestion_Auto_PM_Extension_Collection[index]); }
                return (IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension>)list.GetEnumerator();
            }
        }
        #endregion
    }
}
