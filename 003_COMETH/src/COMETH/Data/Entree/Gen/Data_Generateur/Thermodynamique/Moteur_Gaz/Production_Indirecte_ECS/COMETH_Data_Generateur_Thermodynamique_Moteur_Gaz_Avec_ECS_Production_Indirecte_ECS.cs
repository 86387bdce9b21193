namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Production_Indirecte_ECS
{
    /// <summary>
    /// Indirect DHW production settings. The three values have no defaults and start at 0 until the
    /// input sets them.
    /// </summary>
    public class COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS : COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste
    {
        #region Variables Paramétrables
        /// <summary>
        /// Température aval de l'ECS de référence
        /// </summary>
        public double Taval_ecs_nom { get; set; }
        /// <summary>
        /// Valeur maximale de la température de consigne limitée à cette borne
        /// </summary>
        public double Tecs_max { get; set; }
        /// <summary>
        /// Puissance de fonctionnement de la pompe de l'échangeur du générateur
        /// </summary>
        public double Ppompe_ECS { get; set; }
        #endregion

        /// <summary> 
        /// Constructeur par défaut
        /// </summary> 
        public COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS()
        {
        }
    }
}
