/*
 * Describes group-level distribution inputs: a base record of identifiers and numeric values, and
 * hot and cold subclasses. Each subclass sets its own name, creates its own regulation object in
 * the constructor and adds IsConnectedToBoucheConduit with IdBoucheConduit. All members are plain
 * get/set properties with no validation. Unset numbers and identifiers stay 0, and enums keep
 * their zero value.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;

namespace COMETH.Data.Entree.Dis.Data_Distribution_Groupe
{
    /// <summary>
    /// Base for the group records. It creates no sub-object and holds only value fields, so its
    /// properties can be filled in any order.
    /// </summary>
    public class COMETH_Data_Distribution_Groupe : COMETH_Data_Input_Base
    {
		/// <summary>
		/// Id_Em, Id_Gr and Id_Et are plain ints with no range or uniqueness check. The default of
		/// 0 is also a possible explicit value, so an unset identifier cannot be told apart from
		/// one set to 0.
		/// </summary>
		int m_Id_Em;
        public int Id_Em
        {
            get { return m_Id_Em; }
            set { m_Id_Em = value; }
        }

		int m_Id_Gr;
        public int Id_Gr
        {
            get { return m_Id_Gr; }
            set { m_Id_Gr = value; }
        }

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

		int m_Id_Et;
        public int Id_Et
        {
            get { return m_Id_Et; }
            set { m_Id_Et = value; }
        }
	}

    /// <summary>
    /// The constructor replaces the inherited m_Name and creates the regulation object, so a new
    /// instance has a regulation object unless null is later assigned through the setter.
    /// </summary>
    public class COMETH_Data_Distribution_Groupe_Chaud : COMETH_Data_Distribution_Groupe, ICOMETH_Data_Distribution_Groupe_Chaud
    {
		COMETH_Data_Gestion_Regulation_Groupe_Chaud m_Gestion_Regulation_Chaud;
		/// <summary>
		/// These two fields are declared separately in the hot and cold subclasses rather than in
		/// the base, so code holding a base COMETH_Data_Distribution_Groupe reference cannot read
		/// them. The fields are independent, so IdBoucheConduit keeps its value when the flag is
		/// false.
		/// </summary>
		bool m_IsConnectedToBoucheConduit;
		int m_IdBoucheConduit;
		public COMETH_Data_Distribution_Groupe_Chaud()
		{
			m_Name = "distribution_groupe_chaud";
			m_Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud();
		}
		public COMETH_Data_Gestion_Regulation_Groupe_Chaud Gestion_Regulation_Chaud
        {
            get { return m_Gestion_Regulation_Chaud; }
            set { m_Gestion_Regulation_Chaud = value; }
        }

        public bool IsConnectedToBoucheConduit
        {
            get { return m_IsConnectedToBoucheConduit; }
            set { m_IsConnectedToBoucheConduit = value; }
        }

        public int IdBoucheConduit
        {
            get { return m_IdBoucheConduit; }
            set { m_IdBoucheConduit = value; }
        }
    }
    /// <summary>
    /// Built the same way as the hot subclass, with its own name and the cooling regulation type.
    /// </summary>
    public class COMETH_Data_Distribution_Groupe_Froid : COMETH_Data_Distribution_Groupe, ICOMETH_Distribution_Groupe_Froid
    {
        COMETH_Data_Gestion_Regulation_Groupe_Froid m_Gestion_Regulation_Froid;
        bool m_IsConnectedToBoucheConduit;
        int m_IdBoucheConduit;
        public COMETH_Data_Distribution_Groupe_Froid()
        {
            m_Name = "distribution_groupe_froid";
            m_Gestion_Regulation_Froid = new COMETH_Data_Gestion_Regulation_Groupe_Froid();
        }

        public bool IsConnectedToBoucheConduit
        {
            get { return m_IsConnectedToBoucheConduit; }
            set { m_IsConnectedToBoucheConduit = value; }
        }

        public int IdBoucheConduit
        {
            get { return m_IdBoucheConduit; }
            set { m_IdBoucheConduit = value; }
        }

        public COMETH_Data_Gestion_Regulation_Groupe_Froid Gestion_Regulation_Froid
        {
            get { return m_Gestion_Regulation_Froid; }
            set { m_Gestion_Regulation_Froid = value; }
        }
        /// <summary>
        /// This subclass also exposes the regulation object through an engine interface. The getter
        /// returns the same instance as Gestion_Regulation_Froid, so replacing that object changes
        /// this result too.
        /// </summary>
        public ICOMETH_Gestion_Regulation_Groupe_Froid IGestion_Regulation_Froid
        {
            get { return m_Gestion_Regulation_Froid; }
            
        }
    }
}
