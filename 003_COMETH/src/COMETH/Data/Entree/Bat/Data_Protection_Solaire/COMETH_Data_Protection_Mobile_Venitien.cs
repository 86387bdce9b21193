/*
 * Holds the input data for a Venetian-blind mobile protection: solar and light transmission
 * tables, manual and automatic control thresholds, and clock schedule matrices. The constructor
 * sizes every matrix with zero-filled defaults, and each setter replaces the whole array with
 * whatever shape it is given. Because XmlSerializer cannot write 2D arrays, every double[,] is
 * marked XmlIgnore and paired with a _Serializable jagged twin that converts on each get and set,
 * using the same two helpers as the opening-management class. Tl_Dif is already one-dimensional
 * and is serialized directly. The class has a property for every member of
 * ICOMETH_CTRL_Gestion_Auto_PM_SV and ICOMETH_CTRL_Gestion_Manu_PM_SV.
 */
#region "Imports"
using System.ComponentModel.Composition;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Baie;
using System.Xml.Serialization;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Moteur;
#endregion


namespace COMETH.Data.Entree.Bat.Data_Protection_Solaire
{
    public class COMETH_Data_Protection_Mobile_Venitien : COMETH_Data_Input_Base, ICOMETH_First_Protection_Mobile_Venitien
    {
        #region ctor
        public COMETH_Data_Protection_Mobile_Venitien()
        {
            // Default shapes, for example 13 rows of 18 values here; these only hold until a
            // setter or deserialization assigns a new array.
            m_Sw_Dir = new double[13, 18];
            m_Sw_Dif = new double[13, 3];
            m_Sw_Ref = new double[13, 3];

            m_Tl_Dir = new double[13, 12];
            m_Tl_Dif = new double[13];
            m_Tl_Ref = new double[13, 2];


            // These fields are declared at the end of the class but created here, so the matrix
            // getters return zero-filled arrays before anything is set.
            m_M_Rprot1_Auto = new double[6, 3];
            m_M_Rprot1_Manu = new double[6, 3];
            m_M_Horl_Jour = new double[2, 3];
        }
        #endregion


        #region parametres

        private double[,] m_Sw_Dir;
        [XmlIgnoreAttribute]
        public double[,] Sw_Dir
        {
            get { return this.m_Sw_Dir; }
            set { this.m_Sw_Dir = value; }
        }
        /// <summary>
        /// A read returns a new copy: for the default 13×18 matrix that is 13 new arrays of 18
        /// values, so changing them leaves Sw_Dir untouched.
        /// </summary>
        public double[][] Sw_Dir_Serializable { get => this.Convert2DtoJagged(this.m_Sw_Dir); set => this.m_Sw_Dir = this.ConvertJaggedto2D(value); }
       
        private double[,] m_Sw_Dif;
        [XmlIgnoreAttribute]
        public double[,] Sw_Dif
        {
            get { return this.m_Sw_Dif; }
            set { this.m_Sw_Dif = value; }
        }
        public double[][] Sw_Dif_Serializable { get => this.Convert2DtoJagged(this.m_Sw_Dif); set => this.m_Sw_Dif = this.ConvertJaggedto2D(value); }

        private double[,] m_Sw_Ref;
        [XmlIgnoreAttribute]
        public double[,] Sw_Ref
        {
            get { return this.m_Sw_Ref; }
            set { this.m_Sw_Ref = value; }
        }
        public double[][] Sw_Ref_Serializable { get => this.Convert2DtoJagged(this.m_Sw_Ref); set => this.m_Sw_Ref = this.ConvertJaggedto2D(value); }

        private double[,] m_Tl_Dir;
        [XmlIgnoreAttribute]
        public double[,] Tl_Dir
        {
            get { return this.m_Tl_Dir; }
            set { this.m_Tl_Dir = value; }
        }
        public double[][] Tl_Dir_Serializable { get => this.Convert2DtoJagged(this.m_Tl_Dir); set => this.m_Tl_Dir = this.ConvertJaggedto2D(value); }

        /// <summary>
        /// One-dimensional, so unlike its neighbours it needs no XmlIgnore or jagged twin.
        /// </summary>
        private double[] m_Tl_Dif;
        public double[] Tl_Dif
        {
            get { return this.m_Tl_Dif; }
            set { this.m_Tl_Dif = value; }
        }

