/*
 * Drives an hour-by-hour simulation clock over a table of calendar rows. Fill_Data_Cadenceur
 * copies the ten integer columns of row T_Simul into the public output objects, then
 * Traitement_Cadenceur derives from them the legal hour, the legal weekday, the period of the day
 * and the local hour of the week. Callers run Init once, then call Get_Heure_Suivante until it
 * returns true. Each step raises EndHour, advances the index, refills the outputs, may raise
 * NewDay, and raises NewHour, which also notifies attached observers. A separate scenario pass,
 * Init_Scenario then Get_Heure_Suivante_Scenario, walks the same table and raises only
 * NewHour_Scenario.
 */
using RE2020.Extensions;
using Enums = RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;
using COMETH.Extensions.Cadenceur;

namespace COMETH.Moteur.Cadenceur
{
    public class COMETH_CadenceurDuProjetCourant : IObjetBase
    {
        #region Donnees
        /// <summary>
        /// Hour within the current day, taken from T_Simul modulo 24; for example, T_Simul 50 gives
        /// 2. It is protected so derived classes can read it.
        /// </summary>
        protected int m_Heure_Jour;
        /// <summary>
        /// Period of the day of the previous hour, saved by Traitement_Cadenceur just before
        /// Periode_Journee is recomputed for the current row.
        /// </summary>
        private RT_Periode_Journee m_Periode_Journee_Heure_Precedente;
        /// <summary>
        /// Calendar table with one row per simulated hour and ten columns read by
        /// Fill_Data_Cadenceur; its row count becomes Duree_Simul.
        /// </summary>
        private int[,] m_Data_Cadenceur;
        /// <summary>
        /// Set when T_Simul reaches Duree_Simul; cleared again by Init, Reset and Init_Scenario.
        /// </summary>
        protected bool m_EOF;
        /// <summary>
        /// Starts at -1, so the constructor's mode comparison loads the table for any mode whose
        /// integer value is not -1.
        /// </summary>
        private int m_Mode_Old_Simu = -1;

        #endregion

        /// <summary>
        /// Observers added through Attach. NewHour passes them the current hour and the duration,
        /// Init calls their Init, and Detach empties the list.
        /// </summary>
        List<ICadenceurObserver> mObservers = new List<ICadenceurObserver>();

