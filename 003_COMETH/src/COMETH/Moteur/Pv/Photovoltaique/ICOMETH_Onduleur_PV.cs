/*
 * Read-write contract for an Onduleur_PV object: a two-dimensional Rend_Onduleur table,
 * Pac_Onduleur, Fm, and a forward-only enumerator over its ICOMETH_Capteur_PV items.
 */
using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Pv.Photovoltaique
{
    public interface ICOMETH_Onduleur_PV : RE2020.Extensions.IObjetBase
    {
        double[,] Rend_Onduleur { get; set; }

        double Pac_Onduleur { get; set; }

        double Fm { get; set; }

        IEnumerator<ICOMETH_Capteur_PV> ICapteur_PV_iterator { get; }
    }
}
