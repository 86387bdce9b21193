/*
 * Engine-side contract for an escalator's input data, extending IObjetBase. Unlike the lift,
 * ScVeille and Slowspeed are typed RT_Oui_Non rather than bool. The power and duration values come
 * in pairs with _m and _d suffixes.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Numerics;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Ascenseur;
#endregion

namespace COMETH.Moteur.Bat.Escalator
{
    public interface ICOMETH_Escalator : IObjetBase
    {
        #region parametres
        int Netage
        {
            set; get;
        }
        /// <summary>
        /// Uses the same Zone_Connect type as ICOMETH_Ascenseur, taken from the Ascenseur
        /// namespace.
        /// </summary>
        List<Zone_Connect> ZonesConnect
        {
            set; get;
        }
        double Vnom
        {
            set; get;
        }
        RT_Oui_Non Slowspeed
        {
            set; get;
        }
        RT_Oui_Non ScVeille
        {
            set; get;
        }

        double Pstandby
        {
            set; get;
        }
        double Pautostart
        {
            set; get;
        }
        double Pslowspeed
        {
            set; get;
        }
        double Pnoload_m
        {
            set; get;
        }
        double Pnoload_d
        {
            set; get;
        }
        double Poff_m
        {
            set; get;
        }
        double Poff_d
        {
            set; get;
        }
        double H_m
        {
            set; get;
        }
        double H_d
        {
            set; get;
        }
        double Theta
        {
            set; get;
        }

        #endregion
    }
}
