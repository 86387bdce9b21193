/*
 * AbsoGaz ECS generator data: adds Theta_Max_Av and Theta_Min_Am to the mono-poste base,
 * overriding neither calculation limit.
 */
namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz
{
    /// <summary>
    /// ECS AbsoGaz
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs : COMETH_Data_Generateur_Thermodynamique_AbsoGaz_MonoPoste
    {
        public double Theta_Max_Av { get; set; }
        public double Theta_Min_Am { get; set; }

    }
}
