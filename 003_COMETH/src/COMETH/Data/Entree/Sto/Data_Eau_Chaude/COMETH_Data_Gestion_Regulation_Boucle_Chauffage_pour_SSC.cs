/*
 * Heating-loop regulation data for SSC: a regulation gap, a zone index z and a per-zone array v_z.
 * The constructor sets only the name, so v_z stays null until it is assigned.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    public class COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC : COMETH_Data_Input_Base, ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC
    {
        public double delta_reg_bcl_ch { get; set; }
        public int z { get; set; }
        public double[] v_z { get; set; }

        public COMETH_Data_Gestion_Regulation_Boucle_Chauffage_pour_SSC()
        {
            this.Name = "Gestion_Regulation_Boucle_Chauffage_pour_SSC";
        }

    }
}
