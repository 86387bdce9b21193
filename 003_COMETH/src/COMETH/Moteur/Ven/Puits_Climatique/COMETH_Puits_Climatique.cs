/*
 * Computes the temperature of air leaving a buried air-to-ground exchanger from the exterior
 * temperature, the soil temperature and an exchange efficiency. Run first sets the air mass flow,
 * either by summing the supply units' conditioned flow times density or, when from_CTA is set,
 * from the value already placed in m_air. It then refreshes the soil temperature, computes the
 * efficiency and outlet temperature, and decides whether the exchanger is active. When it is
 * stopped, the outlet temperature falls back to the exterior temperature. An end-of-hour handler
 * registered in the constructor records soil temperature, outlet temperature, mass flow and
 * activation state at the current simulation hour.
 */
using System;
using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Data.Sortie.Ven.Data_Puits_Climatique;


namespace COMETH.Moteur.Ven.Puits_Climatique
{
    internal class COMETH_Puits_Climatique : COMETH_Puits
    {


        /// <summary>
        /// When true, Run keeps the mass flow set through m_air instead of summing the supply
        /// units.
        /// </summary>
        public bool from_CTA { get; set; } = false;
        private double m_n_d ;//Puits_Climatique.n_d;
        private double m_L ;//Puits_Climatique.L;
        private double m_d_i ;//Puits_Climatique.d_i;
        private double m_e_p ;//Puits_Climatique.e_p;
        private double m_Lamda_tube ;//Puits_Climatique.Lamda_tube;

        private E_Type_gest_PC m_Type_gest_PC ;//Puits_Climatique.Type_gest_PC;
        private double m_T_ext_bp_hiver ;//Puits_Climatique.Theta_ext_arret_PC_hiver;
        private double m_T_ext_bp_ete; //Puits_Climatique.Theta_ext_arret_PC_ete;

        private double m_Eff_PC;
        private double m_m_air;

        private ICOMETH_Puits_Climatique mPuits_Climatique;

        private double m_T_air_out;

        internal E_activation_PC Iactivation_PC { get; set; }




        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Souffle_Collection;


        private COMETH_Data_Sortie_Puits_Climatique m_Data_Sortie_Puits_Climatique;



        #region -------------------------Constructeur-------------------------------
        public COMETH_Puits_Climatique(ICOMETH_Puits_Climatique aPuits_Climatique, COMETH_Data_Sortie_Puits_Climatique aData_Sortie_Puits_Climatique) :
            base()
        {
            mPuits_Climatique = aPuits_Climatique;
            base.ba = aPuits_Climatique.Index;
            m_Ventil_Specifique_Souffle_Collection = new List<IMoteur_Ventil_Specifique_Souffle>();
            Ventilation_Mecanique_Collection = new List<IMoteur_Ventilation_Mecanique>();
            Copy(aPuits_Climatique);
            Init_Temp_Sol();
            base.Cadenceur.OnEndHour += Injecte_Data_Sortie;

            m_Data_Sortie_Puits_Climatique = aData_Sortie_Puits_Climatique;
        }
        #endregion

        /// <summary>
        /// Read from the climate on each access, so every use within one Run sees the current
        /// exterior temperature.
        /// </summary>
        public double Tair_in => Climat.Theta_ext.Valeur;

        public double m_air
        {
            get { return m_m_air; }
            set { m_m_air = value; }
        }

        public double n_d
        {
            get { return m_n_d; }
            set { m_n_d = value; }
        }

        public double Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        public double L
        {
            get { return m_L; }
            set { m_L = value; }
        }

        public double d_i
        {
            get { return m_d_i; }
            set { m_d_i = value; }
        }

        public double e_p
        {
            get { return m_e_p; }
            set { m_e_p = value; }
        }

        public double Lamda_tube
        {
            get { return m_Lamda_tube; }
            set { m_Lamda_tube = value; }
        }

        public double gm
        {
            get { return m_gm; }
            set { m_gm = value; }
        }

