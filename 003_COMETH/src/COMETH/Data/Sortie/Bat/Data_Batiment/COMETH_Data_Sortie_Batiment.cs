using System.Xml.Serialization;
using GARTARA_Data;
using COMETH.Data.Sortie.Bat.Data_Ascenseur;
using COMETH.Data.Sortie.Bat.Data_Escalator;
using COMETH.Data.Sortie.Bat.Data_Zone;
using COMETH.Data.Sortie.Pv.Data_Onduleur;
using COMETH.Data.Sortie.Bat.Data_Espace_Tampon;
using System.Collections.Generic;
using RE2020.Extensions;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Sortie.Vecteur_ConsoElec;

namespace COMETH.Data.Sortie.Bat.Data_Batiment
{
    /// <summary>
    /// Classe contenant les données de sortie pour le bâtiment
    /// </summary>
    public class COMETH_Data_Sortie_Batiment : COMETH_Data_Objet_Base
    {
        #region Déclaration de variables privées

        /// <summary>
        /// Backing fields for the final energy consumption vectors. There is one field for each use
        /// (heating, cooling, hot water) and each energy carrier. After the constructor runs, each
        /// holds one value per simulation step.
        /// </summary>
        private double[] m_O_Cef_ch_gaz;
        private double[] m_O_Cef_fr_gaz;
        private double[] m_O_Cef_ecs_gaz;

        private double[] m_O_Cef_ch_fioul;
        private double[] m_O_Cef_fr_fioul;
        private double[] m_O_Cef_ecs_fioul;

        private double[] m_O_Cef_ch_charbon;
        private double[] m_O_Cef_fr_charbon;
        private double[] m_O_Cef_ecs_charbon;

        private double[] m_O_Cef_ch_bois;
        private double[] m_O_Cef_fr_bois;
        private double[] m_O_Cef_ecs_bois;

        private double[] m_O_Cef_ch_electricite;
        private double[] m_O_Cef_fr_electricite;
        private double[] m_O_Cef_ecs_electricite;

        private double[] m_O_Cef_ch_reseau;
        private double[] m_O_Cef_fr_reseau;
        private double[] m_O_Cef_ecs_reseau;

        /// <summary>
        /// Lighting and the two auxiliary vectors are not split by carrier. Their properties carry
        /// XmlIgnore, so XmlSerializer does not write them.
        /// </summary>
        private double[] m_O_Cef_ecl;
        private double[] m_O_Cef_aux_ventilateur;
        private double[] m_O_Cef_aux_distribution;


        private double[] m_O_Phiint_rad;
        private double[] m_O_Phiint_conv;

        /// <summary>
        /// Child output collections. The constructor always creates them empty, so they can be
        /// enumerated without a null check unless a setter later assigns null.
        /// </summary>
        private List<COMETH_Data_Sortie_Ascenseur> m_Data_Sortie_Ascenseur_Collection;
        private List<COMETH_Data_Sortie_Escalator> m_Data_Sortie_Escalator_Collection;
        private List<COMETH_Data_Sortie_Zone> m_Data_Sortie_Zone_Collection;
        private List<COMETH_Data_Sortie_Onduleur> m_Data_Sortie_Onduleur_Collection;
        private List<COMETH_Data_Sortie_Espace_Tampon> m_Data_Sortie_Espace_Tampon_Collection;
        #endregion

        #region Propriétés publiques
                
        /// <summary>
        /// Surface du batiment
        /// </summary>
        public double Abat { get; set; }

