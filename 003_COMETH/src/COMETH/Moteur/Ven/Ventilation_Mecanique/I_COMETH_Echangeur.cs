using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.Base;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Interface de base de la librairie Echangeur Simple, Antigel, By Pass etc.
    /// </summary>
    internal interface I_COMETH_Echangeur
    {
        /// <summary>
        /// Effectiveness is the share of the largest possible heat transfer. With equal flows, 0 °C
        /// outdoor air, 20 °C extract air and a value of 0.8, the air leaves at 16 °C.
        /// </summary>
        double Epsilon { get; set; }
        double T_AN { get; set; }
        double T_Air_Extrait { get; }
        // Puissance transmise par l'echangeur PH
        double Q_Chaud { get; }
        int I_rafnoc_System { get; set; }
        double T_air_out();
        void Calcul_T_Souf();
    }

    /// <summary>
    /// This type is an exchanger and also holds one in Echangeur, so the antifreeze behaviour can
    /// wrap any I_COMETH_Echangeur.
    /// </summary>
    internal interface I_COMETH_Echangeur_Antigel : I_COMETH_Echangeur
    {
        I_COMETH_Echangeur Echangeur { get; set; }
        List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Souffle_Collection { get; set; }

        #region variable Echangeur Antigel
        // Puissance électrique de l'échangeur à roue en W (15ef) Caractéristiques produit echangeur
        double P_elec_ech { get; set; }
        /// <summary>
        /// Température limite de soufflage de l'air neuf sec en régime thermodynamique rejet au repère h (15el) rajouté pour le vrai VMCDF, si régime chaud sec est pas considéré comme un régime qui permet d'humidifier, on en a quand même besoin pour faire le régime dégivrage
        /// </summary>
        double T_sec_h_rep_LIM { get; set; }
        double Qm_air_neuf { get; set; }
        #endregion

    }

    internal interface I_COMETH_Echangeur_ByPass : I_COMETH_Echangeur
    {
        /// <summary>
        /// Fans on the extract side, whereas the antifreeze variant holds supply-side fans.
        /// </summary>
        List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; set; }

        #region variable Echangeur ByPass COMETH VMC
        // Paramètres de fonctionnement libre du ventilateur en mode dégivrage ou contournement
        // Température extérieure d'entrée de l'air pour le paramètre de fonctionnement du ventilateur en mode dégivrage ou contournement
        double T_ext_bp_hiver { get; set; }
        // Température d'extraction pour le paramètre de fonctionnement du ventilateur en mode dégivrage ou contournement
        double T_int_bp_hiver { get; set; }
        // Température extérieure d'entrée de l'air pour le paramètre de fonctionnement du ventilateur en mode dégivrage ou contournement en mode ete
        double T_ext_bp_ete { get; set; }
        // Température d'extraction pour le paramètre de fonctionnement du ventilateur en mode dégivrage ou contournement en mode ete
        double T_int_bp_ete { get; set; }
        #endregion
    }

    internal interface I_COMETH_Echangeur_Detaille
    {
        double UA { get; set; }
        double C_air_repris_rejete { get; set; }
        double C_air_neuf { get; set; }
        /// <summary>
        /// aNUT is the number of transfer units (UA over the smaller capacity rate) and aC is the
        /// capacity-rate ratio, from 0 to 1. For example, UA of 200 W/K with rates of 100 and 125
        /// W/K gives NUT 2 and C 0.8.
        /// </summary>
        double Calcul_Epsilon_Echangeur_Contre_Courant(double aNUT, double aC);
        double Calcul_Epsilon_Echangeur_Courant_Parallele(double aNUT, double aC);
        double Calcul_Epsilon_Echangeur_Courant_Croise(double aNUT, double aC);
    }

    internal interface I_COMETH_Humidificateur
    {
        // Collection des ventilateurs associés
        List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get; set; }
        // Consommation humidification
        double W_cons { get; set; }
        /// <summary>
        /// Débit massique soufflage condition (integration exterieur)
        /// </summary>
        double Qm_souf_cond { get; set; }
        // Puissance transmise par l'humidificateur
        double Q_Chaud { get; }
        // Utilisation du dispositif (nécéssaire pour le calcul des auxiliaires, pour le chauffage)
        int Aut_Ch { get; set; }
    }

    /// <summary>
    /// Enumération des identifiants des postes de consommation liés à la ventilation
    /// </summary>
    internal enum RT_Poste_Conso_Ventil
    {
        /// <summary>
        /// Values start at 1, so the default value 0 names no post. Keep the numbers fixed if they
        /// are stored.
        /// </summary>
        Aux_Ven_Repris = 1,
        Aux_Dist_Repris = 2,
        Aux_Ven_Souffle = 3,
        Aux_Dist_Souffle = 4,
    }
}
