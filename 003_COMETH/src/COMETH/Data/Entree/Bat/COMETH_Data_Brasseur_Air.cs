using COMETH.Data.Entree.Bat;
using COMETH.Moteur.Bat;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Bat
{
    /// <summary>
    /// Classe COMETH_Data_Brasseur_Air
    /// </summary>
	public class COMETH_Data_Brasseur_Air : COMETH_Data_Input_Base, ICOMETH_Brasseur_Air
	{
        /// <summary>
        /// Nombre de brasseurs d'air
        /// </summary>
        public int Nb { get; set; }

        /// <summary>
        /// Rapport entre la somme des surfaces horizontales brassées et la surface totale des locaux clos (RT2012)
        /// </summary>
        public double Rat_surf { get; set; }

        /// <summary>
        /// Rapport entre la somme des surfaces horizontales brassées et la surface totale des locaux clos
        /// </summary>
        public double Rat_Us { get; set; }

        /// <summary>
        /// Enum property with no initial value here, so it holds the enum's zero value until
        /// assigned.
        /// </summary>
        public E_Jour_Nuit Us { get; set; }

        /// <summary>
        /// Mode de gestion des brasseurs d'air
        /// Un brasseur peut être soit activé soit désactivé
        /// </summary>
        public E_Mode_gestion_brasseur Mode_gestion_brasseur { get; set; }

        /// <summary>
        /// The three DTheta_op values are independent doubles. Nothing here orders them or limits
        /// their range, and each is 0.0 until assigned.
        /// </summary>
        public double DTheta_op1 { get; set; }

        public double DTheta_op2 { get; set; }

        public double DTheta_op3 { get; set; }

        /// <summary>
        /// Also 0.0 by default, so an unset value cannot be told apart from an explicit zero.
        /// </summary>
        public double Theta_op_dec_auto { get; set; }

        /// <summary>
        /// Débit de ventilation où le brasseur est utilisé comme moyen de ventilation
        /// </summary>
        public double Qv_air_int { get; set; }

        /// <summary>
        /// Débit de ventilation maximum avec le brasseur comme moyen de ventilation
        /// </summary>
        public double Qv_air_max { get; set; }

        /// <summary>
        /// Puissance électrique où le brasseur est utilisé comme moyen de ventilation
        /// </summary>
        public double P_elec_int { get; set; }

        /// <summary>
        /// Puissance électrique maximum du brasseur lorsqu'il est utilisé comme moyen de ventilation
        /// </summary>
        public double P_elec_max { get; set; }

        /// <summary>
        /// Vrai si applicable, faux sinon
        /// </summary>
        public bool Is_activable { get; set; }
    }
}
