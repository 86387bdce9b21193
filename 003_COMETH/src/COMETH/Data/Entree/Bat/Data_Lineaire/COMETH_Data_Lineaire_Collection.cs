using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Lineaire
{
    /// <summary>
    /// Classe des collections des données des lineaires
    /// </summary>
    public class COMETH_Data_Lineaire_Collection : COMETH_Data_Base_Collection<COMETH_Data_Lineaire>
    {
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Lineaire_Collection
        /// </summary>
        public COMETH_Data_Lineaire_Collection()
        {
        }
        #endregion
    }
}
