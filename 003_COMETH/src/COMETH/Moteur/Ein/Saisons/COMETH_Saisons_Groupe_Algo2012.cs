/*
 * Decides each day whether heating and cooling are authorised for a group under the 2012 scheme.
 * The day of the year falls into one of four periods bounded by the copied day numbers: a full
 * period forces the authorisation, an off period forbids it, and two intermediate periods either
 * carry yesterday's value or compare rolling degree-hour and raw-need averages with start and end
 * thresholds. Each result is written at index Jour of the authorisation histories, whose index
 * Jour - 1 holds yesterday. Calcul_Moyenne_Glissante_Th_C fixes the order: heating averages,
 * heating authorisation, then the same for cooling.
 */
using COMETH.Data.Entree.Ein.Data_Saison;
using RE2020.Extensions.Enums;
using System;
using System.Linq;

namespace COMETH.Moteur.Ein.Saisons {
    /// <summary>
    /// Classe qui gère le fonctionnement de la saison de chauffe en fonction de l'algorithme 2012
    /// </summary>
    internal class COMETH_Saisons_Groupe_Algo2012 : COMETH_Saison_Groupe {

        #region ATTRIBUTS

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

        #endregion

        #region CONSTRUCTEUR

        public COMETH_Saisons_Groupe_Algo2012() : base() { }

        #endregion

        #region METHODES

        /// <summary>
        /// The `as` cast yields null for data of another type, so a mismatched object throws
        /// NullReferenceException on the first field read. The restart limit is assigned after
        /// base.Copy, so this value is the one that remains.
        /// </summary>
        public override void Copy(ICOMETH_Saison_Groupe aSaisons, double a_Agr, int aId_groupe, bool aIs_Climatise) {

            COMETH_Data_Saison_Groupe_Algo2012 _saison = aSaisons as COMETH_Data_Saison_Groupe_Algo2012;
            this.m_jour_debut_vrai_ch = _saison.jour_debut_vrai_ch;
            this.m_jour_fin_vrai_ch = _saison.jour_fin_vrai_ch;
            this.m_jour_debut_faux_ch = _saison.jour_debut_faux_ch;
            this.m_jour_fin_faux_ch = _saison.jour_fin_faux_ch;
            this.m_jour_debut_vrai_fr = _saison.jour_debut_vrai_fr;
            this.m_jour_fin_vrai_fr = _saison.jour_fin_vrai_fr;
            this.m_jour_debut_faux_fr = _saison.jour_debut_faux_fr;
            this.m_jour_fin_faux_fr = _saison.jour_fin_faux_fr;

            base.Copy(aSaisons, a_Agr, aId_groupe, aIs_Climatise);
            this.m_seuil_nb_redemarrage = (aSaisons as COMETH_Data_Saison_Groupe_Algo2012).Seuil_nb_redemarrage;
        }

        /// <summary>
        /// The periods are tested in order and the first match wins, so each is reachable only if
        /// fin_vrai_ch &lt;= debut_faux_ch &lt;= fin_faux_ch. For example, with 120, 150 and 270,
        /// day 100 is full heating, day 140 intermediate with hold, day 200 off and day 300
        /// intermediate without hold.
        /// </summary>
        protected override void Calcul_Autorisation_Gr_Ch() {

            #region ALGO CHAUD

            Int32 _jour_j = this.Cadenceur.Jour_annee.Valeur;

            // Période de pleine chauffe dont les autorisations sont figées sur la période
            if (_jour_j <= this.m_jour_fin_vrai_ch) {
                // Full heating forces 1, except in the two RT2005 heating modes with
                // Is_Conf_Adapt, where the check below resets it to 0.
                this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;

                // RT2012 - Chauffage - Téch_Exté: Ajout auto off/Adapt
                if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                    if (this.Climat.Is_Conf_Adapt) this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                }


            } else if (_jour_j <= this.m_jour_debut_faux_ch) { // Période de chauffe intermédiaire

                // If heating was on yesterday, it is held unless two things are true: the rolling
                // raw-needs average has fallen to the end threshold, and every entry before index
                // Jour is 1, which the loop checks by summing them against Jour. A single 0 among
                // them keeps heating on.
                if (this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 1) {

                    Int32 _Nb_7J_Maintien_On = 0;
                    for (Int32 _idx = 0; _idx < (Int32)COMETH_Ordonnanceur.enumPas_temporel.Jour; _idx++) {
                        _Nb_7J_Maintien_On += this.m_Aut_ch_pro[_idx];
                    }
                    if (this.m_moyenne_glissante_gr_bb_ch <= this.m_seuil_fin_ch && _Nb_7J_Maintien_On == ((Int32)COMETH_Ordonnanceur.enumPas_temporel.Jour)) {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;

                    } else {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;

                    }
                } else {
                    // When yesterday was off and m_Aut_Ch_Eff is 1, heating stays off; the restart
                    // test below only runs when it is not 1.
                    if (this.m_Aut_Ch_Eff == 1) {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;

                    } else {
                        // Evolution: Facteur de correction
                        Double _seuil_debut_adapt = this.m_seuil_debut_ch * Math.Max(0.5, this.m_nbh_occ_somme_ch / (4.0 * this.m_nbh_occ_ref));

                        // The start threshold is scaled by max(0.5, m_nbh_occ_somme_ch / (4 *
                        // m_nbh_occ_ref)). With a threshold of 10 and a reference of 10, a sum of
                        // 20 gives 5 and a sum of 60 gives 15. Restarts are also capped by
                        // m_seuil_nb_redemarrage, and each one raises m_nb_redemarrage, which
                        // nothing here resets.
                        if (this.m_moyenne_glissante_gr_dh_ch >= _seuil_debut_adapt
                            && this.m_nb_redemarrage < this.m_seuil_nb_redemarrage) {
                            this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                            this.m_nb_redemarrage++;

                        } else {
                            this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                        }
                    }

                }

                // Applied after either branch, so in the RT2005 heating modes with Is_Conf_Adapt
                // this intermediate period always ends at 0.
                if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                    if (this.Climat.Is_Conf_Adapt) this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                }


            } else if (_jour_j <= this.m_jour_fin_faux_ch) { // Période off chauffe

                // Off period: no heating whatever the averages.
                this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;

            } else { // Période de chauffe intermédiaire sans maintien de la chauffe (HYP0)

                // Without hold, an off yesterday can switch on when the degree-hour average
                // reaches the scaled threshold, with no restart cap. An on yesterday is simply
                // carried over.
                if (this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 0) {

                    // Evolution: Facteur de correction
                    Double _seuil_debut_adapt = this.m_seuil_debut_ch * Math.Max(0.5, this.m_nbh_occ_somme_ch / (4.0 * this.m_nbh_occ_ref));

                    if (this.m_moyenne_glissante_gr_dh_ch >= _seuil_debut_adapt) {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;

                    } else {
                        this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;

                    }

                } else
                    this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1];

