/*
 * Read-only engine view of a bay's opening-management settings. COMETH_Data_Gestion_Ouverture
 * implements it, creating three modes and 2×3 matrices by default, while P_auto_nonderog stays
 * null until assigned.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Gestion_Ouverture
{
    public interface ICOMETH_Gestion_Ouverture : IObjetBase
    {
        #region parametres
        RT_Type_Gestion_Ouverture_Baie[] Mode_Gestion { get; }
        double Pderog_Ouv { get; }
        double[,] Delta_Theta_op_1 { get; }
        double[,] Delta_Theta_op_2 { get; }
        double[,] Theta_op_base { get; }
        double[,] Delta_Theta { get; }
        double[,] Theta_ei_Seuil_Bas { get; }
        double[,] Theta_ei_Seuil_Haut { get; }
        double[] P_auto_nonderog { get; }
        #endregion
    }
}
