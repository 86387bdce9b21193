/*
 * Stores one group's simulation output: scalar characteristics, per-step series of temperatures,
 * heat flows, humidity, needs, consumptions and comfort indicators, and lists of child outputs for
 * local fans, lighting, windows, opaque walls, air grilles and air stirrers. The class computes
 * nothing; it allocates storage and exposes it through public properties. The constructor reads
 * the simulation length once from Cadenceur and sizes almost every series to it. It also fills the
 * two object-element arrays, so each step already holds an instance. The per-flow air-exchange
 * arrays stay null until SetAirEchangeDim sizes them, so that method must run before any of them
 * is written or read.
 */
using GARTARA_Data;
using System;
using System.Collections.Generic;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Sortie.Vecteur_ConsoElec;
using RE2020.Extensions;
using System.Runtime.InteropServices;
using COMETH.Data.Sortie.Emi.Data_Ventilateur_Local;
using COMETH.Data.Sortie.Ecl.Data_Eclairage;
using COMETH.Data.Sortie.Bat.Data_Baie;
using COMETH.Data.Sortie.Bat.Data_Paroi_Opaque;
using COMETH.Data.Sortie.Ven.Grille;
using COMETH.Data.Sortie.Bat.Data_Brasseur_Air;

namespace COMETH.Data.Sortie.Bat.Data_Groupe
{
    /// <summary>
    /// GuidAttribute from System.Runtime.InteropServices fixes the identifier returned by Type.GUID
    /// for this class. Changing the literal changes that identifier.
    /// </summary>
    [Guid("2D189F4E-3B77-464B-927B-42FCFD09ABD3")]
    public class COMETH_Data_Sortie_Groupe : COMETH_Data_Objet_Base
    {

        #region Liste des index des émetteurs ECS connectés dans le groupe 
        /// <summary>
        /// Indexes of the hot-water emitters connected to the group. The property initialiser makes
        /// it an empty list, so callers can Add without a null check. Nothing here rejects
        /// duplicate or negative indexes.
        /// </summary>
        public List<int> Liste_Index_Emetteur_ECS_connectes { get; set; }= new();
        #endregion

        #region Liste des index des échangeur EG connectés dans le groupe 
        /// <summary>
        /// Same pattern for connected EG exchangers: it starts empty, accepts any int including
        /// repeats, and the constructor does not touch it.
        /// </summary>
        public List<int> Liste_Index_Echangeur_EG_connectes { get; set; } = new();

        #endregion

