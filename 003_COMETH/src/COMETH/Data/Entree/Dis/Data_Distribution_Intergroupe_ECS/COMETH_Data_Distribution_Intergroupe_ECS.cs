/*
 * Holds intergroup ECS inputs: a list of group-level ECS distributions plus primary-side lengths,
 * u_prim_e, integer codes and p_circ_prim_e. The list lives in one field exposed two ways. One is
 * an XML-ignored List property. The other is a DTO property that wraps the list in a
 * COMETH_Data_Base_Collection for serialization and stores the incoming collection back on set.
 */
namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Groupe_ECS;
    using RE2020.Extensions.Distribution_Intergroupe_ECS;

    /// <summary>
    /// COMETH_Data_Distribution_Intergroupe
    /// </summary>
    public class COMETH_Data_Distribution_Intergroupe_ECS : COMETH_Data_Input_Base, ICOMETH_Data_Distribution_Intergroupe_ECS, ICOMETH_Distribution_Intergroupe_ECS
    {

        /// <summary>
        /// Constructeur.
        /// </summary>
        public COMETH_Data_Distribution_Intergroupe_ECS()
        {
            // Sets the inherited name and starts with an empty list, so Dist_Second_ECS_Collection
            // is non-null until a caller assigns null.
            this.m_Name = "distribution_intergroupe_ecs";
            this.m_Dist_Second_ECS_Collection = new List<ICOMETH_Data_Distribution_Groupe_ECS>();
        }

        #region Fields
        /// <summary>
        /// Holds the group-level entries; both the List property and the DTO property read and
        /// write this same field.
        /// </summary>
        private List<ICOMETH_Data_Distribution_Groupe_ECS> m_Dist_Second_ECS_Collection;

        private double m_l_vc_prim_bcl_e;

        private double m_l_hvc_prim_bcl_e;

        private double m_l_vc_prim_trac_e;

        private double m_l_hvc_prim_trac_e;

        private double m_u_prim_e;

        /// <summary>
        /// These three are stored as plain ints, not enums, so any integer is accepted; each starts
        /// at 0 until set.
        /// </summary>
        private int m_is_rechauf_prim_e;

        private int m_type_reseau_primaire_e;

        private int m_type_gest_circ_prim_e;

        private double m_p_circ_prim_e;

        /// <summary>
        /// Defaults to 0, so an object whose Id_Et is never assigned reads as Id 0.
        /// </summary>
        private int m_Id_Et = 0;
        #endregion

        [XmlIgnore()]
        public List<ICOMETH_Data_Distribution_Groupe_ECS> Dist_Second_ECS_Collection
        {
            get
            {
                return m_Dist_Second_ECS_Collection;
            }

            set
            {
                m_Dist_Second_ECS_Collection = value;
            }
        }

        public COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Groupe_ECS> Dist_Second_ECS_Collection_DTO
        {
            get
            {
                // A new COMETH_Data_Base_Collection is built from the current list on every read,
                // so two reads give two distinct wrapper objects.
                return new COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Groupe_ECS>(m_Dist_Second_ECS_Collection);
            }

            set
            {
                // The assignment needs COMETH_Data_Base_Collection<T> to convert implicitly to
                // List<T>. The deserialized collection replaces the list outright rather than
                // being merged into it, and null leaves the field null.
                this.m_Dist_Second_ECS_Collection = value;
            }
        }

        /// <summary>
        /// The lowercase properties map one to one onto same-named fields, storing and returning
        /// each value without conversion or range check.
        /// </summary>
        public double l_vc_prim_bcl_e
        {
            get
            {
                return m_l_vc_prim_bcl_e;
            }
            set
            {
                m_l_vc_prim_bcl_e = value;
            }
        }

        public double l_hvc_prim_bcl_e
        {
            get
            {
                return m_l_hvc_prim_bcl_e;
            }
            set
            {
                m_l_hvc_prim_bcl_e = value;
            }
        }

        public double l_vc_prim_trac_e
        {
            get
            {
                return m_l_vc_prim_trac_e;
            }
            set
            {
                m_l_vc_prim_trac_e = value;
            }
        }

        public double l_hvc_prim_trac_e
        {
            get
            {
                return m_l_hvc_prim_trac_e;
            }
            set
            {
                m_l_hvc_prim_trac_e = value;
            }
        }

        public double u_prim_e
        {
            get
            {
                return m_u_prim_e;
            }
            set
            {
                m_u_prim_e = value;
            }
        }

        public int is_rechauf_prim_e
        {
            get
            {
                return m_is_rechauf_prim_e;
            }
            set
            {
                m_is_rechauf_prim_e = value;
            }
        }

        public int type_reseau_primaire_e
        {
            get
            {
                return m_type_reseau_primaire_e;
            }
            set
            {
                m_type_reseau_primaire_e = value;
            }
        }

        public int type_gest_circ_prim_e
        {
            get
            {
                return m_type_gest_circ_prim_e;
            }
            set
            {
                m_type_gest_circ_prim_e = value;
            }
        }

        public double p_circ_prim_e
        {
            get
            {
                return m_p_circ_prim_e;
            }
            set
            {
                m_p_circ_prim_e = value;
            }
        }

        public int Id_Et
        {
            get
            {
                return m_Id_Et;
            }
            set
            {
                m_Id_Et = value;
            }
        }
    }
}
