/*
 * Declares two void delegate types, each taking a dictionary from int keys to double values.
 */
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System.Collections.Generic;


namespace COMETH.Moteur.Projet
{
    public delegate void Broadcast_Conso(Dictionary<int, double> aQreq);

        /// <summary>
        /// Broadcast_Pertes has the same shape as Broadcast_Conso but is a distinct type, so an
        /// instance of one cannot be assigned to the other.
        /// </summary>
        public delegate void Broadcast_Pertes(Dictionary<int, double> aQreq);
   

}
