/*
 * Heating group regulation settings, created by COMETH_Data_Distribution_Groupe_Chaud's
 * constructor. They extend the group regulation base with an RT_Gest_2nd_Ch choice and two
 * temperatures, the same three members the heating CTA regulation adds, but without that class's
 * three int fields.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe.Data_Gestion_Regulation_Groupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;

namespace COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe
{
    public class COMETH_Data_Gestion_Regulation_Groupe_Chaud : COMETH_Data_Gestion_Regulation_Groupe, ICOMETH_Gestion_Regulation_Groupe_Chaud, ICOMETH_Gestion_Regulation_Groupe
    {
        RT_Gest_2nd_Ch m_Gest_2nd_Ch;
        public RT_Gest_2nd_Ch Gest_2nd_Ch
        {
            get { return m_Gest_2nd_Ch; }
            set { m_Gest_2nd_Ch = value; }
        }

        double m_Theta_Ext_Reg_Sup;
        public double Theta_Ext_Reg_Sup
        {
            get { return m_Theta_Ext_Reg_Sup; }
            set { m_Theta_Ext_Reg_Sup = value; }
        }

        double m_Theta_Dep_2nd_Ch_Min;
        public double Theta_Dep_2nd_Ch_Min
        {
            get { return m_Theta_Dep_2nd_Ch_Min; }
            set { m_Theta_Dep_2nd_Ch_Min = value; }
        }

    }
}
