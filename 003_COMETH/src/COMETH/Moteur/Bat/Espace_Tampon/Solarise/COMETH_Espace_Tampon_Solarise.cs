/*
 * Simulates a solarised buffer space as a single thermal capacity exchanging heat with outdoor air
 * through its external walls and with the adjacent groups. Init computes the external conductance
 * and the capacity. Each Run rebuilds the equivalent indoor coupling and runs the regulator on the
 * previous temperature. It then sums solar gains and incoming airflow into a heat balance and
 * advances the temperature exponentially over one step. Finally it derives the thermal, solar and
 * lighting b factors and passes the temperature upstream.
 */
using System;
using System.Linq;
using RE2020;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;


namespace COMETH.Moteur.Bat.Espace_Tampon.Solarise
{
    internal class COMETH_Espace_Tampon_Solarise : COMETH_Espace_Tampon, IMoteur_Espace_Tampon_Solarise
    {
        private double m_A_et;
        private double m_Cm_et_surf;
        private double m_Httfet;
        private double m_Uet_pb;
        private double m_Volet;
        private double m_Qv_et_base;

        /// <summary>
        /// Capacity set by Init; Calcul_Theta divides by it.
        /// </summary>
        protected double m_Cm_et;
        protected double m_Qv_surv_ouv;

        protected double m_Phi_et;

        private IMoteur_Paroi_Ext_Espace_Tampon_Collection m_Paroi_Ext_Espace_Tampon_Collection;
        private COMETH_Ges_Reg_Espace_Tampon_Solarise m_Ges_Reg_Espace_Tampon_Solarise;

        public COMETH_Espace_Tampon_Solarise(COMETH.Data.Entree.Bat.Data_Espace_Tampon.COMETH_Data_Espace_Tampon_Solarise aEspace_Tampon_Solarise, COMETH.Data.Sortie.Bat.Data_Espace_Tampon.COMETH_Data_Sortie_Espace_Tampon aData_Sortie_Espace_Tampon)
            : base(aData_Sortie_Espace_Tampon)
        {
            this.m_Paroi_Ext_Espace_Tampon_Collection = new COMETH_Paroi_Ext_Espace_Tampon_Collection();
            this.m_Ges_Reg_Espace_Tampon_Solarise = new COMETH_Ges_Reg_Espace_Tampon_Solarise(aEspace_Tampon_Solarise.IGes_Reg_Espace_Tampon_Solarise);
            // The regulator receives the base class's group collection reference at construction.
            this.m_Ges_Reg_Espace_Tampon_Solarise.Groupe_Collection = this.m_Groupe_Collection;
            this.Copy(aEspace_Tampon_Solarise);
        }

        public double A_et { get { return m_A_et; } set { m_A_et = value; } }
        public double Cm_et_surf { get { return m_Cm_et_surf; } set { m_Cm_et_surf = value; } }
        public double Httfet { get { return m_Httfet; } set { m_Httfet = value; } }
        public double Uet_pb { get { return m_Uet_pb; } set { m_Uet_pb = value; } }
        public double Volet { get { return m_Volet; } set { m_Volet = value; } }
        public double Qv_et_base { get { return m_Qv_et_base; } set { m_Qv_et_base = value; } }

        public double Cm_et { get { return m_Cm_et; } }

        public IMoteur_Paroi_Ext_Espace_Tampon_Collection Paroi_Ext_Espace_Tampon_Collection { get { return m_Paroi_Ext_Espace_Tampon_Collection; } set { m_Paroi_Ext_Espace_Tampon_Collection = value; } }
        public COMETH_Ges_Reg_Espace_Tampon_Solarise Ges_Reg_Espace_Tampon_Solarise { get { return m_Ges_Reg_Espace_Tampon_Solarise; } set { m_Ges_Reg_Espace_Tampon_Solarise = value; } }

        private void Copy(COMETH.Data.Entree.Bat.Data_Espace_Tampon.COMETH_Data_Espace_Tampon_Solarise aEspace_Tampon_Solarise)
        {
            this.ba = aEspace_Tampon_Solarise.Index;

            m_A_et = aEspace_Tampon_Solarise.A_et;
            m_Cm_et_surf = aEspace_Tampon_Solarise.Cm_et_surf;
            m_Httfet = aEspace_Tampon_Solarise.Httfet;
            m_Uet_pb = aEspace_Tampon_Solarise.Uet_pb;
            m_Volet = aEspace_Tampon_Solarise.Volet;
            m_Qv_et_base = aEspace_Tampon_Solarise.Qv_et_base;
        }

        #region les méthodes de calcul

        /// <summary>
        /// Sums Aue × Uue over the external walls, then adds A_et × Uet_pb.
        /// </summary>
        private double Calcul_Coef_Transmissions_Th_Ext()
        {
            double H_th_ext = 0;

            foreach (IMoteur_Paroi_Ext_Espace_Tampon aParoiExt in m_Paroi_Ext_Espace_Tampon_Collection)
            {
                H_th_ext += aParoiExt.Aue * aParoiExt.Uue;
            }

            m_H_th_ext = H_th_ext + m_A_et * m_Uet_pb;

            return m_H_th_ext;
        }

        private double Calcul_Capacite_Th()
        {
            // Example: Cm_et_surf 100 and A_et 18 give 1800 kJ, which becomes 500.
            m_Cm_et = m_Cm_et_surf * m_A_et * 0.2777777777777778; // the conversion factor from [kJ] to [Wh]

            return m_Cm_et;
        }

        public override void Init()
        {
            this.Calcul_Coef_Transmissions_Th_Ext();
            this.Calcul_Capacite_Th();
        }

