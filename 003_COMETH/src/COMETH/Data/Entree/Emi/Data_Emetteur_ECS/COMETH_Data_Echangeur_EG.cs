using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Emi.Data_Emetteur_ECS
{
    /// <summary>
    /// Grey-water exchanger input. Id_Gen refers to the DHW generator by number, not by object
    /// reference, so nothing here checks that the generator exists.
    /// </summary>
    public class COMETH_Data_Echangeur_EG : COMETH_Data_Input_Base
    {

        public E_Statut_Efficacite_Recuperateur Statut_Efficacite_Recuperateur { get; set; }

        public double Efficacite_Echangeur_fixe { get; set; }

        public double Ctrans { get; set; }

        /// <summary> 
        /// Id du générateur ECS qui récupère les EG
        /// </summary> 
        public int Id_Gen { get; set; }
    }
}
