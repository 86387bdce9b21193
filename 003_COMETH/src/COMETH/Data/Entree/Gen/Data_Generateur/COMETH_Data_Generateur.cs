/*
 * Base input record that every generator class here derives from, holding settable values and no
 * logic. It implements the Chauffage, ECS and Refroidissement service interfaces, so one instance
 * can serve all three, while subclasses only add fields or set m_Name.
 */
using System.Xml.Serialization ;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur : COMETH_Data_Input_Base, IData_Service_Chauffage, ICOMETH_Data_Generateur, IData_Service_ECS, IData_Service_Refroidissement
    {
        /// <summary>
        /// XmlSerializer skips this value, so after an XML round trip it holds 0 and has to be set
        /// again.
        /// </summary>
        [XmlIgnore]
        public int Id_Parent_Production_Stockage { get; set; }

        public E_Id_En_Gen Id_En_Gen { get ; set; }
        
        public E_Id_Fluide Id_Fl_Aval { get ; set ; }

        /// <summary>
        /// Nothing here ties Nb_Temp_Aval to the length of Val_Temp_Aval, and the array stays null
        /// until assigned.
        /// </summary>
        public int Nb_Temp_Aval { get ; set; }

        public double[] Val_Temp_Aval { get ; set; }
        public string Nom_Gen { get; set; }

        public E_Generateur Id_type { get; set; }

        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; set; }

        public double Pn_Gen { get; set; }

        public int Rdim { get; set; }

        public int Idpriorite_Ch { get; set; }

        public int Idpriorite_Fr { get; set; }

        public int Idpriorite_Ecs { get; set; }

        public double Ret_Gnr { get ; set; }

        public virtual double Theta_max_av_IGen { get; set; }

        public virtual double Theta_min_av_IGen { get; set; }
    }
}
