/*
 * Generator record with no extra fields; its constructor only sets m_Name to "generateur".
 */
namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Electrique : COMETH_Data_Generateur
    {
        public COMETH_Data_Generateur_Electrique()
        {
            m_Name = "generateur";
        }
    }
}