        #region Constructeur 
        /// <summary>
        /// Allocates the per-step series before any result is written, so they can be indexed from
        /// step 0 without null checks. New elements start at 0 or false, and E_Saison elements
        /// start at the enum's zero value.
        /// </summary>
        public COMETH_Data_Sortie_Groupe()
        {
            // The simulation length is read only here. If Cadenceur.Duree_Simul changes after
            // construction, these arrays keep their old size. A step index at or beyond that size
            // throws IndexOutOfRangeException.
            int dureeSimul = Cadenceur.Duree_Simul.Valeur;
            // One consumption matrix per step. A new array of a reference type holds only null
            // entries, so the loop below creates the actual instances.
            this.O_Q_Cef = new COMETH_Matrice_Consommation[dureeSimul];
            this.O_Q_Cef = new COMETH_Matrice_Consommation[dureeSimul];
            // The loop is bounded by the array's own length. With a simulation length of 0, no
            // matrix is created and the array is simply empty.
            for (int i = 0; i < this.O_Q_Cef.Length; i++)
            {
                // Each step gets its own instance, so writing into step 5 never changes step 6.
                // Reusing one instance for every step would make all steps alias the same values.
                this.O_Q_Cef[i] = new COMETH_Matrice_Consommation();
            }

            // Electric consumption vector per step, built the same way as O_Q_Cef so every element
            // is a ready instance rather than null.
            this.O_Welec_Cons = new COMETH_Vecteur_ConsoElec[dureeSimul];
            for (int i = 0; i < this.O_Welec_Cons.Length; i++)
            {
                this.O_Welec_Cons[i] = new COMETH_Vecteur_ConsoElec();
            }

            // The numeric series from here on need no element loop. new double[n] yields n zeros,
            // which each step keeps until a result is stored.
            this.O_Q_Cef_aux_distribution_Primaire = new double[dureeSimul];
            // Cogeneration electricity per step. It reads 0 at every step where nothing has been
            // written.
            this.O_Eelec_Prod_Coge = new double[dureeSimul];
            this.O_Q_Cef_aux_distribution_Primaire = new double[dureeSimul];
            // The lighting, heating, cooling and hot-water need series all have the same length,
            // so one step index addresses them all together.
            this.O_W_Ecl_Horaire = new double[dureeSimul];
            this.O_B_Ch_Horaire = new double[dureeSimul];
            this.O_B_Fr_Horaire = new double[dureeSimul];
            this.O_B_Qw_bruts_Horaire = new double[dureeSimul];

            // Hot-water needs are kept at three levels, each in its own array of equal length:
            // raw, for all equivalent emitters, and for the equivalent emitter. No stage
            // overwrites another.
            this.O_B_Qw_Horaire = new double[dureeSimul];
            this.O_B_Qw_em_Horaire = new double[dureeSimul];
            // Natural illuminance varies by step. The three lighting ratios in the Eclairage
            // region are single scalars.
            this.O_Einat = new double[dureeSimul];
            this.O_Temp_op_moy = new double[dureeSimul];
            // The occupancy and lighting indicators are stored as double per step, not as bool, so
            // fractional values are representable.
            this.O_Ind_occ = new double[dureeSimul];
            this.O_Ind_Ecl = new double[dureeSimul];

            //Refroid. Ecometh
            this.O_Hg_es = new double[1416];
            // Group-level air-stirrer consumption per step. Per-stirrer outputs go in
            // Data_Sortie_Brasseur_Air_Collection, a separate list.
            this.O_Q_Cef_BA = new double[dureeSimul];

            //ventilateurs local 
            this.O_Dtheta_tot_BA = new double[dureeSimul];

            // Hot-water volume and distribution-auxiliary consumption per step, both
            // zero-initialised.
            this.O_V_uw = new double[dureeSimul];
            this.O_CeF_aux_ds = new double[dureeSimul];

            //post traitement 
            this.O_Psys = new double[dureeSimul];

            //Maj 
            this.O_Temp_air = new double[dureeSimul];
            // Mean and final values of air and operative temperature are separate arrays, so a
            // single step holds both the averaged and the end value.
            this.O_Temp_air_moy = new double[dureeSimul];
            this.O_Temp_op = new double[dureeSimul];

            //Resultat de la generation
            this.O_Auth_fr = new int[dureeSimul];
            // Heating and cooling authorisations are int per step and start at 0 for every step.
            this.O_Auth_ch = new int[dureeSimul];

            //Resultats meteo horaires
            this.O_Temp_ext = new double[dureeSimul];
            // Weather inputs are stored with the group outputs: outdoor temperature and corrected
            // wind speed, both per step.
            this.O_Vvent = new double[dureeSimul];

            //Relance
            this.O_Relance = new bool[dureeSimul];
            // Heating and cooling setpoints per step. Together with the O_Relance flags, they
            // record the control state at each step.
            this.O_Temp_Cons_Init_Ch = new double[dureeSimul];
            this.O_Temp_Cons_Init_Fr = new double[dureeSimul];

            //Temperature
            this.O_Temp_s = new double[dureeSimul];
            // The node temperatures (surface, mass, sequential mass, annual mass, mean radiant)
            // each have one value per step. Separate "moy" arrays hold the averaged counterparts.
            this.O_Temp_m = new double[dureeSimul];
            this.O_Temp_ms = new double[dureeSimul];
            this.O_Temp_ma = new double[dureeSimul];
            this.O_Temp_rm = new double[dureeSimul];
            this.O_Temp_s_moy = new double[dureeSimul];
            this.O_Temp_m_moy = new double[dureeSimul];
            this.O_Temp_rm_moy = new double[dureeSimul];
            // Equivalent temperatures for incoming air, windows and opaque components, one value
            // per step each.
            this.O_Temp_eieq = new double[dureeSimul];
            this.O_Temp_es = new double[dureeSimul];
            this.O_Temp_em = new double[dureeSimul];

            // O_U1 to O_U3 and the H coefficient arrays hold one value per step. A coefficient
            // that stays constant in time is still stored once for every step.
            this.O_U1 = new double[dureeSimul];
            this.O_U2 = new double[dureeSimul];
            this.O_U3 = new double[dureeSimul];
            this.O_Hgei = new double[dureeSimul];
            this.O_Hges = new double[dureeSimul];
            this.O_Hgis = new double[dureeSimul];
            this.O_Hgms = new double[dureeSimul];
            this.O_Hgem = new double[dureeSimul];
            // Incoming-air mass flow, enthalpy and humidity stored as single equivalent values per
            // step. The per-flow detail sits in the jagged Souffle arrays sized by
            // SetAirEchangeDim.
            this.O_Meq = new double[dureeSimul];
            this.O_Heq = new double[dureeSimul];
            this.O_Weq = new double[dureeSimul];
            this.O_Wmoy = new double[dureeSimul];
            // Latent energy from cooling coils and relative humidity per step, both zero until
            // written.
            this.O_Q_sys_lat = new double[dureeSimul];
            this.O_HR = new double[dureeSimul];
            // Heat flows to the surface, air and mass nodes, followed by window and opaque-wall
            // flows. All are plain per-step arrays starting at zero.
            this.O_Phi_s = new double[dureeSimul];
            this.O_Phi_i = new double[dureeSimul];
            this.O_Phi_m = new double[dureeSimul];
            this.O_Fs1 = new double[dureeSimul];
            this.O_Fs2 = new double[dureeSimul];
            this.O_Phi_sh = new double[dureeSimul];
            this.O_Phi_ms = new double[dureeSimul];
            this.O_Phi_ma = new double[dureeSimul];
            this.O_Fs3 = new double[dureeSimul];
            // Sky radiation and the solar and sky contributions through thermal bridges and opaque
            // walls are split into separate arrays. Each contribution can therefore be read per
            // step on its own.
            this.O_Ftvc = new double[dureeSimul];
            this.O_Fsh_s_pt = new double[dureeSimul];
            this.O_Fsh_vc_pt = new double[dureeSimul];
            this.O_Fsh_s_po = new double[dureeSimul];
            this.O_Fsh_vc_po = new double[dureeSimul];
            // Internal gains are stored as radiative and convective totals and, separately, split
            // by occupants and processes. The arrays are independent, so nothing here keeps the
            // parts summing to the totals.
            this.O_Phiint_rad = new double[dureeSimul];
            this.O_Phiint_conv = new double[dureeSimul];
            this.O_Phiint_rad_Occ = new double[dureeSimul];
            this.O_Phiint_conv_Occ = new double[dureeSimul];
            this.O_Phiint_rad_Proc = new double[dureeSimul];
            this.O_Phiint_conv_Proc = new double[dureeSimul];
            this.O_Omegaint_Occ = new double[dureeSimul];
            this.O_Omegaint_Proc = new double[dureeSimul];
            // Recoverable flows from artificial lighting and from systems, each split into
            // convective and radiative series.
            this.O_Fecl_conv = new double[dureeSimul];
            this.O_Fecl_rad = new double[dureeSimul];
            this.O_Pertes_Recup_Rad = new double[dureeSimul];
            this.O_Pertes_Recup_Conv = new double[dureeSimul];
            // Each step reads as the enum's zero value until a season is written for it.
            this.O_Saison = new E_Saison[dureeSimul];

            // The setter of O_Qv_surv is private, so only this class can replace the array. Other
            // code can still write its elements.
            this.O_Qv_surv = new double[dureeSimul];

            // Five jagged arrays with an outer length of 6, each inner array holding one value per
            // step. Access them as O_Theta_x[k][step] with k from 0 to 5.
            this.O_Theta_m = new double[6][];
            this.O_Theta_s = new double[6][];
            this.O_Theta_i = new double[6][];
            this.O_Theta_rm = new double[6][];
            this.O_Theta_op = new double[6][];

            // The bound comes from O_Theta_m but the loop fills all five arrays. This works only
            // because all five outer arrays were just created with the same length of 6.
            for (int ii = 0; ii < O_Theta_m.Length; ii++)
            {
                this.O_Theta_m[ii] = new double[dureeSimul];
                this.O_Theta_s[ii] = new double[dureeSimul];
                this.O_Theta_i[ii] = new double[dureeSimul];
                this.O_Theta_rm[ii] = new double[dureeSimul];
                this.O_Theta_op[ii] = new double[dureeSimul];
            }

            // Rolling daily mean outdoor temperature, stored per step rather than per day.
            this.O_Theta_rm_J = new double[dureeSimul];

            // Adaptive-comfort flag as an int per step, 0 until set.
            this.O_Is_Conf_Adapt = new int[dureeSimul];

            // Child-output lists start empty, so callers can append directly. Each list is
            // replaced only if a caller assigns the property.
            this.Data_Sortie_Ventilateur_Local_Collection = new List<COMETH_Data_Sortie_Ventilateur_Local>();

            // Both mass-temperature series have private setters, so only this constructor creates
            // these arrays. Their elements stay writable from outside.
            O_Temp_mq_24h = new double[dureeSimul];
            O_Temp_mq_Nbj_seq = new double[dureeSimul];

            // Comfort limit, corrected comfort limit and the gap to the cooling setpoint, one
            // value per step each.
            this.Theta_op_conf_ch = new double[dureeSimul];
            this.Theta_op_conf_ch_corr = new double[dureeSimul];
            this.DTheta_op_conf_adapt = new double[dureeSimul];
            // PPD and degree-hours are per step. The scalar hour counts and O_DTI are value types,
            // so they start at 0 without allocation.
            this.Ppd = new double[dureeSimul];
            this.NbDegresHeures = new double[dureeSimul];
            this.DiesHoraire = new double[dureeSimul];

            // Lighting, window, opaque-wall, grille and air-stirrer outputs each start as an empty
            // list.
            Data_Sortie_Eclairage_Collection = new List<COMETH_Data_Sortie_Eclairage>();
            Data_Sortie_Baie_Collection = new List<COMETH_Data_Sortie_Baie>();
            Data_Sortie_Paroi_Opaque_Collection = new List<COMETH_Data_Sortie_Paroi_Opaque>();
            Data_Sortie_Grille_Collection = new List<COMETH_Data_Sortie_Grille>();
            Data_Sortie_Brasseur_Air_Collection = new List<COMETH_Data_Sortie_Brasseur_Air>();
        }
        #endregion

