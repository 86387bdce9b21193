/*
 * Holds the regulation settings of an intergroup distribution as three enum choices over backing
 * fields. Type_Prim and Gest_Circ_Prim reuse the enum types RT_Type_2nd and RT_Gest_Circ_2nd, so
 * their values come from the same sets as the group and CTA settings.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe.Data_Gestion_Regulation_Intergroupe
{
    public class COMETH_Data_Gestion_Regulation_Intergroupe : COMETH_Data_Input_Base
    {
		RT_Type_2nd m_Type_Prim;
        public RT_Type_2nd Type_Prim
        {
            get { return m_Type_Prim; }
            set { m_Type_Prim = value; }
        }

		E_Fonction_Prim m_Fonction_Prim;
        public E_Fonction_Prim Fonction_Prim
        {
            get { return m_Fonction_Prim; }
            set { m_Fonction_Prim = value; }
        }

		RT_Gest_Circ_2nd m_Gest_Circ_Prim;
        public RT_Gest_Circ_2nd Gest_Circ_Prim
        {
            get { return m_Gest_Circ_Prim; }
            set { m_Gest_Circ_Prim = value; }
        }
	}
}
