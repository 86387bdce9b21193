namespace COMETH.Data.Entree.Eex.Data_Meteo
{
    using COMETH.Moteur.Eex.Meteo;

    /// <summary>
    /// Orientation du bâti
    /// </summary>
    public class COMETH_Data_Bati_Ori : COMETH_Data_Input_Base, ICOMETH_Bati_Ori
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Data_Bati_Ori()
            : base()
        {
            // Alpha and Beta are not allocated here and stay null until they are assigned.
            this.m_Name = "bati_ori";
        }

        /// <summary>
        /// Angle beta1 (0 à 90°) avant rotation (horizontal)
        /// </summary>
        public double[] Alpha { get; set; }

        /// <summary>
        /// Angle beta2 (0 à 90°) avant rotation (vertical)
        /// </summary>
        public double[] Beta { get; set; }
    }
}
