/*
 * Declares how a generator output object records its associated generator engine extension, its
 * E_Id_En_Gen identifier and whether it is associated at all; the flag is settable on its own,
 * apart from the reference.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
#endregion

namespace COMETH.Data.Sortie.Gen.Data_Generateur
{
    public interface ICOMETH_Data_Sortie_Generateur
    {
        #region parametres

        IMoteur_Generateur Generateur_Extension_Associe { get; set; }
        E_Id_En_Gen O_Id_En_Gen { get; set; }

        #endregion

        #region fonctions
        bool IsAssociatedToGenerateurExtension { get; set; }

        #endregion
    }

}