        /// <summary>
        /// Méthode de COMETH_Data_Sortie_Batiment
        /// </summary>
        public COMETH_Data_Sortie_Batiment()
            : base()
        {
            // Every vector below is sized from this single duration, read when the object is
            // constructed. It must be set before the object is built, because later changes do not
            // resize existing arrays. A duration of zero gives empty arrays, and a negative one
            // throws OverflowException.
            int duree = Cadenceur.Duree_Simul.Valeur;

            // These lists start empty and are filled after construction. The ascenseur and
            // escalator lists are created at the end of the constructor instead. The order of
            // these allocations has no effect.
            m_Data_Sortie_Zone_Collection = new List<COMETH_Data_Sortie_Zone>();
            m_Data_Sortie_Onduleur_Collection = new List<COMETH_Data_Sortie_Onduleur>();
            m_Data_Sortie_Espace_Tampon_Collection = new List<COMETH_Data_Sortie_Espace_Tampon>();

            // Per-carrier consumption vectors. For a step t, each array holds the heating, cooling
            // or hot water consumption for that carrier at index t. A step that is never written
            // stays 0.
            m_O_Cef_ch_gaz = new double[duree];
            m_O_Cef_fr_gaz = new double[duree];
            m_O_Cef_ecs_gaz = new double[duree];
            
            m_O_Cef_ch_fioul = new double[duree];
            m_O_Cef_fr_fioul = new double[duree];
            m_O_Cef_ecs_fioul = new double[duree];
            
            m_O_Cef_ch_charbon = new double[duree];
            m_O_Cef_fr_charbon = new double[duree];
            m_O_Cef_ecs_charbon = new double[duree];

            m_O_Cef_ch_bois = new double[duree];
            m_O_Cef_fr_bois = new double[duree];
            m_O_Cef_ecs_bois = new double[duree];

            m_O_Cef_ch_electricite = new double[duree];
            m_O_Cef_fr_electricite = new double[duree];
            m_O_Cef_ecs_electricite = new double[duree];

            m_O_Cef_ch_reseau = new double[duree];
            m_O_Cef_fr_reseau = new double[duree];
            m_O_Cef_ecs_reseau = new double[duree];

            m_O_Cef_ecl = new double[duree];
            m_O_Cef_aux_ventilateur = new double[duree];
            m_O_Cef_aux_distribution = new double[duree];

            //Demande PSE
            O_Pesc_h = new double[duree];

            //Demandes électriques tous usages sauf parkings collectif
            O_Eelec_Prod_Coge = new double[duree];
            // All production, autoconsumption and import vectors have the same length.
            // Hour-by-hour comparisons between them can therefore use a single index.
            O_Eelec_Prod_PV_integre = new double[duree];
            O_Eelec_Prod_PV_parcelle = new double[duree];
            O_Eelec_Prod_PV = new double[duree];
            O_Eelec_Prod_PV_AC = new double[duree];
            O_Eelec_Prod_Coge_AC = new double[duree];
            O_Eelec_prod_Tot = new double[duree];
            O_Welec_tous_usages = new double[duree];
            O_Eelec_prod_AC = new double[duree];
            O_Welec_tous_usages_IMP = new double[duree];
            // O_TAP and O_TAC hold dimensionless rates per step, unlike the Wh vectors around
            // them. They start at 0 until a value is written.
            O_TAP = new double[duree];
            O_TAC = new double[duree];

            //consommations
            O_Q_Cef = new COMETH_Matrice_Consommation[duree];
            // Each step gets its own consumption matrix up front. Code writing to O_Q_Cef[i] then
            // finds an instance at every index from 0 to duree - 1.
            for (int i = 0; i < O_Q_Cef.Length; i++)
            {
                O_Q_Cef[i] = new COMETH_Matrice_Consommation();
            }

            O_Welec_Cons = new COMETH_Vecteur_ConsoElec[duree];
            O_EF_Poste_Elec_AP = new COMETH_Vecteur_ConsoElec[duree];
            O_EF_Poste_Elec_IMP = new COMETH_Vecteur_ConsoElec[duree];

            // Parking lighting and ventilation are kept apart from O_Welec_tous_usages, which the
            // comment above describes as covering all uses except collective parkings.
            O_Wecl_parkings = new double[duree];
            O_Wvent_parkings = new double[duree];

            // One loop fills three arrays because all three were created with length duree. The
            // bound is taken from O_Welec_Cons only, so the three arrays must keep the same
            // length.
            for (int i = 0; i < O_Welec_Cons.Length; i++)
            {
                // Each step gets separate instances for each of the three arrays. The consumption,
                // autoproduced and imported breakdowns for one hour therefore never share an
                // object.
                O_Welec_Cons[i] = new COMETH_Vecteur_ConsoElec();
                O_EF_Poste_Elec_AP[i] = new COMETH_Vecteur_ConsoElec();
                O_EF_Poste_Elec_IMP[i] = new COMETH_Vecteur_ConsoElec();
            }


            //Intitialisation des objets calculés à l'exterieur
            m_O_Phiint_rad = new double[duree];
            m_O_Phiint_conv = new double[duree];

            m_Data_Sortie_Ascenseur_Collection = new List<COMETH_Data_Sortie_Ascenseur>();
            m_Data_Sortie_Escalator_Collection = new List<COMETH_Data_Sortie_Escalator>();            
        }
        #endregion


        /// <summary>
        /// Vecteur des consommations électriques tous usages
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation électrique tous usages du bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Welec_tous_usages { get; set; }

