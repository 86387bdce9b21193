/*
 * Tracks, for one zone group, whether heating and cooling are authorised, and derives the group's
 * season (winter, summer, mixed or intermediate) from the two latest authorisations. Each Run
 * first shifts the eight-slot authorisation histories and saves yesterday's running sums. It then
 * calls the mode-specific routine that Init_Mode_Simu bound to Calcul_Moyenne_Glissante,
 * classifies the season from slot 7 of both histories, and raises the heating and cooling events.
 * The rolling sums are fed from 672-entry queues (28 days of 24 hourly values) that callers fill.
 * Each update adds one newest day and, once the window is full, drops the oldest day. Init,
 * usually through Copy, must run before Run, since the constructor leaves both authorisation lists
 * empty.
 */
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace COMETH.Moteur.Ein.Saisons
{
    /// <summary>
    /// Subclasses supply the authorisation rules and the Th-C averaging; this base holds the shared
    /// windows, counters and season logic.
    /// </summary>
    internal abstract class COMETH_Saison_Groupe : COMETH_Objet
    {
        protected int m_cat_amb;
        /// <summary>
        /// Divisor applied to every gross-need mean. A zero value makes those means infinite or
        /// NaN, because the division is done in double.
        /// </summary>
        protected double m_Agr;
        protected double m_seuil_debut_ch;
        protected double m_seuil_fin_ch;
        protected double m_seuil_debut_fr;
        protected double m_seuil_fin_fr;
        protected int m_seuil_nb_redemarrage;
        protected int m_Id_Groupe;
        /// <summary>
        /// One occupancy indicator per simulation hour, indexed by Cadenceur.T_Simul. Init sizes it
        /// to Cadenceur.Duree_Simul.
        /// </summary>
        protected int[] m_Ind_Occ;
        /// <summary>
        /// The queues are read oldest-first through ToArray. The daily updates index 0..23 as the
        /// oldest day and 648..671 as the newest, so the queues are expected to hold 672 values.
        /// </summary>
        protected Queue<double> m_Phi_crois_chaud_28jprec;
        protected Queue<double> m_Phi_crois_froid_28jprec;
        protected Queue<double> m_Phi_sys_prim_chaud_28jprec;
        protected Queue<double> m_Phi_sys_prim_froid_28jprec;
        protected Queue<double> m_ecart_op_inc_cons_ch_28jprec;
        protected Queue<double> m_ecart_op_inc_cons_fr_28jprec;

        /// <summary>
        /// The setter copies the current value into m_Aut_Ch_Eff_j_1, so Init_Pas_de_Temps can
        /// detect a 1→0 or 0→1 change between the last two assignments.
        /// </summary>
        protected int m_Aut_Ch_Eff;
        protected int m_Aut_Ch_Eff_j_1;
        protected Queue<double> m_Psys_ch_28jprec;
        protected Queue<double> m_Psys_fr_28jprec;

        /// <summary>
        /// Hour count copied from Nb_occ_ref. It seeds the cooling occupancy sum on calculation day
        /// 8.
        /// </summary>
        protected int m_nbh_occ_ref;
        protected int m_nbh_occ_somme_ch;
        protected int m_nbh_occ_somme_fr;
        protected int m_nbh_occ_somme_ch_j_1;
        protected int m_nbh_occ_somme_fr_j_1;

        /// <summary>
        /// Number of hours covered by the heating gross-need mean: 672 for a full window, 168 just
        /// after a restart, then growing by 24 per day.
        /// </summary>
        protected int m_nbh_total_somme;

        /// <summary>
        /// Eight-slot authorisation histories. Index 7 is the current step and index 6 the previous
        /// one, because Init_Pas_de_Temps drops slot 0 and appends a zero each step.
        /// </summary>
        protected List<int> m_Aut_ch_pro;
        protected List<int> m_Aut_fr_pro;

        /// <summary>
        /// The _j_1 copies hold the value from the previous Run. Each daily update starts from
        /// them, so they must be saved before recomputing.
        /// </summary>
        protected double m_moyenne_glissante_gr_bb_ch;
        protected double m_moyenne_glissante_gr_bb_ch_j_1;
        protected double m_moyenne_glissante_gr_bb_fr;
        protected double m_moyenne_glissante_gr_bb_fr_j_1;

        protected double m_moyenne_glissante_gr_dh_ch;
        protected double m_moyenne_glissante_gr_dh_ch_j_1;
        protected double m_moyenne_glissante_gr_dh_fr;
        protected double m_moyenne_glissante_gr_dh_fr_j_1;

        protected int m_nb_redemarrage;
        /// <summary>
        /// Sum of the oldest 24 values of the window at the last update. It is subtracted on the
        /// next day, when those hours leave the window.
        /// </summary>
        protected double m_somme_bbchaud_sur_le_28eme_jour_precedent;
        protected double m_somme_bbfroid_sur_le_28eme_jour_precedent;

        /// <summary>
        /// Both days start at 365 and are set by Init_Pas_de_Temps to Jour_annee minus one on a
        /// heating stop or a restart.
        /// </summary>
        protected int m_jour_arret_ch;
        protected int m_jour_redemmarage_ch;

        protected int m_Nb_debut_ch;
        protected int m_Nb_fin_ch;
        protected int m_Nb_debut_fr;
        protected int m_Nb_fin_fr;

        protected int m_jour_debut_ch;
        protected int m_jour_fin_ch;
        protected int m_jour_debut_fr;
        protected int m_jour_fin_fr;

        /// <summary>
        /// Starts from the calculation mode in Init, then Run overwrites it from the current
        /// authorisations.
        /// </summary>
        protected E_Saison m_saison_propre_au_groupe;

        protected abstract void Calcul_Autorisation_Gr_Ch();
        protected abstract void Calcul_Autorisation_Gr_Fr();
        protected abstract void Calcul_Moyenne_Glissante_Th_C();

        protected delegate void D_Calcul_Moyenne_Glissante();
        /// <summary>
        /// Bound by Init_Mode_Simu. Calling it before that binding throws NullReferenceException.
        /// </summary>
        protected D_Calcul_Moyenne_Glissante Calcul_Moyenne_Glissante;

        /// <summary>
        /// Stored as 1 or 0 so it can multiply the cooling authorisation sent by Run.
        /// </summary>
        protected int m_Is_Climatise;

        public int[] Ind_Occ
        {
            get { return m_Ind_Occ; }
            set { m_Ind_Occ = value; }
        }
        public Queue<double> Phi_crois_chaud_28jprec
        {
            get { return m_Phi_crois_chaud_28jprec; }
            set { m_Phi_crois_chaud_28jprec = value; }
        }
        public Queue<double> Phi_crois_froid_28jprec
        {
            get { return m_Phi_crois_froid_28jprec; }
            set { m_Phi_crois_froid_28jprec = value; }
        }
        public Queue<double> Phi_sys_prim_chaud_28jprec
        {
            get { return m_Phi_sys_prim_chaud_28jprec; }
            set { m_Phi_sys_prim_chaud_28jprec = value; }
        }
        public Queue<double> Phi_sys_prim_froid_28jprec
        {
            get { return m_Phi_sys_prim_froid_28jprec; }
            set { m_Phi_sys_prim_froid_28jprec = value; }
        }
        public Queue<double> ecart_op_inc_cons_ch_28jprec
        {
            get { return m_ecart_op_inc_cons_ch_28jprec; }
            set { m_ecart_op_inc_cons_ch_28jprec = value; }
        }
        public Queue<double> ecart_op_inc_cons_fr_28jprec
        {
            get { return m_ecart_op_inc_cons_fr_28jprec; }
            set { m_ecart_op_inc_cons_fr_28jprec = value; }
        }
        public int Aut_Ch_Eff
        {
            get { return m_Aut_Ch_Eff; }
            set { m_Aut_Ch_Eff_j_1 = m_Aut_Ch_Eff; m_Aut_Ch_Eff = value; }
        }
        public Queue<double> Psys_ch_28jprec
        {
            get { return m_Psys_ch_28jprec; }
            set { m_Psys_ch_28jprec = value; }
        }
        public Queue<double> Psys_fr_28jprec
        {
            get { return m_Psys_fr_28jprec; }
            set { m_Psys_fr_28jprec = value; }
        }
        public int cat_amb
        {
            get { return m_cat_amb; }
            set { m_cat_amb = value; }
        }
        public double Agr
        {
            get { return m_Agr; }
            set { m_Agr = value; }
        }
        public double seuil_debut_ch
        {
            get { return m_seuil_debut_ch; }
            set { m_seuil_debut_ch = value; }
        }
        public double seuil_fin_ch
        {
            get { return m_seuil_fin_ch; }
            set { m_seuil_fin_ch = value; }
        }
        public double seuil_debut_fr
        {
            get { return m_seuil_debut_fr; }
            set { m_seuil_debut_fr = value; }
        }
        public double seuil_fin_fr
        {
            get { return m_seuil_fin_fr; }
            set { m_seuil_fin_fr = value; }
        }

        public int Seuil_nb_redemarrage
        {
            get { return m_seuil_nb_redemarrage; }
            set { m_seuil_nb_redemarrage = value; }
        }

        public int jour_debut_ch
        {
            get { return m_jour_debut_ch; }
        }
        public int jour_fin_ch
        {
            get { return m_jour_fin_ch; }
        }
        public int jour_debut_fr
        {
            get { return m_jour_debut_fr; }
        }
        public int jour_fin_fr
        {
            get { return m_jour_fin_fr; }
        }

        public E_Saison saison_propre_au_groupe
        {
            get { return m_saison_propre_au_groupe; }
        }

        public int Aut_ch_pro
        {
            // Returns slot 7, the authorisation computed on the latest Run.
            get { return m_Aut_ch_pro[7]; }
        }

        public int Aut_fr_pro
        {
            get { return m_Aut_fr_pro[7]; }
        }

        /// <summary>
        /// Run invokes both events without a null check, so a handler must be attached first, for
        /// example by TestOnNullEvent.
        /// </summary>
        public delegate void D_OnNewSaison(int aAutorisation, int aId_Groupe);
        public event D_OnNewSaison OnCalculSaison_Chaud;
        public event D_OnNewSaison OnCalculSaison_Froid;

        /// <summary>
        /// The queues are created with room for 28 days of hourly values. Climat.Mode must already
        /// be set, because Init_Mode_Simu throws on an unsupported mode.
        /// </summary>
        protected COMETH_Saison_Groupe()
        {
            m_Phi_crois_chaud_28jprec = new Queue<double>(672);
            m_Phi_crois_froid_28jprec = new Queue<double>(672);
            m_Phi_sys_prim_chaud_28jprec = new Queue<double>(672);
            m_Phi_sys_prim_froid_28jprec = new Queue<double>(672);
            m_ecart_op_inc_cons_ch_28jprec = new Queue<double>(672);
            m_ecart_op_inc_cons_fr_28jprec = new Queue<double>(672);

            m_Psys_ch_28jprec = new Queue<double>(672);
            m_Psys_fr_28jprec = new Queue<double>(672);

            m_Aut_ch_pro = new List<int>(8);
            m_Aut_fr_pro = new List<int>(8);

            Init_Mode_Simu();
        }

        /// <summary>
        /// Takes the thresholds and the reference occupancy from the source, while Agr, group id
        /// and the air-conditioning flag come from the arguments. It then resets the state through
        /// Init and rebinds the averaging routine for the current mode.
        /// </summary>
        public virtual void Copy(ICOMETH_Saison_Groupe aSaisons, double a_Agr, int aId_groupe, bool aIs_Climatise)
        {
            this.m_cat_amb = aSaisons.cat_amb;
            this.m_Agr = a_Agr;
            this.m_seuil_debut_ch = aSaisons.seuil_debut_ch;
            this.m_seuil_fin_ch = aSaisons.seuil_fin_ch;
            this.m_seuil_debut_fr = aSaisons.seuil_debut_fr;
            this.m_seuil_fin_fr = aSaisons.seuil_fin_fr;
            this.m_Id_Groupe = aId_groupe;
            this.m_nbh_occ_ref = aSaisons.Nb_occ_ref;

            this.m_Is_Climatise = aIs_Climatise ? 1 : 0;

            Init();

            Init_Mode_Simu();
        }

        public virtual void Init()
        {
            // The occupancy array is reallocated here, so indicator values written before Init are
            // lost.
            int a = Cadenceur.Duree_Simul.Valeur;
            this.m_Ind_Occ = new int[a];

            this.m_nbh_occ_somme_ch = 0;
            this.m_nbh_occ_somme_fr = 0;
            this.m_nbh_occ_somme_ch_j_1 = 0;
            this.m_nbh_occ_somme_fr_j_1 = 0;

            // Appends eight zero slots, which Run later reads at indices 6 and 7. Calling Init a
            // second time appends eight more.
            for (int i = 0; i < 8; ++i)
            {
                this.m_Aut_ch_pro.Add(0);
                this.m_Aut_fr_pro.Add(0);
            }

            this.m_moyenne_glissante_gr_bb_ch = 0;
            this.m_moyenne_glissante_gr_bb_ch_j_1 = 0;
            this.m_moyenne_glissante_gr_bb_fr = 0;
            this.m_moyenne_glissante_gr_bb_fr_j_1 = 0;

            this.m_moyenne_glissante_gr_dh_ch = 0;
            this.m_moyenne_glissante_gr_dh_ch_j_1 = 0;
            this.m_moyenne_glissante_gr_dh_fr = 0;
            this.m_moyenne_glissante_gr_dh_fr_j_1 = 0;

            this.m_jour_debut_ch = new int();
            this.m_jour_debut_fr = new int();
            this.m_jour_fin_ch = new int();
            this.m_jour_fin_fr = new int();

            // Heating starts as effectively on, and the stop and restart days start at 365. With
            // these defaults the heating degree-hour window is restarted on day 253.
            this.m_Aut_Ch_Eff_j_1 = 1;
            this.m_Aut_Ch_Eff = 1;
            this.m_jour_arret_ch = 365;
            this.m_jour_redemmarage_ch = 365;

            // Modes averaged with Th-B or Th-C start in winter, and modes whose averaging is Th-E
            // start in summer. Any other mode is rejected, as in Init_Mode_Simu.
            if (Climat.Mode.Valeur == E_Mode_de_calcul.RE2012oLD ||
                Climat.Mode.Valeur == E_Mode_de_calcul.ThC ||
                Climat.Mode.Valeur == E_Mode_de_calcul.COMETH_ThB_0 ||
                Climat.Mode.Valeur == E_Mode_de_calcul.ThC_P2018 ||
                Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV_HYD ||
                Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD)
            {
                m_saison_propre_au_groupe = E_Saison.Hivernale;
            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.ThE ||
                Climat.Mode.Valeur == E_Mode_de_calcul.ThCE_E3C1 ||
                Climat.Mode.Valeur == E_Mode_de_calcul.ThBis_P2010)
            {
                this.m_saison_propre_au_groupe = E_Saison.Estivale;
            }
            else
            {
                // En théorie, on ne devrait jamais passer dans ce else
                throw new NotSupportedException("Mode de calcul non supporté");
            }
        }

        /// <summary>
        /// Th-B runs the full average-and-authorise sequence here. Th-C is left to the subclass,
        /// and Th-E forces summer authorisations. Any mode outside the three sets throws.
        /// </summary>
        protected void Init_Mode_Simu()
        {
            E_Mode_de_calcul a = Climat.Mode.Valeur;
            if ((a == E_Mode_de_calcul.RE2012oLD) || (a == E_Mode_de_calcul.COMETH_ThB_0) || (a == E_Mode_de_calcul.CALCUL_GV) || (a == E_Mode_de_calcul.CALCUL_GV_HYD))
            {
                Calcul_Moyenne_Glissante = Calcul_Moyenne_Glissante_Th_B;
                return;
            }
            if ((a == E_Mode_de_calcul.ThC) || (a == E_Mode_de_calcul.ThC_P2018) || (a == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE) || (a == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD))
            {
                Calcul_Moyenne_Glissante = Calcul_Moyenne_Glissante_Th_C;
                return;
            }
            if (((a == E_Mode_de_calcul.ThE) || (a == E_Mode_de_calcul.ThCE_E3C1)) || (a == E_Mode_de_calcul.ThBis_P2010))
            {
                Calcul_Moyenne_Glissante = Calcul_Moyenne_Glissante_Th_E;
                return;
            }
            else
            {
                throw new NotSupportedException("Mode de calcul non supporté");
            }
        }

        /// <summary>
        /// Only runs when heating was not authorised on the previous step (slot 6 is 0). It
        /// computes a degree-hour sum and an occupied-hour count over the days since heating
        /// stopped, capped at a 28-day sliding window.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Gr_DegresHeures_Chaud()
        {
            if (m_Aut_ch_pro[6] == 0)
            {
                int a = Cadenceur.JourDepuisDebutDuCalcul.Valeur;
                int b = Cadenceur.T_Simul.Valeur;
                double[] ArrayEcartOpInc = m_ecart_op_inc_cons_ch_28jprec.ToArray();
                int c1 = ArrayEcartOpInc.Length - 1;
                // Entered from the day after the recorded stop, or from day 253 whatever the stop
                // day.
                if ((a >= (m_jour_arret_ch + 1)) || (a >= 253))
                {
                    if ((a == (m_jour_arret_ch + 1)) || (a == 253))
                    {
                        // Restart: both sums are rebuilt from the last day only.
                        // Ind_Occ[b-24..b-1] are the 24 hours before step b, and the last 24 queue
                        // entries are that same day.
                        this.m_nbh_occ_somme_ch = 0;
                        this.m_moyenne_glissante_gr_dh_ch = 0;
                        int c = 0;
                        while (c < 24)
                        {
                            this.m_nbh_occ_somme_ch += this.m_Ind_Occ[((b + c) - 24)];
                            this.m_moyenne_glissante_gr_dh_ch += ArrayEcartOpInc[c1 - c];
                            c++;
                        }
                    }
                    else if ((a <= (m_jour_arret_ch + 29)) || (a > 253 && a <= 281))
                    {
                        // Growth phase: for example, with a stop on day 100, days 102 to 129 add
                        // one more day to yesterday's sums without removing any.
                        this.m_nbh_occ_somme_ch = this.m_nbh_occ_somme_ch_j_1;
                        int d = 0;
                        while (d < 24)
                        {
                            this.m_nbh_occ_somme_ch += this.m_Ind_Occ[((b + d) - 24)];
                            d++;
                        }
                        this.m_moyenne_glissante_gr_dh_ch = this.m_moyenne_glissante_gr_dh_ch_j_1;
                        int c = 0;
                        while (c < 24)
                        {
                            this.m_moyenne_glissante_gr_dh_ch += ArrayEcartOpInc[c1 - c];
                            c++;
                        }
                    }
                    else
                    {
                        // Sliding phase: adds the newest day and removes the hours 672 steps
                        // earlier. This requires b of at least 672.
                        this.m_nbh_occ_somme_ch = this.m_nbh_occ_somme_ch_j_1;
                        int c = 0;
                        while (c < 24)
                        {
                            this.m_nbh_occ_somme_ch += this.m_Ind_Occ[((b + c) - 24)] - this.m_Ind_Occ[((b + c) - 672)];
                            c++;
                        }
                        this.m_moyenne_glissante_gr_dh_ch = this.m_moyenne_glissante_gr_dh_ch_j_1;
                        int d = 0;
                        while (d < 24)
                        {
                            // Entries 648..671 are the newest day and 0..23 the oldest day in the
                            // queue copy.
                            this.m_moyenne_glissante_gr_dh_ch += ArrayEcartOpInc[d + 648] - ArrayEcartOpInc[d];
                            d++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only runs when heating was authorised on the previous step, and only up to day 183 of
        /// the year. It keeps the mean gross heating need per hour, divided by Agr.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Chaud(double[] aListBesoinConso)
        {
            if (m_Aut_ch_pro[6] == 1)
            {
                int a = Cadenceur.Jour_annee.Valeur;
                if (a <= 183)
                {
                    // Without a restart, the window is a fixed 672 hours starting on day 57.
                    if (m_nb_redemarrage == 0)
                    {
                        if (a == 57)
                        {
                            // Initial mean over the whole window. For example, a total of 6720
                            // with Agr 10 gives 6720 / (10 × 672) = 1.
                            m_nbh_total_somme = 672;
                            double b = 0;
                            this.m_somme_bbchaud_sur_le_28eme_jour_precedent = 0;
                            int d;
                            for (d = 0; d < 24; ++d)
                            {
                                this.m_somme_bbchaud_sur_le_28eme_jour_precedent += aListBesoinConso[d];
                            }
                            b = this.m_somme_bbchaud_sur_le_28eme_jour_precedent;
                            for (d = 24; d < m_nbh_total_somme; d++)
                            {
                                b += aListBesoinConso[d];
                            }
                            this.m_moyenne_glissante_gr_bb_ch = b / (m_Agr * m_nbh_total_somme);
                        }
                        else if (a > 57 && a <= 183)
                        {
                            // Incremental update: a newest-day sum of 480 and a dropped-day sum of
                            // 240 with Agr 10 add (240 / 672) / 10 ≈ 0.0357 to yesterday's mean.
                            this.m_moyenne_glissante_gr_bb_ch = this.m_moyenne_glissante_gr_bb_ch_j_1;
                            double c = 0;
                            int d;
                            for (d = 0; d < 24; ++d)
                            {
                                c += aListBesoinConso[648 + d];
                            }
                            c -= this.m_somme_bbchaud_sur_le_28eme_jour_precedent;
                            c /= m_nbh_total_somme;
                            this.m_moyenne_glissante_gr_bb_ch += c / m_Agr;
                            // Remembers the current oldest day, which is the one to drop on the
                            // next update.
                            this.m_somme_bbchaud_sur_le_28eme_jour_precedent = 0;
                            for (d = 0; d < 24; ++d)
                            {
                                this.m_somme_bbchaud_sur_le_28eme_jour_precedent += aListBesoinConso[d];
                            }
                        }
                    }
                    else
                    {
                        // After a restart, the window restarts seven days later over the last 168
                        // hours, entries 504..671.
                        if (a == m_jour_redemmarage_ch + 7)
                        {
                            m_nbh_total_somme = 168;
                            double f = 0;
                            int g;
                            for (g = 0; g < m_nbh_total_somme; ++g)
                            {
                                f += aListBesoinConso[504 + g];
                            }
                            this.m_moyenne_glissante_gr_bb_ch = f / (m_Agr * m_nbh_total_somme);
                        }
                        else if (a < m_jour_redemmarage_ch + 28)
                        {
                            // Any other day before the restart plus 28 takes this branch,
                            // including days before the restart plus 7. The window grows by 24
                            // hours without dropping any.
                            double f = m_nbh_total_somme;
                            m_nbh_total_somme += 24;
                            this.m_somme_bbchaud_sur_le_28eme_jour_precedent = 0;
                            int g;
                            for (g = 0; g < 24; ++g)
                            {
                                this.m_somme_bbchaud_sur_le_28eme_jour_precedent += aListBesoinConso[648 + g];
                            }
                            // Weighted mean: 168 hours at mean 2 plus a newest day of 480 with Agr
                            // 10 gives (168 × 2 + 48) / 192 = 2.
                            this.m_moyenne_glissante_gr_bb_ch = (f * this.m_moyenne_glissante_gr_bb_ch
                                                              + this.m_somme_bbchaud_sur_le_28eme_jour_precedent / m_Agr)
                                                              / this.m_nbh_total_somme;
                            // The field is reset to the oldest day only after its temporary use
                            // for the newest day in the weighted mean above.
                            this.m_somme_bbchaud_sur_le_28eme_jour_precedent = 0;
                            for (g = 0; g < 24; ++g)
                            {
                                this.m_somme_bbchaud_sur_le_28eme_jour_precedent += aListBesoinConso[g];
                            }
                        }
                        else
                        {
                            // From the restart plus 28, the window is back to a full 672-hour
                            // sliding mean.
                            m_nbh_total_somme = 672;
                            this.m_moyenne_glissante_gr_bb_ch = this.m_moyenne_glissante_gr_bb_ch_j_1;
                            double h = 0;
                            int g;
                            for (g = 0; g < 24; ++g)
                            {
                                h += aListBesoinConso[648 + g];
                            }
                            h -= this.m_somme_bbchaud_sur_le_28eme_jour_precedent;
                            h /= m_nbh_total_somme;
                            this.m_moyenne_glissante_gr_bb_ch += h / m_Agr;
                            this.m_somme_bbchaud_sur_le_28eme_jour_precedent = 0;
                            for (g = 0; g < 24; ++g)
                            {
                                this.m_somme_bbchaud_sur_le_28eme_jour_precedent += aListBesoinConso[g];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has no authorisation guard. It builds the cooling degree-hour sum and occupied-hour
        /// count from calculation day 8, and freezes them after day 182 at their last values.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Gr_DegresHeures_Froid()
        {
            int a = Cadenceur.JourDepuisDebutDuCalcul.Valeur;
            int b = Cadenceur.T_Simul.Valeur;
            double[] ArrayEcartOpInc = m_ecart_op_inc_cons_fr_28jprec.ToArray();
            int c1 = ArrayEcartOpInc.Length - 1;
            if (a >= 8)
            {
                if (a == 8)
                {
                    // The occupancy count starts from the reference hours rather than from
                    // Ind_Occ, and the degree-hour sum starts from the last 168 entries (seven
                    // days).
                    this.m_nbh_occ_somme_fr = this.m_nbh_occ_ref;
                    this.m_moyenne_glissante_gr_dh_fr = 0;
                    int c = 0;
                    while (c < 168)
                    {
                        this.m_moyenne_glissante_gr_dh_fr += ArrayEcartOpInc[c1 - c];
                        c++;
                    }
                }
                else if (a <= 36)
                {
                    // Days 9 to 36 only accumulate: the 24 hours before step b and the newest 24
                    // queue entries.
                    this.m_nbh_occ_somme_fr = this.m_nbh_occ_somme_fr_j_1;
                    int c = 1;
                    while (c <= 24)
                    {
                        this.m_nbh_occ_somme_fr = this.m_nbh_occ_somme_fr + this.m_Ind_Occ[b - c];
                        c++;
                    }
                    this.m_moyenne_glissante_gr_dh_fr = this.m_moyenne_glissante_gr_dh_fr_j_1;
                    int d = 0;
                    while (d < 24)
                    {
                        this.m_moyenne_glissante_gr_dh_fr += ArrayEcartOpInc[c1 - d];
                        d++;
                    }
                }
                else if (a <= 182)
                {
                    // Days 37 to 182 slide. Each update adds hours b-24..b-1 and removes hours
                    // b-672..b-649.
                    this.m_nbh_occ_somme_fr = this.m_nbh_occ_somme_fr_j_1;
                    int c = 1;
                    while (c <= 24)
                    {
                        this.m_nbh_occ_somme_fr += this.m_Ind_Occ[((b + c) - 25)] - this.m_Ind_Occ[((b + c) - 673)];
                        c++;
                    }
                    this.m_moyenne_glissante_gr_dh_fr = this.m_moyenne_glissante_gr_dh_fr_j_1;
                    int d = 0;
                    while (d < 24)
                    {
                        this.m_moyenne_glissante_gr_dh_fr += ArrayEcartOpInc[d + 648] - ArrayEcartOpInc[d];
                        d++;
                    }
                }
            }
        }

        /// <summary>
        /// From day 246 of the year on, with no upper day, it keeps the mean hourly gross cooling
        /// need over a fixed 672-hour window, divided by Agr.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(double[] aBesoinConsoFroid)
        {
            int a = Cadenceur.Jour_annee.Valeur;
            int b = Cadenceur.T_Simul.Valeur;
            if (a >= 246)
            {
                if (a == 246)
                {
                    // Full recompute on day 246. The oldest day's sum is kept for the next update.
                    this.m_moyenne_glissante_gr_bb_fr = 0;
                    double c = 0;
                    this.m_somme_bbfroid_sur_le_28eme_jour_precedent = 0;
                    int e = 0;
                    while (e < 24)
                    {
                        this.m_somme_bbfroid_sur_le_28eme_jour_precedent += aBesoinConsoFroid[e];
                        e++;
                    }
                    c = this.m_somme_bbfroid_sur_le_28eme_jour_precedent;
                    for (e = 24; e < 672; e++)
                    {
                        c += aBesoinConsoFroid[e];
                    }
                    this.m_moyenne_glissante_gr_bb_fr += c / (m_Agr * 672d);
                }
                else
                {
                    // Incremental update: adds the newest day minus the dropped day, divided by
                    // Agr × 672, then stores the new oldest day.
                    this.m_moyenne_glissante_gr_bb_fr = this.m_moyenne_glissante_gr_bb_fr_j_1;
                    double d = 0;
                    int e = 0;
                    while (e < 24)
                    {
                        d += aBesoinConsoFroid[648 + e];
                        e++;
                    }
                    d -= this.m_somme_bbfroid_sur_le_28eme_jour_precedent;
                    this.m_moyenne_glissante_gr_bb_fr += d / (m_Agr * 672d);
                    this.m_somme_bbfroid_sur_le_28eme_jour_precedent = 0;
                    for (e = 0; e < 24; ++e)
                    {
                        this.m_somme_bbfroid_sur_le_28eme_jour_precedent += aBesoinConsoFroid[e];
                    }
                }
            }
        }

        /// <summary>
        /// These variants differ only in the queue used: growth cooling flux, or primary system
        /// cooling flux.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid_en_mode_ThB()
        {
            Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(m_Phi_crois_froid_28jprec.ToArray());
        }

        protected void Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid_en_mode_ThC()
        {
            Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(m_Phi_sys_prim_froid_28jprec.ToArray());
        }

        /// <summary>
        /// Must run before the averaging. It shifts both histories so that slot 6 holds the last
        /// authorisation and slot 7 is reset to 0, and it saves yesterday's sums.
        /// </summary>
        protected void Init_Pas_de_Temps()
        {
            m_Aut_ch_pro.RemoveAt(0);
            m_Aut_ch_pro.Add(0);
            m_Aut_fr_pro.RemoveAt(0);
            m_Aut_fr_pro.Add(0);

            m_nbh_occ_somme_ch_j_1 = m_nbh_occ_somme_ch;
            m_nbh_occ_somme_fr_j_1 = m_nbh_occ_somme_fr;

            m_moyenne_glissante_gr_dh_ch_j_1 = m_moyenne_glissante_gr_dh_ch;
            m_moyenne_glissante_gr_bb_ch_j_1 = m_moyenne_glissante_gr_bb_ch;

            m_moyenne_glissante_gr_dh_fr_j_1 = m_moyenne_glissante_gr_dh_fr;
            m_moyenne_glissante_gr_bb_fr_j_1 = m_moyenne_glissante_gr_bb_fr;

            // A change is only seen if Aut_Ch_Eff was assigned since the last step. Until it is
            // assigned again, the same change is detected and the day re-recorded on each Run.
            if ((m_Aut_Ch_Eff_j_1 == 1) && (m_Aut_Ch_Eff == 0))
                m_jour_arret_ch = Cadenceur.Jour_annee.Valeur - 1;
            else if ((m_Aut_Ch_Eff_j_1 == 0) && (m_Aut_Ch_Eff == 1))
                m_jour_redemmarage_ch = Cadenceur.Jour_annee.Valeur - 1;
        }

        /// <summary>
        /// Sequence per call: shift and save state, average and authorise, classify the season,
        /// then notify listeners.
        /// </summary>
        public void Run()
        {
            Init_Pas_de_Temps();
            Calcul_Moyenne_Glissante();
            // Slot values other than 0 or 1 match no branch and keep the previous season.
            if ((m_Aut_ch_pro[7] == 1) && (m_Aut_fr_pro[7] == 0))
            {
                m_saison_propre_au_groupe = E_Saison.Hivernale;
            }
            else if ((m_Aut_ch_pro[7] == 0) && (m_Aut_fr_pro[7] == 0))
            {
                m_saison_propre_au_groupe = E_Saison.Mixte;
            }
            else if ((m_Aut_ch_pro[7] == 0) && (m_Aut_fr_pro[7] == 1))
            {
                m_saison_propre_au_groupe = E_Saison.Estivale;
            }
            else if ((m_Aut_ch_pro[7] == 1) && (m_Aut_fr_pro[7] == 1))
            {
                m_saison_propre_au_groupe = E_Saison.Intermediaire;
            }
            OnCalculSaison_Chaud(m_Aut_ch_pro[7], m_Id_Groupe);
            // Multiplying by m_Is_Climatise makes a group without air conditioning always report
            // cooling as 0.
            OnCalculSaison_Froid(m_Aut_fr_pro[7] * m_Is_Climatise, m_Id_Groupe);
        }

        /// <summary>
        /// Each authorisation is computed right after its degree-hour and gross-need updates on the
        /// same step. Heating is handled before cooling.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Th_B()
        {
            Calcul_Moyenne_Glissante_Gr_DegresHeures_Chaud();
            Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Chaud(m_Phi_crois_chaud_28jprec.ToArray());
            Calcul_Autorisation_Gr_Ch();
            Calcul_Moyenne_Glissante_Gr_DegresHeures_Froid();
            Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(m_Phi_crois_froid_28jprec.ToArray());
            Calcul_Autorisation_Gr_Fr();
        }

        /// <summary>
        /// Summer is forced: with heating 0 and cooling 1, Run classifies the season as Estivale on
        /// each call.
        /// </summary>
        protected void Calcul_Moyenne_Glissante_Th_E()
        {
            this.m_Aut_ch_pro[7] = 0;
            this.m_Aut_fr_pro[7] = 1;
        }

        /// <summary>
        /// Attaches the empty handlers below when no listener is registered, so the unguarded
        /// invocations in Run cannot throw for lack of a handler.
        /// </summary>
        internal void TestOnNullEvent()
        {
            if (OnCalculSaison_Chaud == null)
            {
                OnCalculSaison_Chaud += COMETH_Saison_Groupe_OnCalculSaison_Chaud;
            }

            if (OnCalculSaison_Froid == null)
            {
                OnCalculSaison_Froid += COMETH_Saison_Groupe_OnCalculSaison_Froid;
            }
        }

        protected void COMETH_Saison_Groupe_OnCalculSaison_Chaud(int aAutorisation, int aId_Groupe) { }
        protected void COMETH_Saison_Groupe_OnCalculSaison_Froid(int aAutorisation, int aId_Groupe) { }

    }
}
