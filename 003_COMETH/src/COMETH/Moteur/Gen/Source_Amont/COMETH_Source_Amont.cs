/*
 * Models an upstream source (air, water or ground) that several thermodynamic generators draw on.
 * It computes the upstream temperature those generators see and the auxiliary pump or fan energy
 * the source uses, then splits that energy back onto the generators. The constructor copies the
 * input data and binds private delegates once, based on the fluid type and its sub-options, so the
 * run methods never branch on configuration again. Run_Conso_Aux fills the shared fields m_Tcharge
 * and m_Phi_rejet_h_1_Gnr from the connected generators. The temperature routines called by
 * Run_Temp_Amont read whatever values those fields hold at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using COMETH.Data.Entree.Gen.Data_Source_Amont;
using COMETH.Exceptions;
using Math_GARTARA;

namespace COMETH.Moteur.Gen.Source_Amont
{
    /// <summary>
    /// Implements the solver-input interface so that this object can be handed to the Brent zero
    /// solver, with Function_To_Solve as the residual when saturation humidity is computed for
    /// humid towers.
    /// </summary>
    class COMETH_Source_Amont : COMETH_Objet, Math_GARTARA.ICOMETH_Entree_Solveur, IMoteur_Source_Amont, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        /// <summary>
        /// Données sources_amont de COMETH
        /// </summary>
        public ICOMETH_Data_Source_Amont Data { get; set; }
        /// <summary>
        /// Ventilation mécanique double flux ?
        /// </summary>
        private IMoteur_Ventilation_Mecanique m_VMC_DF_SF_Extraction;
        #region Paramètres_sortants
        /// <summary>
        /// Id_Et : Identifiant de l'espace tampon d'où est extrait l'air
        /// </summary>
        public int Id_Et
        {
            get
            {
                return m_Id_Et;
            }
        }
        /// <summary>
        /// Id_Sf_Extraction : Système de la VMC utilisé en ressource par la source amont
        /// </summary>
        public int Id_DF_SF_Extraction
        {
            get
            {
                return m_Id_SF_Extraction;
            }
            set
            {
                m_Id_SF_Extraction = value;
            }
        }
        /// <summary>
        /// Id_Fl_Amont : Identifiant du fluide amont
        /// </summary>
        public int Id_Fl_Amont
        {
            get
            {
                return m_Id_Fl_Amont;
            }
            set
            {
                m_Id_Fl_Amont = value;
            }
        }
        /// <summary>
        /// Idamont_Eau_Type : Type de la ressource Eau dans la source amont thermodynamique
        /// </summary>
        public RT_Source_Amont_Eau Idamont_Eau_Type
        {
            get
            {
                return m_Idamont_Eau_Type;
            }
            set
            {
                m_Idamont_Eau_Type = value;
            }
        }
        /// <summary>
        /// Source_Amont_Air : Type de ressource air dans la source amont thermodynamique
        /// </summary>
        public RT_Types_Source_Amont_Air Idamont_Air_Type
        {
            get
            {
                return m_Idamont_Air_Type;
            }
            set
            {
                m_Idamont_Air_Type = value;
            }
        }
        /// <summary>
        /// Idgestion_Captage : Type de gestion du captage thermodynamique dans la source amont thermodynamique eau
        /// </summary>
        public RT_Gestion_Captage Idgestion_Captage
        {
            get
            {
                return m_Idgestion_Captage;
            }
            set
            {
                m_Idgestion_Captage = value;
            }
        }
        /// <summary>
        /// Idgestion : Type de gestion de la tour de refroidissement dans la source amont thermodynamique eau
        /// </summary>
        public RT_Type_Generateur_Fr IdTour_Refroidissement
        {
            get
            {
                return m_IdTour_Refroidissement;
            }
            set
            {
                m_IdTour_Refroidissement = value;
            }
        }
        /// <summary>
        /// Theta_ET : Température du TGBT
        /// </summary>
        public double Theta_ET
        {
            get
            {
                return m_Theta_ET;
            }
            set
            {
                m_Theta_ET = value;
            }
        }
        /// <summary>
        /// Pvent_Gaine : Puissance du ventilateur dans le cas d'une source amont thermodynamique de type air, utilisation des générateurs aérothermiques
        /// </summary>
        public double Pvent_Gaine
        {
            get
            {
                return m_Pvent_Gaine;
            }
            set
            {
                m_Pvent_Gaine = value;
            }
        }
        /// <summary>
        /// Delta_Theta_Evap_Ch : Valeur par défaut : différence de température entre la source amont et l'évaporateur
        /// </summary>
        public double Delta_Theta_Evap_Ch
        {
            get
            {
                return m_Delta_Theta_Evap_Ch;
            }
            set
            {
                m_Delta_Theta_Evap_Ch = value;
            }
        }
        /// <summary>
        /// Delta_Theta_Cond_Fr : Valeur par défaut : différence de température entre la source amont et le condenseur
        /// </summary>
        public double Delta_Theta_Cond_Fr
        {
            get
            {
                return m_Delta_Theta_Cond_Fr;
            }
            set
            {
                m_Delta_Theta_Cond_Fr = value;
            }
        }
        /// <summary>
        /// Ppompes_Tour : Puissance de pompage de la tour
        /// </summary>
        public double Ppompes_Tour
        {
            get
            {
                return m_Ppompes_Tour;
            }
            set
            {
                m_Ppompes_Tour = value;
            }
        }
        /// <summary>
        /// Pvent_Tour : Puissance du ventilateur de la tour
        /// </summary>
        public double Pvent_Tour
        {
            get
            {
                return m_Pvent_Tour;
            }
            set
            {
                m_Pvent_Tour = value;
            }
        }
        /// <summary>
        /// Delta_Theta_Tour : Température d'approche de la tour
        /// </summary>
        public double Delta_Theta_Tour
        {
            get
            {
                return m_Delta_Theta_Tour;
            }
            set
            {
                m_Delta_Theta_Tour = value;
            }
        }
        /// <summary>
        /// Theta_Es_Tour_Consigne : Température de consigne en sortie de tour
        /// </summary>
        public double Theta_Es_Tour_Consigne
        {
            get
            {
                return m_Theta_Es_Tour_Consigne;
            }
            set
            {
                m_Theta_Es_Tour_Consigne = value;
            }
        }
        /// <summary>
        /// Theta_es_tour : Température de sortie de la tour
        /// </summary>
        public double Theta_es_tour
        {
            get
            {
                return m_Theta_es_tour;
            }
        }
        /// <summary>
        /// Ppompes_cap : Puissance des pompes côté captage
        /// </summary>
        public double Ppompes_Cap
        {
            get
            {
                return m_Ppompes_Cap;
            }
            set
            {
                m_Ppompes_Cap = value;
            }
        }
        /// <summary>
        /// Ppompes_Inter : Puissance des pompes côté intermédiaire
        /// </summary>
        public double Ppompes_Inter
        {
            get
            {
                return m_Ppompes_Inter;
            }
            set
            {
                m_Ppompes_Inter = value;
            }
        }
        /// <summary>
        /// Idmois_Mini : Id du mois minimum de l'année où la température de l'eau dans la nappe est minimale
        /// </summary>
        public int Idmois_Mini
        {
            get
            {
                return m_Idmois_Mini;
            }
            set
            {
                m_Idmois_Mini = value;
            }
        }
        /// <summary>
        /// Theta_Min_Source : Température minimum de la nappe dans qui est la source amont thermodynamique
        /// </summary>
        public double Theta_Min_Source
        {
            get
            {
                return m_Theta_Min_Source;
            }
            set
            {
                m_Theta_Min_Source = value;
            }
        }
        /// <summary>
        /// Theta_Max_Source : Température maximum de la nappe dans qui est la source amont thermodynamique
        /// </summary>
        public double Theta_Max_Source
        {
            get
            {
                return m_Theta_Max_Source;
            }
            set
            {
                m_Theta_Max_Source = value;
            }
        }
        /// <summary>
        /// Theta_Min_Boucle: Température minimum de la boucle qui est la source amont thermodynamique
        /// </summary>
        public double Theta_Min_Boucle
        {
            get
            {
                return m_Theta_Min_Boucle;
            }
            set
            {
                m_Theta_Min_Boucle = value;
            }
        }
        /// <summary>
        /// Theta_Max_Boucle : Température maximum de la boucle qui est la source amont thermodynamique
        /// </summary>
        public double Theta_Max_Boucle
        {
            get
            {
                return m_Theta_Max_Boucle;
            }
            set
            {
                m_Theta_Max_Boucle = value;
            }
        }
        /// <summary>
        /// Theta_Max_Rech_BE : Température maximale possible en sortie de la boucle en petites durées de fonctionnement de la pompe à chaleur en recharge avec l'extérieur
        /// </summary>
        public double Theta_Max_Rech_BE
        {
            get
            {
                return m_Theta_Max_Rech_BE;
            }
            set
            {
                m_Theta_Max_Rech_BE = value;
            }
        }
        /// <summary>
        /// Theta_Min_Fr_BE : Température minimale possible en sortie de boucle en petites durées de fonctionnement la pompe à chaleur en rafraichissement avec l'extérieur
        /// </summary>
        public double Theta_Min_Fr_BE
        {
            get
            {
                return m_Theta_Min_Fr_BE;
            }
            set
            {
                m_Theta_Min_Fr_BE = value;
            }
        }
        /// <summary>
        /// Rb : Résistance thermique de sondes géothermiques
        /// </summary>
        public double Rb
        {
            get
            {
                return m_Rb;
            }
            set
            {
                m_Rb = value;
            }
        }
        /// <summary>
        /// L : Profondeur des forages
        /// </summary>
        public double L
        {
            get
            {
                return m_L;
            }
            set
            {
                m_L = value;
            }
        }
        /// <summary>
        /// Qv_nappe_nom : Débit volumique nominal côté nappe pour l'échangeur intermédiaire
        /// </summary>
        public double Qv_nappe_nom
        {
            get
            {
                return m_Qv_nappe_nom;
            }
            set
            {
                m_Qv_nappe_nom = value;
            }
        }
        /// <summary>
        /// Qv_inter_nom : Débit volumique nominal côté circuit intermédiaire pour l'échangeur intermédiaire
        /// </summary>
        public double Qv_inter_nom
        {
            get
            {
                return m_Qv_inter_nom;
            }
            set
            {
                m_Qv_inter_nom = value;
            }
        }
        /// <summary>
        /// Qv_nom_tour : Débit volumique nominal pour la tour
        /// </summary>
        public double Qv_nom_tour
        {
            get
            {
                return m_Qv_nom_tour;
            }
            set
            {
                m_Qv_nom_tour = value;
            }
        }
        /// <summary>
        /// Rho_inter : Masse volumique du liquide intermédiaire
        /// </summary>
        public double Rho_inter
        {
            get
            {
                return m_Rho_inter;
            }
            set
            {
                m_Rho_inter = value;
            }
        }
        /// <summary>
        /// UA : Facteur de transfert de chaleur de l'échangeur intermédiaire
        /// </summary>
        public double UA
        {
            get
            {
                return m_UA;
            }
            set
            {
                m_UA = value;
            }
        }
        /// <summary>
        /// Cpe_inter : Chaleur spécifique massique du liquide intermédiaire
        /// </summary>
        public double Cpe_inter
        {
            get
            {
                return m_Cpe_inter;
            }
            set
            {
                m_Cpe_inter = value;
            }
        }
        /// <summary>
        /// Type_Echangeur : Type de l'échangeur intermédiaire
        /// </summary>
        public RT_Echangeur Type_Echangeur
        {
            get
            {
                return m_Type_Echangeur;
            }
            set
            {
                m_Type_Echangeur = value;
            }
        }
        /// <summary>
        /// Idgestion_Pompe_Captage : Type de gestion des pompes côté captage
        /// </summary>
        public RT_Gestion_Pompe_Captage Idgestion_Pompe_Captage
        {
            get
            {
                return m_Idgestion_Pompe_Captage;
            }
            set
            {
                m_Idgestion_Pompe_Captage = value;
            }
        }
        /// <summary>
        /// Idmois_Mini_sol : Id du mois de l'année où la température du sol est minimale
        /// </summary>
        public int Idmois_Mini_sol
        {
            get
            {
                return m_Idmois_Mini_sol;
            }
            set
            {
                m_Idmois_Mini_sol = value;
            }
        }
        /// <summary>
        /// Theta_min_sol : Température minimale de la nappe dans le cas de la source amont thermodynamique de type sol
        /// </summary>
        public double Theta_min_sol
        {
            get
            {
                return m_Theta_min_sol;
            }
            set
            {
                m_Theta_min_sol = value;
            }
        }
        /// <summary>
        /// Theta_max_sol : Température maximale de la nappe dans le cas de la source amont thermodynamique de type sol
        /// </summary>
        public double Theta_max_sol
        {
            get
            {
                return m_Theta_max_sol;
            }
            set
            {
                m_Theta_max_sol = value;
            }
        }
        /// <summary>
        /// Upstream temperature handed to the generators. Only the temperature routine bound in the
        /// constructor writes it, and Run_Temp_Amont copies it into every connected generator's
        /// Theta_amont.
        /// </summary>
        public double Theta_Amont_Gnr
        {
            get
            {
                return m_Theta_Amont_Gnr;
            }
        }
        /// <summary>
        /// Total auxiliary consumption from the last Run_Conso_Aux call. It is reset to 0 at the
        /// start of that call and stays 0 when no connected generator triggers the auxiliary
        /// calculation.
        /// </summary>
        public double Waux_Am
        {
            get
            {
                return m_Waux_Am;
            }
        }
        /// <summary>
        /// Loop temperature. The boucle routine overwrites it on every temperature run, so a value
        /// set through this setter only lasts until the next Run_Temp_Amont.
        /// </summary>
        public double Theta_be
        {
            get
            {
                return m_Theta_be;
            }
            set
            {
                m_Theta_be = value;
            }
        }
        /// <summary>
        /// Ventilation mécanique utilisée en ressource par la source amont
        /// </summary>
        public IMoteur_Ventilation_Mecanique VMC_DF_SF_Extraction
        {
            get
            {
                return m_VMC_DF_SF_Extraction;
            }
            set
            {
                m_VMC_DF_SF_Extraction = value;
            }
        }
        // Liste des générateurs connectés
        private List<IMoteur_Generateur_Thermodynamique> m_Generateurs_Thermodynamiques_connectes;
        /// <summary>
        /// Generators fed by this source. The constructor creates the list empty. The ratio, load
        /// and distribution loops all walk this list, so its contents decide which dictionary keys
        /// exist after the next Run_Conso_Aux.
        /// </summary>
        public List<IMoteur_Generateur_Thermodynamique> Generateurs_Thermodynamiques_connectes
        {
            get
            {
                return m_Generateurs_Thermodynamiques_connectes;
            }
            set
            {
                m_Generateurs_Thermodynamiques_connectes = value;
            }
        }

        #endregion Paramètres_sortants

        #region Parameters
        /// <summary>
        /// Last saturation humidity found by the solver. It starts at 0 and is reused as the
        /// solver's starting guess on the following call.
        /// </summary>
        private double m_Wsat = 0;
        /// <summary>
        ///  Identifiant de l'espace tampon d'où est extraite l'air
        /// </summary>
        private int m_Id_Et;
        /// <summary>
        /// Température d'air au sein de laquelle la source amont est exploitable
        /// </summary>
        private double m_Tair_Lim;
        /// <summary>
        /// Identifiant du fluide amont (0=air non déterminé,1=eau,2=air,3=sol)
        /// </summary>
        private int m_Id_Fl_Amont;
        /// <summary>
        /// Id du type d'Eau
        /// </summary>
        private RT_Source_Amont_Eau m_Idamont_Eau_Type;
        /// <summary>
        /// Id du type d'Air
        /// </summary>
        private RT_Types_Source_Amont_Air m_Idamont_Air_Type;
        /// <summary>
        /// Médtode de gestion des captages souterrains
        /// </summary>
        private RT_Gestion_Captage m_Idgestion_Captage;
        /// <summary>
        /// Type de tour de refroidissement
        /// </summary>
        private RT_Type_Generateur_Fr m_IdTour_Refroidissement;
        /// <summary>
        /// Ambient temperature used as the upstream temperature for the Amb_Vnc air type. Copy does
        /// not fill it, so it only receives a value through the Theta_ET setter.
        /// </summary>
        private double m_Theta_ET;
        private double m_Pvent_Gaine;
        /// <summary>
        /// Ecart entre la temperature amont et l'evaporateur
        /// </summary>
        private double m_Delta_Theta_Evap_Ch;
        /// <summary>
        /// Ecart entre la temperature amont et le condenseur
        /// </summary>
        private double m_Delta_Theta_Cond_Fr;
        private double m_Ppompes_Tour;
        private double m_Pvent_Tour;
        private double m_Delta_Theta_Tour;
        private double m_Theta_Es_Tour_Consigne;
        private double m_Ppompes_Cap;
        private double m_Ppompes_Inter;
        private int m_Idmois_Mini;
        private double m_Theta_Min_Source;
        private double m_Theta_Max_Source;
        private int m_Id_SF_Extraction;
        private double m_Rb;
        private double m_L;
        private double m_Qv_nappe_nom;
        private double m_Qv_inter_nom;
        private double m_Qv_nom_tour;
        private double m_Rho_inter;
        private double m_UA;
        private double m_Cpe_inter;
        private RT_Echangeur m_Type_Echangeur;
        private RT_Gestion_Pompe_Captage m_Idgestion_Pompe_Captage;
        /// <summary>
        /// Sum of the nominal powers of the counted generators. Calcul_Ratios_de_puissance_nominale
        /// rebuilds it, and it serves as the divisor for both the nominal ratios and the weighted
        /// load factor in Run_Conso_Aux.
        /// </summary>
        private double m_Pn_Gen_Tot;
        private int m_Idmois_Mini_sol;
        private double m_Theta_min_sol;
        private double m_Theta_max_sol;
        /// <summary>
        /// Flag copied from the input. With the Rep air type it selects the unbounded max-power
        /// delegate. It also switches the extract-air temperature to a blend with outdoor air
        /// between -5 and 10.
        /// </summary>
        private bool m_Is_Ixbetec;
        /// <summary>
        /// Signed sum of Phi_Rejet over the active generators, set by Run_Conso_Aux. Its sign
        /// chooses between the evaporator offset and the condenser offset. For captage and ground
        /// it also shifts the fluid temperature by Rb/L, and in the exchanger case it heats or
        /// cools the intermediate loop.
        /// </summary>
        private double m_Phi_rejet_h_1_Gnr;
        /// <summary>
        /// Load factor of the source, written by Run_Conso_Aux. It scales fan and tower energy, and
        /// a value of exactly 0 switches the demand-driven pumps off.
        /// </summary>
        private double m_Tcharge;
        private double m_Theta_As;
        private double m_Hext;
        private double m_Theta_es_tour_cont;
        /// <summary>
        /// Tower outlet temperature after the consigne floor is applied by the humid or dry tower
        /// routine.
        /// </summary>
        private double m_Theta_es_tour;
        private double m_Wpompes_tour;
        private double m_Wvent_tour;
        private double m_Theta_Min_Boucle;
        private double m_Theta_Max_Boucle;
        private double m_Theta_Max_Rech_BE;
        private double m_Theta_Min_Fr_BE;
        private double m_Phi;
        private double m_Wpompes_captage;
        private double m_Wpompes_inter;
        /// <summary>
        /// Ground or aquifer interface temperature, taken from a yearly sinusoid for the current
        /// month.
        /// </summary>
        private double m_Theta_b;
        private double m_Theta_be;
        /// <summary>
        /// Fluid temperature before half of the evaporator or condenser offset is added to give
        /// m_Theta_Amont_Gnr.
        /// </summary>
        private double m_Theta_f;
        #region Parametres capteur
        /// <summary>
        /// Mass flows on the aquifer side and the intermediate side. Run_Temp_Amont sets both to 0
        /// before each run, so only the flow delegates bound in the constructor can make them
        /// nonzero.
        /// </summary>
        private double m_Qm_nappe_reel;
        private double m_Qm_inter_reel;
        private double m_Theta_retour_amont;
        private double m_Theta_depart_amont;
        private double m_Cnappe;
        private double m_Cinter;
        /// <summary>
        /// Capacity ratio, computed as the smaller capacity over the larger one, so it lies between
        /// 0 and 1 when both flows are positive.
        /// </summary>
        private double m_C;
        /// <summary>
        /// Number of transfer units: UA divided by the smaller capacity.
        /// </summary>
        private double m_NUT;
        /// <summary>
        /// Exchanger effectiveness from the bound formula. It is used to move the return
        /// temperature toward m_Theta_b.
        /// </summary>
        private double m_Epsilon;
        /// <summary>
        /// Tolerance of 1e-4 given to the Brent solver.
        /// </summary>
        private double m_Precision_Solveur = Math.Pow(10, -4);
        /// <summary>
        /// Intermediate-loop departure temperature kept from the previous exchanger run. It starts
        /// at 12 so the first call has a prior value to move from.
        /// </summary>
        private double m_Theta_depart_amont_h_1=12;
        #endregion Parametres capteur
        #region Ratio Pn_gen
        /// <summary>
        /// Each generator's share of m_Pn_Gen_Tot. It is used to split auxiliary energy when the
        /// summed absolute rejection is zero.
        /// </summary>
        private Dictionary<IMoteur_Generateur_Thermodynamique, double> m_Rat_Pn_gen;
        /// <summary>
        /// Each generator's share of the summed absolute rejection. It is used to split auxiliary
        /// energy whenever that sum is nonzero.
        /// </summary>
        private Dictionary<IMoteur_Generateur_Thermodynamique, double> m_Rat_Phi_rejet;
        #endregion Ratio Pn_gen
        #region Déclaration_pointeur_calcul_amont
        /// <summary>
        /// Parameterless delegate type that lets the constructor bind the right temperature variant
        /// once. The run methods then invoke the field without testing the configuration again.
        /// </summary>
        private delegate void D_Calcul_Temperature_Amont();
        /// <summary>
        /// Entry point that Run_Temp_Amont invokes. It is bound to the air, water or ground routine
        /// according to the fluid id.
        /// </summary>
        private D_Calcul_Temperature_Amont Calcul_Temperature_Amont_Eau_Air_Sol;
        /// <summary>
        /// Max-power delegate chosen at the end of the constructor and exposed read-only through
        /// Calcul_Puissance_Fournie_Maximale.
        /// </summary>
        internal D_Calcul_Puissance_Fournie_Maximale m_Calcul_Puissance_Fournie_Maximale;
        private D_Calcul_Temperature_Amont Calcul_Temperature_Amont_Air;
        private D_Calcul_Temperature_Amont Calcul_Temperature_Amont_Eau;
        /// <summary>
        /// Humid or dry tower outlet routine. It is bound only in the tower water branch.
        /// </summary>
        private D_Calcul_Temperature_Eau_Humide_Seche Calcul_Temperature_Eau_Humide_Seche;
        #endregion Déclaration_pointeur_calcul_amont
        private double m_Theta_Amont_Gnr;
        private double m_Waux_Am;
        #region Déclaration_pointeur_calcul_conso_aux
        /// <summary>
        /// Top-level auxiliary routine called by Run_Conso_Aux. The delegates below it are the
        /// sub-steps it chains to, depending on fluid, water type, capture management and pump
        /// mode.
        /// </summary>
        private Calcul_Consommation_Auxi_Amont_Eau_Air m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol;
        private Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas m_Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas;
        private Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement;
        private Calcul_Consommation_Pompes_Circuit_Captage m_Calcul_Consommation_Pompes;
        private Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien;
        private Calcul_Consommation_Pompes_Circuit_Intermediaire m_Calcul_Consommation_Pompes_Circuit_Intermediaire;
        private Calcul_Debit_Eau m_Calcul_Debit_Eau;
        private Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien m_Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien;
        private Calcul_Efficacite_Echangeur m_Calcul_Efficacite_Echangeur;
        #endregion Déclaration_pointeur_calcul_conso_aux
        /// <summary>
        /// Delegate types for the auxiliary chain. Each one reads and writes fields rather than
        /// taking arguments, so the order of calls inside a chain decides which values it sees.
        /// </summary>
        private delegate void Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas();
        private delegate void Calcul_Consommation_Auxi_Amont_Eau_Air();
        private delegate void Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement();
        private delegate void Calcul_Consommation_Pompes_Circuit_Captage();
        private delegate void Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien();
        private delegate void Calcul_Consommation_Pompes_Circuit_Intermediaire();
        private delegate void Calcul_Debit_Eau();
        private delegate void Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien();
        private delegate void Calcul_Efficacite_Echangeur();
        private delegate void D_Calcul_Temperature_Eau_Humide_Seche();
        #region Déclaration_pointeurs_solveurs
        /// <summary>
        /// Brent zero solver used by Calcul_Wsat. It keeps the tolerance and label given at
        /// construction.
        /// </summary>
        private Math_GARTARA.ICOMETH_Solveur_Zero m_Solveur_Zero;
        #endregion Déclaration_pointeurs_solveurs
        #endregion Parameters

        #region Constructeurs et Copieurs
        ///<summary>
        ///Constructeur par défaut
        ///</summary>
        public COMETH_Source_Amont(COMETH.Data.Entree.Gen.Data_Source_Amont.COMETH_Data_Source_Amont aSource_Amont)
        {
            // Copy must run first, because every branch below tests fields that it fills.
            Copy(aSource_Amont);
            // The generator list starts empty and is filled from outside before the run methods
            // are used.
            m_Generateurs_Thermodynamiques_connectes = new List<IMoteur_Generateur_Thermodynamique>();
            // Binds the delegates once from the fluid id. Run_Temp_Amont and Run_Conso_Aux call
            // Calcul_Temperature_Amont_Eau_Air_Sol and
            // m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol, so the fluid id must be Air, Eau or
            // Sol for those delegates to be set.
            if (m_Id_Fl_Amont == (int)RT_Fluide.Air)
            {
                m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol = Calcul_Consommation_Auxi_Amont_Air;

                // Air types other than Ext, Amb_Vnc and Rep leave Calcul_Temperature_Amont_Air
                // unset.
                if (m_Idamont_Air_Type == RT_Types_Source_Amont_Air.Ext)
                {
                    Calcul_Temperature_Amont_Air = Calcul_Temperature_Amont_Air_Exterieur;
                }
                else if (m_Idamont_Air_Type == RT_Types_Source_Amont_Air.Amb_Vnc)
                {
                    Calcul_Temperature_Amont_Air = Calcul_Temperature_Amont_Air_Ambiant_Vnc;
                }
                else if (m_Idamont_Air_Type == RT_Types_Source_Amont_Air.Rep)
                {
                    Calcul_Temperature_Amont_Air = Calcul_Temperature_Amont_Air_Extrait;
                }
                Calcul_Temperature_Amont_Eau_Air_Sol = Calcul_Temperature_Amont_Air;
                // A fan power of zero means no ducted fan energy, and a positive value selects the
                // ducted formula. A negative value matches neither branch.
                if (m_Pvent_Gaine == 0)
                {
                    m_Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas = Calcul_Consommation_Auxi_Amont_Air_Non_Gaine;
                }
                else if (m_Pvent_Gaine > 0)
                {
                    m_Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas = Calcul_Consommation_Auxi_Amont_Air_Gaine;
                }
            }
            else if (m_Id_Fl_Amont == (int)RT_Fluide.Eau)
            {
                m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol = Calcul_Consommation_Auxi_Amont_Eau;
                // Captage, boucle and aquifer without exchanger bind the same pump pair.
                // Continuous running always gives full pump power; otherwise the on/off or
                // variable-speed routine follows the load.
                if (m_Idamont_Eau_Type == RT_Source_Amont_Eau.Captage)
                {
                    Calcul_Temperature_Amont_Eau = Calcul_Temperature_Amont_Eau_Captage;
                    m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement = Calcul_Consommation_Auxi_Amont_Eau_Captage;
                    if (m_Idgestion_Captage == RT_Gestion_Captage.Marche_Continue)
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Marche_permanente;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Demande_Energie;
                    }
                    if (m_Idgestion_Pompe_Captage == RT_Gestion_Pompe_Captage.Tout_Ou_Rien)
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Tout_Rien;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable;
                    }
                }
                else if (m_Idamont_Eau_Type == RT_Source_Amont_Eau.Tour_Refroidissement)
                {
                    // The tower branch binds no pump delegates. Tower energy comes from pump and
                    // fan power scaled by the load in its own routine.
                    Calcul_Temperature_Amont_Eau = Calcul_Temperature_Amont_Eau_Tour_Refroidissement;
                    m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement = Calcul_Consommation_Auxi_Amont_Eau_Tour_Refroidissement;
                    // A tower type other than Humide or Seche leaves the outlet routine unset.
                    if (m_IdTour_Refroidissement == RT_Type_Generateur_Fr.Humide)
                    {
                        Calcul_Temperature_Eau_Humide_Seche = Calcul_Temperature_Eau_Tour_Humide;
                    }
                    else if (m_IdTour_Refroidissement == RT_Type_Generateur_Fr.Seche)
                    {
                        Calcul_Temperature_Eau_Humide_Seche = Calcul_Temperature_Eau_Tour_Seche;
                    }
                }
                else if (m_Idamont_Eau_Type == RT_Source_Amont_Eau.Boucle)
                {
                    Calcul_Temperature_Amont_Eau = Calcul_Temperature_Amont_Eau_Boucle_Eau;
                    m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement = Calcul_Consommation_Auxi_Amont_Eau_Captage;
                    if (m_Idgestion_Captage == RT_Gestion_Captage.Marche_Continue)
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Marche_permanente;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Demande_Energie;
                    }
                    if (m_Idgestion_Pompe_Captage == RT_Gestion_Pompe_Captage.Tout_Ou_Rien)
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Tout_Rien;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable;
                    }
                }
                else if (m_Idamont_Eau_Type == RT_Source_Amont_Eau.Nappe_Echangeur)
                {
                    // The exchanger case also binds flow, intermediate-pump and efficiency
                    // delegates. Each of the two Marche_Continue tests reads the same flag, so the
                    // choices stay consistent with each other.
                    if (m_Idgestion_Captage == RT_Gestion_Captage.Marche_Continue)
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Marche_permanente;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Demande_Energie;
                    }
                    Calcul_Temperature_Amont_Eau = Calcul_Temperature_Amont_Eau_Nappe_Avec_Echangeur;
                    m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement = Calcul_Consommation_Auxi_Amont_Eau_Nappe_Avec_Echangeur;
                    if (m_Idgestion_Captage == RT_Gestion_Captage.Marche_Continue)
                    {
                        m_Calcul_Debit_Eau = Calcul_Debit_Eau_Marche_Permanente;
                        m_Calcul_Consommation_Pompes_Circuit_Intermediaire = Calcul_Consommation_Pompes_Circuit_Interm_Marche_permanente;
                    }
                    else
                    {
                        m_Calcul_Debit_Eau = Calcul_Debit_Eau_Fonction_Demande_Energie;
                        m_Calcul_Consommation_Pompes_Circuit_Intermediaire = Calcul_Consommation_Pompes_Circuit_Interm_Demande_Energie;
                    }
                    // On/off mode pairs full nominal flow with full pump power. Variable speed
                    // pairs load-scaled flow with load-scaled power, both with a floor of 0.3.
                    if (m_Idgestion_Pompe_Captage == RT_Gestion_Pompe_Captage.Tout_Ou_Rien)
                    {
                        m_Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Debit_Eau_Fonctionnement_Tout_Ou_Rien;
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Tout_Rien;
                    }
                    else
                    {
                        m_Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable;
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable;
                    }
                    // Counter-current and parallel plates each get their own effectiveness
                    // formula. Every other exchanger type uses the cross-flow formula.
                    if (m_Type_Echangeur == RT_Echangeur.Plaque_Contre_Courant)
                    {
                        m_Calcul_Efficacite_Echangeur = Calcul_Efficacite_Echangeur_Ecoulements_Contre_Courant;
                    }
                    else if (m_Type_Echangeur == RT_Echangeur.Plaque_Courants_Paralleles)
                    {
                        m_Calcul_Efficacite_Echangeur = Calcul_Efficacite_Echangeur_Ecoulements_Courants_Paralleles;
                    }
                    else
                    {
                        m_Calcul_Efficacite_Echangeur = Calcul_Efficacite_Echangeur_Ecoulements_Courants_Croises;
                    }
                }
                else
                {
                    // Any water type not matched above is handled as an aquifer without an
                    // exchanger.
                    Calcul_Temperature_Amont_Eau = Calcul_Temperature_Amont_Eau_Nappe_Sans_Echangeur;
                    m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement = Calcul_Consommation_Auxi_Amont_Eau_Captage;
                    if (m_Idgestion_Captage == RT_Gestion_Captage.Marche_Continue)
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Marche_permanente;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes = Calcul_Consommation_Pompes_Demande_Energie;
                    }
                    if (m_Idgestion_Pompe_Captage == RT_Gestion_Pompe_Captage.Tout_Ou_Rien)
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Tout_Rien;
                    }
                    else
                    {
                        m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien = Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable;
                    }
                }
                // Whichever water routine was chosen becomes the common entry point.
                Calcul_Temperature_Amont_Eau_Air_Sol = Calcul_Temperature_Amont_Eau;
            }
            else if (m_Id_Fl_Amont == (int)RT_Fluide.Sol)
            {
                // The ground source binds no pump delegates, and its auxiliary routine always
                // gives 0.
                Calcul_Temperature_Amont_Eau_Air_Sol = Calcul_Temperature_Amont_Sol;
                m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol = Calcul_Consommation_Auxi_Sol;
            }
            #region Choix_Calcul_de_la_puissance_max
            // The max-power choice depends only on the air type, whatever the fluid. Rep without
            // the flag limits power by the extract-air flow; every other case is unbounded.
            if (m_Idamont_Air_Type == RT_Types_Source_Amont_Air.Rep)
            {
                if (m_Is_Ixbetec)
                {
                    m_Calcul_Puissance_Fournie_Maximale = Calcul_Puissance_Fournie_Maximale_Infinie;
                }
                else
                {
                    m_Calcul_Puissance_Fournie_Maximale = Calcul_Puissance_Fournie_Maximale_Air_Extrait;
                }
            }
            else
            {
                m_Calcul_Puissance_Fournie_Maximale = Calcul_Puissance_Fournie_Maximale_Infinie;
            }
            #endregion Choix_Calcul_de_la_puissance_max
            // Brent solver built with m_Precision_Solveur as tolerance, the other numeric
            // arguments as they stand, and a text that includes the input index.
            m_Solveur_Zero = new COMETH_Solveur_Zero_Brent(m_Precision_Solveur, 100, 0, 0.05, -0.01, "Source amont :\nIndex :" + aSource_Amont.Index.ToString());
            // Both ratio dictionaries start empty. Run_Conso_Aux writes one key for every
            // connected generator before it reads them.
            m_Rat_Phi_rejet = new Dictionary<IMoteur_Generateur_Thermodynamique, double>(0);
            m_Rat_Pn_gen= new Dictionary<IMoteur_Generateur_Thermodynamique, double>(0);
            m_Pn_Gen_Tot = 0;
        }
        /// <summary>
        /// Caps delivered power by the heat that extract air can give: extract mass flow divided by
        /// aRdim, times 1006.0, times the usable gap to m_Tair_Lim, times aRatioCop. Heating
        /// example: flow 0.5, aRdim 1, upstream 20, Tair_Lim 5 gives a gap of 15 and q_max = 7545
        /// W; ratio 1.2 gives 9054 W. It reads m_Theta_Amont_Gnr, so it uses the most recent
        /// temperature run.
        /// </summary>
        private double Calcul_Puissance_Fournie_Maximale_Air_Extrait(double aRdim, double aRatioCop, RT_Types_Fonctionnements_Generateur aId_Fou_gen = RT_Types_Fonctionnements_Generateur.Chauffage)
        {
            double Pfec_Fou_max ;
            // A negative ratio means no cap at all.
            if (aRatioCop < 0)
            {
                Pfec_Fou_max = double.PositiveInfinity;
            }
            else
            {
                double rdim = Math.Abs(m_VMC_DF_SF_Extraction.Qm_Air_Extrait) / aRdim;//[kg/s]
                // In Froid mode the gap is Tair_Lim minus the upstream temperature; otherwise it
                // is the reverse. A negative gap is clamped to 0, which gives a cap of 0 W.
                double deltaT = Math.Max(0, (aId_Fou_gen == RT_Types_Fonctionnements_Generateur.Froid ? m_Tair_Lim - m_Theta_Amont_Gnr : m_Theta_Amont_Gnr - m_Tair_Lim));// [°C]
                double q_max = rdim * 1006.0 * deltaT; //[W]
                 Pfec_Fou_max = q_max * aRatioCop; //[W]
            }
            return Pfec_Fou_max;
        }
        /// <summary>
        /// Used when no cap applies. It returns positive infinity whatever the arguments.
        /// </summary>
        private double Calcul_Puissance_Fournie_Maximale_Infinie(double aRdim, double aRatioCop, RT_Types_Fonctionnements_Generateur aId_Fou_gen = RT_Types_Fonctionnements_Generateur.Chauffage)
        {
            return double.PositiveInfinity;
        }
        /// <summary>
        /// Rebuilds m_Pn_Gen_Tot and m_Rat_Pn_gen. The if/else order decides which nominal power
        /// counts: heating if heating is allowed; otherwise cooling if cooling is allowed or the
        /// generator is an interaction object; otherwise ECS; otherwise nothing. Example: a 10 kW
        /// heater and a 5 kW cooler, both allowed, give a total of 15 and ratios of 0.667 and
        /// 0.333.
        /// </summary>
        private void Calcul_Ratios_de_puissance_nominale(int aAut_gen_ch, int aAut_gen_fr)
        {
            // Reset so the total does not build up across calls.
            m_Pn_Gen_Tot = 0;

            
            foreach (IMoteur_Generateur_Thermodynamique generatur in m_Generateurs_Thermodynamiques_connectes)
			{
                if (generatur is IMoteur_Service_Chauffage && aAut_gen_ch == (int)RT_Generateur_Autorise.oui)
                {
                    m_Pn_Gen_Tot += (generatur as IMoteur_Service_Chauffage).Pn_Gen_Ch;
                    
                }
                else if ((generatur is IMoteur_Service_Refroidissement && aAut_gen_fr == (int)RT_Generateur_Autorise.oui) || generatur is COMETH_Interaction_Source_Amont)
                {
                    m_Pn_Gen_Tot += (generatur as IMoteur_Service_Refroidissement).Pn_Gen_Fr;
                }
                else if (generatur is IMoteur_Service_ECS)
                {
                    m_Pn_Gen_Tot += (generatur as IMoteur_Service_ECS).Pn_Gen_Ecs;
                }
            }
            // This second pass must follow the first, because the ratios need the finished total.
            // Both loops apply the same branch order, so the ratios of the counted generators add
            // up to 1.
            foreach (IMoteur_Generateur_Thermodynamique generateur in m_Generateurs_Thermodynamiques_connectes)
            {
                if (generateur is IMoteur_Service_Chauffage && aAut_gen_ch == (int)RT_Generateur_Autorise.oui)
                {
                    m_Rat_Pn_gen[generateur] = (generateur as IMoteur_Service_Chauffage).Pn_Gen_Ch / m_Pn_Gen_Tot;
                }
                else if ((generateur is IMoteur_Service_Refroidissement && aAut_gen_fr == (int)RT_Generateur_Autorise.oui) || generateur is COMETH_Interaction_Source_Amont)
                {
                    m_Rat_Pn_gen[generateur] = (generateur as IMoteur_Service_Refroidissement).Pn_Gen_Fr / m_Pn_Gen_Tot;
                }
                else if(generateur is IMoteur_Service_ECS)
                {
                    m_Rat_Pn_gen[generateur] = (generateur as IMoteur_Service_ECS).Pn_Gen_Ecs / m_Pn_Gen_Tot;
                 }
                else
                {
                    // Generators that match no branch get 0, so every connected generator has a
                    // key before Run_Conso_Aux indexes the dictionary.
                    m_Rat_Pn_gen[generateur] = 0;
                }
            }
          }

        /// <summary>
        /// Méthode permettant de copier les valeurs d'une source amont
        /// </summary>
        /// <param name="aSource_Amont"></param>
        private void Copy(COMETH.Data.Entree.Gen.Data_Source_Amont.COMETH_Data_Source_Amont aSource_Amont)
        {
            ba = aSource_Amont.Index;
            // A null input name falls back to Source_Amont.
            Name = aSource_Amont.Name ?? "Source_Amont";

            // The fluid enum is stored as an int, and the constructor compares it with RT_Fluide
            // values cast to int.
            m_Id_Fl_Amont = (int)aSource_Amont.Id_Fl_Amont;
            m_Idamont_Air_Type = aSource_Amont.Source_Amont_Air;
            m_Idamont_Eau_Type = aSource_Amont.Idamont_Eau_Type;
            m_Idgestion_Captage = aSource_Amont.Idgestion_Captage;
            m_IdTour_Refroidissement = aSource_Amont.IdTour_Refroidissement;
            m_Pvent_Gaine = aSource_Amont.Pvent_Gaine;
            m_Delta_Theta_Evap_Ch = aSource_Amont.Delta_Theta_Evap_Ch;
            m_Delta_Theta_Cond_Fr = aSource_Amont.Delta_Theta_Cond_Fr;
            m_Ppompes_Tour = aSource_Amont.Ppompes_Tour;
            m_Pvent_Tour = aSource_Amont.Pvent_Tour;
            m_Delta_Theta_Tour = aSource_Amont.Delta_Theta_Tour;
            m_Theta_Es_Tour_Consigne = aSource_Amont.Theta_Es_Tour_Consigne;
            m_Ppompes_Cap = aSource_Amont.Ppompes_Cap;
            m_Ppompes_Inter = aSource_Amont.Ppompes_Inter;
            m_Idmois_Mini = aSource_Amont.Idmois_Mini;
            m_Theta_Min_Source = aSource_Amont.Theta_Min_Source;
            m_Theta_Max_Source = aSource_Amont.Theta_Max_Source;
            m_Id_SF_Extraction=aSource_Amont.Id_SF_Extraction;
            m_Rb = aSource_Amont.Rb;
            m_L = aSource_Amont.L;
            m_Qv_nappe_nom = aSource_Amont.Qv_nappe_nom;
            m_Qv_inter_nom = aSource_Amont.Qv_inter_nom;
            m_Qv_nom_tour = aSource_Amont.Qv_nom_tour;
            m_Rho_inter = aSource_Amont.Rho_inter;
            m_UA = aSource_Amont.UA;
            m_Cpe_inter = aSource_Amont.Cpe_inter;
            m_Type_Echangeur = aSource_Amont.Type_Echangeur;
            m_Idgestion_Pompe_Captage = aSource_Amont.Idgestion_Pompe_Captage;
            // Temperature limit used by the extract-air max-power formula.
            m_Tair_Lim = aSource_Amont.Tair_Lim;
            m_Id_Et= aSource_Amont.Id_Et;
            m_Theta_Min_Boucle = aSource_Amont.Theta_Min_Boucle;
            m_Theta_Max_Boucle = aSource_Amont.Theta_Max_Boucle;
            m_Theta_Max_Rech_BE = aSource_Amont.Theta_Max_Rech_BE;
            m_Theta_Min_Fr_BE = aSource_Amont.Theta_Min_Fr_BE;
            m_Idmois_Mini_sol = aSource_Amont.Idmois_Mini_sol;
            m_Theta_min_sol = aSource_Amont.Theta_min_sol;
            m_Theta_max_sol = aSource_Amont.Theta_max_sol;
            // Flag read by the constructor and by the extract-air temperature routine.
            m_Is_Ixbetec = aSource_Amont.Is_Ixbetec;
        }

        #endregion

        #region Méthodes_sources_amont

        /// <summary>
        /// Residual in humidity x: x minus 0.001 times an exponential of a temperature. That
        /// temperature is obtained by inverting m_Hext for humidity x with the same coefficients
        /// Calcul_Theta_As uses, so the root is the humidity where the two agree. m_Hext must be
        /// set before the solver calls it, and Calcul_Theta_As does that first.
        /// </summary>
        public double Function_To_Solve(double x)
        {
            return x - 0.001 * Math.Exp(18.8161 - 4110.34 / (((m_Hext - x * 2.5e6) / ( 1.163 * (Climat.Wesite.Valeur - x) + 1830.0 * x + 1006.0 )) + 235 ));
        }
        /// <summary>
        /// Runs Brent from the previous m_Wsat and stores the root back into m_Wsat, so each call
        /// starts near the last answer.
        /// </summary>
        private void Calcul_Wsat()
        {
            double iiterations = 0;
            COMETH_SolutionSolveur Solution_solveur = null;
            ((ICOMETH_Solveur_Zero_Brent)m_Solveur_Zero).xinit = m_Wsat;
            // Passes this object to the solver, with Function_To_Solve as the function driven to
            // zero.
            Solution_solveur = m_Solveur_Zero.Solve(this);
            m_Wsat = Solution_solveur.Solution;
            iiterations = Solution_solveur.NIterations;
        }
        /// <summary>
        /// Outlet reference for humid towers. It computes outdoor enthalpy from temperature and
        /// humidity, solves for saturation humidity, and then evaluates Theta_As. The Theta_As
        /// expression is the same temperature that Function_To_Solve places inside its exponential,
        /// evaluated at the root.
        /// </summary>
        private void Calcul_Theta_As()
        {
            // enthalpie de l 'air exterieur
            m_Hext = 1006.0 * Climat.Theta_ext.Valeur + Climat.Wesite.Valeur * (2.5e6 + 1830.0 * Climat.Theta_ext.Valeur);

            //Humidité specifique saturation
            Calcul_Wsat();

            //Temperature humide en conséquence    
            m_Theta_As = (2.5e6 * m_Wsat - m_Hext) / (1.163 * (m_Wsat - Climat.Wesite.Valeur) - 1006.0 - 1830.0 * m_Wsat);
        }
        /// <summary>
        /// Yearly sinusoid for the aquifer: the mean of Theta_Max and Theta_Min_Source plus half
        /// their gap times a sine. The phase puts the minimum at Idmois_Mini, because at that month
        /// the angle is 1.5π. Example: min 10, max 14, Idmois_Mini 2 gives 10 in month 2 and 14 in
        /// month 8.
        /// </summary>
        private void Calcul_Temperature_Interface_Avec_Sol()
        {
            double o_Delta_Theta = 0;
            double Th_Ptbsn = (m_Theta_Max_Source + m_Theta_Min_Source) / 2;
            double A_Ptbsn_ss = (m_Theta_Max_Source - m_Theta_Min_Source) / 2;
            if (m_Phi_rejet_h_1_Gnr < 0)
            {
                o_Delta_Theta = -m_Delta_Theta_Evap_Ch;
            }
            if (m_Phi_rejet_h_1_Gnr > 0)
            {
                o_Delta_Theta = m_Delta_Theta_Cond_Fr;
            }
            m_Phi = Math.PI * (1.5 - m_Idmois_Mini / 6.0);
            // The month from the scheduler is cast to int before use, so each month keeps one
            // value.
            m_Theta_b = Th_Ptbsn + A_Ptbsn_ss * Math.Sin((Math.PI / 6.0) * (int)Cadenceur.IMOIS.Valeur + m_Phi);           
        }
        /// <summary>
        /// Ground source: the same sinusoid built from the sol bounds, then a shift of rejection
        /// times Rb/L, then a lookup in a fixed table. Example: Theta_b 8, rejection -2000, Rb 0.1,
        /// L 100 give Theta_f 6; between 5 and 10 the lookup gives (6.5-4)*(6-5)/5 + 4 = 4.5. No
        /// half offset is added here.
        /// </summary>
        private void Calcul_Temperature_Amont_Sol()
        {
            double Th_Ptbsn = (m_Theta_max_sol + m_Theta_min_sol) / 2;
            double A_Ptbsn_ss = (m_Theta_max_sol - m_Theta_min_sol) / 2;
            m_Phi = Math.PI * (1.5 - m_Idmois_Mini_sol / 6.0);
            m_Theta_b = Th_Ptbsn + A_Ptbsn_ss * Math.Sin(((Math.PI / 6.0) * (int)this.Cadenceur.IMOIS.Valeur + m_Phi));
            m_Theta_f = m_Theta_b + m_Phi_rejet_h_1_Gnr * (m_Rb / m_L);
            // Abscissas must rise strictly for Interpolation_Lineaire. Outside -5 to 10 the end
            // values -4 and 6.5 apply.
            double[] TF = { -5, 0, 5, 10 };
            double[] DT = { -4, 1.5, 4, 6.5 };
            m_Theta_Amont_Gnr = Interpolation_Lineaire(m_Theta_f, TF, DT);
        
        }
        /// <summary>
        /// Piecewise linear lookup, clamped at both ends. At or below the first abscissa it returns
        /// the first ordinate; above the last it returns the last. Example with the ground table:
        /// 2.5 falls in (0, 5], giving (4-1.5)*(2.5-0)/5 + 1.5 = 2.75. A size mismatch throws
        /// SimulationException.
        /// </summary>
        private double Interpolation_Lineaire(double iTheta_f, double[] iTabTheta_f,double[] iTabTheta_Amont)
        {
            int n = iTabTheta_f.Length;
            int m = iTabTheta_Amont.Length;
            double oTheta_Amont_du_gnr = 0;
            if( n == m)
            {
                if(iTheta_f<= iTabTheta_f[0])
                {
                   oTheta_Amont_du_gnr= iTabTheta_Amont[0];
                }
                else if (iTheta_f>iTabTheta_f[n-1])
                {
                    oTheta_Amont_du_gnr = iTabTheta_Amont[m-1];
                }
                else
                {
                    for (int i=0; i<(n-1); i++)
                    {
                        // Each segment is open on the left and closed on the right, so a value
                        // equal to an inner abscissa uses the segment that ends there.
                        if( iTheta_f > iTabTheta_f[i] && iTheta_f <= iTabTheta_f[i+1] )
                        {
                            if (iTabTheta_f[i] != iTabTheta_f[i + 1])
                            {
                                oTheta_Amont_du_gnr = ((((iTabTheta_Amont[i + 1] - iTabTheta_Amont[i]) * (iTheta_f - iTabTheta_f[i])) / (iTabTheta_f[i + 1] - iTabTheta_f[i])) + iTabTheta_Amont[i]);
                                return oTheta_Amont_du_gnr;
                            }
                            else
                            {
                                // Equal neighbouring abscissas throw only when the value falls in
                                // that segment.
                                throw new SimulationException("2 valeurs successives du tableau des abscisses ne peuvent être égales !");
                            }
                            
                        }
                    }
                }
                return oTheta_Amont_du_gnr;
            }
            else
            {
                throw new SimulationException("Les tailles des deux tableaux pour l'interpolation ne sont pas égales !");
            }

        }
        /// <summary>
        /// Aquifer capture: interface temperature from the sinusoid, fluid temperature shifted by
        /// rejection times Rb/L, then half the offset chosen by the rejection sign. Example:
        /// Theta_b 12, rejection -1000, Rb/L 0.001, Delta_Evap 4 gives Theta_f 11 and an upstream
        /// temperature of 9.
        /// </summary>
        private void Calcul_Temperature_Amont_Eau_Captage()
        {

            // The sign of the rejection picks the offset. Exactly zero leaves it at 0, so the
            // upstream temperature equals Theta_f.
            double o_Delta_Theta = 0;
            if (m_Phi_rejet_h_1_Gnr < 0)
            {
                o_Delta_Theta = -m_Delta_Theta_Evap_Ch;
            }
            if (m_Phi_rejet_h_1_Gnr > 0)
            {
                o_Delta_Theta = m_Delta_Theta_Cond_Fr;
            }
            // Must come before the next line, because it refreshes m_Theta_b for the current
            // month.
            Calcul_Temperature_Interface_Avec_Sol();
            //Td_Captage
            m_Theta_f = m_Theta_b + m_Phi_rejet_h_1_Gnr * (m_Rb / m_L);
            m_Theta_depart_amont = m_Theta_f;
            m_Theta_Amont_Gnr = m_Theta_f + o_Delta_Theta / 2;

        }
        /// <summary>
        /// Water loop: the same sinusoid built from the boucle bounds gives m_Theta_be, and half
        /// the sign-chosen offset is added. Example: loop bounds 15 and 25 at the mid-year point
        /// give 20; with a positive rejection and Delta_Cond 6, the upstream temperature is 23.
        /// </summary>
        private void Calcul_Temperature_Amont_Eau_Boucle_Eau()
        {
            double o_Delta_Theta = 0;
            double Th_Ptbsn = (m_Theta_Max_Boucle + m_Theta_Min_Boucle) / 2;
            double A_Ptbsn_ss = (m_Theta_Max_Boucle - m_Theta_Min_Boucle) / 2;
            if (m_Phi_rejet_h_1_Gnr < 0)
            {
                o_Delta_Theta = -m_Delta_Theta_Evap_Ch;
            }
            if (m_Phi_rejet_h_1_Gnr > 0)
            {
                o_Delta_Theta = m_Delta_Theta_Cond_Fr;
            }
            m_Phi = Math.PI * (1.5 - m_Idmois_Mini / 6.0);
            m_Theta_be = Th_Ptbsn + A_Ptbsn_ss * Math.Sin(((Math.PI / 6.0) * (int)this.Cadenceur.IMOIS.Valeur + m_Phi));
            m_Theta_Amont_Gnr = m_Theta_be + o_Delta_Theta / 2;
            // The tower routine matching IdTour_Refroidissement then refreshes m_Theta_es_tour.
            // m_Theta_Amont_Gnr is already set above and does not depend on it.
            if (m_IdTour_Refroidissement == RT_Type_Generateur_Fr.Humide)
                Calcul_Temperature_Eau_Tour_Humide();
            else if (m_IdTour_Refroidissement == RT_Type_Generateur_Fr.Seche)
                Calcul_Temperature_Eau_Tour_Seche();

        }
        /// <summary>
        /// Aquifer with an exchanger. The order matters: interface temperature, then flows, then
        /// capacities and effectiveness, then return, then departure. Departure uses the return
        /// temperature, and the return uses the departure saved from the previous call.
        /// </summary>
        private void Calcul_Temperature_Amont_Eau_Nappe_Avec_Echangeur()
        {
            double o_Delta_Theta = 0;
            Calcul_Temperature_Interface_Avec_Sol();
            m_Calcul_Debit_Eau();
            // Effectiveness is recomputed only when some flow exists. Otherwise the capacities and
            // the effectiveness keep the values from the last run that had flow.
            if (m_Qm_inter_reel != 0 || m_Qm_nappe_reel != 0)
            {
                Calcul_Efficacite_Echange();
            m_Calcul_Efficacite_Echangeur();
            }
            
            Calcul_Theta_Retour_Amont();
            Calcul_Theta_Depart_Amont();
            // Saved for the next call, which moves from this value toward Theta_b.
            m_Theta_depart_amont_h_1 = m_Theta_depart_amont;
            if (m_Phi_rejet_h_1_Gnr < 0)
                o_Delta_Theta = -m_Delta_Theta_Evap_Ch;
            if (m_Phi_rejet_h_1_Gnr > 0)
                o_Delta_Theta = m_Delta_Theta_Cond_Fr;
            // Upstream temperature is the return temperature plus half the offset chosen by the
            // rejection sign.
            m_Theta_Amont_Gnr = m_Theta_f + o_Delta_Theta / 2;
        }
        /// <summary>
        /// Aquifer without an exchanger: the fluid temperature is the interface temperature itself,
        /// with no Rb/L shift, plus half the offset chosen by the rejection sign.
        /// </summary>
        private void Calcul_Temperature_Amont_Eau_Nappe_Sans_Echangeur()
        {
            double o_Delta_Theta = 0;
            Calcul_Temperature_Interface_Avec_Sol();
            m_Theta_retour_amont = m_Theta_b;
            m_Theta_f = m_Theta_retour_amont;
            if (m_Phi_rejet_h_1_Gnr < 0)
            {
                o_Delta_Theta = -m_Delta_Theta_Evap_Ch;
            }
            if (m_Phi_rejet_h_1_Gnr > 0)
            {
                o_Delta_Theta = m_Delta_Theta_Cond_Fr;
            }
            m_Theta_Amont_Gnr = m_Theta_f + o_Delta_Theta / 2;
        }
        /// <summary>
        /// Converts nominal hourly volumetric flows to kg/s, using 998.0 on the aquifer side where
        /// Rho_inter is used on the intermediate side. Example: 3.6 per hour gives 0.998 kg/s.
        /// </summary>
        private void Calcul_Debit_Eau_Marche_Permanente()
        {
            m_Qm_nappe_reel = m_Qv_nappe_nom * 998.0 / 3600.0; //[kg/s]
            m_Qm_inter_reel = m_Qv_inter_nom * m_Rho_inter / 3600.0; //[kg/s]
        }
        /// <summary>
        /// On/off mode gives the same full nominal flows as continuous running whenever it is
        /// called.
        /// </summary>
        private void Calcul_Debit_Eau_Fonctionnement_Tout_Ou_Rien()
        {
            m_Qm_nappe_reel = m_Qv_nappe_nom * 998.0 / 3600.0; //[Kg/s]
            m_Qm_inter_reel = m_Qv_inter_nom * m_Rho_inter / 3600.0; //[Kg/s]
        }
        /// <summary>
        /// Flows scale with load but never drop below 30% of nominal. A load of 0.1 gives 30%, and
        /// a load of 0.8 gives 80%.
        /// </summary>
        private void Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable()
        {
            double Tcharge = (Math.Max(0.3, m_Tcharge)) / 3600.0;//[s^-1]
            m_Qm_nappe_reel = m_Qv_nappe_nom * 998.0 * Tcharge; //[Kg/s]
            m_Qm_inter_reel = m_Qv_inter_nom * m_Rho_inter * Tcharge; //[Kg/s]
        }
        /// <summary>
        /// Runs the on/off or variable-speed flow routine only when the load is positive. At zero
        /// load the flows stay at the 0 set by Run_Temp_Amont.
        /// </summary>
        private void Calcul_Debit_Eau_Fonction_Demande_Energie()
        {
            if (m_Tcharge > 0)
            {
                m_Calcul_Debit_Eau_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien();
            }
        }
        /// <summary>
        /// Builds the capacities from the two mass flows. C, the smaller over the larger, is at
        /// most 1, and NUT divides UA by the smaller capacity.
        /// </summary>
        private void Calcul_Efficacite_Echange()
        {
            m_Cnappe = m_Qm_nappe_reel * 1.163 * 3600.0; //[J/K]
            m_Cinter = m_Qm_inter_reel * m_Cpe_inter; //[J/K]
            m_C = (Math.Min(m_Cnappe, m_Cinter)) / (Math.Max(m_Cnappe, m_Cinter));
            m_NUT = m_UA / (Math.Min(m_Cnappe, m_Cinter));
        }
        /// <summary>
        /// Counter-flow effectiveness-NTU relation. With C equal to 1 the general expression
        /// becomes 0/0, so the limit NUT/(NUT+1) is used instead. Examples: NUT 1 and C 1 give 0.5;
        /// NUT 1 and C 0.5 give 0.3935/0.6967, about 0.565.
        /// </summary>
        private void Calcul_Efficacite_Echangeur_Ecoulements_Contre_Courant()
        {
            if (m_C == 1)
            {
                m_Epsilon = m_NUT / (m_NUT + 1);
            }
            else
            {
                m_Epsilon = (1 - Math.Exp(-m_NUT * (1 - m_C))) / (1 - m_C * (Math.Exp(-m_NUT * (1 - m_C))));
            }
        }
        /// <summary>
        /// Parallel-flow relation. Example: NUT 1 and C 1 give (1 - e^-2)/2, about 0.432.
        /// </summary>
        private void Calcul_Efficacite_Echangeur_Ecoulements_Courants_Paralleles()
        {
            m_Epsilon = (1 - Math.Exp(-m_NUT * (1 + m_C))) / (1 + m_C);
        }
        /// <summary>
        /// Cross-flow relation. Example: NUT 1 and C 1 give 1/(1.582 + 1.582 - 1), about 0.462.
        /// </summary>
        private void Calcul_Efficacite_Echangeur_Ecoulements_Courants_Croises()
        {
            m_Epsilon = 1 / (1 / (1 - Math.Exp(-m_NUT)) + m_C / (1 - Math.Exp(-m_NUT * m_C)) - 1 / m_NUT);
        }
        /// <summary>
        /// Moves the return temperature from the previous departure toward Theta_b by Epsilon times
        /// Cmin/Cinter. Example: prior 12, Theta_b 14, Epsilon 0.5, and Cinter as the smaller
        /// capacity give 13. Without intermediate capacity, the return stays at the prior
        /// departure. The result also becomes m_Theta_f.
        /// </summary>
        private void Calcul_Theta_Retour_Amont()
        {
            if (m_Cinter > 0)
            {
                m_Theta_retour_amont = m_Theta_depart_amont_h_1 + m_Epsilon * ((m_Theta_b - m_Theta_depart_amont_h_1) * (Math.Min(m_Cnappe, m_Cinter)) / m_Cinter);
            }
            else
            {
                m_Theta_retour_amont = m_Theta_depart_amont_h_1 ;
             }
            m_Theta_f = m_Theta_retour_amont;
        }
        /// <summary>
        /// Adds the rejection spread over the intermediate flow. Example: rejection -4000 W, 0.5
        /// kg/s and Cpe 4000 give -2 K, so a return of 13 becomes a departure of 11. With no
        /// intermediate flow, departure equals return.
        /// </summary>
        private void Calcul_Theta_Depart_Amont()
        {
            if(m_Qm_inter_reel > 0)
            {
                m_Theta_depart_amont = m_Theta_retour_amont + m_Phi_rejet_h_1_Gnr / (m_Qm_inter_reel * m_Cpe_inter);
            }
            else
            {
             m_Theta_depart_amont = m_Theta_retour_amont;
            }
            
            
        }
        /// <summary>
        /// Tower: the outlet routine runs first, then half the condenser offset is added whatever
        /// the sign of the rejection.
        /// </summary>
        private void Calcul_Temperature_Amont_Eau_Tour_Refroidissement()
        {
            Calcul_Temperature_Eau_Humide_Seche();
            m_Theta_Amont_Gnr = m_Theta_es_tour + m_Delta_Theta_Cond_Fr / 2;
        }
        /// <summary>
        /// Humid tower outlet is Theta_As plus the approach, but never below the consigne. Example:
        /// Theta_As 18 and approach 4 give 22, which a consigne of 25 raises to 25.
        /// </summary>
        private void Calcul_Temperature_Eau_Tour_Humide()
        {
            Calcul_Theta_As();
            m_Theta_es_tour_cont = m_Theta_As + m_Delta_Theta_Tour;
            m_Theta_es_tour = Math.Max(m_Theta_es_tour_cont, m_Theta_Es_Tour_Consigne);
        }
        /// <summary>
        /// Dry tower outlet is outdoor temperature plus the approach, floored at the consigne in
        /// the same way.
        /// </summary>
        private void Calcul_Temperature_Eau_Tour_Seche()
        {
            m_Theta_es_tour_cont = Climat.Theta_ext.Valeur + m_Delta_Theta_Tour;
            m_Theta_es_tour = Math.Max(m_Theta_es_tour_cont, m_Theta_Es_Tour_Consigne);
        }
        /// <summary>
        /// Outdoor air is used directly, with no offset.
        /// </summary>
        private void Calcul_Temperature_Amont_Air_Exterieur()
        {
            m_Theta_Amont_Gnr = Climat.Theta_ext.Valeur;
        }
        /// <summary>
        /// Uses m_Theta_ET as last set through the Theta_ET property.
        /// </summary>
        private void Calcul_Temperature_Amont_Air_Ambiant_Vnc()
        {
            m_Theta_Amont_Gnr = m_Theta_ET;
        }
        /// <summary>
        /// Extract air. Without the flag, or with outdoor temperature below -5 or above 10, it is
        /// the ventilation extract temperature. Between -5 and 10 inclusive it is a flow-weighted
        /// mix of extract and outdoor air. Example: Rdim_Amont 0.1, flow 0.04, extract 20, outdoor
        /// 0 give (20*0.04 + 0*0.06)/0.1 = 8. The blend reads the first entry of
        /// Ventil_Specifique_Repris_Collection.
        /// </summary>
        private void Calcul_Temperature_Amont_Air_Extrait()
        {
			if (m_Is_Ixbetec)
			{
                if (Climat.Theta_ext.Valeur < -5 || 10 < Climat.Theta_ext.Valeur)
                {
                    m_Theta_Amont_Gnr = m_VMC_DF_SF_Extraction.T_Extrait;
                }
                else
                {
                    // Il s'agit d'un calcul linéaire par morceau en fonction de la température extérieure pour la température amont en entrée des PAC.
                    // On s'est basé sur le fonctionnement hiver.

                    double Rdim_Amont = 0.09722222222222222 * m_VMC_DF_SF_Extraction.Ventil_Specifique_Repris_Collection[0].Rho_Int;
                    // The absolute value keeps the weights independent of the flow sign.
                    double Qm_air_extrait = m_VMC_DF_SF_Extraction.Qm_Air_Extrait;
                    m_Theta_Amont_Gnr = m_VMC_DF_SF_Extraction.T_Extrait * Math.Abs(Qm_air_extrait) + Climat.Theta_ext.Valeur * (Rdim_Amont - Math.Abs(Qm_air_extrait));
                    m_Theta_Amont_Gnr /= Rdim_Amont;
                }
            }
			else
			{
                m_Theta_Amont_Gnr = m_VMC_DF_SF_Extraction.T_Extrait;
            }
		}
     //Calcul_Consommation_Auxi_Amont

        private void Calcul_Consommation_Auxi_Amont_Air()
        {
            // Ducted or non-ducted routine, chosen from Pvent_Gaine in the constructor.
            m_Calcul_Consommation_Auxi_Amont_Air_Gaine_Ou_Pas();
        }
        /// <summary>
        /// Ducted fan energy follows the load. Example: 200 W at a load of 0.5 gives 100.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Air_Gaine()
        {
            m_Waux_Am = m_Pvent_Gaine * m_Tcharge;
        }
        /// <summary>
        /// Without a ducted fan the air source has no auxiliary energy.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Air_Non_Gaine()
        {
            m_Waux_Am = 0;
        }
        /// <summary>
        /// Captage-style or tower routine, chosen from the water type.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Eau()
        {
         m_Calcul_Consommation_Auxi_Amont_Eau_Captage_Refroidissement();
        }
        /// <summary>
        /// The pump routine must run first, because this method copies its result into m_Waux_Am.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Eau_Captage()
        {
            m_Calcul_Consommation_Pompes();
            m_Waux_Am = m_Wpompes_captage;
        }
        /// <summary>
        /// Continuous running charges full pump power whatever the load.
        /// </summary>
        private void Calcul_Consommation_Pompes_Marche_permanente()
        {
            m_Wpompes_captage = m_Ppompes_Cap;
        }
        /// <summary>
        /// Pumps stop only at a load of exactly 0. Any positive load charges full power.
        /// </summary>
        private void Calcul_Consommation_Pompes_Fonctionnement_Tout_Rien()
        {
            if (m_Tcharge == 0)
            {
                m_Wpompes_captage = 0;
            }
            else
            {
                m_Wpompes_captage = m_Ppompes_Cap;
            }
        }
        /// <summary>
        /// Variable speed has a floor of 0.3. Example: load 0.1 with 1000 W gives 300 W, and load
        /// 0.7 gives 700 W; load 0 gives 0.
        /// </summary>
        private void Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable()
        {
            if (m_Tcharge == 0)
            {
                m_Wpompes_captage = 0;
            }
            else
            {
                m_Wpompes_captage = m_Ppompes_Cap * Math.Max(m_Tcharge, 0.3);
            }
        }
        /// <summary>
        /// Ground sources bind no pumps here, so their auxiliary energy is 0.
        /// </summary>
        private void Calcul_Consommation_Auxi_Sol()
        {
            m_Waux_Am = 0;
        }
        /// <summary>
        /// Calls the on/off or variable-speed pump routine chosen from Idgestion_Pompe_Captage.
        /// </summary>
        private void Calcul_Consommation_Pompes_Demande_Energie()
        {
           m_Calcul_Consommation_Pompes_Fonctionnement_Vitesse_Variable_Ou_Tout_ou_Rien();
        }
        /// <summary>
        /// Capture pumps and intermediate pumps are both computed and then summed. Each delegate
        /// must be bound, which the exchanger branch of the constructor does.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Eau_Nappe_Avec_Echangeur()
        {
            m_Calcul_Consommation_Pompes();
            m_Calcul_Consommation_Pompes_Circuit_Intermediaire();
            m_Waux_Am = m_Wpompes_captage + m_Wpompes_inter;
        }
        private void Calcul_Consommation_Pompes_Circuit_Interm_Marche_permanente()
        {
            m_Wpompes_inter = m_Ppompes_Inter;
        }
        /// <summary>
        /// Reads Idgestion_Pompe_Captage directly rather than through a delegate. On/off gives full
        /// power and variable speed uses the 0.3 floor; a load of 0 gives 0 in both cases.
        /// </summary>
        private void Calcul_Consommation_Pompes_Circuit_Interm_Demande_Energie()
        {
            if (m_Tcharge == 0)
            {
                m_Wpompes_inter = 0;
            }
            else
            {
                if (m_Idgestion_Pompe_Captage == RT_Gestion_Pompe_Captage.Tout_Ou_Rien)
                {
                    m_Wpompes_inter = m_Ppompes_Inter;
                }
                else
                {
                    m_Wpompes_inter = m_Ppompes_Inter * Math.Max(m_Tcharge, 0.3);
                }
            }
        }
        /// <summary>
        /// Full intermediate pump power, with no load test.
        /// </summary>
        private void Calcul_Consommation_Pompes_Interm_Fonctionnement_Tout_Rien()
        {
            m_Wpompes_inter = m_Ppompes_Inter;
        }
        /// <summary>
        /// Intermediate pump power scaled by load with a floor of 0.3, with no zero-load test.
        /// </summary>
        private void Calcul_Consommation_Pompes_Interm_Fonctionnement_Vitesse_Variable()
        {
            m_Wpompes_inter = m_Ppompes_Inter * Math.Max(m_Tcharge, 0.3);
        }
        /// <summary>
        /// Tower pumps and fans both scale with load. Example: 500 W and 300 W at a load of 0.5
        /// give 400.
        /// </summary>
        private void Calcul_Consommation_Auxi_Amont_Eau_Tour_Refroidissement()
        {
            m_Wpompes_tour = m_Ppompes_Tour * m_Tcharge;
            m_Wvent_tour = m_Pvent_Tour * m_Tcharge;
            m_Waux_Am = m_Wpompes_tour + m_Wvent_tour;
        }


        /// <summary>
        /// Auxiliary pass in a fixed order. It resets the outputs, computes nominal ratios, derives
        /// the load factor, sums rejections and rejection shares, computes the auxiliary energy if
        /// any generator is active, and then splits that energy onto the generators. It leaves
        /// m_Tcharge and m_Phi_rejet_h_1_Gnr set for the temperature routines.
        /// </summary>
        public void Run_Conso_Aux(int aAut_gen_ch, int aAut_gen_fr, int aId_encl_e, List<IMoteur_Generateur> aGenerateur_en_froid)
        {
                
           m_Wpompes_captage = 0;
           m_Wvent_tour = 0;
           m_Wpompes_tour = 0;
           m_Waux_Am = 0;
             // Must come before the load average, which divides by the m_Pn_Gen_Tot rebuilt here.
             Calcul_Ratios_de_puissance_nominale(aAut_gen_ch, aAut_gen_fr);

            m_Tcharge = 0;
            double temp = 0;
            
            // The load is an average weighted by nominal power. The power comes from the first
            // matching interface, with no authorisation test, and a generator that is neither
            // heater nor cooler is cast to ECS.
            foreach (IMoteur_Generateur_Thermodynamique gen_pak in m_Generateurs_Thermodynamiques_connectes)
			{
				#region Paramètres fonctionnement générateurs connectés
				// The interaction object's own load is kept aside. If there are several, the last
				// one in the list wins.
				if (gen_pak is COMETH_Interaction_Source_Amont)
				{
					//Le taux de charge de l'interaction avec la source amont ne peut être négatif
					temp = gen_pak.Taux_Charge;
				}
				#endregion Paramètres fonctionnement générateurs connectés

				double Pns;
				if (gen_pak is IMoteur_Service_Chauffage)
				{
					Pns = (gen_pak as IMoteur_Service_Chauffage).Pn_Gen_Ch;
				}
				else if (gen_pak is IMoteur_Service_Refroidissement)
				{
					Pns = (gen_pak as IMoteur_Service_Refroidissement).Pn_Gen_Fr;
				}
				else
				{
					Pns = (gen_pak as IMoteur_Service_ECS).Pn_Gen_Ecs;
				}
				m_Tcharge += gen_pak.Taux_Charge * Pns;
			}
            // Example: 10 kW at 0.5 and 5 kW at 1.0 over a total of 15 give 0.667.
            m_Tcharge /= m_Pn_Gen_Tot;
            // The source load never falls below the interaction object's load.
            m_Tcharge = Math.Max(m_Tcharge, temp);
            double Pfrigorifique_somme_dem = 0;
            m_Phi_rejet_h_1_Gnr = 0;
            // The absolute sum feeds the shares, and the signed sum feeds the temperature sign.
            // Example: -3000 and +1000 give 4000 and -2000, so the next temperature run applies
            // the evaporator offset.
            foreach (IMoteur_Generateur_Thermodynamique gen_pak in m_Generateurs_Thermodynamiques_connectes)
            {
                if (((gen_pak is IMoteur_Service_Chauffage) && (aAut_gen_ch == (int)RT_Generateur_Autorise.oui)) ||
                    ((gen_pak is IMoteur_Service_Refroidissement) && (aAut_gen_fr == (int)RT_Generateur_Autorise.oui)) ||
                    ((gen_pak is IMoteur_Service_ECS) && (aId_encl_e == 1)) ||
                    gen_pak is COMETH_Interaction_Source_Amont)
                {
                    Pfrigorifique_somme_dem += Math.Abs(gen_pak.Phi_Rejet);

                    m_Phi_rejet_h_1_Gnr += gen_pak.Phi_Rejet;

                }
            }
            
            #region Repartition_Consommation_Auxiliaire_Aval
            // Active generators get |Phi_Rejet| over the sum, so -3000 and +1000 give 0.75 and
            // 0.25. Inactive generators get 0.
            foreach (IMoteur_Generateur_Thermodynamique gen_pak in m_Generateurs_Thermodynamiques_connectes) 
            {
                if (((gen_pak is IMoteur_Service_Chauffage) && (aAut_gen_ch == (int)RT_Generateur_Autorise.oui)) ||
                    ((gen_pak is IMoteur_Service_Refroidissement) && (aAut_gen_fr == (int)RT_Generateur_Autorise.oui)) ||
                    ((gen_pak is IMoteur_Service_ECS) && (aId_encl_e == 1)) ||
                    gen_pak is COMETH_Interaction_Source_Amont)
                {
                    m_Rat_Phi_rejet[gen_pak] = Math.Abs(gen_pak.Phi_Rejet) / Pfrigorifique_somme_dem;
                }
                else
                {
                    m_Rat_Phi_rejet[gen_pak]= 0;
                }
                
                
            }
            // If no generator qualifies, the auxiliary routine is skipped and m_Waux_Am stays 0.
            if (Declenche_Calcul_Auxiliaire_Amont(aAut_gen_ch, aAut_gen_fr, aId_encl_e))
            {
                m_Calcul_Consommation_Auxi_Amont_Eau_Air_Sol();
            }
            
            foreach (IMoteur_Generateur_Thermodynamique generateur in m_Generateurs_Thermodynamiques_connectes)
            {
                // Splits by rejection share when any rejection exists, and by nominal share
                // otherwise.
                if (Pfrigorifique_somme_dem != 0)
                {
                    generateur.Waux_Am = m_Waux_Am * m_Rat_Phi_rejet[generateur];
                }
                else
                {
                    generateur.Waux_Am = m_Waux_Am * m_Rat_Pn_gen[generateur];
                }

                // Interaction objects get their share in Waux_Am, but nothing is added to a
                // service table for them. The ECS mode is tested first; a generator that
                // implements both cooling and heating is charged to cooling.
                if (!(generateur is COMETH_Interaction_Source_Amont))
                {
                    if (generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                    {
                        (generateur as IMoteur_Service_ECS).Q_Cef_Ecs[E_Id_En_Gen.Ele] += generateur.Waux_Am;
                    }
                    else if (generateur is IMoteur_Service_Refroidissement)
                    {
                        (generateur as IMoteur_Service_Refroidissement).Q_Cef_Fr[E_Id_En_Gen.Ele] += generateur.Waux_Am ;
                    }
                    else if (generateur is IMoteur_Service_Chauffage)
                    {
                        (generateur as IMoteur_Service_Chauffage).Q_Cef_Ch[E_Id_En_Gen.Ele] += generateur.Waux_Am;
                    }
                }
            }

            #endregion Repartition_Consommation_Auxiliaire_Aval
        }

        /// <summary>
        /// Returns true at the first generator whose mode is allowed: heating or both with heating
        /// allowed, cooling or both with cooling allowed, ECS with the Emetteur setting, or any
        /// interaction object.
        /// </summary>
        private bool Declenche_Calcul_Auxiliaire_Amont(int aAut_gen_ch, int aAut_gen_fr, int aId_encl_e)
        {
            foreach (IMoteur_Generateur_Thermodynamique generateur in m_Generateurs_Thermodynamiques_connectes) 
            {
                if (((generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage || generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chaud_Froid) && aAut_gen_ch == (int)RT_Generateur_Autorise.oui) ||
                    ((generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Froid || generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chaud_Froid) && aAut_gen_fr == (int)RT_Generateur_Autorise.oui) ||
                    ((generateur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS) && aId_encl_e == (int)RT_Emetteurs_Ecs_ou_Dissolveur.Emetteur) || generateur is COMETH_Interaction_Source_Amont)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets both flows to 0 before the bound temperature routine runs, so only that routine's
        /// flow delegates can set them. It then gives every connected generator the same upstream
        /// temperature.
        /// </summary>
        public void Run_Temp_Amont()
        {
            m_Qm_nappe_reel = 0;
            m_Qm_inter_reel = 0;
            Calcul_Temperature_Amont_Eau_Air_Sol();

            foreach (IMoteur_Generateur_Thermodynamique gen_pac in m_Generateurs_Thermodynamiques_connectes)
            {
                gen_pac.Theta_amont = m_Theta_Amont_Gnr;
            }

        }

        #endregion

        /// <summary>
        /// Exposes the max-power delegate bound at the end of the constructor. Callers pass a
        /// sizing divisor, a ratio and a mode.
        /// </summary>
        public D_Calcul_Puissance_Fournie_Maximale Calcul_Puissance_Fournie_Maximale 
        { 
            get
            {
                return m_Calcul_Puissance_Fournie_Maximale;
            }
        }
        private double m_b;
        public double B2nd
        {
            get
            {
                return m_b;
            }
            set
            {
                m_b = value;
            }
        }
    }
}
