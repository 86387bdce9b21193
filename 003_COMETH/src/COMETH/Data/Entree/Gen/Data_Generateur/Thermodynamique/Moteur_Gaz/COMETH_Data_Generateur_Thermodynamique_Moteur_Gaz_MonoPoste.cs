using System;
using System.Xml.Serialization;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz
{
    /// <summary>
    /// Data for a single-station gas-engine thermodynamic generator. Each of its three matrices is
    /// held as T[,] and written to XML through a jagged _Serializable twin.
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste : COMETH_Data_Generateur_Thermodynamique_MonoPoste
    {
        #region Variables Paramétrables
        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;
        protected double[,] m_Matrice_Performances;
        protected double[,] m_Matrice_Puissance_Auxi_Pleine_Charge;

        /// <summary>
        /// Excluded from XML because XmlSerializer cannot write rectangular arrays.
        /// Matrice_Puissance_Absorbee_Pleine_Charge_Serializable is its XML form.
        /// </summary>
        [XmlIgnore()]
        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; }
            set { m_Matrice_Puissance_Absorbee_Pleine_Charge = value; }
        }

        /// <summary>
        /// Each get returns a new jagged copy, so edits to it are lost. A set rebuilds the whole
        /// rectangular matrix.
        /// </summary>
        public double[][] Matrice_Puissance_Absorbee_Pleine_Charge_Serializable
        {
            get { return Convert2DtoJagged<double>(m_Matrice_Puissance_Absorbee_Pleine_Charge); }
            set { m_Matrice_Puissance_Absorbee_Pleine_Charge = ConvertJaggedto2D<double>(value); }
        }

        [XmlIgnore()]
        public double[,] Matrice_Performances
        {
            get { return m_Matrice_Performances; }
            set { m_Matrice_Performances = value; }
        }

        public double[][] Matrice_Performances_Serializable
        {
            get { return Convert2DtoJagged<double>(m_Matrice_Performances); }
            set { m_Matrice_Performances = ConvertJaggedto2D<double>(value); }
        }
        [XmlIgnore()]
        public double[,] Matrice_Puissance_Auxi_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Auxi_Pleine_Charge; }
            set { m_Matrice_Puissance_Auxi_Pleine_Charge = value; }
        }

        public double[][] Matrice_Puissance_Auxi_Pleine_Charge_Serializable
        {
            get { return Convert2DtoJagged<double>(m_Matrice_Puissance_Auxi_Pleine_Charge); }
            set { m_Matrice_Puissance_Auxi_Pleine_Charge = ConvertJaggedto2D<double>(value); }
        }


        /// <summary>
        /// Type de la borne appliquée à THETA 
        /// </summary>
        public E_Type_Lim_T Type_Lim_T { get; set; }

        /// <summary>
        /// Choix de la régulation du moteur PAC THER
        /// </summary>
        public E_Fonctionnement_Moteur Fonct_Moteur { get; set; }

        /// <summary>
        /// Niveau de charge minimum par défaut REG 02
        /// </summary>
        public double LRcontmin { get; set; }

        /// <summary>
        /// Niveau de charge minimum par défaut REG 02
        /// </summary>
        public double CCP_LRcontmin { get; set; }

        /// <summary>
        /// Pente horaire du régime
        /// </summary>
        public double Deq { get; set; }

        /// <summary>
        /// Régime à charge nulle, de fonctionnement 0 à1 par défaut
        /// </summary>
        public double Dfou0 { get; set; }

        /// <summary>
        /// Les puissances électriques consommées par les auxiliaires sans activer la pompe à chaleur.
        /// </summary>
        public double Paux0 { get; set; }

        /// <summary>
        /// Les puissances électriques consommées lorsque la pompe à chaleur est activée en l’absence d’appel de chauffage.
        /// </summary>
        public double Paux_uint { get; set; }

        /// <summary>
        /// Puissance max absorbée à charge nominale
        /// </summary>
        public double Pabs_Nom { get; set; }
        #endregion

        /// <summary>
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste()
        {
        }

        /// <summary>
        /// This is a separate copy of the conversion in the other MonoPoste classes. Fixes made
        /// here do not carry over to them.
        /// </summary>
        public T[][] Convert2DtoJagged<T>(T[,] array2D)
        {
            // Null passes through unchanged, so an unset matrix stays unset after a save and
            // reload.
            if (array2D == null) return null;
            int rows = array2D.GetLength(0);
            int cols = array2D.GetLength(1);
            T[][] jaggedArray = new T[rows][];
            for (int i = 0; i < rows; i++)
            {
                jaggedArray[i] = new T[cols];
                for (int j = 0; j < cols; j++)
                {
                    jaggedArray[i][j] = array2D[i, j];
                }
            }
            return jaggedArray;
        }

        public T[,] ConvertJaggedto2D<T>(T[][] jagged)
        {
            // Null or zero-row input throws, because jagged[0] is read next.
            int rows = jagged.Length;
            // Every row is assumed to be as wide as row 0. Example: {{1,2,3},{4,5}} throws, and
            // {{1,2},{3,4,5}} gives 2x2 without the 5.
            int cols = jagged[0].Length;
            T[,] twoDArray = new T[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    twoDArray[i, j] = jagged[i][j];
                }
            }
            return twoDArray;
        }
    }
}
