using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Production_Indirecte_ECS;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage
{
    /// <summary>
    /// Heating part of the gas engine with DHW. Its upper bound depends on Type_Lim_T.
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage : COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste
    {
        #region Variables Paramétrables
        /// <summary> 
        /// Borne supp de la température -> CA ? : CA sert pour limiter la température q'un generateur pourra produire
        /// </summary> 
        public double Theta_Max_Av { get; set; }

        /// <summary> 
        /// Borne inf de la température
        /// </summary> 
        public double Theta_Min_Am { get; set; }

        /// <summary> 
        /// Adaptation de la température si besoin
        /// </summary> 
        public override double Theta_max_av_IGen
        {
            get
            {
                // If Type_Lim_T is at its zero value, the bound is 99 whatever Theta_Max_Av holds.
                // Any other value returns Theta_Max_Av, so 55 gives 55.
                if (Type_Lim_T != default(E_Type_Lim_T))
                    return Theta_Max_Av;
                else return 99;
            }
        }


        #endregion

        COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS m_Production_Indirecte_ECS;
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS IProduction_Indirecte_ECS { get { return m_Production_Indirecte_ECS; } }
        
        /// <summary> 
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage()
        {
        }
    }
}
