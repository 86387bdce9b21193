/*
 * Stores simulation output values per time step, along with lists of child output objects; it
 * computes nothing itself. The constructor reads the simulation duration once from
 * GARTARA_Horodateur.Cadenceur.Duree_Simul.Valeur and sizes the per-step arrays to it. That value
 * must be set before an instance is built, and changing it later resizes nothing. Dictionary and
 * COMETH_Matrice_Consommation slots are pre-filled for each step, while numeric slots start at
 * zero. Other code fills the data through the properties, and every setter swaps in the whole
 * reference without checking it.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.Composition;


using GARTARA_Data;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_AS_Instantane;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Data.Sortie.Gen.Data_Source_Amont;
using System.Xml.Serialization;

namespace COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation
{
    /// <summary>
    /// Callers index the arrays exposed here by time step, from 0 to the duration read at
    /// construction minus one.
    /// </summary>
    public class COMETH_Data_Sortie_Gestion_Regulation_Generation : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// Start empty and are grown by callers through the getters, which hand out these same list
        /// instances.
        /// </summary>
        List<COMETH_Data_Sortie_Generateur> m_Data_Sortie_Generateur_Collection;
        List<COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane> m_Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection;
        List<COMETH_Data_Sortie_Assemblage_Ballon_Autre> m_Data_Sortie_Assemblage_Ballon_Autre_Collection;

        /// <summary>
        /// Public fields that the constructor leaves at 0.0; nothing in this class assigns them.
        /// </summary>
        public double ratioCH_generation;
        public double ratioECS_generation;

        /// <summary>
        /// Integer lists that start empty; this class never adds to them or reads their contents.
        /// </summary>
        List<int> m_O_List_Gr_ECS;
        List<int> m_O_List_Gr_Ch;
        List<int> m_O_List_Gr_Fr;
        List<int> m_O_List_Gr_Ch_Ecs;
        /// <summary>
        /// One dictionary per time step, keyed by an Int32 whose meaning is set by the code that
        /// fills it.
        /// </summary>
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gr_Ch;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gr_Fr;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gr_Ecs;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gr_Ch_Ecs;
        /// <summary>
        /// Starts empty and is exposed through O_List_BS.
        /// </summary>
        List<Int32> m_O_List_BS;

        List<COMETH_Data_Sortie_Distribution_Intergroupe> m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection;
        List<COMETH_Data_Sortie_Distribution_Intergroupe> m_Data_Sortie_Distribution_Intergroupe_Froid_Collection;
        List<COMETH_Data_Sortie_Distribution_Intergroupe> m_Data_Sortie_Distribution_Intergroupe_ECS_Collection;
        List<COMETH_Data_Sortie_Source_Amont> m_Data_Sortie_Source_Amont_Collection;

        /// <summary>
        /// Per-step arrays of the same length as the dictionary arrays, so one step index addresses
        /// all of them together.
        /// </summary>
        int[] m_O_Autorisation_Gen_Ch;
        int[] m_O_Autorisation_Gen_Fr;
        double[] m_O_Q_req_Ch_Tot_SR;
        double[] m_O_Q_req_Fr_Tot_SR;
        double[] m_O_Q_req_Ecs_Tot_SR;
        double[] m_O_Q_req_Ch_Tot_AR;
        double[] m_O_Q_req_Fr_Tot_AR;
        double[] m_O_Q_req_Ecs_Tot_AR;
        /// <summary>
        /// One COMETH_Matrice_Consommation per time step, created up front in the constructor.
        /// </summary>
        COMETH_Matrice_Consommation[] m_O_Q_Cef;
        int[] m_O_Nbsousdim_Ch;
        int[] m_O_Nbsousdim_Fr;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gen_Ch;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gen_Fr;
        Dictionary<Int32, Double>[] m_O_Rat_Bes_Gen_Ecs;
        double[] m_O_Theta_aval_ch;
        double[] m_O_Theta_aval_fr;
        double[] m_O_Theta_aval_ecs;



        /// <summary>
        /// Builds every container eagerly so callers can index or append without null checks,
        /// except for the four O_Idsousdim_*_BE dictionaries, which stay null.
        /// </summary>
        public COMETH_Data_Sortie_Gestion_Regulation_Generation()
        {
            m_Data_Sortie_Generateur_Collection = new List<COMETH_Data_Sortie_Generateur>();
            m_Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection = new List<COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane>();
            m_Data_Sortie_Assemblage_Ballon_Autre_Collection = new List<COMETH_Data_Sortie_Assemblage_Ballon_Autre>();

            // Read only here: for example, a value of 24 gives arrays indexed 0 to 23. A value of
            // 0 gives empty arrays and skips the fill loops, and a negative value makes the array
            // creation throw OverflowException.
            int NdT = GARTARA_Horodateur.Cadenceur.Duree_Simul.Valeur;
            m_O_Rat_Bes_Gr_Ch = new Dictionary<Int32, Double>[NdT];
            m_O_Rat_Bes_Gr_Fr = new Dictionary<Int32, Double>[NdT];
            m_O_Rat_Bes_Gr_Ecs = new Dictionary<Int32, Double>[NdT];
            m_O_Rat_Bes_Gr_Ch_Ecs = new Dictionary<Int32, Double>[NdT];
            // Without this loop each slot would be null, and the first lookup or Add at any step
            // would throw NullReferenceException.
            for (int pasdetemps = 0; pasdetemps < NdT; pasdetemps++)
            {
                // Initial capacity 0 keeps empty steps cheap, and the dictionary still grows on
                // its first Add.
                m_O_Rat_Bes_Gr_Ch[pasdetemps] = new Dictionary<Int32, Double>(0);
                m_O_Rat_Bes_Gr_Fr[pasdetemps] = new Dictionary<Int32, Double>(0);
                m_O_Rat_Bes_Gr_Ecs[pasdetemps] = new Dictionary<Int32, Double>(0);
                m_O_Rat_Bes_Gr_Ch_Ecs[pasdetemps] = new Dictionary<Int32, Double>(0);
            }
            m_O_List_Gr_ECS = new List<Int32>();
            m_O_List_Gr_Ch = new List<Int32>();
            m_O_List_Gr_Fr = new List<Int32>();
            m_O_List_Gr_Ch_Ecs = new List<Int32>();

            m_O_List_BS = new List<Int32>();

            m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection = new List<COMETH_Data_Sortie_Distribution_Intergroupe>();
            m_Data_Sortie_Distribution_Intergroupe_Froid_Collection = new List<COMETH_Data_Sortie_Distribution_Intergroupe>();
            m_Data_Sortie_Distribution_Intergroupe_ECS_Collection = new List<COMETH_Data_Sortie_Distribution_Intergroupe>();
            m_Data_Sortie_Source_Amont_Collection = new List<COMETH_Data_Sortie_Source_Amont>();

            // These int and double arrays need no fill loop because C# zeroes new arrays, so
            // untouched steps read as 0 or 0.0.
            m_O_Autorisation_Gen_Ch = new int[NdT];
            m_O_Autorisation_Gen_Fr = new int[NdT];
            m_O_Q_req_Ch_Tot_SR = new double[NdT];
            m_O_Q_req_Ch_Tot_AR = new double[NdT];
            m_O_Q_req_Fr_Tot_SR = new double[NdT];
            m_O_Q_req_Fr_Tot_AR = new double[NdT];
            m_O_Q_req_Ecs_Tot_SR = new double[NdT];
            m_O_Q_req_Ecs_Tot_AR = new double[NdT];



            // Reference-type slots start null, so they are filled per step below.
            m_O_Q_Cef = new COMETH_Matrice_Consommation[NdT];
            for (int pasdetemps = 0; pasdetemps < NdT; pasdetemps++)
            {
                // A separate instance per step, so writing into one step's matrix never changes
                // another step.
                m_O_Q_Cef[pasdetemps] = new COMETH_Matrice_Consommation();
            }
            m_O_Nbsousdim_Ch = new int[NdT];
            m_O_Nbsousdim_Fr = new int[NdT];
            // Filled the same way as the Gr dictionaries above, so every step index in range
            // returns a usable empty dictionary.
            m_O_Rat_Bes_Gen_Ch = new Dictionary<Int32, Double>[NdT];
            m_O_Rat_Bes_Gen_Fr = new Dictionary<Int32, Double>[NdT];
            m_O_Rat_Bes_Gen_Ecs = new Dictionary<Int32, Double>[NdT];
            for (int pasdetemps = 0; pasdetemps < NdT; pasdetemps++)
            {
                m_O_Rat_Bes_Gen_Ch[pasdetemps] = new Dictionary<Int32, Double>(0);
                m_O_Rat_Bes_Gen_Fr[pasdetemps] = new Dictionary<Int32, Double>(0);
                m_O_Rat_Bes_Gen_Ecs[pasdetemps] = new Dictionary<Int32, Double>(0);
            }
            // Left at 0.0 per step until some caller writes a value.
            m_O_Theta_aval_ch = new double[NdT];
            m_O_Theta_aval_ecs = new double[NdT];
            m_O_Theta_aval_fr = new double[NdT];

        }

        /// <summary>
        /// Returns the live list, not a copy, so changes through it alter this object. Assigning
        /// null replaces the list, and later appends through the getter would then fail.
        /// </summary>
        public List<COMETH_Data_Sortie_Generateur> Data_Sortie_Generateur_Collection
        {
            get
            {
                return m_Data_Sortie_Generateur_Collection;
            }
            set
            {
                m_Data_Sortie_Generateur_Collection = value;
            }
        }
        public List<COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane> Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection
        {
            get
            {
                return m_Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection;
            }
            set
            {
                m_Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection = value;
            }
        }
        public List<COMETH_Data_Sortie_Assemblage_Ballon_Autre> Data_Sortie_Assemblage_Ballon_Autre_Collection
        {
            get
            {
                return m_Data_Sortie_Assemblage_Ballon_Autre_Collection;
            }
            set
            {
                m_Data_Sortie_Assemblage_Ballon_Autre_Collection = value;
            }
        }
        /// <summary>
        /// The four list properties below behave alike: the getter returns the stored list, and the
        /// setter replaces it outright.
        /// </summary>
        public List<Int32> O_List_Gr_ECS
        {
            get
            {
                return m_O_List_Gr_ECS;
            }
            set
            {
                m_O_List_Gr_ECS = value;
            }
        }
        public List<Int32> O_List_Gr_Ch
        {
            get
            {
                return m_O_List_Gr_Ch;
            }
            set
            {
                m_O_List_Gr_Ch = value;
            }
        }
        public List<Int32> O_List_Gr_Fr
        {
            get
            {
                return m_O_List_Gr_Fr;
            }
            set
            {
                m_O_List_Gr_Fr = value;
            }
        }
        public List<Int32> O_List_Gr_Ch_Ecs
        {
            get
            {
                return m_O_List_Gr_Ch_Ecs;
            }
            set
            {
                m_O_List_Gr_Ch_Ecs = value;
            }
        }
        /// <summary>
        /// Title and Unit are metadata attached through GARTARA_Data_Property, and the getter and
        /// setter ignore them. The Dictionary properties below carry the same attribute and follow
        /// the same pattern.
        /// </summary>
        [GARTARA_Data_Property(Title = "Ratio des besoins de chauffage d’un groupe relié à la génération sur la somme de tous les besoins de chauffage de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gr_Ch
        {
            get
            {
                return m_O_Rat_Bes_Gr_Ch;
            }
            // An assigned array is not checked against the simulation duration, so a shorter array
            // can make later step indexing throw IndexOutOfRangeException.
            set
            {
                m_O_Rat_Bes_Gr_Ch = value;
            }
        }
        [GARTARA_Data_Property(Title = "Ratio des besoins de refroidissement d’un groupe relié à la génération sur la somme de tous les besoins de refroidissement de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gr_Fr
        {
            get
            {
                return m_O_Rat_Bes_Gr_Fr;
            }
            set
            {
                m_O_Rat_Bes_Gr_Fr = value;
            }
        }
        [GARTARA_Data_Property(Title = "Ratio des besoins d’ECS d’un groupe relié à la génération sur la somme de tous les besoins d’ECS de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gr_Ecs
        {
            get
            {
                return m_O_Rat_Bes_Gr_Ecs;
            }
            set
            {
                m_O_Rat_Bes_Gr_Ecs = value;
            }
        }
        [GARTARA_Data_Property(Title = "Ratio des besoins de chauffage et d'ECS d’un groupe relié à la génération sur la somme de tous les besoins de chauffage de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gr_Ch_Ecs
        {
            get
            {
                return m_O_Rat_Bes_Gr_Ch_Ecs;
            }
            set
            {
                m_O_Rat_Bes_Gr_Ch_Ecs = value;
            }
        }
        /// <summary>
        /// Auto-properties that the constructor never assigns, so they read as null until a caller
        /// sets them.
        /// </summary>
        public Dictionary<Int32, Boolean> O_Idsousdim_Court_Ch_BE { get; set; }
        public Dictionary<Int32, Boolean> O_Idsousdim_Long_Ch_BE { get; set; }
        public Dictionary<Int32, Boolean> O_Idsousdim_Court_Fr_BE { get; set; }
        public Dictionary<Int32, Boolean> O_Idsousdim_Long_Fr_BE { get; set; }
        /// <summary>
        /// Default to false until set.
        /// </summary>
        public Boolean O_Idsousdim_Court_Ch { get; set; }
        public Boolean O_Idsousdim_Long_Ch { get; set; }
        public Boolean O_Idsousdim_Court_Fr { get; set; }
        public Boolean O_Idsousdim_Long_Fr { get; set; }
        /// <summary>
        /// Exposes the list created in the constructor by reference.
        /// </summary>
        public List<Int32> O_List_BS
        {
            get
            {
                return m_O_List_BS;
            }
            set
            {
                m_O_List_BS = value;
            }
        }
        /// <summary>
        /// The three intergroup collections are separate lists of the same element type, and each
        /// starts empty.
        /// </summary>
        public List<COMETH_Data_Sortie_Distribution_Intergroupe> Data_Sortie_Distribution_Intergroupe_Chaud_Collection
        {
            get
            {
                return m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection;
            }
            set
            {
                m_Data_Sortie_Distribution_Intergroupe_Chaud_Collection = value;
            }
        }
        public List<COMETH_Data_Sortie_Distribution_Intergroupe> Data_Sortie_Distribution_Intergroupe_Froid_Collection
        {
            get
            {
                return m_Data_Sortie_Distribution_Intergroupe_Froid_Collection;
            }
            set
            {
                m_Data_Sortie_Distribution_Intergroupe_Froid_Collection = value;
            }
        }
        public List<COMETH_Data_Sortie_Distribution_Intergroupe> Data_Sortie_Distribution_Intergroupe_ECS_Collection
        {
            get
            {
                return m_Data_Sortie_Distribution_Intergroupe_ECS_Collection;
            }
            set
            {
                m_Data_Sortie_Distribution_Intergroupe_ECS_Collection = value;
            }
        }
        public List<COMETH_Data_Sortie_Source_Amont> Data_Sortie_Source_Amont_Collection
        {
            get
            {
                return m_Data_Sortie_Source_Amont_Collection;
            }
            set
            {
                m_Data_Sortie_Source_Amont_Collection = value;
            }
        }
        /// <summary>
        /// Int32 per step rather than bool, starting at 0 for every step.
        /// </summary>
        [GARTARA_Data_Property(Title = "Autorisation de chauffer propre au groupe", Unit = "-")]
        public Int32[] O_Autorisation_Gen_Ch
        {
            get
            {
                return m_O_Autorisation_Gen_Ch;
            }
            set
            {
                m_O_Autorisation_Gen_Ch = value;
            }
        }
        [GARTARA_Data_Property(Title = "Autorisation de refroidissement propre au groupe", Unit = "-")]
        public Int32[] O_Autorisation_Gen_Fr
        {
            get
            {
                return m_O_Autorisation_Gen_Fr;
            }
            set
            {
                m_O_Autorisation_Gen_Fr = value;
            }
        }

        /// <summary>
        /// The SR and AR arrays come in pairs per quantity, each with its own array, so writing one
        /// never changes the other. The Unit metadata declares them in Wh.
        /// </summary>
        [GARTARA_Data_Property(Title = "Demande totale en chauffage au niveau de la génération sans report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Ch_Tot_SR
        {
            get
            {
                return m_O_Q_req_Ch_Tot_SR;
            }
            set
            {
                m_O_Q_req_Ch_Tot_SR = value;
            }
        }
        [GARTARA_Data_Property(Title = "Demande totale en refroidissement au niveau de la génération sans report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Fr_Tot_SR
        {
            get
            {
                return m_O_Q_req_Fr_Tot_SR;
            }
            set
            {
                m_O_Q_req_Fr_Tot_SR = value;
            }
        }
        [GARTARA_Data_Property(Title = "Demande totale en ECS au niveau de la génération sans report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Ecs_Tot_SR
        {
            get
            {
                return m_O_Q_req_Ecs_Tot_SR;
            }
            set
            {
                m_O_Q_req_Ecs_Tot_SR = value;
            }
        }
        [GARTARA_Data_Property(Title = "Demande totale en chauffage au niveau de la génération avec report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Ch_Tot_AR
        {
            get
            {
                return m_O_Q_req_Ch_Tot_AR;
            }
            set
            {
                m_O_Q_req_Ch_Tot_AR = value;
            }
        }
        [GARTARA_Data_Property(Title = "Demande totale en refroidissement au niveau de la génération avec report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Fr_Tot_AR
        {
            get
            {
                return m_O_Q_req_Fr_Tot_AR;
            }
            set
            {
                m_O_Q_req_Fr_Tot_AR = value;
            }
        }
        [GARTARA_Data_Property(Title = "Demande totale en Ecs au niveau de la génération avec report d’énergie", Unit = "Wh")]
        public double[] O_Q_req_Ecs_Tot_AR
        {
            get
            {
                return m_O_Q_req_Ecs_Tot_AR;
            }
            set
            {
                m_O_Q_req_Ecs_Tot_AR = value;
            }
        }
        /// <summary>
        /// Each step already holds a COMETH_Matrice_Consommation from the constructor, so callers
        /// can write into O_Q_Cef[step] without creating it first. A replacement array must supply
        /// its own non-null entries.
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation en énegie finale de la génération", Unit = "Wh")]
        public COMETH_Matrice_Consommation[] O_Q_Cef
        {
            get
            {
                return m_O_Q_Cef;
            }
            set
            {
                m_O_Q_Cef = value;
            }
        }
        /// <summary>
        /// Stays 0 for every step unless a caller writes a value.
        /// </summary>
        [GARTARA_Data_Property(Title = "Nombres de pas de temps de sous-dimensionnement successif en chauffage et/ou ECS", Unit = "-")]
        public Int32[] O_Nbsousdim_Ch
        {
            get
            {
                return m_O_Nbsousdim_Ch;
            }
            set
            {
                m_O_Nbsousdim_Ch = value;
            }
        }
        [GARTARA_Data_Property(Title = "Nombres de pas de temps de sous-dimensionnement successif en refroidissement", Unit = "-")]
        public Int32[] O_Nbsousdim_Fr
        {
            get
            {
                return m_O_Nbsousdim_Fr;
            }
            set
            {
                m_O_Nbsousdim_Fr = value;
            }
        }
        /// <summary>
        /// The Gen ratio dictionaries follow the Gr ones: one per step, created empty, with no link
        /// between them kept by this class.
        /// </summary>
        [GARTARA_Data_Property(Title = "Ratio des besoins de chauffage d’un réseau primaire relié à la génération sur la somme de tous les besoins de chauffage de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gen_Ch
        {
            get
            {
                return m_O_Rat_Bes_Gen_Ch;
            }
            set
            {
                m_O_Rat_Bes_Gen_Ch = value;
            }
        }
        [GARTARA_Data_Property(Title = "Ratio des besoins de refroidissement d’un réseau primaire relié à la génération sur la somme de tous les besoins de refroidissement de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gen_Fr
        {
            get
            {
                return m_O_Rat_Bes_Gen_Fr;
            }
            set
            {
                m_O_Rat_Bes_Gen_Fr = value;
            }
        }
        [GARTARA_Data_Property(Title = "Ratio des besoins d’ECS d’un réseau primaire relié à la génération sur la somme de tous les besoins d’ECS de cette génération", Unit = "-")]
        public Dictionary<Int32, Double>[] O_Rat_Bes_Gen_Ecs
        {
            get
            {
                return m_O_Rat_Bes_Gen_Ecs;
            }
            set
            {
                m_O_Rat_Bes_Gen_Ecs = value;
            }
        }
        /// <summary>
        /// Per-step values declared in °C by the attribute, all 0.0 before a caller writes them.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de fonctionnement définie au niveau de la gestion/régulation de la genération en chauffage", Unit = "°C")]
        public double[] O_Theta_aval_ch
        {
            get
            {
                return m_O_Theta_aval_ch;
            }
            set
            {
                m_O_Theta_aval_ch = value;
            }
        }
        [GARTARA_Data_Property(Title = "Température de fonctionnement définie au niveau de la gestion/régulation de la genération en refroidissement", Unit = "°C")]
        public double[] O_Theta_aval_fr
        {
            get
            {
                return m_O_Theta_aval_fr;
            }
            set
            {
                m_O_Theta_aval_fr = value;
            }
        }
        /// <summary>
        /// Like the other array properties, the setter may replace the array with one of any
        /// length, or with null.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de fonctionnement définie au niveau de la gestion/régulation de la genération en ECS", Unit = "°C")]
        public double[] O_Theta_aval_ecs
        {
            get
            {
                return m_O_Theta_aval_ecs;
            }
            set
            {
                m_O_Theta_aval_ecs = value;
            }
        }


    }
}
