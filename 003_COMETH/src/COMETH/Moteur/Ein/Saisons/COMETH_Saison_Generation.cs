/*
 * Decides, for one generator, whether it may run in heating and in cooling mode from per-group
 * authorizations. The constructor registers every group reached through the generator's hot and
 * cold primary and CTA distributions, with default seasons of 1 for heat and 0 for cold. Groups
 * then report through Get_Autorisations_Chaud and Get_Autorisations_Froid. The first report of a
 * round clears the authorization, and each later report can only raise it. Once every registered
 * group has reported, the matching event fires with the generator id and the next report starts a
 * new round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data;
using COMETH.Data.Entree.Ein;
using COMETH.Data.Entree.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Moteur;
using COMETH.Moteur.Ein.Saisons;
using static COMETH.Moteur.Ein.Saisons.COMETH_Saison_Generation;

namespace COMETH.Moteur.Ein.Saisons
{
    internal class COMETH_Saison_Generation : COMETH_Objet
    {
        #region Attributes
        /// <summary>
        /// Current authorizations, 1 or 0: heating starts allowed and cooling disallowed, and Init
        /// restores these defaults for the two conventional modes.
        /// </summary>
        private int m_autorisation_gen_ch = 1;
        private int m_autorisation_gen_fr = 0;
        private int m_Idraccord_Reseau_Gen;
        /// <summary>
        /// Keyed by group id: m_id_desservi_* holds 1 for each registered group and multiplies that
        /// group's request, while m_Saison_*_Gr keeps the last value each group sent.
        /// </summary>
        private Dictionary<int, int> m_id_desservi_ch;
        private Dictionary<int, int> m_id_desservi_fr;
        private Dictionary<int, int> m_Saison_Ch_Gr;
        private Dictionary<int, int> m_Saison_Fr_Gr;
        private List<int> m_Groupe_Fr;
        private List<int> m_Groupe_Ch;
        private int m_Id_Gen;
        /// <summary>
        /// Shared by all instances, so each new object gets the next sequential Index; nothing here
        /// decrements or resets it.
        /// </summary>
        private static int m_Count;
        /// <summary>
        /// Records which groups have reported in the current round; the round is complete when no
        /// entry is false.
        /// </summary>
        private Dictionary<int, bool> m_HasReceivedChFromGroupe;
        private Dictionary<int, bool> m_HasReceivedFrFromGroupe;
        /// <summary>
        /// True at the start of a round, telling the next report to reset the authorization and the
        /// received flags first.
        /// </summary>
        private bool m_First_Passage_ch = true;
        private bool m_First_Passage_fr = true;

        #endregion

        #region Constructor

        public COMETH_Saison_Generation(COMETH.Moteur.Gen.Gestion_Regulation_Generation.ICOMETH_Gestion_Regulation_Generation aGestion_Regulation_Generation, int aId_Gen)
        {
            // Index follows creation order and is distinct from the generator id kept in m_Id_Gen.
            Index = m_Count;
            m_Count++;
            m_Groupe_Fr = new List<int>(0);
            m_Groupe_Ch = new List<int>(0);
            m_HasReceivedChFromGroupe = new Dictionary<int, bool>();
            m_HasReceivedFrFromGroupe = new Dictionary<int, bool>();
            m_Saison_Ch_Gr = new Dictionary<int, int>(0);
            m_Saison_Fr_Gr = new Dictionary<int, int>(0);
            m_id_desservi_ch = new Dictionary<int, int>(0);
            m_id_desservi_fr = new Dictionary<int, int>(0);
            m_Id_Gen = aId_Gen;
            m_Idraccord_Reseau_Gen = aGestion_Regulation_Generation.Idraccord_Reseau_Gen;
            Transfert_Data(aGestion_Regulation_Generation);
        }
        #endregion

        #region Properties
        public int Idraccord_Reseau_Gen => m_Idraccord_Reseau_Gen;

        public int Aut_eff_gen_fr { get => m_autorisation_gen_fr; set => m_autorisation_gen_fr = value; }
        public int Aut_eff_gen_ch { get => m_autorisation_gen_ch; set => m_autorisation_gen_ch = value; }
        public Dictionary<int, int> Saison_Ch_Gr => m_Saison_Ch_Gr;
        public Dictionary<int, int> Saison_Fr_Gr => m_Saison_Fr_Gr;

        public event D_OnFinCalculAutorisation OnFinCalculAutorisationChaud;
        public event D_OnFinCalculAutorisation OnFinCalculAutorisationFroid;

        #endregion

        #region Methods
        /// <summary>
        /// Registers every group reached through each distribution branch. A group served by
        /// several branches is listed once in m_Groupe_Ch or m_Groupe_Fr, and its dictionary
        /// entries are overwritten with the same defaults.
        /// </summary>
        private void Transfert_Data(COMETH.Moteur.Gen.Gestion_Regulation_Generation.ICOMETH_Gestion_Regulation_Generation aGestion_Regulation_Generation)
        {
            var Primaire_Chaud_It = aGestion_Regulation_Generation.IDist_Primaire_Chaud_iterator;
            Primaire_Chaud_It.Reset();

            if (aGestion_Regulation_Generation.Dist_Primaire_Chaud_Collection != null)
            {
                foreach (var itDistIntergroupeChaud in aGestion_Regulation_Generation.Dist_Primaire_Chaud_Collection)
                {
                    var distSecondaireChaudIterator = itDistIntergroupeChaud.Ges_Reg_Primaire_Chaud.IDist_Second_Chaud_iterator;
                    distSecondaireChaudIterator.Reset();
                    foreach (var data_Distribution_Groupe in itDistIntergroupeChaud.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection)
                    {
                        m_id_desservi_ch[data_Distribution_Groupe.Id_Gr] = 1;
                        m_Saison_Ch_Gr[data_Distribution_Groupe.Id_Gr] = 1;
                        m_HasReceivedChFromGroupe[data_Distribution_Groupe.Id_Gr] = false;
                        if (!m_Groupe_Ch.Contains(data_Distribution_Groupe.Id_Gr))
                            m_Groupe_Ch.Add(data_Distribution_Groupe.Id_Gr);
                    }
                }
            }

            var distCTAchaudIterator = aGestion_Regulation_Generation.IDist_CTA_Chaud_iterator;
            distCTAchaudIterator.Reset();
            while (distCTAchaudIterator.MoveNext())
            {
                // Item1 of each List_Id_Gr_Ven tuple is used as the group id.
                foreach (var itidGr in distCTAchaudIterator.Current.List_Id_Gr_Ven)
                {
                    var idGr = itidGr.Item1;
                    m_id_desservi_ch[idGr] = 1;
                    m_Saison_Ch_Gr[idGr] = 1;
                    m_HasReceivedChFromGroupe[idGr] = false;
                    if (!m_Groupe_Ch.Contains(idGr))
                        m_Groupe_Ch.Add(idGr);
                }
            }

            var Primaire_Froid_It = aGestion_Regulation_Generation.IDist_Primaire_Froid_iterator;
            Primaire_Froid_It.Reset();
            while (Primaire_Froid_It.MoveNext())
            {
                var Secondaire_Froid_It = Primaire_Froid_It.Current.IGes_Reg_Primaire_Froid.IDist_Second_Froid_iterator;

                Secondaire_Froid_It.Reset();
                while (Secondaire_Froid_It.MoveNext())
                {
                    m_id_desservi_fr[Secondaire_Froid_It.Current.Id_Gr] = 1;
                    // Cold season defaults to 0 for each registered group, whereas heat defaults
                    // to 1.
                    m_Saison_Fr_Gr[Secondaire_Froid_It.Current.Id_Gr] = 0;
                    m_HasReceivedFrFromGroupe[Secondaire_Froid_It.Current.Id_Gr] = false;
                    if (!m_Groupe_Fr.Contains(Secondaire_Froid_It.Current.Id_Gr))
                        m_Groupe_Fr.Add(Secondaire_Froid_It.Current.Id_Gr);
                }
            }

            var distCTAfroidIterator = aGestion_Regulation_Generation.IDist_CTA_Froid_iterator;
            distCTAfroidIterator.Reset();
            while (distCTAfroidIterator.MoveNext())
            {
                foreach (var itidGr in distCTAfroidIterator.Current.List_Id_Gr_Ven)
                {
                    var idGr = itidGr.Item1;
                    m_id_desservi_fr[idGr] = 1;
                    m_Saison_Fr_Gr[idGr] = 0;
                    m_HasReceivedFrFromGroupe[idGr] = false;
                    if (!m_Groupe_Fr.Contains(idGr))
                        m_Groupe_Fr.Add(idGr);
                }
            }
        }

        internal void Init()
        {

            // Modes not listed here keep the authorization values currently set.
            switch (Climat.Mode.Valeur)
            {
                case E_Mode_de_calcul.ConventionnelCHoFR:
                    m_autorisation_gen_ch = 1;
                    m_autorisation_gen_fr = 0;
                    break;
                case E_Mode_de_calcul.ConventionnelCHetFR:
                    m_autorisation_gen_ch = 1;
                    m_autorisation_gen_fr = 0;
                    break;
            }
        }

        /// <summary>
        /// Cette méthode définit l'autorisation de l'émetteur de faire du chaud en fonction de la réception d'une autorisation du groupe
        /// Si le Groupe est desservi par plusieurs émetteurs, cette méthode se fera également avec tous les autres émetteurs desservant le groupe
        /// </summary>
        /// <param name="aAutorisationChaud">Autorisation du Groupe à l'envoi d'une demande</param>
        /// <param name="aId_groupe">Id du groupe envoyant l'autorisation</param>
        public void Get_Autorisations_Chaud(int aAutorisationChaud, int aId_groupe)
        {
            // The first report of a round clears all received flags and drops the authorization to
            // 0, so the round recomputes it from scratch.
            if (m_First_Passage_ch)
            {
                foreach (var id in m_Groupe_Ch)
                    m_HasReceivedChFromGroupe[id] = false;
                m_autorisation_gen_ch = 0;
                m_First_Passage_ch = false;
            }

            // The m_id_desservi_ch lookup below throws KeyNotFoundException for a group id not
            // registered by Transfert_Data.
            m_Saison_Ch_Gr[aId_groupe] = aAutorisationChaud;

            // la génération fonctionne si un des groupes envoie une demande de fonctionnement
            m_autorisation_gen_ch = Math.Max(m_autorisation_gen_ch, aAutorisationChaud * m_id_desservi_ch[aId_groupe]);

            m_HasReceivedChFromGroupe[aId_groupe] = true;
            // Fires only once every registered group has reported; a repeat report from the same
            // group just overwrites its value. Example: groups 3 and 5 send 0 then 1, the
            // authorization goes 0 then 1, and the event fires on the second call.
            if (!m_HasReceivedChFromGroupe.ContainsValue(false))
            {
                OnFinCalculAutorisationChaud.Invoke(m_Id_Gen);
                // Rearms the reset so the next report opens a new round.
                m_First_Passage_ch = true;
            }

        }

        /// <summary>
        /// Cette méthode définit l'autorisation de l'émetteur de faire du froid en fonction de la réception d'une autorisation du groupe
        /// Si le Groupe est desservi par plusieurs émetteurs, cette méthode se fera également avec tous les autres émetteurs desservant le groupe
        /// </summary>
        /// <param name="aAutorisationFroid">Autorisation du Groupe à l'envoi d'une demande</param>
        /// <param name="aId_groupe">Id du groupe envoyant l'autorisation</param>
        public void Get_Autorisations_Froid(int aAutorisationFroid, int aId_groupe)
        {
            // Same round logic as heating: reset on the first report, keep the maximum of
            // requests, and fire the event once all groups have reported.
            if (m_First_Passage_fr)
            {
                m_autorisation_gen_fr = 0;
                m_First_Passage_fr = false;
                foreach (var id in m_Groupe_Fr)
                    m_HasReceivedFrFromGroupe[id] = false;
            }

            m_Saison_Fr_Gr[aId_groupe] = aAutorisationFroid;

            // Throws KeyNotFoundException for a group id absent from m_id_desservi_fr.
            m_autorisation_gen_fr = Math.Max(m_autorisation_gen_fr, aAutorisationFroid * m_id_desservi_fr[aId_groupe]);

            m_HasReceivedFrFromGroupe[aId_groupe] = true;
            if (!m_HasReceivedFrFromGroupe.ContainsValue(false))
            {
                // Subscribers receive m_Id_Gen, the id passed to the constructor, not Index.
                OnFinCalculAutorisationFroid.Invoke(m_Id_Gen);
                m_First_Passage_fr = true;
            }

        }
        #endregion

        #region Delegate
        /// <summary>
        /// Called with the generator id m_Id_Gen when all groups of a round have reported.
        /// </summary>
        public delegate void D_OnFinCalculAutorisation(int aIndexGen);
        #endregion
    }
}
