/*
 * Holds the input data of one generation block for the engine. The constructor creates a
 * regulation-management data object, which is shared through a writable property and through a
 * read-only view typed as the engine interface. The block also carries an optional direct
 * cooling-distribution link. The collection class below groups several such blocks in a typed
 * collection.
 */
using COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Production_Stockage;


namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generation : COMETH_Data_Input_Base, Moteur.Gen.Generateur.ICOMETH_Generation
    {
        #region "Private variables"
        private COMETH_Data_Gestion_Regulation_Generation m_Gestion_Regulation_Generation;

        #endregion "Private variables"

        #region Public properties

        public COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation.COMETH_Data_Gestion_Regulation_Generation Gestion_Regulation_Generation
        {
            get { return m_Gestion_Regulation_Generation; }
            set { m_Gestion_Regulation_Generation = value; }
        }

        /// <summary>
        /// Returns the same instance as Gestion_Regulation_Generation, typed as the engine
        /// interface, so assigning that property also changes what this returns.
        /// </summary>
        public Moteur.Gen.Gestion_Regulation_Generation.ICOMETH_Gestion_Regulation_Generation IGestion_Regulation_Generation
        {
            get { return m_Gestion_Regulation_Generation; }
        }
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public ICOMETH_Data_Distribution_Rafraichissement_Direct Dist_Raf_Direct { get; set; }

        #endregion Public properties

        #region Public methods
        public COMETH_Data_Generation()
        {
            m_Gestion_Regulation_Generation = new COMETH_Data_Gestion_Regulation_Generation();
            this.m_Name = "generation";
        }

       
        #endregion Public methods

    }

    /// <summary>
    /// Collection des données pour la génération type base
    /// </summary>
    public class COMETH_Data_Generation_Collection : COMETH_Data_Base_Collection<COMETH_Data_Generation>
    {
        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>			
        public COMETH_Data_Generation_Collection() { }

        #endregion "Constructor"
    }

}
