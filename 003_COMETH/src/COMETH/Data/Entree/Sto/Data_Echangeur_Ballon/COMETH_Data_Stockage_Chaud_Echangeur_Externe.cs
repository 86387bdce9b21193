namespace COMETH.Data.Entree.Sto.Data_Echangeur_Ballon
{
    /// <summary>
    /// No constructor: every value starts at 0 or false, and m_Name is not set here.
    /// z_retour_boucle is only meaningful when Is_Retour_Boucle_Separe is true.
    /// </summary>
    public class COMETH_Data_Echangeur_Externe : COMETH_Data_Input_Base
    {
        /// <summary> true, si le retour de la boucle primaire est relié à un étage distinct de celui de l'échangeur </summary>/
        public bool Is_Retour_Boucle_Separe { get; set; }

        /// <summary> Etage du retour de la boucle primaire si Retour_Boucle_Separe. </summary>/
        public int z_retour_boucle { get; set; }

        /// <summary> Puissance thermique nominale de l'échangeur </summary>/
        public double Pth_ech { get; set; }

        /// <summary>
        /// qv_prim_nom Débit volumique au primaire à Puissance nominale en mode rapide.
        /// </summary>/
        public double qv_prim_nom { get; set; }

        /// <summary> Débit volumique minimum au primaire (hors arrêt) en mode lent. </summary>/
        public double qv_prim_min { get; set; }


        /// <summary> Caractéristiques circulateur primaire </summary>
        public bool Is_Circ_Vitesse_Variable { get; set; }

        public double Pw_circ_prim { get; set; }

        public double Pw_circ_prim_RB { get; set; }
    }
}
