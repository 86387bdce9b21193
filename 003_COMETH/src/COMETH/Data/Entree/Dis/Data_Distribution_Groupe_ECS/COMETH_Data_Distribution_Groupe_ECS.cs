/*
 * Holds the inputs of an ECS group distribution as auto-properties with no logic: seven doubles
 * and four integer identifiers. Every value defaults to 0 until it is assigned.
 */
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_ECS;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS
{
    public class COMETH_Data_Distribution_Groupe_ECS : COMETH_Data_Input_Base, ICOMETH_Data_Distribution_Groupe_ECS
    {
        /// <summary>
        /// Nb_bouclage
        /// </summary>
        public double nb_bouc
        {
            get;
            set;
        }
        /// <summary>
        /// Diam_ecs
        /// </summary>
        public double d_int_2nd_e
        {
            get;
            set;
        }

        public double l_vc_2nd_e
        {
            get;
            set;
        }

        public double l_hvc_2nd_e
        {
            get;
            set;
        }

        /// <summary>
        /// Also a double, so fractional values are stored without rounding.
        /// </summary>
        public double nb_dist_2nd_e
        {
            get;
            set;
        }

        public double i_ecs 
        {
            get;
            set;
        }
        /// <summary>
        /// RT2012 : Theta_2nd_ecs
        /// </summary>
        public double theta_2nd_e
        {
            get;
            set;
        }

        /// <summary>
        /// The four identifiers default to 0 and are not checked against any other record here.
        /// Linking them to other records is left to the code that reads them.
        /// </summary>
        public int Id_Ballon
        {
            get;
            set;
        }
        public int Id_Gr
        {
            get;
            set;
        }
        public int Id_Em
        {
            get;
            set;
        }
        public int Id_Et
        {
            get;
            set;
        }
    }
}
