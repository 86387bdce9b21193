/*
 * Holds the window-opening management settings of a bay and exposes them read-only to the engine
 * through ICOMETH_Gestion_Ouverture. The temperature settings are 2D matrices, which XmlSerializer
 * cannot write, so each matrix is hidden from XML and paired with a jagged-array twin that
 * converts on every get and set. The constructor gives Mode_Gestion three entries and each matrix
 * a 2×3 shape filled with zeros; P_auto_nonderog is not created and stays null until assigned.
 */
#region "Imports"
using RE2020.Extensions;
using COMETH.Moteur.Bat.Gestion_Ouverture;
using System.Xml.Serialization;
#endregion

namespace COMETH.Data.Entree.Bat.Data_Gestion_Ouverture
{
    public class COMETH_Data_Gestion_Ouverture : COMETH_Data_Input_Base, ICOMETH_Gestion_Ouverture
    {
        #region ctor
        public COMETH_Data_Gestion_Ouverture()
        {
            m_Mode_Gestion = new RT_Type_Gestion_Ouverture_Baie[3];
            m_Delta_Theta_op_1 = new double[2, 3];
            m_Delta_Theta_op_2 = new double[2, 3];
            m_Delta_Theta = new double[2, 3];
            m_Theta_ei_Seuil_Bas = new double[2, 3];
            m_Theta_ei_Seuil_Haut = new double[2, 3];
            m_Theta_op_base = new double[2, 3];
        }
        #endregion

        #region parametres

        private RT_Type_Gestion_Ouverture_Baie[] m_Mode_Gestion;
        /// <summary>
        /// Setting this replaces the array outright, so its length is whatever the caller supplies,
        /// not necessarily three.
        /// </summary>
        public RT_Type_Gestion_Ouverture_Baie[] Mode_Gestion { get { return this.m_Mode_Gestion; } set { this.m_Mode_Gestion = value; } }
        public double Pderog_Ouv { get; set; }
        private double[,] m_Delta_Theta_op_1;
        [XmlIgnoreAttribute]
        public double[,] Delta_Theta_op_1 { get { return this.m_Delta_Theta_op_1; } set { this.m_Delta_Theta_op_1 = value; } }
        /// <summary>
        /// Each get builds a new jagged copy, so editing an element of the returned array does not
        /// change the matrix; only assigning a whole array through the setter does. The same holds
        /// for every _Serializable property below.
        /// </summary>
        public double[][] Delta_Theta_op_1_Serializable { get => this.Convert2DtoJagged(this.m_Delta_Theta_op_1); set => this.m_Delta_Theta_op_1 = this.ConvertJaggedto2D(value); }

        private double[,] m_Delta_Theta_op_2;
        [XmlIgnoreAttribute]
        public double[,] Delta_Theta_op_2 { get { return this.m_Delta_Theta_op_2; } set { this.m_Delta_Theta_op_2 = value; } }
        public double[][] Delta_Theta_op_2_Serializable { get => this.Convert2DtoJagged(this.m_Delta_Theta_op_2); set => this.m_Delta_Theta_op_2 = this.ConvertJaggedto2D(value); }

        private double[,] m_Theta_op_base;
        [XmlIgnoreAttribute]
        public double[,] Theta_op_base { get { return this.m_Theta_op_base; } set { this.m_Theta_op_base = value; } }
        public double[][] Theta_op_base_Serializable { get => this.Convert2DtoJagged(this.m_Theta_op_base); set => this.m_Theta_op_base = this.ConvertJaggedto2D(value); }

        private double[,] m_Theta_ei_Seuil_Bas;
        [XmlIgnoreAttribute]
        public double[,] Theta_ei_Seuil_Bas { get { return this.m_Theta_ei_Seuil_Bas; } set { this.m_Theta_ei_Seuil_Bas = value; } }
        public double[][] Theta_ei_Seuil_Bas_Serializable { get => this.Convert2DtoJagged(this.m_Theta_ei_Seuil_Bas); set => this.m_Theta_ei_Seuil_Bas = this.ConvertJaggedto2D(value); }

        private double[,] m_Theta_ei_Seuil_Haut;
        [XmlIgnoreAttribute]
        public double[,] Theta_ei_Seuil_Haut { get { return this.m_Theta_ei_Seuil_Haut; } set { this.m_Theta_ei_Seuil_Haut = value; } }
        public double[][] Theta_ei_Seuil_Haut_Serializable { get => this.Convert2DtoJagged(this.m_Theta_ei_Seuil_Haut); set => this.m_Theta_ei_Seuil_Haut = this.ConvertJaggedto2D(value); }

        private double[,] m_Delta_Theta;
        [XmlIgnoreAttribute]
        public double[,] Delta_Theta { get { return this.m_Delta_Theta; } set { this.m_Delta_Theta = value; } }
        public double[][] Delta_Theta_Serializable { get => this.Convert2DtoJagged(this.m_Delta_Theta); set => this.m_Delta_Theta = this.ConvertJaggedto2D(value); }
        public double[] P_auto_nonderog { get; set; }

        #endregion

        #region fonctions
        /// <summary>
        /// Copies a rectangular array row by row into a new jagged array. A null input returns
        /// null. Example: a 2×3 matrix gives an array of 2 rows, each a new array of 3 values in
        /// the same order.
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
        /// Rebuilds a rectangular array from a jagged one, taking the column count from row 0. The
        /// input must be non-null with at least one row, and every row must have at least as many
        /// values as the first; values beyond that width are dropped. Example: rows {1,2,3} and
        /// {4,5,6} give a 2×3 matrix with [1,2] = 6.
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
