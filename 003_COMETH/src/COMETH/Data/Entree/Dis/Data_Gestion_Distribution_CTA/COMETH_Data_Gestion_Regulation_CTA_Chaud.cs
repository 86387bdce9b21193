/*
 * Heating CTA regulation settings, created by the heating CTA distribution record's constructor.
 * They add to the CTA base an RT_Gest_2nd_Ch choice, two temperature doubles and three ints named
 * as flags. All of these are stored as set, with no checks.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;

namespace COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA
{
    public class COMETH_Data_Gestion_Regulation_CTA_Chaud : COMETH_Data_Gestion_Regulation_CTA, ICOMETH_Gestion_Regulation_CTA_Chaud
    {
        RT_Gest_2nd_Ch m_Gest_2nd_Ch;
        public RT_Gest_2nd_Ch Gest_2nd_Ch
        {
            get { return m_Gest_2nd_Ch; }
            set { m_Gest_2nd_Ch = value; }
        }

        /// <summary>
        /// Theta_Ext_Reg_Sup and Theta_Dep_2nd_Ch_Min have no range check. They are not compared
        /// with the base's Theta_Dep_Dim or Theta_Ret_Dim.
        /// </summary>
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

        /// <summary>
        /// Is_Antigel, Is_ChaudHR and Is_Prechaud are ints rather than bools, so values other than
        /// 0 and 1 are stored as given. The explicit initialisers match the int default, so each
        /// starts at 0.
        /// </summary>
        int m_Is_Antigel = 0;

        public int Is_Antigel
        {
            get
            {
                return m_Is_Antigel;
            }

            set
            {
                m_Is_Antigel = value;
            }
        }

        int m_Is_ChaudHR = 0;
        public int Is_ChaudHR
        {
            get
            {
                return m_Is_ChaudHR;
            }

            set
            {
                m_Is_ChaudHR = value;
            }
        }

        int m_Is_Prechaud = 0;
        public int Is_Prechaud
        {
            get
            {
                return m_Is_Prechaud;
            }

            set
            {
                m_Is_Prechaud = value;
            }
        }
    }
}
