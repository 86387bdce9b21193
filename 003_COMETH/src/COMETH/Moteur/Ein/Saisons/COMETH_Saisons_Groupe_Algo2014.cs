/*
 * Decides each day the heating and cooling authorisations for a group under the 2014 scheme,
 * starting from initial values set in Init. Copied day numbers define a season where the
 * authorisation is forced to 1, an off span where it is 0, and transition days decided by
 * yesterday's value and rolling averages. In transition days, counters limit how often it may
 * switch on or off. The heating season test uses OR so it can span the end of the year, while
 * cooling uses AND. Calcul_Moyenne_Glissante_Th_C computes each direction's averages before its
 * authorisation.
 */
using COMETH.Data.Entree.Ein.Data_Saison;
using RE2020.Extensions.Enums;
using System;
using System.Linq;

namespace COMETH.Moteur.Ein.Saisons {
    internal class COMETH_Saisons_Groupe_Algo2014 : COMETH_Saison_Groupe {

        #region ATTRIBUTS

        // Autorisation d'émission de chauffe initiale
        private Int32 m_Aut_ch_initiale;
        // Autorisation d'émission de froid initiale
        private Int32 m_Aut_fr_initiale;
        // Date Jour 1 chauffe
        private Int32 m_jour_debut_vrai_ch;
        // Date Jour 1 arrêt chauffe
        private Int32 m_jour_fin_vrai_ch;
        // Date Jour 2 pour calcul degrés jours chauds
        private Int32 m_jour_debut_faux_ch;
        // Date Jour 2 pour calcul degrés jours froids
        private Int32 m_jour_fin_faux_ch;
        // Date Jour 1 froid
        private Int32 m_jour_debut_vrai_fr;
        // Date Jour 1 arrêt froid
        private Int32 m_jour_fin_vrai_fr;
        // Date Jour 2 pour calcul degrés jours chauds
        private Int32 m_jour_debut_faux_fr;
        // Date Jour 2 pour calcul degrés jours froids
        private Int32 m_jour_fin_faux_fr;
        // Seuil basculement haute
        private Int32 m_seuil_nb_basculement_ch;
        // Seuil basculement haute
        private Int32 m_seuil_nb_basculement_fr;

        #endregion

        #region CONSTRUCTEUR

        public COMETH_Saisons_Groupe_Algo2014() : base() { }

        #endregion

        #region METHODES

        /// <summary>
        /// Reads the Algo2014 fields through an `as` cast, so data of another type yields null and
        /// fails on the first read; base.Copy runs last.
        /// </summary>
        public override void Copy(ICOMETH_Saison_Groupe aSaisons, Double a_Agr, Int32 aId_groupe, bool aIs_Climatise) {

            COMETH_Data_Saison_Groupe_Algo2014 _saison = aSaisons as COMETH_Data_Saison_Groupe_Algo2014;
            this.m_Aut_ch_initiale = _saison.Aut_ch_initiale;
            this.m_Aut_fr_initiale = _saison.Aut_fr_initiale;
            // Dans le cas de l'algo2014, les dates de SOH3-S9 sont réinjectées dans le shéma
            this.m_jour_debut_vrai_ch = _saison.jour_debut_vrai_ch;
            this.m_jour_fin_vrai_ch = _saison.jour_fin_vrai_ch;
            this.m_jour_debut_faux_ch = _saison.jour_debut_faux_ch;
            this.m_jour_fin_faux_ch = _saison.jour_fin_faux_ch;
            this.m_jour_debut_vrai_fr = _saison.jour_debut_vrai_fr;
            this.m_jour_fin_vrai_fr = _saison.jour_fin_vrai_fr;
            this.m_jour_debut_faux_fr = _saison.jour_debut_faux_fr;
            this.m_jour_fin_faux_fr = _saison.jour_fin_faux_fr;

            this.m_seuil_nb_basculement_ch = _saison.seuil_nb_basculement_ch;
            this.m_seuil_nb_basculement_fr = _saison.seuil_nb_basculement_fr;

            base.Copy(aSaisons, a_Agr, aId_groupe, aIs_Climatise);
        }

        /// <summary>
        /// base.Init runs first, so the initial authorisations written at index Jour are not
        /// overwritten by it.
        /// </summary>
        public override void Init() {
            base.Init();
            this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = this.m_Aut_ch_initiale;
            this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = this.m_Aut_fr_initiale;
        }