        #region Caractéristiques 

        #region Ensemble des parois déperditives du groupe excepté le plancher bas
        /// <summary>
        /// Scalar geometry results in m2. As doubles they read 0 until assigned.
        /// </summary>
        [GARTARA_Data_Property(Title = "Ensemble des parois déperditives du groupe excepté le plancher bas", Unit = "m2")]
        public double O_AT_Perm { get; set; }
        #endregion

        #region Surface de baies verticales d’un groupe orientées Nord
        [GARTARA_Data_Property(Title = "Surface de baies verticales d’un groupe orientées Nord", Unit = "m2")]
        public double O_Surf_baies_verti_nord { get; set; }
        #endregion

        #region Surface de baies verticales d’un groupe orientées Sud
        [GARTARA_Data_Property(Title = "Surface de baies verticales d’un groupe orientées Sud", Unit = "m2")]
        public double O_Surf_baies_verti_sud { get; set; }
        #endregion

        #region Surface de baies verticales d’un groupe orientées Est
        [GARTARA_Data_Property(Title = "Surface de baies verticales d’un groupe orientées Est", Unit = "m2")]
        public double O_Surf_baies_verti_est { get; set; }
        #endregion

        #region Surface de baies verticales d’un groupe orientées Ouest
        [GARTARA_Data_Property(Title = "Surface de baies verticales d’un groupe orientées Ouest", Unit = "m2")]
        public double O_Surf_baies_verti_ouest { get; set; }
        #endregion

        #region Surface de baies horizontales
        [GARTARA_Data_Property(Title = "Surface de baies horizontales", Unit = "m2")]
        public double O_Surf_baies_horiz { get; set; }
        #endregion

        #region Température de l'air extérieur
        /// <summary>
        /// Every double[] property has a public setter, so assigning a new array replaces the one
        /// sized in the constructor. If the new array has a different length, a step index valid
        /// for the other series may throw on this one.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de l'air extérieur", Unit = "°C")]
        public double[] O_Temp_ext { get; set; }
        #endregion

        #region Vitesse de vent corrigée
        [GARTARA_Data_Property(Title = "Vitesse de vent corrigée", Unit = "m/s")]
        public double[] O_Vvent { get; set; }
        #endregion

        #region Autorisation effective de refroidissement, issue de la génération
        /// <summary>
        /// Cooling authorisation per step as an int. Its value comes from whatever code writes it;
        /// the constructor leaves every step at 0.
        /// </summary>
        [GARTARA_Data_Property(Title = "Autorisation effective de refroidissement, issue de la génération", Unit = "-")]
        public int[] O_Auth_fr { get; set; }
        #endregion

        #region Autorisation effective de chauffage, issue de la génération
        [GARTARA_Data_Property(Title = "Autorisation effective de chauffage, issue de la génération", Unit = "-")]
        public int[] O_Auth_ch { get; set; }
        #endregion

        #region Saison propre du groupe (0: froid, 1: misaison, 2: chaud, 3: ch+fr)
        [GARTARA_Data_Property(Title = "Saison propre du groupe (0: froid, 1: misaison, 2: chaud, 3: ch+fr)", Unit = "-")]
        public E_Saison[] O_Saison { get; set; }
        #endregion

        #region Température de consigne de chauffage
        [GARTARA_Data_Property(Title = "Température de consigne de chauffage", Unit = "°C")]
        public double[] O_Temp_Cons_Init_Ch { get; set; }
        #endregion

        #region Température de consigne de refroidissement
        [GARTARA_Data_Property(Title = "Température de consigne de refroidissement", Unit = "°C")]
        public double[] O_Temp_Cons_Init_Fr { get; set; }
        #endregion

        #region Indicateur de période de relance du groupe
        /// <summary>
        /// Boolean is the System name of bool. Elements start false, so a step reads as outside a
        /// restart period until set.
        /// </summary>
        [GARTARA_Data_Property(Title = "Indicateur de période de relance du groupe", Unit = "-")]
        public Boolean[] O_Relance { get; set; }
        #endregion

        #region Indicateur d'occupation
        /// <summary>
        /// Occupancy indicator per step. It is a double, and no range check is applied on write.
        /// </summary>
        [GARTARA_Data_Property(Title = "Indicateur d'occupation", Unit = "-")]
        public double[] O_Ind_occ { get; set; }
        #endregion

        #region Indicateur d'éclairage de la zone
        [GARTARA_Data_Property(Title = "Indicateur d'éclairage de la zone", Unit = "-")]
        public double[] O_Ind_Ecl { get; set; }
        #endregion

        #region volume eau mitigée horaire incluant la correction et la clé de repartition
        /// <summary>
        /// Mixed-water volume per step, including the correction and the split key named in its
        /// title.
        /// </summary>
        [GARTARA_Data_Property(Title = "volume eau mitigée horaire incluant la correction et la clé de repartition", Unit = "Wh")]
        public double[] O_V_uw { get; set; }
        #endregion

        #region Besoin total de chaud et de froid
        [GARTARA_Data_Property(Title = "Besoin total de chaud et de froid", Unit = "Wh")]
        public double[] O_Psys { get; set; }
        #endregion

