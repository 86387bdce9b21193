/*
 * Computes hourly comfort indicators for one zone from values pushed in through its setters:
 * occupancy, heating and cooling setpoints per simulation hour, the mean operative temperature and
 * the previous day's outdoor temperatures. Run evaluates three things in order: a flag against the
 * heating setpoint, a flag against the cooling setpoint plus three adaptive threshold flags, and
 * then the temperature gaps beyond those limits. The adaptive thresholds depend on an
 * exponentially smoothed daily outdoor mean. That mean is updated only at the first hour of each
 * day and is carried between calls in instance fields. Each flag is 1 or 0 in an occupied hour and
 * -1 when the hour is unoccupied.
 */
using System;
using System.Linq;
using RE2020.Extensions;
using COMETH.Data;
using COMETH.Data.Entree.Ein;
using COMETH.Moteur;
using COMETH.Moteur.Ein;
using COMETH.Moteur.Ein.Saisons;

namespace COMETH.Moteur.Ein.Saisons
{
    internal class COMETH_Indicateurs_Confort : COMETH_Objet
    {
        /// <summary>
        /// Flag for the current hour: 1 when occupied and the operative temperature is below the
        /// heating setpoint, 0 when occupied and not, -1 when unoccupied; the fr and C1 to C3 flags
        /// follow the same 1/0/-1 scheme against the cooling setpoint and the three thresholds.
        /// </summary>
        private int m_ind_inconfort_ch;
        private int m_ind_inconfort_fr;
        private int m_ind_inconfort_C1_fr;
        private int m_ind_inconfort_C2_fr;
        private int m_ind_inconfort_C3_fr;
        /// <summary>
        /// Degrees below the heating setpoint for the current hour; zero unless ind_inconfort_ch is
        /// 1.
        /// </summary>
        private double m_ecart_op_inc_cons_ch;
        public int ind_inconfort_ch { get => m_ind_inconfort_ch; set => m_ind_inconfort_ch = value; }
        public int ind_inconfort_fr { get => m_ind_inconfort_fr; set => m_ind_inconfort_fr = value; }
        public int ind_inconfort_C1_fr { get => m_ind_inconfort_C1_fr; set => m_ind_inconfort_C1_fr = value; }
        public int ind_inconfort_C2_fr { get => m_ind_inconfort_C2_fr; set => m_ind_inconfort_C2_fr = value; }
        public int ind_inconfort_C3_fr { get => m_ind_inconfort_C3_fr; set => m_ind_inconfort_C3_fr = value; }
        public double ecart_op_inc_cons_ch { get => m_ecart_op_inc_cons_ch; set => m_ecart_op_inc_cons_ch = value; }
        private double m_ecart_op_inc_cons_fr;
        public double ecart_op_inc_cons_fr { get => m_ecart_op_inc_cons_fr; set => m_ecart_op_inc_cons_fr = value; }
        private double m_ecart_op_inc_C1_fr;
        public double ecart_op_inc_C1_fr { get => m_ecart_op_inc_C1_fr; set => m_ecart_op_inc_C1_fr = value; }
        private double m_ecart_op_inc_C2_fr;
        public double ecart_op_inc_C2_fr { get => m_ecart_op_inc_C2_fr; set => m_ecart_op_inc_C2_fr = value; }
        private double m_ecart_op_inc_C3_fr;
        public double ecart_op_inc_C3_fr { get => m_ecart_op_inc_C3_fr; set => m_ecart_op_inc_C3_fr = value; }
        /// <summary>
        /// Builds a new four-element array on each read, ordered cooling-setpoint gap, then C1, C2
        /// and C3 gaps, so writing into the returned array does not change the fields.
        /// </summary>
        public double[] ecart_op_inc_fr
        {
            get
            {
                double[] d_ecart_op_inc_fr = new double[4];
                d_ecart_op_inc_fr[0] = m_ecart_op_inc_cons_fr;
                d_ecart_op_inc_fr[1] = m_ecart_op_inc_C1_fr;
                d_ecart_op_inc_fr[2] = m_ecart_op_inc_C2_fr;
                d_ecart_op_inc_fr[3] = m_ecart_op_inc_C3_fr;
                return d_ecart_op_inc_fr;
            }
        }
        /// <summary>
        /// Previous day's outdoor temperatures, supplied by the caller; Calcul_Moyenne_Glissante
        /// averages entries 0 to 23.
        /// </summary>
        private double[] m_temp_ext_jprec;
        public double[] temp_ext_jprec { get => m_temp_ext_jprec; set => m_temp_ext_jprec = value; }
        /// <summary>
        /// Hourly series indexed by T_Simul; an occupancy value of 1 means occupied, and any other
        /// value is treated as unoccupied.
        /// </summary>
        private int[] m_ind_occ;
        public int[] ind_occ { get => m_ind_occ; set => m_ind_occ = value; }
        private double[] m_temp_cons_ch;
        public double[] temp_cons_ch { get => m_temp_cons_ch; set => m_temp_cons_ch = value; }
        private double[] m_temp_cons_fr;
        public double[] temp_cons_fr { get => m_temp_cons_fr; set => m_temp_cons_fr = value; }
        private double m_temp_operative_moy;
        public double temp_operative_moy { get => m_temp_operative_moy; set => m_temp_operative_moy = value; }
        /// <summary>
        /// Offsets added to the adaptive comfort line; because they increase, the C1 threshold is
        /// at most C2, which is at most C3, so a C3 flag of 1 implies C2 and C1 flags of 1.
        /// </summary>
        private int m_delta_op_inc_c1 = 2;
        private int m_delta_op_inc_c2 = 3;
        private int m_delta_op_inc_c3 = 4;
        /// <summary>
        /// Smoothing state that persists across hourly calls; Init does not reset it.
        /// </summary>
        private double m_temp_ext_moy_glissante_j; //J
        private double m_temp_ext_moy_glissante_j_1; // J-1
        private double m_temp_ext_moy_j; //variable intermédiaire
        private double m_seuil_temp_op_inc_max_c1;
        private double m_seuil_temp_op_inc_max_c2;
        private double m_seuil_temp_op_inc_max_c3;



