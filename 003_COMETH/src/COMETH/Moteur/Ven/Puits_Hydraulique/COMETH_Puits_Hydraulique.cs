using COMETH.Data.Entree.Ven.Data_Puits_Hydraulique;
using COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique;
using RE2020.Entree.Ven;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace COMETH.Moteur.Ven.Puits_Hydraulique
{
    class COMETH_Puits_Hydraulique : COMETH_Puits
    {
        private const double Rho_eau_gl = 1040.0;
        private const double Lambda_eau_gl = 0.496;
        private const double Mu_eau_gl = 0.001516;
        private const double Cp_eau_gl = 3751.0;
        private const double Cp_air = 1004;

        COMETH_Data_Sortie_Puits_Hydraulique m_Data_Sortie_Puits_Hydraulique;

        private double m_Q_PH_max;
        private double m_P_PH_max;
        private double m_L;
        private double m_d_i;
        private double m_e_p;
        private double m_Lamda_tube;
        private double m_Q_PH;
        private double m_Theta_sol_h;
        
        //------------DATA----------------//
        public double Theta_ext { get; set; }
        public double qm_air_neuf_total { get; set; }
        public double Theta_eau_in_PH { get; set; }
        public double Theta_eau_out_PH { get; set; }
        public double W_PH_elec { get; set; }
        public RT_Type_Gestion_PH Type_gestion_PH { get; set; }
        public double Theta_ext_arret_PH_hiver { get; set; }
        public double Theta_ext_arret_PH_ete { get; set; }
        public double m_air { get; set; }
        public double Q_PH { get => m_Q_PH; set => m_Q_PH = value; }
        private double Theta_G { get; set; }
        private double E_soleau { get; set; }
        public double E_batt_h { get; set; } //renseigné par les VMC 
        private double Rdc { get; set; }
        private double Ug { get; set; }
        private double Hi { get; set; }
        private double AH { get; set; }
        private double VS { get; set; }
        private double Gm { get; set; }
        private double Theta_AM { get; set; }
        private double Delta_Theta_A { get; set; }
        private double JH { get; set; }

        public List<Ventilation_Mecanique.COMETH_Base_Ventilation_Mecanique> Ventilation_Mecanique_Collection { get; set; }

        public COMETH_Puits_Hydraulique(COMETH_Data_Puits_Hydraulique aPuits_Hydraulique, COMETH_Data_Sortie_Puits_Hydraulique aData_Sortie_Puits_Hydraulique)
        {
            Index = aPuits_Hydraulique.Index;
            Ventilation_Mecanique_Collection = new List<COMETH.Moteur.Ven.Ventilation_Mecanique.COMETH_Base_Ventilation_Mecanique>();
            Transfert_Data(aPuits_Hydraulique);
            Init_Temp_Sol(); //lancée une seule fois en debut de projet
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Puits_Hydraulique = aData_Sortie_Puits_Hydraulique;
        }

        ~COMETH_Puits_Hydraulique()
        {
        }

        public void Transfert_Data(COMETH_Data_Puits_Hydraulique aData_PH)
        {
            m_Z = aData_PH.Z;
            m_Q_PH_max = aData_PH.Q_PH_max;
            m_P_PH_max = aData_PH.P_PH_max;
            m_L = aData_PH.L;
            m_d_i = aData_PH.d_i;
            m_e_p = aData_PH.e_p;
            m_Lamda_tube = aData_PH.Lamda_tube;
            m_gm = aData_PH.gm;

            //--------------------------------------// Calcul du coefficient d'échange intérieur
            Hi = 0.023 * (m_Lamda_tube / m_d_i) * Math.Pow(Rho_eau_gl / Mu_eau_gl * (4.0 * m_Q_PH_max) / (3600.0 * Math.PI * m_d_i), 0.8) * Math.Pow(Cp_eau_gl * Mu_eau_gl / Lambda_eau_gl, 0.3);

            //--------------------------------------// Calcul du coefficient d'échange global
            Ug = 1.0 / (1.0 / (2.0 * Math.PI * m_Lamda_tube) * Math.Log((m_d_i + 2.0 * m_e_p) / m_d_i) + 1.0 / (Math.PI * m_d_i * Hi));

            //--------------------------------------// Calcul de coefficient d'échange sol eau glycolée
            E_soleau = 1.0 - Math.Exp(-Ug * m_L * 3600.0 / (m_Q_PH_max * Rho_eau_gl * Cp_eau_gl));
        }


        public void Init_Nouvelle_Heure()
        {
            
        }

        public void Run_Puits_Hydraulique()
        {          
            // Refreshed every hour; also reported as the hourly soil output.
            Theta_G = Temperature_Sol();
            m_Theta_sol_h = Theta_G;
            double qm_h = 0.0;
            // A single heating unit puts the whole hour in heating mode.
            int aut_ch = 0;//regarde si un système est en chauffe et ne prend donc pas en compte l'efficacité du puits

            qm_air_neuf_total = 0.0;
            foreach (var item in Ventilation_Mecanique_Collection)
            {
                if (item is Ventilation_Mecanique.COMETH_VMC_Simple_Flux_Insufflation)
                {
                    var vmc_simple_flux = (Ventilation_Mecanique.COMETH_VMC_Simple_Flux_Insufflation)item;
                    // Must run before Qm_air_neuf is read.
                    vmc_simple_flux.Get_Qm_air_neuf_horaire_Puits();
                    if (vmc_simple_flux.Aut_Ch == 1)
                    {
                        // qm_h is a flow-weighted sum. For example, 0.1 at 0.8 plus 0.3 at 0.6
                        // gives 0.26, so E_batt_h = 0.26/0.4 = 0.65.
                        qm_h += vmc_simple_flux.Qm_air_neuf * vmc_simple_flux.E_batt_ch;
                        aut_ch = 1; //on tombe dans un des systems en chauffage, le puits ne peut donc tourner
                    }
                    else
                    {
                        qm_h += vmc_simple_flux.Qm_air_neuf * vmc_simple_flux.E_batt_fr;
                    }
                    qm_air_neuf_total += vmc_simple_flux.Qm_air_neuf;
                }                
                else if (item is Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)
                { 
                    var vmc_lorvolia = (Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)item;
                    if (vmc_lorvolia.m_Aut_ch == 1)
                    {
                        // Each entry of this type contributes the shared m_air, not a per-unit
                        // flow.
                        qm_h += m_air * vmc_lorvolia.E_batt_ch;
                        aut_ch = 1; //on tombe dans un des systems en chauffage, le puits ne peut donc tourner
                    }
                    else
                    {
                        qm_h += m_air * vmc_lorvolia.E_batt_fr;
                    }
                    qm_air_neuf_total += m_air;
                }
                else
                {
                    // Any other ventilation type aborts the run with an exception.
                    throw new Exception("La ventilation avec puits hydraulique doit forcement être d'un des 3 types suivants : COMETH_VMC_Simple_Flux_Insufflation, COMETH_VMC_Double_Flux, COMETH_Centrale_Double_Flux_DAC");
                }   
            }

            // The threshold keeps the division by qm_air_neuf_total away from zero.
            if (qm_air_neuf_total > 0.00001) // si le systeme tourne on calcul l'efficacité de l'échangeur sol et la temp d'entrée et de sortie du puits hyrdaulique
            {
                E_batt_h = qm_h / qm_air_neuf_total; // calcul moyen horaire en temps normal
                double d_thermique_air = qm_air_neuf_total * Cp_air;
                double d_thermique_eau = m_Q_PH_max * Rho_eau_gl * Cp_eau_gl / 3600.0;
                // Rdc is the smaller capacity rate over the larger, in (0, 1]. For example,
                // 0.5·1004 = 502 and 1·1040·3751/3600 ≈ 1083.6 give Rdc ≈ 0.463.
                Rdc = Math.Min(d_thermique_air, d_thermique_eau) / Math.Max(d_thermique_air, d_thermique_eau);
                Theta_ext = Climat.Theta_ext.Valeur;

                // Steady loop balance between the ground exchanger and the batteries. When
                // E_batt_h·Rdc = 0 this reduces to Theta_G.
                Theta_eau_in_PH = ((E_soleau - E_batt_h * Rdc * E_soleau) * Theta_G + E_batt_h * Rdc * Theta_ext) / (E_soleau + E_batt_h * Rdc - E_batt_h * Rdc * E_soleau);
                Theta_eau_out_PH = Theta_eau_in_PH + E_soleau * (Theta_G - Theta_eau_in_PH);


                // The water temperatures are already set even if the pump then stops, so the
                // outputs report them alongside Q_PH = 0.
                if (aut_ch > 0) // s'il faut chauffer l'air pour le confort, on vérifie si le puits permet de chauffer au min, 
                {    // on vérifie la température extérieure et en option on vérifie que la température d'eau en sortie soit inférieure à la temp ext.
                    // Si non, le puits ne tourne pas (il n'apporte rien)
                    if (Theta_ext < Theta_ext_arret_PH_hiver && (Type_gestion_PH == RT_Type_Gestion_PH.RT_PH_Automatique || Theta_ext < Theta_eau_out_PH))
                    {
                        m_Q_PH = m_Q_PH_max;
                    }
                    else
                    {
                        m_Q_PH = 0.0;
                    }

                }else // s'il n'y a pas de chauffage, ici le système est en refroidissement
                {
                    // on vérifie la température extérieure et en option on vérifie que la température d'eau en sortie soit supérieure à la temp ext.
                    // Si non, le puits ne tourne pas (il n'apporte rien)
                    if (Theta_ext > Theta_ext_arret_PH_ete && (Type_gestion_PH == RT_Type_Gestion_PH.RT_PH_Automatique || Theta_ext > Theta_eau_out_PH))
                    {
                        m_Q_PH = m_Q_PH_max;
                    }
                    else
                    {
                        m_Q_PH = 0.0;
                    }
                }
                W_PH_elec = 0.0;
                is_survent_Puits_active = 0;
                // Reads m_Q_PH as just decided. The flag is 1 only when running in cooling mode.
                if (Q_PH > 0.0)
                {
                    W_PH_elec = m_P_PH_max;
                    is_survent_Puits_active = 1 - aut_ch;
                }
            }
            else // le systeme ne tourne pas : le puits est a l'arret
            {
                // Theta_ext is not refreshed in this branch and keeps its last value.
                m_Q_PH = 0.0;
                W_PH_elec = 0.0;
                E_batt_h = 0.0;
                is_survent_Puits_active = 0;
                Theta_eau_in_PH = Theta_G;
                Theta_eau_out_PH = Theta_G;
            }
        }

        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // T_Simul must index within every output array.
            int h = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Puits_Hydraulique.O_Theta_Sol[h] = m_Theta_sol_h;
            m_Data_Sortie_Puits_Hydraulique.O_Theta_PH_eau_in[h] = Theta_eau_in_PH;
            m_Data_Sortie_Puits_Hydraulique.O_Theta_PH_eau_out[h] = Theta_eau_out_PH;
            m_Data_Sortie_Puits_Hydraulique.O_Q_PH[h] = m_Q_PH;
            m_Data_Sortie_Puits_Hydraulique.O_W_PH_elec[h] = W_PH_elec;
        }
    }

    class COMETH_Puits_Hydraulique_Collection : COMETH_Collection_Base<COMETH_Puits_Hydraulique>
    {
        public COMETH_Puits_Hydraulique_Collection()
        {
        }
    }
}
