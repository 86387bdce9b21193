/*
 * Holds the input values of one photovoltaic element behind the engine interface
 * ICOMETH_Photovoltaique_NORT, along with a collection type that groups several of them. Neither
 * class has an access modifier, so both are internal to this assembly.
 */
namespace COMETH.Data.Entree.Pv.Data_Photovoltaique_NORT
{
    //Definition Collection
    class COMETH_Data_Photovoltaique_Collection_NORT : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Photovoltaique_NORT>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Photovoltaique_Collection_NORT()
            : base()
        {
        }
        #endregion
    }

    class COMETH_Data_Photovoltaique_NORT : COMETH_Data_Input_Base, Moteur.Pv.Photovoltaique_NORT.ICOMETH_Photovoltaique_NORT
    {
        public COMETH_Data_Photovoltaique_NORT()
        {
            // Only the name is set here; every numeric property keeps its default zero until a
            // caller assigns it.
            m_Name = "Photovoltaique"; 
        }

        public int annee { get; set; }
        public double Spv { get; set; }

        public double Qpv { get; set; }

        public double nu_conv { get; set; }
        public double nu_ombr { get; set; }
        public double nu_ond { get; set; }
        public double nu_int { get; set; }

        public double nu_cabl { get; set; }

        public int Id_Ori { get; set; }

        public double NOCT { get; set; }

        public double Ct { get; set; }
    }
}
