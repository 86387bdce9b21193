/*
 * Holds the time-series results of a generic storage tank assembly and is used as a sub-object by
 * the assembly and PCAD output records. The constructor allocates every array with one slot per
 * simulation step, read from Cadenceur.Duree_Simul.Valeur. It also creates an empty generator
 * list. The solar-loop output is not created and stays null until assigned. Most quantities come
 * in paired _ap and _base arrays, so each is recorded separately for both, and each property
 * carries a GARTARA_Data_Property title and unit. Setters replace whole arrays without checking
 * their length.
 */
using System.Collections.Generic;
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using GARTARA_Data;
using RE2020.Extensions;

namespace COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Generique
{
    /// <summary>
    /// Classe de classe de sortie
    /// </summary>
    public class COMETH_Data_Sortie_Assemblage_Ballon_Generique : COMETH_Data_Objet_Base
    {
        public COMETH_Data_Sortie_Assemblage_Ballon_Generique()
        {
            // The step count is read once, and the arrays keep this length even if the duration
            // changes later. A count of 0 makes every array empty, including the second dimension
            // of the two-dimensional ones.
            int lNbPasTemps = Cadenceur.Duree_Simul.Valeur;
            // The list starts empty rather than null, so callers can add to it or iterate over it
            // without a null check.
            m_Data_Generateur_Ballon_Collection = new List<COMETH_Data_Sortie_Generateur>();
            // This array is indexed [zone, step] with 4 zones, numbered 0 to 3. With 8760 steps it
            // would hold 4 × 8760 = 35040 values. The appoint zone temperatures and O_Pez use the
            // same layout.
            m_O_theta_bz = new double[4, lNbPasTemps];
            m_O_theta_preleve = new double[lNbPasTemps];
            m_O_theta_bz_appoint = new double[4, lNbPasTemps];
            m_O_Pez = new double[4, lNbPasTemps];
            m_O_v_puise = new double[lNbPasTemps];
            m_O_Qw_report = new double[lNbPasTemps];
            m_O_fp = new double[lNbPasTemps];
            m_O_Qw_sto_unit_e = new double[lNbPasTemps];
            
            m_O_P_sol= new double[lNbPasTemps];
            m_O_Isr_star = new double[lNbPasTemps];
            m_O_P_ap = new double[lNbPasTemps];
            // Holds two rows per step, indexed [row, step], so m_O_Q_req_sto[1, h] is the second
            // row at step h.
            m_O_Q_req_sto = new double[2, lNbPasTemps];
            m_O_Qconsact_ap = new double[lNbPasTemps];
            m_O_Q_fou_Ch_ap = new double[lNbPasTemps];
            m_O_Q_fou_Fr_ap = new double[lNbPasTemps];
            m_O_Q_fou_Ecs_ap = new double[lNbPasTemps];
            m_O_Waux_ap = new double[lNbPasTemps];
            m_O_Phi_Vc_Gen_ap = new double[lNbPasTemps];
            m_O_Waux_Pro_ap = new double[lNbPasTemps];
            // O_Theta_cw is an auto-property with no m_ field, so unlike the other arrays it is
            // assigned through its setter here.
            O_Theta_cw = new double[lNbPasTemps];

            m_O_Qconsact_base = new double[lNbPasTemps];
            m_O_Q_fou_Ch_base = new double[lNbPasTemps];
            m_O_Q_fou_Fr_base = new double[lNbPasTemps];
            m_O_Q_fou_Ecs_base = new double[lNbPasTemps];
            m_O_Waux_base = new double[lNbPasTemps];
            m_O_Phi_Vc_Gen_base = new double[lNbPasTemps];
            m_O_Waux_Pro_base = new double[lNbPasTemps];
            m_O_Qprelec_base = new double[lNbPasTemps];
            m_O_Qprelec_appoint = new double[lNbPasTemps];
            // Integer counters for consecutive hours below the set point. New int arrays start at
            // 0 at every step.
            m_O_Nbh_Base_Temp_sto_insuff = new int[lNbPasTemps];
            m_O_Nbh_Ap_Temp_sto_insuff = new int[lNbPasTemps];
        }

