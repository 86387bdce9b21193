using RE2020.Extensions;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS
{
    /// <summary>
    /// Holds COMETH_Data_Distribution_Groupe_ECS items; all storage behaviour comes from
    /// COMETH_Data_Base_Collection.
    /// </summary>
    public class COMETH_Data_Distribution_Groupe_ECS_Collection : COMETH_Data_Base_Collection<COMETH_Data_Distribution_Groupe_ECS>
    {
        public COMETH_Data_Distribution_Groupe_ECS_Collection() : base() { }

    }
}
