/*
 * Holds buildings and passes three per-building steps to each one in enumeration order:
 * Init_Conso_Gr, the consumed-energy balance (every building gets the same parking collection) and
 * the imported-energy balance. An empty collection does nothing.
 */
using COMETH.Moteur.Gen.Parking;

namespace COMETH.Moteur.Bat.Batiment
{
    internal class COMETH_Batiment_Collection : COMETH_Collection_Base<COMETH_Batiment>
    {
        #region CONSTRUCTEURS
        public COMETH_Batiment_Collection() { }
        #endregion CONSTRUCTEURS

        #region METHODES
        public void Init_Conso_Gr()
        {
            foreach (COMETH_Batiment b in this)
                b.Init_Conso_Gr();
        }

        public void Bilan_Energies_Consommees(COMETH_Parking_Collection Parking_Collection)
        {
            foreach (COMETH_Batiment b in this)
                b.Bilan_Energies_Consommees(Parking_Collection);
        }

        public void Bilan_Energies_Importees()
        {
            foreach (COMETH_Batiment b in this)
                b.Bilan_Energies_Importees();
        }
        #endregion METHODES
    }
}