        #region Energie latente fournie par les batteries froides
        [GARTARA_Data_Property(Title = "Energie latente fournie par les batteries froides", Unit = "Wh")]
        public double[] O_Q_sys_lat { get; set; }
        #endregion

        #region Température moyenne operative  du groupe
        [GARTARA_Data_Property(Title = "Température moyenne operative  du groupe", Unit = "°C")]
        public double[] O_Temp_op_moy { get; set; }
        #endregion

        #region Température moyenne de l'air du groupe
        /// <summary>
        /// Mean air temperature is allocated alongside the final air temperature, and the two are
        /// written independently.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température moyenne de l\'air du groupe", Unit = "°C")]
        public double[] O_Temp_air_moy { get; set; }
        #endregion

        #region Température moyenne operative du groupe
        [GARTARA_Data_Property(Title = "Température moyenne operative du groupe", Unit = "°C")]
        public double[] O_Temp_s_moy { get; set; }
        #endregion

        #region Température moyenne de masse du groupe
        [GARTARA_Data_Property(Title = "Température moyenne de masse du groupe", Unit = "°C")]
        public double[] O_Temp_m_moy { get; set; }
        #endregion

        #region Température moyenne radiante moyennte du groupe
        [GARTARA_Data_Property(Title = "Température moyenne radiante moyennte du groupe", Unit = "°C")]
        public double[] O_Temp_rm_moy { get; set; }
        #endregion

        #region Température finale operative  du groupe
        /// <summary>
        /// Final operative temperature per step. It sits beside the mean operative series, and
        /// neither is derived from the other here.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température finale operative  du groupe", Unit = "°C")]
        public double[] O_Temp_op { get; set; }
        #endregion

        #region Température finale de l'air du groupe
        [GARTARA_Data_Property(Title = "Température finale de l\'air du groupe", Unit = "°C")]
        public double[] O_Temp_air { get; set; }
        #endregion

        #region Température finale operative du groupe
        [GARTARA_Data_Property(Title = "Température finale operative du groupe", Unit = "°C")]
        public double[] O_Temp_s { get; set; }
        #endregion

        #region Température finale de masse du groupe
        [GARTARA_Data_Property(Title = "Température finale de masse du groupe", Unit = "°C")]
        public double[] O_Temp_m { get; set; }
        #endregion

        #region Température finale radiante moyennte du groupe
        [GARTARA_Data_Property(Title = "Température finale radiante moyennte du groupe", Unit = "°C")]
        public double[] O_Temp_rm { get; set; }
        #endregion

        #region Température finale de masse du groupe dans le sens de l'inertie séquentielle
        [GARTARA_Data_Property(Title = "Température finale de masse du groupe dans le sens de l'inertie séquentielle", Unit = "°C")]
        public double[] O_Temp_ms { get; set; }
        #endregion

        #region Température finale de masse du groupe dans le sens de l'inertie annuelle
        [GARTARA_Data_Property(Title = "Température finale de masse du groupe dans le sens de l'inertie annuelle", Unit = "°C")]
        public double[] O_Temp_ma { get; set; }
        #endregion

        #region Humidité moyenne de l'air au niveau du groupe
        [GARTARA_Data_Property(Title = "Humidité moyenne de l'air au niveau du groupe", Unit = "g/m3")]
        public double[] O_Wmoy { get; set; }
        #endregion

        #region Humidité relative du groupe au pas de temps h
        /// <summary>
        /// Relative humidity per step, dimensionless. The class applies no bounds on what is
        /// stored.
        /// </summary>
        [GARTARA_Data_Property(Title = "Humidité relative du groupe au pas de temps h", Unit = "-")]
        public double[] O_HR { get; set; }
        #endregion

        #region Température équivalente de l’air entrant dans le groupe en provenance de l’extérieur et d’autres groupes
        [GARTARA_Data_Property(Title = "Température équivalente de l’air entrant dans le groupe en provenance de l’extérieur et d’autres groupes", Unit = "°C")]
        public double[] O_Temp_eieq { get; set; }
        #endregion

        #region Facteur de transmission thermique dû renouvellement d’air
        [GARTARA_Data_Property(Title = "Facteur de transmission thermique dû renouvellement d’air", Unit = "-")]
        public double[] O_Hgei { get; set; }
        #endregion

        #region Température extérieure équivalente des baies
        [GARTARA_Data_Property(Title = "Température extérieure équivalente des baies", Unit = "°C")]
        public double[] O_Temp_es { get; set; }
        #endregion

        #region Facteur de transmission thermique global pour les baies entre les environnements intérieurs et extérieurs
        [GARTARA_Data_Property(Title = "Facteur de transmission thermique global pour les baies entre les environnements intérieurs et extérieurs", Unit = "-")]
        public double[] O_Hges { get; set; }
        #endregion

        #region Facteur de transmission thermique global pour les baies entre les environnements intérieurs et extérieurs
        /// <summary>
        /// This property has no GARTARA_Data_Property attribute, so it carries no title or unit
        /// metadata. The constructor gives it a fixed length of 1416 that does not follow the
        /// simulation length, so valid indexes are 0 to 1415.
        /// </summary>
        public double[] O_Hg_es { get; set; }
        #endregion

        #region Température extérieure équivalente des composants opaques
        [GARTARA_Data_Property(Title = "Température extérieure équivalente des composants opaques", Unit = "°C")]
        public double[] O_Temp_em { get; set; }
        #endregion

        #region 
        /// <summary>
        /// O_Hgem, O_Hgis and O_Hgms are per-step arrays declared in W. They are allocated in the
        /// constructor together with O_Hgei and O_Hges.
        /// </summary>
        [GARTARA_Data_Property(Title = "", Unit = "W")]
        public double[] O_Hgem { get; set; }
        #endregion

        #region 
        [GARTARA_Data_Property(Title = "", Unit = "W")]
        public double[] O_Hgis { get; set; }
        #endregion

        #region 
        [GARTARA_Data_Property(Title = "", Unit = "W")]
        public double[] O_Hgms { get; set; }
        #endregion

        #region Coefficient de transfert1
        /// <summary>
        /// O_U1 to O_U3 are declared dimensionless, one value per step.
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de transfert1", Unit = "-")]
        public double[] O_U1 { get; set; }
        #endregion

        #region Coefficient de transfert2
        [GARTARA_Data_Property(Title = "Coefficient de transfert2", Unit = "-")]
        public double[] O_U2 { get; set; }
        #endregion

        #region Coefficient de transfert3
        [GARTARA_Data_Property(Title = "Coefficient de transfert3", Unit = "-")]
        public double[] O_U3 { get; set; }
        #endregion

