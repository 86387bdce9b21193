/*
 * Combustion generator record that adds the a and Theta_mes values at the nom and int points and
 * gives itself its own m_Name.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_ChaudiereFioul : COMETH_Data_Generateur_Combustion
    {
        public double a_nom { get; set; }
        public double Theta_mes_nom { get; set; }
        public double a_int { get; set; }
        public double Theta_mes_int { get; set; }

        public COMETH_Data_Generateur_ChaudiereFioul()
        {
            // Runs after the combustion base constructor, so this value replaces
            // "generateur_a_combustion".
            m_Name = "generateur_chaudierefioul";
        }
    }
}
