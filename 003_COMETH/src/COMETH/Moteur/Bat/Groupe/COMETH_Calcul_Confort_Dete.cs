using System;
using System.Linq;
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Groupe
{
    public class COMETH_Calcul_Confort_Dete : COMETH_Objet
    {
        private double[] m_theta_ii_ch;
        private double[] m_theta_ii_fr;
        private double[] m_Iocc;
        private double m_delta_PPD;

        private double m_theta_op_inc_max_c1; //[°C] Température maximale acceptable pour la catégorie 1
        private double m_theta_op_inc_max_c2; //[°C] Température maximale acceptable pour la catégorie 2
        private double m_theta_op_inc_max_c3; //[°C] Température maximale acceptable pour la catégorie 3
        private RT_Usage m_Usage;

        private const int delta_theta_op_inc_c1 = 2; // [°C] à appliquer sur la température opérative intérieure de consigne, afin d'obtenir la température opérative intérieure conventionnelle de confort de la catégorie 1
        private const int delta_theta_op_inc_c2 = 3; // [°C] à appliquer sur la température opérative intérieure de consigne, afin d'obtenir la température opérative intérieure conventionnelle de confort de la catégorie 2
        private const int delta_theta_op_inc_c3 = 4; // [°C] à appliquer sur la température opérative intérieure de consigne, afin d'obtenir la température opérative intérieure conventionnelle de confort de la catégorie 3
        private const int delta_theta_op_min_max = 2; // [°C] - valeur de l’écart minimale et de l’écart maximale acceptables

        private double PMV_theta_op { get; set; }
        private double PMV_Theta_op_conf_ch_corr = 0.4892;
        private double DeltaPMV = 0.4014;
        public double Ppd { get; internal set; }


        private const int Met = 1;   // W/m2 - Activité du corps humain pour les tertiaires
        private const double clo = 0.5; //coefficient d'isolement vestimentaire unitaire des vêtements d’été typiquement choisi

        internal double Theta_op_conf_ch { get; private set; }
        internal double Theta_op_conf_ch_corr { get; private set; }
        public double theta_op { internal get; set; }

        public double DTheta_Op_Corr_Sys { get; set; }
        public double Delta_Theta_Conf_Adap
        {
            get
            {
                // This is only the positive gap above the cooling setpoint, and it is always 0 for
                // a group that is not climatised.
                return this.Is_Groupe_Climatise ? Math.Max(0, this.Theta_op_conf_ch - m_theta_ii_fr[this.Cadenceur.T_Simul.Valeur]) : 0;
            }
        }
        public double cat_amb { get; private set; }

        public double DiesHoraire { get; private set; }
        public double DH { get; private set; }
        public int Nb_h_inconf { get; private set; }
        public int Nb_h_inconf_1 { get; private set; }
        public int Nb_h_inconf_2 { get; private set; }
        public bool Is_Groupe_Climatise { get; private set; }

        public delegate void D_OnNewCat_amb();
        public D_OnNewCat_amb Calcul_Inconfort_chaud;

        public COMETH_Calcul_Confort_Dete(ICOMETH_Groupe aGroupe, RT_Usage aUsage)
        {
            Initialisation();
            // The system correction is cleared each hour, so it only counts if it was set within
            // the current hour before Run.
            this.Cadenceur.OnNewHour += Groupe_init_heure_en_cours;

            m_theta_ii_fr = aGroupe.Temp_Cons_Fr;
            m_theta_ii_ch = aGroupe.Temp_Cons_Ch;
            m_Iocc = aGroupe.Ind_occ;
            this.DiesHoraire = 0;
            this.DH = 0;
            this.Nb_h_inconf = 0;
            this.Nb_h_inconf_1 = 0;
            this.Nb_h_inconf_2 = 0;
            this.cat_amb = aGroupe.ISaison.cat_amb;
            this.m_Usage = aUsage;
            this.Is_Groupe_Climatise = aGroupe.Is_Climatise;

            if (this.cat_amb == 1)
            {
                Calcul_Inconfort_chaud = Calcul_Inconfort_chaud_CatAmb1;
            }
            else if (this.cat_amb == 2)
            {
                Calcul_Inconfort_chaud = Calcul_Inconfort_chaud_CatAmb2;
            }
            else if (this.cat_amb == 3)
            {
                Calcul_Inconfort_chaud = Calcul_Inconfort_chaud_CatAmb3;
            }
            else
            {
                Calcul_Inconfort_chaud = null;
            }
        }

        void Groupe_init_heure_en_cours(object sender, EventArgs e)
        {
            DTheta_Op_Corr_Sys = 0;
        }


        /// <summary>
        /// The order matters. The thresholds feed the comfort temperature, the system correction is
        /// added to it, and CalculPPD sets m_delta_PPD, which the indicators read.
        /// Calcul_Inconfort_chaud is null unless cat_amb is 1, 2 or 3.
        /// </summary>
        public void Run()
        {
            Calcul_seuil_temp_op_inc_max();
            Calcul_Inconfort_chaud();
            CalCulCorrectionThetaOpConfChCorr();
            CalculPPD();
            CalculIndicateur();
            CalculIndicateursPedagogiques();
        }

        public void Initialisation()
        {

        }

        private void Calcul_seuil_temp_op_inc_max()
        {
            int Hindex = this.Cadenceur.T_Simul.Valeur;

            // Example: with Theta_rm_J = 20, 0.33 * 20 + 18.8 = 25.4, so category 1 gives 27.4.
            // The cooling setpoint is a floor, so a setpoint of 28 would win.
            m_theta_op_inc_max_c1 = Math.Max(m_theta_ii_fr[Hindex], 0.33 * Climat.Theta_rm_J + 18.8 + delta_theta_op_inc_c1);
            m_theta_op_inc_max_c2 = Math.Max(m_theta_ii_fr[Hindex], 0.33 * Climat.Theta_rm_J + 18.8 + delta_theta_op_inc_c2);
            m_theta_op_inc_max_c3 = Math.Max(m_theta_ii_fr[Hindex], 0.33 * Climat.Theta_rm_J + 18.8 + delta_theta_op_inc_c3);
        }
        private void Calcul_Inconfort_chaud_CatAmb1()
        {
            int Hindex = this.Cadenceur.T_Simul.Valeur;

            if ((m_Usage == (RT_Usage)RT_Usage.PrimarySchool || m_Usage == (RT_Usage)RT_Usage.SecondarySchool || m_Usage == (RT_Usage)RT_Usage.Kindergarten))
            {
                // Only legal hours 7 to 22 get the tolerance. At night the comfort temperature is
                // the cooling setpoint itself.
                if (this.Cadenceur.Heure_Legal.Valeur > 6 && this.Cadenceur.Heure_Legal.Valeur <= 22)
                {
                    // Example: with a setpoint of 26 and c1 = 27.4, this gives min(28, 27.4) =
                    // 27.4. The +2 tolerance never exceeds the category threshold.
                    this.Theta_op_conf_ch = Math.Min(m_theta_ii_fr[Hindex] + delta_theta_op_min_max, m_theta_op_inc_max_c1);
                }
                else
                {
                    this.Theta_op_conf_ch = m_theta_ii_fr[Hindex];
                }
            }else
            {
                this.Theta_op_conf_ch = Math.Min(m_theta_ii_fr[Hindex] + delta_theta_op_min_max, m_theta_op_inc_max_c1);
            }
        }
        private void Calcul_Inconfort_chaud_CatAmb2()
        {
            int Hindex = this.Cadenceur.T_Simul.Valeur;

            this.Theta_op_conf_ch = Math.Min(m_theta_ii_fr[Hindex] + delta_theta_op_min_max, m_theta_op_inc_max_c2);
        }
        private void Calcul_Inconfort_chaud_CatAmb3()
        {
            int Hindex = this.Cadenceur.T_Simul.Valeur;

            if (this.Cadenceur.Heure_Legal.Valeur > 6 && this.Cadenceur.Heure_Legal.Valeur <= 22)
            {
                this.Theta_op_conf_ch = Math.Min(m_theta_ii_fr[Hindex] + delta_theta_op_min_max, m_theta_op_inc_max_c3);
            }
            else
            {
                this.Theta_op_conf_ch = m_theta_ii_fr[Hindex];
            }
        }
        private void CalCulCorrectionThetaOpConfChCorr()
        {
            Theta_op_conf_ch_corr = Theta_op_conf_ch + DTheta_Op_Corr_Sys;
        }
        private void CalculPPD()
        {
            if (theta_op <= Theta_op_conf_ch_corr)
            {
                Ppd = 0.1;
                m_delta_PPD = 0;
            }else
            {
                // At theta_op equal to Theta_op_conf_ch_corr, PMV is 0.4892 and the formula below
                // gives 100 - 95 * exp(-0.00192 - 0.05215), about 10 %, which matches the 0.1 used
                // in the other branch. PPD therefore rises continuously from 0.1 once theta_op
                // passes the corrected comfort temperature.
                double PMV = PMV_Theta_op_conf_ch_corr + DeltaPMV * (theta_op - Theta_op_conf_ch_corr);

                Ppd = 100 - (95 * (Math.Exp(-0.03353 * Math.Pow(PMV, 4) - 0.2179 * Math.Pow(PMV, 2)))); //Ppd (%)
                Ppd /= 100; //Ppd en dimension 1
                // This is the excess over the 10 % baseline. It is 0 whenever theta_op stays at or
                // below the corrected comfort temperature.
                m_delta_PPD = Ppd - 0.1;
            }
        }
        private void CalculIndicateur()
        {
            //Pour traquer les dies importants - pour DPMV = 0.4014, les valeurs sont toujours < à 0.9 (impossible théroriquement d'avoir une valeur > 10)
            if (m_delta_PPD * m_Iocc[this.Cadenceur.T_Simul.Valeur] > 0.9)
            {
                System.Diagnostics.Debugger.Break();
            }

            // When Is_Conf_Adapt is false, DiesHoraire and DH keep their last values. DH is
            // degree-hours weighted by occupancy.
            if (this.Climat.Is_Conf_Adapt)
            {
                DiesHoraire = m_delta_PPD * m_Iocc[this.Cadenceur.T_Simul.Valeur];
                DH = Math.Max(0, theta_op - Theta_op_conf_ch_corr) * m_Iocc[this.Cadenceur.T_Simul.Valeur];
            }
        }

        /// <summary>
        /// Inconfort en été pour les indicateurs pédagogiques
        /// Comptées à chaque heure ou la température opérative est > à la température opérative confort de chaque catégorie (en période d’occupation uniquement)
        /// </summary>
        private void CalculIndicateursPedagogiques()
        {
            // Unoccupied hours are never counted.
            if (this.Climat.Is_Conf_Adapt && m_Iocc[this.Cadenceur.T_Simul.Valeur] > 0)
            {
                // This 0.1 margin keeps an hour sitting exactly at the comfort temperature out of
                // Nb_h_inconf.
                double delta_Nb_h_inconf = 0.1;

                if (theta_op >= Theta_op_conf_ch_corr + delta_Nb_h_inconf)
                {
                    Nb_h_inconf++;
                }
                if (theta_op >= Theta_op_conf_ch_corr + 1)
                {
                    Nb_h_inconf_1++;
                }
                if (theta_op >= Theta_op_conf_ch_corr + 2)
                {
                    Nb_h_inconf_2++;
                }
            }
        }
    }
}
