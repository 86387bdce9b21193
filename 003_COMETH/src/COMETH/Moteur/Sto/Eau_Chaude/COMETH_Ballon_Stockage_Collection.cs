/*
 * Holds storage tanks and moves every tank to the next time step in one call.
 */
namespace COMETH.Moteur.Sto.Eau_Chaude
{
    internal class COMETH_Ballon_Stockage_Collection :
        COMETH_Collection_Base<COMETH_Ballon_Stockage>
    {
        public COMETH_Ballon_Stockage_Collection() { }

        public void Init_Temp_Pas_de_Temps_Suivant()
        {
            foreach (COMETH_Ballon_Stockage l_ballon in this)
            {
                l_ballon.Init_Temp_Pas_de_Temps_Suivant();
            }
        }

    }
}
