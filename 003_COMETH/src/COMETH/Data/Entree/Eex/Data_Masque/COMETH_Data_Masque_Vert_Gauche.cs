/*
 * Holds one Vert_Gauche mask's values Dpg, Dvg and lp_b with an orientation Id, and compares masks
 * by value so the mask collection can detect a duplicate.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using COMETH.Moteur.Eex.Masque;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// COMETH_Data_Masque_Vert_Gauche
    /// </summary>
    public class COMETH_Data_Masque_Vert_Gauche : COMETH_Data_Input_Base, ICOMETH_Masque_Vert_Gauche
    {
        #region Fields

        private int m_Id_Ori = 0;

        private double m_Dpg = 0;

        private double m_Dvg = 0;
        private double m_lp_b;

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
        /// Dpg en m
        /// </summary>
        public double Dpg
        {
            get
            {

                return m_Dpg;

            }
            set
            {

                m_Dpg = value;

            }
        }

        /// <summary>
        /// Dvg en m
        /// </summary>
        public double Dvg
        {
            get
            {

                return m_Dvg;

            }
            set
            {

                m_Dvg = value;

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
        public COMETH_Data_Masque_Vert_Gauche() : base()
        {
            // Uses the same "masque" name as the other mask classes here, so the name alone cannot
            // distinguish the kinds.
            this.m_Name = "masque";
        }

        #endregion
        /// <summary>
        /// True only for another COMETH_Data_Masque_Vert_Gauche (or subclass) whose Dpg, Dvg and
        /// lp_b are exactly equal and whose Index equals this object's inherited m_Id. A null
        /// argument fails the is test and gives false.
        /// </summary>
        public bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque)
        {
            if (aCOMETH_Masque is COMETH_Data_Masque_Vert_Gauche)
            {
                COMETH_Data_Masque_Vert_Gauche lMasque = (COMETH_Data_Masque_Vert_Gauche)aCOMETH_Masque;
                // The first mismatch returns false at once; doubles are compared exactly, so 0.8
                // and 0.80000001 differ.
                if (this.m_Dpg != lMasque.Dpg)
                    return false;
                if (this.m_Dvg != lMasque.Dvg)
                    return false;
                // Identity is part of equality here, so two masks with identical geometry but
                // different numbering are not duplicates.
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