        /// <summary>
        /// Vecteur des demandes électriques de PSE
        /// </summary>
        [GARTARA_Data_Property(Title = "Demande électrique horaire des batiments du batiment", Unit = "W")]
        public double[] O_Pesc_h { get; set; }

        /// <summary>
        /// Vecteur des quantités d'électricité autoproduite et autoconsommée sur toutes les zones 
        /// </summary>
        [GARTARA_Data_Property(Title = "Quantité d'énergie électrique produite et autoconsommée du bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_prod_AC { get; set; }

        /// <summary>
        /// Vecteur des quantités d'électricité importées pour tous les usages
        /// </summary>
        [GARTARA_Data_Property(Title = "Quantité d'énergie électrique importée pour tous les usages élec (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Welec_tous_usages_IMP { get; set; }

        /// <summary>
        /// Vecteur des taux d'autoproduction pour les usages élec
        /// </summary>
        [GARTARA_Data_Property(Title = "Taux d'autoproduction électrique du bâtiment sur tous les usages élec (vecteur de valeurs horaires)", Unit = "-")]
        public double[] O_TAP { get; set; }

        /// <summary>
        /// Vecteur des taux d'autoconsommation pour les usages élec
        /// </summary>
        [GARTARA_Data_Property(Title = "Taux d'autoconsommation électrique du bâtiment sur tous les usages élec (vecteur de valeurs horaires)", Unit = "-")]
        public double[] O_TAC { get; set; }

        /// <summary>
        /// Vecteur des conommations en énergie finale de la zone tous vecteurs confondus tous usages
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation en énegie finale de la zone (vecteur de valeurs horaires)", Unit = "Wh")]
        public COMETH_Matrice_Consommation[] O_Q_Cef { get; set; }

        /// <summary>
        /// Vecteur des consommations électriques par usage
        /// </summary>
        [GARTARA_Data_Property(Title = "Matrice des consommations électriques par usage du bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public COMETH_Vecteur_ConsoElec[] O_Welec_Cons { get; set; }

        /// <summary>
        /// Vecteur des quantités d'électricité autoproduites par poste
        /// </summary>
        [GARTARA_Data_Property(Title = "Matrice des quantités d'électricité autoproduites par poste (bâtiment) (vecteur de valeurs horaires)", Unit = "Wh")]
        public COMETH_Vecteur_ConsoElec[] O_EF_Poste_Elec_AP { get; set; }

        /// <summary>
        /// Vecteur des quantités d'électricité importées par poste
        /// </summary>
        [GARTARA_Data_Property(Title = "Matrice des quantités d'électricité importées par poste (bâtiment) (vecteur de valeurs horaires)", Unit = "Wh")]
        public COMETH_Vecteur_ConsoElec[] O_EF_Poste_Elec_IMP { get; set; }

        /// <summary>
        /// Vecteur des productions horaires en électricité 
        /// </summary>
        [GARTARA_Data_Property(Title = "Production d'électricité horaire totale du batiment en énergie finale (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_prod_Tot { get; set; }

        /// <summary>
        /// Vecteurs des productions horaires en photovoltaïque par batiment
        /// </summary>
        [GARTARA_Data_Property(Title = "Production photovoltaique horaire du batiment en énergie finale (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_PV { get; set; }

        /// <summary>
        /// Vecteur des productions horaires autoconsommées en photovoltaïque par batiment
        /// </summary>
        [GARTARA_Data_Property(Title = "Production photovoltaique horaire autoconsommée du batiment en énergie finale (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_PV_AC { get; set; }
        
        /// <summary>
        /// Vecteurs des productions horaires en photovoltaïque par batiment pour les installations intégrées au bâtiment
        /// </summary>
        [GARTARA_Data_Property(Title = "Production photovoltaique horaire du batiment issue des installations intégrés au bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_PV_integre { get; set; }

        /// <summary>
        /// Vecteurs des productions horaires en photovoltaïque par batiment pour les installations du projet
        /// </summary>
        [GARTARA_Data_Property(Title = "Production photovoltaique horaire du batiment issue des installations du projet (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_PV_parcelle { get; set; }

        /// <summary>
        /// Vecteurs des productions horaires en cogénération par bâtiment
        /// </summary>
        [GARTARA_Data_Property(Title = "Production d'électricité de la cogénération pour le bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_Coge { get; set; }

        /// <summary>
        /// Vecteurs des productions horaires en cogénération autoconsommée par bâtiment
        /// </summary>
        [GARTARA_Data_Property(Title = "Production d'électricité autoconsommée de la cogénération pour le bâtiment (vecteur de valeurs horaires)", Unit = "Wh")]
        public double[] O_Eelec_Prod_Coge_AC { get; set; }

        /// <summary>
        /// Vecteur des consommations electriques horaires d'auxiliaires actifs pour l'eclairage du parking collectif
        /// </summary>
        [GARTARA_Data_Property(Title = "Puissance horaire appelée par l’éclairage du parking pendant l’heure ramené au niveau bâtiment", Unit = "W")]
        public double[] O_Wecl_parkings { get; set; }

        /// <summary>
        /// Vecteur des consommations electriques horaires d'auxiliaires actifs pour la ventilation du parking collectif
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation horaire des ventilateurs", Unit = "W")]
        public double[] O_Wvent_parkings { get; set; }
        #region CEF
        
        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (gaz)", Unit = "W")]
        public double[] O_Cef_ch_gaz
        {
            // The setter stores the given array as is, with no length check. An assigned array of
            // a different length replaces the one sized by the constructor. The same applies to
            // every array property below.
            get { return this.m_O_Cef_ch_gaz; }
            set { this.m_O_Cef_ch_gaz = value; }
        }
        

        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (gaz)", Unit = "W")]
        public double[] O_Cef_fr_gaz
        {
            get { return this.m_O_Cef_fr_gaz; }
            set { this.m_O_Cef_fr_gaz = value; }
        }
        

        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (gaz)", Unit = "W")]
        public double[] O_Cef_ecs_gaz
        {
            get { return this.m_O_Cef_ecs_gaz; }
            set { this.m_O_Cef_ecs_gaz = value; }
        }

        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (fioul)", Unit = "W")]
        public double[] O_Cef_ch_fioul
        {
            get { return this.m_O_Cef_ch_fioul; }
            set { this.m_O_Cef_ch_fioul = value; }
        }


        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (fioul)", Unit = "W")]
        public double[] O_Cef_fr_fioul
        {
            get { return this.m_O_Cef_fr_fioul; }
            set { this.m_O_Cef_fr_fioul = value; }
        }


        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (fioul)", Unit = "W")]
        public double[] O_Cef_ecs_fioul
        {
            get { return this.m_O_Cef_ecs_fioul; }
            set { this.m_O_Cef_ecs_fioul = value; }
        }

        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (charbon)", Unit = "W")]
        public double[] O_Cef_ch_charbon
        {
            get { return this.m_O_Cef_ch_charbon; }
            set { this.m_O_Cef_ch_charbon = value; }
        }


        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (charbon)", Unit = "W")]
        public double[] O_Cef_fr_charbon
        {
            get { return this.m_O_Cef_fr_charbon; }
            set { this.m_O_Cef_fr_charbon = value; }
        }


        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (charbon)", Unit = "W")]
        public double[] O_Cef_ecs_charbon
        {
            get { return this.m_O_Cef_ecs_charbon; }
            set { this.m_O_Cef_ecs_charbon = value; }
        }

        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (bois)", Unit = "W")]
        public double[] O_Cef_ch_bois
        {
            get { return this.m_O_Cef_ch_bois; }
            set { this.m_O_Cef_ch_bois = value; }
        }


        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (bois)", Unit = "W")]
        public double[] O_Cef_fr_bois
        {
            get { return this.m_O_Cef_fr_bois; }
            set { this.m_O_Cef_fr_bois = value; }
        }


        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (bois)", Unit = "W")]
        public double[] O_Cef_ecs_bois
        {
            get { return this.m_O_Cef_ecs_bois; }
            set { this.m_O_Cef_ecs_bois = value; }
        }

        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (electricite)", Unit = "W")]
        public double[] O_Cef_ch_electricite
        {
            get { return this.m_O_Cef_ch_electricite; }
            set { this.m_O_Cef_ch_electricite = value; }
        }


        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (electricite)", Unit = "W")]
        public double[] O_Cef_fr_electricite
        {
            get { return this.m_O_Cef_fr_electricite; }
            set { this.m_O_Cef_fr_electricite = value; }
        }


        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (electricite)", Unit = "W")]
        public double[] O_Cef_ecs_electricite
        {
            get { return this.m_O_Cef_ecs_electricite; }
            set { this.m_O_Cef_ecs_electricite = value; }
        }

        /// <summary>
        /// Consommation de chauffage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de chauffage (réseau de fourniture)", Unit = "W")]
        public double[] O_Cef_ch_reseau
        {
            get { return this.m_O_Cef_ch_reseau; }
            set { this.m_O_Cef_ch_reseau = value; }
        }


        /// <summary>
        /// Consommation de rafraichissement en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation de refroidissement (réseau de fourniture)", Unit = "W")]
        public double[] O_Cef_fr_reseau
        {
            get { return this.m_O_Cef_fr_reseau; }
            set { this.m_O_Cef_fr_reseau = value; }
        }


        /// <summary>
        /// Consommation d'ECS en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'ECS (réseau de fourniture)", Unit = "W")]
        public double[] O_Cef_ecs_reseau
        {
            get { return this.m_O_Cef_ecs_reseau; }
            set { this.m_O_Cef_ecs_reseau = value; }
        }

        /// <summary>
        /// XmlIgnore stops XmlSerializer from reading or writing this property. After XML
        /// deserialization, it holds the zeroed array created by the parameterless constructor.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// Consommation d'éclairage en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation d'éclairage", Unit = "W")]
        public double[] O_Cef_ecl
        {
            get { return this.m_O_Cef_ecl; }
            set { this.m_O_Cef_ecl = value; }
        }

        /// <summary>
        /// Excluded from XML in the same way as O_Cef_ecl, so a deserialized object holds zeros
        /// here.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// Consommation des auxiliaires de ventilation en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation des auxiliaires de ventilation", Unit = "W")]
        public double[] O_Cef_aux_ventilateur
        {
            get { return this.m_O_Cef_aux_ventilateur; }
            set { this.m_O_Cef_aux_ventilateur = value; }
        }


        /// <summary>
        /// This is the third property excluded from XML. Only the in-memory object carries its
        /// values.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// Consommation des auxiliaires de distribution en énergie finale
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation des auxiliaires de distribution", Unit = "W")]
        public double[] O_Cef_aux_distribution
        {
            get { return this.m_O_Cef_aux_distribution; }
            set { this.m_O_Cef_aux_distribution = value; }
        }

        #endregion

        /// <summary>
        /// Flux des apports internes radiatif
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux des apports internes radiatif", Unit = "W")]
        public double[] O_Phiint_rad
        {
            // Radiative and convective internal gains are kept in two parallel vectors. Summing
            // them per step relies on the constructor having allocated both with the same length.
            get { return this.m_O_Phiint_rad; }
            set { this.m_O_Phiint_rad = value; }
        }

        /// <summary>
        /// Flux des apports internes convectif
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux des apports internes convectif", Unit = "W")]
        public double[] O_Phiint_conv
        {
            get { return this.m_O_Phiint_conv; }
            set { this.m_O_Phiint_conv = value; }
        }

        #region Listes de données

        /// <summary>
        /// Liste des objets amont contenus dans les ascenseurs
        /// </summary>
        public List<COMETH_Data_Sortie_Ascenseur> Data_Sortie_Ascenseur_Collection
        {
            // Returns the live list, not a copy, so adding to it changes this building's output.
            // The setter accepts any value, including null.
            get { return this.m_Data_Sortie_Ascenseur_Collection; }
            set { this.m_Data_Sortie_Ascenseur_Collection = value; }
        }

        /// <summary>
        /// Liste des objets amont contenus dans les escalator
        /// </summary>
        public List<COMETH_Data_Sortie_Escalator> Data_Sortie_Escalator_Collection
        {
            get { return this.m_Data_Sortie_Escalator_Collection; }
            set { this.m_Data_Sortie_Escalator_Collection = value; }
        }

        /// <summary>
        /// Liste des objets amont contenus dans les zones
        /// </summary>
        public List<COMETH_Data_Sortie_Zone> Data_Sortie_Zone_Collection
        {
            get { return this.m_Data_Sortie_Zone_Collection; }
            set { this.m_Data_Sortie_Zone_Collection = value; }
        }

        /// <summary>
        /// Liste des objets aval contenus dans les onduleurs
        /// </summary>
        public List<COMETH_Data_Sortie_Onduleur> Data_Sortie_Onduleur_Collection
        {
            get { return this.m_Data_Sortie_Onduleur_Collection; }
            set { this.m_Data_Sortie_Onduleur_Collection = value; }
        }

        /// <summary>
        /// Liste des objets amont contenus dans les espaces tampon
        /// </summary>
        public List<COMETH_Data_Sortie_Espace_Tampon> Data_Sortie_Espace_Tampon_Collection
        {
            get { return this.m_Data_Sortie_Espace_Tampon_Collection; }
            set { this.m_Data_Sortie_Espace_Tampon_Collection = value; }
        }


        #endregion
    }
}
