using COMETH.BATIMENT.Bouclage;
using COMETH.COMMUN;
using COMETH.Data.Entree.Met;
using COMETH.Moteur.Bat.RC;
using COMETH.TYPES.INTERNE_PREAMBULE;
using COMETH.TYPES.INTERNE_VEN_REF_POUR_CALCULS_VENTIL;
using COMETH.Util;
using RE2020.Entree.Ven;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Donnees_Rt;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions.Interfaces_Extension.Structures;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal interface ICOMETH_Echangeur_BBIO : RE2020.Extensions.ICOMETH_Data_Ventilation_Mecanique
    {
        double Epsilon { get; set; }
    }
}
