using System.Xml.Serialization;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Bat.Data_Paroi_Opaque
{
    /// <summary>
    /// Classe contenant les données de sortie pour la paroi opaque
    /// </summary>
    public class COMETH_Data_Sortie_Paroi_Opaque : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// Méthode de COMETH_Data_Sortie_Paroi_Opaque
        /// </summary>
        public COMETH_Data_Sortie_Paroi_Opaque()
            : base()
        {
            // Reads the same simulation duration that sizes the per-step distribution arrays, but
            // O_Bther stays a single value.
            int duree = Cadenceur.Duree_Simul.Valeur;
        }

        /// <summary>
        /// bther
        /// </summary>
        public double O_Bther { get; set; }
    }
}
