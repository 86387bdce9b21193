/*
 * Holds the per-zone results of a simulation run. These are time-step arrays for occupancy,
 * pressure, electricity consumption by use, photovoltaic and cogeneration output, parking and
 * hydraulic-well consumption, plus lists of the zone's group, climatic-well, hydraulic-well and
 * mechanical-ventilation results. The constructor allocates every output array at the length
 * dureeSimu it receives. It also fills the arrays of consumption matrices and electricity vectors
 * with fresh objects, so callers can write index i for step i at once. C_Vent stays null until
 * InitVnatHybride is called with the number of hybrid natural ventilation devices, so that call
 * must come before any read of C_Vent.
 */
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Data.Sortie.Ven.Data_Puits_Climatique;
using COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique;
using COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques;
using COMETH.Typologie;
using RE2020.Extensions;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace COMETH.Data.Sortie.Bat.Data_Zone
{
    public class COMETH_Data_Sortie_Zone : COMETH_Data_Objet_Base
    {
        /// <summary>
        /// dureeSimu sets the length of every time-step array, and the caller supplies it rather
        /// than the shared Cadenceur. A value of 0 gives empty arrays; a negative value makes the
        /// first array allocation throw OverflowException.
        /// </summary>
        public COMETH_Data_Sortie_Zone(int dureeSimu, int managedThreadID)

        {
            this.m_Data_Sortie_Groupe_Collection = new System.Collections.Generic.List<COMETH.Data.Sortie.Bat.Data_Groupe.COMETH_Data_Sortie_Groupe>();
            this.m_Data_Puits_Climatique_Sortie_Collection = new System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Climatique.COMETH_Data_Sortie_Puits_Climatique>();
            this.m_Data_Puits_Hydraulique_Sortie_Collection = new System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique.COMETH_Data_Sortie_Puits_Hydraulique>();

            this.O_Tsimul = new double[dureeSimu];
            this.O_Iocc_zone = new double[dureeSimu];

            this.O_Pesc_z = new double[dureeSimu];
            this.O_Pib = new double[dureeSimu];

            // H_vent and H_v_def are allocated with a fixed length of 1416, whatever dureeSimu is,
            // so their indexes must stay within 0..1415.
            m_H_vent = new double[1416];
            m_H_v_def = new double[1416];

            // The result list is typed by an interface, so any implementation can be added. A
            // second list holds objects of the engine interface IMoteur_Ventilation_Mecanique;
            // both lists start empty.
            m_Data_Ventilation_Mecanique_Sortie_Collection = new System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.ICOMETH_Data_Sortie_Ventilation_Mecanique>();
            m_Ventilation_Mecanique_Moteur_Collection = new System.Collections.Generic.List<RE2020.Extensions.IMoteur_Ventilation_Mecanique>();

            // Elements of a class-typed array start as null, so each slot gets its own
            // COMETH_Matrice_Consommation. If one instance were shared, every step would write
            // into the same matrix.
            O_Q_Cef = new Moteur.Gen.Generateur.COMETH_Matrice_Consommation[dureeSimu];
            for (int i = 0; i < O_Q_Cef.Length; i++)
                O_Q_Cef[i] = new Moteur.Gen.Generateur.COMETH_Matrice_Consommation();

            O_Welec_Cons = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[dureeSimu];
            O_EF_Poste_Elec_AP = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[dureeSimu];
            O_W_elec_imp = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[dureeSimu];
            // One loop fills all three vector arrays because each was allocated with the same
            // length, dureeSimu. The loop bound taken from O_Welec_Cons is only correct while the
            // three lengths stay equal.
            for (int i = 0; i < O_Welec_Cons.Length; i++)
            {
                O_Welec_Cons[i] = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec();
                O_EF_Poste_Elec_AP[i] = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec();
                O_W_elec_imp[i] = new Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec();
            }
            // Plain double arrays need no filling: every element starts at 0, so values can be
            // accumulated into them step by step.
            O_Welec_hors_mobilier = new double[dureeSimu];
            O_Welec_tous_usages = new double[dureeSimu];
            O_Welec_tous_usages_AP = new double[dureeSimu];
            O_Welec_tous_usages_IMP = new double[dureeSimu];
            O_Wascenseurs = new double[dureeSimu];
            O_Wescalators = new double[dureeSimu];
            O_Wecl_parties_communes = new double[dureeSimu];

            O_W_usages_mobiliers = new double[dureeSimu];

            O_Eelec_Prod_PV = new double[dureeSimu];
            O_Eelec_Prod_Coge = new double[dureeSimu];
            O_Eelec_Prod_PV_AC = new double[dureeSimu];
            O_Eelec_Prod_Coge_AC = new double[dureeSimu];

            O_Wecl_parkings = new double[dureeSimu];
            O_Wvent_parkings = new double[dureeSimu];

            O_Wcirc_PH = new double[dureeSimu];
        }

        /// <summary>
        /// Allocates one dureeSimu-long row per hybrid natural ventilation device, e.g. 3 devices
        /// and 8760 steps give C_Vent[0..2][0..8759]. Calling it again replaces the whole jagged
        /// array, and earlier values are lost. A count of 0 gives an empty outer array, and a
        /// negative count throws OverflowException. This dureeSimu is separate from the
        /// constructor's, so pass the same value to keep the rows aligned with the other outputs.
        /// </summary>
        public void InitVnatHybride(int aNombre_Ventilation_Naturelle_Hybride, int dureeSimu)
        {
            Nombre_Ventilation_Naturelle_Hybride = aNombre_Ventilation_Naturelle_Hybride;
            m_C_Vent = new double[Nombre_Ventilation_Naturelle_Hybride][];
            for (int i = 0; i < Nombre_Ventilation_Naturelle_Hybride; i++)
                m_C_Vent[i] = new double[dureeSimu];
        }

        #region Variables privées

        /// <summary>
        /// Null until InitVnatHybride runs; the C_Vent setter can also replace it.
        /// </summary>
        private double[][] m_C_Vent;
        private double[] m_H_vent;
        private double[] m_H_v_def;

        #endregion

        #region Variables de sortie

        /// <summary>
        /// Each O_ array here is indexed by simulation step, and its attribute attaches the title
        /// and unit shown in its arguments.
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Pas de temps de simulation", Unit = "h")]

        public double[] O_Tsimul { set; get; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Indicateur d'occupation de la zone", Unit = "-")]

        public double[] O_Iocc_zone { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Pression de plancher à l'intérieur de la zone", Unit = "Pa")]


        public double[] O_Pib { get; set; }



        /// <summary>
        /// Exposes the jagged array directly, so callers write into its rows in place. Assigning a
        /// different array here does not update Nombre_Ventilation_Naturelle_Hybride, so the count
        /// and the row total can drift apart.
        /// </summary>
        public double[][] C_Vent
        {
            get { return m_C_Vent; }
            set { m_C_Vent = value; }
        }
        public int Nombre_Ventilation_Naturelle_Hybride { get; set; }

        public double Az { get; set; }

        /// <summary>
        /// Holds one consumption matrix per step, each one created in the constructor.
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation en énegie finale de la zone", Unit = "Wh")]

        public Moteur.Gen.Generateur.COMETH_Matrice_Consommation[] O_Q_Cef { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Matrice des consommations électriques par usage de la zone", Unit = "Wh")]

        public Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[] O_Welec_Cons { get; set; }

        /// <summary>
        /// Because this array and the next are internal, only code in this assembly can read or
        /// replace them.
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Matrice des quantités d'électricité autoproduites par poste (zone)", Unit = "Wh")]
        internal Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[] O_EF_Poste_Elec_AP { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Matrice des quantités d'électricité importées par poste (zone)", Unit = "Wh")]
        internal Vecteur_ConsoElec.COMETH_Vecteur_ConsoElec[] O_W_elec_imp { get; set; }



        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation éléctrique des mobiliers électriques de la zone, en énergie finale", Unit = "W")]

        public double[] O_W_usages_mobiliers { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation électrique horaire des cabines d'ascenseur traversant la zone", Unit = "W")]

        public double[] O_Wascenseurs { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation électrique horaire des escalators traversant la zone", Unit = "W")]

        public double[] O_Wescalators { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance horaire de la demande électique de l'escalator traversant cette zone", Unit = "W")]

        public double[] O_Pesc_z { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation électrique de l’éclairage des circulations (hall et escalier) de la zone, en énergie finale", Unit = "W")]

        public double[] O_Wecl_parties_communes { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Production photovoltaique horaire de la zone", Unit = "Wh")]

        public double[] O_Eelec_Prod_PV { get; set; }



        [GARTARA_Data.GARTARA_Data_Property(Title = "Production photovoltaique autoconsommée horaire de la zone", Unit = "Wh")]

        public double[] O_Eelec_Prod_PV_AC { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Production électrique horaire par cogénération de la zone", Unit = "Wh")]

        public double[] O_Eelec_Prod_Coge { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Production électrique horaire par cogénération autoconsommée par le bâtiment", Unit = "Wh")]

        public double[] O_Eelec_Prod_Coge_AC { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation électrique tous usages de la zone hors usages mobiliers", Unit = "Wh")]

        public double[] O_Welec_hors_mobilier { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation électrique tous usages de la zone", Unit = "Wh")]

        public double[] O_Welec_tous_usages { get; set; }

        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie électrique autoproduite de la zone sur tous les usages élec (vecteur de valeurs horaires)", Unit = "Wh")]

        public double[] O_Welec_tous_usages_AP { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Quantité d'énergie électrique importée pour tous les usages élec (vecteur de valeurs horaires)", Unit = "Wh")]

        public double[] O_Welec_tous_usages_IMP { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance horaire appelée par l’éclairage du parking pendant l’heure ramené au niveau zone", Unit = "W")]

        public double[] O_Wecl_parkings { get; set; }


        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation horaire des ventilateurs des parkings de la zone", Unit = "Wj")]

        public double[] O_Wvent_parkings { get; set; }


        /// <summary>
        /// H_vent and H_v_def give direct access to the 1416-length arrays, and a setter can swap
        /// in an array of any length.
        /// </summary>
        public double[] H_vent
        {
            get { return m_H_vent; }
            set { m_H_vent = value; }
        }


        public double[] H_v_def
        {
            get { return m_H_v_def; }
            set { m_H_v_def = value; }
        }



        [GARTARA_Data.GARTARA_Data_Property(Title = "Consommation en énergie finale des puits hydrauliques", Unit = "Wh")]

        public double[] O_Wcirc_PH { get; set; }


        #endregion

        #region Variables privées

        /// <summary>
        /// Has no initial value, so Typologie is null until it is assigned through its accessor.
        /// </summary>
        private COMETH.Typologie.Typologie_Base m_Typologie;
        private System.Collections.Generic.List<COMETH.Data.Sortie.Bat.Data_Groupe.COMETH_Data_Sortie_Groupe> m_Data_Sortie_Groupe_Collection;
        private System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Climatique.COMETH_Data_Sortie_Puits_Climatique> m_Data_Puits_Climatique_Sortie_Collection;

        private System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique.COMETH_Data_Sortie_Puits_Hydraulique> m_Data_Puits_Hydraulique_Sortie_Collection;
        private System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.ICOMETH_Data_Sortie_Ventilation_Mecanique> m_Data_Ventilation_Mecanique_Sortie_Collection;
        private System.Collections.Generic.List<RE2020.Extensions.IMoteur_Ventilation_Mecanique> m_Ventilation_Mecanique_Moteur_Collection;

        #endregion

        #region Accesseurs

        public COMETH.Typologie.Typologie_Base Typologie
        {
            get { return this.m_Typologie; }
            set { this.m_Typologie = value; }
        }
        public System.Collections.Generic.List<COMETH.Data.Sortie.Bat.Data_Groupe.COMETH_Data_Sortie_Groupe> Data_Sortie_Groupe_Collection
        {
            get { return this.m_Data_Sortie_Groupe_Collection; }
            set { this.m_Data_Sortie_Groupe_Collection = value; }
        }
        public System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Climatique.COMETH_Data_Sortie_Puits_Climatique> Data_Puits_Climatique_Sortie_Collection
        {
            get { return m_Data_Puits_Climatique_Sortie_Collection; }
            set { m_Data_Puits_Climatique_Sortie_Collection = value; }
        }
        public System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique.COMETH_Data_Sortie_Puits_Hydraulique> Data_Puits_Hydraulique_Sortie_Collection
        {
            get { return m_Data_Puits_Hydraulique_Sortie_Collection; }
            set { m_Data_Puits_Hydraulique_Sortie_Collection = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this interface-typed list out of what XmlSerializer writes and reads.
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.List<COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.ICOMETH_Data_Sortie_Ventilation_Mecanique> Data_Ventilation_Mecanique_Sortie_Collection
        {
            get { return m_Data_Ventilation_Mecanique_Sortie_Collection; }
            set { m_Data_Ventilation_Mecanique_Sortie_Collection = value; }
        }

        /// <summary>
        /// Holds IMoteur_Ventilation_Mecanique objects next to the result list above; the
        /// constructor creates it empty.
        /// </summary>
        public List<RE2020.Extensions.IMoteur_Ventilation_Mecanique> Ventilation_Mecanique_Moteur_Collection
        {
            get { return m_Ventilation_Mecanique_Moteur_Collection; }
            set { m_Ventilation_Mecanique_Moteur_Collection = value; }
        }


        #endregion


    }
}
