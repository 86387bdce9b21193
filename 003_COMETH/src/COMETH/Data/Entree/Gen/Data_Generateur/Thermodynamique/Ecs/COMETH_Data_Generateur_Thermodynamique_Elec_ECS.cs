/*
 * Electric ECS generator data: adds Theta_Max_Av and Theta_Min_Am to the mono-poste base,
 * overriding neither calculation limit.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs
{
    /// <summary>
    /// Generateur Thermo Electricite ECS .
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Elec_ECS : COMETH_Data_Generateur_Thermodynamique_Elec_MonoPoste    
    {

        public double Theta_Max_Av { get; set; }
        public double Theta_Min_Am { get; set; }

    }
}
