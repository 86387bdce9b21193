/*
 * Generator record derived directly from the base generator that adds Eta_H_sys_N, Pauxvent and
 * the same RT_TypesCombustiblesBois choice found on the combustion record; its empty constructor
 * sets no m_Name.
 */
#region Import

using System.Xml.Serialization;
using RE2020.Extensions;
using RE2020.Extensions.Enums ;
#endregion //Import

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Poele_Insert : COMETH_Data_Generateur
    {

        public COMETH_Data_Generateur_Poele_Insert()
        {

        }

        public double Eta_H_sys_N { get; set; }

        public double Pauxvent { get; set; }

        public RT_TypesCombustiblesBois TypeCombustibleBois { get; set; }
    }
}
