/*
 * Contract, extending IObjetBase, for a Source_Amont object. It groups RT_ enum selectors for
 * fluid, water source, air source, captage management and tour type; the Ppompes_ and Pvent_
 * powers; Theta limits for the source, the loop and the sol method; flow rates; and exchanger
 * parameters. All members are settable except Id_Et and Tair_Lim, which only have getters.
 */
using COMETH.Data.Entree.Gen;
using COMETH.Moteur.Bat.RC;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;

using RE2020.Extensions;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.Interfaces_Extension;


namespace COMETH.Moteur.Gen.Source_Amont
{
    public interface ICOMETH_Source_Amont : RE2020.Extensions.IObjetBase
    {
        /// <summary>
        /// Read-only here, whereas ICOMETH_Gestion_Regulation_Generation declares its Id_Et with a
        /// setter.
        /// </summary>
        int Id_Et { get; }

        int Id_SF_Extraction { get; set; }
        RT_Type_Fluide Id_Fl_Amont { get; set; }
        RT_Source_Amont_Eau Idamont_Eau_Type { get; set; }
        RT_Types_Source_Amont_Air Source_Amont_Air { get; set; }
        RT_Gestion_Captage Idgestion_Captage { get; set; }
        RT_Type_Generateur_Fr IdTour_Refroidissement { get; set; }

        double Pvent_Gaine { get; set; }
        double Delta_Theta_Evap_Ch { get; set; }

        double Delta_Theta_Cond_Fr { get; set; }
        double Ppompes_Tour { get; set; }
        double Pvent_Tour { get; set; }
        double Delta_Theta_Tour { get; set; }

        double Theta_Es_Tour_Consigne { get; set; }
        double Ppompes_Cap { get; set; }
        double Ppompes_Inter { get; set; }

        


        /// <summary>
        /// Idmois_Mini, Theta_Min_Source and Theta_Max_Source have a parallel set ending in _sol
        /// further down; the contract does not link the two sets.
        /// </summary>
        int Idmois_Mini { get; set; }
        double Theta_Min_Source { get; set; }
        double Theta_Max_Source { get; set; }
        /// <summary>
        /// Boucle limits are separate from the Source limits above, and nothing here enforces Min
        /// below Max for either pair.
        /// </summary>
        double Theta_Min_Boucle { get; set; }
        double Theta_Max_Boucle { get; set; }
        double Rb { get; set; }
        double L { get; set; }
        double Qv_nappe_nom { get; set; }
        double Qv_inter_nom { get; set; }
        double Qv_nom_tour { get; set; }
        /// <summary>
        /// Rho_inter and Cpe_inter belong with Qv_inter_nom, and UA with Type_Echangeur; all are
        /// independent setters.
        /// </summary>
        double Rho_inter { get; set; }
        double UA { get; set; }
        double Cpe_inter { get; set; }
        RT_Echangeur Type_Echangeur { get; set; }

        //méthode sol
        RT_Gestion_Pompe_Captage Idgestion_Pompe_Captage { get; set; }

        /// <summary>
        /// Only a getter is declared, so unlike its neighbours this value cannot be assigned
        /// through the interface.
        /// </summary>
        double Tair_Lim { get; }

        /// <summary>
        /// These three are the _sol counterparts of Idmois_Mini, Theta_Min_Source and
        /// Theta_Max_Source, with different capitalisation of min and max.
        /// </summary>
        int Idmois_Mini_sol { get; set; }
        double Theta_min_sol { get; set; }
        double Theta_max_sol { get; set; }




    }
}
