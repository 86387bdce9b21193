using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat
{
    /// <summary>
    /// Classe des collections des données des brasseurs d'air
    /// </summary>
    public class COMETH_Data_Brasseur_Air_Collection : COMETH_Data_Base_Collection<COMETH_Data_Brasseur_Air>
    {
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Brasseur_Air_Collection
        /// </summary>
        public COMETH_Data_Brasseur_Air_Collection()
        {
        }
        #endregion
    }
}
