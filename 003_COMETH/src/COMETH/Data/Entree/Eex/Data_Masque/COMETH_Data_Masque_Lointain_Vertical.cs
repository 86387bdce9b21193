/*
 * Holds a far vertical mask given by a distance De, a height Hpe and an orientation Id, and
 * compares masks by value for duplicate detection in the mask collection.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using System;
    using COMETH.Moteur.Eex.Masque;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// COMETH_Data_Masque_Lointain_Vertical
    /// </summary>
    public class COMETH_Data_Masque_Lointain_Vertical : COMETH_Data_Input_Base, ICOMETH_Masque_Lointain_Vertical
    {
        #region Fields

        private int m_Id_Ori;

        private double m_De;

        private double m_Hpe;

        #endregion

        #region Properties

        /// <summary>
        /// Id de l'orientation du masque
        /// </summary>
        public int Id_Ori
        {
            get
            {
                return this.m_Id_Ori;
            }

            set
            {
                this.m_Id_Ori = value;
            }
        }

        /// <summary>
        /// Distance entre masque lointain et paroi horizontale vitrée en m
        /// </summary>
        public double De
        {
            get
            {

                return m_De;

            }
            set
            {

                m_De = value;

            }
        }

        /// <summary>
        /// Hauteur du masque en m
        /// </summary>
        public double Hpe
        {
            get
            {

                return m_Hpe;

            }
            set
            {

                m_Hpe = value;

            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default
        /// </summary>
        public COMETH_Data_Masque_Lointain_Vertical() : base()
        {
            this.m_Name = "masque";
        }

        #endregion
        /// <summary>
        /// True only for another COMETH_Data_Masque_Lointain_Vertical (or subclass) with equal De,
        /// Hpe and Id_Ori, and whose Index equals this object's inherited m_Id. Because identity
        /// takes part, two masks with identical geometry but different numbering do not match,
        /// unlike the horizontal and azimuthal masks. A null argument gives false.
        /// </summary>
        public bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque)
        {
            if (aCOMETH_Masque is COMETH_Data_Masque_Lointain_Vertical)
            {
                COMETH_Data_Masque_Lointain_Vertical lMasque = (COMETH_Data_Masque_Lointain_Vertical)aCOMETH_Masque;
                // Exact double comparison, so 2.0 and 2.0000001 count as different distances.
                if (this.m_De != lMasque.De)
                    return false;
                if (this.m_Hpe != lMasque.Hpe)
                    return false;
                // Compares a field on this object with a property on the argument; both must carry
                // the same number for a match.
                if (this.m_Id != lMasque.Index)
                    return false;
                if (this.m_Id_Ori != lMasque.Id_Ori)
                    return false;
                return true;
            }
            else return false;

        }
    }
}
