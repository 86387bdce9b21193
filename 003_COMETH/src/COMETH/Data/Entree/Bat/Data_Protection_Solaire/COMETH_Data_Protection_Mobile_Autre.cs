/*
 * Input data for a mobile solar protection, which the engine reads through several interfaces for
 * automatic and manual control. Four control matrices are kept as two-dimensional arrays,
 * allocated in the constructor as 6×6, 16×4, 8×3 and 2×3 zero matrices. XmlSerializer cannot
 * handle multidimensional arrays, so each matrix is marked XmlIgnore and paired with a
 * jagged-array property. That property converts through Convert2DtoJagged and ConvertJaggedto2D on
 * every get and set.
 */
using COMETH.Extensions;
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using COMETH.Moteur.Bat.Protection_Solaire;
using RE2020.Extensions;
using Xml = System.Xml.Serialization;

namespace COMETH.Data.Entree.Bat.Data_Protection_Solaire
{
    public class COMETH_Data_Protection_Mobile_Autre : COMETH_Data_Input_Base, ICOMETH_First_Protection_Mobile_Autre, ICOMETH_Protection_Mobile, COMETH.Moteur.Bat.Baie.Gestion.Auto.ICOMETH_CTRL_Gestion_Auto_PM_V, COMETH.Moteur.Bat.Baie.Gestion.Auto.ICOMETH_CTRL_Gestion_Auto_PM_SE, COMETH.Moteur.Bat.Baie.Gestion.Manu.ICOMETH_CTRL_Gestion_Manu_PM_V, COMETH.Moteur.Bat.Baie.Gestion.Manu.ICOMETH_CTRL_Gestion_Manu_PM_SE
    {
        #region Variables privées

        private double[,] m_M_Rprot1_Auto;

        private double[,] m_M_Rprot1_Man_Occ;

        private double[,] m_M_Rprot1_Man_Inocc;

        private double[,] m_M_Horl_Jour;

        #endregion

        #region Constructeurs

        public COMETH_Data_Protection_Mobile_Autre()
        {
            this.m_M_Rprot1_Auto = new double[6, 6];
            this.m_M_Rprot1_Man_Occ = new double[16, 4];
            this.m_M_Rprot1_Man_Inocc = new double[8, 3];
            this.m_M_Horl_Jour = new double[2, 3];
        }

        #endregion

        #region Propriétés accessibles

        public double Sw1
        {
            get; set;
        }

        public double Sw2
        {
            get; set;
        }

        public double Sw3
        {
            get; set;
        }

        public double Tli
        {
            get; set;
        }

        public double Tlid
        {
            get; set;
        }


        public int Id_Protection
        {
            get; set;
        }

        public E_Type_PM Type_PM
        {
            get; set;
        }

        public E_Type_GPM_SE_V Type_GPM_SE_V
        {
            get; set;
        }

        public double Vvent_Lim_Auto
        {
            get; set;
        }

        [Xml.XmlIgnore]
        public double[,] M_Rprot1_Auto
        {
            get { return this.m_M_Rprot1_Auto; }
            set { this.m_M_Rprot1_Auto = value; }
        }

        /// <summary>
        /// Each get builds a new jagged copy, so editing an element of the result does not reach
        /// the matrix; only assigning a whole array through the setter does. The setter also
        /// replaces the matrix with the dimensions of the array given, so 3 rows of 2 yield a 3×2
        /// matrix instead of 6×6.
        /// </summary>
        public double[][] M_Rprot1_Serializable
        {
            get { return this.Convert2DtoJagged(this.m_M_Rprot1_Auto); }
            set { this.m_M_Rprot1_Auto = this.ConvertJaggedto2D(value); }
        }

        public double Eclim_Auto
        {
            get; set;
        }

        public double Temp_Op_Limh
        {
            get; set;
        }

        public double Temp_Op_Limb
        {
            get; set;
        }

        [Xml.XmlIgnore]
        public double[,] M_Rprot1_Man_Occ
        {
            get { return this.m_M_Rprot1_Man_Occ; }
            set { this.m_M_Rprot1_Man_Occ = value; }
        }

        public double[][] M_Rprot1_Man_Occ_Serializable
        {
            get { return this.Convert2DtoJagged(this.m_M_Rprot1_Man_Occ); }
            set { this.m_M_Rprot1_Man_Occ = this.ConvertJaggedto2D(value); }
        }

        [Xml.XmlIgnore]
        public double[,] M_Rprot1_Man_Inocc
        {
            get { return this.m_M_Rprot1_Man_Inocc; }
            set { this.m_M_Rprot1_Man_Inocc = value; }
        }

        public double[][] M_Rprot1_Man_Inocc_Serializable
        {
            get { return this.Convert2DtoJagged(this.m_M_Rprot1_Man_Inocc); }
            set { this.m_M_Rprot1_Man_Inocc = this.ConvertJaggedto2D(value); }
        }

        public bool Detec_Pres
        {
            get; set;
        }

        public E_Type_Horl Type_Horl
        {
            get; set;
        }

        [Xml.XmlIgnore]
        public double[,] M_Horl_Jour
        {
            get { return this.m_M_Horl_Jour; }
            set { this.m_M_Horl_Jour = value; }
        }

        public double[][] M_Horl_Jour_Serializable
        {
            get { return this.Convert2DtoJagged(this.m_M_Horl_Jour); }
            set { this.m_M_Horl_Jour = this.ConvertJaggedto2D(value); }
        }

        public double Temp_Op_Lim_Manu
        {
            get; set;
        }

        public double Vvent_Lim_Manu
        {
            get; set;
        }

        #endregion

        public T[][] Convert2DtoJagged<T>(T[,] array2D)
        {
            // A null matrix gives null, so a serializable property returns null after its matrix
            // was set to null.
            if (array2D == null) return null;
            // Rows and columns come from dimensions 0 and 1: a 2×3 matrix gives 2 arrays of 3,
            // with element [1,2] copied to [1][2].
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
            // The column count is read from the first row. A null jagged array throws
            // NullReferenceException and an empty one throws IndexOutOfRangeException. A later row
            // shorter than the first also throws IndexOutOfRangeException, and a longer one is cut
            // to the first row's length.
            int rows = jagged.Length;
            int cols = jagged[0].Length;
            T[,] array2D = new T[rows, cols];

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    array2D[i, j] = jagged[i][j];
                }
            }

            return array2D;
        }

    }
}
