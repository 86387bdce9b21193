/*
 * Holds a project's simulation results: the O_Pond time-step array, one list per kind of
 * sub-result (buildings, inverters, generation, PCAD, grey-water heat exchangers, parkings), and
 * the project's site data (department, summer and winter climate zones, altitude). The constructor
 * sizes O_Pond from the shared Cadenceur duration and gives every collection an empty instance.
 * Callers can therefore add items or write values straight away, without null checks.
 * Cadenceur.Duree_Simul must hold its final value before an instance is built.
 */
using COMETH.Data.Sortie.Sto.Data_PCAD;
using GARTARA;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Data.Sortie.Bat.Data_Projet
{
    public class COMETH_Data_Sortie_Projet : COMETH_Data_Objet_Base
    {
        #region Constructeur

        public COMETH_Data_Sortie_Projet()
        {
            // The length is read once, here; if Duree_Simul.Valeur changes afterwards, this array
            // keeps its old size. Index i stands for simulation step i, e.g. 0..8759 for a
            // duration of 8760.
            O_Pond = new double[Moteur.Generique.Cadenceur.Duree_Simul.Valeur];

            Data_Sortie_Batiment_Collection = new System.Collections.Generic.List<Data_Batiment.COMETH_Data_Sortie_Batiment>();
            Data_Sortie_Onduleur_Collection = new System.Collections.Generic.List<Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur>();
            Data_Sortie_Generation_Collection = new List<Gen.Data_Generation.COMETH_Data_Sortie_Generation>();
            // PCAD results use their own collection type rather than a List, so they are created
            // through that type's parameterless constructor.
            Data_Sortie_PCAD_Collection = new COMETH_Data_Sortie_PCAD_Collection();
            Data_Sortie_Echangeur_EG_Collection = new System.Collections.Generic.List<Emi.Data_Echangeur_EG.COMETH_Data_Sortie_Echangeur_EG>();
            Data_Sortie_Parking_Collection = new List<Data_Parking.COMETH_Data_Sortie_Parking>();
        }

        #endregion

        #region Variables privées

        /// <summary>
        /// These are the backing fields for the collection properties below. The setters store
        /// whatever is passed, including null, and that replaces the instance created by the
        /// constructor.
        /// </summary>
        private List<Data_Batiment.COMETH_Data_Sortie_Batiment> m_Data_Sortie_Batiment_Collection;
        private List<Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur> m_Data_Sortie_Onduleur_Collection;
        private List<Gen.Data_Generation.COMETH_Data_Sortie_Generation> m_Data_Sortie_Generation_Collection;
        private COMETH_Data_Sortie_PCAD_Collection m_Data_Sortie_PCAD_Collection;
        private List<Emi.Data_Echangeur_EG.COMETH_Data_Sortie_Echangeur_EG> m_Data_Sortie_Echangeur_EG_Collection;
        private List<Data_Parking.COMETH_Data_Sortie_Parking> m_Data_Sortie_Parking_Collection;


        #endregion



        #region Accesseurs

        /// <summary>
        /// The attribute attaches a title and a unit to O_Pond. The array itself is allocated in
        /// the constructor and can be swapped through the public setter.
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance électrique délivré par les ondulateurs par le réseau", Unit = "W")]

        public double[] O_Pond { get; set; }

        public List<Data_Batiment.COMETH_Data_Sortie_Batiment> Data_Sortie_Batiment_Collection
        {
            get { return m_Data_Sortie_Batiment_Collection; }
            set { m_Data_Sortie_Batiment_Collection = value; }
        }

        public List<Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur> Data_Sortie_Onduleur_Collection
        {
            get { return m_Data_Sortie_Onduleur_Collection; }
            set { m_Data_Sortie_Onduleur_Collection = value; }
        }

        public List<Gen.Data_Generation.COMETH_Data_Sortie_Generation> Data_Sortie_Generation_Collection
        {
            get { return m_Data_Sortie_Generation_Collection; }
            set { m_Data_Sortie_Generation_Collection = value; }
        }

        public COMETH_Data_Sortie_PCAD_Collection Data_Sortie_PCAD_Collection
        {
            get { return m_Data_Sortie_PCAD_Collection; }
            set { m_Data_Sortie_PCAD_Collection = value; }
        }

        public List<Emi.Data_Echangeur_EG.COMETH_Data_Sortie_Echangeur_EG> Data_Sortie_Echangeur_EG_Collection
        {
            get { return m_Data_Sortie_Echangeur_EG_Collection; }
            set { m_Data_Sortie_Echangeur_EG_Collection = value; }
        }

        public List<Data_Parking.COMETH_Data_Sortie_Parking> Data_Sortie_Parking_Collection
        {
            get { return m_Data_Sortie_Parking_Collection; }
            set { m_Data_Sortie_Parking_Collection = value; }
        }

        /// <summary>
        /// Numéro du département
        /// </summary>
        public int Departement { get; set; }

        /// <summary>
        /// Zone climatique été
        /// </summary>
        public string Zone_Climatique_Ete { get; set; }

        /// <summary>
        /// Zone climatique hiver
        /// </summary>
        public string Zone_Climatique_Hiver { get; set; }

        /// <summary>
        /// Altitude de la commune
        /// </summary>
        public double Altitude { get; set; }

        #endregion
    }
}
