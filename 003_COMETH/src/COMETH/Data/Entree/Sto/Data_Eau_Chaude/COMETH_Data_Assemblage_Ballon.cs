/*
 * Describes a tank assembly as a generator-type data object. It groups the storage tanks, the tank
 * thermostat regulations, the exchanger–generator–tank links, one heating-loop regulation for SSC,
 * and an optional external and internal exchanger for ECS. The constructor creates the three
 * collections and the SSC regulation object, so these start empty rather than null. Both
 * exchangers and the numeric counters keep their defaults, null and 0, until they are assigned.
 * Readers can use the typed properties, or the enumerator properties, which walk a private list
 * snapshot.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    public class COMETH_Data_Assemblage_Ballon : COMETH_Data_Generateur, ICOMETH_Data_Assemblage_Ballon, ICOMETH_Assemblage_Ballon
    {
        private COMETH_Data_Base_Collection<ICOMETH_Data_Ballon_Stockage> m_Ballon_Stockage_Collection;
        private COMETH_Data_Base_Collection<ICOMETH_Gestion_Regulation_Thermostat_Ballon>
            m_Gestion_Regulation_Thermostat_Ballon_Collection;

        /// <summary>
        /// Declared as List, yet the constructor and the DTO setter store a
        /// COMETH_Data_Base_Collection here, so that collection type must be assignable to this
        /// List.
        /// </summary>
        private List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> m_Assemblage_Echangeur_Generateur_Ballon_Collection;
        private COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC m_Gestion_Regulation_Boucle_Chauffage_pour_SSC;
        private COMETH_Data_Echangeur_Externe m_Data_Echangeur_Externe_ECS;
        private COMETH_Data_Echangeur_Interne m_Data_Echangeur_Interne_ECS;

        public int nb_assembl { get; set; }
        public int Nb_Source { get; set; }
        public double f_aux { get; set; }
        public int zp_ecs { get; set; }
        public int zinj_ecs { get; set; }

        public COMETH_Data_Base_Collection<ICOMETH_Data_Ballon_Stockage> Ballon_Stockage_Collection
        {
            get => m_Ballon_Stockage_Collection;
            set => m_Ballon_Stockage_Collection = value;
        }

        public COMETH_Data_Base_Collection<ICOMETH_Gestion_Regulation_Thermostat_Ballon> Gestion_Regulation_Thermostat_Ballon_Collection
        {
            get => m_Gestion_Regulation_Thermostat_Ballon_Collection;
            set => m_Gestion_Regulation_Thermostat_Ballon_Collection = value;
        }

        /// <summary>
        /// XmlIgnore keeps the XML serializer off this List property. The links reach XML only
        /// through Assemblage_Echangeur_Generateur_Ballon_Collection_DTO below.
        /// </summary>
        [XmlIgnore]
        public List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> Assemblage_Echangeur_Generateur_Ballon_Collection
        {
            get => m_Assemblage_Echangeur_Generateur_Ballon_Collection;
            set => m_Assemblage_Echangeur_Generateur_Ballon_Collection = value;
        }

        /// <summary>
        /// The getter wraps the current list in a new COMETH_Data_Base_Collection object on every
        /// call. The setter stores the given collection itself as the field, so it replaces the
        /// list seen by the XmlIgnore property and by the iterator.
        /// </summary>
        public COMETH_Data_Base_Collection<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> Assemblage_Echangeur_Generateur_Ballon_Collection_DTO
        {
            get => new COMETH_Data_Base_Collection<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon>(
                this.m_Assemblage_Echangeur_Generateur_Ballon_Collection);
            set => m_Assemblage_Echangeur_Generateur_Ballon_Collection = value;
        }

        public COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC
            Gestion_Regulation_Boucle_Chauffage_pour_SSC
        {
            get => m_Gestion_Regulation_Boucle_Chauffage_pour_SSC;
            set => m_Gestion_Regulation_Boucle_Chauffage_pour_SSC = value;
        }

        public COMETH_Data_Echangeur_Externe Data_Echangeur_Externe_ECS
        {
            get => this.m_Data_Echangeur_Externe_ECS;
            set => this.m_Data_Echangeur_Externe_ECS = value;
        }

        public COMETH_Data_Echangeur_Interne Data_Echangeur_Interne_ECS
        {
            get => this.m_Data_Echangeur_Interne_ECS;
            set => this.m_Data_Echangeur_Interne_ECS = value;
        }

        /// <summary>
        /// Copies each current tank into a new list and returns that list's enumerator. Later
        /// changes to the collection are not seen through an enumerator already handed out. A null
        /// collection yields an empty enumerator, not an exception. Each read creates a new
        /// enumerator positioned before the first item, so callers must keep it and call MoveNext
        /// before using Current.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Ballon_Stockage> IBallon_Stockage_iterator
        {
            get
            {
                List<ICOMETH_Data_Ballon_Stockage>   l = new List<ICOMETH_Data_Ballon_Stockage>();

                if (m_Ballon_Stockage_Collection != null)
                    for (int i = 0; i < m_Ballon_Stockage_Collection.Count; i++)
                        l.Add(m_Ballon_Stockage_Collection[i]);

                return l.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot pattern as the tank enumerator: a null collection gives an empty
        /// enumerator, and each read starts a new pass.
        /// </summary>
        public IEnumerator<ICOMETH_Gestion_Regulation_Thermostat_Ballon> IGestion_Regulation_Thermostat_Ballon_iterator
        {
            get
            {
                List<ICOMETH_Gestion_Regulation_Thermostat_Ballon> l = new List<ICOMETH_Gestion_Regulation_Thermostat_Ballon>();

                if (m_Gestion_Regulation_Thermostat_Ballon_Collection != null)
                    for (int i = 0; i < m_Gestion_Regulation_Thermostat_Ballon_Collection.Count; i++)
                        l.Add(m_Gestion_Regulation_Thermostat_Ballon_Collection[i]);

                return l.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot pattern for the exchanger–generator–tank links. It reads the List field,
        /// so it follows whatever the DTO setter last stored.
        /// </summary>
        public IEnumerator<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon> IAssemblage_Echangeur_Generateur_Ballon_Iterateur
        {
            get
            {
                List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon>
                    l = new List<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon>();

                if (m_Assemblage_Echangeur_Generateur_Ballon_Collection != null)
                    for (int i = 0; i < m_Assemblage_Echangeur_Generateur_Ballon_Collection.Count; i++)
                        l.Add(m_Assemblage_Echangeur_Generateur_Ballon_Collection[i]);

                return l.GetEnumerator();
            }
        }


        /// <summary>
        /// Interface-typed, read-only view of the same object returned by
        /// Gestion_Regulation_Boucle_Chauffage_pour_SSC.
        /// </summary>
        public ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC
            IGestion_Regulation_Boucle_Chauffage_pour_SSC => m_Gestion_Regulation_Boucle_Chauffage_pour_SSC;

        /// <summary>
        /// Sets the name and gives every collection and the SSC regulation a fresh empty instance,
        /// so the enumerators and the DTO getter start from empty data. The two ECS exchangers are
        /// not created here.
        /// </summary>
        public COMETH_Data_Assemblage_Ballon()
        {
            this.m_Name = "Assemblage_Ballon";
            this.m_Ballon_Stockage_Collection = new COMETH_Data_Base_Collection<ICOMETH_Data_Ballon_Stockage>();
            this.m_Assemblage_Echangeur_Generateur_Ballon_Collection =
                new COMETH_Data_Base_Collection<ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon>();
            this.m_Gestion_Regulation_Thermostat_Ballon_Collection =
                new COMETH_Data_Base_Collection<ICOMETH_Gestion_Regulation_Thermostat_Ballon>();
            this.m_Gestion_Regulation_Boucle_Chauffage_pour_SSC =
                new COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC();
        }
    }
}
