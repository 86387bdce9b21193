using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Paroi_Opaque
{
    /// <summary>
    /// Classe des collections des données des parois opaques
    /// </summary>
    public class COMETH_Data_Paroi_Opaque_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Paroi_Opaque>
    {
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Paroi_Opaque_Collection
        /// </summary>
        public COMETH_Data_Paroi_Opaque_Collection()
        {
        }
        #endregion
    }
}
