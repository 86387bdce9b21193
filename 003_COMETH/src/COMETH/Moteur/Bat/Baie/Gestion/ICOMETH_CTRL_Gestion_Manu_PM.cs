/*
 * Contract for a manual protection controller: the four Rprot and Part/Alpha values are its state,
 * and Calcul_Position_Protection_Mobile updates the protection position for one step.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Numerics;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;
using COMETH.Moteur.Bat.Protection_Solaire;
using RE2020.Extensions;
#endregion

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    public interface ICOMETH_CTRL_Gestion_Manu_PM
    {
        #region parametres
                
        double Rprot1_manu_b { get; set; }
        double Part_GPM_manu { get; set; }
        double Alpha_manu { get; set; }
        double Rprot2_manu_b { get; set; }
        #endregion

        #region fonctions

        
        /// <summary>
        /// Takes a value passed in as aEtp, the season group of the step and the operative
        /// temperature of the previous hour (suffix h_1).
        /// </summary>
        void Calcul_Position_Protection_Mobile(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1);
        #endregion
    }
}
