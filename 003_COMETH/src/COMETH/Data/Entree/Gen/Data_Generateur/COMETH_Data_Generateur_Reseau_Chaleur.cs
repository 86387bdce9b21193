/*
 * Generator record that adds three scalars, B_ss, D_ss and Theta_prs, to the base generator, with
 * no constructor or logic.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Reseau_Chaleur : COMETH_Data_Generateur
    {
        public double B_ss { get ; set ; }

        public double D_ss { get ; set ; }

        public double Theta_prs { get ; set ; }
    }
}
