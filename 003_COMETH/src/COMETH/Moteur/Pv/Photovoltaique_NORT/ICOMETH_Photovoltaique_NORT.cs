/*
 * Read-write contract, extending IObjetBase, for NORT photovoltaic data: an annee, Spv and Qpv,
 * five nu_ factors, an orientation id, NOCT and Ct.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;

namespace COMETH.Moteur.Pv.Photovoltaique_NORT
{
    public interface ICOMETH_Photovoltaique_NORT : RE2020.Extensions.IObjetBase
    {
        int annee { get; set; }

       double Spv { get; set; }

        double Qpv { get; set; }

        double nu_conv { get; set; } // note 1 p 93

        double nu_ombr { get; set; } // note 2 p 93

        double nu_ond { get; set; } // note 3 p 93

        double nu_int { get; set; } //  note 4 p 93

        double nu_cabl { get; set; } //  note 5 p 93

        /// <summary>
        /// NOCT, Ct and Id_Ori also appear on ICOMETH_Capteur_PV, but the two contracts are
        /// unrelated types.
        /// </summary>
        int Id_Ori { get; set; }

        double NOCT { get; set; }

        double Ct { get; set; }
    }
}
