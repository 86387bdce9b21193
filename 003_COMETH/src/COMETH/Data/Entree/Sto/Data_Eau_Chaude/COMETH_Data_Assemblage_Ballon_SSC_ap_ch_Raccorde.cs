/*
 * Variant named Assemblage_Ballon_SSC_ap_ch_Raccorde. It exposes the inherited assembly field
 * read-only through IAssemblage_Ballon, and that field is null until the base setter runs.
 */
using COMETH.Data.Entree.Gen.Data_Production_Stockage.Data_Assemblage_Ballon;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    public class COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde : COMETH_Data_Assemblage_Ballon_Generateur
    {


        public COMETH_Data_Assemblage_Ballon IAssemblage_Ballon => m_Assemblage_Ballon;


        public COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde()
        {
            m_Name = "Assemblage_Ballon_SSC_ap_ch_Raccorde";
        }

    }
}