        public E_Type_gest_PC Type_gest_PC
        {
            get { return m_Type_gest_PC; }
            set { m_Type_gest_PC = value; }
        }

        public double T_ext_bp_hiver
        {
            get { return m_T_ext_bp_hiver; }
            set { m_T_ext_bp_hiver = value; }
        }

        public double T_ext_bp_ete
        {
            get { return m_T_ext_bp_ete; }
            set { m_T_ext_bp_ete = value; }
        }

        public double Tsol => m_Tsol;


        public double T_air_out => m_T_air_out;

        /// <summary>
        /// Only temperature is changed: the outlet humidity reported is the exterior value.
        /// </summary>
        public double W_air_out => Climat.Wesite.Valeur;


        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Souffle_Collection
        {
            get { return m_Ventil_Specifique_Souffle_Collection; }
            set { m_Ventil_Specifique_Souffle_Collection = value; }
        }




        public List<IMoteur_Ventilation_Mecanique> Ventilation_Mecanique_Collection { get; set; }

        public COMETH_Data_Sortie_Puits_Climatique Data_Sortie_Puits_Climatique
        {
            get { return m_Data_Sortie_Puits_Climatique; }
            set { m_Data_Sortie_Puits_Climatique = value; }
        }

        /// <summary>
        /// Copie des données du puits
        /// </summary>
        /// <param name="aPuits_Climatique"></param>
        public void Copy(ICOMETH_Puits_Climatique aPuits_Climatique)
        {
            m_n_d = aPuits_Climatique.n_d;
            m_L = aPuits_Climatique.L;
            m_d_i = aPuits_Climatique.d_i;
            m_e_p = aPuits_Climatique.e_p;
            m_Lamda_tube = aPuits_Climatique.Lamda_tube;
            m_Z = aPuits_Climatique.Z;
            m_gm = aPuits_Climatique.gm;
            m_Type_gest_PC = aPuits_Climatique.Type_gest_PC;
            m_T_ext_bp_ete = aPuits_Climatique.Theta_ext_arret_PC_ete;
            m_T_ext_bp_hiver = aPuits_Climatique.Theta_ext_arret_PC_hiver;
        }

        private double Efficacité_Puits()
        {
            double v, w, t,Rth_cond ;
            double Eff_Puits = 0;
            // With no flow the efficiency is taken at its limit of 1, so the outlet temperature
            // equals the soil temperature.
            if (m_m_air <= 0)
                return 1; // limite de l'efficacité lorsque le débit tend vers zéro
            // Flow per tube is m_air/n_d; w divides it by 1.22, and v divides w by the tube's
            // inner cross-section π(d_i/2)².
            w = (m_m_air / m_n_d) / 1.22;
            v = w / (Math.PI * Math.Pow((m_d_i / 2), 2));
            // t grows with v^0.75 and falls with d_i^0.25, with a small correction in Tair_in/100.
            t = (4.13 + 0.23 * (Tair_in / 100) - 0.0077 * Math.Pow((Tair_in / 100), 2)) * (Math.Pow(v, 0.75) / Math.Pow(m_d_i, 0.25));
            // Adds the tube-wall term ln((d_i + 2·e_p)/d_i)/(2π·Lamda_tube) to 1/t and takes the
            // inverse of the sum.
            Rth_cond = 1 / ((1 / (2 * Math.PI * m_Lamda_tube)) * Math.Log((m_d_i + 2 * m_e_p) / m_d_i) + 1 / t);
            // Efficiency = 1 − exp(−Rth_cond·L/((m_air/n_d)·1006)), so longer tubes or less flow
            // per tube push it toward 1.
            Eff_Puits = 1 - Math.Exp(-Rth_cond * m_L / ((m_m_air / m_n_d) * 1006));
            return Eff_Puits;
        }

        private double Temp_Air_Souf()
        {
            // Tair_in = 0, Tsol = 10 and efficiency 0.8 give 0 + 0.8 × (10 − 0) = 8.
            return Tair_in + m_Eff_PC * (m_Tsol - Tair_in);
        }

