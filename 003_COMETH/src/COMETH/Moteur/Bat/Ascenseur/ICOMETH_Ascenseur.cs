/*
 * Engine-side contract for a lift's input parameters, extending IObjetBase. COMETH_Data_Ascenseur
 * implements each member as a plain auto-property, so values pass to the engine exactly as loaded.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Collections.Generic;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Ascenseur
{
    public interface ICOMETH_Ascenseur : IObjetBase
    {
        #region parametres
        double H
        {
            set; get;
        }
        int Netage
        {
            set; get;
        }
        double Q
        {
            set; get;
        }
        double V
        {
            set; get;
        }
        E_Typologie_Ascenseur TechMac
        {
            set; get;
        }
        double Cp
        {
            set; get;
        }
        bool ScVeille
        {
            set; get;
        }
        double Pti
        {
            set; get;
        }
        double dP1
        {
            set; get;
        }
        double T1
        {
            set; get;
        }
        double dP2
        {
            set; get;
        }
        double T2
        {
            set; get;
        }
        /// <summary>
        /// The list is exchanged by reference, so changes made to it through this property change
        /// the implementing object's data.
        /// </summary>
        List<Zone_Connect> ZonesConnect
        {
            set; get;
        }
        #endregion
    }
}
