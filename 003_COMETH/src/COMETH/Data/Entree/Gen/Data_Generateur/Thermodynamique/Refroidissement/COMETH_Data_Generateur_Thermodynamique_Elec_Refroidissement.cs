using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement
{
    /// <summary>
    /// Generateur Vapeur  Compression Electricite.
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement : COMETH_Data_Generateur_Thermodynamique_Elec_MonoPoste
    {
        public double Theta_Min_Av { get; set; }
        public double Theta_Max_Am { get; set; }

        /// <summary>
        /// Temperature minimale d'entrée d'eau de la PAC  (valeur de calcul associée à l'ICOMETH_Generateur)
        /// </summary>
        public override double Theta_min_av_IGen
        {
            // Returns Theta_Min_Av only when Type_Lim_T equals Avec_temperature_maximale_d_entree.
            // Any other value gives the fixed value 0.
            get { if (Type_Lim_T == E_Type_Lim_T.Avec_temperature_maximale_d_entree) return Theta_Min_Av; return 0; }
        }
    }
}
