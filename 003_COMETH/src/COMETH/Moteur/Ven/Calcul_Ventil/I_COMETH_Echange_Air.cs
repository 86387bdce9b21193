/*
 * Extends IMoteur_Echange_Air with one void method that takes the sending COMETH_Rc, so any effect
 * it has must land in object state.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;


namespace COMETH.Moteur.Ven.Calcul_Ventil
{
    internal interface I_COMETH_Echange_Air : IMoteur_Echange_Air
    {
        void Get_T_From_Groupe(COMETH.Moteur.Bat.RC.COMETH_Rc aSender);
    }
}
