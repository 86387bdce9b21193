/*
 * Holds parking objects; Run_Parkings calls Run on each of them through the base collection's
 * ForEach.
 */
using COMETH.Data.Entree.Data_Generation.Generateurs;

namespace COMETH.Moteur.Gen.Parking
{
    internal class COMETH_Parking_Collection : COMETH_Collection_Base<COMETH_Parking>
    {
        public COMETH_Parking_Collection() : base() { }

        public void Run_Parkings()
        {
            ForEach(parking => parking.Run());
        }
    }
}
