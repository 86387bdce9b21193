/*
 * Wraps one generation system around a regulation manager. The constructor copies the index and
 * name and subscribes to Cadenceur.OnInitialization. Transfert_Data builds the manager's output
 * record, picks the manager type from the input, transfers the input to it, and can wire in a
 * direct cooling distribution. That wiring registers the distribution with the matching upstream
 * source and gathers the matching group emissions. Transfert_Data must run before initialization
 * fires, because the initialization handler calls Init on the manager. On each step, Run lets the
 * manager compute and then spreads its ambient losses over the groups and broadcasts them.
 */
using COMETH.Data;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generation;
using COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using COMETH.Moteur.Projet;
using COMETH.Moteur.Sto.Eau_Chaude;
using COMETH.Moteur.Sto.PCAD;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Gen.Generateur
{
    internal class COMETH_Generation : COMETH_Objet
    {
        /// <summary>
        /// Receives a dictionary keyed by group id, holding each group's share of the ambient
        /// losses.
        /// </summary>
        internal delegate void Broadcast_Pertes(Dictionary<int, double> aQreq);

        private COMETH_Gestion_Regulation_Generation m_Gestion_Regulation_Generation;

        private COMETH_Data_Sortie_Generation m_Data_Sortie_Generation;

        private string m_Name;
        /// <summary>
        /// A single instance is reused and passed to subscribers on every broadcast, so the entries
        /// are overwritten step after step.
        /// </summary>
        private Dictionary<int, double> m_Phi_gen_amb;
        public COMETH_Batiment_Collection cometh_batiment_collection;

        internal event Broadcast_Pertes Broadcast_Pertes_Gen_amb;

        public COMETH_Projet ParentProjet;

        public COMETH_Generation(ICOMETH_Generation aGeneration, COMETH_Data_Sortie_Generation aData_Sortie_Generation, COMETH_Projet projet)
        {
            ParentProjet = projet;
            m_Phi_gen_amb = new Dictionary<int, double>(0);
            Copy(aGeneration);
            // The handler dereferences m_Gestion_Regulation_Generation; if initialization fires
            // before Transfert_Data has created it, a NullReferenceException results.
            Cadenceur.OnInitialization += new EventHandler(COMETH_Generation_OnInitialization);
            m_Data_Sortie_Generation = aData_Sortie_Generation;
        }

        public COMETH_Data_Sortie_Generation Data_Sortie_Generation
        {
            get { return m_Data_Sortie_Generation; }
            set { m_Data_Sortie_Generation = value; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        #region "Accesseurs"

        /// <summary>
        /// These accessors forward to the regulation manager and are only usable after
        /// Transfert_Data.
        /// </summary>
        public List<int> List_Gr
        {
            get { return m_Gestion_Regulation_Generation.List_Gr; }
            set { m_Gestion_Regulation_Generation.List_Gr = value; }
        }

        public COMETH_Matrice_Consommation Q_Cef
        {
            get { return m_Gestion_Regulation_Generation.Q_Cef_Gen; }
        }

        public Dictionary<int, COMETH_Matrice_Consommation> Q_Cef_gr
        {
            get { return m_Gestion_Regulation_Generation.Q_Cef_gr; }
        }


        public IMoteur_Distribution_Rafraichissement_Direct Dist_Raf_Direct
        {
            get { return this.Gestion_Regulation_Generation.Dist_Raf_Direct; }
            set { this.Gestion_Regulation_Generation.Dist_Raf_Direct = value; }
        }

        public COMETH_Gestion_Regulation_Generation Gestion_Regulation_Generation
        {
            get { return m_Gestion_Regulation_Generation; }
            set { m_Gestion_Regulation_Generation = value; }
        }

        #endregion

        #region "Transfert/Init/Run"

        private void Copy(ICOMETH_Generation aGeneration)
        {
            // Stores the input index in ba, which Transfert_Data later passes to the manager
            // constructor.
            ba               = aGeneration.Index;
            m_Name           = aGeneration.Name;
        }

        private void COMETH_Generation_OnInitialization(Object sender, EventArgs e)
        {
            m_Gestion_Regulation_Generation.Init(cometh_batiment_collection);
        }

        public void Transfert_Data(ICOMETH_Generation aCOMETH_Generation, COMETH_Ventilation_Mecanique_Collection aVentilation_Mecanique_Projet_Collection, COMETH_Batiment_Collection aCOMETH_BatimentCollection)
        {
            cometh_batiment_collection = aCOMETH_BatimentCollection;

            COMETH_Data_Sortie_Gestion_Regulation_Generation aData_Sortie_Gestion_Regulation_Generation = new COMETH_Data_Sortie_Gestion_Regulation_Generation();
            aData_Sortie_Gestion_Regulation_Generation.Index = aCOMETH_Generation.IGestion_Regulation_Generation.Index;
            // The output record is attached to this generation's output before the manager is
            // built with it, so the manager writes into the record reachable from here.
            m_Data_Sortie_Generation.Data_Sortie_Gestion_Regulation_Generation = aData_Sortie_Gestion_Regulation_Generation;

            // A water-loop regulation input gets the specialised manager; every other input gets
            // the generic one.
            if (aCOMETH_Generation.IGestion_Regulation_Generation is ICOMETH_Gestion_Regulation_Boucle_Eau)
                m_Gestion_Regulation_Generation = new COMETH_Gestion_Regulation_Boucle_Eau(aCOMETH_Generation.IGestion_Regulation_Generation, aData_Sortie_Gestion_Regulation_Generation, ba);
            else
                m_Gestion_Regulation_Generation = new COMETH_Gestion_Regulation_Generation(aCOMETH_Generation.IGestion_Regulation_Generation, aData_Sortie_Gestion_Regulation_Generation, ba, ParentProjet);

            // Data transfer must come before the direct cooling wiring below, which iterates the
            // manager's Source_Amont_Collection.
            m_Gestion_Regulation_Generation.Transfert_Data(aCOMETH_Generation.IGestion_Regulation_Generation, aVentilation_Mecanique_Projet_Collection);

            // Only when the input carries a direct cooling distribution is it added to the engine
            // and wired up.
            if (aCOMETH_Generation.Dist_Raf_Direct != null)
            {
                this.Dist_Raf_Direct = ExtensionsManager.AjouteDistributionRafraichissementDirectAuMoteur(aCOMETH_Generation.Dist_Raf_Direct as IData_Distribution_Rafraichissement_Direct_Extension);
                foreach (IMoteur_Source_Amont msa in this.Gestion_Regulation_Generation.Source_Amont_Collection)
                {
                    // Each upstream source whose Index equals the distribution's Id_Source_Amont
                    // gets a new interaction object for it.
                    if (this.Dist_Raf_Direct.Data.Id_Source_Amont == msa.Index)
                    {
                        COMETH_Interaction_Source_Amont cisa = new COMETH_Interaction_Source_Amont(this.Dist_Raf_Direct);
                        msa.Generateurs_Thermodynamiques_connectes.Add(cisa);
                    }
                }
                foreach (COMETH_Batiment bat in aCOMETH_BatimentCollection)
                {
                    foreach (COMETH.Moteur.Bat.Zone.COMETH_Zone zone in bat.Zone_Collection)
                    {
                        foreach (COMETH_Groupe gr in zone.Groupe_Collection)
                        {
                            // Virtual halls and groups without a direct cooling emitter are
                            // skipped; the rest are attached when their Id_dist matches the
                            // distribution's Index.
                            if (gr.Is_Hall_Virtuel != true && gr.Em_Raf_Direct != null)
                            {
                                if (gr.Em_Raf_Direct.Data.Id_dist == this.Dist_Raf_Direct.Data.Index)
                                {
                                    this.Dist_Raf_Direct.Emissions.Add(gr.Em_Raf_Direct);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region "Calcul Gen"

        public void Run()
        {
            m_Gestion_Regulation_Generation.Run();
            // Losses are sent only after the manager's Run, so the broadcast carries this step's
            // Phi_Vc_Tot.
            Send_Pertes_Aux_Groupes();
        }

        /// <summary>
        /// First zeroes every listed group and then adds its share, so each entry ends as
        /// Rat_Surf_Gen[gr] * Phi_Vc_Tot. For example, a ratio of 0.25 and a total of 400 give 100.
        /// Entries for groups that have left List_Gr keep their previous value.
        /// </summary>
        private void Send_Pertes_Aux_Groupes()
        {
            //reset du dictionnaire
            foreach (int gr in m_Gestion_Regulation_Generation.List_Gr)
            { m_Phi_gen_amb[gr] = 0; }
            foreach (int gr in m_Gestion_Regulation_Generation.List_Gr)
            {
                double vc = m_Gestion_Regulation_Generation.Rat_Surf_Gen[gr];
                m_Phi_gen_amb[gr] += vc * m_Gestion_Regulation_Generation.Phi_Vc_Tot;
            }

            // The null check allows broadcasting with no subscribers.
            if (Broadcast_Pertes_Gen_amb != null)
                Broadcast_Pertes_Gen_amb(m_Phi_gen_amb);
        }


        /// <summary>
        /// For each generator that is one of the three ballon assembly kinds, marks all of its
        /// ballon output records as linked to CW preheating and sets the assembly's preheated flag
        /// and Theta_CW to aTheta; all other generators are left untouched.
        /// </summary>
        public void SetThetaCW(Object sender, double aTheta)
        {
            foreach (COMETH_Generateur mg in this.Gestion_Regulation_Generation.Generateur_Collection)
            {
                COMETH_Assemblage_Ballon_Generique astbal_gnr = null;
                if (mg is COMETH_Assemblage_Ballon)
                    astbal_gnr = (mg as COMETH_Assemblage_Ballon).Assemblage_Ballon_Generique;
                else if (mg is COMETH_Ballon_Centralise_PCAD)
                    astbal_gnr = (mg as COMETH_Ballon_Centralise_PCAD).Assemblage_Ballon_Generique;
                else if (mg is COMETH_Ballon_Decentralise_PCAD)
                    astbal_gnr = (mg as COMETH_Ballon_Decentralise_PCAD).Assemblage_Ballon_Generique;

                if (astbal_gnr != null)
                {
                    foreach (COMETH_Data_Sortie_Generateur gnr in astbal_gnr.Data_Sortie_Assemblage_Ballon_Generique.Data_Generateur_Ballon_Collection)
                        gnr.IsReliePrechauffageCW = true;
                    astbal_gnr.Is_CW_Prechauffee = true;
                    astbal_gnr.Theta_CW = aTheta;
                }
            }
        }
        #endregion
    }
}
