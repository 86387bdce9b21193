/*
 * Same layout as the double-service record: an Amont source id and fluid in protected fields, plus
 * the thermodynamic and IRT generator interfaces.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Thermodynamique_TripleService : COMETH_Data_Generateur, IData_Generateur_Thermodynamique, IRT_Data_Generateur
    {
        /// <summary>
        /// Hides the inherited property, so base-typed and derived-typed references hold two
        /// separate values; XmlSerializer writes neither.
        /// </summary>
        [XmlIgnore]
        public int Id_Parent_Production_Stockage { get; set; }

        protected int m_Id_Source_Amont;

        protected RT_Id_Fl_Amont m_Id_Fl_Amont;

        public int Id_Source_Amont
        {
            get { return m_Id_Source_Amont;  }
            set { m_Id_Source_Amont = value; }
        }

        public RT_Id_Fl_Amont Id_Fl_Amont
        {
            get { return m_Id_Fl_Amont; }
            set { m_Id_Fl_Amont = value; }
        }

        public COMETH_Data_Generateur_Thermodynamique_TripleService()
        {
        }
    }
}
