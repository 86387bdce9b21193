/*
 * Works out how much of a space-heating request can be drawn from the lower zones of a hot-water
 * tank. Only water above the heating generator's maximum temperature counts as available. The
 * caller first sets the zone temperatures from the previous iteration, the request, that maximum
 * temperature and the ambient temperature. It then calls one of the two public methods, which
 * share the availability and cap steps. The drawn energy is read from Q_puise_ch_SSC and the
 * remainder from Q_rest.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension.Enums.RE2020.Extensions.Enums;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    internal class COMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC
    {
        /// <summary>
        /// Volumetric heat capacity of water, multiplied by a zone volume and a temperature excess
        /// to give energy; the same value is used in the tank thermostat class.
        /// </summary>
        private const double Rho_Cp_Eau = 1160.674;

        /// <summary>
        /// Variable d'entrée
        /// </summary>
        private double[] m_Theta_bz_iter_prec;
        public double[] Theta_bz_iter_prec { get { return m_Theta_bz_iter_prec; } set { m_Theta_bz_iter_prec = value; } }

        private double m_Q_req_ch;
        public double Q_req_ch { get { return m_Q_req_ch; } set { m_Q_req_ch = value; } }

        private double m_Theta_gen_ch_max;
        public double Theta_gen_ch_max { get { return m_Theta_gen_ch_max; } set { m_Theta_gen_ch_max = value; } }

        private double m_Theta_amb;
        public double Theta_amb { get { return m_Theta_amb; } set { m_Theta_amb = value; } }

        private double m_delta_reg_bcl_ch;
        public double delta_reg_bcl_ch { get { return m_delta_reg_bcl_ch; } set { m_delta_reg_bcl_ch = value; } }

        private Int32 m_z_ech_ch;
        public Int32 z_ech_ch { get { return m_z_ech_ch; } set { m_z_ech_ch = value; } }

        private Double[] m_v_z;
        public Double[] v_z { get { return m_v_z; } set { m_v_z = value; } }


        /// <summary>
        /// Variable de sortie
        /// </summary>
        private double m_Q_puise_ch_SSC;
        public double Q_puise_ch_SSC { get { return m_Q_puise_ch_SSC; } }

        protected double m_Q_rest;
        public double Q_rest { get { return m_Q_rest; } }

        //interne
        private double m_Q_sto_dispo_ch_SSC;
        private double m_Q_puise_ch_SSC_int;

        public DCalcul_Energie_Puise_et_Restante Calcul_Energie_Puise_et_Restante;

        public delegate void DCalcul_Energie_Puise_et_Restante();

        /// <summary>
        /// Constructeur à N2_E12-15
        /// </summary>
        /// <param name="aGestion_Regulation_Boucle_Chauffage_pour_SSC"></param>
        /// <param name="aMoteur_Gestion_Regulation_Thermostat_Ballon"></param>
        public COMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC(ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC aGestion_Regulation_Boucle_Chauffage_pour_SSC, IMoteur_Gestion_Regulation_Thermostat_Ballon aMoteur_Gestion_Regulation_Thermostat_Ballon = null)
        {
            // Four zones are allocated here, so the loops need z_ech_ch at most 3 unless the
            // caller replaces this array through Theta_bz_iter_prec.
            m_Theta_bz_iter_prec = new double[4];
            Copy(aGestion_Regulation_Boucle_Chauffage_pour_SSC);
        }

        public void Copy(ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC aGestion_Regulation_Boucle_Chauffage_pour_SSC)
        {
            m_delta_reg_bcl_ch = aGestion_Regulation_Boucle_Chauffage_pour_SSC.delta_reg_bcl_ch;
            m_v_z = aGestion_Regulation_Boucle_Chauffage_pour_SSC.v_z;
            // The input's z becomes the exchanger zone index, which bounds the availability sum
            // and picks the zone tested in the independent mode.
            m_z_ech_ch = aGestion_Regulation_Boucle_Chauffage_pour_SSC.z;
        }

        private void Calcul_Energie_disponible_Partie_Basse_Ballon()
        {
            double Somme = 0;
            // Inclusive bound: zones 0 through z_ech_ch are summed, so v_z needs at least z_ech_ch
            // + 1 entries. Example: z_ech_ch = 1, v_z = {0.1, 0.1}, temperatures {60, 50}, maximum
            // 55 gives 1160.674*0.1*5 + 0 = 580.337.
            for (Int32 i = 0; i <= m_z_ech_ch; i++)
            {
                Somme += (Rho_Cp_Eau * m_v_z[i] * Math.Max(0, (m_Theta_bz_iter_prec[i] - m_Theta_gen_ch_max)));
            }

            // Each term is already clamped at zero, so the sum is zero exactly when no summed zone
            // is hotter than Theta_gen_ch_max; both public methods rely on that zero test.
            m_Q_sto_dispo_ch_SSC = Math.Max(Somme, 0.0);
        }

        private void Calcul_Energie_Max_Puisable()
        {
            // Caps the draw at both the request and the stored energy, e.g. min(1000, 580.337) =
            // 580.337.
            m_Q_puise_ch_SSC_int = Math.Min(m_Q_req_ch, m_Q_sto_dispo_ch_SSC);
        }

        public void Calcul_Energie_Puise_et_Restante_ap_ch_Independant()
        {
            Calcul_Energie_disponible_Partie_Basse_Ballon();
            Calcul_Energie_Max_Puisable();
            // Partial mode: nothing is drawn if zone z_ech_ch - 1 is less than delta_reg_bcl_ch
            // above ambient (z_ech_ch must be at least 1) or if nothing is available. Otherwise
            // the capped amount is drawn, e.g. request 1000 with 580.337 available leaves Q_rest
            // 419.663.
            if ((m_Theta_bz_iter_prec[m_z_ech_ch - 1] - m_Theta_amb < m_delta_reg_bcl_ch) || (m_Q_sto_dispo_ch_SSC == 0.0))
            {
                m_Q_puise_ch_SSC = 0.0;
                m_Q_rest = m_Q_req_ch;
            }
            else
            {
                m_Q_puise_ch_SSC = m_Q_puise_ch_SSC_int;
                m_Q_rest = m_Q_req_ch - m_Q_puise_ch_SSC_int;
            }
        }

        public void Calcul_Energie_Puise_et_Restante_ap_ch_Raccorde()
        {
            Calcul_Energie_disponible_Partie_Basse_Ballon();
            Calcul_Energie_Max_Puisable();
            // All-or-nothing mode: the tank supplies only when it can cover the whole request.
            // With 580.337 available against 1000, nothing is drawn and Q_rest stays 1000. A zero
            // request with some storage available gives zero drawn and zero left.
            if ((m_Q_puise_ch_SSC_int < m_Q_req_ch) || (m_Q_sto_dispo_ch_SSC == 0.0))
            {
                m_Q_puise_ch_SSC = 0.0;
                m_Q_rest = m_Q_req_ch;
            }
            else
            {
                m_Q_puise_ch_SSC = m_Q_req_ch;
                m_Q_rest = 0.0;
            }
        }
    }
}
