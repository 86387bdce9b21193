/*
 * Read-write contract of three doubles, Z, A and Cp, extending IObjetBase; Entree_Air and
 * Permeabilite also declare Z and Cp.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

using System.ComponentModel.Composition;

using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Ven.Grille
{
    public interface ICOMETH_Grille : RE2020.Extensions.IObjetBase
        {
            double Z { get; set; }   // entre 0 et 1.

            double A { get; set; }

            double Cp { get; set; }
            
        }
}