        private double[,] m_Tl_Ref;
        [XmlIgnoreAttribute]
        public double[,] Tl_Ref
        {
            get { return this.m_Tl_Ref; }
            set { this.m_Tl_Ref = value; }
        }
        public double[][] Tl_Ref_Serializable { get => this.Convert2DtoJagged(this.m_Tl_Ref); set => this.m_Tl_Ref = this.ConvertJaggedto2D(value); }

        public int Id_Protection
        {
            get; set;
        }

        public E_Type_GPM_SV Type_GPM_SV
        {
            get; set;
        }

        public double Alpha_sv
        {
            get; set;
        }

        public bool Is_Alpha_sv_Cor
        {
            get; set;
        }

        public double Vvent_Lim_Manu
        {
            get; set;
        }

        public double Eclim_Manu
        {
            get; set;
        }

        public double Vvent_Lim_Auto
        {
            get; set;
        }

        public double Eclim_Auto
        {
            get; set;
        }

        /// <summary>
        /// Settable directly, or rebuilt from rows through M_Rprot1_Auto_Serializable; both routes
        /// write m_M_Rprot1_Auto.
        /// </summary>
        [XmlIgnoreAttribute]
        public double[,] M_Rprot1_Auto
        {
            get { return this.m_M_Rprot1_Auto; }
            set { this.m_M_Rprot1_Auto = value; }
        }
       
        public double[][] M_Rprot1_Auto_Serializable { get => this.Convert2DtoJagged(this.m_M_Rprot1_Auto); set => this.m_M_Rprot1_Auto = this.ConvertJaggedto2D(value); }

        [XmlIgnoreAttribute]
        public double[,] M_Rprot1_Manu
        {
            get { return this.m_M_Rprot1_Manu; }
            set { this.m_M_Rprot1_Manu = value; }
        }
        public double[][] M_Rprot1_Manu_Serializable { get => this.Convert2DtoJagged(this.m_M_Rprot1_Manu); set => this.m_M_Rprot1_Manu = this.ConvertJaggedto2D(value); }

        public E_Type_Horl Type_Horl
        {
            get;
            set;
        }

        [XmlIgnoreAttribute]
        public double[,] M_Horl_Jour
        {
            get { return this.m_M_Horl_Jour; }
            set { this.m_M_Horl_Jour = value; }
        }

        public double Temp_Op_Limh
        {
            get; set;
        }

        public double Temp_Op_Limb
        {
            get; set;
        }


        /// <summary>
        /// Twin of M_Horl_Jour; it is declared after the temperature limits, but like the others it
        /// reads and writes the same field as its matrix property.
        /// </summary>
        public double[][] M_Horl_Jour_Serializable { get => this.Convert2DtoJagged(this.m_M_Horl_Jour); set => this.m_M_Horl_Jour = this.ConvertJaggedto2D(value); }

        private double[,] m_M_Rprot1_Auto;
        private double[,] m_M_Rprot1_Manu;

        private double[,] m_M_Horl_Jour;
        #endregion

        #region fonctions
        /// <summary>
        /// Returns null for a null matrix; otherwise each row becomes a new array of GetLength(1)
        /// values.
        /// </summary>
        public T[][] Convert2DtoJagged<T>(T[,] array2D)
        {
            if (array2D == null) return null;
            int rows = array2D.GetLength(0);
            int cols = array2D.GetLength(1);
            T[][] jagged = new T[rows][];

            for (int r = 0; r < rows; r++)
            {
                jagged[r] = new T[cols];
                for (int c = 0; c < cols; c++)
                {
                    jagged[r][c] = array2D[r, c];
                }
            }
            return jagged;
        }

        /// <summary>
        /// The width comes from jagged[0], so the input needs at least one row and no row shorter
        /// than the first. Example: three rows of length 3 give a 3×3 matrix.
        /// </summary>
        public T[,] ConvertJaggedto2D<T>(T[][] jagged)
        {
            int rows = jagged.Length;
            int cols = jagged[0].Length;
            T[,] array2D = new T[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    array2D[r, c] = jagged[r][c];
                }
            }
            return array2D;
        }
        #endregion

    }
}
