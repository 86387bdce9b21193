namespace COMETH.Data.Entree.Sto.Data_Echangeur_Ballon
{
    public class COMETH_Data_Echangeur_Ballon : COMETH_Data_Input_Base
    {
        /// <summary>
        /// Nothing is assigned here, so m_Name is not set by this class. Both values start at 0.
        /// </summary>
        public COMETH_Data_Echangeur_Ballon() {}

        /// <summary> UAech_eff </summary>/
        public double Eech_sto { get; set; }

        /// <summary>
        /// UA_hx_Vtot pour le calcul de l'Eech_sto
        /// Ratio de l'UA totale divisé pat le volume total du sto. en W/L
        /// </summary>/
        public double UA_hx_Vtot { get; set; }
    }
}
