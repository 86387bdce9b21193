namespace COMETH.Moteur.Bat.Pertes_Recuperable
{
    /// <summary>
    /// Interface du calcul des pertes récupérables d'un groupe
    /// </summary>
    public interface IMoteur_Calcul_Pertes_Recuperable
    {
        double Phi_Aux_Vc_2nd { get; set; }
        double Phi_pertes_vc_2nd { get; set; }
        double Phi_pertes_vc_2nd_e { get; set; }
        double Phi_Vent_loc_amb { get; set; }
        double Phi_th_BA_vc { get; set; }

        /// <summary>
        /// Takes a group identifier; the interface fixes no range or meaning for it.
        /// </summary>
        void Copy(int aId_Gr);
    }
}
