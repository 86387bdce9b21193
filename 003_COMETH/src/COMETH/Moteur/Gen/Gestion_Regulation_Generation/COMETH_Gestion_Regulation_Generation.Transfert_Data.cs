/*
 * Builds the engine objects of one generation regulation from its input description and holds the
 * scalar settings and results that regulation exposes. Transfert_Data reads seven enumerators from
 * the input interface and hands them, in a fixed order, to transfer steps. These steps fill the
 * generator, intergroup, CTA and upstream-source collections, together with the matching output
 * records inside m_Data_Sortie_Gestion_Regulation_Generation. It then checks that the listed
 * thermodynamic generators have an upstream source, and starts a switch counter at zero for each
 * generator. GestionGenerateurRelance separately names the highest-priority connected heating
 * generator when there are at least two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.EspaceTampon;

using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Exceptions;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Distribution_CTA.Gestion_Regulation_CTA;
using COMETH.Moteur.Dis.Distribution_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Ecs;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.ECS;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement;
using COMETH.Moteur.Generation.Machines_Thermodynamiques.Reversible;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using COMETH.Moteur.Projet;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using COMETH.Moteur.Sto.Eau_Chaude;
using RE2020.Extensions.Distribution_Intergroupe_ECS;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    /// <summary>
    /// Gestion de régulation de la génération
    /// </summary>
    internal partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        #region Attributs publiques

        /// <summary>
        /// Définition des événements
        /// </summary>
        public event EventHandler OnStartCalculGenerateur;
        /// <summary>
        /// Both events are raised further down with this instance as sender and a fresh EventArgs
        /// each time.
        /// </summary>
        public event EventHandler OnFinishCalculGenerateur;
        #endregion

        #region Propriétés publiques
        /// <summary>
        /// The setter replaces the collection reference that TranfertDistributionsCtaFroid both
        /// scans for used indexes and appends to. A replacement made before Transfert_Data
        /// therefore changes which indexes the CTA cold distributions receive.
        /// </summary>
        public COMETH_Distribution_Intergroupe_Froid_Collection Dist_Primaire_Froid_Collection
        {
            get { return m_Dist_Primaire_Froid_Collection; }
            set { m_Dist_Primaire_Froid_Collection = value; }
        }

        /// <summary>
        /// Pos_Gen, Id_Bat, the two management types, the three water temperatures, Idraccord_Gnr
        /// and Nbasculement are the scalar settings that Copy takes over from an
        /// ICOMETH_Gestion_Regulation_Generation.
        /// </summary>
        public int Pos_Gen
        {
            get { return m_Pos_Gen; }
            set { m_Pos_Gen = value; }
        }

        public int Id_Bat
        {
            get { return m_Id_Bat; }
            set { m_Id_Bat = value; }
        }

        public E_Type_Gestion_Chaud Type_Gest_Ch
        {
            get { return m_Type_Gest_Ch; }
            set { m_Type_Gest_Ch = value; }
        }

        public E_Type_Gestion_Froid Type_Gest_Fr
        {
            get { return m_Type_Gest_Fr; }
            set { m_Type_Gest_Fr = value; }
        }

        public double Theta_Wm_Ch
        {
            get { return m_Theta_Wm_Ch; }
            set { m_Theta_Wm_Ch = value; }
        }

        public double Theta_Wm_Fr
        {
            get { return m_Theta_Wm_Fr; }
            set { m_Theta_Wm_Fr = value; }
        }

        public double Theta_Wm_Ecs
        {
            get { return m_Theta_Wm_Ecs; }
            set { m_Theta_Wm_Ecs = value; }
        }

        /// <summary>
        /// Private, so code outside the class cannot set it; Copy fills it from the input
        /// regulation.
        /// </summary>
        private E_Type_Priorite Type_Priorite
        {
            get { return m_Type_Priorite; }
            set { m_Type_Priorite = value; }
        }

        public int Idraccord_Gnr
        {
            get { return m_Idraccord_Gnr; }
            set { m_Idraccord_Gnr = value; }
        }

        /// <summary>
        /// Reads and writes m_Btherm, a field whose name differs from the property's own.
        /// </summary>
        public double B2nd // pour etude paramétrique
        {
            get { return m_Btherm; }
            set { m_Btherm = value; }
        }


        public int Nbasculement
        {
            get { return m_Nbasculement; }
            set { m_Nbasculement = value; }
        }

        internal ICOMETH_Ambiance Ambiance
        {
            get { return mAmbiance; }
            set { mAmbiance = value; }
        }

        public List<int> List_Gr
        {
            get { return m_List_Gr; }
            set { m_List_Gr = value; }
        }

        /// <summary>
        /// Has no setter; Copy assigns m_Id_Et directly.
        /// </summary>
        public int Id_Et
        {
            get { return m_Id_Et; }
        }

        public List<int> List_Gr_ECS
        {
            get { return m_List_Gr_ECS; }
            set { m_List_Gr_ECS = value; }
        }

        public List<int> List_Gr_Ch
        {
            get { return m_List_Gr_Ch; }
            set { m_List_Gr_Ch = value; }
        }

        public List<int> List_Gr_Fr
        {
            get { return m_List_Gr_Fr; }
            set { m_List_Gr_Fr = value; }
        }

        /// <summary>
        /// Exposed without a setter: callers get the live dictionary and can change its entries but
        /// cannot replace the instance.
        /// </summary>
        public Dictionary<int, double> Rat_Surf_Dess_Ch
        {
            get { return m_Rat_Surf_Dess_Ch; }
        }

        public Dictionary<int, double> Rat_Surf_Dess_Fr
        {
            get { return m_Rat_Surf_Dess_Fr; }
        }

        public Dictionary<int, double> Rat_Surf_Dess_Ecs
        {
            get { return m_Rat_Surf_Dess_Ecs; }
        }

        public Dictionary<int, double> Rat_Surf_Gen
        {
            get { return m_Rat_Surf_Gen; }
            set { m_Rat_Surf_Gen = value; }
        }

        public COMETH_Matrice_Consommation Q_Cef_Gen
        {
            get { return m_Q_Cef_Gen; }
        }

        public double Sum_Agr_Gen
        {
            get { return m_Sum_Agr_Gen; }
            set { m_Sum_Agr_Gen = value; }
        }

        public Dictionary<int, double> Rat_Bes_Gen_Ch
        {
            get { return m_Rat_Bes_Gen_Ch; }
        }

        public Dictionary<int, double> Rat_Bes_Gen_Fr
        {
            get { return m_Rat_Bes_Gen_Fr; }
        }

        public Dictionary<int, double> Rat_Bes_Gen_Ecs
        {
            get { return m_Rat_Bes_Gen_Ecs; }
        }

        public double Phi_Vc_Tot
        {
            get { return m_Phi_Vc_Tot;}
        }

        /// <summary>
        /// Virtual, so a derived regulation can override both accessors.
        /// </summary>
        public virtual double Qprelec_Tot
        {
            get { return m_Qprelec_Tot; }
            set { m_Qprelec_Tot = value; }
        }

        public bool Idsousdim_Court_Ch
        {
            get { return m_Idsousdim_Court_Ch; }
        }

        public bool Idsousdim_Long_Ch
        {
            get { return m_Idsousdim_Long_Ch; }
        }

        public bool Idsousdim_Court_Fr
        {
            get { return m_Idsousdim_Court_Fr; }
        }

        public bool Idsousdim_Long_Fr
        {
            get { return m_Idsousdim_Long_Fr; }
        }

        public double Q_req_Ch_Tot_SR
        {
            get { return m_Q_req_Ch_Tot_SR; }
        }

        public double Q_req_Fr_Tot_SR
        {
            get { return m_Q_req_Fr_Tot_SR; }
        }

        public double Q_req_Ecs_Tot_SR
        {
            get { return m_Q_req_Ecs_Tot_SR; }
        }

        public Dictionary<int, COMETH_Matrice_Consommation> Q_Cef_gr
        {
            get { return m_Q_Cef_gr; }
        }

        /// <summary>
        /// The output object that the transfer steps append to. It has to be set before
        /// Transfert_Data, because the CTA and upstream-source steps add to its collections; a null
        /// here makes them throw NullReferenceException.
        /// </summary>
        public COMETH_Data_Sortie_Gestion_Regulation_Generation Data_Sortie_Gestion_Regulation_Generation
        {
            get { return m_Data_Sortie_Gestion_Regulation_Generation; }
            set { m_Data_Sortie_Gestion_Regulation_Generation = value; }
        }
        #endregion

        #region Events

        /// <summary>
        /// Invokes the event only when at least one handler is attached, since invoking a null
        /// delegate would throw NullReferenceException.
        /// </summary>
        protected virtual void StartCalculGenerateur()
        {
            if (OnStartCalculGenerateur != null)
            {
                OnStartCalculGenerateur(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same guard as StartCalculGenerateur: with no handler attached, nothing happens.
        /// </summary>
        protected virtual void FinishCalculGenerateur()
        {
            if (OnFinishCalculGenerateur != null)
            {
                OnFinishCalculGenerateur(this, new EventArgs());
            }
        }
        #endregion

        #region Methodes Privees

        /// <summary>
        /// Gestion des générateurs de relance
        /// </summary>
        protected virtual int GestionGenerateurRelance()
        {
            // Scans m_Generateur_Collection_2018 for heating generators connected in one of four
            // raccordement modes. cPriorite_Max starts at -1, so a priority of 0 still wins the
            // first comparison. The test is strict, so on equal priorities the first generator met
            // keeps its place. Example: connected heaters with priorities 2, 3 and 3, and Index 4,
            // 7 and 9, give 7. The result stays -1 whenever fewer than two such generators exist,
            // even if one was found.
            int cPriorite_Max = -1;
            int cNb_Generateur_Ch = 0;
            int aGen_Relance_Forcage = -1;
            int lPos_Gen_Prioritaire = -1;

            foreach (IMoteur_Generateur lMoteur_Generateur in m_Generateur_Collection_2018)
            {
                if (lMoteur_Generateur is IMoteur_Service_Chauffage)
                {
                    // Both halves must hold. First, the generator is neither the solar loop nor
                    // one of the two types matched by their type-name string. Second, Id_Fou_Gen
                    // is one of the looped or non-looped, single-post or multi-post raccordement
                    // modes.
                    if (!((lMoteur_Generateur is COMETH_Boucle_Solaire) || (lMoteur_Generateur.GetType().Name == "Heliopacsystem_SS_Moteur") || (lMoteur_Generateur.GetType().Name == "Heliopacsystem_DS_Moteur"))
                        && ((lMoteur_Generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Raccordement_Bouclage_MonoPoste) || (lMoteur_Generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Raccordement_Bouclage_Multi_Poste) || (lMoteur_Generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Raccordement_MonoPoste) || (lMoteur_Generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Raccordement_Multi_Poste)))
                    {
                        // checked makes an int overflow throw OverflowException instead of
                        // wrapping around.
                        cNb_Generateur_Ch = checked(cNb_Generateur_Ch + 1);

                        // Priority and position are read by one of four routes, depending on what
                        // Data is. The first is the IData_Service_Chauffage interface. The second
                        // is a data type recognised by its name, read through dynamic. The third
                        // is data of an IMoteur_Generateur_Extension, also read through dynamic.
                        // The last is a cast to COMETH_Data_Generateur, which throws
                        // InvalidCastException for any other type.
                        if (lMoteur_Generateur.Data is IData_Service_Chauffage)
                        {
                            if (cPriorite_Max < ((IData_Service_Chauffage)lMoteur_Generateur.Data).Idpriorite_Ch) 
                            {
                                cPriorite_Max = ((IData_Service_Chauffage)lMoteur_Generateur.Data).Idpriorite_Ch;
                                // Index is reached through a cast to ICOMETH_Data_Generateur, so
                                // the data object must implement that interface as well, or the
                                // cast throws.
                                lPos_Gen_Prioritaire = ((ICOMETH_Data_Generateur)((IData_Service_Chauffage)lMoteur_Generateur.Data)).Index;
                            }
                        }
                        else
                        {
                            if (lMoteur_Generateur.Data.GetType().Name == "T5_RidelX_Data")
                            {
                                // With dynamic, a missing Idpriorite_Ch or Index member fails only
                                // at run time, with a binder exception, and not at compile time.
                                if (cPriorite_Max < ((dynamic)lMoteur_Generateur.Data).Idpriorite_Ch) 
                                {
                                    cPriorite_Max = ((dynamic)lMoteur_Generateur.Data).Idpriorite_Ch;
                                    lPos_Gen_Prioritaire = lMoteur_Generateur.Data.Index;
                                }
                            }
                            else
                            {
                                if (lMoteur_Generateur is IMoteur_Generateur_Extension)
                                {
                                    if (cPriorite_Max < ((dynamic)lMoteur_Generateur.Data).Idpriorite_Ch) 
                                    {
                                        cPriorite_Max = ((dynamic)lMoteur_Generateur.Data).Idpriorite_Ch;
                                        lPos_Gen_Prioritaire = lMoteur_Generateur.Data.Index;
                                    }
                                }
                                else
                                {

                                    if (cPriorite_Max < ((COMETH_Data_Generateur)lMoteur_Generateur.Data).Idpriorite_Ch) 
                                    {
                                        cPriorite_Max = ((COMETH_Data_Generateur)lMoteur_Generateur.Data).Idpriorite_Ch;
                                        lPos_Gen_Prioritaire = ( (COMETH_Data_Generateur)lMoteur_Generateur.Data ).Index;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // A forced boost generator is named only when there is more than one candidate; with
            // one or none the method returns -1.
            if (cNb_Generateur_Ch > 1)
            {
                aGen_Relance_Forcage = lPos_Gen_Prioritaire;
            }
            
            return aGen_Relance_Forcage;
        }

        /// <summary>
        /// Takes over only the scalar settings of the input regulation; collections, dictionaries
        /// and results are left untouched. m_Id_Et is assigned directly because Id_Et has no
        /// setter.
        /// </summary>
        private void Copy(ICOMETH_Gestion_Regulation_Generation aCOMETH_Gestion_Regulation_Generation)
        {
            Pos_Gen = aCOMETH_Gestion_Regulation_Generation.Pos_Gen;
            Id_Bat = aCOMETH_Gestion_Regulation_Generation.Id_Bat;
            Type_Gest_Ch = aCOMETH_Gestion_Regulation_Generation.Type_Gest_Ch;
            Type_Gest_Fr = aCOMETH_Gestion_Regulation_Generation.Type_Gest_Fr;
            Theta_Wm_Ch = aCOMETH_Gestion_Regulation_Generation.Theta_Wm_Ch;
            Theta_Wm_Fr = aCOMETH_Gestion_Regulation_Generation.Theta_Wm_Fr;
            Theta_Wm_Ecs = aCOMETH_Gestion_Regulation_Generation.Theta_Wm_Ecs;
            Idraccord_Gnr = aCOMETH_Gestion_Regulation_Generation.Idraccord_Gnr;
            Type_Priorite = aCOMETH_Gestion_Regulation_Generation.Type_Priorite;
            m_Id_Et = aCOMETH_Gestion_Regulation_Generation.Id_Et;
            Nbasculement = aCOMETH_Gestion_Regulation_Generation.Nbasculement;
        }

        /// <summary>
        /// Récupère toutes les données du projet 2012
        /// </summary>
        /// <param name="aGestionRegulationGeneration"></param>
        /// <param name="aVentilation_Mecanique_Projet_Collection"></param>
        public virtual void Transfert_Data(ICOMETH_Gestion_Regulation_Generation aGestionRegulationGeneration, COMETH_Ventilation_Mecanique_Collection aVentilation_Mecanique_Projet_Collection)
        {
            // On récupère tout ce qui est necessaire d'un projet RT2012 
            IEnumerator<ICOMETH_Data_Generateur> IEnum_Gen = aGestionRegulationGeneration.IGenerateur_iterator;
            // The CTA and upstream-source steps walk their enumerator with MoveNext and never
            // reset it. IEnum_Dist_Primaire_Chaud is passed both to the ECS step and to the hot
            // step. Being a single enumerator, it does not show the hot step any item the ECS step
            // has already moved past.
            IEnumerator<ICOMETH_Data_Distribution_Intergroupe_ECS> IEnum_Dist_Primaire_ECS = aGestionRegulationGeneration.IDist_Primaire_ECS_iterator;
            IEnumerator<ICOMETH_Data_Distribution_Intergroupe_Chaud> IEnum_Dist_Primaire_Chaud = aGestionRegulationGeneration.IDist_Primaire_Chaud_iterator;
            IEnumerator<ICOMETH_Distribution_Intergroupe_Froid> IEnum_Dist_Primaire_Froid = aGestionRegulationGeneration.IDist_Primaire_Froid_iterator;
            IEnumerator<ICOMETH_Distribution_CTA_Chaud> IEnum_Dist_CTA_Chaud = aGestionRegulationGeneration.IDist_CTA_Chaud_iterator;
            IEnumerator<ICOMETH_Distribution_CTA_Froid> IEnum_Dist_CTA_Froid = aGestionRegulationGeneration.IDist_CTA_Froid_iterator;
            IEnumerator<ICOMETH_Data_Source_Amont> IEnum_Source_Amont = aGestionRegulationGeneration.ISource_Amont_iterator;
            
            // The steps run in a fixed order. The CTA steps look for free indexes among the
            // intergroup distributions present when they run. The upstream-source step links
            // against whatever m_Generateur_Collection_2018 holds by that time.
            TranfertGenerateurs(aGestionRegulationGeneration, IEnum_Gen);

            TransfertDistributionsPrimairesECS(IEnum_Dist_Primaire_ECS, IEnum_Dist_Primaire_Chaud);
            
            TransfertDistributionsPrimairesChaud(IEnum_Dist_Primaire_Chaud);

            TransfertDistributionsPrimairesFroid( IEnum_Dist_Primaire_Froid);

            TranfertDistributionsCtaChaud(IEnum_Dist_CTA_Chaud, aVentilation_Mecanique_Projet_Collection);

            TranfertDistributionsCtaFroid(IEnum_Dist_CTA_Froid, aVentilation_Mecanique_Projet_Collection);

            int i = TransfertVentilationsMecaniques(aVentilation_Mecanique_Projet_Collection, IEnum_Source_Amont);


            // Runs after the upstream-source step, so the links that step makes are in place
            // before the check. Any checked generator still lacking a Source_Amont stops the
            // transfer with SimulationException.
            CheckConnectionSourceAmontGenerateurThermo();
            // Initialisation du Dictionnaire des basculements
            foreach (IMoteur_Generateur gen in m_Generateur_Collection)
            {
                // Every generator of m_Generateur_Collection starts at zero switches, keyed by the
                // generator object itself.
                m_Nb_Basculements_Generateurs.Add(gen, 0);
            }
        }

        /// <summary>
        /// Checks three families by type test. AbsoGaz and electric single-service posts (heating,
        /// cooling or ECS) must have a Source_Amont. AbsoGaz or electric reversible generators must
        /// have one on both their heating and their cooling post. Any other generator type passes
        /// unchecked. The casts assume each listed type derives from the matching MonoPoste class
        /// and from COMETH_Generateur, which supplies the Index and Name put in the message.
        /// </summary>
        private void CheckConnectionSourceAmontGenerateurThermo()
        {
            // Controle que les générateurs thermodynamiques Monopostes soient relies a une source amont dans la génération
            foreach (IMoteur_Generateur lGenerateur in m_Generateur_Collection)
            {
                if(lGenerateur is COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage || lGenerateur is COMETH_Generateur_Thermodynamique_AbsoGaz_Froid || lGenerateur is COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs) {
                    if(((COMETH_Generateur_Thermodynamique_AbsoGaz_MonoPoste)lGenerateur).Source_Amont == null)
                        throw new SimulationException("Le générateur AbsoGaz Monoposte : "+((COMETH_Generateur)lGenerateur).Index.ToString() + " " + ((COMETH_Generateur)lGenerateur).Name+
                            "\n n'est relié à aucune source amont de la génération");
                }
                if(lGenerateur is COMETH_Generateur_Thermodynamique_Elec_Chauffage || lGenerateur is COMETH_Generateur_Thermodynamique_Elec_Refroidissement || lGenerateur is COMETH_Generateur_Thermodynamique_Elec_ECS) {
                    if(((COMETH_Generateur_Thermodynamique_Elec_MonoPoste)lGenerateur).Source_Amont == null)
                        throw new SimulationException("Le générateur Elec Monoposte : "+((COMETH_Generateur)lGenerateur).Index.ToString() + " " + ((COMETH_Generateur)lGenerateur).Name+
                            "\n n'est relié à aucune source amont de la génération");
                }

                // For a reversible unit, a missing source on either post is enough to throw; the
                // message names the reversible unit and not the post.
                if(lGenerateur is COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible) {
                    if(((COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible)lGenerateur).Generateur_Thermo_Chauffage.Source_Amont == null || 
                        ((COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible)lGenerateur).Generateur_Thermo_Refroidissement.Source_Amont == null)
                        throw new SimulationException("Le générateur AbsoGaz Reversible : "+((COMETH_Generateur)lGenerateur).Index.ToString() + " " + ((COMETH_Generateur)lGenerateur).Name+
                            "\n n'est relié à aucune source amont de la génération");
                }
                if(lGenerateur is COMETH_Generateur_Thermodynamique_Elec_Reversible) {
                    if(((COMETH_Generateur_Thermodynamique_Elec_Reversible)lGenerateur).Generateur_Thermo_Chauffage.Source_Amont == null || 
                        ((COMETH_Generateur_Thermodynamique_Elec_Reversible)lGenerateur).Generateur_Thermo_Refroidissement.Source_Amont == null)
                        throw new SimulationException("Le générateur Elec Reversible : "+((COMETH_Generateur)lGenerateur).Index.ToString() + " " + ((COMETH_Generateur)lGenerateur).Name+
                            "\n n'est relié à aucune source amont de la génération");
                }
            }
        }

        /// <summary>
        /// For each cold CTA distribution, the loop does the following in order. It builds the
        /// output chain and picks a free index. It creates a new cold intergroup distribution with
        /// its regulation. It creates the CTA group with its regulation and its mechanical
        /// ventilation, then attaches that group under the intergroup. Finally it registers the
        /// intergroup and three empty broadcast lists under its index.
        /// </summary>
        private void TranfertDistributionsCtaFroid(IEnumerator<ICOMETH_Distribution_CTA_Froid> lEnum_Dist_CTA_Froid, COMETH_Ventilation_Mecanique_Collection vmc)
        {
            while (lEnum_Dist_CTA_Froid.MoveNext())
            {
                // On ajoute un groupe de distribution aux sorties
                COMETH_Data_Sortie_Distribution_Groupe lData_Sortie_Distribution_Groupe = null;
                COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe lData_Sortie_Gestion_Regulation_Distribution_Intergroupe = null;
                COMETH_Data_Sortie_Distribution_Intergroupe lData_Sortie_Distribution_Intergroupe = null;
                lData_Sortie_Distribution_Groupe = new COMETH_Data_Sortie_Distribution_Groupe();
                lData_Sortie_Gestion_Regulation_Distribution_Intergroupe = new COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                // Output chain: the group output sits inside the intergroup regulation output,
                // which sits inside the intergroup output, which is appended to the generation's
                // cold intergroup outputs. The engine objects built below receive these same
                // instances.
                lData_Sortie_Gestion_Regulation_Distribution_Intergroupe.Data_Sortie_Distribution_Collection.Add(lData_Sortie_Distribution_Groupe);
                lData_Sortie_Distribution_Intergroupe = new COMETH_Data_Sortie_Distribution_Intergroupe();
                lData_Sortie_Distribution_Intergroupe.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = lData_Sortie_Gestion_Regulation_Distribution_Intergroupe;
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Froid_Collection.Add(lData_Sortie_Distribution_Intergroupe);

                // Finds the smallest positive index not held by any cold intergroup distribution.
                // It is recomputed for each item, so the previous item's addition counts. Example:
                // existing 1, 2 and 4 give 3, and the next CTA item then gets 5; an empty
                // collection gives 1.
                List<int> aListUsedIndex = new List<int>();
                foreach (COMETH_Distribution_Intergroupe_Froid Primaire_Froid in m_Dist_Primaire_Froid_Collection)
                {
                    aListUsedIndex.Add(Primaire_Froid.Index);
                }
                int lIndex = 1;
                while (aListUsedIndex.Contains(lIndex)) { lIndex++; }
                aListUsedIndex = null;

                // On ajoute une distribution intergroupe a la collection
                COMETH_Distribution_Intergroupe_Froid lDist_Primaire_Froid = new COMETH_Distribution_Intergroupe_Froid(((ICOMETH_Distribution_CTA)lEnum_Dist_CTA_Froid.Current).Type_2nd, lData_Sortie_Distribution_Intergroupe, lIndex);
                lDist_Primaire_Froid.Ges_Reg_Primaire_Froid = new COMETH_Gestion_Regulation_Intergroupe_Froid(((ICOMETH_Distribution_CTA)lEnum_Dist_CTA_Froid.Current).Type_2nd, lData_Sortie_Gestion_Regulation_Distribution_Intergroupe);

                // On ajoute le groupe de distribution a la collection
                COMETH_Distribution_CTA_Froid lDist_Groupe_Froid = new COMETH_Distribution_CTA_Froid(lEnum_Dist_CTA_Froid.Current, lData_Sortie_Distribution_Groupe);
                lDist_Groupe_Froid.Gestion_Regulation_Froid = new COMETH_Gestion_Regulation_CTA_Froid(lEnum_Dist_CTA_Froid.Current.IGestion_Regulation_CTA_Froid);
                // Matches the mechanical ventilation by Index against the CTA's
                // IData_Ventilation_Mecanique. With several matches the last one wins; with none,
                // Ventilation_Mecanique stays unassigned.
                foreach (COMETH_Ventilation_Mecanique vm in vmc)
                {
                    if (vm.Index == ((COMETH_Distribution_CTA)lDist_Groupe_Froid).IData_Ventilation_Mecanique.Index)
                    {
                        ((COMETH_Gestion_Regulation_CTA)lDist_Groupe_Froid.Gestion_Regulation_Froid).Ventilation_Mecanique = vm;
                    }
                }
                lDist_Primaire_Froid.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Add((IMoteur_Distribution_Groupe_Froid)lDist_Groupe_Froid);
                m_Dist_Primaire_Froid_Collection.Add(lDist_Primaire_Froid);
                // The three broadcast collections get empty lists keyed by the new index, which no
                // distribution in the collection held before.
                m_Dist_Primaire_Froid_Collection.Broadcast_Pertes_vc_Prim_Collection.Add((int)lDist_Primaire_Froid.Index, new List<Broadcast_Pertes>());
                m_Dist_Primaire_Froid_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add((int)lDist_Primaire_Froid.Index, new List<Broadcast_Pertes>());
                m_Dist_Primaire_Froid_Collection.Broadcast_Conso_Prim_Collection.Add((int)lDist_Primaire_Froid.Index, new List<Broadcast_Conso>());
            }
        }

        /// <summary>
        /// Follows the same sequence as the cold CTA transfer, on the hot collections. The
        /// intergroup distribution is held as IMoteur_Distribution_Intergroupe_Chaud, and its Index
        /// is used without an int cast.
        /// </summary>
        private void TranfertDistributionsCtaChaud(IEnumerator<ICOMETH_Distribution_CTA_Chaud> lEnum_Dist_CTA_Chaud, COMETH_Ventilation_Mecanique_Collection vmc)
        {
            while (lEnum_Dist_CTA_Chaud.MoveNext())
            {
                // On ajoute un groupe de distribution aux sorties
                COMETH_Data_Sortie_Distribution_Groupe lData_Sortie_Distribution_Groupe = null;
                COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe lData_Sortie_Gestion_Regulation_Distribution_Intergroupe = null;
                COMETH_Data_Sortie_Distribution_Intergroupe lData_Sortie_Distribution_Intergroupe = null;
                lData_Sortie_Distribution_Groupe = new COMETH_Data_Sortie_Distribution_Groupe();
                lData_Sortie_Gestion_Regulation_Distribution_Intergroupe = new COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe();
                lData_Sortie_Gestion_Regulation_Distribution_Intergroupe.Data_Sortie_Distribution_Collection.Add(lData_Sortie_Distribution_Groupe);
                lData_Sortie_Distribution_Intergroupe = new COMETH_Data_Sortie_Distribution_Intergroupe();
                lData_Sortie_Distribution_Intergroupe.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = lData_Sortie_Gestion_Regulation_Distribution_Intergroupe;
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Distribution_Intergroupe_Chaud_Collection.Add(lData_Sortie_Distribution_Intergroupe);

                // Uses the same free-index rule as the cold side, over the hot intergroup
                // collection: existing 1 and 3 give 2.
                List<int> aListUsedIndex = new List<int>();
                foreach (IMoteur_Distribution_Intergroupe_Chaud Primaire_Chaud in m_Dist_Primaire_Chaud_Collection)
                {
                    aListUsedIndex.Add(Primaire_Chaud.Index);
                }
                int lIndex = 1;
                while (aListUsedIndex.Contains(lIndex)) { lIndex++; }
                aListUsedIndex = null;

                // On ajoute une distribution intergroupe a la collection
                IMoteur_Distribution_Intergroupe_Chaud lDist_Primaire_Chaud = new COMETH_Distribution_Intergroupe_Chaud(((ICOMETH_Distribution_CTA)lEnum_Dist_CTA_Chaud.Current).Type_2nd, lData_Sortie_Distribution_Intergroupe, lIndex);
                lDist_Primaire_Chaud.Ges_Reg_Primaire_Chaud = new COMETH_Gestion_Regulation_Intergroupe_Chaud(((ICOMETH_Distribution_CTA)lEnum_Dist_CTA_Chaud.Current).Type_2nd, lData_Sortie_Gestion_Regulation_Distribution_Intergroupe);

                // On ajoute le groupe de distribution a la collection
                COMETH_Distribution_CTA_Chaud lDist_Groupe = new COMETH_Distribution_CTA_Chaud(lEnum_Dist_CTA_Chaud.Current, lData_Sortie_Distribution_Groupe);
                lDist_Groupe.Gestion_Regulation_Chaud = new COMETH_Gestion_Regulation_CTA_Chaud(lEnum_Dist_CTA_Chaud.Current.IGestion_Regulation_CTA_Chaud);
                foreach (COMETH_Ventilation_Mecanique vm in vmc)
                {
                    // The last matching ventilation wins; with no match, the CTA's regulation
                    // keeps no ventilation.
                    if (vm.Index == ((COMETH_Distribution_CTA)lDist_Groupe).IData_Ventilation_Mecanique.Index)
                    {
                        ((COMETH_Gestion_Regulation_CTA)lDist_Groupe.Gestion_Regulation_Chaud).Ventilation_Mecanique = vm;
                    }
                }
                lDist_Primaire_Chaud.Ges_Reg_Primaire_Chaud.Dist_Second_Chaud_Collection.Add(lDist_Groupe);
                m_Dist_Primaire_Chaud_Collection.Add(lDist_Primaire_Chaud);
                m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Prim_Collection.Add(lDist_Primaire_Chaud.Index, new List<Broadcast_Pertes>());
                m_Dist_Primaire_Chaud_Collection.Broadcast_Pertes_vc_Circ_Prim_Collection.Add(lDist_Primaire_Chaud.Index, new List<Broadcast_Pertes>());
                m_Dist_Primaire_Chaud_Collection.Broadcast_Conso_Prim_Collection.Add(lDist_Primaire_Chaud.Index, new List<Broadcast_Conso>());
            }
        }

        /// <summary>
        /// Récupère les sources amont de la génération, les relie aux ventilations mécaniques utilisées en ressource (air extrait)
        /// et aux générateurs thermodynamiques qui y sont raccordés
        /// </summary>
        /// <param name="vmc">Ventilations mécaniques du projet</param>
        /// <param name="lEnum_Source_Amont">Sources amont de la génération</param>
        /// <returns>Nombre de sources amont transférées</returns>
        private int TransfertVentilationsMecaniques(COMETH_Ventilation_Mecanique_Collection vmc, IEnumerator<ICOMETH_Data_Source_Amont> lEnum_Source_Amont)
        {
            // Counts every source read, whichever branch built it; the count is 0 when the
            // enumerator is empty.
            int lNb_Source_Amont = 0;
            while (lEnum_Source_Amont.MoveNext())
            {
                IMoteur_Source_Amont lSource_Amont;
                // ExtensionsManager turns extension data into an engine source. Any other item
                // becomes a COMETH_Source_Amont built from the item cast with as, which gives null
                // for data of another type.
                if (lEnum_Source_Amont.Current is RE2020.Extensions.Boucle_Solaire.IData_Source_Amont_Extension)
                {
                    lSource_Amont = this.ExtensionsManager.AjouteSourceAmontAuMoteur(lEnum_Source_Amont.Current as RE2020.Extensions.Boucle_Solaire.IData_Source_Amont_Extension);
                }
                else
                {
                    COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont lSource_Amont_COMETH = new COMETH.Moteur.Gen.Source_Amont.COMETH_Source_Amont(lEnum_Source_Amont.Current as COMETH.Data.Entree.Gen.Data_Source_Amont.COMETH_Data_Source_Amont);
                    // Data is assigned the uncast enumerator item after construction, on top of
                    // the constructor argument.
                    lSource_Amont_COMETH.Data = lEnum_Source_Amont.Current;
                    foreach (COMETH_Ventilation_Mecanique vm in vmc)
                    {
                        // Links the mechanical ventilation whose Index equals Id_DF_SF_Extraction.
                        // The last match wins; no match leaves VMC_DF_SF_Extraction unset.
                        if (vm.Index == lSource_Amont_COMETH.Id_DF_SF_Extraction)
                        {
                            lSource_Amont_COMETH.VMC_DF_SF_Extraction = vm;
                        }
                    }
                    lSource_Amont = lSource_Amont_COMETH;
                }

                // On ajoute une source amont aux sorties
                COMETH.Data.Sortie.Gen.Data_Source_Amont.COMETH_Data_Sortie_Source_Amont lData_Sortie_Source_Amont = new COMETH.Data.Sortie.Gen.Data_Source_Amont.COMETH_Data_Sortie_Source_Amont();
                lData_Sortie_Source_Amont.Index = lSource_Amont.Index;
                m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Source_Amont_Collection.Add(lData_Sortie_Source_Amont);
                m_Source_Amont_Collection.Add(lSource_Amont);

                // Raccordement des générateurs thermodynamiques (de service et pour stockage) à la source amont
                foreach (IMoteur_Generateur lGenerateur in m_Generateur_Collection_2018)
                {
                    AddSourceAmontEnReferenceDansGenerateursThermos(lGenerateur, lSource_Amont);
                }
                lNb_Source_Amont++;
            }
            return lNb_Source_Amont;
        }
        #endregion
    }
}
