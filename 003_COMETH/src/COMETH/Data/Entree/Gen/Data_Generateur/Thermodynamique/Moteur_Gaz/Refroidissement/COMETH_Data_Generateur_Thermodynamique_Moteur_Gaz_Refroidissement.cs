using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement
{
    /// <summary>
    /// Cooling part of the gas engine without DHW. The bound rule below matches the DHW variant.
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement : COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_MonoPoste
    {

        #region Variables Paramétrables
        /// <summary> 
        /// Borne maximale de la température en mode Refroidissement
        /// </summary> 
        public double Theta_Max_Am { get; set; }

        /// <summary> 
        /// Borne minimale de la température en mode Refroidissement
        /// </summary> 
        public double Theta_Min_Av { get; set; }

        /// <summary>  
        /// true=> Theta_min_av_IGen est défini en fonction des battmimum des battv
        /// false=> Theta_min_av_IGen est déterminé par la borne imposée par l'exploitant Theta_Min_Av
        /// </summary>
        public override double Theta_min_av_IGen
        {
            get
            {
                // Type_Lim_T at its zero value gives 0. Otherwise Theta_Min_Av is returned, so 6
                // gives 6.
                if (Type_Lim_T != default(E_Type_Lim_T))
                    return Theta_Min_Av;
                else return 0;
            }
        }
        #endregion

        /// <summary> 
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement()
        {
        }
    }
}
