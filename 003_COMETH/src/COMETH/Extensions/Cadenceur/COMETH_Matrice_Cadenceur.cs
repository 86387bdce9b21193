using System;

namespace COMETH.Extensions.Cadenceur
{
    /// <summary>
    /// Matrice du cadenceur France métropolitaine (8760 lignes : Htsmd, Htsmf, jour du mois, jour de la semaine, EHLO, IHJ, IHS, ISEM, mois, jour de l'année).
    /// La matrice réglementaire du fabricant est absente de ce fragment : elle est calculée ici du calendrier d'une année de référence
    /// non bissextile commençant un dimanche (le cadenceur remet Jsem_Legal à DIMANCHE en début d'année).
    /// Les heures sont en temps universel : Htsmd de 0 à 8759, Htsmf = Htsmd + 1, IHJ de 1 à 24, IHS de 1 à 168 (semaine commençant le dimanche),
    /// ISEM de 1 à 53, mois de 1 à 12, jour de l'année de 1 à 365, jour de la semaine de RT_Jour.DIMANCHE (1) au samedi (7),
    /// EHLO écart entre l'heure légale et le temps universel : 1 en hiver, 2 à l'heure d'été (du dernier dimanche de mars au dernier dimanche d'octobre, à 1 h TU).
    /// </summary>
    public class COMETH_Matrice_Cadenceur_Fr_Metro
    {
        private const int m_Annee_Reference = 2023;

        public int[,] Matrice_Cadenceur
        {
            get
            {
                // Every read computes a new 8760 × 10 array. Each caller gets its own copy, and
                // each repeated read redoes the whole year.
                int[,] lMatrice = new int[8760, 10];
                DateTime lDebut = new DateTime(m_Annee_Reference, 1, 1);
                DateTime lFinMars = new DateTime(m_Annee_Reference, 3, 31, 1, 0, 0);
                DateTime lFinOctobre = new DateTime(m_Annee_Reference, 10, 31, 1, 0, 0);
                // Subtracting DayOfWeek (Sunday = 0) steps back to the last Sunday on or before
                // the 31st, at 1 h. Example: 31 March 2023 is a Friday (5), giving 26 March. 31
                // October is a Tuesday (2), giving 29 October.
                DateTime lDebutEte = lFinMars.AddDays(-(int)lFinMars.DayOfWeek);
                DateTime lFinEte = lFinOctobre.AddDays(-(int)lFinOctobre.DayOfWeek);

                for (int lHeure = 0; lHeure < 8760; lHeure++)
                {
                    DateTime lDate = lDebut.AddHours(lHeure);
                    int lJsem = (int)lDate.DayOfWeek + 1;
                    lMatrice[lHeure, 0] = lHeure;
                    lMatrice[lHeure, 1] = lHeure + 1;
                    lMatrice[lHeure, 2] = lDate.Day;
                    lMatrice[lHeure, 3] = lJsem;
                    // The interval is half-open. The changeover hour itself counts as summer time.
                    // The hour starting at the end date counts as winter time.
                    lMatrice[lHeure, 4] = (lDate >= lDebutEte && lDate < lFinEte) ? 2 : 1;
                    lMatrice[lHeure, 5] = lDate.Hour + 1;
                    // Example: Monday (2) at 10 h gives 24 × 1 + 10 + 1 = 35.
                    lMatrice[lHeure, 6] = 24 * (lJsem - 1) + lDate.Hour + 1;
                    // lDebut.DayOfWeek is 0 for this year, so day 365 gives 364 / 7 + 1 = 53.
                    lMatrice[lHeure, 7] = (lDate.DayOfYear - 1 + (int)lDebut.DayOfWeek) / 7 + 1;
                    lMatrice[lHeure, 8] = lDate.Month;
                    lMatrice[lHeure, 9] = lDate.DayOfYear;
                }
                return lMatrice;
            }
        }
    }

    /// <summary>
    /// Matrice du cadenceur France métropolitaine pour le calcul Th-E : rien dans le moteur ne la distingue de la matrice France métropolitaine,
    /// c'est le même calendrier
    /// </summary>
    public class COMETH_Matrice_Cadenceur_Fr_Metro_ThE
    {
        public int[,] Matrice_Cadenceur
        {
            get { return new COMETH_Matrice_Cadenceur_Fr_Metro().Matrice_Cadenceur; }
        }
    }
}
