/*
 * Water-loop regulation data: it adds only R_eff_trBE, a plain settable value, to the inherited
 * generation regulation settings.
 */
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;

namespace COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation
{
    public class COMETH_Data_Gestion_Regulation_Boucle_Eau : COMETH_Data_Gestion_Regulation_Generation, ICOMETH_Gestion_Regulation_Boucle_Eau
    {
        public COMETH_Data_Gestion_Regulation_Boucle_Eau()
        {
        }

        public double R_eff_trBE { get; set; }
    }
}
