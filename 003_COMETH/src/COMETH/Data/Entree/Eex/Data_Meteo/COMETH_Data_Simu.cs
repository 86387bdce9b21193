namespace COMETH.Data.Entree.Eex.Data_Meteo
{
    using COMETH.Moteur.Eex.Meteo;
    using RE2020.Extensions.Enums;

    /// <summary>
    /// COMETH_Data_Simu
    /// </summary>
    public class COMETH_Data_Simu : COMETH_Data_Input_Base, ICOMETH_Simu
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Simu()
            : base()
        {
            // Mode is left unset and holds the enum's zero value until it is assigned.
            this.m_Name = "climat";
        }

        /// <summary>
        /// Mode de calcul gros composant ou horaire
        /// </summary>
        public E_Mode_de_calcul Mode { get; set; }
    }
}