        public COMETH_Indicateurs_Confort()
        {
            Init();
        }

        /// <summary>
        /// Sizes the hourly arrays to the simulation length, so T_Simul must stay below Duree_Simul
        /// or indexing throws; calling it again replaces any series already set.
        /// </summary>
        public void Init()
        {
            var N = Cadenceur.Duree_Simul.Valeur;
            m_temp_ext_jprec = new double[48];
            m_ind_occ = new int[N];
            m_temp_cons_ch = new double[N];
            m_temp_cons_fr = new double[N];
        }

        private void Calcul_Inconfort_froid()
        {
            var t = Cadenceur.T_Simul.Valeur;
            if (m_ind_occ[t] == 1)
            {
                // Strict comparison: an operative temperature exactly at the heating setpoint
                // yields 0.
                if (m_temp_operative_moy < m_temp_cons_ch[t])
                {
                    ind_inconfort_ch = 1;
                }
                else
                {
                    ind_inconfort_ch = 0;
                }
            }
            else
            {
                ind_inconfort_ch = -1;
            }
        }

        private void Calcul_Moyenne_Glissante()
        {
            double alpha = 0.8;
            int jour = Cadenceur.Jour_annee.Valeur - 1;
            // T_Simul is an integer index, so integer division makes this difference zero only at
            // multiples of 24: t=48 gives 2.0-2=0, while t=50 gives about 0.083, so the average
            // moves once per day.
            if (Cadenceur.T_Simul.Valeur / 24.0 - (Cadenceur.T_Simul.Valeur / 24) == 0)
            {
                // Jour_annee 1 gives jour 0; with no previous day, the smoothed mean starts at 0.
                if (jour == 0)
                {
                    m_temp_ext_moy_glissante_j = 0;
                }
                else
                {
                    double sum = 0;
                    for (int i = 0; i < 24; i++)
                    {
                        sum += m_temp_ext_jprec[i];
                    }
                    m_temp_ext_moy_j = sum / 24.0;
                    // Weight 0.8 on the previous smoothed value: a previous value of 10 and a
                    // daily mean of 15 give 0.8*10 + 0.2*15 = 11.
                    m_temp_ext_moy_glissante_j = alpha * m_temp_ext_moy_glissante_j_1 + (1 - alpha) * m_temp_ext_moy_j;
                }
            }
            // Runs every hour, so within a day j_1 equals j; at the next day boundary it supplies
            // the previous day's smoothed value.
            m_temp_ext_moy_glissante_j_1 = m_temp_ext_moy_glissante_j;
        }

