using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Zone
{
    /// <summary>
    /// Classe des collections des données d'zones du bâtiment
    /// </summary>
    public class COMETH_Data_Zone_Collection : COMETH_Data_Base_Collection<COMETH_Data_Zone>
	{
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Zone_Collection
        /// </summary>
        public COMETH_Data_Zone_Collection()
		{
		}
        #endregion
    }
}