        /// <summary>
        /// The constructor does not create this object, so it is null until a caller assigns a
        /// solar-loop output.
        /// </summary>
        public COMETH_Data_Sortie_Boucle_Solaire Data_Sortie_Boucle_Solaire
        {
            get { return m_Data_Sortie_Boucle_Solaire; }
            set { m_Data_Sortie_Boucle_Solaire = value; }
        }

        /// <summary>
        /// The setter replaces the list outright, and a null assigned here makes later reads return
        /// null.
        /// </summary>
        public List<COMETH_Data_Sortie_Generateur> Data_Generateur_Ballon_Collection
        {
            get { return m_Data_Generateur_Ballon_Collection; }
            set { m_Data_Generateur_Ballon_Collection = value; }
        }

        [GARTARA_Data_Property(Title="Puissance solaire", Unit = "W")]
        public double[] O_P_sol
        {
            get { return m_O_P_sol; }
            set { m_O_P_sol = value; }
        }

        [GARTARA_Data_Property(Title="Irradiance", Unit = "W/m²")]
        public double[] O_Isr_star
        {
            get { return m_O_Isr_star; }
            set { m_O_Isr_star = value; }
        }

        [GARTARA_Data_Property(Title="Température de l’eau chaude prélevée au ballon d’ECS", Unit = "°C")]
        public double[] O_theta_preleve
        {
            get { return m_O_theta_preleve; }
            set { m_O_theta_preleve = value; }
        }

        /// <summary>
        /// Two-dimensional [zone, step] array. If a replacement has fewer than 4 rows, an index [3,
        /// h] throws IndexOutOfRangeException.
        /// </summary>
        [GARTARA_Data_Property(Title="Température des zones du ballon", Unit = "°C")]
        public double[,] O_theta_bz
        {
            get { return m_O_theta_bz; }
            set { m_O_theta_bz = value; }
        }

        [GARTARA_Data_Property(Title="Température des zones du ballon d'appoint", Unit = "°C")]
        public double[,] O_theta_bz_appoint
        {
            get { return m_O_theta_bz_appoint; }
            set { m_O_theta_bz_appoint = value; }
        }

        /// <summary>
        /// Uses the same [zone, step] layout as O_theta_bz, with the unit given as dimensionless.
        /// </summary>
        [GARTARA_Data_Property(Title="Pertes des zones du ballon", Unit = "-")]
        public double[,] O_Pez
        {
            get { return m_O_Pez; }
            set { m_O_Pez = value; }
        }

        /// <summary>
        /// Cold-water temperature, one value per step, allocated in the constructor like the other
        /// arrays.
        /// </summary>
        [GARTARA_Data_Property(Title="Temperature d'eau froide", Unit = "°C")]
        public double[] O_Theta_cw { get; set; }

        [GARTARA_Data_Property(Title="Volume puisé", Unit = "m3")]
        public double[] O_v_puise
        {
            get { return m_O_v_puise; }
            set { m_O_v_puise = value; }
        }

        /// <summary>
        /// Energy in Wh that, per its title, is carried over to the next time step, with one value
        /// per step.
        /// </summary>
        [GARTARA_Data_Property(Title="Energie reporté au pas de temps suivant", Unit = "Wh")]
        public double[] O_Qw_report
        {
            get { return m_O_Qw_report; }
            set { m_O_Qw_report = value; }
        }

        [GARTARA_Data_Property(Title="Fp", Unit = "-")]
        public double[] O_fp
        {
            get { return m_O_fp; }
            set { m_O_fp = value; }
        }

        [GARTARA_Data_Property(Title="Qw_sto_unit", Unit = "Wh")]
        public double[] O_Qw_sto_unit_e
        {
            get { return m_O_Qw_sto_unit_e; }
            set { m_O_Qw_sto_unit_e = value; }
        }

