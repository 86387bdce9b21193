/*
 * Assembles a reversible gas-engine heat pump without hot-water production from a heating part and
 * a cooling part created in the constructor. The upper temperature bound comes from the heating
 * part, which returns its Theta_Max_Av when Type_Lim_T differs from the enum default and 99
 * otherwise. The lower bound comes from the cooling part, which returns Theta_Min_Av or 0 by the
 * same test.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz
{
    public class COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible : COMETH_Data_Generateur_Thermodynamique_Reversible
    {
        #region Variables Internes
        COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage m_Generateur_Thermo_MG_Chauffage;
        COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement m_Generateur_Thermo_MG_Refroidissement;
        #endregion

        #region Properties
        /// <summary>
        /// These getters return the same objects as the read/write properties below; only the
        /// latter can be reassigned, for example by XmlSerializer.
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage IGenerateur_Thermo_MG_Chauffage { get { return m_Generateur_Thermo_MG_Chauffage; } }
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement IGenerateur_Thermo_MG_Refroidissement { get { return m_Generateur_Thermo_MG_Refroidissement; } }

        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement Generateur_Thermo_MG_Refroidissement
        {
            get { return m_Generateur_Thermo_MG_Refroidissement; }
            set { m_Generateur_Thermo_MG_Refroidissement = value; }
        }

        /// <summary>
        /// Assigning a new heating part changes Theta_max_av_IGen immediately; assigning null makes
        /// that getter throw NullReferenceException.
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage Generateur_Thermo_MG_Chauffage
        {
            get { return m_Generateur_Thermo_MG_Chauffage; }
            set { m_Generateur_Thermo_MG_Chauffage = value; }
        }

        /// <summary> 
        /// Accès à la borne maxi autorisée par le générateur
        /// </summary> 
        public override double Theta_max_av_IGen { get { return m_Generateur_Thermo_MG_Chauffage.Theta_max_av_IGen; } }

        /// <summary> 
        /// Accès à la borne mini autorisée par le générateur
        /// </summary> 
        public override double Theta_min_av_IGen { get { return m_Generateur_Thermo_MG_Refroidissement.Theta_min_av_IGen; } }
        #endregion

        /// <summary> 
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible()
        {
            m_Generateur_Thermo_MG_Chauffage = new COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage();
            m_Generateur_Thermo_MG_Refroidissement = new COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement();
            // Fixes the operation type and natural gas as the energy for every instance,
            // overwriting whatever the base constructor set.
            Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Moteur_Gaz;
            Id_En_Gen = E_Id_En_Gen.gaz_naturel;
        }
    }
}
