using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz
{
    /// <summary>
    /// Chauffage AbsoGaz
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage : COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste
    {

        public double Theta_Max_Av { get; set; }
        public double Theta_Min_Am { get; set; }
        /// <summary>
        /// Temperature maximale d'entrée d'eau de la PAC  (valeur de calcul associée à l'ICOMETH_Generateur)
        /// </summary>
        public override double Theta_max_av_IGen
        {
            // Returns Theta_Max_Av only when the maximum inlet temperature limit is selected. Any
            // other limit type gives the fixed value 100.
            get { if (Type_Lim_T == E_Type_Lim_T.Avec_temperature_maximale_d_entree) return Theta_Max_Av; return 100; }
        }
    }
}
