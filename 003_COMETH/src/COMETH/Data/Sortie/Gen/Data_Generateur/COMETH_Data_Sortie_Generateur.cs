/*
 * Collects a generator's hourly results from an associated extension engine into arrays, with one
 * slot per simulated hour. The constructor allocates every array, plus one consumption matrix per
 * hour, from Cadenceur.Duree_Simul, and subscribes a handler to Cadenceur.OnEndHour. At each hour
 * end, if the association flag is set, the handler reads the engine at the current time index and
 * picks the first matching branch, by operating mode or by multi-service interface, to split the
 * supplied energy and load rate across heating, cooling and domestic hot water. It then fills the
 * totals shared by every generator. The engine and O_Id_En_Gen must be set before the hours run,
 * because the engine is read and O_Id_En_Gen keys the consumption lookup.
 */
using System;
using System.ComponentModel.Composition;
using COMETH.Extensions.Enums;
using COMETH.Moteur.Gen.Generateur;

namespace COMETH.Data.Sortie.Gen.Data_Generateur 
{    
    public class COMETH_Data_Sortie_Generateur : COMETH_Data_Objet_Base, ICOMETH_Data_Sortie_Generateur
    {  
        #region A enlevers
        /// <summary>
        /// Read by the hourly handler only while IsAssociatedToGenerateurExtension is true;
        /// whenever that flag is true, this must be non-null.
        /// </summary>
        public RE2020.Extensions.IMoteur_Generateur Generateur_Extension_Associe { get; set; }
        public bool IsAssociatedToGenerateurExtension { get; set; }
        internal double Pn_th_coge { get; set; }
        internal double R_activ_Prelec { get; set; }
        internal E_Cogeneration_Appoint_Separe_Integre Id_app_inte { get; set; }
        public bool IsBoucleSolaire { get; set; }
        public bool IsChaudiereGaz { get; set; }
        public RE2020.Extensions.RT_Oui_Non Is_Cogeneration { get; set; }
        public RE2020.Extensions.Enums.E_Combustible_Gaz Combustible_Gaz { get; set; }
        #endregion

        #region Constructeur
        public COMETH_Data_Sortie_Generateur() : base()
        {
            // The handler is attached before any array exists, so it depends on OnEndHour not
            // being raised until this constructor has returned; an earlier call would hit null
            // arrays.
            Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie_Genrateur_Extension);
            int lNbHour = Cadenceur.Duree_Simul.Valeur;
            // Each hour gets its own matrix instance because the handler calls Add on O_Q_Cef[h];
            // a null element would throw on the first write to that hour.
            O_Q_Cef = new COMETH_Matrice_Consommation[lNbHour];
            for (int h = 0; h < lNbHour; h++)
            {
                O_Q_Cef[h] = new COMETH_Matrice_Consommation();
            }
            // All numeric arrays start at zero, which is the base that the handler's +=
            // accumulations build on for each hour.
            O_Waux_Pro = new double[lNbHour];
            O_Qprelec = new double[lNbHour];
            O_Q_fou_Ecs = new double[lNbHour];
            O_Q_fou_Ch = new double[lNbHour];
            O_Q_fou_Fr = new double[lNbHour];
            O_Taux_Charge = new double[lNbHour];
            O_Taux_Charge_Ch = new double[lNbHour];
            O_Taux_Charge_Fr = new double[lNbHour];
            O_Taux_Charge_Ecs = new double[lNbHour];
            O_Qreq = new double[lNbHour];
            O_Id_encl_e = new int[lNbHour];
            O_Autorisation_Gen_Ch = new int[lNbHour];
            O_Autorisation_Gen_Fr = new int[lNbHour];
            O_P_sol = new double[lNbHour];
            ProdElecEcs = new double[lNbHour];
            ProdElecCh = new double[lNbHour];
            ProdElecFr = new double[lNbHour];
            O_phi_ballon_cef = new double[lNbHour];
            O_Phi_Vc_Gen = new double[lNbHour];
            O_Qfou = new double[lNbHour];
            O_Qcons = new double[lNbHour];
            O_Waux = new double[lNbHour];
            O_Waux_Am = new double[lNbHour];
            O_Phi_Rejet = new double[lNbHour];
            O_Eer_Fr = new double[lNbHour];
        }
        #endregion

