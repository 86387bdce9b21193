/*
 * Simulates a hot-water storage tank split into zones by volume, with temperatures that must not
 * fall as the zone index rises. Init copies the initial temperatures into every history array and
 * splits the loss coefficient and height by volume share. Per sub-step, callers apply losses, heat
 * input, injection, draw-off or exchanger extraction to Theta_bz, starting from
 * Theta_bz_iter_prec. Each of those methods except Calcul_Temperature_Pendant_Puisage and
 * Calcul_Temperature_Pendant_Echange_Thermique writes the result back into Theta_bz_iter_prec
 * itself; those two do it through Melange_Et_Ecrete_Temperatures. Mixing is called by every
 * temperature update except injection; it averages inverted neighbouring zones, and capping at
 * theta_max follows it. Init_Temp_Pas_de_Temps_Suivant then moves the result into the time-step
 * history.
 */
using System;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Moteur.Sto.Eau_Chaude
{
    internal class COMETH_Ballon_Stockage : COMETH_Objet
    {
        public delegate void Initialise();

        #region Propriétés

        /// <summary>
        /// Volume drawn per call of Calcul_Temperature_Pendant_Puisage; it weights both the
        /// incoming water and each zone's remaining water.
        /// </summary>
        private double m_v_p;

        public double v_p
        {
            get { return m_v_p; }
            set { m_v_p = value; }
        }

        /// <summary>
        /// Heat added per zone, applied by Calcul_Temperature_Apres_Multi_Puisage; exchanger
        /// extraction subtracts from it, and Init_Piz resets it.
        /// </summary>
        private double[] m_p_iz;

        public double[] p_iz
        {
            get { return m_p_iz; }
            set { m_p_iz = value; }
        }

        /// <summary>
        /// Working temperatures between sub-steps of one time step; each temperature update starts
        /// from these and stores its result back here.
        /// </summary>
        private double[] m_Theta_bz_iter_prec;

        public double[] Theta_bz_iter_prec
        {
            get { return m_Theta_bz_iter_prec; }
            set { m_Theta_bz_iter_prec = value; }
        }

        /// <summary>
        /// Converts between energy and volume times temperature difference in every heat balance
        /// below.
        /// </summary>
        private const double m_Rho_Cp_Eau = 1160.674;

        private double m_v_tot;

        public double v_tot
        {
            get { return m_v_tot; }
        }

        private double[] m_v_z;

        #region v_z

        public double[] v_z
        {
            get { return m_v_z; }
            set { m_v_z = value; }
        }

        #endregion

        /// <summary>
        /// Initial zone temperatures taken from the data object; Init copies them into every
        /// temperature array.
        /// </summary>
        private double[] m_Theta_initiale_z;

        private double m_v_ap;

        public double v_ap
        {
            get { return m_v_ap; }
            set { m_v_ap = value; }
        }

        /// <summary>
        /// Overall loss coefficient; Init splits it into the per-zone m_u_z by volume share.
        /// </summary>
        private double m_ua_s;

        public double ua_s
        {
            get { return m_ua_s; }
            set { m_ua_s = value; }
        }

        private int m_n_zone;

        public int n_zone
        {
            get { return m_n_zone; }
            set { m_n_zone = value; }
        }

        public double v_zone_min { get; set; }

        private double m_theta_max;

        public double theta_max
        {
            get { return m_theta_max; }
            set { m_theta_max = value; }
        }

        private double m_hech_base;

        public double hech_base
        {
            get { return m_hech_base; }
            set { m_hech_base = value; }
        }

        private double m_hech_appoint;

        public double hech_appoint
        {
            get { return m_hech_appoint; }
            set { m_hech_appoint = value; }
        }

        public int[] z_inj { get; set; }

        public int[] z_p { get; set; }

        /// <summary>
        /// Temperatures at the end of the current time step, then the previous and the one before,
        /// rotated by Init_Temp_Pas_de_Temps_Suivant.
        /// </summary>
        private double[] m_Theta_bz_t;

        public double[] Theta_bz_t
        {
            get { return m_Theta_bz_t; }
        }

        private double[] m_u_z;

        private double m_p_e;

        public double p_e
        {
            get { return m_p_e; }
        }

        private double[] m_theta_bz_t_prec;

        public double[] theta_bz_t_prec
        {
            get { return m_theta_bz_t_prec; }
            set { m_theta_bz_t_prec = value; }
        }

        private double[] m_theta_bz_t_prec_2;

        public double[] theta_bz_t_prec_2
        {
            get { return m_theta_bz_t_prec_2; }
        }

        private double m_theta_amb;

        private double[] m_p_e_z;

        public double[] p_e_z
        {
            get { return m_p_e_z; }
        }

        private double[] m_p_e_z_prec;

        public double[] p_e_z_prec
        {
            get { return m_p_e_z_prec; }
        }

        private double[] m_Theta_bz;

        public double[] Theta_bz
        {
            get { return m_Theta_bz; }
            set { m_Theta_bz = value; }
        }

        private double[] m_theta_b_moy;

        /// <summary>
        /// Each zone's share of the total volume, used as its share of the tank height by the
        /// exchanger methods; allocated only in Init.
        /// </summary>
        private double[] m_Rat_h;

        #endregion

        #region Constructeurs

        /// <summary>
        /// Copy must run before the loops, since it sets m_n_zone and m_v_z that the totals and
        /// array sizes depend on.
        /// </summary>
        public COMETH_Ballon_Stockage(ICOMETH_Data_Ballon_Stockage aSTO_Ballon)
        {
            Name = aSTO_Ballon.Name;
            Copy(aSTO_Ballon);
            m_v_tot = 0;

            for(int i = 0; i < m_n_zone; i++)
            {
                m_v_tot += m_v_z[i];
            }

            m_Theta_bz_t = new double[m_n_zone];
            m_theta_bz_t_prec = new double[m_n_zone];
            m_theta_bz_t_prec_2 = new double[m_n_zone];
            m_Theta_bz = new double[m_n_zone];
            p_iz = new double[m_n_zone];
            m_u_z = new double[m_n_zone];
            m_p_e_z_prec = new double[m_n_zone];
            m_p_e_z = new double[m_n_zone];
            m_theta_b_moy = new double[m_n_zone];
            m_Theta_bz_iter_prec = new double[m_n_zone];
            z_inj = new int[3];
            z_p = new int[3];
            // Smallest zone volume, found by scanning from zone 0; reading m_v_z[0] requires at
            // least one zone.
            v_zone_min = m_v_z[0];

            for (int i = 1; i < m_n_zone; i++)
            {
                v_zone_min = Math.Min(v_zone_min, m_v_z[i]);
            }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Takes the zone count, a copy of the zone volumes, and the loss, temperature and
        /// exchanger parameters from the data object.
        /// </summary>
        public void Copy(ICOMETH_Data_Ballon_Stockage aSTO_Ballon)
        {
            m_n_zone = aSTO_Ballon.n_zone;
            m_v_z = new double[m_n_zone];
            aSTO_Ballon.v_z.CopyTo(m_v_z, 0);
            m_ua_s = aSTO_Ballon.UA_S;
            m_theta_max = aSTO_Ballon.Theta_Max;
            m_hech_base = aSTO_Ballon.hech_base;
            m_hech_appoint = aSTO_Ballon.hech_appoint;
            m_Theta_initiale_z = aSTO_Ballon.Theta_initiale_z;
        }

        /// <summary>
        /// Must follow construction and precede Calcul_pertes and the exchanger methods. Example:
        /// ua_s 2 with volumes 0.1 and 0.3 gives m_u_z 0.5 and 1.5 and m_Rat_h 0.25 and 0.75.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < m_n_zone; i++)
            {
                m_u_z[i] = m_ua_s * m_v_z[i] / m_v_tot;
                m_theta_bz_t_prec[i] = m_Theta_initiale_z[i];
                m_Theta_bz_t[i] = m_Theta_initiale_z[i];
                m_theta_bz_t_prec[i] = m_Theta_initiale_z[i];
                m_Theta_bz_t[i] = m_Theta_initiale_z[i];
                m_Theta_bz_iter_prec[i] = m_Theta_initiale_z[i];
                m_theta_bz_t_prec_2[i] = m_Theta_initiale_z[i];
            }

            m_Rat_h = new double[m_n_zone];
            for (int i = 0; i < m_n_zone; i++)
            {
                m_Rat_h[i] = m_v_z[i] / m_v_tot;
            }
        }

        public void Init_Piz()
        {
            for (int i = 0; i < m_n_zone; i++)
            {
                m_p_iz[i] = 0;
            }
        }

        public void Init_Pez()
        {
            for (int i = 0; i < m_n_zone; i++)
            {
                m_p_e_z[i] = 0;
            }
        }

        /// <summary>
        /// Losses use the temperatures at the end of the previous time step, not the working ones,
        /// so they stay fixed across sub-steps. A zone colder than ambient gives a negative loss,
        /// which heats it in later balances.
        /// </summary>
        public void Calcul_pertes(double a_Theta_amb)
        {
            m_theta_amb = a_Theta_amb;
            m_p_e = 0;

            for (int i = 0; i < m_n_zone; i++)
            {
                m_p_e_z[i] = m_u_z[i] * (m_theta_bz_t_prec[i] - m_theta_amb);
                m_p_e += m_p_e_z[i];
                m_p_e_z_prec[i] = m_p_e_z[i];
            }
        }

        /// <returns>double[2] : [0] : Zone max, [1] : hauteur resiudelle </returns>
        public double[] Calcul_Z_max_echangeur_et_Hrest(double a_Rat_hech, int a_z_ech)
        {
            double[] l_z_max_et_h_rest = new double[2];
            int l_z_max = 0;
            double l_h_rest = 0;
            // Entry k holds the summed height share from zone a_z_ech up to zone a_z_ech + k. The
            // buffer has 4 - a_z_ech entries, so this assumes at most four zones.
            double[] l_hauteur_totale_depuis_le_bas_de_l_echangeur = new double[4 - a_z_ech];
            for (int i = a_z_ech; i < m_n_zone; i++)
            {
                for (int j = i; j < m_n_zone; j++)
                {
                    l_hauteur_totale_depuis_le_bas_de_l_echangeur[j - a_z_ech] += m_Rat_h[i];
                }
            }

            // Finds the first zone whose cumulative height reaches the exchanger height. Example:
            // shares 0.25 each, a_z_ech 1, a_Rat_hech 0.4 give sums 0.25, 0.5 and 0.75, so zone 2
            // with remainder 0.15. A height beyond every sum leaves both results at 0.
            if (a_Rat_hech <= l_hauteur_totale_depuis_le_bas_de_l_echangeur[0])
            {
                l_z_max = a_z_ech;
                l_h_rest = a_Rat_hech;
            }
            else
            {
                for (int i = 1; i < (m_n_zone - a_z_ech); i++)
                {
                    if (a_Rat_hech <= l_hauteur_totale_depuis_le_bas_de_l_echangeur[i])
                    {
                        l_z_max = i + a_z_ech;
                        l_h_rest = a_Rat_hech - l_hauteur_totale_depuis_le_bas_de_l_echangeur[i - 1];
                        break;
                    }
                }
            }
            l_z_max_et_h_rest[0] = l_z_max;
            l_z_max_et_h_rest[1] = l_h_rest;
            return l_z_max_et_h_rest;
        }

        public double Calcul_Temperature_Moyenne_Vue_Par_Un_Echangeur(double a_Rat_hech, int a_z_ech, int m_z_max_echangeur, double m_hrest)
        {
            // Averages the working and previous-step temperature of every zone, giving the mean
            // over the step.
            for (int i = 0; i < m_n_zone; i++)
            {
                m_theta_b_moy[i] = (m_Theta_bz[i] + m_theta_bz_t_prec[i]) / 2;
            }

            // A zero exchanger height reads only its base zone and avoids dividing by zero below.
            if (a_Rat_hech == 0)
            {
                return m_theta_b_moy[a_z_ech];
            }

            // Height-weighted mean: full zones from a_z_ech below m_z_max_echangeur, plus the
            // partial top zone weighted by m_hrest. With the example above this is (theta1 × 0.25
            // + theta2 × 0.15) / 0.4.
            double temp = 0;
            for (int i = a_z_ech; i < m_z_max_echangeur; i++)
            {
                temp += m_theta_b_moy[i] * m_Rat_h[i];
            }
            temp += m_theta_b_moy[m_z_max_echangeur] * m_hrest;
            temp /= a_Rat_hech;
            return temp;
        }

        /// <summary>
        /// Ecrêtage de la température du ballon à la température maximale fixée
        /// </summary>
        private void Ecrete_Temperature()
        {
            for (int i = 0; i < m_n_zone; i++)
            {
                m_Theta_bz[i] = Math.Min(m_Theta_bz[i], m_theta_max);
            }
        }

        /// <summary>
        /// Calcul des températures dans chaque tranche de stockage
        /// </summary>
        public void Calcul_Temperature_Apres_Multi_Puisage()
        {
            // Net heat over zone heat capacity gives the rise. Example: p_iz equal to
            // m_Rho_Cp_Eau, no loss and a volume of 1 add one degree.
            for (int i = 0; i < m_n_zone; i++)
            {
                m_Theta_bz[i] = m_Theta_bz_iter_prec[i] + ((m_p_iz[i] - m_p_e_z[i]) / (m_v_z[i] * m_Rho_Cp_Eau));
            }

            Melange_Zones();

            Ecrete_Temperature();

            m_Theta_bz.CopyTo(m_Theta_bz_iter_prec, 0);
        }

        /// <summary>
        /// Calcul des températures dans chaque tranche de stockage - avec injection d'eau dans le ballon
        /// </summary>
        public void Calcul_Temperature_Apres_Injection_2018(double aTheta_Injectee, double aQ_fou_sto)
        {
            // Volume of injected water that the supplied energy can bring from the zone-0
            // temperature up to aTheta_Injectee.
            double fraction_de_debit_qui_entre = 0;

            int zone_depuis_la_base = n_zone - 1;

            double energie_fournie = aQ_fou_sto;

            int z = 0;

            for (z = 0; z < m_n_zone; z++)
            {
                // Losses are applied first and stored, so the injection below works on cooled
                // temperatures.
                m_Theta_bz[z] = m_Theta_bz_iter_prec[z] - (m_p_e_z[z] / (m_v_z[z] * m_Rho_Cp_Eau));
            }

            m_Theta_bz.CopyTo(m_Theta_bz_iter_prec, 0);

            z = n_zone - 1;

            double qInjCmb = aQ_fou_sto;

            // Injection enters at the highest zone and only when that zone is colder than the
            // injected water; otherwise the fraction stays 0 and the zones below are only
            // rewritten from the unchanged working temperatures.
            if (m_Theta_bz_iter_prec[z] < aTheta_Injectee)
                fraction_de_debit_qui_entre = qInjCmb / (m_Rho_Cp_Eau * (aTheta_Injectee - m_Theta_bz_iter_prec[0]));

            // While the fraction fills a whole zone, that zone takes the injected temperature,
            // every lower zone takes the previous temperature of the zone above, and the energy
            // used is deducted before recomputing the fraction one zone lower.
            while (fraction_de_debit_qui_entre >= v_z[z])
            {
                m_Theta_bz[z] = aTheta_Injectee;

                zone_depuis_la_base = z - 1;

                while (zone_depuis_la_base >= 0)
                {
                    m_Theta_bz[zone_depuis_la_base] = m_Theta_bz_iter_prec[zone_depuis_la_base + 1];
                    zone_depuis_la_base--;
                }

                energie_fournie -= v_z[z] * m_Rho_Cp_Eau * (aTheta_Injectee - m_Theta_bz_iter_prec[0]);

                if (m_Theta_bz[0] < aTheta_Injectee)
                {
                    //Calcul de la nouvelle fraction qui entre
                    fraction_de_debit_qui_entre = energie_fournie / (m_Rho_Cp_Eau * (aTheta_Injectee - m_Theta_bz[0]));
                    z--;
                }
                else
                {
                    fraction_de_debit_qui_entre = 0;
                    z--;
                    break;
                }
                m_Theta_bz.CopyTo(m_Theta_bz_iter_prec, 0);
            }

            // The leftover fraction partly mixes into the current zone. Example: fraction 0.1 at
            // 60 into a 0.2 zone at 40 gives (0.1 × 60 + 0.1 × 40) / 0.2 = 50; each lower zone
            // then mixes the same fraction from the zone above.
            zone_depuis_la_base = z;
            if (zone_depuis_la_base >= 0)
            {
                m_Theta_bz[zone_depuis_la_base] = ((fraction_de_debit_qui_entre * aTheta_Injectee) + (v_z[zone_depuis_la_base] - fraction_de_debit_qui_entre) * m_Theta_bz_iter_prec[zone_depuis_la_base]) / v_z[zone_depuis_la_base];
                zone_depuis_la_base--;
            }

            while (zone_depuis_la_base >= 0)
            {
                m_Theta_bz[zone_depuis_la_base] = ((fraction_de_debit_qui_entre * m_Theta_bz_iter_prec[zone_depuis_la_base + 1]) + (v_z[zone_depuis_la_base] - fraction_de_debit_qui_entre) * m_Theta_bz_iter_prec[zone_depuis_la_base]) / v_z[zone_depuis_la_base];
                zone_depuis_la_base--;
            }

            m_Theta_bz.CopyTo(m_Theta_bz_iter_prec, 0);
        }

        /// <summary>
        /// The previous step must be saved into the older copy before being overwritten, or both
        /// would hold the same values.
        /// </summary>
        public void Init_Temp_Pas_de_Temps_Suivant()
        {
            m_Theta_bz.CopyTo(m_Theta_bz_t, 0);
            m_theta_bz_t_prec.CopyTo(m_theta_bz_t_prec_2, 0);
            m_Theta_bz.CopyTo(m_theta_bz_t_prec, 0);
        }

        public void Calcul_Temperature_Pendant_Puisage(double aTheta_Entrant, int azinj, int azp)
        {
            // azinj and azp are one-based zone numbers. The checked block only affects the integer
            // index arithmetic, not the double calculations.
            checked
            {
                // The draw volume enters the inlet zone at aTheta_Entrant. Example: zone 0.2 at
                // 40, draw 0.05 at 10 gives (40 × 0.15 + 10 × 0.05) / 0.2 = 32.5; each zone up to
                // azp then receives the same volume from the zone below.
                m_Theta_bz[azinj - 1] = ((m_Theta_bz_iter_prec[azinj - 1] * (m_v_z[azinj - 1] - m_v_p)) + (aTheta_Entrant * m_v_p)) / m_v_z[azinj - 1];

                for (int z = azinj; z < azp; z++)
                {
                    m_Theta_bz[z] = ((m_Theta_bz_iter_prec[z] * (m_v_z[z] - m_v_p)) + (m_Theta_bz_iter_prec[z - 1] * m_v_p)) / m_v_z[z];
                }
            }
            Melange_Et_Ecrete_Temperatures();
        }

        public void Calcul_Temperature_Pendant_Echange_Thermique(double[] a_Q_preleve, int az_ech_bas, int az_ech_haut)
        {
            // Bounds are zero-based and inclusive; zones outside keep their current Theta_bz. The
            // extraction is also recorded as negative input in p_iz.
            for (int z = az_ech_bas; z <= az_ech_haut; z++)
            {
                m_Theta_bz[z] = m_Theta_bz_iter_prec[z] - (a_Q_preleve[z] / (m_v_z[z] * m_Rho_Cp_Eau));
                m_p_iz[z] -= a_Q_preleve[z];
            }
            Melange_Et_Ecrete_Temperatures();
        }

        public double Calcul_Q_Maximale_Dispo(double aTheta_entrant, int az_bas, int az_haut)
        {
            double l_q_max = 0;

            // Bounds are one-based, unlike the exchanger method. Zones colder than the incoming
            // water add nothing, so the result is never negative.
            for (int z = az_bas - 1; z <= az_haut - 1; z++)
            {
                l_q_max += m_v_z[z] * m_Rho_Cp_Eau * Math.Max(0, m_Theta_bz[z] - aTheta_entrant);
            }

            return l_q_max;
        }

        public void Melange_Et_Ecrete_Temperatures()
        {
            Melange_Zones();

            Ecrete_Temperature();

            m_Theta_bz.CopyTo(m_Theta_bz_iter_prec, 0);
        }

        private void Melange_Zones()
        {
            // Each pass tries starting zones in order and stops at the first that mixed, then
            // restarts from zone 0. Passes repeat until Is_Correctement_Melange accepts the
            // profile.
            int zone_actuelle = 0;
            bool recommence = true;
            while (!Is_Correctement_Melange())
            {
                while ((recommence) && (zone_actuelle < (m_n_zone - 1)))
                {
                    recommence = !Melange_Zones_Unefois(zone_actuelle);
                    zone_actuelle++;
                }
                zone_actuelle = 0;
                recommence = true;
            }
        }

        private bool Melange_Zones_Unefois(int a_zone_de_depart)
        {
            // l_somme_vol holds cumulative volumes from the start zone, while l_somme_vol_X_theta
            // holds each zone's own volume times temperature.
            int l_nb_zones_concernees = m_n_zone - a_zone_de_depart;
            double[] l_somme_vol_X_theta = new double[l_nb_zones_concernees];
            double[] l_somme_vol = new double[l_nb_zones_concernees];
            bool l_mixage = false;
            for (int i = a_zone_de_depart; i < m_n_zone; i++)
                l_somme_vol[i - a_zone_de_depart] = 0;

            for (int i = a_zone_de_depart; i < m_n_zone; i++)
            {
                l_somme_vol_X_theta[i - a_zone_de_depart] = m_Theta_bz[i] * m_v_z[i];
                for (int j = i; j < m_n_zone; j++)
                {
                    l_somme_vol[j - a_zone_de_depart] += m_v_z[i];
                }
            }

            bool l_boucle = true;
            double tempmoy = 0;
            double somvol = 0;
            int zone = a_zone_de_depart;
            while (l_boucle)
            {
                somvol = l_somme_vol_X_theta[zone - a_zone_de_depart];
                tempmoy = somvol / l_somme_vol[zone - a_zone_de_depart];
                // Absorbs upper zones while the running volume-weighted mean exceeds the next
                // zone. Example: temperatures 50, 40, 60 with equal volumes: mean 50 > 40, so mean
                // 45, which is not above 60, so zones 0 and 1 become 45.
                while (tempmoy > m_Theta_bz[zone + 1])
                {
                    zone++;
                    somvol += l_somme_vol_X_theta[zone - a_zone_de_depart];
                    tempmoy = somvol / l_somme_vol[zone - a_zone_de_depart];
                    l_boucle = true;
                    if (zone == m_n_zone - 1)
                    {
                        break;
                    }
                }
                l_boucle = false;
                // Only a merge of two or more zones counts as mixing; the outer loop always runs
                // once.
                if (zone != a_zone_de_depart)
                {
                    for (int i = a_zone_de_depart; i <= zone; i++)
                    {
                        m_Theta_bz[i] = tempmoy;
                    }
                    l_mixage = true;
                }
            }
            return l_mixage;
        }

        private bool Is_Correctement_Melange()
        {
            // Allows a zone to exceed the one above it by up to 0.01 before it counts as inverted.
            double energie_acceptee = 0.01;
            bool correct_melange = true;
            for (int i = 0; i < (m_n_zone - 1); i++)
            {
                correct_melange &= m_Theta_bz[i] <= m_Theta_bz[i + 1] + energie_acceptee;
            }
            return correct_melange;
        }

        #endregion
    }
}
