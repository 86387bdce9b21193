/*
 * Read-write contract of Cdef, Z, n and Cp, sharing Z and Cp with Grille and Entree_Air and
 * holding Cdef and n where they hold A or Module.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

using System.ComponentModel.Composition;

using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Ven.Permeabilite
{
    public interface ICOMETH_Permeabilite : RE2020.Extensions.IObjetBase
    {
        double Cdef { get; set; }
        double Z { get; set; }
        double n { get; set; }                      // entre 0.5 et 1.

        double Cp { get; set; }
    }
}
