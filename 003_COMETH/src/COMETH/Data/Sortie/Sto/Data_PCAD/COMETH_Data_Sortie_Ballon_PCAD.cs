/*
 * Output record for a PCAD storage tank. The constructor creates a generic-storage output object,
 * a generator output object and empty ECS and Chaud intergroup distribution lists. It then
 * allocates the solar power and irradiance arrays with one slot per simulation step. Those two
 * arrays are exposed read-only, so the constructor fixes their length while their elements stay
 * writable. A collection class for decentralised PCAD tanks follows.
 */
using System.Collections.Generic;
using GARTARA_Data;
using COMETH.Data;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Generique;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Sto.Data_PCAD
{
    public class COMETH_Data_Sortie_Ballon_PCAD : COMETH_Data_Objet_Base
    {
        public COMETH_Data_Sortie_Ballon_PCAD()
        {
            // The lists start empty rather than null, so callers can add intergroup outputs
            // directly.
            m_Data_Sortie_Assemblage_Ballon_Generique = new COMETH_Data_Sortie_Assemblage_Ballon_Generique();
            m_Data_Sortie_Generateur= new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Distribution_Intergroupe_ECS_Collection = new List<COMETH_Data_Sortie_Distribution_Intergroupe>();
            m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection = new List<COMETH_Data_Sortie_Distribution_Intergroupe>();

            // The step count is read once here, and a count of 0 leaves both arrays empty.
            int lNbPasTemps = Cadenceur.Duree_Simul.Valeur;
            
            m_O_P_sol= new double[lNbPasTemps];
            m_O_Isr_star = new double[lNbPasTemps];

        }

        public COMETH_Data_Sortie_Assemblage_Ballon_Generique Data_Sortie_Assemblage_Ballon_Generique
        {
            get { return m_Data_Sortie_Assemblage_Ballon_Generique; }
            set { m_Data_Sortie_Assemblage_Ballon_Generique = value; }
        }

        public COMETH_Data_Sortie_Generateur Data_Sortie_Generateur
        {
            get { return m_Data_Sortie_Generateur; }
            set { m_Data_Sortie_Generateur = value; }
        }

        public List<COMETH_Data_Sortie_Distribution_Intergroupe> Data_Sortie_Distribution_Intergroupe_ECS_Collection
        {
            get { return m_Data_Sortie_Distribution_Intergroupe_ECS_Collection; }
            set { m_Data_Sortie_Distribution_Intergroupe_ECS_Collection = value; }
        }

        public List<COMETH_Data_Sortie_Distribution_Intergroupe> Data_Sortie_Distribution_Intergroupe_Chaud_Collection
        {
            get { return m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection; }
            set { m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection = value; }
        }

        /// <summary>
        /// Getter only: callers fill the array in place and cannot swap it for one of another
        /// length. O_Isr_star works the same way.
        /// </summary>
        [GARTARA_Data_Property(Title="Puissance transférée à l'échangeur", Unit = "W")]
        public double[] O_P_sol
        {
            get { return m_O_P_sol; }
        }

        [GARTARA_Data_Property(Title="Irradiance (ensoleillement) sur le plan des capteurs", Unit = "W/m²")]
        public double[] O_Isr_star
        {
            get { return m_O_Isr_star; }
        }

        /// <summary>
        /// Two boolean flags that stay false until set. Nothing in this class reads them.
        /// </summary>
        public bool O_Idsousdim_Court_Ch { get; set; }

        public bool O_Idsousdim_Long_Ch { get; set; }

        private COMETH_Data_Sortie_Assemblage_Ballon_Generique m_Data_Sortie_Assemblage_Ballon_Generique;
        private COMETH_Data_Sortie_Generateur m_Data_Sortie_Generateur;
        private List<COMETH_Data_Sortie_Distribution_Intergroupe> m_Data_Sortie_Distribution_Intergroupe_ECS_Collection;
        private List<COMETH_Data_Sortie_Distribution_Intergroupe> m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection;
        
        private double[] m_O_P_sol;
        private double[] m_O_Isr_star;
    }

    /// <summary>
    /// Adds nothing to the generic base collection. It only fixes the element type to PCAD tank
    /// outputs.
    /// </summary>
    public class COMETH_Data_Sortie_Ballon_Decentralise_PCAD_Collection : COMETH_Data_Base_Collection<COMETH_Data_Sortie_Ballon_PCAD>
    {
    }
}
