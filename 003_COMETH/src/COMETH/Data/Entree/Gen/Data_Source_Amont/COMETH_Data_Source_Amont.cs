/*
 * Holds the input parameters of an upstream source as plain auto-properties, with no validation
 * and no constructor. Until they are set, numeric fields read 0, booleans read false and enum
 * fields hold the member whose value is 0. Related values are stored independently, such as the
 * source, loop and ground minimum and maximum temperatures and the two month indices. Nothing here
 * ties them together, so a maximum below its minimum is accepted as given. Consumers read these
 * values through ICOMETH_Data_Source_Amont, which is also the element type of the collection
 * below.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Source_Amont
{
    public class COMETH_Data_Source_Amont : COMETH_Data_Input_Base, ICOMETH_Data_Source_Amont
    {
        public int Id_SF_Extraction { get; set; }
        public RT_Type_Fluide Id_Fl_Amont { get; set; }
        public RT_Source_Amont_Eau Idamont_Eau_Type { get; set; }
        public RT_Types_Source_Amont_Air Source_Amont_Air { get; set; }
        public int Id_Et { get; set; }
        public RT_Gestion_Captage Idgestion_Captage { get; set; }
        public RT_Type_Generateur_Fr IdTour_Refroidissement { get; set; }
        public double Pvent_Gaine { get; set; }
        public double Delta_Theta_Evap_Ch { get; set; }
        public double Delta_Theta_Cond_Fr { get; set; }
        public double Tair_Lim { get; set; }
        public double Ppompes_Tour { get; set; }
        public double Pvent_Tour { get; set; }
        public double Delta_Theta_Tour { get; set; }
        public double Theta_Es_Tour_Consigne { get; set; }
        public double Ppompes_Cap { get; set; }
        public double Ppompes_Inter { get; set; }
        public int Idmois_Mini { get; set; }
        public double Theta_Min_Source { get; set; }
        public double Theta_Max_Source { get; set; }
        public double Theta_Min_Boucle { get; set; }
        public double Theta_Max_Boucle { get; set; }
        public double Theta_Max_Rech_BE { get; set; }
        public double Theta_Min_Fr_BE { get; set; }
        public double Rb { get; set; }
        public double L { get; set; }
        public double Qv_nappe_nom { get; set; }
        public double Qv_inter_nom { get; set; }
        public double Qv_nom_tour { get; set; }
        public double Rho_inter { get; set; }
        public double UA { get; set; }
        public double Cpe_inter { get; set; }
        public RT_Echangeur Type_Echangeur { get; set; }
        public RT_Gestion_Pompe_Captage Idgestion_Pompe_Captage { get; set; }
        /// <summary>
        /// These two flags are independent setters; this class does not stop both from being true
        /// at once.
        /// </summary>
        public bool Is_Nibe { get; set; }
        public bool Is_Ixbetec { get; set; }
        public int Idmois_Mini_sol { get; set; }
        public double Theta_min_sol { get; set; }
	    public double Theta_max_sol { get; set; }
        public RT_Oui_Non Rafraichissement_Direct { get; set; }
        public double Qv_Rafraichissement_Direct { get; set; }

    }

    /// <summary>
    /// Typed collection of sources stored through their interface; it adds no members to the
    /// generic base collection.
    /// </summary>
    public class COMETH_Data_Source_Amont_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Source_Amont>
    {
    }

}
