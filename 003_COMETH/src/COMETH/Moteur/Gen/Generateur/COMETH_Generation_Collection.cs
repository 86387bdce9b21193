/*
 * Holds all generations and coordinates the ones that share groups. Run steps every generation and
 * then clears the ECS flag on their HELIOPAC entries. Calcul_Final_Autorisations_Ch and
 * Calcul_Final_Autorisations_Fr act as counted barriers. Each call adds one to a counter, and
 * propagation happens only when the counter reaches the number of generations that have heating
 * (or cooling) groups; the counter is then reset. Propagation raises each network-connected
 * group's authorization to at least its generation's value, and then raises each generation's
 * value to at least that of its direct groups.
 */
using COMETH.Data;
using COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using COMETH.Moteur.Sto.Eau_Chaude;
using COMETH.Moteur.Sto.PCAD;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;

namespace COMETH.Moteur.Gen.Generateur
{
    class COMETH_Generation_Collection : COMETH_Collection_Base<COMETH_Generation>
    {
        /// <summary>
        /// Counts the calls made since the last propagation; each counter returns to 0 when its
        /// barrier fires.
        /// </summary>
        private int m_Nbr_Auth_Ch_Calculees = 0;
        private int m_Nbr_Auth_Fr_Calculees = 0;

        #region "Constructeur"

        public COMETH_Generation_Collection()
        {

        }

        #endregion

        #region "Calcul Gen"

        public void Run()
        {
            // Every generation finishes its Run before any HELIOPAC flag is cleared.
            foreach (COMETH_Generation genr in this)
            {
                genr.Run();
            }

            foreach (COMETH_Generation genr in this)
            {
                if (genr.Gestion_Regulation_Generation.m_t5_HELIOPAC_Geopacsystem_Collection.Count > 0)
                {
                    foreach (IMoteur_Heliopac hgnr in genr.Gestion_Regulation_Generation.m_t5_HELIOPAC_Geopacsystem_Collection)
                    { hgnr.drapeau_Q_cef_ECS = 0; }
                }
            }
        }

