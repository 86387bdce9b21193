/*
 * Internal extension of ICOMETH_Data_Ventilation_Mecanique that adds only a settable Epsilon, the
 * same member name DAC declares on its own.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Entree.Ven;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal interface ICOMETH_Echangeur_BBIO : RE2020.Extensions.ICOMETH_Data_Ventilation_Mecanique
    {
        double Epsilon { get; set; }
    }
}
