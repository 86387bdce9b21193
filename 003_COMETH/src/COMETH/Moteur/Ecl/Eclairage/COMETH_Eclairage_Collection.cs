/*
 * Typed collection of lighting objects; it adds nothing to its generic base class.
 */
using COMETH.Moteur.Bat;

namespace COMETH.Moteur.Ecl.Eclairage
{
    internal class COMETH_Eclairage_Collection : COMETH_Collection_Base<COMETH_Eclairage>
    {
        #region Constructeurs

        public COMETH_Eclairage_Collection()
            : base()
        { }

        #endregion Constructeurs

    }
}
