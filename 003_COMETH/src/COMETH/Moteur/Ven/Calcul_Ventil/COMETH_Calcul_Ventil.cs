using System;
using System.Collections.Generic;
using System.Linq;

using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Ven.Calcul_Ventil;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ven.Entree_Air;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using COMETH.Moteur.Event_Raiser;
using Math_GARTARA;
using COMETH.Exceptions;
using COMETH.Moteur.Bat.RC;
using COMETH.Moteur.Emi.Bilan_Hydrique;

using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Ven.Calcul_Ventil
{
    /// <summary>
    /// Classe du moteur de calcul de la ventilation
    /// </summary>
    internal class COMETH_Calcul_Ventil : COMETH_Objet, ICOMETH_Entree_Solveur, IMoteur_Calcul_Ventil
    {
        #region //-MEMBRES PRIVES

        /// <summary>
        /// Pib
        /// </summary>
        private double m_Pib;

        /// <summary>
        /// débit total de toutes les zones de ventilation traversantes du projet
        /// </summary>
        private double m_Debit_Massique_Total = 0;

        /// <summary>
        /// N
        /// </summary>
        private uint m_N;

        /// <summary>
        /// Précision solveur
        /// </summary>
        private double m_Precision_Solveur = Math.Pow(10, -4);

        //Collections
        /// <summary>
        /// Collection de transparence à l'enveloppe du projet
        /// </summary>
        private COMETH_Transparence_Enveloppe_Collection[] m_Transparence_Enveloppe_Collection;

        /// <summary>
        /// Collection de ventilation spécifiques d'extraction
        /// </summary>
        private List<IMoteur_Ventil_Specifique_Repris>[] m_Ventil_Specifique_Repris_Collection;

        /// <summary>
        /// Collection de ventilation spécifiques de soufflage
        /// </summary>
        private List<IMoteur_Ventil_Specifique_Souffle>[] m_Ventil_Specifique_Souffle_Collection;
        #endregion

        #region //-MEMBRES INTERNES  

        /// <summary>
        /// Délégué interne
        /// </summary>
        /// <param name="aCalculVentil"></param>
        internal delegate void Calcul_Pib_ZoneEventHandler(IMoteur_Calcul_Ventil aCalculVentil);
        /// <summary>
        /// Every transparence and specific ventilation of the loaded zone subscribes here, so one
        /// raise evaluates all of them for the current Pib.
        /// </summary>
        internal event COMETH_Calcul_Ventil.Calcul_Pib_ZoneEventHandler Calcul_DebitMassiqueZone_Event;

        /// <summary>
        /// Collection de groupes de la zone de calcul de ventilation
        /// </summary>
        private COMETH_Groupe_Collection m_Groupe_Collection;

        /// <summary>
        /// Groupe Hall
        /// </summary>
        private COMETH_Groupe m_Hall;

        /// <summary>
        /// ICOMETH_Solveur_Zero permettant d'accéder à la solution des séquences par tatonnement
        /// </summary>
        private ICOMETH_Solveur_Zero m_Solveur_Zero;
        #endregion

        #region //-ACCESSEURS-
        /// <summary>
        /// Accesseur en lecture et ecriture du débit massique total
        /// </summary>
        public double Debit_Massique_Total {
            get {
                return m_Debit_Massique_Total; }
            set {
                // A NaN written by any subscriber stops the simulation here instead of letting the
                // solver keep iterating on it.
                if (double.IsNaN(value)) {
                    throw new SimulationException("Un paramétrage incohérent rend le calcul impossible sur une des zones du projet.\n" +
                        "Il peut s'agir d'un déséquilibre important des paramètres de débits repris et soufflé non-compensé par une perméabilité suffisante et des entrées d'air ou de valeurs de paramètres d'inertie aberrantes.\n Vérifier votre saisie.\n");
                }
                m_Debit_Massique_Total = value;
            }
        }
        /// <summary>
        /// Accesseur de Pib
        /// </summary>
        public double Pib {
            get { return m_Pib; }
            set { m_Pib = value; }
        }
        /// <summary>
        /// Accesseur de N
        /// </summary>
        public uint N {
            get { return m_N; }
            set { m_N = value; }
        }
        #endregion

        #region //-METHODES-

        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Calcul_Ventil(string aMsg){
            m_Groupe_Collection = new COMETH_Groupe_Collection();
            // The same 1e-4 precision is reused in Remplis_Echange_Air_Collection as the threshold
            // below which a group's residual flow adds no exchange.
            m_Solveur_Zero = new COMETH_Solveur_Zero_Brent(m_Precision_Solveur, 100, -10, 10, aMsg);
            // Starting value of Pib before any solve.
            m_Pib = 10;
        }
        /// <summary>
        /// Récupère les bonnes données de ventilation pour chacun des groupes dans chacune des zones
        /// </summary>
        /// <param name="aZone">Zone pour laquelle on veut récupérer les données de ventilation</param>
        public void Load_Data_Ventil(COMETH_Zone aZone) {
            // Replaces the group and hall references; must run before Calcul_Pib, which needs
            // m_Hall and the event subscribers.
            m_Groupe_Collection = aZone.Groupe_Collection;
            m_Hall = aZone.Hall;
            // The arrays are sized by group count and filled by index, so position i always
            // matches group i.
            m_Transparence_Enveloppe_Collection = new COMETH_Transparence_Enveloppe_Collection[m_Groupe_Collection.Count];

            m_Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>[m_Groupe_Collection.Count];
            m_Ventil_Specifique_Souffle_Collection = new List<IMoteur_Ventil_Specifique_Souffle>[m_Groupe_Collection.Count];
            for (int i = 0; i < m_Groupe_Collection.Count; i++) {
                foreach (I_COMETH_Transparence_Enveloppe Transparence in m_Groupe_Collection[i].Transparence_Enveloppe_Collection) {
                    Calcul_DebitMassiqueZone_Event += Transparence.Calcul_Debit_Massique;
                }
                foreach (IMoteur_Ventil_Specifique_Repris Spec_Repris in m_Groupe_Collection[i].Ventil_Specifique_Repris_Collection) {
                    Calcul_DebitMassiqueZone_Event += Spec_Repris.Calcul_Debit_Massique;
                }
                foreach (IMoteur_Ventil_Specifique_Souffle Spec_Souf in m_Groupe_Collection[i].Ventil_Specifique_Souffle_Collection) {
                    Calcul_DebitMassiqueZone_Event += Spec_Souf.Calcul_Debit_Massique;
                }
                m_Transparence_Enveloppe_Collection[i] = m_Groupe_Collection[i].Transparence_Enveloppe_Collection;
                m_Ventil_Specifique_Repris_Collection[i] = m_Groupe_Collection[i].Ventil_Specifique_Repris_Collection;
                m_Ventil_Specifique_Souffle_Collection[i] = m_Groupe_Collection[i].Ventil_Specifique_Souffle_Collection;
            }
        }

        /// <summary>
        /// Calcule le débit massique total
        /// </summary>
        public double Calcul_Debit_Massique_Total(double aPib) {
            m_Pib = aPib;
            // Raising needs at least one subscriber; a field-like event with no handlers is null
            // and raising it throws.
            Calcul_DebitMassiqueZone_Event(this);
            return m_Debit_Massique_Total;
        }

        /// <summary>
        /// Rempli les collections d'échanges d'air en calculant d'abord les échanges d'air au niveau des transparences
        /// </summary>
        /// <param name="aPib">Pression intérieure de la boite</param>
        /// <param name="aCalcul">Class des event horaires</param>
        public void Remplis_Echange_Air_Collection(double aPib, COMETH_Event_Raiser aCalcul) {
            //D'abord on calle les débits et pertes de charges des transparences en partant de l'extérieur
            //On commence par nettoyer les coleections
            foreach (COMETH_Groupe iGroupe in m_Groupe_Collection) {
                // All groups are cleared before any is processed because the hall's collections
                // receive entries while other groups are handled; clearing inside the main loop
                // would erase them.
                iGroupe.Echange_Air_Souffle.Clear();
                iGroupe.Echange_Air_Repris.Clear();
                iGroupe.Debit_Air_Neuf = 0;
                iGroupe.Debit_Air_Traversant = 0;
            }
            foreach (COMETH_Groupe currentGroupe in m_Groupe_Collection) {
                double diffPression = 0;
                foreach (I_COMETH_Transparence_Enveloppe iTransparence in currentGroupe.Transparence_Enveloppe_Collection) {
                    double rho_int = currentGroupe.Rho_Int;
                    diffPression = iTransparence.Calcul_Diff_Pression(aPib, rho_int);
                    // The positive part of each transparence flow sums into Debit_Air_Neuf and the
                    // negative part into Debit_Air_Traversant; flows of +0.3, -0.1 and +0.2 give
                    // 0.5 and -0.1.
                    currentGroupe.Debit_Air_Neuf += Math.Max(iTransparence.Calcul_Debit_Massique(diffPression, rho_int), 0); //Debit massique apres transparence :
                                                                                                                              //   > 0 : débit entrant dans le bâtiment
                                                                                                                              //   < 0 : débit sortant du bâtiment, il doit être pris pour le calcul du débit traversant
                    currentGroupe.Debit_Air_Traversant += Math.Min(iTransparence.Calcul_Debit_Massique(diffPression, rho_int), 0); //Somme des debits d'air sortants par les transparences à l'enveloppe(equilibre avec les débits internes de la zone)
                }
                //ensuite on les stockes 
                if (currentGroupe.Debit_Air_Neuf >= 0) {
                    // Debit_Air_Neuf holds only non-negative terms, so this entry is written for
                    // every group, even at zero inflow, with outdoor temperature and humidity.
                    currentGroupe.Echange_Air_Souffle.Current.Type_aj = E_Type_Echange_Air.Neuf;
                    currentGroupe.Echange_Air_Souffle.Current.Qmaj = currentGroupe.Debit_Air_Neuf;
                    currentGroupe.Echange_Air_Souffle.Current.Taj = Climat.Theta_ext.Valeur;
                    currentGroupe.Echange_Air_Souffle.Current.Wj = Climat.Wesite.Valeur;
                    // Each entry is written into Current and MoveNext then advances to the next
                    // slot, so the assignments must come before the call.
                    currentGroupe.Echange_Air_Souffle.MoveNext();
                }
                if (currentGroupe.Debit_Air_Traversant <= 0) {
                    // Also always reached; the outgoing air is indoor air, so it takes the room
                    // air temperature and Wi_fin.
                    currentGroupe.Echange_Air_Repris.Current.Type_aj = E_Type_Echange_Air.Neuf;
                    currentGroupe.Echange_Air_Repris.Current.Qmaj = currentGroupe.Debit_Air_Traversant;
                    currentGroupe.Echange_Air_Repris.Current.Taj = currentGroupe.Croisement_Emetteur_Rc.Rc.Temp_air;
                    currentGroupe.Echange_Air_Repris.Current.Wj = currentGroupe.Wi_fin;
                    currentGroupe.Echange_Air_Repris.MoveNext();
                }
                //On fait de même pour les différents systèmes spécifiques et on remplit les tableaux d'air neuf et d'air extrait
                foreach (IMoteur_Ventil_Specifique_Repris currentVentil_spe_repris in currentGroupe.Ventil_Specifique_Repris_Collection) {
                    double current_Debit_vol = currentVentil_spe_repris.Qm;
                    // Sign convention: negative means leaving the group, so an extraction is kept
                    // only when Qm is zero or negative.
                    if (current_Debit_vol <= 0) {
                        currentGroupe.Echange_Air_Repris.Current.Type_aj = E_Type_Echange_Air.Ventilation_Specifique;
                        currentGroupe.Echange_Air_Repris.Current.Qmaj = currentVentil_spe_repris.Echange_Air.Qmaj;
                        currentGroupe.Echange_Air_Repris.Current.Wj = currentVentil_spe_repris.Echange_Air.Wj;
                        currentGroupe.Echange_Air_Repris.Current.Taj = currentVentil_spe_repris.Echange_Air.Taj;
                        currentGroupe.Echange_Air_Repris.MoveNext();
                    }
                }
                foreach (IMoteur_Ventil_Specifique_Souffle currentVentil_spe_Souffle in currentGroupe.Ventil_Specifique_Souffle_Collection) {
                    double current_Debit_vol = currentVentil_spe_Souffle.Qm;
                    // A supply is kept only when Qm is zero or positive.
                    if (current_Debit_vol >= 0) {
                        currentGroupe.Echange_Air_Souffle.Current.Type_aj = E_Type_Echange_Air.Ventilation_Specifique;
                        currentGroupe.Echange_Air_Souffle.Current.Qmaj = currentVentil_spe_Souffle.Echange_Air.Qmaj;
                        currentGroupe.Echange_Air_Souffle.Current.Wj = currentVentil_spe_Souffle.Echange_Air.Wj;
                        currentGroupe.Echange_Air_Souffle.Current.Taj = currentVentil_spe_Souffle.Echange_Air.Taj;
                        currentGroupe.Echange_Air_Souffle.MoveNext();
                    }
                }
                //On calcule le pb même résiduel pour finalement savoir si le groupe est extracteur ou soufleur
                if (currentGroupe.Is_Hall == false)//Dans la section hors hall
                {

                    // Reset before summing because the residual is rebuilt from scratch on each
                    // call.
                    currentGroupe.Debit_Massique_Groupe = 0;
                    foreach (I_COMETH_Transparence_Enveloppe currentTransparence in currentGroupe.Transparence_Enveloppe_Collection) {
                        if (currentTransparence.Qm < 0)
                        {//si le débit est sortant avec une humidité HRint alors on enlève Q*rho*(1+w/(1+w*28.976/18))
                            // Leaving air is at indoor humidity; the factor uses the dry-air and
                            // water molar masses 28.976 and 18, so Wi_fin 0.01 gives 1.01 /
                            // 1.0161, about 0.994.
                            currentGroupe.Debit_Massique_Groupe -= currentTransparence.Qm * (1 + currentGroupe.Wi_fin) / (1 + currentGroupe.Wi_fin * 28.976 / 18);
                        }
                        else//Sinon si c'est un débit entrant il est à HRext
                        {
                            // Entering air is at outdoor humidity Wesite.
                            currentGroupe.Debit_Massique_Groupe -= currentTransparence.Qm * (1 + Climat.Wesite.Valeur) / (1 + Climat.Wesite.Valeur * 28.976 / 18);
                        }
                    }
                    foreach (IMoteur_Ventil_Specifique_Repris currentVentil_spe_repris in currentGroupe.Ventil_Specifique_Repris_Collection) {
                        currentGroupe.Debit_Massique_Groupe -= currentVentil_spe_repris.Qm * (1 + currentGroupe.Wi_fin) / (1 + currentGroupe.Wi_fin * 28.976 / 18);
                    }
                    foreach (IMoteur_Ventil_Specifique_Souffle currentVentil_spe_Souffle in currentGroupe.Ventil_Specifique_Souffle_Collection) {
                        currentGroupe.Debit_Massique_Groupe -= currentVentil_spe_Souffle.Qm * (1 + Climat.Wesite.Valeur) / (1 + Climat.Wesite.Valeur * 28.976 / 18);
                    }
                    // Meq keeps the raw residual, including values inside the tolerance.
                    currentGroupe.Meq = currentGroupe.Debit_Massique_Groupe;
                    //On prend en compte les appports/pertes internes
                    if (currentGroupe.Debit_Massique_Groupe > 0) {
                        // A positive residual means the group loses more through envelope and
                        // specific flows than it receives, so the hall supplies it; residuals up
                        // to 1e-4 add no entry but still class the group as receiving.
                        if (currentGroupe.Debit_Massique_Groupe > m_Precision_Solveur) {
                            currentGroupe.Echange_Air_Souffle.Current.Type_aj = E_Type_Echange_Air.Transversal_Interne;
                            currentGroupe.Echange_Air_Souffle.Current.Qmaj = currentGroupe.Debit_Massique_Groupe;
                            m_Hall.Echange_Air_Repris.Current.Type_aj = E_Type_Echange_Air.Transversal_Interne;
                            // The hall records the matching outflow with the opposite sign so the
                            // two exchanges balance.
                            m_Hall.Echange_Air_Repris.Current.Qmaj = -currentGroupe.Echange_Air_Souffle.Current.Qmaj;
                            m_Hall.Echange_Air_Repris.Current.Taj = currentGroupe.Echange_Air_Souffle.Current.Taj;
                            m_Hall.Echange_Air_Repris.Current.Wj = (currentGroupe.Echange_Air_Souffle.Current.Wj);
                            // From here on the hall's temperature and humidity broadcasts update
                            // this supply entry.
                            m_Hall.Croisement_Emetteur_Rc.Rc.Broadcast_Ti_Event += currentGroupe.Echange_Air_Souffle.Current.Get_T_From_Groupe;
                            m_Hall.Bilan_Hydrique.Broadcast_Wi_Event += currentGroupe.Echange_Air_Souffle.Current.Get_W_From_Groupe;
                            m_Hall.Echange_Air_Repris.MoveNext();
                            currentGroupe.Echange_Air_Souffle.MoveNext();

                        }
                        // Groups with a positive residual run on the receiving groups' hourly
                        // event.
                        aCalcul.Calcul_GroupesEntrees_Event += currentGroupe.Calcul_Horaire_Groupe;
                    }
                    else {
                        // A negative residual beyond the tolerance sends the group's surplus to
                        // the hall at the group's own temperature and humidity.
                        if (currentGroupe.Debit_Massique_Groupe < -m_Precision_Solveur) {
                            currentGroupe.Echange_Air_Repris.Current.Type_aj = E_Type_Echange_Air.Transversal_Interne;
                            currentGroupe.Echange_Air_Repris.Current.Qmaj = currentGroupe.Debit_Massique_Groupe;
                            currentGroupe.Echange_Air_Repris.Current.Taj = currentGroupe.Croisement_Emetteur_Rc.Rc.Temp_air;
                            currentGroupe.Echange_Air_Repris.Current.Wj = currentGroupe.Wi_fin;
                            m_Hall.Echange_Air_Souffle.Current.Type_aj = E_Type_Echange_Air.Transversal_Interne;
                            m_Hall.Echange_Air_Souffle.Current.Qmaj = -currentGroupe.Echange_Air_Repris.Current.Qmaj;
                            m_Hall.Echange_Air_Souffle.Current.Taj = currentGroupe.Echange_Air_Repris.Current.Taj;
                            m_Hall.Echange_Air_Souffle.Current.Wj = currentGroupe.Echange_Air_Repris.Current.Wj;

                            // The group's broadcasts now feed the hall entry, the reverse of the
                            // direction used for receiving groups.
                            currentGroupe.Croisement_Emetteur_Rc.Rc.Broadcast_Ti_Event += m_Hall.Echange_Air_Souffle.Current.Get_T_From_Groupe;
                            currentGroupe.Bilan_Hydrique.Broadcast_Wi_Event += m_Hall.Echange_Air_Souffle.Current.Get_W_From_Groupe;
                            m_Hall.Echange_Air_Souffle.MoveNext();
                            currentGroupe.Echange_Air_Repris.MoveNext();
                        }
                        // A residual of exactly zero also lands here, so such a group counts as an
                        // extractor.
                        aCalcul.Calcul_GroupesExtracteurs_Event += currentGroupe.Calcul_Horaire_Groupe;
                    }
                }
            }
        }
        #endregion

        #region //-METHODES-
        /// <summary>
        /// Retyrour du débit massique total des groupes des zones
        /// </summary>
        /// <param name="x">Pib</param>
        public double Function_To_Solve(double x) {
            m_Pib = x;
            // Zeroed so the returned total reflects only this trial value of x.
            m_Debit_Massique_Total = 0;

            Calcul_DebitMassiqueZone_Event(this);

            return m_Debit_Massique_Total;
        }

        /// <summary>
        /// Calcul de la baromètrique
        /// </summary>
        /// <param name="aOldPib">Ancienne pib</param>
        /// <param name="aCalcul">Class des event horaires</param>
        public double Calcul_Pib(double aOldPib, COMETH_Event_Raiser aCalcul) { 
            // The previous Pib seeds the Brent search so it starts near the last solution.
            m_Solveur_Zero.xinit = aOldPib;
            COMETH_SolutionSolveur result = m_Solveur_Zero.Solve(this);
            m_Pib = result.Solution;
            // Exchanges are filled only at the solved Pib, so they always match the returned
            // value.
            Remplis_Echange_Air_Collection(m_Pib, aCalcul);
            return m_Pib;
        }

       #endregion
    }
}