        private void Calcul_seuil_temp_op_inc_max()
        {
            var t = Cadenceur.T_Simul.Valeur;
            // Each threshold is the higher of the cooling setpoint and 0.33*smoothed mean + 18.8 +
            // offset: a smoothed mean of 20 gives 25.4, hence 27.4, 28.4 and 29.4 unless the
            // setpoint is higher.
            m_seuil_temp_op_inc_max_c1 = Math.Max(m_temp_cons_fr[t], 0.33 * m_temp_ext_moy_glissante_j + 18.8 + m_delta_op_inc_c1);
            m_seuil_temp_op_inc_max_c2 = Math.Max(m_temp_cons_fr[t], 0.33 * m_temp_ext_moy_glissante_j + 18.8 + m_delta_op_inc_c2);
            m_seuil_temp_op_inc_max_c3 = Math.Max(m_temp_cons_fr[t], 0.33 * m_temp_ext_moy_glissante_j + 18.8 + m_delta_op_inc_c3);
        }
        private void Calcul_Inconfort_chaud()
        {
            var t = Cadenceur.T_Simul.Valeur;
            // Refreshes the smoothed mean and thresholds before the flags are compared, so this
            // hour uses current values.
            Calcul_Moyenne_Glissante();
            Calcul_seuil_temp_op_inc_max();

            if (m_ind_occ[t] == 1)
            {
                if (m_temp_operative_moy > m_temp_cons_fr[t])
                {
                    ind_inconfort_fr = 1;
                }
                else
                {
                    ind_inconfort_fr = 0;
                }
                if (m_temp_operative_moy > m_seuil_temp_op_inc_max_c1)
                {
                    ind_inconfort_C1_fr = 1;
                }
                else
                {
                    ind_inconfort_C1_fr = 0;
                }
                if (m_temp_operative_moy > m_seuil_temp_op_inc_max_c2)
                {
                    ind_inconfort_C2_fr = 1;
                }
                else
                {
                    ind_inconfort_C2_fr = 0;
                }
                if (m_temp_operative_moy > m_seuil_temp_op_inc_max_c3)
                {
                    ind_inconfort_C3_fr = 1;
                }
                else
                {
                    ind_inconfort_C3_fr = 0;
                }
            }
            else
            {
                ind_inconfort_fr = -1;
                ind_inconfort_C1_fr = -1;
                ind_inconfort_C2_fr = -1;
                ind_inconfort_C3_fr = -1;
            }
        }
        private void Calcul_Ecarts_Criteres_Inconfort()
        {
            var t = Cadenceur.T_Simul.Valeur;
            // The factor i*(i+1)*0.5 is 1 for a flag of 1 and 0 for flags 0 and -1, so a gap
            // survives only when discomfort was flagged: a heating setpoint of 19 and an operative
            // temperature of 17.5 give 1.5.
            ecart_op_inc_cons_ch = (ind_inconfort_ch * (ind_inconfort_ch + 1)) * 0.5 * Math.Max(0, m_temp_cons_ch[t] - m_temp_operative_moy);
            ecart_op_inc_cons_fr = (ind_inconfort_fr * (ind_inconfort_fr + 1)) * 0.5 * Math.Max(0, m_temp_operative_moy - m_temp_cons_fr[t]);
            ecart_op_inc_C1_fr = (ind_inconfort_C1_fr * (ind_inconfort_C1_fr + 1)) * 0.5 * Math.Max(0, m_temp_operative_moy - m_seuil_temp_op_inc_max_c1);
            ecart_op_inc_C2_fr = (ind_inconfort_C2_fr * (ind_inconfort_C2_fr + 1)) * 0.5 * Math.Max(0, m_temp_operative_moy - m_seuil_temp_op_inc_max_c2);
            ecart_op_inc_C3_fr = (ind_inconfort_C3_fr * (ind_inconfort_C3_fr + 1)) * 0.5 * Math.Max(0, m_temp_operative_moy - m_seuil_temp_op_inc_max_c3);
        }

        public void Run()
        {
            // The gap step reads the flags and thresholds written by the two previous steps in
            // this same call, so this order must hold.
            Calcul_Inconfort_froid();
            Calcul_Inconfort_chaud();
            Calcul_Ecarts_Criteres_Inconfort();
        }


    }
}
