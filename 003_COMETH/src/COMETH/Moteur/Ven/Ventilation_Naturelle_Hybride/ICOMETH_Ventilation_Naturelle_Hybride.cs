/*
 * Declares the data contracts for natural and hybrid ventilation: a duct interface holding
 * pressure, leak, outlet and flow settings plus several array-valued quantities, and a system
 * interface that exposes its ducts through an enumerator alongside get-only array properties and a
 * settable type and operating values.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;

namespace COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride
{
    /// <summary>
    /// description de l'interface des conduits associés à la ventilation naturelle hybride
    /// </summary>
    public interface ICOMETH_Conduit_Ventilation_Naturelle_Hybride
    {
        #region Conduit Data

        int Groupe_Index { get; set; }
        double dP_ref { get; set; }
        double Kres { get; set; }
        double A_cond { get; set; }
        double Nid { get; set; }
        double A_bouche_eq { get; set; }
        double A_section_cond { get; set; }
        double Qv_fuites_Pref { get; set; }
        double Qv_bouche_Pref { get; set; }
        double[] dP_bea { get; set; }
        double[] Qv_bea { get; set; }
        double h_mot { get; set; }
        double Ratfuite_vc { get; set; }
        double Crdbnr { get; set; }
        double Cdep { get; set; }
        double Qv_rep_dep_ven_hyb { get; set; }
        double Qv_rep_fuite_ven_hyb { get; set; }
        #endregion

        E_Type_Bouche_Extraction id_type_bouche { get; set; }
        double Lambda_cond { get; set; }
        double X_coud { get; set; }
        double[] v_cond { get; set; }
        double[] C_extr { get; set; }
        double V_vent_ref { get; set; }
        double Epsilon_Extr { get; set; }
    }

    /// <summary>
    /// Only id_type_vent, Theta_hyb, V_vent_hyb and H_gd have setters, so callers cannot assign the
    /// other properties, though elements of the returned arrays can still be written.
    /// </summary>
    public interface ICOMETH_Ventilation_Naturelle_Hybride
    {
        int Index { get; }

        E_Type_Ventilation_NatHyb id_type_vent { get; set; }

        double[,] Pvent { get; }

        double[] V_vent_reg { get; }

        double[] Theta_ext_reg { get; }

        double Pvent_pointe { get; }

        /// <summary>
        /// An IEnumerator is a single forward cursor: callers advance it with MoveNext, and a
        /// second pass needs a fresh enumerator unless the implementation supports Reset.
        /// </summary>
        IEnumerator<ICOMETH_Conduit_Ventilation_Naturelle_Hybride> IConduit_iterator { get; }
        double Theta_hyb { get; set; }
        double V_vent_hyb { get; set; }
        int[] H_gd { get; set; }
    }
}
