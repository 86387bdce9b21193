/*
 * Extends the generator tank-assembly data with the centralised PCAD case: a count of stratified
 * tanks and a collection of inter-group DHW distribution circuits. The constructor names the
 * object and starts with an empty circuit collection. The iterator hands those circuits to callers
 * as interface references, copying them into a fresh list each time. IAssemblage_Ballon returns
 * the tank assembly field inherited from the base class.
 */
using System.Collections.Generic;
using COMETH.Data.Entree.Gen.Data_Production_Stockage.Data_Assemblage_Ballon;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;


namespace COMETH.Data.Entree.Sto.Data_PCAD
{
    /// <summary>
    /// Classe de données d'entree Assemblage_Ballon_Centralise_PCAD
    /// </summary>
    public class COMETH_Data_Assemblage_Ballon_Centralise_PCAD : COMETH_Data_Assemblage_Ballon_Generateur
    {
        public COMETH_Data_Assemblage_Ballon_Centralise_PCAD()
            : base()
        {
            m_Name = "Assemblage_Ballon_Centralise_PCAD";
            // Starting from an empty collection means the iterator yields nothing by default,
            // without depending on its null check.
            m_Distribution_Intergroupe_ECS_Collection = new COMETH_Data_Distribution_Intergroupe_ECS_Collection() { };
        }

        /// <summary>
        /// nb_sto_b
        /// nombre de ballons stratifies
        /// </summary>
        public int nb_sto_b { get; set; }

        #region Variables

        /// <summary> Collection des circuits de Distribution_Intergroupe_ECS  </summary>
        private COMETH_Data_Distribution_Intergroupe_ECS_Collection m_Distribution_Intergroupe_ECS_Collection;

        public COMETH_Data_Distribution_Intergroupe_ECS_Collection Distribution_Intergroupe_ECS_Collection
        {
            get { return m_Distribution_Intergroupe_ECS_Collection; }
            set { m_Distribution_Intergroupe_ECS_Collection = value; }
        }

        /// <summary> Itérateur des circuits de Distribution_Intergroupe_ECS </summary>
        public IEnumerator<RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Data_Distribution_Intergroupe_ECS> IDist_Primaire_ECS_iterator
        {
            get
            {
                List<RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Data_Distribution_Intergroupe_ECS> tLS = new List<RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Data_Distribution_Intergroupe_ECS>();

                // A caller can set the collection to null through the setter; this check then
                // makes the iterator return an empty enumerator instead of throwing.
                if (m_Distribution_Intergroupe_ECS_Collection != null)
                {
                    // Indexing by position keeps the circuits in collection order, so circuit 0 is
                    // enumerated first.
                    for (int i = 0; i < m_Distribution_Intergroupe_ECS_Collection.Count; i++)
                    {
                        tLS.Add(m_Distribution_Intergroupe_ECS_Collection[i]);
                    }
                }

                return tLS.GetEnumerator();
            }
        }

        /// <summary> Assemblage de ballons </summary>
        public Data.Entree.Sto.Data_Eau_Chaude.COMETH_Data_Assemblage_Ballon IAssemblage_Ballon
        {
            get
            {
                return m_Assemblage_Ballon;
            }
        }
        #endregion

    }
}
