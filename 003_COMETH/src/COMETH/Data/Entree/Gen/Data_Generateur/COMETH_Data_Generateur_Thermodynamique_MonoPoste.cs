/*
 * Thermodynamic generator record that keeps its Amont source, fluid, temperature list and
 * Id_Groupe as auto-properties; the matrix generator record builds on it.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Thermodynamique_MonoPoste : COMETH_Data_Generateur, IData_Generateur_Thermodynamique, IRT_Data_Generateur
    {
        #region Interfaces Properties

        /// <summary>
        /// Hides the base property of the same name, so the value seen depends on the static type
        /// of the reference; XmlSerializer skips it.
        /// </summary>
        [XmlIgnore]
        public int Id_Parent_Production_Stockage { get; set; }

        public int Id_Source_Amont { get; set; }

        public RT_Id_Fl_Amont Id_Fl_Amont { get; set; }

        /// <summary>
        /// Nb_Temp_Amont is not tied to the length of Val_Temp_Amont, which stays null until
        /// assigned.
        /// </summary>
        public int Nb_Temp_Amont { get; set; }

        public double[] Val_Temp_Amont { get; set; }
        public int Id_Groupe { get; set; }

        #endregion //Interfaces Properties
    }
}