        /// <summary>
        /// This array holds power in W, whereas the Q_fou and Waux arrays hold energy in Wh. The
        /// units differ even where the titles look alike.
        /// </summary>
        [GARTARA_Data_Property(Title="Puissance délivrée par l'appoint", Unit = "W")]
        public double[] O_P_ap
        {
            get { return m_O_P_ap; }
            set { m_O_P_ap = value; }
        }

        [GARTARA_Data_Property(Title="Energie requise par le ballon de stockage", Unit = "Wh")]
        public double[,] O_Q_req_sto
        {
            get { return m_O_Q_req_sto; }
            set { m_O_Q_req_sto = value; }
        }

        [GARTARA_Data_Property(Title="Puissance délivrée par l'appoint", Unit = "W")]
        public double[] O_Phi_Vc_Gen_ap
        {
            get { return m_O_Phi_Vc_Gen_ap; }
            set { m_O_Phi_Vc_Gen_ap = value; }
        }

        /// <summary>
        /// The _ap set (Qconsact, Q_fou for heating, cooling and hot water, Waux, Waux_Pro,
        /// Phi_Vc_Gen) matches the _base set further down one for one. Adding or removing a
        /// quantity on one side therefore needs the same change on the other side and in the
        /// constructor.
        /// </summary>
        [GARTARA_Data_Property(Title="Puissance consommée", Unit = "W")]
        public double[] O_Qconsact_ap
        {
            get { return m_O_Qconsact_ap; }
            set { m_O_Qconsact_ap = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en Ecs", Unit = "Wh")]
        public double[] O_Q_fou_Ecs_ap
        {
            get { return m_O_Q_fou_Ecs_ap; }
            set { m_O_Q_fou_Ecs_ap = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en chauffage", Unit = "Wh")]
        public double[] O_Q_fou_Ch_ap
        {
            get { return m_O_Q_fou_Ch_ap; }
            set { m_O_Q_fou_Ch_ap = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en refroidissement", Unit = "Wh")]
        public double[] O_Q_fou_Fr_ap
        {
            get { return m_O_Q_fou_Fr_ap; }
            set { m_O_Q_fou_Fr_ap = value; }
        }

        [GARTARA_Data_Property(Title="Consommation  électrique globale des auxiliaires du générateur gnr", Unit = "Wh")]
        public double[] O_Waux_ap
        {
            get { return m_O_Waux_ap; }
            set { m_O_Waux_ap = value; }
        }

        [GARTARA_Data_Property(Title="Puissance auxiliaire", Unit = "W")]
        public double[] O_Waux_Pro_ap
        {
            get { return m_O_Waux_Pro_ap; }
            set { m_O_Waux_Pro_ap = value; }
        }

        [GARTARA_Data_Property(Title="Pertes thermiques et des consommations des auxiliaires récupérables dans l'ambiance du générateur", Unit = "W")]
        public double[] O_Phi_Vc_Gen_base
        {
            get { return m_O_Phi_Vc_Gen_base; }
            set { m_O_Phi_Vc_Gen_base = value; }
        }

        /// <summary>
        /// Electricity production for base and appoint is kept in two separate arrays, both in W.
        /// </summary>
        [GARTARA_Data_Property(Title="Production d'électricité", Unit = "W")]
        public double[] O_Qprelec_base
        {
            get { return m_O_Qprelec_base; }
            set { m_O_Qprelec_base = value; }
        }

        [GARTARA_Data_Property(Title="Production d'électricité appoint", Unit = "W")]
        public double[] O_Qprelec_appoint
        {
            get { return m_O_Qprelec_appoint; }
            set { m_O_Qprelec_appoint = value; }
        }

        [GARTARA_Data_Property(Title="Puissance consommée", Unit = "W")]
        public double[] O_Qconsact_base
        {
            get { return m_O_Qconsact_base; }
            set { m_O_Qconsact_base = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en Ecs", Unit = "Wh")]
        public double[] O_Q_fou_Ecs_base
        {
            get { return m_O_Q_fou_Ecs_base; }
            set { m_O_Q_fou_Ecs_base = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en Chauffage", Unit = "Wh")]
        public double[] O_Q_fou_Ch_base
        {
            get { return m_O_Q_fou_Ch_base; }
            set { m_O_Q_fou_Ch_base = value; }
        }

        [GARTARA_Data_Property(Title="Energie totale effectivement fournie par le générateur au pas de temps h en refroidissement", Unit = "Wh")]
        public double[] O_Q_fou_Fr_base
        {
            get { return m_O_Q_fou_Fr_base; }
            set { m_O_Q_fou_Fr_base = value; }
        }

        [GARTARA_Data_Property(Title="Consommation  électrique globale des auxiliaires du générateur gnr", Unit = "Wh")]
        public double[] O_Waux_base
        {
            get { return m_O_Waux_base; }
            set { m_O_Waux_base = value; }
        }

        [GARTARA_Data_Property(Title="Puissance auxiliaire", Unit = "W")]
        public double[] O_Waux_Pro_base
        {
            get { return m_O_Waux_Pro_base; }
            set { m_O_Waux_Pro_base = value; }
        }

        /// <summary>
        /// Holds one integer per step. Per its title, each entry counts consecutive hours in which
        /// the tank, heated by the appoint, stayed below its set point; the base counterpart
        /// follows.
        /// </summary>
        [GARTARA_Data_Property(Title="Nombre d'heures consécutives pendant lesquelles le ballon n'a pas atteint sa température de consigne chauffée par l'appoint", Unit = "h")]
        public int[] O_Nbh_Ap_Temp_sto_insuff
        {
            get { return m_O_Nbh_Ap_Temp_sto_insuff; }
            set { m_O_Nbh_Ap_Temp_sto_insuff = value; }
        }

        [GARTARA_Data_Property(Title="Nombre d'heures consécutives pendant lesquelles le ballon n'a pas atteint sa température de consigne chauffée par le générateur de base", Unit = "h")]
        public int[] O_Nbh_Base_Temp_sto_insuff
        {
            get { return m_O_Nbh_Base_Temp_sto_insuff; }
            set { m_O_Nbh_Base_Temp_sto_insuff = value; }
        }

        /// <summary>
        /// Of the two nested-output fields, only the list is created in the constructor.
        /// </summary>
        private COMETH_Data_Sortie_Boucle_Solaire m_Data_Sortie_Boucle_Solaire;
        private List<COMETH_Data_Sortie_Generateur> m_Data_Generateur_Ballon_Collection;
        
        /// <summary>
        /// The backing arrays below are grouped as tank-wide series first, then the _ap set, then
        /// the _base set.
        /// </summary>
        private double[] m_O_P_sol;
        private double[] m_O_P_ap;
        
        private int[] m_O_Nbh_Ap_Temp_sto_insuff;
        private int[] m_O_Nbh_Base_Temp_sto_insuff;

        private double[] m_O_theta_preleve;
        private double[,] m_O_theta_bz;
        private double[,] m_O_theta_bz_appoint;
        private double[,] m_O_Pez;
        private double[] m_O_v_puise;
        private double[] m_O_Qw_report;
        private double[] m_O_fp;
        private double[] m_O_Qw_sto_unit_e;
        private double[] m_O_Isr_star;
        private double[,] m_O_Q_req_sto;

        private double[] m_O_Q_fou_Ecs_ap;
        private double[] m_O_Q_fou_Ch_ap;
        private double[] m_O_Q_fou_Fr_ap;
        private double[] m_O_Waux_ap;
        private double[] m_O_Waux_Pro_ap;
        private double[] m_O_Phi_Vc_Gen_ap;
        private double[] m_O_Qconsact_ap;
        
        private double[] m_O_Q_fou_Ecs_base;
        private double[] m_O_Q_fou_Ch_base;
        private double[] m_O_Q_fou_Fr_base;
        private double[] m_O_Waux_base;
        private double[] m_O_Waux_Pro_base;
        private double[] m_O_Phi_Vc_Gen_base;
        private double[] m_O_Qprelec_base;
        private double[] m_O_Qprelec_appoint;
        private double[] m_O_Qconsact_base;
    }
}
