/*
 * Holds one Vert_Droite mask's values Dpd, Dvd and lp_b with an orientation Id, and compares masks
 * by value for duplicate detection in the mask collection.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using COMETH.Moteur.Eex.Masque;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// COMETH_Data_Masque_Vert_Droite
    /// </summary>
    public class COMETH_Data_Masque_Vert_Droite : COMETH_Data_Input_Base, ICOMETH_Masque_Vert_Droite
    {
        #region Fields
        private double m_Dvd = 0;

        private double m_Dpd = 0;

        private double m_lp_b;
        private int m_Id_Ori = 0;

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
        /// Dpd en m
        /// </summary>
        public double Dpd
        {
            get
            {

                return m_Dpd;

            }

            set
            {

                m_Dpd = value;

            }
        }

        /// <summary>
        /// Dvd en m
        /// </summary>
        public double Dvd
        {
            get
            {

                return m_Dvd;

            }
            set
            {

                m_Dvd = value;

            }
        }

        public double lp_b
        {
            get
            {
                return m_lp_b;
            }

            set
            {
                m_lp_b = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default
        /// </summary>
        public COMETH_Data_Masque_Vert_Droite() : base()
        {
            // Shares the "masque" name with the other mask classes here, so the name does not
            // identify the kind.
            this.m_Name = "masque";
        }

        #endregion
        /// <summary>
        /// True only for another COMETH_Data_Masque_Vert_Droite (or subclass) whose Dpd, Dvd and
        /// lp_b are exactly equal and whose Index equals this object's inherited m_Id. A null
        /// argument fails the is test and gives false.
        /// </summary>
        public bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque)
        {
            if (aCOMETH_Masque is COMETH_Data_Masque_Vert_Droite)
            {
                COMETH_Data_Masque_Vert_Droite lMasque = (COMETH_Data_Masque_Vert_Droite)aCOMETH_Masque;
                // Checks stop at the first difference; exact double comparison means 1.5 and
                // 1.5000001 do not match.
                if (this.m_Dpd != lMasque.Dpd)
                    return false;
                if (this.m_Dvd != lMasque.Dvd)
                    return false;
                // Identity takes part, so identical geometry under a different numbering is not a
                // duplicate.
                if (this.m_Id != lMasque.Index)
                    return false;
                if (this.m_lp_b != lMasque.lp_b)
                    return false;
                return true;
            }
            else return false;
        }
    }
}
