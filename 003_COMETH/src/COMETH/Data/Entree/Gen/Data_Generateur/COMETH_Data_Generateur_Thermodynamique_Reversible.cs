/*
 * Generator record that only adds Id_Groupe; unlike the MonoPoste record, it implements no
 * thermodynamic interface.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Thermodynamique_Reversible : COMETH_Data_Generateur
    {
        #region Interfaces Properties

        public int Id_Groupe { get; set; }

        #endregion //Interfaces Properties
    }
}
