/*
 * Stores the primary-side inputs of an intergroup distribution as private fields behind get/set
 * properties, with no computation or validation. Subclasses such as
 * COMETH_Data_Distribution_Intergroupe_Chaud add regulation data and fill Type_Prim and
 * Fonction_Prim.
 */
namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe
{
    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Intergroupe_Chaud;
    using RE2020.Extensions.Enums;

    /// <summary>
    /// COMETH_Data_Distribution_Intergroupe
    /// </summary>
    public class COMETH_Data_Distribution_Intergroupe : COMETH_Data_Input_Base, ICOMETH_Distribution_Intergroupe
    {

        #region Constructor.

        /// <summary>
        /// Constructor.
        /// </summary>
        public COMETH_Data_Distribution_Intergroupe()
        {
        }
        #endregion

        #region Fields

        /// <summary>
        /// Numeric fields start at 0 until set, and any double is stored as given, including
        /// negative values or NaN.
        /// </summary>
        private double m_Lvc_Prim;

        private double m_Lhvc_Prim;

        /// <summary>
        /// Both enum fields start at the enum value 0; the Chaud subclass's
        /// Create_HydrauliqueSansPertes overwrites them together.
        /// </summary>
        private RT_Type_2nd m_Type_Prim;

        private E_Fonction_Prim m_Fonction_Prim;

        private double m_Pcirc_Prim;

        private double m_Umoyen_Vc_Prim;

        private double m_Umoyen_Hvc_Prim;
        /// <summary>
        /// Pcirc_Vc has its own storage, separate from Pcirc_Prim; writing one never changes the
        /// other.
        /// </summary>
        private double m_Pcirc_Vc;

        //Ajout Distribution ECS
        private int m_Id_Et = 0;
        #endregion

        #region Properties

        /// <summary>
        /// Each property reads or writes only its backing field, so a read returns exactly the last
        /// value written, with no side effects.
        /// </summary>
        public double Lvc_Prim
        {
            get
            {
                return m_Lvc_Prim;
            }
            set
            {
                m_Lvc_Prim = value;
            }
        }

        public double Lhvc_Prim
        {
            get
            {
                return m_Lhvc_Prim;
            }
            set
            {
                m_Lhvc_Prim = value;
            }
        }

        /// <summary>
        /// Type_Prim and Fonction_Prim are independent; setting one does not update the other.
        /// </summary>
        public RT_Type_2nd Type_Prim
        {
            get
            {
                return m_Type_Prim;
            }

            set
            {
                m_Type_Prim = value;
            }
        }

        public E_Fonction_Prim Fonction_Prim
        {
            get
            {
                return m_Fonction_Prim;
            }

            set
            {
                m_Fonction_Prim = value;
            }
        }

        public double Pcirc_Prim
        {
            get
            {
                return m_Pcirc_Prim;
            }

            set
            {
                m_Pcirc_Prim = value;
            }
        }

        public double Umoyen_Vc_Prim
        {
            get
            {
                return m_Umoyen_Vc_Prim;
            }

            set
            {
                this.m_Umoyen_Vc_Prim = value;
            }
        }

        public double Umoyen_Hvc_Prim
        {
            get
            {
                return m_Umoyen_Hvc_Prim;
            }

            set
            {
                this.m_Umoyen_Hvc_Prim = value;
            }
        }

        public double Pcirc_Vc
        {
            get
            {
                return m_Pcirc_Vc;
            }

            set
            {
                m_Pcirc_Vc = value;
            }
        }

        //Ajout Distribution ECS
        public int Id_Et
        {
            // Id_Et defaults to 0, so an object never assigned one reads as Id 0.
            get
            {
                return m_Id_Et;
            }

            set
            {
                this.m_Id_Et = value;
            }
        }

        #endregion
    }
}
