/*
 * Combines an electric heating generator and an electric cooling generator into one reversible
 * generator. The constructor creates both children and sets the operating type to
 * heating-plus-cooling and the energy to electricity. The maximum inlet limit is forwarded to the
 * heating child and the minimum inlet limit to the cooling child, so each bound follows that
 * child's own Type_Lim_T. Writable and read-only properties return the same field for each child.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique
{
    public class COMETH_Data_Generateur_Thermodynamique_Elec_Reversible : COMETH_Data_Generateur_Thermodynamique_Reversible
    {
        #region "Private variables"

        private COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement m_Generateur_Thermo_Refroidissement;

        #endregion "Private variables"

        #region "Public unmanaged properties"

        public COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage IGenerateur_Thermo_Chauffage
        {
            get { return this.m_Generateur_Thermo_Chauffage; }
        }
        public COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement IGenerateur_Thermo_Refroidissement
        {
            get { return this.m_Generateur_Thermo_Refroidissement; }
        }
        #endregion

        #region Public Managed Properties

        public COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement Generateur_Thermo_Refroidissement
        {
            get { return m_Generateur_Thermo_Refroidissement; }
            set { m_Generateur_Thermo_Refroidissement = value; }
        }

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
            // Example: if the heating child has Type_Lim_T set to
            // Avec_temperature_maximale_d_entree and Theta_Max_Av set to 50, this is 50; otherwise
            // it is 100.
            get { return m_Generateur_Thermo_Chauffage.Theta_max_av_IGen; }
        }
        /// <summary>
        /// Temperature minimale d'entrée d'eau de la PAC (valeur de calcul associée à l'ICOMETH_Generateur)
        /// </summary>
        public override double Theta_min_av_IGen
        {
            // Example: if the cooling child has Type_Lim_T set to
            // Avec_temperature_maximale_d_entree and Theta_Min_Av set to 7, this is 7; otherwise
            // it is 0. The cooling child must be non-null.
            get { return m_Generateur_Thermo_Refroidissement.Theta_min_av_IGen; }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>			
        public COMETH_Data_Generateur_Thermodynamique_Elec_Reversible()
        {
            // Both children are created here so that both overrides can be read right after
            // construction.
            this.m_Generateur_Thermo_Chauffage = new COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage();
            this.m_Generateur_Thermo_Refroidissement = new COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement();
            this.Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Generateur_Thermodynamique_Elec_Chauffage_plus_Rafraichissement;
            this.Id_En_Gen = E_Id_En_Gen.Electricite;
        }

        #endregion
    }
}
