/*
 * Models a reversible gas-absorption thermodynamic generator as two sub-generators, one for
 * heating and one for cooling. The constructor creates both sub-generators, so neither starts
 * null, and fixes the operating mode to mixed and the energy to natural gas. Two read-only
 * properties and two read-write properties all go through the same two fields, so a setter swaps
 * the object every accessor sees. Temperature bounds are not stored here; each is read from the
 * matching sub-generator.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using RE2020.Extensions;

/// <summary>
/// Classe décrivant les générateurs thermodynamiques de chauffage reversibles classiques sur COMETH
/// </summary>
/// 
namespace COMETH.Data.Entree.Data_Generation.Generateurs
{
    public class COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Reversible : COMETH_Data_Generateur_Thermodynamique_Reversible
    {

        #region Membres

        private COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid m_Generateur_Thermo_Refroidissement;


        #endregion



        public COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Reversible()
        {
            m_Generateur_Thermo_Chauffage = new COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage();
            m_Generateur_Thermo_Refroidissement = new COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid();
            // These run after the base constructor, so any mode or energy that the base
            // constructor set is overwritten for this type.
            Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Mixte;
            Id_En_Gen = E_Id_En_Gen.Gaz_Naturel;
            
        }
       

       

        #region Implémentation d'IArray


        public COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage IGenerateur_Thermo_Chauffage
            => m_Generateur_Thermo_Chauffage;

        public COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid IGenerateur_Thermo_Refroidissement
            => m_Generateur_Thermo_Refroidissement;

        

        #endregion

        #region Implémentation IData_Base

        public COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid Generateur_Thermo_Refroidissement
        {
            get { return m_Generateur_Thermo_Refroidissement; }
            // Replacing this object also changes what IGenerateur_Thermo_Refroidissement and
            // Theta_min_av_IGen read, since all three use m_Generateur_Thermo_Refroidissement.
            set { m_Generateur_Thermo_Refroidissement = value; }
        }

        public COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage Generateur_Thermo_Chauffage
        {
            get { return m_Generateur_Thermo_Chauffage; }
            set { m_Generateur_Thermo_Chauffage = value; }
        }

        #endregion

        #region Réimplémentation d' Objet Base

        /// <summary>
        /// The upper bound comes from the heating sub-generator and the lower bound from the
        /// cooling one. If either setter stored null, reading the matching bound throws
        /// NullReferenceException.
        /// </summary>
        public override double Theta_max_av_IGen => m_Generateur_Thermo_Chauffage.Theta_max_av_IGen;
        public override double Theta_min_av_IGen => m_Generateur_Thermo_Refroidissement.Theta_min_av_IGen;

        #endregion
    }
}