        public double Run()
        {
            // Both flags are reset first, so a previous step's activation never carries over.
            Iactivation_PC = E_activation_PC.Arret_PC;
            is_survent_Puits_active = 0;


            if (!from_CTA)
            {
                m_m_air = 0;
                foreach (var item in m_Ventil_Specifique_Souffle_Collection)
                {
                    m_m_air += item.Qv_souf_cond * item.Rho_Souff;
                }
            }
            else
            {
                // Assigns the property to its own field, so the value set by the caller before Run
                // is kept.
                m_m_air = m_air;
            }

            // test des channels est active
            bool loc_ventil_active = false;

            // A supply unit with a non-zero Aut_Ch_Int selects the first test below; otherwise the
            // second test applies.
            foreach (var item in m_Ventil_Specifique_Souffle_Collection)
            {
                if (item.Aut_Ch_Int != 0)
                    loc_ventil_active = true;
            }

            // Soil temperature, efficiency and outlet temperature must come before the activation
            // test, which compares the exterior temperature with m_T_air_out.
            m_Tsol = Temperature_Sol();

            m_Eff_PC = Efficacité_Puits();
            m_T_air_out = Temp_Air_Souf();

            if (loc_ventil_active)
            {
                // Vérifier si [température ext < température hiver] ET ( Gest_PC = 0 OU température ext < température de l'air de sortie)

                if (Climat.Theta_ext.Valeur < mPuits_Climatique.Theta_ext_arret_PC_hiver)
                {
                    // Gestion_temperaturelute10c activates on the threshold alone; any other mode
                    // also needs the outlet to be warmer than the exterior. Example: threshold 5,
                    // exterior 0 and outlet 8 activate the exchanger.
                    if (mPuits_Climatique.Type_gest_PC == E_Type_gest_PC.Gestion_temperaturelute10c || Climat.Theta_ext.Valeur < m_T_air_out)
                    {
                        Iactivation_PC = E_activation_PC.Puits_Active;
                    }
                    else
                    {
                        Iactivation_PC = E_activation_PC.Arret_PC;
                    }
                }
                else
                {
                    Iactivation_PC = E_activation_PC.Arret_PC;
                }
            }
            else
            {

                if (Climat.Theta_ext.Valeur > mPuits_Climatique.Theta_ext_arret_PC_ete)
                {
                    // Here Gestion_temperaturelute10c again needs only the threshold; other modes
                    // need the exterior to be warmer than the outlet, and activation also sets
                    // is_survent_Puits_active to 1.
                    if (mPuits_Climatique.Type_gest_PC == E_Type_gest_PC.Gestion_temperaturelute10c || Climat.Theta_ext.Valeur > m_T_air_out)
                    {
                        Iactivation_PC = E_activation_PC.Puits_Active;
                        is_survent_Puits_active = 1;
                    }
                    else
                    {
                        Iactivation_PC = E_activation_PC.Arret_PC;
                    }
                }
                else
                {
                    Iactivation_PC = E_activation_PC.Arret_PC;
                }
            }


            // A stopped exchanger passes exterior air through unchanged, overriding the computed
            // outlet temperature.
            if (Iactivation_PC == E_activation_PC.Arret_PC)
                m_T_air_out = Climat.Theta_ext.Valeur;


            return m_T_air_out;
        }

        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // T_Simul indexes every output array, and the activation state is stored as its enum's
            // integer value.
            int hour = base.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Puits_Climatique.O_T_sol[hour] = m_Tsol;
            m_Data_Sortie_Puits_Climatique.O_T_air_out[hour] = m_T_air_out;
            m_Data_Sortie_Puits_Climatique.O_Qm_air_in[hour] = m_m_air;
            m_Data_Sortie_Puits_Climatique.O_Active_Puits[hour] = (int)Iactivation_PC;
        }
    }
}
