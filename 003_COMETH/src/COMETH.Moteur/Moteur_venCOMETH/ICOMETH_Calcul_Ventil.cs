using COMETH.BATIMENT.Bouclage;
using COMETH.Moteur.Bat.RC;
using COMETH.Moteur.Pccep.Basecep;
using COMETH.Moteur.RC;
using COMETH.Util;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Structures;
using RE2020.Extensions.Interfaces_Extension.Donnees_Rt;
using RE2020.Extensions.Interfaces_Extension.Enums;
using COMETH.TYPES.INTERNE_VEN_REF_POUR_CALCULS_VENTIL;


namespace COMETH.Moteur.Ven.Calcul_Ventil
{
    internal interface I_COMETH_Echange_Air : IMoteur_Echange_Air
    {
        void Get_T_From_Groupe(COMETH.Moteur.Bat.RC.COMETH_Rc aSender);
    }
}