        #region Flux de chaleur radiatif au noeud s dû aux sources internes
        /// <summary>
        /// Radiative flow to the surface node per step. The air and mass node flows, O_Phi_i and
        /// O_Phi_m, follow with the same layout.
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux de chaleur radiatif au noeud s dû aux sources internes", Unit = "W")]
        public double[] O_Phi_s { get; set; }
        #endregion

        #region Flux de chaleur convectif au noeud d'air dû aux sources internes et aux apports de chaleur convectifs dus à la lame d'air intérieure ventilée du vitrage
        [GARTARA_Data_Property(Title = "Flux de chaleur convectif au noeud d'air dû aux sources internes et aux apports de chaleur convectifs dus à la lame d'air intérieure ventilée du vitrage", Unit = "W")]
        public double[] O_Phi_i { get; set; }
        #endregion

        #region Flux de chaleur radiatif au noeud Em dû aux sources internes
        [GARTARA_Data_Property(Title = "Flux de chaleur radiatif au noeud Em dû aux sources internes", Unit = "W")]
        public double[] O_Phi_m { get; set; }
        #endregion

        #region Flux de chaleur transmis par les baies vitrées au groupe sous forme de rayonnement de courte longueur d’onde
        [GARTARA_Data_Property(Title = "Flux de chaleur transmis par les baies vitrées au groupe sous forme de rayonnement de courte longueur d’onde", Unit = "W")]
        public double[] O_Fs1 { get; set; }
        #endregion

        #region Flux de chaleur total transmis par les baies au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif
        [GARTARA_Data_Property(Title = "Flux de chaleur total transmis par les baies au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif", Unit = "Wh/m3")]
        public double[] O_Fs2 { get; set; }
        #endregion

        #region Flux de chaleur transmis par les parois opaques au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif
        [GARTARA_Data_Property(Title = "Flux de chaleur transmis par les parois opaques au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif", Unit = "W")]
        public double[] O_Fs3 { get; set; }
        #endregion

        #region Flux de chaleur transmis par les parois opaques au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif
        [GARTARA_Data_Property(Title = "Flux de chaleur transmis par les parois opaques au groupe sous forme de rayonnement de grande longueur d’onde et d’échange convectif", Unit = "W")]
        public double[] O_Phi_sh { get; set; }
        #endregion

        #region Flux de chaleur absorbé par la capacité thérmique Cms
        /// <summary>
        /// Flow absorbed by the capacity Cms per step. O_Phi_ma holds the corresponding series for
        /// Cma.
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux de chaleur absorbé par la capacité thérmique Cms", Unit = "W")]
        public double[] O_Phi_ms { get; set; }
        #endregion

        #region Flux de chaleur absorbé par la capacité thérmique Cma
        [GARTARA_Data_Property(Title = "Flux de chaleur absorbé par la capacité thérmique Cma", Unit = "W")]
        public double[] O_Phi_ma { get; set; }
        #endregion

        #region Flux total  transmis dû au rayonnement froid vers la voute céleste
        /// <summary>
        /// Sky-radiation total per step. The thermal-bridge and opaque-wall parts are stored
        /// separately in the following four arrays.
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux total  transmis dû au rayonnement froid vers la voute céleste", Unit = "W")]
        public double[] O_Ftvc { get; set; }
        #endregion

        #region Flux de chaleur dû au rayonnement solaire absorbé transmis au groupe à travers le pont thermique
        [GARTARA_Data_Property(Title = "Flux de chaleur dû au rayonnement solaire absorbé transmis au groupe à travers le pont thermique", Unit = "W")]
        public double[] O_Fsh_s_pt { get; set; }
        #endregion

        #region Flux de chaleur dû au rayonnement froid de la voûte céleste transmis au groupe à travers le pont thermique

        [GARTARA_Data_Property(Title = "Flux de chaleur dû au rayonnement froid de la voûte céleste transmis au groupe à travers le pont thermique", Unit = "W")]
        public double[] O_Fsh_vc_pt { get; set; }
        #endregion

        #region Flux de chaleur dû au rayonnement solaire absorbé transmis au groupe à travers les parois opaques
        [GARTARA_Data_Property(Title = "Flux de chaleur dû au rayonnement solaire absorbé transmis au groupe à travers les parois opaques", Unit = "W")]
        public double[] O_Fsh_s_po { get; set; }
        #endregion

        #region Flux de chaleur dû au rayonnement froid de la voûte céleste transmis au groupe à travers les parois opaques
        [GARTARA_Data_Property(Title = "Flux de chaleur dû au rayonnement froid de la voûte céleste transmis au groupe à travers les parois opaques", Unit = "W")]
        public double[] O_Fsh_vc_po { get; set; }
        #endregion

        #region Flux des apports internes radiatif
        /// <summary>
        /// Total radiative internal gains per step. The occupant and process split is held in
        /// separate arrays, not computed from this one.
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux des apports internes radiatif", Unit = "W")]
        public double[] O_Phiint_rad { get; set; }
        #endregion

        #region Flux des apports internes convectif
        [GARTARA_Data_Property(Title = "Flux des apports internes convectif", Unit = "W")]
        public double[] O_Phiint_conv { get; set; }
        #endregion

        #region Flux des apports internes radiatif des occupants
        [GARTARA_Data_Property(Title = "Flux des apports internes radiatif des occupants", Unit = "W")]
        public double[] O_Phiint_rad_Occ { get; set; }
        #endregion

        #region Flux des apports internes convectif des occupants
        [GARTARA_Data_Property(Title = "Flux des apports internes convectif des occupants", Unit = "W")]
        public double[] O_Phiint_conv_Occ { get; set; }
        #endregion

        #region Flux des apports internes radiatif des Process
        [GARTARA_Data_Property(Title = "Flux des apports internes radiatif des Process", Unit = "W")]
        public double[] O_Phiint_rad_Proc { get; set; }
        #endregion

        #region Flux des apports internes convectif des Process
        [GARTARA_Data_Property(Title = "Flux des apports internes convectif des Process", Unit = "W")]
        public double[] O_Phiint_conv_Proc { get; set; }
        #endregion

        #region Flux radiatif récupérable de l’éclairage artificiel
        /// <summary>
        /// Recoverable lighting flows are declared in Wh, like the recoverable system losses that
        /// follow.
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux radiatif récupérable de l’éclairage artificiel", Unit = "Wh")]
        public double[] O_Fecl_rad { get; set; }
        #endregion

        #region Flux convectif récupérable de l’éclairage artificiel
        [GARTARA_Data_Property(Title = "Flux convectif récupérable de l’éclairage artificiel", Unit = "Wh")]
        public double[] O_Fecl_conv { get; set; }
        #endregion

