/*
 * Stores the performance data of a single-service AbsoGaz generator: three double[,] matrices plus
 * scalar settings such as burner mode, load-ratio limits and nominal absorbed power. Each matrix
 * lives in one protected field and is exposed twice. A double[,] view serves calculation code, and
 * a jagged double[][] view serves XML, converting through Convert2DtoJagged on get and
 * ConvertJaggedto2D on set. Both views therefore read and write the same field. The Chauffage, Ecs
 * and Froid subclasses build on it.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz
{
    public class COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste : COMETH_Data_Generateur_Thermodynamique_MonoPoste
    {
        #region "Private variables"

        protected double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;

        protected double[,] m_Matrice_Performances;

        protected double[,] m_Matrice_Puissance_Auxi_Pleine_Charge;

        #endregion "Private variables"

        #region Public properties
        /// <summary>
        /// XmlSerializer cannot handle multidimensional arrays, so this view is excluded and its
        /// _Serializable twin carries the matrix.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double[,] Matrice_Puissance_Absorbee_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; }
            set { m_Matrice_Puissance_Absorbee_Pleine_Charge = value; }
        }

        /// <summary>
        /// Each get builds a fresh jagged copy, so editing the returned rows leaves the stored
        /// matrix unchanged; write the whole array back through the setter instead.
        /// </summary>
        public double[][] Matrice_Puissance_Absorbee_Pleine_Charge_Serializable
        {
            get { return Convert2DtoJagged(m_Matrice_Puissance_Absorbee_Pleine_Charge); }
            set { m_Matrice_Puissance_Absorbee_Pleine_Charge = ConvertJaggedto2D(value); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double[,] Matrice_Performances
        {
            get { return m_Matrice_Performances; }
            set { m_Matrice_Performances = value; }
        }

        public double[][] Matrice_Performances_Serializable
        {
            get { return Convert2DtoJagged(m_Matrice_Performances); }
            set { m_Matrice_Performances = ConvertJaggedto2D(value); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double[,] Matrice_Puissance_Auxi_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Auxi_Pleine_Charge; }
            set { m_Matrice_Puissance_Auxi_Pleine_Charge = value; }
        }

        public double[][] Matrice_Puissance_Auxi_Pleine_Charge_Serializable
        {
            get { return Convert2DtoJagged(m_Matrice_Puissance_Auxi_Pleine_Charge); }
            set { m_Matrice_Puissance_Auxi_Pleine_Charge = ConvertJaggedto2D(value); }
        }
        /// <summary>
        /// The Chauffage and Froid subclasses read this. Only Avec_temperature_maximale_d_entree
        /// makes them return their own limit instead of the fixed 100 or 0.
        /// </summary>
        public E_Type_Lim_T Type_Lim_T { get; set; }
        public E_Fonctionnement_Bruleur Fonctionnement_Bruleur { get; set; }


        public double LRcontmin { get; set; }
        public double CCP_LRcontmin { get; set; }
        public double Deq { get; set; }
        public double Paux0 { get; set; }
        public double Rdt_Comp { get; set; }
        public double Pertes_40deg { get; set; }
        public double Pabs_Nom { get; set; }
        public double Dfou0 { get; set; }
        public bool EchangeurEauFumees { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// convertit une matrice d'element de type T[,] en T[][]
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array2D"></param>
        /// <returns></returns>
        public T[][] Convert2DtoJagged<T>(T[,] array2D)
        {
            // A null matrix yields null, so an unset matrix converts without error. Example: a 2x3
            // matrix gives 2 rows of 3 values, with row i holding array2D[i,0..2].
            if (array2D == null) return null;
            int rows = array2D.GetLength(0);
            int columns = array2D.GetLength(1);
            T[][] jaggedArray = new T[rows][];
            for (int Ligne = 0; Ligne < rows; Ligne++)
            {
                jaggedArray[Ligne] = new T[columns];
                for (int col = 0; col < columns; col++)
                {
                    jaggedArray[Ligne][col] = array2D[Ligne, col];
                }
            }
            return jaggedArray;
        }

        #endregion public methods


        #region Public methods

        /// <summary>
        /// convertit une matrice d'element de type T[][] en T[,]
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jagged"></param>
        /// <returns></returns>
        public T[,] ConvertJaggedto2D<T>(T[][] jagged)
        {
            // Requires a non-null array with at least one row. The column count comes from row 0,
            // so every later row must be at least that long, and longer rows are cut to it.
            // Example: two rows of length 3 give a 2x3 matrix.
            int rows = jagged.Length;
            int columns = jagged[0].Length;
            T[,] twoDArray = new T[rows, columns];
            for (int Ligne = 0; Ligne < rows; Ligne++)
            {
                for (int col = 0; col < columns; col++)
                {
                    twoDArray[Ligne, col] = jagged[Ligne][col];
                }
            }
            return twoDArray;
        }

        #endregion public methods          

    }
}
