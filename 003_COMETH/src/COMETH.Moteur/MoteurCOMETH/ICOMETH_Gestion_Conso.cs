using COMETH.BATIMENT;
using COMETH.COMMUN;
using COMETH.Data.Entree.Projet;
using COMETH.TYPES.INTERNE_COMPILATION;
using Lib_Data_GARTARA;
using RE2020.Extensions;
using RE2020.Extensions.CompilationConso;
using RE2020.Extensions.Consommation;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.CompilationConso;
using RE2020.Extensions.Interfaces_Extension.Donnees_Rt;
using RE2020.Extensions.Interfaces_Extension.Divers;
using RE2020.Extensions.Interfaces_Extension.Structures;
using RE2020.Extensions.Metabolisme;
using RE2020.Extensions.Tables;
using RE2020.Entree.Projet;
using COMETH.Util;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System.Collections.Generic;

using static COMETH.COMMUN.COMETH_Messages;
using static COMETH.COMMUN.COMETH_Refs;
using static RE2020.Extensions.Constantes;

namespace COMETH.Moteur.Projet
{
    public delegate void Broadcast_Conso(Dictionary<int, double> aQreq);

        public delegate void Broadcast_Pertes(Dictionary<int, double> aQreq);
   

}
