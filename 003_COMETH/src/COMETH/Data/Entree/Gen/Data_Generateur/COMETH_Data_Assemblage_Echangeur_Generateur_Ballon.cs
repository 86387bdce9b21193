using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Production_Stockage;
using System;
using System.Xml.Schema;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    /// <summary>
    /// Données des caractéristiques de l'assemblage du ballon, de son raccord echangeur et de sa sortie génerateur
    /// </summary>
    public class COMETH_Data_Assemblage_Echangeur_Generateur_Ballon : COMETH_Data_Input_Base, ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon
    {

        #region "Private variables"

        /// <summary>
        /// Generator-to-tank connection type, read and written only through
        /// Type_Raccordement_Generateur_Ballon.
        /// </summary>
        private RT_Raccordement_Generateur_Ballon m_Type_Raccordement_Generateur_Ballon;


        /// <summary>
        /// Shared by Generateur_ECS and IGenerateur_ECS. It stays null until one of them is
        /// assigned, because the constructor does not create it.
        /// </summary>
        private ICOMETH_Data_Generateur m_Generateur_ECS;



        /// <summary>
        /// Created in the constructor, so it is non-null on a fresh object unless a caller later
        /// sets it to null.
        /// </summary>
        private COMETH_Data_Echangeur_Ballon m_Echangeur_Ballon;



        #endregion "Private variables"

        #region "Public managed properties"
        public double m_theta { get; set; }
        /// <summary>
        /// Type de raccordement générateur/ballon
        /// </summary>
        public RT_Raccordement_Generateur_Ballon Type_Raccordement_Generateur_Ballon
        {
            get { return this.m_Type_Raccordement_Generateur_Ballon; }
            set { this.m_Type_Raccordement_Generateur_Ballon = value; }
        }

        /// <summary>
        /// Objet Generateur ECS
        /// </summary>
        public ICOMETH_Data_Generateur Generateur_ECS
        {
            get { return m_Generateur_ECS; }
            set { m_Generateur_ECS = value; }
        }


        /// <summary>
        /// Objet Echangeur ballon
        /// </summary>
        public COMETH_Data_Echangeur_Ballon Echangeur_Ballon
        {
            get { return m_Echangeur_Ballon; }
            set { m_Echangeur_Ballon = value; }
        }
        #endregion "Public managed properties"




        #region "Public unmanaged properties"


        /// <summary>
        /// Objet Echangeur ballon non manageable
        /// </summary>
        public COMETH_Data_Echangeur_Ballon IEchangeur_Ballon
        {
            // Read-only view of the same instance as Echangeur_Ballon, so changes made through
            // either are seen by both.
            get { return m_Echangeur_Ballon; }
        }

        /// <summary>
        /// Objet Generateur Eau Chaude Sanitaire non manageable
        /// </summary>
        public ICOMETH_Data_Generateur IGenerateur_ECS
        {
            get { return m_Generateur_ECS; }
            // This setter writes the same field as Generateur_ECS, so assigning through either
            // replaces the generator for both.
            set { m_Generateur_ECS = value; }
        }
        #endregion "Public unmanaged properties"


        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>			
        public COMETH_Data_Assemblage_Echangeur_Generateur_Ballon()
        {
            // Only the exchanger is created here; Generateur_ECS still has to be supplied by the
            // caller.
            m_Echangeur_Ballon = new COMETH_Data_Echangeur_Ballon();
        }

        #endregion "Constructor"




        #region "Public methods"




        public XmlSchema GetSchema()
        {
            // Returns null, so no XML schema is supplied for this object.
            return null;
        }


        #endregion "Public methods"
    }

}