        #region Flux radiatif récupérable des systèmes chauffage, refroidissement, ECS et brasseurs d'air
        [GARTARA_Data_Property(Title = "Flux radiatif récupérable des systèmes chauffage, refroidissement, ECS et brasseurs d'air", Unit = "Wh")]
        public double[] O_Pertes_Recup_Rad { get; set; }
        #endregion

        #region Flux convectif récupérable des systèmes chauffage, refroidissement, ECS et brasseurs d'air
        [GARTARA_Data_Property(Title = "Flux convectif récupérable des systèmes chauffage, refroidissement, ECS et brasseurs d'air", Unit = "Wh")]
        public double[] O_Pertes_Recup_Conv { get; set; }
        #endregion


        #region Apports internes en humidité des process
        /// <summary>
        /// Moisture gains from processes and occupants, one value per step each.
        /// </summary>
        [GARTARA_Data_Property(Title = "Apports internes en humidité des process", Unit = "kg/kgas")]
        public double[] O_Omegaint_Proc { get; set; }
        #endregion

        #region Apports internes en humidité des occupants
        [GARTARA_Data_Property(Title = "Apports internes en humidité des occupants", Unit = "kg/s")]
        public double[] O_Omegaint_Occ { get; set; }
        #endregion

        #region Température de masse sur 24h 
        /// <summary>
        /// Température de masse sur 24h 
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de masse sur 24h", Unit = "°C")]
        public double[] O_Temp_mq_24h { get; private set; }
        #endregion

        #region Température de masse sur la durée d'une séquence
        /// <summary>
        /// Température de masse sur la durée d'une séquence
        /// </summary>
        [GARTARA_Data_Property(Title = "Température de masse sur la durée d'une séquence", Unit = "°C")]
        public double[] O_Temp_mq_Nbj_seq { get; private set; }
        #endregion

        #region Température extérieure moyenne journalière glissante valable au jour j
        /// <summary>
        /// Rolling daily mean outdoor temperature, allocated per step in the constructor.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température extérieure moyenne journalière glissante valable au jour j", Unit = "°C")]
        public double[] O_Theta_rm_J { get; set; }
        #endregion

        #region Is Confort Adaptatif
        /// <summary>
        /// Stored as int rather than bool, so the type does not restrict values to 0 and 1.
        /// </summary>
        [GARTARA_Data_Property(Title = "Is Confort Adaptatif")]
        public int[] O_Is_Conf_Adapt { get; set; }
        #endregion

        #region Impact sur la température opérative dû aux brasseurs d’air.
        /// <summary>
        /// Impact sur la température opérative dû aux brasseurs d’air.
        /// </summary>
        [GARTARA_Data_Property(Title = "Impact sur la température opérative dû aux brasseurs d’air.", Unit = "°C")]
        public double[] O_Dtheta_tot_BA { get; set; }
        #endregion

        #region Débit massique total entrant dans le groupe 
        /// <summary>
        /// Mass flow, enthalpy and humidity of the mixed incoming air, one value per step
        /// summarising all incoming flows.
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit massique total entrant dans le groupe", Unit = "kg/s")]
        public double[] O_Meq { get; set; }
        #endregion

        #region Enthalpie spécifique équivalente de l’air entrant dans le groupe
        [GARTARA_Data_Property(Title = "Enthalpie spécifique équivalente de l’air entrant dans le groupe", Unit = "Wh/kg")]
        public double[] O_Heq { get; set; }
        #endregion

        #region Humidité équivalente de l'air entrant dans le groupe
        [GARTARA_Data_Property(Title = "Humidité équivalente de l'air entrant dans le groupe", Unit = "kg/kg")]
        public double[] O_Weq { get; set; }
        #endregion

        #region Débit volumique de surventilation par ouverture des baies
        /// <summary>
        /// The private setter means the constructor alone creates this array. Callers only write
        /// its elements.
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit volumique de surventilation par ouverture des baies", Unit = "m3/h")]
        public double[] O_Qv_surv { get; private set; }
        #endregion

        #region Nombre des débits d'air entrant dans le groupe (ventilation, entrée d'air, perméabilité extérieure, perméabilité entre groupes)
        /// <summary>
        /// O_Nbre_Souffle, O_Qtraversant and every Souffle and Repris array are not created in the
        /// constructor. They stay null until SetAirEchangeDim runs, and reading them earlier throws
        /// NullReferenceException.
        /// </summary>
        [GARTARA_Data_Property(Title = "Nombre des débits d'air entrant dans le groupe (ventilation, entrée d'air, perméabilité extérieure, perméabilité entre groupes)", Unit = "-")]
        public int[] O_Nbre_Souffle { get; set; }
        #endregion

        #region Origine débit d'air massique entrant j
        /// <summary>
        /// Indexed as [j][step]: j is the incoming-flow slot, below the capacity given to
        /// SetAirEchangeDim, and step runs to the length given there. String elements start null.
        /// </summary>
        [GARTARA_Data_Property(Title = "Origine débit d'air massique entrant j")]
        public string[][] O_Type_aj_Souffe { get; set; }
        #endregion

        #region Débit d'air massique j entrant dans le groupe
        /// <summary>
        /// Same [j][step] layout as the origin array, with values starting at 0.
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit d'air massique j entrant dans le groupe", Unit = "kg/s")]
        public double[][] O_Qmaj_Souffle { get; set; }
        #endregion

        #region Température d'air associée au débit j entrant dans le groupe
        //Attention, la température peut être 0, il est alors impossible de différencier 
        //une valeur 0°C correspondant à un état par défaut non défini d'une véritable valeur de 0°C
        [GARTARA_Data_Property(Title = "Température d'air associée au débit j entrant dans le groupe", Unit = "°C")]
        public double[][] O_Taj_Souffle { get; set; }
        #endregion

        #region Humidité spécifique associée au débit j entrant dans le groupe
        /// <summary>
        /// Specific humidity per incoming flow and step, allocated row by row in SetAirEchangeDim.
        /// </summary>
        [GARTARA_Data_Property(Title = "Humidité spécifique associée au débit j entrant dans le groupe", Unit = "kg/kg")]
        public double[][] O_Wj_Souffle { get; set; }
        #endregion

        #region Nombre des débits d'air sortant du groupe (ventilation, entrée d'air, perméabilité extérieure, perméabilité entre groupes)
        /// <summary>
        /// Outgoing-flow count per step, sized by the dureeSimu argument of SetAirEchangeDim.
        /// </summary>
        [GARTARA_Data_Property(Title = "Nombre des débits d'air sortant du groupe (ventilation, entrée d'air, perméabilité extérieure, perméabilité entre groupes)", Unit = "-")]
        public int[] O_Nbre_Repris { get; set; }
        #endregion

