/*
 * Holds the input data for a secondary mobile solar protection as plain properties exposed through
 * ICOMETH_Second_Protection_Mobile. The only array, M_Ecl2_Occ, is created in the constructor with
 * nine zero entries, and its setter replaces it with an array of any length.
 */
#region "Importations"
using System.ComponentModel.Composition;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Protection_Solaire;
#endregion


namespace COMETH.Data.Entree.Bat.Data_Protection_Solaire
{
    public class COMETH_Data_Second_Protection_Mobile : COMETH_Data_Input_Base, ICOMETH_Second_Protection_Mobile
    {
        #region ctor
        public COMETH_Data_Second_Protection_Mobile()
        {

            m_M_Ecl2_Occ = new double[9];
        }
        #endregion

        #region parametres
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
        public double Rprot1_partGPM
        {
            get; set;
        }
        public double Rprot_Occ0
        {
            get; set;
        }

        private double[] m_M_Ecl2_Occ;
        /// <summary>
        /// Getter and setter pass the array reference through unchanged, so callers that edit
        /// elements edit this object's data.
        /// </summary>
        public double[] M_Ecl2_Occ
        {
            get
            {
                return this.m_M_Ecl2_Occ;
            }
            set
            {
                this.m_M_Ecl2_Occ = value;
            }
        }
        #endregion

        #region fonctions


        #endregion
    }
}
