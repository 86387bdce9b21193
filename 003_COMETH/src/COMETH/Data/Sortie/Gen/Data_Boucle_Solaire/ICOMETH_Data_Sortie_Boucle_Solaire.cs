/*
 * Declares the link from a generator output object to the solar loop engine extension it belongs
 * to, plus a flag saying whether that link is set. The interface has no access modifier, so only
 * code in the same assembly can use it.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
using RE2020.Extensions.Boucle_Solaire;
#endregion


namespace COMETH.Data.Sortie.Gen.Data_Boucle_Solaire
{
    interface ICOMETH_Data_Sortie_Boucle_Solaire
    {
        #region parametres

        IMoteur_Boucle_Solaire Boucle_Solaire_Extension_Associe
        {
            get; set;
        }
        #endregion

        #region fonctions
        bool IsAssociatedToBoucleSolaireExtension
        {
            get; set;
        }
        #endregion
    }
}
