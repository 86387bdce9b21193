/*
 * Stores the input values shared by the hot and cold CTA distribution records, which derive from
 * this class and each add a name and a regulation object. Every member is a plain property over a
 * backing field, so nothing is checked or derived here. Values that are never set keep their
 * defaults: 0 for numbers and identifiers, and the zero value of RT_Type_2nd.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;

namespace COMETH.Data.Entree.Dis.Data_Distribution_CTA
{
    public class COMETH_Data_Distribution_CTA : COMETH_Data_Input_Base
    {
        public COMETH_Data_Distribution_CTA()
        {
            // The list is created here so a new record can be appended to at once. It becomes null
            // only if a caller assigns null through the setter.
            List_Id_Gr_Ven = new List<Tuple<int, int>>();
        }

        /// <summary>
        /// Holds pairs of integers with no ordering or uniqueness enforced, so duplicates are kept
        /// in the order they were added.
        /// </summary>
        public List<Tuple<int, int>> List_Id_Gr_Ven { get; set; }

        double m_Lvc;
        public double Lvc
        {
            get { return m_Lvc; }
            set { m_Lvc = value; }
        }

        double m_Lhvc;
        public double Lhvc
        {
            get { return m_Lhvc; }
            set { m_Lhvc = value; }
        }

        RT_Type_2nd m_Type_2nd;
        public RT_Type_2nd Type_2nd
        {
            get { return m_Type_2nd; }
            set { m_Type_2nd = value; }
        }

        double m_Pcirculateur;
        public double Pcirculateur
        {
            get { return m_Pcirculateur; }
            set { m_Pcirculateur = value; }
        }

        double m_Umoyen_Vc;
        public double Umoyen_Vc
        {
            get { return m_Umoyen_Vc; }
            set { m_Umoyen_Vc = value; }
        }

        double m_Umoyen_Hvc;
        public double Umoyen_Hvc
        {
            get { return m_Umoyen_Hvc; }
            set { m_Umoyen_Hvc = value; }
        }

        double m_Pcirc_Vc;
        public double Pcirc_Vc
        {
            get { return m_Pcirc_Vc; }
            set { m_Pcirc_Vc = value; }
        }

        /// <summary>
        /// Id_Et is a plain int with no range check. An unset value and an explicit 0 cannot be
        /// told apart.
        /// </summary>
        int m_Id_Et;
        public int Id_Et
        {
            get { return m_Id_Et; }
            set { m_Id_Et = value; }
        }
	}
}
