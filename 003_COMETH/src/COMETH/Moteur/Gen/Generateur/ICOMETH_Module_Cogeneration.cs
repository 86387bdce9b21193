/*
 * Read-only contract that does not extend IObjetBase and exposes six doubles and an E_Type_Appoint
 * value; no setters are declared.
 */
using COMETH.Data.Entree.Gen;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Gen.Generateur
{
    public interface ICOMETH_Module_Cogeneration
    {
        double Pn_th_coge { get; }

        double Taux_Ch_Activ_Coge { get; }

        double Pn_Prelec { get; }

        double R_Prelec { get; }

        double R_activ_Prelec { get; }

        RE2020.Extensions.E_Type_Appoint Id_app_inte { get; }

        double Taux_activ_coge { get; }
    }
}
