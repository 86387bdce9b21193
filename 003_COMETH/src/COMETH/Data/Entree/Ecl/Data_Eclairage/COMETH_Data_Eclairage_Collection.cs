namespace COMETH.Data.Entree.Ecl.Data_Eclairage
{
    using RE2020.Extensions;
  
    /// <summary>
    /// Eclairage data collection
    /// </summary>
    public class COMETH_Data_Eclairage_Collection : COMETH_Data_Base_Collection<COMETH_Data_Eclairage>
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public COMETH_Data_Eclairage_Collection() : base()
        {
        }
       
    }
}