        #region << Cef >>
        /// <summary>
        /// Q_Cef : Consommation en énegie finale du génératur
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation en énegie finale du génératur", Unit = "Wh", Visible = 0)]
        public COMETH_Matrice_Consommation[] O_Q_Cef { get; set; }
        #endregion
        #region Productions Electriques
        public string ProdElecName { get; set; }
        public double[] ProdElecEcs { get; set; }
        public double[] ProdElecCh { get; set; }
        public double[] ProdElecFr { get; set; }
        #endregion
        #region << Energie Bois >>
        /// <summary>
        /// Type de bois utilisé par le générateur => Granulé, noyaux, buche
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Type de combustible bois", Unit = "-")]
        public RE2020.Extensions.Enums.RT_TypesCombustiblesBois TypeCombustibleBois { get; set; }
        #endregion
        #region << Sorties Moteur de calcul >>
        /// <summary>
        /// Qprelec : Energie électrique produite pas le générateur gnr au pas de temps h
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Energie électrique produite pas le générateur gnr au pas de temps h", Unit = "Wh")]
        public double[] O_Qprelec { get; set; }
        /// <summary>
        /// Energie totale effectivement fournie au pas de temps h par le générateur gnr pour le service ECS
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Energie totale effectivement fournie par le générateur au pas de temps h en Ecs", Unit = "Wh")]
        public double[] O_Q_fou_Ecs { get; set; }
        /// <summary>
        /// Energie totale effectivement fournie au pas de temps h par le générateur gnr pour le service Chauffage
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Energie totale effectivement fournie par le générateur au pas de temps h en chauffage", Unit = "Wh")]
        public double[] O_Q_fou_Ch { get; set; }
        /// <summary>
        /// Energie totale effectivement fournie au pas de temps h par le générateur gnr pour le service refroidissement
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Energie totale effectivement fournie par le générateur au pas de temps h en refroidissement", Unit = "Wh")]
        public double[] O_Q_fou_Fr { get; set; }        
        /// <summary>
        /// Consommation auxiliaire du generateur (hors source amont)
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie consommée par les auxiliaires internes du générateur (hors source amont)", Unit = "Wh")]
        public double[] O_Waux_Pro { get; set; }
        /// <summary>
        /// Etat du générateur/ Active ou pas le rendement au chaudière
        /// </summary>
        public bool O_IsRd_Chaleur { get; set; }
        /// <summary>
        /// Active ou pas le rendement générateurs thermodynamiques 
        /// </summary>
        public bool O_IsGen_Thermo { get; set; }
        /// <summary>
        /// Taux de charge global du générateur
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Taux de charge global du générateur ", Unit = "-")]
        public double[] O_Taux_Charge { get; set; }
        /// <summary>
        /// Taux de charge pris en compte en mode chauffage
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Taux de charge du générateur gnr en mode Chauffage", Unit = "-")]
        public double[] O_Taux_Charge_Ch { get; set; }
        /// <summary>
        /// Taux de charge pris en compte en mode refroidissemen
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Taux de charge du générateur gnr en mode refroidissement", Unit = "-")]
        public double[] O_Taux_Charge_Fr { get; set; }
        /// <summary>
        /// Taux de charge pris en compte en mode ECS
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Taux de charge du générateur gnr en mode ECS", Unit = "-")]
        public double[] O_Taux_Charge_Ecs { get; set; }
        /// <summary>
        /// Quantité d'energie requise par le generateur gnr pour le service h
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie demandée au générateur au pas de temps h", Unit = "Wh")]
        public double[] O_Qreq { get; set; }
        /// <summary>
        /// Id En Gen
        /// </summary>
        public RE2020.Extensions.E_Id_En_Gen O_Id_En_Gen { get; set; }
        internal bool Is_Generateur_Poel { get; set; }
        /// <summary>
        /// Type de fonctionnement du générateur
        /// </summary>
        public RE2020.Extensions.RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; set; }
        /// <summary>
        /// Puissance Nominale du générateur
        /// </summary>
        public double Pn_Gen { get; set; }
        /// <summary>
        /// EER prise en compte en mode refroidissement
        /// </summary>
        public double[] O_Eer_Fr { get; set; }
        /// <summary>
        /// Phi_vc : Qté d'energie transmise au travers de l'enveloppe du générateur gnr vers l'ambiance
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie transmise au travers de l'enveloppe du générateur vers l'ambiance", Unit = "Wh")]
        public double[] O_Phi_Vc_Gen { get; set; }
        /// <summary>
        /// Qcons : Energie principale consommée (chauffage + refroidissement + ECS) par le générateur gnr
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie principale consommée (chauffage + refroidissement + ECS) au pas de temps h", Unit = "Wh")]
        public double[] O_Qcons { get; set; }
        /// <summary>
        /// Qte d'énergie totale effectivement fournie au pas de temps h par le générateur gnr pour les trois services chauffage, ecs et refroidissement
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie fournie (chauffage + refroidissement + ECS) au pas de temps h", Unit = "Wh")]
        public double[] O_Qfou { get; set; }
        /// <summary>
        /// Waux : Consommation totale d'électricité des auxiliaires du générateur au pas de temps h
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation  électrique globale des auxiliaires du générateur gnr", Unit = "Wh")]
        public double[] O_Waux { get; set; }
        /// <summary>
        /// Consommations électrique des auxiliaires amonts d’un générateur
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommations électrique des auxiliaires amonts d’un générateur", Unit = "Wh")]
        public double[] O_Waux_Am { get; set; }
        /// <summary>
        /// Qté d'énergie rejetée par la machine (si thermodynamique)
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie rejetée par le générateur thermodynamique", Unit = "Wh")]
        public double[] O_Phi_Rejet { get; set; }
        public int[] O_Autorisation_Gen_Ch { get; set; }
        public int[] O_Autorisation_Gen_Fr { get; set; }
        public int[] O_Id_encl_e { get; set; }
        /// <summary>
        /// Défini le générateur comme père ou fils
        /// </summary>
        public int IdGeneration { get; set; }
        /// <summary>
        /// Energie solaire captée
        /// </summary>
        internal double[] O_P_sol { get; set; }
        #endregion
        #region Internal Properties
        /// <summary>
        /// Chaleur cédée dans le cef au precalcul
        /// </summary>
        protected double[] O_phi_ballon_cef { get; set; }
        #endregion
        #region Properties        
        public bool IsReliePrechauffageCW { get; set; }
        public int NbReports_ECS { get; set; }
        #endregion    
        #region << MoteurMetier >>
        /// <summary>
        /// Get Fonction assossiate to the services and update local vars
        /// </summary>
        private void Injecte_Data_Sortie_Genrateur_Extension(object sender, EventArgs e)
        {
            // With the flag false the handler writes nothing, and every slot for that hour keeps
            // its previous value, which is zero unless other code set it.
            if (IsAssociatedToGenerateurExtension)
            {
                // The current simulation time is the array index and must lie in [0, Duree_Simul),
                // or every write below throws IndexOutOfRangeException.
                int lIndexDataArray = Cadenceur.T_Simul.Valeur;
                #region << IsGenerateur Thermodynamique >>
                // This test runs apart from the service chain below it. It sets O_IsGen_Thermo to
                // true and never clears it here, so one thermodynamic hour leaves it true
                // afterwards. The value it writes to O_Waux_Am is overwritten by the double,
                // reversible and triple branches with their sub-engine sums.
                if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Generateur_Thermodynamique)
                {          
                    O_IsGen_Thermo = true;
                    O_Phi_Rejet[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique).Phi_Rejet;
                    O_Waux_Am[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique).Waux_Am;
                }
                #endregion
      
                #region << Generateur service Chauffage >>
                // Only the first match in this chain runs. The three single-service modes are
                // tested by Id_Fou_Gen before the double, reversible and triple interface tests,
                // so a multi-service engine reporting one of those modes takes the single-service
                // branch. An engine that matches no branch skips the split but still gets the
                // common totals below.
                if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage)
                {
                    // The as-cast yields null when the engine does not implement
                    // IMoteur_Service_Chauffage, and reading Q_Cef_Ch then throws, so a
                    // heating-mode engine must implement that interface.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    // The per-service slot accumulates with +=, while O_Qfou is overwritten; a
                    // second call in the same hour would double the service value but not the
                    // total.
                    O_Q_fou_Ch[lIndexDataArray] += Generateur_Extension_Associe.Q_fou;
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Taux_Charge_Ch[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge;
                }
                #endregion
      
                #region << Generateur service Refroidissement >>
                else if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Refroidissement)
                {
                    // The cooling counterpart of the heating branch; the engine must implement
                    // IMoteur_Service_Refroidissement, or the cast gives null and the read throws.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Refroidissement, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Q_Cef_Fr);
                    O_Q_fou_Fr[lIndexDataArray] += Generateur_Extension_Associe.Q_fou;
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Taux_Charge_Fr[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge;
                }
                #endregion
      
                #region << Generateur service ECS >>
                else if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Ecs)
                {
                    // The domestic hot water counterpart; the engine must implement
                    // IMoteur_Service_ECS.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Ecs, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).Q_Cef_Ecs);
                    O_Q_fou_Ecs[lIndexDataArray] += Generateur_Extension_Associe.Q_fou;
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Taux_Charge_Ecs[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge;
                }
                #endregion
      
                #region << Generateur Double service >>
                else if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service)
                {
                    // Heating consumption comes from the outer engine cast to
                    // IMoteur_Service_Chauffage, while the heating supply and load rate come from
                    // its Generateur_Thermo_Chauffage sub-engine, so the outer engine must
                    // implement both interfaces.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_fou_Ch[lIndexDataArray] += (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_Chauffage.Q_fou;
                    O_Taux_Charge_Ch[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_Chauffage.Taux_Charge;
                    // Here the hot-water consumption is read from the Generateur_Thermo_ECS
                    // sub-engine, unlike heating above, which is read from the outer engine.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Ecs, ((Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_ECS as RE2020.Extensions.IMoteur_Service_ECS).Q_Cef_Ecs);
                    O_Q_fou_Ecs[lIndexDataArray] += (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_ECS.Q_fou;
                    // The total is rebuilt from the two accumulated slots, for example 3000 Wh
                    // heating + 1000 Wh hot water = 4000 Wh, so it comes out after both +=
                    // updates.
                    O_Qfou[lIndexDataArray] = O_Q_fou_Ch[lIndexDataArray] + O_Q_fou_Ecs[lIndexDataArray];
                    O_Taux_Charge_Ecs[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_ECS.Taux_Charge;
                    // Replaces the value set by the thermodynamic test above with the sum of both
                    // sub-engines, for example 15 Wh + 25 Wh = 40 Wh.
                    O_Waux_Am[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_ECS.Waux_Am + (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Double_service).Generateur_Thermo_Chauffage.Waux_Am;
                }
                #endregion

                #region << Générateur Thermodynamique Reversible >>
                else if (Generateur_Extension_Associe is IMoteur_Generateur_Thermodynamique_Reversible)
                {
                    // Both heating and cooling consumption are read from the outer engine through
                    // service-interface casts, while supply, load rates and upstream auxiliaries
                    // come from the heating and cooling sub-engines.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_fou_Ch[lIndexDataArray] += (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Chauffage.Q_fou;
                    O_Taux_Charge_Ch[lIndexDataArray] = (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Chauffage.Taux_Charge;
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Refroidissement, (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible as RE2020.Extensions.IMoteur_Service_Refroidissement).Q_Cef_Fr);
                    O_Q_fou_Fr[lIndexDataArray] += (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Refroidissement.Q_fou;
                    O_Taux_Charge_Fr[lIndexDataArray] = (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Refroidissement.Taux_Charge;
                    // For example, 2500 Wh heating + 0 Wh cooling = 2500 Wh, summed after both
                    // slots are updated.
                    O_Qfou[lIndexDataArray] = O_Q_fou_Ch[lIndexDataArray] + O_Q_fou_Fr[lIndexDataArray];
                    O_Waux_Am[lIndexDataArray] = (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Refroidissement.Waux_Am + (Generateur_Extension_Associe as IMoteur_Generateur_Thermodynamique_Reversible).Generateur_Thermo_Chauffage.Waux_Am;
                }                  
                #endregion
      
                #region << Générateur Thermodynamique Triple service >>
                else if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service)
                {              
                    // Heating and cooling consumption come from the outer engine, and hot-water
                    // consumption comes from the Generateur_Thermo_ECS sub-engine, the same mix as
                    // in the double-service branch.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_fou_Ch[lIndexDataArray] += (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Chauffage.Q_fou;
                    O_Taux_Charge_Ch[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Chauffage.Taux_Charge;
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Ecs, ((Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_ECS as RE2020.Extensions.IMoteur_Service_ECS).Q_Cef_Ecs);
                    O_Q_fou_Ecs[lIndexDataArray] += (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_ECS.Q_fou;
                    O_Taux_Charge_Ecs[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_ECS.Taux_Charge;
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Refroidissement, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service as RE2020.Extensions.IMoteur_Service_Refroidissement).Q_Cef_Fr);
                    O_Q_fou_Fr[lIndexDataArray] += (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Refroidissement.Q_fou;
                    O_Taux_Charge_Fr[lIndexDataArray] = (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Refroidissement.Taux_Charge;
                    // For example, 2000 Wh heating + 500 Wh hot water + 1500 Wh cooling = 4000 Wh.
                    O_Qfou[lIndexDataArray] = O_Q_fou_Ch[lIndexDataArray] + O_Q_fou_Ecs[lIndexDataArray] + O_Q_fou_Fr[lIndexDataArray];
                    // Sums the three sub-engines' upstream auxiliaries, replacing any value
                    // written earlier this hour.
                    O_Waux_Am[lIndexDataArray] = 
                        (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_ECS.Waux_Am +  
                        (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Chauffage.Waux_Am +
                        (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Generateur_Thermodynamique_Triple_service).Generateur_Thermo_Refroidissement.Waux_Am;
                }
                #endregion

                #region << Generateur service Chauffage & ECS >>
                else if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage_Ecs)
                {
                    // A combined engine reports one Q_fou and one Taux_Charge, which are split by
                    // R_fonctecs. For example, Q_fou 5000 Wh with R_fonctecs 0.3 gives 3500 Wh
                    // heating and 1500 Wh hot water, and load rate 0.8 gives 0.56 and 0.24. For
                    // R_fonctecs between 0 and 1, the two shares add back to the total.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Ecs, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).Q_Cef_Ecs);
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Q_fou_Ch[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Taux_Charge_Ch[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Q_fou_Ecs[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs;
                    O_Taux_Charge_Ecs[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs;
                }
                #endregion

                #region << Generateur service Chauffage & Refroidissement >>
                else if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Chauffage_Refroidissement)
                {
                    // Id_Refroidi weights the split in the same way: 1 sends all of Q_fou to
                    // cooling, and 0 sends all of it to heating. For example, Q_fou 4000 Wh with
                    // Id_Refroidi 1 gives 4000 Wh cooling and 0 Wh heating.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Refroidissement, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Q_Cef_Fr);
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Q_fou_Ch[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi);
                    O_Taux_Charge_Ch[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi);
                    O_Q_fou_Fr[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi;
                    O_Taux_Charge_Fr[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi;
                }
                #endregion

                #region << Generateur service Chauffage, Refroidissement & ECS >>
                else if (Generateur_Extension_Associe.Id_Fou_Gen == RE2020.Extensions.RT_Types_Fonctionnements_Generateur.Refroidissement_Ecs)
                {
                    // Three-way split: hot water takes the R_fonctecs share, and Id_Refroidi
                    // divides the remainder between cooling and heating. For example, Q_fou 6000
                    // Wh, R_fonctecs 0.5 and Id_Refroidi 0 give 3000 Wh hot water, 3000 Wh heating
                    // and 0 Wh cooling. The engine must implement all three service interfaces.
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Chauffage, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Chauffage).Q_Cef_Ch);
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Ecs, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).Q_Cef_Ecs);
                    O_Q_Cef[lIndexDataArray].Add(RE2020.Extensions.E_Fonction_Generateur.Refroidissement, (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Q_Cef_Fr);
                    O_Qfou[lIndexDataArray] = Generateur_Extension_Associe.Q_fou;
                    O_Q_fou_Ch[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi) * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Taux_Charge_Ch[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi) * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Q_fou_Fr[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Taux_Charge_Fr[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_Refroidissement).Id_Refroidi * (1 - (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs);
                    O_Q_fou_Ecs[lIndexDataArray] += Generateur_Extension_Associe.Q_fou * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs;
                    O_Taux_Charge_Ecs[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge * (Generateur_Extension_Associe as RE2020.Extensions.IMoteur_Service_ECS).R_fonctecs;
                }
                #endregion

                #region << Données commune >>
                // The slot is reset before summing, so it holds only this hour's total even if it
                // was written before.
                O_Qcons[lIndexDataArray] = 0;
                // Each service interface the engine implements adds its matrix entry for the
                // generator's energy, O_Id_En_Gen. For example, 1200 Wh heating plus 300 Wh hot
                // water gives 1500 Wh, and a service the engine lacks adds nothing.
                if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Service_Chauffage)  O_Qcons[lIndexDataArray] += O_Q_Cef[lIndexDataArray][RE2020.Extensions.E_Fonction_Generateur.Chauffage, O_Id_En_Gen];
                if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Service_Refroidissement) O_Qcons[lIndexDataArray] += O_Q_Cef[lIndexDataArray][RE2020.Extensions.E_Fonction_Generateur.Refroidissement, O_Id_En_Gen];
                if (Generateur_Extension_Associe is RE2020.Extensions.IMoteur_Service_ECS)  O_Qcons[lIndexDataArray] += O_Q_Cef[lIndexDataArray][RE2020.Extensions.E_Fonction_Generateur.Ecs, O_Id_En_Gen];
                // These copies run for every associated engine, whichever branch ran above,
                // including an engine that matched none.
                O_Qprelec[lIndexDataArray] = Generateur_Extension_Associe.Qprelec;
                // The global load rate always comes from the outer engine, even for multi-service
                // engines whose per-service rates come from sub-engines.
                O_Taux_Charge[lIndexDataArray] = Generateur_Extension_Associe.Taux_Charge;
                O_Phi_Vc_Gen[lIndexDataArray] = Generateur_Extension_Associe.Phi_vc;
                O_Waux_Pro[lIndexDataArray] = Generateur_Extension_Associe.Waux_Pro;
                // Total auxiliary use adds the internal and upstream parts, for example 50 Wh + 20
                // Wh = 70 Wh. For an engine that wrote no upstream value this hour, the slot keeps
                // its earlier content, which is zero unless set elsewhere.
                O_Waux[lIndexDataArray] = O_Waux_Pro[lIndexDataArray] + O_Waux_Am[lIndexDataArray]; 
                #endregion
            }
        }
        #endregion
    }
}
