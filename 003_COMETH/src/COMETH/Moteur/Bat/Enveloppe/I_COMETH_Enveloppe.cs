/*
 * Area totals for a building envelope: opaque walls, bays, heat-loss walls and MCP. Each is read
 * and written as one double, with no checks made here.
 */
#region "Importations"
using System.ComponentModel.Composition;
#endregion

namespace COMETH.Moteur.Bat.Enveloppe
{
    public interface I_COMETH_Enveloppe
    {
        #region parametres
        double A_totale_paroi_opaque
        {
            get; set;
        }
        double A_totale_baie
        {
            get; set;
        }
        double A_totale_parois_deperditives
        {
            get; set;
        }
        double A_totale_MCP
        {
            get; set;
        }


        #endregion
    }
}