                // RT2012 - Chauffage - Téch_Exté: Ajout auto off/Adapt
                if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                    if (this.Climat.Is_Conf_Adapt) this.m_Aut_ch_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                }
            }


            #endregion
        }

        /// <summary>
        /// Cooling periods are tested in this order: off before fin_faux_fr, intermediate without
        /// hold up to debut_vrai_fr, full cooling up to fin_vrai_fr, and intermediate with hold
        /// afterwards.
        /// </summary>
        protected override void Calcul_Autorisation_Gr_Fr() {

            #region ALGO FROID

            Int32 _jour_j = this.Cadenceur.Jour_annee.Valeur;
            Int32 _index = this.Cadenceur.T_Simul.Valeur;

            // Période off refroidissement
            if (_jour_j < this.m_jour_fin_faux_fr) {
                this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;

            } else if (_jour_j <= this.m_jour_debut_vrai_fr) { // Période de refroidissement intermédiaire sans maintien de la reqt

                // Si j est premier jour de période intermédiaire alors autorisation déterminée par la moyenne glissante degrés heures, sinon reconduite valeur autorisation j-1
                if (this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 0) {

                    // Evolution: Facteur de correction
                    Double _seuil_debut_adapt = this.m_seuil_debut_fr * Math.Max(0.5, this.m_nbh_occ_somme_fr / (4.0 * this.m_nbh_occ_ref));

                    // An off yesterday switches on when the degree-hour average reaches the start
                    // threshold scaled by max(0.5, m_nbh_occ_somme_fr / (4 * m_nbh_occ_ref)).
                    if (this.m_moyenne_glissante_gr_dh_fr >= _seuil_debut_adapt) {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                    } else {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                    }
                    // RT2012 - Froid_T_C - Ajout autotoff & adapt

                    if (!(this.m_Is_Climatise == 1)) {
                        // After the start test, a group that is not air conditioned is forced on
                        // in the RT2005 heating modes with Is_Conf_Adapt, whatever the average.
                        if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                            if (this.Climat.Is_Conf_Adapt) this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                        }
                    }

                } else {
                    // An on yesterday is carried over unchanged throughout this period.
                    this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1];
                }

            } else if (_jour_j <= this.m_jour_fin_vrai_fr) { // Période en "pleine refroidissement"

                this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;

            } else { // Période de refroidissement intermédiaire avec maintien de la reqt (HYP0)

                // With hold, an on yesterday turns off once the rolling raw-needs average is at or
                // below the end threshold. Unlike heating, no earlier days are counted.
                if (this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1] == 1) {

                    if (this.m_moyenne_glissante_gr_bb_fr <= this.m_seuil_fin_fr) {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 0;
                    } else {
                        this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                    }
                    // RT2012 - Froid_T_C - Ajout autotoff & adapt
                    if (!(this.m_Is_Climatise == 1)) {
                        if (this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch || this.Climat.Mode.Valeur == E_Mode_de_calcul.RT2005_Ch_et_Fr) {
                            if (this.Climat.Is_Conf_Adapt) this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = 1;
                        }
                    }

                } else {
                    // An off yesterday stays off for the rest of this period.
                    this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour] = this.m_Aut_fr_pro[(int)COMETH_Ordonnanceur.enumPas_temporel.Jour - 1];
                }
            }


            #endregion
        }

        /// <summary>
        /// Each authorisation step reads the averages computed just before it, so the order must
        /// stay averages then authorisation. ToArray passes a snapshot of the need buffers.
        /// </summary>
        protected override void Calcul_Moyenne_Glissante_Th_C() {
            this.Calcul_Moyenne_Glissante_Gr_DegresHeures_Chaud();
            this.Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Chaud(this.m_Phi_sys_prim_chaud_28jprec.ToArray());
            this.Calcul_Autorisation_Gr_Ch();

            this.Calcul_Moyenne_Glissante_Gr_DegresHeures_Froid();
            this.Calcul_Moyenne_Glissante_Gr_BesoinsBruts_Froid(this.m_Phi_sys_prim_froid_28jprec.ToArray());

            this.Calcul_Autorisation_Gr_Fr();


        }

        #endregion

    }
}
