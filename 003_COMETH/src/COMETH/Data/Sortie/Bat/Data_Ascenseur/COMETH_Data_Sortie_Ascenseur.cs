namespace COMETH.Data.Sortie.Bat.Data_Ascenseur
{
    /// <summary>
    /// Classe contenant les données de sortie pour l'ascenseur
    /// </summary>
    public class COMETH_Data_Sortie_Ascenseur : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// Cadenceur.Duree_Simul.Valeur is read once here, so it must be set before construction. A
        /// later change does not resize O_Pcab.
        /// </summary>
        public COMETH_Data_Sortie_Ascenseur()
            : base()
        {
            // One zero-filled slot per simulation step; the annual scalars below start at 0.
            O_Pcab = new double[Cadenceur.Duree_Simul.Valeur];
        }

        /// <summary>
        /// Demande électrique horaire de la cabine (Wh)
        /// </summary>
        public double[] O_Pcab { get; set; }

        /// <summary>
        /// Energie moyenne d'un trajet (Wh)
        /// </summary>
        public double O_Emoy { get; set; }

        /// <summary>
        /// Energie annuelle en mobilité (Wh)
        /// </summary>
        public double O_Etm { get; set; }

        /// <summary>
        /// Energie annuelle en immobilité (Wh)
        /// </summary>
        public double O_Eti { get; set; }

        /// <summary>
        /// Energie annuelle totale (Wh)
        /// </summary>
        public double O_Etot { get; set; }

        /// <summary>
        /// Nombre de démarrages annuels
        /// </summary>
        public double O_Ndem { get; set; }

        /// <summary>
        /// Heures de mobilité par jour
        /// </summary>
        public double O_Tmobh { get; set; }
    }
}
