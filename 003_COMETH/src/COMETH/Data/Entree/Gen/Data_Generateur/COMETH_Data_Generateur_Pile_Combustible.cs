/*
 * Input record derived directly from the base generator rather than the combustion record, so it
 * carries no cogeneration module. Its values are grouped by suffix: _nom values with Statut_nom,
 * _autre values with their own flag and status, alpha coefficients, secondary values under
 * Statut_Carac_Secondaires, and two numbered sets of _dem values. It only holds data; no checks or
 * derived values are computed here.
 */
#region Import

using System.Xml.Serialization ;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Entree.Gen;

#endregion //Import

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Pile_Combustible : COMETH_Data_Generateur
    {
        #region Properties

        #region Variables persistantes
        public double Tnom { get; set; }

        public double T_autre { get; set; }

        public E_Type_Pile Type_Pile { get; set; }

        /// <summary>
        /// A public property despite the leading underscore; callers and serialized data refer to
        /// it by this exact name.
        /// </summary>
        public double _t_arret_seuil { get; set; }

        public E_Position_Gen Id_Pos_Gen { get; set; }

        public double p_Qpg { get; set; }

        public E_Valeur_Certifie_Justifiee_Declaree Statut_nom { get; set; }

        public double P_th_nom { get; set; }

        public double R_th_nom { get; set; }

        public double R_elec_nom { get; set; }


        /// <summary>
        /// Stored beside the _autre values; nothing in this class clears or checks those values,
        /// whichever way this flag is set.
        /// </summary>
        public RT_Oui_Non Is_Perf_Autre_Point { get; set; }

        public E_Valeur_Certifie_Justifiee_Declaree Statut_Autre_Point { get; set; }

        public double P_th_autre { get; set; }

        public double R_th_autre { get; set; }

        public double R_elec_autre { get; set; }

        public double alpha_P_th { get; set; }

        public double alpha_R_th { get; set; }

        public double alpha_R_elec { get; set; }

        public RT_Valeur_Declaree_Defaut Statut_Carac_Secondaires { get; set; }

        public double Pwaux_nom { get; set; }

        public double Pwaux_0 { get; set; }

        public double Phi_th_stab_30 { get; set; }

        /// <summary>
        /// The _dem values come in parallel sets numbered 1 and 2 that share the same names, except
        /// that Pprelec_dem_2 has no counterpart in set 1.
        /// </summary>
        public double t_dem_1 { get; set; }

        public double t_dem_cur_1 { get; set; }

        public double t_dem_2 { get; set; }

        public double t_dem_cur_2 { get; set; }


        public double Pcons_gaz_dem_1 { get; set; }

        public double Welec_dem_1 { get; set; }

        public double P_th_dem_1 { get; set; }

        public double Pcons_gaz_dem_2 { get; set; }

        public double Welec_dem_2 { get; set; }

        public double P_th_dem_2 { get; set; }

        public double Pprelec_dem_2 { get; set; }

        /// <summary>
        /// Plain bool that defaults to false, with no link to the t_dem values.
        /// </summary>
        public bool Demarrage { get; set; }

        #endregion //Variables persistantes

        #endregion //Properties

        #region Constructeurs

        /// <summary>
        /// Empty constructor, so every double reads 0 and every enum reads its value 0 until set.
        /// </summary>
        public COMETH_Data_Generateur_Pile_Combustible()
        {
        }

        #endregion //Constructeurs
    }
}
