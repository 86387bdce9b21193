/*
 * Holds the per-time-step outputs of the primary (intergroup) distribution network: circulator
 * energy, losses to heated spaces, losses to unheated spaces or the outside, and supply and return
 * temperatures. The constructor sets the object's Name and sizes all five backing arrays to the
 * same simulation length. The properties return those arrays and can also replace them. A link to
 * the intergroup regulation output object sits alongside, and that object holds the list of
 * group-level distribution outputs.
 */
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Dis.Data_Distribution
{
    public class COMETH_Data_Sortie_Distribution_Intergroupe : COMETH_Data_Objet_Base
    {
        #region AUTRES ATTRIBUTS
        private double[] m_O_Waux;
        private double[] m_O_Phi_Pertes_Vc;
        private double[] m_O_Phi_Pertes_Hvc;
        private double[] m_O_Theta_Depart;
        private double[] m_O_Theta_Retour;
        #endregion

        #region CONSTRUCTORS
        public COMETH_Data_Sortie_Distribution_Intergroupe()
        {
            // The Name is the same fixed string for every instance, matching the class name.
            Name = "COMETH_Data_Sortie_Distribution_Intergroupe";
            int SimulTime = Duree_Simul.Valeur;
            m_O_Waux = new double[SimulTime];
            m_O_Phi_Pertes_Vc = new double[SimulTime];
            m_O_Phi_Pertes_Hvc = new double[SimulTime];
            m_O_Theta_Depart = new double[SimulTime];
            m_O_Theta_Retour = new double[SimulTime];
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// The constructor does not create this, so it stays null until a caller assigns it, and
        /// reading it before then gives null.
        /// </summary>
        public COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe Data_Sortie_Gestion_Regulation_Distribution_Intergroupe { get; set; }

        [GARTARA_Data_PropertyAttribute(Title = "Energie consommée par le circulateur du réseau de distribution primaire au pas de temps h.", Unit = "Wh")]
        public double[] O_Waux
        {
            get { return m_O_Waux; }
            // Each setter swaps the whole array, and nothing here checks its length. A replacement
            // should keep the simulation length so that every array in this object stays indexable
            // by the same time step.
            set { m_O_Waux = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Pertes de distribution du réseau primaire vers des locaux chauffés appartenant au groupe (pertes récupérées)", Unit = "Wh")]
        public double[] O_Phi_Pertes_Vc
        {
            get { return m_O_Phi_Pertes_Vc; }
            set { m_O_Phi_Pertes_Vc = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Pertes de distribution du réseau primaire vers l’extérieur et/ou des locaux non-chauffés", Unit = "-")]
        public double[] O_Phi_Pertes_Hvc
        {
            get { return m_O_Phi_Pertes_Hvc; }
            set { m_O_Phi_Pertes_Hvc = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Température du départ du réseau primaire, pour le chauffage", Unit = "°C")]
        public double[] O_Theta_Depart
        {
            get { return m_O_Theta_Depart; }
            set { m_O_Theta_Depart = value; }
        }

        [GARTARA_Data_PropertyAttribute(Title = "Température du départ du réseau primaire, pour le chauffage", Unit = "°C")]
        public double[] O_Theta_Retour
        {
            get { return m_O_Theta_Retour; }
            set { m_O_Theta_Retour = value; }
        }
        #endregion

    }
}
