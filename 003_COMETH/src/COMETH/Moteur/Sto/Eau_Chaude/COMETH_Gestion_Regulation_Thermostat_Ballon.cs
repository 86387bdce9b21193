/*
 * Decides whether a storage tank's thermostat calls for heat and how much power it asks for.
 * Calcul_fp_et_Puissance_Requise first sets the permission flag F_p from a schedule, which comes
 * from an extension if one was given and otherwise from type_gest_th. It then computes p_req_sto
 * from the zone temperatures and powers that the caller writes into the public arrays. The
 * constructor copies the parameters, sizes those arrays to n_zone and records the smallest zone
 * volume.
 */
using System;
using RE2020.Extensions.Production_Stockage;
using RE2020.Extensions.Interfaces_Extension.Enums.RE2020.Extensions.Enums;
using RE2020.Extensions;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    internal class COMETH_Gestion_Regulation_Thermostat_Ballon : COMETH_Objet
    {
        /// <summary>
        /// Variables d'entrée
        /// </summary>
        protected double[] m_theta_z_prec;
        private double[] m_theta_z_prec_h_2;
        private double[] m_p_e_z;
        private double m_p_ap_t_prec;

        protected double m_qw_sto_unit_e;
        protected double m_theta_ecs_max;
        protected double m_theta_ch_max;

        protected double[] m_Theta_bz_iter_prec;

        /// <summary>
        /// Volumetric heat capacity of water; it converts the volume times a temperature gap into
        /// the energy term of the power request.
        /// </summary>
        private const double m_Rho_Cp_Eau = 1160.674;  // kWh/(m3.K)  Avant 1163.0
        private double[] m_v_z;

        /// <summary>
        /// 1 selects the night schedule and 2 the day schedule; any other value means permanent
        /// heating.
        /// </summary>
        private Int32 m_type_gest_th;

        private double m_theta_c;
        private double m_delta_theta;
        private Int32 m_z;
        private Int32 m_z_reg;
        protected Int32 m_n_zone;

        /// <summary>
        /// Variables de sortie
        /// </summary>
        private double m_p_req_sto;
        protected double m_v_p;

        /// <summary>
        /// Variable interne
        /// </summary>
        private double m_vp_tot;
        protected double m_qw_sto_unit_report_e;

        /// <summary>
        /// Permission flag: 1 lets the tank request heat, 0 forces p_req_sto to zero.
        /// </summary>
        private Int32 m_f_p;
        protected double m_v_zone_min;




        public double[] theta_z_prec { get { return m_theta_z_prec; } set { m_theta_z_prec = value; } }
        public double[] theta_z_prec_h_2 { get { return m_theta_z_prec_h_2; } set { m_theta_z_prec_h_2 = value; } }
        public double[] p_e_z { get { return m_p_e_z; } set { m_p_e_z = value; } }
        public double p_ap_t_prec { set { m_p_ap_t_prec = value; } }

        public double qw_sto_unit_e { set { m_qw_sto_unit_e = value; } }

        public double theta_ecs_max { get { return m_theta_ecs_max; } set { m_theta_ecs_max = value; } }
        public double theta_ch_max { get { return m_theta_ch_max; } set { m_theta_ch_max = value; } }

        public double[] Theta_bz_iter_prec { get { return m_Theta_bz_iter_prec; } set { m_Theta_bz_iter_prec = value; } }

        public double theta_c { get { return m_theta_c; } set { m_theta_c = value; } }
        public double delta_theta { get { return m_delta_theta; } set { m_delta_theta = value; } }
        public Int32 z { get { return m_z; } set { m_z = value; } }
        public Int32 z_reg { get { return m_z_reg; } set { m_z_reg = value; } }
        public double[] v_z { get { return m_v_z; } set { m_v_z = value; } }
        public Int32 type_gest_th { get { return m_type_gest_th; } set { m_type_gest_th = value; } }




        public Int32 n_zone { get { return m_n_zone; } set { m_n_zone = value; } }
        public double p_req_sto { get { return m_p_req_sto; } }

        public double vp_tot { get { return m_vp_tot; } set { m_vp_tot = value; } }
        public Int32 F_p { get { return m_f_p; } }

        public double v_zone_min { get { return m_v_zone_min; } set { m_v_zone_min = value; } }

        private IMoteur_Gestion_Regulation_Thermostat_Ballon m_Gestion_Regulation_Thermostat_Ballon_Extension = null;

        /// <summary>
        /// Constructeur à N2_E7-8
        /// </summary>
        /// <param name="aGestion_Regulation_ballon"></param>
        /// <param name="aGestion_Regulation_Thermostat_Ballon"></param>
        public COMETH_Gestion_Regulation_Thermostat_Ballon(ICOMETH_Gestion_Regulation_Thermostat_Ballon aGestion_Regulation_Thermostat_Ballon, IMoteur_Gestion_Regulation_Thermostat_Ballon aMoteur_Gestion_Regulation_Thermostat_Ballon)
        {
            // Copy must run first because it supplies n_zone, which sizes every array below.
            Copy(aGestion_Regulation_Thermostat_Ballon);
            m_Gestion_Regulation_Thermostat_Ballon_Extension = aMoteur_Gestion_Regulation_Thermostat_Ballon;
            // The arrays start as zeros; the caller fills them through the setters before each
            // computation.
            m_theta_z_prec = new double[m_n_zone];
            m_theta_z_prec_h_2 = new double[m_n_zone];
            m_p_e_z = new double[m_n_zone];
            m_Theta_bz_iter_prec = new double[m_n_zone];

            // calcul de v_zone_min
            m_v_zone_min = m_v_z[0];
            // Assumes n_zone is at least 1 and v_z holds n_zone entries, so the scan over zones 1
            // to n_zone - 1 against v_z[0] stays in range.
            for (int i = 1; i < m_n_zone; i++)
            {
                m_v_zone_min = Math.Min(m_v_zone_min, m_v_z[i]);
            }
        }

        public void Copy(ICOMETH_Gestion_Regulation_Thermostat_Ballon aGestion_Regulation_Thermostat_Ballon)
        {
            m_theta_c = aGestion_Regulation_Thermostat_Ballon.theta_c;
            m_delta_theta = aGestion_Regulation_Thermostat_Ballon.delta_theta;
            m_z = aGestion_Regulation_Thermostat_Ballon.z;
            m_z_reg = aGestion_Regulation_Thermostat_Ballon.z_reg;
            m_v_z = aGestion_Regulation_Thermostat_Ballon.v_z;
            m_type_gest_th = aGestion_Regulation_Thermostat_Ballon.type_gest_th;
            m_n_zone = aGestion_Regulation_Thermostat_Ballon.n_zone;
        }

        private void Calcul_de_f_p(bool IsBase)
        {
            // With an extension, IsBase chooses between its base and backup schedule types. A type
            // outside the three handled cases leaves m_f_p at its previous value.
            if (m_Gestion_Regulation_Thermostat_Ballon_Extension != null)
            {
                RT_Gestion_Thermostat_Ballon_Extension m_ext;
                if (IsBase)
                    m_ext = m_Gestion_Regulation_Thermostat_Ballon_Extension.Data.Type_gestion_th_base;
                else
                    m_ext = m_Gestion_Regulation_Thermostat_Ballon_Extension.Data.Type_gestion_th_appoint;
                switch (m_ext)
                {
                    case RT_Gestion_Thermostat_Ballon_Extension.Permanent: Chauffage_permanent(); break;
                    case RT_Gestion_Thermostat_Ballon_Extension.Nuit: Chauffage_de_nuit(); break;
                    case RT_Gestion_Thermostat_Ballon_Extension.Programm_nuit: m_f_p = m_Gestion_Regulation_Thermostat_Ballon_Extension.Calcul_de_f_p(); break;
                }
            }
            else
            {
                // Without an extension, IsBase is ignored and the tank's own type_gest_th picks
                // the schedule.
                if (type_gest_th == 1)
                {   // Chauffage de nuit
                    Chauffage_de_nuit();
                }
                else if (type_gest_th == 2)
                {   // Chauffage de jour
                    Chauffage_de_jour();
                }
                else
                { // Fonctionnement permanent
                    Chauffage_permanent();
                }
            }
        }

        private void Chauffage_de_nuit()
        {
            int j = this.Cadenceur.Heure_Legal.Valeur;
            // Heating is allowed only for legal hours above 23 or below 5, so hour 3 gives 1 and
            // hour 5 gives 0.
            if (j > 23 || j < 5)
            {
                m_f_p = 1;
            }
            else
            {
                m_f_p = 0;
            }
        }

        private void Chauffage_de_jour()
        {
            int j = this.Cadenceur.Heure_Legal.Valeur;
            // Heating is allowed only from hour 11 to hour 16; hours 10 and 17 both give 0.
            if (j > 10 && j < 17)
            {
                m_f_p = 1;
            }
            else
            {
                m_f_p = 0;
            }
        }

        private void Chauffage_permanent()
        {
            m_f_p = 1;
        }

        private bool Zone_Recoit_Chaleur(int zone, bool IsBase)
        {
            if (m_Gestion_Regulation_Thermostat_Ballon_Extension != null)
            {
                // The extension receives every threshold and array and makes the whole decision.
                return m_Gestion_Regulation_Thermostat_Ballon_Extension.Zone_Recoit_Chaleur(zone, IsBase, m_theta_c, m_Rho_Cp_Eau, m_vp_tot, m_z_reg, m_delta_theta, m_theta_z_prec, m_theta_z_prec_h_2, m_v_z, m_p_e_z);
            }
            else if (IsBase)
            {
                // Base heating first checks that the zone is below the setpoint plus the rise its
                // power p_e_z would cause in its volume. Example: theta_c 55, p_e_z 1160.674 and v
                // 0.5 give a 57 threshold, so a zone at 56 goes on to the hysteresis test.
                if (m_theta_z_prec[zone] < (m_theta_c + m_p_e_z[zone] / (m_v_z[zone] * m_Rho_Cp_Eau)))
                    return IsZoneChauffe();
                else
                    return false;
            }
            else
                return IsZoneChauffe();
        }

        private bool IsZoneChauffe()
        {
            bool res = false;

            // The test runs on the regulation zone z_reg, with 55 as the setpoint and 5 as delta
            // in the examples. Heating is on if water is being drawn (vp_tot > 0) or the zone is
            // at or below theta_c - delta, e.g. 49. Inside the band it stays on only while
            // warming: 52 after 51 gives true, 52 after 53 gives false.
            if ((m_vp_tot > 0.0) || (m_theta_z_prec[m_z_reg] <= m_theta_c - m_delta_theta) || ((m_theta_c - m_delta_theta <= m_theta_z_prec[m_z_reg]) && (m_theta_z_prec[m_z_reg] < (m_theta_c - 0.001) && m_theta_z_prec_h_2[m_z_reg] < m_theta_z_prec[m_z_reg])))
            {
                res = true;
            }

            return res;
        }

        private void Calcul_Puissance_Requise(bool IsBase)
        {
            // The schedule wins: with F_p at 0, no power is requested, whatever the temperatures.
            if (m_f_p == 0)
            {
                m_p_req_sto = 0.0;
            }
            else
            {
                // The decision uses theta_z_prec, while the energy below uses Theta_bz_iter_prec.
                if (Zone_Recoit_Chaleur(m_z, IsBase))
                {
                    Double v = 0;
                    Double sigmavk = 0;
                    Double PemD = 0;

                    // Sums the volume, volume-weighted temperature and zone power from zone m_z up
                    // to the top zone.
                    for (int kk = m_z; kk < m_n_zone; kk++)
                    {
                        v += m_v_z[kk];
                        sigmavk += m_v_z[kk] * m_Theta_bz_iter_prec[kk];
                        PemD += m_p_e_z[kk];
                    }

                    // Energy to raise the volume-weighted mean of those zones to theta_c, plus
                    // their powers, clamped at zero. Example: volumes {0.1, 0.1} at {50, 54} with
                    // theta_c 55 give v 0.2, mean 52 and 1160.674*0.2*3 = 696.4 before PemD. m_z
                    // must be below n_zone with a positive summed volume, otherwise the division
                    // gives NaN.
                    m_p_req_sto = Math.Max(m_Rho_Cp_Eau * (v * (m_theta_c - sigmavk / v)) + PemD, 0.0);
                }
                else
                {
                    m_p_req_sto = 0.0;
                }
            }
        }

        public void Calcul_fp_et_Puissance_Requise(bool IsBase)
        {
            // The flag must be set first because Calcul_Puissance_Requise reads m_f_p.
            Calcul_de_f_p(IsBase);
            // The unit storage input is reset to zero on every call, so a value set through
            // qw_sto_unit_e does not survive this method.
            m_qw_sto_unit_e = 0;            // Getting initialized - COSIE V1
            m_qw_sto_unit_e = 0;
            Calcul_Puissance_Requise(IsBase);

        }
    }
}
