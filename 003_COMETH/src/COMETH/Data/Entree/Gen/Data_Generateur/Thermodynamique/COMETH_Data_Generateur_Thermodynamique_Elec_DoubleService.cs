/*
 * Combines an electric heating generator and an electric ECS generator into one double-service
 * generator. The constructor creates both children and sets the operating type to the
 * heating-plus-ECS value and the energy to electricity. Each child is reachable through a writable
 * property and a read-only I-prefixed property, both of which return the same field, so assigning
 * a new child is visible through both. Only the maximum inlet limit is overridden here, and it is
 * taken from the heating child.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs;
using RE2020.Extensions;


namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique
{
    public class COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService : COMETH_Data_Generateur_Thermodynamique_DoubleService
    {
        #region "Private variables"

        private COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Data_Generateur_Thermodynamique_Elec_ECS m_Generateur_Thermo_Ecs;

        #endregion "Private variables"

        #region "Public unmanaged properties"

        /// <summary>
        /// Générateur Thermo Chauffage unmanaged
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage IGenerateur_Thermo_Chauffage
        {
            get { return this.m_Generateur_Thermo_Chauffage; }
        }

        /// <summary>
        /// Générateur Thermo Ecs unmanaged
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Elec_ECS IGenerateur_Thermo_Ecs
        {
            get { return this.m_Generateur_Thermo_Ecs; }
        }

        #endregion

        #region Public Managed Properties

        /// <summary>
        /// Données Générateur Thermo ECS 
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Elec_ECS Generateur_Thermo_Ecs
        {
            get { return m_Generateur_Thermo_Ecs; }
            set { m_Generateur_Thermo_Ecs = value; }
        }

        /// <summary>
        /// Données Générateur Thermo Chauffage
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage Generateur_Thermo_Chauffage
        {
            get { return m_Generateur_Thermo_Chauffage; }
            set { m_Generateur_Thermo_Chauffage = value; }
        }

        /// <summary>
        /// Temperature maximale d'entrée d'eau de la PAC (valeur de calcul associée à l'ICOMETH_Generateur)
        /// </summary>
        public override double Theta_max_av_IGen
        {
            // Forwards to the heating child. If its Type_Lim_T is
            // Avec_temperature_maximale_d_entree and its Theta_Max_Av is 45, this gives 45;
            // otherwise it gives 100. The heating child must be non-null when this is read.
            get { return m_Generateur_Thermo_Chauffage.Theta_max_av_IGen; }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>			
        public COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService()
        {
            // Creating both children here keeps the override usable straight after construction.
            this.m_Generateur_Thermo_Chauffage = new COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage();
            this.m_Generateur_Thermo_Ecs = new COMETH_Data_Generateur_Thermodynamique_Elec_ECS();
            Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Generateur_Thermodynamique_Elec_Chauffage_plus_ECS;
            // Electricity is what tells this class apart from the AbsoGaz double service, which
            // builds the same pair with gas.
            this.Id_En_Gen = E_Id_En_Gen.Electricite;
        }

        #endregion

    }
}
