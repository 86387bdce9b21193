/*
 * Plain input record for one escalator whose auto-properties satisfy ICOMETH_Escalator so the
 * engine can read them; the constructor does nothing beyond the base constructor, so numbers start
 * at 0 and references at null.
 */
using COMETH.Extensions;
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Ascenseur;
using COMETH.Moteur.Bat.Escalator;
using RE2020.Extensions;
using System.Collections.Generic;
using Xml = System.Xml.Serialization;

namespace COMETH.Data.Entree.Bat.Data_Escalator
{
    public class COMETH_Data_Escalator : COMETH_Data_Input_Base, ICOMETH_Escalator
    {
        #region Constructeurs
        public COMETH_Data_Escalator() : base()
        {
        }
        #endregion

        #region Propriétés accessibles

        public int Netage
        {
            get; set;
        }

        /// <summary>
        /// Not initialised by the constructor, so it stays null until a caller assigns a list, and
        /// readers must handle null.
        /// </summary>
        public List<Zone_Connect> ZonesConnect
        {
            get; set;
        }

        public double M
        {
            get; set;
        }
        public double Vnom { get; set; }
        public RT_Oui_Non Slowspeed { get; set; }
        public RT_Oui_Non ScVeille { get; set; }
        public double Pstandby { get; set; }
        public double Pautostart { get; set; }
        public double Pslowspeed { get; set; }
        public double Pnoload_m { get; set; }
        public double Pnoload_d { get; set; }
        public double Poff_m { get; set; }
        public double Poff_d { get; set; }
        public double H_m { get; set; }
        public double H_d { get; set; }
        public double Theta { get; set; }

        #endregion
    }
}
