using RE2020.Extensions;

namespace COMETH.Data.Entree.Data_Parking
{
    /// <summary>
    /// Classe des collections des données des parkings
    /// </summary>
    public class COMETH_Data_Parking_Collection : COMETH_Data_Base_Collection<COMETH_Data_Parking>
	{
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Parking_Collection
        /// </summary>
        public COMETH_Data_Parking_Collection()
		{
		}
        #endregion
    }
}