        protected override void Calcul_Autorisation_Gr_Ch() {

            #region ALGO CHAUD

            Int32 _jour_j = this.Cadenceur.Jour_annee.Valeur;

            // Jour dans période de chauffe
            if (_jour_j > this.m_jour_debut_vrai_ch || _jour_j < this.m_jour_fin_vrai_ch) {

                // Heating season covers days after debut_vrai_ch or before fin_vrai_ch; with
                // bounds 280 and 120 it covers day 300 and day 50. Both switch counters are reset
                // here.
                this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                this.m_Nb_debut_ch = 0;
                this.m_Nb_fin_ch = 0;

                // Jour pas dans période de chauffe
            } else if (_jour_j > this.m_jour_debut_faux_ch && _jour_j < this.m_jour_fin_faux_ch) {

                // Off span strictly between debut_faux_ch and fin_faux_ch. Only the start counter
                // is reset, so the switch-off count carries into the next transition.
                this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                this.m_Nb_debut_ch = 0;
            } else {

                // Selon ta valeur de l'autorisation au jour précédent, on recalcule l'autorisation de chauffe (m_Aut_ch_pro)
                // Dans le cas d'un état à 1 on utilise seuil_fin sinon seuil_debut

                if (this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 1) {
                    // Heating on yesterday turns off only if index 0 of the history is also 1, the
                    // raw-needs average is at or below the end threshold, and switch-ons have not
                    // exceeded m_seuil_nb_basculement_ch. With a limit of 2, after three
                    // switch-ons heating stays on. Each switch-off raises m_Nb_fin_ch.
                    if (this.m_Aut_ch_pro[0] == 1
                        && this.m_moyenne_glissante_gr_bb_ch <= this.m_seuil_fin_ch
                        && !(this.m_Nb_debut_ch > this.m_seuil_nb_basculement_ch)) {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                        this.m_Nb_fin_ch++;
                    } else {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                    }
                } else {
                    // Heating off yesterday switches on when the degree-hour average reaches the
                    // threshold scaled by max(0.5, occupied hours / (4 * reference)) and
                    // switch-offs have not exceeded the limit.
                    Double _seuil_debut_adapt = this.m_seuil_debut_ch * Math.Max(0.5, this.m_nbh_occ_somme_ch / (4.0 * this.m_nbh_occ_ref));
                    if (this.m_moyenne_glissante_gr_dh_ch >= _seuil_debut_adapt && this.m_Nb_fin_ch <= this.m_seuil_nb_basculement_ch) {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                        this.m_Nb_debut_ch++;
                    } else {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                    }
                }
            }


            #endregion
        }

        protected override void Calcul_Autorisation_Gr_Fr() {

            #region ALGO FROID

            Int32 _jour_j = this.Cadenceur.Jour_annee.Valeur;

            // Jour dans période de froid
            if (_jour_j > this.m_jour_debut_vrai_fr && _jour_j < this.m_jour_fin_vrai_fr) {

                // Cooling season strictly between debut_vrai_fr and fin_vrai_fr, resetting both
                // counters.
                this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                this.m_Nb_debut_fr = 0;
                this.m_Nb_fin_fr = 0;

                // Jour pas dans période de froid
            } else if (_jour_j > this.m_jour_debut_faux_fr || _jour_j < this.m_jour_fin_faux_fr) {

                // Off when the day is after debut_faux_fr or before fin_faux_fr, a span that wraps
                // the end of the year. Only the start counter is reset.
                this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                this.m_Nb_debut_fr = 0;
            } else {

                // Selon ta valeur de l'autorisation au jour précédent, on recalcule l'autorisation de froid (m_Aut_fr_pro)
                // Dans le cas d'un état à 1 on utilise seuil_fin sinon seuil_debut
                if (this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 1) {
                    // Same switch-off rule as heating, using the cooling average, threshold and
                    // counters.
                    if (this.m_Aut_fr_pro[0] == 1
                        && this.m_moyenne_glissante_gr_bb_fr <= this.m_seuil_fin_fr
                        && !(this.m_Nb_debut_fr > this.m_seuil_nb_basculement_fr)) {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                        this.m_Nb_fin_fr++;
                    } else {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                    }

                } else {
                    // Same switch-on rule as heating, with the cooling occupied hours and
                    // switch-off count.
                    Double _seuil_debut_adapt = this.m_seuil_debut_fr * Math.Max(0.5, this.m_nbh_occ_somme_fr / (4.0 * this.m_nbh_occ_ref));
                    if (this.m_moyenne_glissante_gr_dh_fr >= _seuil_debut_adapt && this.m_Nb_fin_fr <= this.m_seuil_nb_basculement_fr) {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                        this.m_Nb_debut_fr++;
                    } else {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                    }

                    // RT2012 - Froid_T_C - Ajout autotoff & adapt
                    if (!(this.m_Is_Climatise == 1)) {
                        // Only after the switch-on test, a group not air conditioned is forced on
                        // in the RT2005 heating modes with Is_Conf_Adapt, bypassing both the
                        // threshold and the counter.
                        if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                            if (this.Climat.Is_Conf_Adapt) this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Raw needs come from the m_Psys buffers; each authorisation follows its own direction's
        /// averages.
        /// </summary>
        protected override void Calcul_Moyenne_Glissante_Th_C() {
            this.Calcul_Moyenne_Glissante_Gr_DegresHeures_Chaud();
            this.Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Chaud(this.m_Psys_ch_28jprec.ToArray());
            this.Calcul_Autorisation_Gr_Ch();

            this.Calcul_Moyenne_Glissante_Gr_DegresHeures_Froid();
            this.Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(this.m_Psys_fr_28jprec.ToArray());
            this.Calcul_Autorisation_Gr_Fr();

        }

        #endregion

    }
}
