/*
 * Holds the base regulation settings for a CTA distribution, which the hot and cold CTA regulation
 * classes extend. It mirrors the group regulation base member for member, except that
 * Mode_Reg_Debit uses RT_Mode_Reg_Debit_CTA. Unlike the group base, it implements no interface
 * itself, and the subclasses add the engine interfaces. No value is validated or derived.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA
{
    public class COMETH_Data_Gestion_Regulation_CTA : COMETH_Data_Input_Base
    {
        RT_Type_2nd m_Type_2nd;
        public RT_Type_2nd Type_2nd
        {
            get { return m_Type_2nd; }
            set { m_Type_2nd = value; }
        }

        RT_Gest_Circ_2nd m_Gest_Circ_2nd;
        public RT_Gest_Circ_2nd Gest_Circ_2nd
        {
            get { return m_Gest_Circ_2nd; }
            set { m_Gest_Circ_2nd = value; }
        }

        /// <summary>
        /// This is a different enum type from the group regulation's Mode_Reg_Debit despite the
        /// same property name. A value cannot be assigned from one to the other without a cast.
        /// </summary>
        RT_Mode_Reg_Debit_CTA m_Mode_Reg_Debit;
        public RT_Mode_Reg_Debit_CTA Mode_Reg_Debit
        {
            get { return m_Mode_Reg_Debit; }
            set { m_Mode_Reg_Debit = value; }
        }

        double m_Q2nd_Resid;
        public double Q2nd_Resid
        {
            get { return m_Q2nd_Resid; }
            set { m_Q2nd_Resid = value; }
        }

        double m_Qnom;
        public double Qnom
        {
            get { return m_Qnom; }
            set { m_Qnom = value; }
        }

        double m_Delta_Theta_Em_Dim;
        public double Delta_Theta_Em_Dim
        {
            get { return m_Delta_Theta_Em_Dim; }
            set { m_Delta_Theta_Em_Dim = value; }
        }

        double m_Theta_Dep_Dim;
        public double Theta_Dep_Dim
        {
            get { return m_Theta_Dep_Dim; }
            set { m_Theta_Dep_Dim = value; }
        }

        double m_Theta_Ret_Dim;
        public double Theta_Ret_Dim
        {
            get { return m_Theta_Ret_Dim; }
            set { m_Theta_Ret_Dim = value; }
        }
	}
}
