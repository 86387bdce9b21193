/*
 * Exposes only an enumerator over ICOMETH_Onduleur_PV items, each enumerating its own capteurs.
 */
using System.Collections.Generic;

namespace COMETH.Moteur.Pv.Photovoltaique
{
    public interface ICOMETH_PV_install : RE2020.Extensions.IObjetBase
    {
        IEnumerator<ICOMETH_Onduleur_PV> IOnduleur_PV_iterator { get; }
    }
}