        private double Calcul_Apports_Solaires()
        {
            double Fs_et = 0;

            foreach (IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext in m_Paroi_Ext_Espace_Tampon_Collection)
            {
                // Each wall's sw factor is blended between its protected and unprotected values by
                // Rprot, then weighted by Isr and area; the total is scaled by 0.8.
                Fs_et = Fs_et + aParoi_Ext.Isr * (m_Ges_Reg_Espace_Tampon_Solarise.Rprot * aParoi_Ext.Swe_ap + (1 - m_Ges_Reg_Espace_Tampon_Solarise.Rprot) * aParoi_Ext.Swe_sp) * aParoi_Ext.Aue;
            }

            m_Fs_et = 0.8 * Fs_et;

            return m_Fs_et;
        }

        private double Calcul_Debit_Entrant()
        {
            double Str_ouv = 0, S_ouv_eff = 0;

            foreach (IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext in m_Paroi_Ext_Espace_Tampon_Collection)
            {
                Str_ouv = Str_ouv + aParoi_Ext.Rouv_max * aParoi_Ext.Aue;
            }

            S_ouv_eff = m_Ges_Reg_Espace_Tampon_Solarise.Rouv_eff * Str_ouv;

            // The opening flow grows with wind squared and with Httfet times the indoor–outdoor
            // gap. m_Theta is still the previous step's value here, because Calcul_Theta runs
            // later in Run. Example: S_ouv_eff 1, wind 0, Httfet 2 and gap 10 give 1800·√0.07 ≈
            // 476.
            m_Qv_surv_ouv = 1800 * S_ouv_eff * Math.Pow(0.001 * Math.Pow(Climat.Vent.Valeur, 2) + 0.0035 * m_Httfet * Math.Abs(Climat.Theta_ext.Valeur - m_Theta), 0.5);
            m_Qv_et_ent = m_Qv_et_base + m_Qv_surv_ouv;// C'est le debit de l'extérieur vers l'ET par renouvellement d'air hygiénique + débit de surventilation par les ouvrants.         

            return m_Qv_et_ent;
        }

        private double Calcul_Bilan_Thermique()
        {
            // The regulator runs on the previous temperature before the gains and airflow below
            // read Rprot and Rouv_eff.
            m_Ges_Reg_Espace_Tampon_Solarise.Run(m_Theta);
            Calcul_Apports_Solaires();
            Calcul_Debit_Entrant();
            // Balance numerator: solar gains plus the outdoor and indoor conductances times their
            // temperatures, with 0.34 converting airflow to a conductance. Dividing by the total
            // conductance gives the steady temperature.
            m_Phi_et = m_Fs_et + (m_H_th_ext + 0.34 * m_Qv_et_ent) * Climat.Theta_ext.Valeur + m_H_th_int_eq * m_Theta_int_eq;
            return m_Phi_et;
        }

        protected override double Calcul_Theta()
        {
            double A = 0;
            A = (m_H_th_ext + 0.34 * m_Qv_et_ent + m_H_th_int_eq);//[W/K]C'est le coefficient global.
            // Exponential step toward the steady value Φ/A with time constant Cm/A over one time
            // unit. Example: Φ/A 20, previous 10 and A/Cm 1 give 20 − 10·e^−1 ≈ 16.3.
            m_Theta = m_Phi_et / A - (m_Phi_et / A - m_Theta) * Math.Exp(-A / m_Cm_et);

            return m_Theta;
        }

        protected override void Calcul_b()
        {
            double Asw_ap_te = 0;
            double Atl_ap_te = 0;

            // The indoor-to-buffer gap divided by the indoor-to-outdoor gap, capped at 1 and
            // floored at −15. Example: Θint 20, buffer 15 and outdoor 5 give 1/3.
            m_b_therm = Math.Min(1, (m_Theta_int_eq - m_Theta) / (m_Theta_int_eq - Climat.Theta_ext.Valeur));

            if (m_b_therm < -15)
            {
                m_b_therm = -15;
            }

            foreach (IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext in m_Paroi_Ext_Espace_Tampon_Collection)
            {
                Asw_ap_te = Asw_ap_te + (m_Ges_Reg_Espace_Tampon_Solarise.Rprot * aParoi_Ext.Swe_ap + (1 - m_Ges_Reg_Espace_Tampon_Solarise.Rprot) * aParoi_Ext.Swe_sp) * aParoi_Ext.Aue;
                Atl_ap_te = Atl_ap_te + (m_Ges_Reg_Espace_Tampon_Solarise.Rprot * aParoi_Ext.Tle_ap + (1 - m_Ges_Reg_Espace_Tampon_Solarise.Rprot) * aParoi_Ext.Tle_sp) * aParoi_Ext.Aue;
            }

            // Rprot-blended transmissions, area-weighted over the walls' total area and scaled by
            // 0.9.
            m_b_solaire = 0.9 * Asw_ap_te / m_Paroi_Ext_Espace_Tampon_Collection.Aue_Total;
            m_b_ecl = 0.9 * Atl_ap_te / m_Paroi_Ext_Espace_Tampon_Collection.Aue_Total;
        }

        /// <summary>
        /// Calcul_b runs after Calcul_Theta so that the b factors use this step's temperature.
        /// </summary>
        public override void Run()
        {
            this.Clear_H_th_int_Theta_air_eq();
            this.Calcul_H_th_int_Theta_air_eq();
            this.Calcul_Bilan_Thermique();
            this.Calcul_Theta();
            this.Calcul_b();
            this.Transmet_Theta_To_Source_Amont();
        }


        #endregion


    }
}