        #region Origine débit d'air massique sortant j
        /// <summary>
        /// Outgoing counterpart of O_Type_aj_Souffe, laid out as [j][step] with j below the
        /// outgoing capacity.
        /// </summary>
        [GARTARA_Data_Property(Title = "Origine débit d'air massique sortant j")]
        public string[][] O_Type_aj_Repris { get; set; }
        #endregion

        #region Débit d'air massique j sortant du groupe
        [GARTARA_Data_Property(Title = "Débit d'air massique j sortant du groupe", Unit = "kg/s")]
        public double[][] O_Qmaj_Repris { get; set; }
        #endregion

        #region 
        /// <summary>
        /// The outgoing temperature and humidity arrays carry no attribute metadata. They share the
        /// [j][step] layout and allocation of the other Repris arrays.
        /// </summary>
        public double[][] O_Taj_Repris { get; set; }
        #endregion

        #region
        public double[][] O_Wj_Repris { get; set; }
        #endregion

        #region Débit massique d'air traversant du groupe
        /// <summary>
        /// Through-flow mass flow per step, allocated by SetAirEchangeDim rather than the
        /// constructor.
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit massique d'air traversant du groupe", Unit = "kg/s")]
        public double[] O_Qtraversant { get; set; }
        #endregion

        #region
        /// <summary>
        /// Laid out as [k][step] with k from 0 to 5, all five allocated together in the
        /// constructor. None carries attribute metadata.
        /// </summary>
        public double[][] O_Theta_m { get; set; }
        public double[][] O_Theta_s { get; set; }
        public double[][] O_Theta_i { get; set; }
        public double[][] O_Theta_rm { get; set; }
        public double[][] O_Theta_op { get; set; }
        #endregion

        #region Besoins Horaire en chaud du groupe
        /// <summary>
        /// Heating need per step in Wh. The cooling need series follows with the same length.
        /// </summary>
        [GARTARA_Data_Property(Title = "Besoins Horaire en chaud du groupe", Unit = "Wh")]
        public double[] O_B_Ch_Horaire { get; set; }
        #endregion

        #region Besoins Horaire en froid du groupe
        [GARTARA_Data_Property(Title = "Besoins Horaire en froid du groupe", Unit = "Wh")]
        public double[] O_B_Fr_Horaire { get; set; }
        #endregion

        #region Besoins horaires intermédiaires bruts d'ECS du groupe
        [GARTARA_Data_Property(Title = "Besoins horaires intermédiaires bruts d'ECS du groupe", Unit = "Wh/K")]
        public double[] O_B_Qw_bruts_Horaire { get; set; }
        #endregion

        #region Besoins horaires d'ECS de tous les émetteurs ECS équivalents du groupe
        [GARTARA_Data_Property(Title = "Besoins horaires d'ECS de tous les émetteurs ECS équivalents du groupe", Unit = "Wh/K")]
        public double[] O_B_Qw_Horaire { get; set; }
        #endregion

        #region Besoins horaires d'ECS de l'émetteur équivalent
        /// <summary>
        /// Need for the equivalent emitter, stored separately from the all-emitter series.
        /// </summary>
        [GARTARA_Data_Property(Title = "Besoins horaires d'ECS de l'émetteur équivalent", Unit = "Wh/K")]
        public double[] O_B_Qw_em_Horaire { get; set; }
        #endregion

        #region Besoins Horaire d'éclairage
        [GARTARA_Data_Property(Title = "Besoins Horaire d'éclairage", Unit = "Wh")]
        public double[] O_W_Ecl_Horaire { get; set; }
        #endregion

        #region Consommation en énegie finale du groupe
        /// <summary>
        /// Each element is a ready COMETH_Matrice_Consommation instance from the constructor.
        /// Assigning a new array through the setter drops those instances, so a replacement must be
        /// filled before any element is dereferenced.
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation en énegie finale du groupe", Unit = "Wh")]
        public COMETH_Matrice_Consommation[] O_Q_Cef { get; set; }
        #endregion

        #region Matrice des consommations électriques par usage du groupe
        /// <summary>
        /// Same rule as O_Q_Cef: the elements come pre-created from the constructor, and a
        /// reassigned array starts with null elements.
        /// </summary>
        [GARTARA_Data_Property(Title = "Matrice des consommations électriques par usage du groupe", Unit = "Wh")]
        public COMETH_Vecteur_ConsoElec[] O_Welec_Cons { get; set; }
        #endregion

        #region Consommation en énergie finale des brasseurs d'air
        /// <summary>
        /// Air-stirrer consumption per step in Wh, zero-initialised.
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation en énergie finale des brasseurs d'air", Unit = "Wh")]
        public double[] O_Q_Cef_BA { get; set; }
        #endregion

        #region Production d'électicité par les cogénérateurs associée au groupe
        [GARTARA_Data_Property(Title = "Production d'électicité par les cogénérateurs associée au groupe", Unit = "Wh")]
        public double[] O_Eelec_Prod_Coge { get; set; }
        #endregion

        #region 
        [GARTARA_Data_Property(Title = "Consommations  en énergie finale des pompes et circulateurs des réseaux de chauffage/ refroid. et ECS du groupe", Unit = "Wh")]
        public double[] O_CeF_aux_ds { get; set; }
        #endregion

        #region Consommation en énergie finale des auxiliaires de distribution Primaire
        /// <summary>
        /// Primary distribution auxiliaries per step, separate from the network pumps and
        /// circulators series.
        /// </summary>
        [GARTARA_Data_Property(Title = "Consommation en énergie finale des auxiliaires de distribution Primaire", Unit = "Wh")]
        public double[] O_Q_Cef_aux_distribution_Primaire { get; set; }
        #endregion

        #region Durée totale d'inconfort
        /// <summary>
        /// Total discomfort duration as one scalar, 0 until assigned.
        /// </summary>
        public double O_DTI { get; set; }
        #endregion

        #region Tic
        /// <summary>
        /// Plain int, 0 at construction. The constructor does not set it.
        /// </summary>
        public int O_Tic_Start { get; set; }
        #endregion

        #region Tic
        /// <summary>
        /// Plain int paired with O_Tic_Start, also 0 at construction.
        /// </summary>
        public int O_Tic_End { get; set; }
        #endregion

        #region Dies horaire
        [GARTARA_Data_Property(Title = "Dies horaire", Unit = "%")]
        public double[] DiesHoraire { get; set; }
        #endregion

        #region Dies horaire
        /// <summary>
        /// PPD per step, declared in percent.
        /// </summary>
        [GARTARA_Data_Property(Title = "Predicted Percentage of Dissatisfied", Unit = "%")]
        public double[] Ppd { get; set; }
        #endregion