        /// <summary>
        /// Builds a clock over a whole-year table chosen by calculation mode. T_Simul stays at -1
        /// until Init, and Duree_Simul becomes the table's row count. A mode outside the handled
        /// groups makes Load_Data_Cadenceur throw NotSupportedException.
        /// </summary>
        public COMETH_CadenceurDuProjetCourant(Enums.E_Mode_de_calcul aMode, bool sIsEtudeSensibilite = false)
        {
            IsEtudeSensibilite = sIsEtudeSensibilite;

            // The output objects must exist before T_Simul and Duree_Simul are written below,
            // because values are set through a cast to the concrete SortieMoteur type.
            InitObjects();

            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = -1;

            if ((m_Mode_Old_Simu != (int)aMode))
            {
                Load_Data_Cadenceur(aMode);
                m_Mode_Old_Simu = (int)aMode;
            }

            // Duree_Simul is the row count; for example, a table of 8760 rows allows steps 0 to
            // 8759.
            if (m_Data_Cadenceur != null)
            {
                (Duree_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur.GetLength(0);
            }
            else
            {
                throw new COMETH.Exceptions.SimulationException("Erreur lors du chargement du cadenceur");
            }
        }

        /// <summary>
        /// Builds a clock over the hour slice from aHeureDebut up to, but not including, aHeureFin
        /// of the metropolitan matrix, whatever the mode; IsEtudeSensibilite keeps its default of
        /// false.
        /// </summary>
        public COMETH_CadenceurDuProjetCourant(int aHeureDebut, int aHeureFin)
        {

            InitObjects();

            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = -1;
            Load_Data_Cadenceur(aHeureDebut, aHeureFin);

            if (m_Data_Cadenceur != null)
            {
                (Duree_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur.GetLength(0);
            }
            else
            {
                throw new COMETH.Exceptions.SimulationException("Erreur lors du chargement du cadenceur");
            }

        }

        /// <summary>
        /// Creates a fresh output object for each public output, so each clock instance holds its
        /// own values; both constructors call it before writing any value.
        /// </summary>
        private void InitObjects()
        {
            // Initialisation des objets
            T_Simul = new ExtensionsManager.SortieMoteur<int>();
            Duree_Simul = new ExtensionsManager.SortieMoteur<int>();
            EHLO = new ExtensionsManager.SortieMoteur<int>();
            Htsmd = new ExtensionsManager.SortieMoteur<int>();
            Htsmf = new ExtensionsManager.SortieMoteur<int>();
            IHJ = new ExtensionsManager.SortieMoteur<int>();
            IHS = new ExtensionsManager.SortieMoteur<int>();
            IMOIS = new ExtensionsManager.SortieMoteur<RT_Mois>();
            ISEM = new ExtensionsManager.SortieMoteur<int>();
            Jour_annee = new ExtensionsManager.SortieMoteur<int>();
            JourDepuisDebutDuCalcul = new ExtensionsManager.SortieMoteur<int>();
            Jour_Mois = new ExtensionsManager.SortieMoteur<int>();
            Jsem = new ExtensionsManager.SortieMoteur<RT_Jour>();
            Jsem_Legal = new ExtensionsManager.SortieMoteur<RT_Jour>();
            Heure_Legal = new ExtensionsManager.SortieMoteur<int>();
            Heure_Locale_Semaine = new ExtensionsManager.SortieMoteur<int>();
            Periode_Journee = new ExtensionsManager.SortieMoteur<RT_Periode_Journee>();
        }


        #region IObjetBase Interface

        /// <summary>
        /// COMETH_PoolDeCadenceur uses this as the key under which the clock is stored.
        /// </summary>
        public int Index { get; set; }

        // Nom de l'objet, suivant une convention
        public string Name { get; set; }

        // Objet de sortie
        public ISortieMoteur<int> T_Simul { get; set; }
        public ISortieMoteur<int> Duree_Simul { get; set; }
        public ISortieMoteur<int> EHLO { get; set; }
        public ISortieMoteur<int> Htsmd { get; set; }
        public ISortieMoteur<int> Htsmf { get; set; }
        public ISortieMoteur<int> IHJ { get; set; }
        public ISortieMoteur<int> IHS { get; set; }
        public ISortieMoteur<RT_Mois> IMOIS { get; set; }
        public ISortieMoteur<int> ISEM { get; set; }
        public ISortieMoteur<int> Jour_annee { get; set; }
        /// <summary>
        /// The private setter means only InitObjects can replace this object; other classes only
        /// read its value.
        /// </summary>
        public ISortieMoteur<int> JourDepuisDebutDuCalcul { get; private set; }
        public ISortieMoteur<int> Jour_Mois { get; set; }
        public ISortieMoteur<RT_Jour> Jsem { get; set; }
        public ISortieMoteur<RT_Jour> Jsem_Legal { get; set; }
        public ISortieMoteur<int> Heure_Legal { get; set; }
        public ISortieMoteur<int> Heure_Locale_Semaine { get; set; }
        public ISortieMoteur<RT_Periode_Journee> Periode_Journee { get; set; }

        #endregion
        // Objet de sortie
        public RT_Periode_Journee Periode_Journee_Heure_Precedente
        {
            get { return m_Periode_Journee_Heure_Precedente; }
        }

        /// <summary>
        /// Returns the table itself, not a copy, so callers can change the rows the clock reads.
        /// </summary>
        public int[,] Data_Cadenceur
        {
            get { return m_Data_Cadenceur; }
        }

        public bool EOF
        {
            get { return m_EOF; }
        }

        public bool IsEtudeSensibilite { get; set; }

        // To implement in inherited classes

        public event EventHandler OnNewHour;
        /// <summary>
        /// Observers are updated before event subscribers, and each one receives the current
        /// T_Simul and Duree_Simul.
        /// </summary>
        public virtual void NewHour(EventArgs e)
        {
            foreach (ICadenceurObserver lObserver in mObservers)
            {
                lObserver.UpdateValues(T_Simul.Valeur, Duree_Simul.Valeur);
            }
            if (OnNewHour != null) OnNewHour(this, e);
        }

        // To implement in inherited classes

        public event EventHandler OnEndHour;
        /// <summary>
        /// Get_Heure_Suivante raises this before incrementing T_Simul, so handlers still see the
        /// hour that is ending.
        /// </summary>
        public virtual void EndHour(EventArgs e)
        {
            if (OnEndHour != null) OnEndHour(this, e);
        }

        // To implement in inherited classes

        public event EventHandler OnNewDay;
        /// <summary>
        /// Protected, so only this class and derived classes can raise it; in a step it fires
        /// before NewHour for the same row.
        /// </summary>
        protected virtual void NewDay(EventArgs e)
        {
            if (OnNewDay != null) OnNewDay(this, e);
        }

        // To implement in inherited classes

        public event EventHandler OnInitialization;

        /// <summary>
        /// Raised when the index reaches Duree_Simul, after EOF is set; no NewHour follows in that
        /// step.
        /// </summary>
        public virtual void Finalization(EventArgs e)
        {
            if (OnFinalization != null) OnFinalization(this, e);
        }

        // To implement in inherited classes

        public event EventHandler OnFinalization;

        /// <summary>
        /// Used by the scenario pass in place of NewHour; observers are not notified.
        /// </summary>
        public virtual void NewHour_Scenario(EventArgs e)
        {
            if (OnNewHour_Scenario != null) OnNewHour_Scenario(this, e);
        }

        public event EventHandler OnNewHour_Scenario;

        /// <summary>
        /// Starts the main pass at row 0. It fills the outputs, starts the status timer sized by
        /// Duree_Simul, initialises observers, raises OnInitialization, then raises NewHour for
        /// hour 0, so the first Get_Heure_Suivante moves to row 1.
        /// </summary>
        public void Init()
        {
            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = 0;
            m_EOF = false;
            // A TSMD : le 007 (Cadenceur.cp) utilisait ici une valeur à TRUE.Aucun impact constaté.Ce ne peut pas être TS en h0, 
            // car dans ce cas, le calul des conso attend une valeur précédente de Temperature_Tech_Ambiante.
            m_Periode_Journee_Heure_Precedente = RT_Periode_Journee.NUIT;

            // Initialisation des valeurs de sortie
            Fill_Data_Cadenceur();

            // demarrage du timer
            COMETH_Status.Status.Init_Timer(Duree_Simul.Valeur);

            //Observers
            foreach (ICadenceurObserver lObserver in mObservers)
            {
                lObserver.Init();
            }
            if (OnInitialization != null) OnInitialization(this, new EventArgs());

            //Appel de la méthode New Hour
            NewHour(new EventArgs());
        }

        /// <summary>
        /// Picks the whole-year matrix by mode group; a mode in neither group throws and leaves
        /// m_Data_Cadenceur unchanged.
        /// </summary>
        public void Load_Data_Cadenceur(Enums.E_Mode_de_calcul aMode)
        {
            // Copie des infos du cadenceur
            if (aMode == Enums.E_Mode_de_calcul.REEL || aMode == Enums.E_Mode_de_calcul.REEL_BATIMENT || aMode == Enums.E_Mode_de_calcul.FREE_METRO_NO_TH_E || aMode == Enums.E_Mode_de_calcul.FREE_METRO_TH_S)
            {
                m_Data_Cadenceur = new COMETH_Matrice_Cadenceur_Fr_Metro().Matrice_Cadenceur;
            }
            else if (aMode == Enums.E_Mode_de_calcul.PCE || aMode == Enums.E_Mode_de_calcul.PCE_BATIMENT || aMode == Enums.E_Mode_de_calcul.PCE_NO_WEEKEND)
            {
                m_Data_Cadenceur = new COMETH_Matrice_Cadenceur_Fr_Metro_ThE().Matrice_Cadenceur;
            }
            else
            {
                throw new System.NotSupportedException("Mode de calcul non supporté");
            }
        }

        /// <summary>
        /// Copies source rows aHeureDebut to aHeureFin - 1 into a new table; for example, 100 and
        /// 124 give 24 rows, with row 0 taken from source row 100. Both bounds must lie in 0..8760,
        /// and the end must be strictly after the start.
        /// </summary>
        private void Load_Data_Cadenceur(int aHeureDebut, int aHeureFin)
        {
            if (aHeureDebut < 0 || aHeureDebut > 8760)
            {
                throw new COMETH.Exceptions.SimulationException("Heure de début de simulation incorrecte");
            }

            if (aHeureFin < 0 || aHeureFin > 8760)
            {
                throw new COMETH.Exceptions.SimulationException("Heure de fin de simulation incorrecte");
            }

            if (aHeureFin <= aHeureDebut)
            {
                throw new COMETH.Exceptions.SimulationException("Heures de début de et de fin de simulation incompatibles. " +
                    "L'heure de fin doit être strictement supérieure à l'heure de début.");
            }


            // Allocation de la matrice
            m_Data_Cadenceur = new int[(aHeureFin - aHeureDebut), 10];

            // Copie du cadenceur
            int[,] lMatTmp = new COMETH_Matrice_Cadenceur_Fr_Metro().Matrice_Cadenceur;

            // Copie des infos du cadenceur
            for (int lCpt_heure = 0; lCpt_heure < (aHeureFin - aHeureDebut); lCpt_heure++)
            {
                // Columns 0 and 1 are copied here and columns 2 to 9 in the loop, so all ten
                // columns come from the same source row.
                m_Data_Cadenceur[lCpt_heure, 0] = lMatTmp[lCpt_heure + aHeureDebut, 0];
                m_Data_Cadenceur[lCpt_heure, 1] = lMatTmp[lCpt_heure + aHeureDebut, 1];
                for (int lCpt_colonne = 2; lCpt_colonne < 10; lCpt_colonne++)
                {
                    m_Data_Cadenceur[lCpt_heure, lCpt_colonne] = lMatTmp[lCpt_heure + aHeureDebut, lCpt_colonne];
                }
            }

            //on vide la matrice intermédiaire
            lMatTmp = null;

            // Raised on every successful slice load, so this status warning appears whenever the
            // hour-range constructor is used.
            COMETH_Status.Status.Declenche_Status("ATTENTION : cadenceur non réglementaire utilisé. Les résultats des PostPro réglementaires ne peuvent pas être utilisés");
        }

        /// <summary>
        /// Advances one hour and returns true once the table is exhausted. With Duree_Simul 3,
        /// calls after Init move T_Simul to 1, 2, then 3; at 3, EOF is set, Finalization runs and
        /// no row is read, because row 3 does not exist.
        /// </summary>
        public bool Get_Heure_Suivante()
        {
            // Traitement end hour
            EndHour(new EventArgs());

            // Incrementation de l'heure de simul
            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur++;

            // Test Fin de Simul
            if (T_Simul.Valeur == Duree_Simul.Valeur)
            {
                m_EOF = true;
                Finalization(new EventArgs());
                return m_EOF;
            }

            // Remplissage des Datas
            Fill_Data_Cadenceur();

            //newDay note : on appelle la fonction NewDay tous les jours à minuit
            if (Heure_Legal.Valeur - EHLO.Valeur == 8)// dans Cadenceur.cp, ce test se faisait sur IHJ == 24.Or le cadenceur bati fr a des heures de 1 à 8760
            {
                // Reached when Htsmd modulo 24 is 8 and no wrap applied; for example, Htsmd 32
                // with EHLO 1 gives Heure_Legal 9, and 9 - 1 = 8.
                NewDay(new EventArgs());
            }

            //Appel de la méthode New Hour
            NewHour(new EventArgs());

            // Always false here, because the end case has already returned.
            return m_EOF;
        }

        /// <summary>
        /// Rewinds to row 0 without refilling the outputs and drops the subscribers of all six
        /// events; observers stay attached, and Jsem_Legal restarts at DIMANCHE.
        /// </summary>
        public void Reset()
        {
            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = 0;
            (Jsem_Legal as ExtensionsManager.SortieMoteur<RT_Jour>).Valeur = RT_Jour.DIMANCHE;

            m_EOF = false;

            OnNewHour = null;
            OnEndHour = null;
            OnFinalization = null;
            OnInitialization = null;
            OnNewDay = null;
            OnNewHour_Scenario = null;
        }

        /// <summary>
        /// Only the observer list is cleared; event subscribers are removed by Reset.
        /// </summary>
        public void Detach()
        {
            // Efface les plugins
            mObservers.Clear();
        }

        /// <summary>
        /// Copies row T_Simul into the outputs, casting columns 3 and 8 to RT_Jour and RT_Mois, so
        /// T_Simul must be a valid row index. JourDepuisDebutDuCalcul counts days from 1; for
        /// example, T_Simul 49 gives 49 / 24 + 1 = 3.
        /// </summary>
        private void Fill_Data_Cadenceur()
        {
            (Htsmd as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 0];
            (Htsmf as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 1];
            (Jour_Mois as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 2];
            (Jsem as ExtensionsManager.SortieMoteur<RT_Jour>).Valeur = (RT_Jour)m_Data_Cadenceur[T_Simul.Valeur, 3];
            (EHLO as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 4];
            (IHJ as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 5];
            (IHS as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 6];
            (ISEM as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 7];
            (IMOIS as ExtensionsManager.SortieMoteur<RT_Mois>).Valeur = (RT_Mois)m_Data_Cadenceur[T_Simul.Valeur, 8];
            (Jour_annee as ExtensionsManager.SortieMoteur<int>).Valeur = m_Data_Cadenceur[T_Simul.Valeur, 9];
            (JourDepuisDebutDuCalcul as ExtensionsManager.SortieMoteur<int>).Valeur = T_Simul.Valeur / 24 + 1;

            // The derived values use Htsmd, EHLO and IHS from this row, so this call must come
            // after the copy.
            Traitement_Cadenceur();
        }

        /// <summary>
        /// Heure_Legal is Htsmd modulo 24 plus EHLO, wrapped into the day. Periode_Journee then
        /// follows the legal hour: below 7 is NUIT, 7 and 8 are POINTE_MATIN, 9 to 17 are JOUR, 18
        /// to 21 are POINTE_SOIR, and 22 or more is NUIT.
        /// </summary>
        private void Traitement_Cadenceur()
        {
            // Variables locales
            m_Heure_Jour = T_Simul.Valeur - 24 * (T_Simul.Valeur / 24);

            (Heure_Legal as ExtensionsManager.SortieMoteur<int>).Valeur = (Htsmd.Valeur - 24 * (Htsmd.Valeur / 24)) + EHLO.Valeur;
            // Values above 24 wrap back into the day; for example, 23 + 2 = 25 becomes 1.
            if (Heure_Legal.Valeur > 24)
                (Heure_Legal as ExtensionsManager.SortieMoteur<int>).Valeur -= 24;
            // Exactly 24 becomes hour 0 and moves Jsem_Legal to the next day; for example, Htsmd
            // 47 with EHLO 1 gives 23 + 1 = 24, which becomes 0.
            if (Heure_Legal.Valeur == 24)
            {
                (Heure_Legal as ExtensionsManager.SortieMoteur<int>).Valeur -= 24;
                (Jsem_Legal as ExtensionsManager.SortieMoteur<RT_Jour>).Valeur++;
                // An enum value above 7 wraps back to DIMANCHE.
                if ((int)Jsem_Legal.Valeur > 7)
                    (Jsem_Legal as ExtensionsManager.SortieMoteur<RT_Jour>).Valeur = RT_Jour.DIMANCHE;
            }

            // Sauvegarde Tour Periode Journee
            m_Periode_Journee_Heure_Precedente = Periode_Journee.Valeur;

            // Mise a jour Periode Journee
            if (Heure_Legal.Valeur < 7)
            {
                (Periode_Journee as ExtensionsManager.SortieMoteur<RT_Periode_Journee>).Valeur = RT_Periode_Journee.NUIT;
            }
            else if (Heure_Legal.Valeur < 9)
            {
                (Periode_Journee as ExtensionsManager.SortieMoteur<RT_Periode_Journee>).Valeur = RT_Periode_Journee.POINTE_MATIN;
            }
            else if (Heure_Legal.Valeur < 18)
            {
                (Periode_Journee as ExtensionsManager.SortieMoteur<RT_Periode_Journee>).Valeur = RT_Periode_Journee.JOUR;
            }
            else if (Heure_Legal.Valeur < 22)
            {
                (Periode_Journee as ExtensionsManager.SortieMoteur<RT_Periode_Journee>).Valeur = RT_Periode_Journee.POINTE_SOIR;
            }
            else
            {
                (Periode_Journee as ExtensionsManager.SortieMoteur<RT_Periode_Journee>).Valeur = RT_Periode_Journee.NUIT;
            }

            (Heure_Locale_Semaine as ExtensionsManager.SortieMoteur<int>).Valeur = IHS.Valeur + EHLO.Valeur;
            // The local week hour wraps above 168; for example, IHS 168 with EHLO 2 gives 170,
            // which becomes 2.
            if (Heure_Locale_Semaine.Valeur > 168)
            {
                (Heure_Locale_Semaine as ExtensionsManager.SortieMoteur<int>).Valeur -= 168;
            }
        }

        /// <summary>
        /// Restarts the scenario pass: the first step increments T_Simul from -1 to 0, fills row 0
        /// and raises NewHour_Scenario. Unlike Init, it starts no timer, notifies no observers and
        /// raises no initialization event.
        /// </summary>
        public void Init_Scenario()
        {
            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur = -1;
            (Jsem_Legal as ExtensionsManager.SortieMoteur<RT_Jour>).Valeur = RT_Jour.DIMANCHE;

            m_EOF = false;

            Get_Heure_Suivante_Scenario();
        }

        /// <summary>
        /// Works like Get_Heure_Suivante but raises no EndHour, NewDay or Finalization and notifies
        /// no observers; it returns true when T_Simul reaches Duree_Simul.
        /// </summary>
        public bool Get_Heure_Suivante_Scenario()
        {
            // Incrementation de l'heure de simul
            (T_Simul as ExtensionsManager.SortieMoteur<int>).Valeur++;

            // Test Fin de Simul
            if (T_Simul.Valeur == Duree_Simul.Valeur)
            {
                m_EOF = true;
                return m_EOF;
            }

            // Remplissage des Datas
            Fill_Data_Cadenceur();

            // Appel de la méthode New Hour
            NewHour_Scenario(new EventArgs());

            return m_EOF;
        }

        /// <summary>
        /// Internal, so observers can be added only from this assembly; the list keeps duplicates,
        /// and each added entry is notified separately.
        /// </summary>
        internal void Attach(ICadenceurObserver aCadenceurObserver)
        {
            mObservers.Add(aCadenceurObserver);
        }
    }
}
