/*
 * Read-write contract, extending IObjetBase, for one PV capteur: efficiency, temperature and loss
 * coefficients, an orientation id, a count and an Id_Mas array.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Pv.Photovoltaique
{
    public interface ICOMETH_Capteur_PV : RE2020.Extensions.IObjetBase
    {
        double Ct { get; set; }
        double RendStc { get; set; }
        /// <summary>
        /// Id_Mas is an int array whose length is set by the assigner, since the contract does not
        /// fix it.
        /// </summary>
        int[] Id_Mas { get; set; }

        double  CoefReducSolaire { get; set; }

        double CorBasseLumiere { get; set; }

        double Mu { get; set; }

        double NOCT { get; set; }

        double Pc { get; set; }

        /// <summary>
        /// Id_Ori is an int, the same type as the orientation identifier taken by the
        /// ICOMETH_Solaire getters.
        /// </summary>
        int Id_Ori { get; set; }

        int Nb_capteurs_PV { get; set; }

        double U2 { get; set; }

        double DeltaThetaCR { get; set; }

        double U1 { get; set; }

        double Fr { get; set; }

        double Fm { get; set; }

        double F { get; set; }
    }
}
