/*
 * Base class for mechanical ventilation systems that decides, hour by hour, whether night
 * overventilation cooling is active and records hourly outputs. Copy reads the cooling mode and
 * its seasonal parameters, checks the night hours and binds the season and parameter delegates.
 * Calcul_Rafnoc then runs the parameter, time, season, outdoor temperature and hysteresis tests in
 * order and multiplies them into i_rafnoc_active before handing over to the derived class. The
 * end-of-hour handler moves the hysteresis state into the previous-hour slot and writes
 * flow-modulation and summer humidifier values into the shared output object. Derived classes
 * supply the operative temperatures, outlet air state and system run.
 */
using RE2020.Extensions;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    abstract class COMETH_Base_Ventilation_Mecanique : COMETH_Objet
    {
        /// <summary>
        /// Cooling mode read in Copy: 0 disables it, 1 and 3 work only when Aut_Fr_pro allows, and
        /// 2 and 4 work all year; 1 and 2 are limited to an hour window, while 3 and 4 are allowed
        /// at every hour.
        /// </summary>
        protected int m_Is_Rafnoc = 0;
        public abstract int Aut_Fr_pro { get; }

        /// <summary>
        /// Six values each, copied in Copy, in this order: start hour, end hour, threshold compared
        /// with Theta_op_act, threshold compared with Theta_op_desact, margin subtracted from
        /// Theta_op_act, and lower bound on Climat.Theta_ext.
        /// </summary>
        protected double[] m_Param_Rafnoc_MiSaison;
        protected double[] m_Param_Rafnoc_Ete;

        protected double m_Hleg_deb_rafnoc;
        protected double m_Hleg_fin_rafnoc;
        protected double m_Theta_sd_dec_rafnoc;
        protected double m_Theta_sd_arr_rafnoc;
        protected double m_Delta_Theta_lim_rafnoc;
        protected double m_Theta_ext_rafnoc;
        protected double m_Pvent_rafnoc_rep;
        protected double m_Pvent_rafnoc_souf;

        public abstract double Theta_op_act { get; }
        public abstract double Theta_op_desact { get; }


        protected COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique m_Data_Ventilation_Mecanique_sortie;


        /// <summary>
        /// Hourly 0/1 authorisations that Calcul_i_rafnoc_active multiplies together;
        /// m_i_rafnoc_commun_h_1 keeps the previous hour's m_i_rafnoc_commun_h for the hysteresis
        /// test.
        /// </summary>
        protected int m_Aut_Saison = 0;
        protected int m_Aut_tempo = 0;
        protected int m_Aut_rafnoc = 0;
        protected int m_i_rafnoc_commun_h = 0;
        protected int m_i_rafnoc_commun_h_1 = 0;
        protected int m_i_rafnoc_active = 0;
        protected delegate void D_Calcul_Params_Rafnoc();

        /// <summary>
        /// Both delegates start on the empty method so Calcul_Rafnoc can call them without a null
        /// check. Copy rebinds them by mode; in modes 1 and 3 the parameter delegate stays empty
        /// because the summer values are loaded once in Copy.
        /// </summary>
        protected D_Calcul_Params_Rafnoc Calcul_Params_Rafnoc = new D_Calcul_Params_Rafnoc(Methode_Vide);

        protected delegate void D_Calcul_Aut_saison();

        protected D_Calcul_Aut_saison Calcul_Aut_saison = new D_Calcul_Aut_saison(Methode_Vide);


        protected COMETH_Base_Ventilation_Mecanique(COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique)
        {
            m_Data_Ventilation_Mecanique_sortie = aData_Sortie_Ventilation_Mecanique;
            // Fixed length six: Copy fills these with Array.CopyTo, which throws if the source
            // array is longer.
            m_Param_Rafnoc_Ete = new double[6];
            m_Param_Rafnoc_MiSaison = new double[6];
            // Subscribing here makes Set_Data_OnEndHour run at each hour end for the object's
            // lifetime.
            Cadenceur.OnEndHour += new EventHandler(Set_Data_OnEndHour);

        }

        #region Copy
        /// <summary>
        /// When Has_Puits is true the two fan powers are copied even if cooling is off, so derived
        /// classes have them in either case.
        /// </summary>
        protected void Copy(RE2020.Extensions.ICOMETH_Data_Ventilation_Mecanique aVentil_Meca_Data, bool Has_Puits)
        {
            m_Is_Rafnoc = aVentil_Meca_Data.Is_Rafnoc;
            if (m_Is_Rafnoc != 0)
            {
                Copy_Param_Saisonniers_Rafnoc(aVentil_Meca_Data, m_Is_Rafnoc);

                if ((m_Is_Rafnoc == 1) || (m_Is_Rafnoc == 3))
                {
                    // Mode 3 skips the hour check because it never uses the time window.
                    if (m_Is_Rafnoc != 3)
                        Test_Coherence_Param_Saisonniers_Rafnoc(m_Param_Rafnoc_Ete[0], m_Param_Rafnoc_Ete[1]);
                    Calcul_Aut_saison = new D_Calcul_Aut_saison(Calcul_Aut_saison_Ete);
                    Calcul_Params_Rafnoc_Ete();
                }
                else
                {
                    // Mode 4 skips the check in the same way; any nonzero mode other than 1 and 3
                    // takes this all-year branch and has both seasonal windows checked.
                    if (m_Is_Rafnoc != 4)
                    {
                        Test_Coherence_Param_Saisonniers_Rafnoc(m_Param_Rafnoc_Ete[0], m_Param_Rafnoc_Ete[1]);
                        Test_Coherence_Param_Saisonniers_Rafnoc(m_Param_Rafnoc_MiSaison[0], m_Param_Rafnoc_MiSaison[1]);
                    }
                    Calcul_Aut_saison = new D_Calcul_Aut_saison(Calcul_Aut_saison_toute_Lannee);
                    Calcul_Params_Rafnoc = new D_Calcul_Params_Rafnoc(Calcul_Params_Rafnoc_toute_Lannee);
                }
                m_Pvent_rafnoc_rep = aVentil_Meca_Data.Pvent_rafnoc_rep;
                m_Pvent_rafnoc_souf = aVentil_Meca_Data.Pvent_rafnoc_souf;
            }
            if (Has_Puits)
            {
                m_Pvent_rafnoc_rep = aVentil_Meca_Data.Pvent_rafnoc_rep;
                m_Pvent_rafnoc_souf = aVentil_Meca_Data.Pvent_rafnoc_souf;
            }

        }
        private void Copy_Param_Saisonniers_Rafnoc(RE2020.Extensions.ICOMETH_Data_Ventilation_Mecanique aVentil_Meca_Data, int is_rafnoc)
        {
            if ((is_rafnoc == 1) || (is_rafnoc == 3))
            {
                aVentil_Meca_Data.Param_Rafnoc_Ete.CopyTo(m_Param_Rafnoc_Ete, 0);
            }
            else
            {
                aVentil_Meca_Data.Param_Rafnoc_Ete.CopyTo(m_Param_Rafnoc_Ete, 0);
                aVentil_Meca_Data.Param_Rafnoc_MiSaison.CopyTo(m_Param_Rafnoc_MiSaison, 0);
            }
        }
        /// <summary>
        /// Rejects hours strictly between 8 and 21, so 8 and 21 are valid. The last test rejects an
        /// end before the start within the same evening (start 23, end 22) or the same morning
        /// (start 2, end 1), and an evening end with a morning start (start 7, end 22). Start 22,
        /// end 6 passes as a window across midnight.
        /// </summary>
        private void Test_Coherence_Param_Saisonniers_Rafnoc(double Hleg_deb_rafnoc, double Hleg_fin_rafnoc)
        {
            if (Hleg_deb_rafnoc > 8 && (Hleg_deb_rafnoc < 21))
                throw new COMETH.Exceptions.SimulationException("L'heure légale de début de période de rafraichissement par surventilation mécanique doit être comprise entre 21h et 8h");
            if ((Hleg_fin_rafnoc > 8) && (Hleg_fin_rafnoc < 21))
                throw new COMETH.Exceptions.SimulationException("L'heure légale de fin de période de rafraichissement par surventilation mécanique doit être comprise entre 21h et 8h");
            if ((Hleg_fin_rafnoc < Hleg_deb_rafnoc && Hleg_fin_rafnoc >= 21 && Hleg_deb_rafnoc >= 21) || (Hleg_fin_rafnoc < Hleg_deb_rafnoc && Hleg_fin_rafnoc <= 8 && Hleg_deb_rafnoc <= 8) || (Hleg_fin_rafnoc >= 21 && Hleg_deb_rafnoc <= 8))
                throw new COMETH.Exceptions.SimulationException("Sur la période nuit (21h à 8h), l'heure légale de fin de période de rafraichissement par surventilation mécanique doit être ultérieure à l'heure légale de début");
        }
        #endregion

        #region Méthodes Vides
        private static void Methode_Vide()
        {
        }

        #endregion

        #region Run_System
        public abstract void Run_System();

        #endregion
        #region Outputs

        /// <summary>
        /// Default consumption sets the four fan and distribution posts to zero; derived classes
        /// override it to give real values.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            Dictionary<RT_Poste_Conso_Ventil, double> l_aCALC_CONSO_VENTIL = new Dictionary<RT_Poste_Conso_Ventil, double>();
            l_aCALC_CONSO_VENTIL = new Dictionary<RT_Poste_Conso_Ventil, double>();
            l_aCALC_CONSO_VENTIL[RT_Poste_Conso_Ventil.Aux_Ven_Repris] = 0;
            l_aCALC_CONSO_VENTIL[RT_Poste_Conso_Ventil.Aux_Dist_Repris] = 0;
            l_aCALC_CONSO_VENTIL[RT_Poste_Conso_Ventil.Aux_Ven_Souffle] = 0;
            l_aCALC_CONSO_VENTIL[RT_Poste_Conso_Ventil.Aux_Dist_Souffle] = 0;
            return l_aCALC_CONSO_VENTIL;
        }
        public abstract double T_air_in_Prev_Comp();

        public abstract double T_air_out();

        public abstract double W_air_out();


        #endregion
        #region RAFNOC
        /// <summary>
        /// The season is authorised only when Aut_Fr_pro is 1.
        /// </summary>
        private void Calcul_Aut_saison_Ete()
        {
            if (Aut_Fr_pro == 1)
                m_Aut_Saison = 1;
            else
                m_Aut_Saison = 0;

        }

        private void Calcul_Aut_saison_toute_Lannee()
        {
            m_Aut_Saison = 1;

        }
        private void Calcul_Params_Rafnoc_Ete()
        {
            m_Hleg_deb_rafnoc = m_Param_Rafnoc_Ete[0];

            m_Hleg_fin_rafnoc = m_Param_Rafnoc_Ete[1];

            m_Theta_sd_dec_rafnoc = m_Param_Rafnoc_Ete[2];

            m_Theta_sd_arr_rafnoc = m_Param_Rafnoc_Ete[3];

            m_Delta_Theta_lim_rafnoc = m_Param_Rafnoc_Ete[4];

            m_Theta_ext_rafnoc = m_Param_Rafnoc_Ete[5];
        }

        /// <summary>
        /// Called every hour through the delegate, so the working parameters switch between the
        /// summer and mid-season sets whenever Aut_Fr_pro changes.
        /// </summary>
        private void Calcul_Params_Rafnoc_toute_Lannee()
        {
            if (Aut_Fr_pro == 1)
            {
                m_Hleg_deb_rafnoc = m_Param_Rafnoc_Ete[0];

                m_Hleg_fin_rafnoc = m_Param_Rafnoc_Ete[1];

                m_Theta_sd_dec_rafnoc = m_Param_Rafnoc_Ete[2];

                m_Theta_sd_arr_rafnoc = m_Param_Rafnoc_Ete[3];

                m_Delta_Theta_lim_rafnoc = m_Param_Rafnoc_Ete[4];

                m_Theta_ext_rafnoc = m_Param_Rafnoc_Ete[5];

            }
            else
            {
                m_Hleg_deb_rafnoc = m_Param_Rafnoc_MiSaison[0];

                m_Hleg_fin_rafnoc = m_Param_Rafnoc_MiSaison[1];

                m_Theta_sd_dec_rafnoc = m_Param_Rafnoc_MiSaison[2];

                m_Theta_sd_arr_rafnoc = m_Param_Rafnoc_MiSaison[3];

                m_Delta_Theta_lim_rafnoc = m_Param_Rafnoc_MiSaison[4];

                m_Theta_ext_rafnoc = m_Param_Rafnoc_MiSaison[5];

            }
        }
        /// <summary>
        /// When end ≥ start the window is a plain inclusive interval; otherwise it wraps past
        /// midnight: start 22, end 6 gives 1 at hours 23 and 3 and 0 at hour 12. Modes outside 1 to
        /// 4 leave m_Aut_tempo unchanged.
        /// </summary>
        private void Calcul_Aut_tempo()
        {
            if (m_Is_Rafnoc == 1 || m_Is_Rafnoc == 2)
            {
                int t_simul = Cadenceur.Heure_Legal.Valeur;

                if (m_Hleg_fin_rafnoc >= m_Hleg_deb_rafnoc)
                {
                    if (t_simul >= m_Hleg_deb_rafnoc && t_simul <= m_Hleg_fin_rafnoc)
                        m_Aut_tempo = 1;
                    else
                        m_Aut_tempo = 0;
                }
                else
                {

                    if (t_simul >= m_Hleg_deb_rafnoc || t_simul <= m_Hleg_fin_rafnoc)
                        m_Aut_tempo = 1;
                    else
                        m_Aut_tempo = 0;

                }

            }
            else if (m_Is_Rafnoc == 3 || m_Is_Rafnoc == 4)
                m_Aut_tempo = 1;

        }
        /// <summary>
        /// Outdoor temperature must lie between the lower bound and Theta_op_act minus the margin:
        /// with bound 16, Theta_op_act 26 and margin 2, an outdoor 20 gives 1 and 25 gives 0.
        /// </summary>
        private void Calcul_Aut_rafnoc_Text()
        {
            {
                double temp_ext = Climat.Theta_ext.Valeur;

                if (temp_ext >= m_Theta_ext_rafnoc && temp_ext <= Theta_op_act - m_Delta_Theta_lim_rafnoc)
                    m_Aut_rafnoc = 1;
                else
                    m_Aut_rafnoc = 0;
            }
        }

        /// <summary>
        /// Hysteresis: cooling starts once Theta_op_act reaches the start threshold. If it was on
        /// in the previous hour, it keeps running while Theta_op_desact stays at or above the stop
        /// threshold, even after Theta_op_act falls below the start threshold.
        /// </summary>
        private void Calcul_i_rafnoc_commun()
        {
            if ((Theta_op_desact >= m_Theta_sd_arr_rafnoc) && ((Theta_op_act >= m_Theta_sd_dec_rafnoc) || (m_i_rafnoc_commun_h_1 == 1)))
                m_i_rafnoc_commun_h = 1;
            else
                m_i_rafnoc_commun_h = 0;
        }

        private void Calcul_i_rafnoc_active()
        {
            // Each factor is 0 or 1, so the product is 1 only when all four authorisations hold.
            m_i_rafnoc_active = m_Aut_Saison * m_Aut_tempo * m_Aut_rafnoc * m_i_rafnoc_commun_h;
        }

        /// <summary>
        /// Parameters are loaded first because the time and outdoor-temperature tests read the
        /// hours and thresholds they set, and the hysteresis test must come before the product.
        /// When the mode is 0 the flag stays 0 but is still passed on.
        /// </summary>
        public void Calcul_Rafnoc()
        {
            if (m_Is_Rafnoc != 0)
            {
                Calcul_Params_Rafnoc();
                Calcul_Aut_tempo();
                Calcul_Aut_saison();
                Calcul_Aut_rafnoc_Text();
                Calcul_i_rafnoc_commun();
                Calcul_i_rafnoc_active();
            }
            Transmet_I_rafnoc_Aux_Ventil_Spec();
        }

        public abstract void Transmet_I_rafnoc_Aux_Ventil_Spec();

        #endregion RAFNOC

        #region Taux_an_used_in_datasortie
        public virtual double Taux_AN { get { return 1.0; } }
        #endregion Taux_an_used_in_datasortie

        #region Humidificateur_Ete

        public virtual bool Has_Humidificateur_Ete { get { return false; } }

        public virtual double Humidificateur_Ete_Utilisation_h { get { return 0.0; } }

        public virtual double Humidificateur_Ete_w_Out { get { return 0.0; } }

        public virtual double Humidificateur_Ete_w_In { get { return 0.0; } }

        public virtual double Humidificateur_Ete_Temperature_Out { get { return 0.0; } }

        public virtual double Humidificateur_Ete_Temperature_In { get { return 0.0; } }

        public virtual double Humidificateur_Ete_Temperature_h_1 { get { return 0.0; } }

        #endregion Humidificateur_Ete

        public int i_rafnoc_active { get { return m_i_rafnoc_active; } }
        /// <summary>
        /// Copies the current hysteresis flag into the previous-hour slot so the next hour's
        /// Calcul_i_rafnoc_commun sees it, then stores outputs at index T_Simul.
        /// </summary>
        public void Set_Data_OnEndHour(object sender, EventArgs e)
        {
            int l_idx = Cadenceur.T_Simul.Valeur;
            m_i_rafnoc_commun_h_1 = m_i_rafnoc_commun_h;
            // Récupération des Outputs a la maille Ventilation : modulation de débit
            if (m_Data_Ventilation_Mecanique_sortie != null)
            {
                m_Data_Ventilation_Mecanique_sortie.Taux_AN[l_idx] = Taux_AN;
                // Humidifier values are stored only for systems that report a summer humidifier.
                if (Has_Humidificateur_Ete)
                {
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_Utilisation_h[l_idx] = Humidificateur_Ete_Utilisation_h;
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_w_Out[l_idx] = Humidificateur_Ete_w_Out;
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_w_In[l_idx] = Humidificateur_Ete_w_In;
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_Temperature_Out[l_idx] = Humidificateur_Ete_Temperature_Out;
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_Temperature_In[l_idx] = Humidificateur_Ete_Temperature_In;
                    m_Data_Ventilation_Mecanique_sortie.Humidificateur_Ete_Temperature_h_1[l_idx] = Humidificateur_Ete_Temperature_h_1;

                }
            }
        }
    }
}
