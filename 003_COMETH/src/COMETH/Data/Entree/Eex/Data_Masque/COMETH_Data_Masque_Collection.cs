/*
 * A collection of masks that finds an equal stored mask by value, through each element's
 * Equals_Instance, rather than by reference.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using RE2020.Extensions;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// Collecion de masques proches
    /// </summary>
    public class COMETH_Data_Masque_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Masque>, ICOMETH_Data_Masque_Collection
    {
        #region Constructors

        /// <summary>
        /// Default
        /// </summary>
        public COMETH_Data_Masque_Collection() : base()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the Index of the first stored mask whose Equals_Instance accepts the argument,
        /// or -1 if none matches or the list is empty.
        /// </summary>
        public int is_Exist(ICOMETH_Data_Masque aICOMETH_Masque)
        {
            foreach (ICOMETH_Data_Masque lICOMETH_Data_Masque in this)
            {
                if (lICOMETH_Data_Masque.Equals_Instance(aICOMETH_Masque))
                {
                    return lICOMETH_Data_Masque.Index;
                }
            }

            return -1;
        }
        #endregion
    }
}
