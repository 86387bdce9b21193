/*
 * Holds one horizontal mask's values and compares masks by value;
 * COMETH_Data_Masque_Collection.is_Exist calls Equals_Instance to spot a duplicate already stored.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using COMETH.Moteur.Eex.Masque;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// COMETH_Data_Masque_Horizontal
    /// </summary>
    public class COMETH_Data_Masque_Horizontal : COMETH_Data_Input_Base, ICOMETH_Masque_Horizontal
    {
        #region Fields
        private double m_Dhm = 0;

        private double m_Dhp = 0;

        /// <summary>
        /// Unlike the other fields this one is public, so it can be written directly or through
        /// Id_Ori; both reach the same storage.
        /// </summary>
        public int m_Id_Ori = 0;

        protected double m_hp_b;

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
        /// m_Dhm en m
        /// </summary>
        public double Dhm
        {
            get
            {

                return m_Dhm;

            }
            set
            {

                m_Dhm = value;

            }
        }

        /// <summary>
        /// L'avançée du bouchon à gauche de la baie en m
        /// </summary>
        public double Dhp
        {
            get
            {

                return m_Dhp;

            }
            set
            {

                m_Dhp = value;

            }
        }

        public double hp_b
        {
            get
            {
                return m_hp_b;
            }

            set
            {
                m_hp_b = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default
        /// </summary>
        public COMETH_Data_Masque_Horizontal() :base()
        {
            // The other mask classes here (Lointain_Azimutal, Lointain_Vertical, Vert_Droite,
            // Vert_Gauche) set the same name, so m_Name does not tell the mask kinds apart.
            this.m_Name = "masque";
        }

        #endregion
        /// <summary>
        /// True only for another COMETH_Data_Masque_Horizontal (or subclass) with Dhm, Dhp, Id_Ori
        /// and hp_b exactly equal. Index is not compared, so two entries with different Index
        /// values but the same values match. A null argument fails the is test and gives false.
        /// </summary>
        public bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque)
        {
            if (aCOMETH_Masque is COMETH_Data_Masque_Horizontal)
            {
                
                COMETH_Data_Masque_Horizontal lMasque= (COMETH_Data_Masque_Horizontal)aCOMETH_Masque;
                // Exact double comparison: 0.1 + 0.2 and 0.3 differ, so values must be produced
                // the same way to match.
                if (lMasque.Dhm != this.m_Dhm)
                    return false;

                if (lMasque.Dhp != this.m_Dhp)
                    return false;

                if(lMasque.Id_Ori != this.m_Id_Ori)
                    return false;
                if(lMasque.hp_b != this.m_hp_b) return false;


                return true;
            }
            else return false;

        }

    }
}
