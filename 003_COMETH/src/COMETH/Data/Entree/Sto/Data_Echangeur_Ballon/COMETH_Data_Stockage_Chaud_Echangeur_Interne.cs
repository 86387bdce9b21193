namespace COMETH.Data.Entree.Sto.Data_Echangeur_Ballon
{
    /// <summary>
    /// No constructor, so UAech and both heights start at 0, and the boucle flag starts false.
    /// </summary>
    public class COMETH_Data_Echangeur_Interne: COMETH_Data_Input_Base
    {
        /// <summary> true, si le retour de la boucle primaire est relié à un étage distinct de celui de l'échangeur </summary>/
        public bool Is_Retour_Boucle_Separe { get; set; }

        /// <summary> Etage du retour de la boucle primaire si Retour_Boucle_Separe. </summary>/
        public int z_retour_boucle { get; set; }

        /// <summary> Produit UA de l'échangeur avec le fluide primaire à Puissance nominale en mode rapide. </summary>/
        public double UAech { get; set; }

        public double h_bas_ech_rel { get; set; }

        public double h_haut_ech_rel { get; set; }
    }
}
