/*
 * Holds one decentralised PCAD tank assembly as generator data: a stratified tank count, a tank
 * assembly, and one DHW and one heating inter-group distribution circuit. The constructor gives
 * each circuit a fresh default object, while the tank assembly stays null. Copy reads another
 * assembly through its interface and overwrites all four values, assigning the same circuit and
 * tank assembly objects rather than duplicating them. The collection type stores these assemblies
 * by interface, which is how the PCAD data iterates over them.
 */
using COMETH.Data.Entree.Gen.Data_Production_Stockage.Data_Assemblage_Ballon;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Sto.Data_PCAD
{
    /// <summary>
    /// Classe de données d'entree Assemblage_Ballon_Decentralise_PCAD
    /// </summary>
    public class COMETH_Data_Assemblage_Ballon_Decentralise_PCAD : COMETH.Data.Entree.Gen.Data_Generateur.COMETH_Data_Generateur, ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD
    {
        /// <summary>
        /// Backing field for nb_sto_b; it defaults to zero stratified tanks.
        /// </summary>
        private int m_nb_sto_b;
        private RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Distribution_Intergroupe_ECS m_Distribution_Intergroupe_ECS;
        private RE2020.Extensions.Distribution_Intergroupe_Chaud.ICOMETH_Distribution_Intergroupe_Chaud m_Distribution_Intergroupe_Chaud;

        /// <summary>
        /// nb_sto_b
        /// nombre de ballons stratifies
        /// </summary>
        public int nb_sto_b { get { return m_nb_sto_b; } set { m_nb_sto_b = value; } }

        /// <summary> Circuit de Distribution_Intergroupe_ECS </summary>
        public RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Distribution_Intergroupe_ECS Distribution_Intergroupe_ECS
        {
            get
            {
                return m_Distribution_Intergroupe_ECS;
            }
            set
            {
                m_Distribution_Intergroupe_ECS = value;
            }
        }

        /// <summary> Circuit de Distribution_Intergroupe_Chaud </summary>
        public RE2020.Extensions.Distribution_Intergroupe_Chaud.ICOMETH_Distribution_Intergroupe_Chaud Distribution_Intergroupe_Chaud
        {
            get
            {
                return m_Distribution_Intergroupe_Chaud;
            }
            set
            {
                m_Distribution_Intergroupe_Chaud = value;
            }
        }

        /// <summary> Assemblage de ballons </summary>
        public RE2020.Extensions.Production_Stockage.ICOMETH_Assemblage_Ballon Assemblage_Ballon { get; set; }

        public COMETH_Data_Assemblage_Ballon_Decentralise_PCAD() : base()
        {
            m_Name = "Assemblage_Ballon_Decentralise_PCAD";
            // The default circuits are concrete data objects behind the interface types, so both
            // properties are non-null until a setter or Copy replaces them.
            m_Distribution_Intergroupe_ECS = new COMETH_Data_Distribution_Intergroupe_ECS();
            m_Distribution_Intergroupe_Chaud = new COMETH_Data_Distribution_Intergroupe_Chaud();
        }

        /// <summary>
        /// Copy leaves the name unchanged and only sets these four values; a null argument throws
        /// on its first read.
        /// </summary>
        public void Copy(ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD aData)
        {
            nb_sto_b = aData.nb_sto_b;
            Assemblage_Ballon = aData.Assemblage_Ballon;
            Distribution_Intergroupe_ECS = aData.Distribution_Intergroupe_ECS;
            Distribution_Intergroupe_Chaud = aData.Distribution_Intergroupe_Chaud;
        }
    }

    /// <summary> Definition collection </summary>
    public class COMETH_Data_Assemblage_Ballon_Decentralise_PCAD_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD>
    {
    }
}
