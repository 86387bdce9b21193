/*
 * Typed collection holding any I_COMETH_Protection_Mobile implementation, such as the venetian,
 * other and second-stage kinds.
 */
using COMETH.Moteur.Bat.Protection_Solaire;

namespace COMETH.Moteur.Bat.Protection_Solaire
{
    public class COMETH_Protection_Mobile_Collection : COMETH_Collection_Base<I_COMETH_Protection_Mobile>
    {
        #region CONSTRUCTEURS
        public COMETH_Protection_Mobile_Collection() : base() { }
        #endregion CONSTRUCTEURS
    }
}
