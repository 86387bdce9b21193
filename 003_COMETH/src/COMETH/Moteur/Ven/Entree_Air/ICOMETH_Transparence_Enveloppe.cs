/*
 * Internal contract that derives flows from pressure values: a volume or mass flow from a pressure
 * difference, a pressure difference from aPib and a density, and a void overload fed by the
 * ventilation engine.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Entree_Air
{
    internal interface I_COMETH_Transparence_Enveloppe
    {
        double Calcul_Debit_Volumique(double aDeltaP);

        double Calcul_Debit_Massique(double aDeltP, double aRho);

        double  Calcul_Diff_Pression(double aPib, double aRho);

        /// <summary>
        /// This overload shares its name with the one above but takes the calculation object and
        /// returns nothing.
        /// </summary>
        void Calcul_Debit_Massique(RE2020.Extensions.IMoteur_Calcul_Ventil aCalculVentil);
        
        double Rho_Int { get; set; }

        double W_Int { get; set; }

        double Qm { get;}
    }
}
