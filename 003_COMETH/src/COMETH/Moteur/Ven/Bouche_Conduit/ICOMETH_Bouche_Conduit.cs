/*
 * Declares a shared base contract and two internal variants, Repris and Soufflage. The base holds
 * Ratfuitevc, two index ints, the Have_Emetteur and Is_CTA_Connected flags, and Dugd. The variants
 * mirror each other: every Qv_rep_ value has a Qv_souf_ counterpart, plus R, A_cond and a rafnoc
 * value, and only Soufflage adds the two Taux_AN_min values.
 */
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Interfaces_Extension.Enums;

namespace COMETH.Moteur.Ven.Bouche_Conduit
{
    public interface ICOMETH_Base_Bouche_Conduit : RE2020.Extensions.IObjetBase
    {
        double Ratfuitevc {  get; set; }
        
        /// <summary>
        /// Both indexes are plain ints, and the contract does not say which applies when both are
        /// set.
        /// </summary>
        int Index_Systeme_Mecanique { get; set; }
        int Index_Aeration { get; set; }

        bool Have_Emetteur { get; set; }
        bool Is_CTA_Connected { get; set; }

        double Dugd { get; set; }
        
    }
    /// <summary>
    /// Listing IObjetBase again adds nothing, since the base already extends it.
    /// </summary>
    internal interface ICOMETH_Bouche_Conduit_Repris : ICOMETH_Base_Bouche_Conduit, RE2020.Extensions.IObjetBase
    {
         double Qv_rep_dep_inocc { get; set; }

         double Qv_rep_dep_occ { get; set; }

         double Qv_rep_CH_dep { get; set; }

         double Qv_rep_ZN_dep_inocc { get; set; }

         double Qv_rep_ZN_dep_occ { get; set; }

         double Qv_rep_fuites { get; set; }

         double R_rep { get; set; }

         double A_cond_rep { get; set; }

         double Qrep_rafnoc { get; set; }

        /// <summary>
        /// IsRelieClim is declared separately in each variant rather than in the base.
        /// </summary>
        bool IsRelieClim { get; set; }

    }
    internal interface ICOMETH_Bouche_Conduit_Soufflage : ICOMETH_Base_Bouche_Conduit,  RE2020.Extensions.IObjetBase
    {
        double Qv_souf_dep_inocc { get; set; }

        double Qv_souf_dep_occ { get; set; }

        double Qv_souf_CH_dep { get; set; }

        double Qv_souf_ZN_dep_inocc { get; set; }

        double Qv_souf_ZN_dep_occ { get; set; }

        /// <summary>
        /// These two Taux_AN_min values are the only members without a counterpart in the Repris
        /// variant.
        /// </summary>
        double Taux_AN_min_occ { get; set; }

        double Taux_AN_min_inocc { get; set; }

        double Qv_souf_fuites { get; set; }

        double R_souf { get; set; }

        double A_cond_souf { get; set; }

        double Qsouf_rafnoc { get; set; }

        /// <summary>
        /// Because this sits in the variants and not the base, code holding only
        /// ICOMETH_Base_Bouche_Conduit cannot read it.
        /// </summary>
        bool IsRelieClim { get; set; }
    }
}
