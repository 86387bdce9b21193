/*
 * Gathers the outputs of a storage-based generation unit. These include per-time-step arrays for
 * collector-plane irradiance, drawn volume, power to the exchanger, total hot-water need,
 * final-energy consumption, seasonal heating authorisation, generation operating temperature and
 * total heating demand. The object also links to child outputs for decentralised tanks, a
 * generator and a solar loop, and it keeps lists of group and BS ids along with each group's
 * per-step share of the hot-water need. The constructor sizes every per-step array to the
 * simulation length and fills the reference-type arrays with fresh objects. The generator and
 * solar loop links are left for callers to assign.
 */
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using GARTARA_Data;
using System.Collections.Generic;

namespace COMETH.Data.Sortie.Sto.Data_PCAD
{
    public class COMETH_Data_Sortie_PCAD : COMETH_Data_Objet_Base
    {
        private COMETH_Data_Sortie_Ballon_Decentralise_PCAD_Collection m_Data_Sortie_Ballon_Distribution_PCAD_Collection;
        private COMETH_Data_Sortie_Generateur m_Data_Sortie_Generateur;
        private COMETH_Data_Sortie_Boucle_Solaire m_Data_Sortie_Boucle_Solaire;
        private List<int> m_O_List_Gr_Ecs;
        private Dictionary<int, double>[] m_O_Rat_Bes_Gr_Ecs;
        private List<int> m_O_List_BS;
        private double[] m_O_Isr_star;
        private double[] m_O_v_puise;
        private double[] m_O_P_sol;
        private double[] m_O_Qw_sto_unit_e;

        private double[] m_Theta_aval_ch;
        private double[] m_Q_req_Ch_Tot;
        private COMETH_Matrice_Consommation[] m_O_Q_Cef;

        public COMETH_Data_Sortie_PCAD()
        {
            // Only the tank collection is created here; m_Data_Sortie_Generateur and
            // m_Data_Sortie_Boucle_Solaire stay null until they are set through their properties.
            m_Data_Sortie_Ballon_Distribution_PCAD_Collection = new COMETH_Data_Sortie_Ballon_Decentralise_PCAD_Collection();

            int SimulDuration = Duree_Simul.Valeur;

            m_O_List_Gr_Ecs = new List<int>(0);
            // The loop below puts an empty dictionary at every step, so indexing any step in range
            // gives a map rather than null.
            m_O_Rat_Bes_Gr_Ecs = new Dictionary<int, double>[SimulDuration];
            m_O_List_BS = new List<int>();

            for (int i = 0; i < SimulDuration; i++)
            {
                m_O_Rat_Bes_Gr_Ecs[i] = new Dictionary<int, double>();
            }

            m_O_Isr_star = new double[SimulDuration];
            m_O_v_puise = new double[SimulDuration];
            m_O_Qw_sto_unit_e = new double[SimulDuration];
            m_O_P_sol = new double[SimulDuration];

            m_Theta_aval_ch = new double[SimulDuration];
            m_Q_req_Ch_Tot = new double[SimulDuration];
            // Being an int array, every step starts at 0 until the seasonal authorisation is
            // written.
            O_Aut_ch = new int[SimulDuration];

            // An array of a reference type starts out full of nulls. The loop places a separate
            // consumption matrix in each slot so that results from different steps never share one
            // instance.
            m_O_Q_Cef = new COMETH_Matrice_Consommation[SimulDuration];
            for (int i = 0; i < SimulDuration; i++)
            {
                m_O_Q_Cef[i] = new COMETH_Matrice_Consommation();
            }
        }

        public COMETH_Data_Sortie_Ballon_Decentralise_PCAD_Collection Data_Sortie_Ballon_Distribution_PCAD_Collection
        {
            get { return m_Data_Sortie_Ballon_Distribution_PCAD_Collection; }
            set { m_Data_Sortie_Ballon_Distribution_PCAD_Collection = value; }
        }

        public COMETH_Data_Sortie_Generateur Data_Sortie_Generateur
        {
            get { return m_Data_Sortie_Generateur; }
            set { m_Data_Sortie_Generateur = value; }
        }

        public COMETH_Data_Sortie_Boucle_Solaire Data_Sortie_Boucle_Solaire
        {
            get { return m_Data_Sortie_Boucle_Solaire; }
            set { m_Data_Sortie_Boucle_Solaire = value; }
        }

        /// <summary>
        /// This property has a getter only, so callers add ids to the list created in the
        /// constructor but cannot replace the list.
        /// </summary>
        public List<int> O_List_Gr_Ecs
        {
            get { return m_O_List_Gr_Ecs; }
        }

        /// <summary>
        /// A replacement array must hold a dictionary at every step for code that indexes by step
        /// and then by group id.
        /// </summary>
        public Dictionary<int, double>[] O_Rat_Bes_Gr_Ecs
        {
            get { return m_O_Rat_Bes_Gr_Ecs; }
            set { m_O_Rat_Bes_Gr_Ecs = value; }
        }

        public List<int> O_List_BS
        {
            get { return m_O_List_BS; }
            set { m_O_List_BS = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Irradiance (ensoleillement) sur le plan des capteurs", Unit = "W/m\xB2")]
        public double[] O_Isr_star
        {
            get { return m_O_Isr_star; }
            set { m_O_Isr_star = value; }
        }

        /// <summary>
        /// This property, the next two and O_Q_Cef have getters only, so their storage is fixed at
        /// construction and filled in place.
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Volume horaire puisé", Unit = "m3")]
        public double[] O_v_puise { get { return m_O_v_puise; } }

        [GARTARA_Data_PropertyAttribute(Title = "Puissance transférée à l'échangeur", Unit = "W")]
        public double[] O_P_sol { get { return m_O_P_sol; } }

        [GARTARA_Data_PropertyAttribute(Title = "Besoin Ecs requis total", Unit = "Wh")]
        public double[] O_Qw_sto_unit_e { get { return m_O_Qw_sto_unit_e; } }

        [GARTARA_Data_PropertyAttribute(Title = "Consommation en énergie finale de la génération", Unit = "Wh")]
        public COMETH_Matrice_Consommation[] O_Q_Cef { get { return m_O_Q_Cef; } }

        [GARTARA_Data_PropertyAttribute(Title = "Autorisation de chauffage en fonction de la saison")]
        public int[] O_Aut_ch { get; set; }

        /// <summary>
        /// This array and O_Q_req_Ch_Tot can be replaced through their setters. A new array should
        /// keep the simulation length so that it lines up step by step with the getter-only arrays.
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de fonctionnement définie au niveau de la gestion/régulation de la genération en chauffage", Unit = "°C")]
        public double[] O_Theta_aval_ch
        {
            get { return m_Theta_aval_ch; }
            set { m_Theta_aval_ch = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Demande totale en chauffage au niveau de la génération", Unit = "Wh")]
        public double[] O_Q_req_Ch_Tot
        {
            get { return m_Q_req_Ch_Tot; }
            set { m_Q_req_Ch_Tot = value; }
        }
    }
}
