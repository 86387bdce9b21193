/*
 * Typed collection of Gestion_Auto_PM engine extensions, adding only a default constructor to the
 * shared collection base.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Gestion_Auto_PM
{
    public class COMETH_Gestion_Auto_PM_Collection : COMETH_Collection_Base<IMoteur_CTRL_Gestion_Auto_PM_Extension>
    {
        #region Constructeurs
        public COMETH_Gestion_Auto_PM_Collection()
            : base()
        {
        }
        #endregion
    }

}
