namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS
{
    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Intergroupe_ECS;

    /// <summary>
    /// Collecion de COMETH_Data_Distribution_Intergroupe_ECS
    /// </summary>
    public class COMETH_Data_Distribution_Intergroupe_ECS_Collection : COMETH_Data_Base_Collection<ICOMETH_Data_Distribution_Intergroupe_ECS>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public COMETH_Data_Distribution_Intergroupe_ECS_Collection() : base()
        {
        }
    }
}
