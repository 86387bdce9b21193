namespace COMETH.Data.Sortie.Bat.Data_Brasseur_Air
{
    /// <summary>
    /// Classe contenant les données de sortie horaires d'un brasseur d'air
    /// </summary>
    public class COMETH_Data_Sortie_Brasseur_Air : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// All seven per-step arrays come from the same Cadenceur.Duree_Simul.Valeur read, so they
        /// always share one length. That value must be set before construction.
        /// </summary>
        public COMETH_Data_Sortie_Brasseur_Air()
            : base()
        {
            O_D_Theta_op = new double[Cadenceur.Duree_Simul.Valeur];
            O_Theta_v1 = new double[Cadenceur.Duree_Simul.Valeur];
            O_Theta_v2 = new double[Cadenceur.Duree_Simul.Valeur];
            O_Theta_arr = new double[Cadenceur.Duree_Simul.Valeur];
            O_W_abs_BA = new double[Cadenceur.Duree_Simul.Valeur];
            O_Qv_air = new double[Cadenceur.Duree_Simul.Valeur];
            O_Qv_air_tot = new double[Cadenceur.Duree_Simul.Valeur];
        }

        /// <summary>Baisse de la température opérative (K)</summary>
        public double[] O_D_Theta_op { get; set; }
        /// <summary>Température de consigne de début de recyclage (°C)</summary>
        public double[] O_Theta_v1 { get; set; }
        /// <summary>Température de consigne de pleine puissance du recyclage (°C)</summary>
        public double[] O_Theta_v2 { get; set; }
        /// <summary>Température de consigne d'arrêt du recyclage (°C)</summary>
        public double[] O_Theta_arr { get; set; }
        /// <summary>
        /// O_W_abs_BA is allocated with the others and starts zero-filled.
        /// </summary>
        public double[] O_W_abs_BA { get; set; }
        /// <summary>Débit d'air d'un brasseur</summary>
        public double[] O_Qv_air { get; set; }
        /// <summary>Débit d'air de l'ensemble des brasseurs</summary>
        public double[] O_Qv_air_tot { get; set; }
    }
}
