/*
 * Holds one lift's input parameters as plain settable properties and exposes them to the engine
 * through ICOMETH_Ascenseur, whose members it mirrors one for one; no value is checked or computed
 * here.
 */
#region "Imports"
using System.Collections.Generic;
using COMETH.Moteur;
using RE2020.Extensions;
using System.Xml.Serialization;
using COMETH.Moteur.Bat.Ascenseur;
#endregion


namespace COMETH.Data.Entree.Bat.Data_Ascenseur
{
    public class COMETH_Data_Ascenseur : COMETH_Data_Input_Base, ICOMETH_Ascenseur
    {
        #region ctor
        public COMETH_Data_Ascenseur()
        {

        }
        #endregion

        #region parametres
        public double H { get; set; }
        public int Netage { get; set; }
        public double Q { get; set; }
        public double V { get; set; }
        public E_Typologie_Ascenseur TechMac { get; set; }
        public double Cp { get; set; }
        public bool ScVeille { get; set; }
        public double Pti { get; set; }
        public double dP1 { get; set; }
        public double T1 { get; set; }
        public double dP2 { get; set; }
        public double T2 { get; set; }
        /// <summary>
        /// Nothing in this class creates the list, so ZonesConnect stays null until a caller or
        /// deserializer assigns one.
        /// </summary>
        public List<Zone_Connect> ZonesConnect { get; set; }

        #endregion
    }
}
