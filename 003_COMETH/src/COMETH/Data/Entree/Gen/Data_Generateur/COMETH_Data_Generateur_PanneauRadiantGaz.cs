using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_PanneauRadiantGaz : COMETH_Data_Generateur_Combustion
    {
    }
}
