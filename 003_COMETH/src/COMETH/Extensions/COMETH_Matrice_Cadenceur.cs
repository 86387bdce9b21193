using System;

namespace COMETH.Extensions.Cadenceur
{
    /// <summary>
    /// Matrice du cadenceur réglementaire France métropolitaine (8760 lignes : Htsmd, Htsmf, jour du mois, jour de la semaine, EHLO, IHJ, IHS, ISEM, mois, jour de l'année).
    /// Ses valeurs sont une donnée du fabricant absente de ce fragment.
    /// </summary>
    public class COMETH_Matrice_Cadenceur_Fr_Metro
    {
        public int[,] Matrice_Cadenceur
        {
            get { throw new NotSupportedException("Matrice du cadenceur France métropolitaine non disponible dans ce fragment"); }
        }
    }

    /// <summary>
    /// Matrice du cadenceur réglementaire France métropolitaine pour le calcul Th-E (donnée du fabricant absente de ce fragment)
    /// </summary>
    public class COMETH_Matrice_Cadenceur_Fr_Metro_ThE
    {
        public int[,] Matrice_Cadenceur
        {
            get { throw new NotSupportedException("Matrice du cadenceur France métropolitaine Th-E non disponible dans ce fragment"); }
        }
    }
}