        #region Dies horaire
        [GARTARA_Data_Property(Title = "Dies horaire", Unit = "°C.h")]
        public double[] NbDegresHeures { get; set; }
        #endregion

        #region Température limite de confort chaud
        /// <summary>
        /// Comfort limit per step, with the corrected limit stored beside it.
        /// </summary>
        [GARTARA_Data_Property(Title = "Température limite de confort chaud", Unit = "°C")]
        public double[] Theta_op_conf_ch { get; set; }
        #endregion

        #region Température limite de confort chaud corrigée
        [GARTARA_Data_Property(Title = "Température limite de confort chaud corrigée", Unit = "°C")]
        public double[] Theta_op_conf_ch_corr { get; set; }
        #endregion

        #region Ecart entre la température de confort chaud et la température de consigne de refroidissement en occupation
        [GARTARA_Data_Property(Title = "Ecart entre la température de confort chaud et la température de consigne de refroidissement en occupation", Unit = "°C")]
        public double[] DTheta_op_conf_adapt { get; set; }
        #endregion

        #region Nombre d’heures pour lesquelles la température opérative est supérieure à la température 
        /// <summary>
        /// Int hour counts, 0 at construction. The +1 °C and +2 °C variants follow as separate
        /// properties.
        /// </summary>
        [GARTARA_Data_Property(Title = "Nombre d’heures pour lesquelles la température opérative est supérieure à la température d’inconfort", Unit = "h")]
        public int Nb_h_inconf { get; set; }
        #endregion

        #region Nombre d’heures pour lesquelles la température opérative est supérieure à la température d’inconfort + 1 °C
        [GARTARA_Data_Property(Title = "Nombre d’heures pour lesquelles la température opérative est supérieure à la température d’inconfort + 1 °C", Unit = "h")]
        public int Nb_h_inconf_1 { get; set; }
        #endregion

        #region Nombre d’heures pour lesquelles la température opérative est supérieure à la température d’inconfort + 2°C
        [GARTARA_Data_Property(Title = "Nombre d’heures pour lesquelles la température opérative est supérieure à la température d’inconfort + 2 °C", Unit = "h")]
        public int Nb_h_inconf_2 { get; set; }
        #endregion

        #region Eclairage
        //ECLAIRAGE 
        [GARTARA_Data_Property(Title = "part de surface du groupe ayant accés à la lumière naturelle", Unit = "-")]
        public double O_Taux_eclnat { get; set; }

        /// <summary>
        /// Scalar lighting ratio, declared dimensionless, 0 until assigned.
        /// </summary>
        [GARTARA_Data_Property(Title = "Ratio de surface du groupe étant situé en fond de local profond", Unit = "-")]
        public double O_Taux_fond_local { get; set; }

        [GARTARA_Data_Property(Title = "Ratio des surfaces du groupes n’ayant pas accès à la lumière naturelle", Unit = "-")]
        public double O_Taux_pas_eclnat { get; set; }

        /// <summary>
        /// Unlike the three ratios, this is a per-step array sized in the constructor.
        /// </summary>
        [GARTARA_Data_Property(Title = "Calcul du niveau d'éclairement à la lumière naturelle", Unit = "-")]
        public double[] O_Einat { get; set; }

        #endregion

        #endregion

        #region Liste d'objet

        /// <summary>
        /// The list setters are public, so assigning null or a new list replaces the empty list the
        /// constructor created.
        /// </summary>
        public List<COMETH_Data_Sortie_Ventilateur_Local> Data_Sortie_Ventilateur_Local_Collection { get; set; }
        public List<COMETH_Data_Sortie_Eclairage> Data_Sortie_Eclairage_Collection { get; set; }
        public List<COMETH_Data_Sortie_Baie> Data_Sortie_Baie_Collection { get; set; }
        public List<COMETH_Data_Sortie_Paroi_Opaque> Data_Sortie_Paroi_Opaque_Collection { get; set; }
        public List<COMETH_Data_Sortie_Brasseur_Air> Data_Sortie_Brasseur_Air_Collection { get; set; }
        public List<COMETH_Data_Sortie_Grille> Data_Sortie_Grille_Collection { get; set; }
        #endregion

        /// <summary>
        /// Sizes the per-flow air-exchange storage. The capacities set how many incoming and
        /// outgoing flow rows exist, and dureeSimu sets each row's length and the three per-step
        /// arrays. For example, capacities 3 and 2 with 10 steps give four Souffle arrays of 3 rows
        /// and four Repris arrays of 2 rows, each row 10 entries long. Calling it again replaces
        /// every array, discarding stored values.
        /// </summary>
        public void SetAirEchangeDim(int aCapacity_Souf, int aCapacity_Repr, int dureeSimu)
        {
            // A capacity of 0 gives empty outer arrays, and the loops below then do nothing. A
            // negative capacity or length throws OverflowException when the array is created.
            O_Type_aj_Souffe = new string[aCapacity_Souf][];
            O_Qmaj_Souffle = new double[aCapacity_Souf][];
            O_Taj_Souffle = new double[aCapacity_Souf][];
            O_Wj_Souffle = new double[aCapacity_Souf][];
            O_Type_aj_Repris = new string[aCapacity_Repr][];
            O_Qmaj_Repris = new double[aCapacity_Repr][];
            O_Taj_Repris = new double[aCapacity_Repr][];
            O_Wj_Repris = new double[aCapacity_Repr][];

            // dureeSimu comes from the caller, not from Cadenceur. These lengths match the
            // constructor's series only if the caller passes the same value.
            O_Qtraversant = new double[dureeSimu];
            O_Nbre_Souffle = new int[dureeSimu];
            O_Nbre_Repris = new int[dureeSimu];

            // Each row of a jagged array is null until created, so this loop must run before any
            // [j][step] write.
            for (int j = 0; j < aCapacity_Souf; j++)
            {
                // Origin strings start null. The numeric rows start at 0.
                O_Type_aj_Souffe[j] = new string[dureeSimu];
                O_Qmaj_Souffle[j] = new double[dureeSimu];
                O_Taj_Souffle[j] = new double[dureeSimu];
                O_Wj_Souffle[j] = new double[dureeSimu];
            }

            // Outgoing rows are allocated the same way, bounded by aCapacity_Repr independently of
            // the incoming capacity.
            for (int j = 0; j < aCapacity_Repr; j++)
            {
                O_Type_aj_Repris[j] = new string[dureeSimu];
                O_Qmaj_Repris[j] = new double[dureeSimu];
                O_Taj_Repris[j] = new double[dureeSimu];
                O_Wj_Repris[j] = new double[dureeSimu];
            }
        }
    }
}
