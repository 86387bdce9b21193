/*
 * Input record for one zone served by a lift. COMETH_Ascenseur divides by the sum of Masses_Utiles
 * and reads Mob_Zones at each simulation step.
 */
using COMETH.Data;
using System.Collections.Generic;

namespace COMETH.Moteur.Bat.Ascenseur
{
    public class Zone_Connect : COMETH_Data_Input_Base
    {
        public Zone_Connect()
        {
        }

        public double NbMaxOccupant { get; set; }

        public double Bv { get; set; }

        public List<double> Masses_Utiles { get; set; }

        public double[] Mob_Zones { get; set; }       

        public double Azone { get; set; }

        public bool IsResidentiel { get; set; }
    }
}