        /// <summary>
        /// Example: with three generations of which two have heating groups, the target is 2; the
        /// first call leaves the counter at 1, and the second reaches 2 and propagates. If no
        /// generation has heating groups, the counter is at least 1 after the increment and never
        /// equals 0, so nothing propagates.
        /// </summary>
        public void Calcul_Final_Autorisations_Ch(int aIndex_Generation)
        {
            int Nbr_Auth_Ch_Att = 0;

            foreach (COMETH_Generation genr in this)
            {
                if (genr.Gestion_Regulation_Generation.List_Gr_Ch.Count > 0)
                    Nbr_Auth_Ch_Att = Nbr_Auth_Ch_Att + 1;
            }

            m_Nbr_Auth_Ch_Calculees = m_Nbr_Auth_Ch_Calculees + 1;

            if (m_Nbr_Auth_Ch_Calculees == Nbr_Auth_Ch_Att)
            {
                m_Nbr_Auth_Ch_Calculees = 0;

                foreach (COMETH_Generation genr in this)
                {
                    foreach (IMoteur_Distribution_Intergroupe_Chaud dipm in genr.Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection)
                    {
                        // The intergroup value is rebuilt from zero as the maximum of its direct
                        // groups; the CTA branch does not feed into it.
                        dipm.Aut_Ch_Eff = 0;
                        foreach (IMoteur_Distribution_Groupe_Chaud dgpm in dipm.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                        {
                            if (dgpm is COMETH_Distribution_Groupe_Chaud)
                            {
                                COMETH_Groupe moteur_groupe = (dgpm.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe;
                                // Only groups with a network connection id above zero are raised.
                                if (moteur_groupe.Max_Id_Raccord_Reseau > 0)
                                {
                                    // The generation's contribution is Idraccord_Reseau_Gen *
                                    // Aut_eff_gen_ch. For example, 1 × 0.8 against a group at 0.5
                                    // gives 0.8; a factor of 0 contributes 0, so the group keeps
                                    // its own non-negative value. Transmet_Saison then passes the
                                    // updated season on.
                                    moteur_groupe.Aut_Ch_Eff = System.Math.Max(moteur_groupe.Aut_Ch_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Idraccord_Reseau_Gen * genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_ch);
                                    moteur_groupe.Transmet_Saison();
                                }
                                dipm.Aut_Ch_Eff = System.Math.Max(dipm.Aut_Ch_Eff, moteur_groupe.Aut_Ch_Eff);
                            }
                            else if (dgpm is COMETH_Distribution_CTA_Chaud)
                            {
                                foreach (COMETH_Groupe moteur_groupe in (dgpm.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_CTA_Chaud).Groupe_Collection)
                                {
                                    if (moteur_groupe.Max_Id_Raccord_Reseau > 0)
                                    {
                                        moteur_groupe.Aut_Ch_Eff = System.Math.Max(moteur_groupe.Aut_Ch_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Idraccord_Reseau_Gen * genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_ch);
                                        moteur_groupe.Transmet_Saison();
                                    }
                                }
                            }
                        }
                    }
                }
                // boucle pour mettre a jour les générateurs
                foreach (COMETH_Generation genr in this)
                {
                    // This second pass starts only after the first has finished for every
                    // generation, so each generation reads group values that every generation has
                    // already raised.
                    foreach (IMoteur_Distribution_Intergroupe_Chaud dipm in genr.Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection)
                    {
                        foreach (IMoteur_Distribution_Groupe_Chaud dgpm in dipm.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                        {
                            if (dgpm is COMETH_Distribution_Groupe_Chaud)
                            {
                                COMETH_Groupe moteur_groupe = (dgpm.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe;
                                // Takes the maximum in the other direction: a generation at 0.3
                                // with a group at 0.8 becomes 0.8. CTA groups do not feed back
                                // here.
                                genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_ch = System.Math.Max(moteur_groupe.Aut_Ch_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_ch);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the heating version for cooling, using List_Gr_Fr, Aut_Fr_Eff and
        /// Aut_eff_gen_fr. Unlike the heating version, it neither resets an intergroup value nor
        /// calls Transmet_Saison.
        /// </summary>
        public void Calcul_Final_Autorisations_Fr(int aIndex_Generation)
        {
            int Nbr_Auth_Fr_Att = 0;

            foreach (COMETH_Generation genr in this)
            {
                if (genr.Gestion_Regulation_Generation.List_Gr_Fr.Count > 0)
                    Nbr_Auth_Fr_Att = Nbr_Auth_Fr_Att + 1;
            }

            m_Nbr_Auth_Fr_Calculees = m_Nbr_Auth_Fr_Calculees + 1;

            // The barrier fires only when the call count equals the number of generations that
            // have cooling groups, after which the count returns to 0.
            if (m_Nbr_Auth_Fr_Calculees == Nbr_Auth_Fr_Att)
            {
                m_Nbr_Auth_Fr_Calculees = 0;

                foreach (COMETH_Generation genr in this)
                {
                    foreach (COMETH_Distribution_Intergroupe_Froid dipm in genr.Gestion_Regulation_Generation.Dist_Primaire_Froid_Collection)
                    {
                        foreach (IMoteur_Distribution_Groupe_Froid dgpm in dipm.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection)
                        {
                            if (dgpm is COMETH_Distribution_Groupe_Froid)
                            {
                                COMETH_Groupe moteur_groupe = (dgpm.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe;
                                // Raises a network-connected group to at least
                                // Idraccord_Reseau_Gen * Aut_eff_gen_fr from this generation.
                                if (moteur_groupe.Max_Id_Raccord_Reseau > 0)
                                    moteur_groupe.Aut_Fr_Eff = System.Math.Max(moteur_groupe.Aut_Fr_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Idraccord_Reseau_Gen * genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_fr);
                            }
                            else if (dgpm is COMETH_Distribution_CTA_Froid)
                            {
                                foreach (COMETH_Groupe moteur_groupe in (dgpm.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_CTA_Froid).Groupe_Collection)
                                {
                                    if (moteur_groupe.Max_Id_Raccord_Reseau > 0)
                                        moteur_groupe.Aut_Fr_Eff = System.Math.Max(moteur_groupe.Aut_Fr_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Idraccord_Reseau_Gen * genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_fr);
                                }
                            }
                        }
                    }
                }
                // boucle pour mettre a jour les générateurs
                foreach (COMETH_Generation genr in this)
                {
                    foreach (COMETH_Distribution_Intergroupe_Froid dipm in genr.Gestion_Regulation_Generation.Dist_Primaire_Froid_Collection)
                    {
                        foreach (IMoteur_Distribution_Groupe_Froid dgpm in dipm.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection)
                        {
                            if (dgpm is COMETH_Distribution_Groupe_Froid)
                            {
                                COMETH_Groupe moteur_groupe = (dgpm.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe;
                                // Raises the generation's cooling value to at least that of each
                                // of its direct groups.
                                genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_fr = System.Math.Max(moteur_groupe.Aut_Fr_Eff, genr.Gestion_Regulation_Generation.Saison_Generation.Aut_eff_gen_fr);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
