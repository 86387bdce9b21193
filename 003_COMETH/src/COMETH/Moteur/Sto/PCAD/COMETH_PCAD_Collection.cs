/*
 * Runs every PCAD of the collection once, in enumeration order.
 */
namespace COMETH.Moteur.Sto.PCAD
{
    internal class COMETH_PCAD_Collection : COMETH_Collection_Base<COMETH_PCAD>
    {
        public COMETH_PCAD_Collection()
        { }

        public void Run()
        {
            foreach (COMETH_PCAD aPCAD in this)
            {
                aPCAD.Run();
            }
        }
    }
}
