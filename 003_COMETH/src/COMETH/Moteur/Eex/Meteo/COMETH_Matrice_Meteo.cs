using COMETH.Moteur.Eex.Meteo.Climat;
using System.IO;

namespace COMETH.Moteur.Eex.Meteo
{
    /// <summary>
    /// Gestion des données météo pour le climat
    /// </summary>
    public class COMETH_Matrice_Meteo
    {
        /// <summary>
        /// Entête de matrice
        /// </summary>
        private int m_Nb_Colonnes;
        private double[,] m_Data_Meteo;
        /// <summary>
        /// 8760 rows is one per hour of a 365-day year (365 × 24).
        /// </summary>
        private int m_Nb_Lignes = 8760;


        private  StreamReader m_sr = null;
        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Matrice_Meteo()
        {
            COMETH_Status.Status.Declenche_Status("Chargement des fichiers météo");
            // The status message is raised before the synthetic generator builds the table, and
            // the row count is passed to it from m_Nb_Lignes.
            m_Data_Meteo = new COMETH_Meteo_Synthetique().Data_Meteo(m_Nb_Lignes);
        }


        /// <summary>
        /// Méthode recevant les données météo (a équilibrer en vitesse de calcul en dehors du chargement initial)
        /// </summary>
        public double[,] Data_Meteo
        {
            get { return m_Data_Meteo; }
            set { m_Data_Meteo = value; }
        }
    }
}
