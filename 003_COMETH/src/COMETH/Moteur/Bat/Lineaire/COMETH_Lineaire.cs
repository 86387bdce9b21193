/*
 * Models one linear thermal bridge of the envelope. Each hour it provides a heat transfer
 * coefficient, a solar flux and a sky-radiation flux, and the collection sums these over all
 * bridges. The constructor copies the input data and subscribes to Cadenceur.OnNewHour, so m_Sfl
 * is reselected at the start of every hour. It also binds two delegates once: a detailed or zero
 * sky flux, and a vegetated or non-vegetated Sfl choice. Only Calcul_ISR or the Isr setter writes
 * m_Isr_or, so Calcul_Flux_sh_s reuses whatever irradiance was stored last.
 */
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using System;
using System.Linq;
using static COMETH.Moteur.Bat.Lineaire.COMETH_Lineaire;

namespace COMETH.Moteur.Bat.Lineaire
{
    public class COMETH_Lineaire : COMETH_Objet, IMoteur_Element_Enveloppe_Connecte_EspaceTampon, RE2020.Extensions.PlugOut.IMoteur_Lineaire
    {
        #region Fields

        #region Ponts thermiques characteristics
        /// <summary>
        /// Multiplied by Ll in both H_THl methods, and scaled by dTf / 25 in the detailed sky flux.
        /// </summary>
        private double m_Psil = 0.0;
        private int[] m_Id_Mas;
        #endregion

        #region Ponts thermiques Toiture Vegetalise
        /// <summary>
        /// The vegetated values apply only while the simulation step lies strictly between
        /// m_T_Simul_Deb_V and m_T_Simul_Fin_V.
        /// </summary>
        private double m_Sfl_Vegetalise_annee;
        private double m_Sfl_Vegetalise_ete;
        private int m_T_Simul_Deb_V;
        private int m_T_Simul_Fin_V;
        #endregion

        private int m_Id_Et;
        /// <summary>
        /// Converts degrees to radians before the orientation angle Beta is passed to Math.Cos.
        /// </summary>
        const double m_Pi_Par_180 = Math.PI / 180.0;
        /// <summary>
        /// Written only by Calcul_ISR or the Isr setter and read by Calcul_Flux_sh_s. Until one of
        /// them runs it stays 0, so the solar flux is 0.
        /// </summary>
        private double m_Isr_or;
        #endregion

        #region delegate method computed per hour
        public delegate double D_Calcul_Phi_Sh_Vc();
        /// <summary>
        /// Public field bound once in the constructor. The collection calls it through
        /// Calcul_Flux_sh_vc(), so the choice between detailed and zero flux cannot change during
        /// the run.
        /// </summary>
        public D_Calcul_Phi_Sh_Vc Calcul_Flux_sh_vc;

        delegate void D_Calcul_Sfl();
        /// <summary>
        /// Invoked each hour by the OnNewHour handler to refresh m_Sfl.
        /// </summary>
        D_Calcul_Sfl Calcul_Sfl;
        #endregion

        public COMETH_Lineaire(ICOMETH_Lineaire aILineaire)
        {
            Copy(aILineaire);
            // Until the first OnNewHour event, m_Sfl keeps its default of 0, so Calcul_Flux_sh_s
            // returns 0.
            Cadenceur.OnNewHour += COMETH_Lineaire_OnNewHour;

            #region Choix du type de Flux_vc enveloppe Care
            if (aILineaire.Is_Detail_Calcul)
                Calcul_Flux_sh_vc = Calcul_Flux_sh_vc_Detaille;
            else
                Calcul_Flux_sh_vc = Calcul_Flux_sh_vc_Simplifie;    
            #endregion

             #region Choix du sfk toiture vegetalise ou non
            // The non-vegetated delegate never looks at the period bounds. The vegetated one falls
            // back to the non-vegetated values outside the period.
            if (aILineaire.Is_Vegetalise)
                Calcul_Sfl = Calcul_Sfl_Vegetalise;
            else
                Calcul_Sfl = Calcul_Sfl_Non_Vegetalise;
            #endregion
        }

        private void COMETH_Lineaire_OnNewHour(object sender, EventArgs e)
        {
            Calcul_Sfl();
        }

        public int Id_Et
        {
            get
            {
                return m_Id_Et;
            }

            set
            {
                m_Id_Et = value;
            }
        }
        public int Id_Ori
        {
            get
            {
                return m_Id_Ori;
            }
            set
            {
                m_Id_Ori = value;
            }
        }
        public double bl
        {
            get
            {
                return m_bl;
            }
            set
            {
                m_bl = value;
            }
        }
        public double Ll
        {
            get
            {
                return m_Ll;
            }
            set
            {
                m_Ll = value;
            }
        }
        public double Psil
        {
            get
            {
                return m_Psil;
            }
            set
            {
                m_Psil = value;
            }
        }
        public Int32[] Id_Mas
        {
            get
            {
                return m_Id_Mas;
            }
            set
            {
                m_Id_Mas = value;
            }
        }
        public int T_Simul_Deb_V
        {
            get
            {
                return m_T_Simul_Deb_V;
            }
            set
            {
                m_T_Simul_Deb_V = value;
            }
        }
        public int T_Simul_Fin_V
        {
            get
            {
                return m_T_Simul_Fin_V;
            }
            set
            {
                m_T_Simul_Fin_V = value;
            }
        }

        /// <summary>
        /// These multipliers default to 1.0 and are not set by Copy, so they scale nothing unless
        /// assigned from outside.
        /// </summary>
        private double m_Bther=1.0;
        public double Bther
        {
            get { return m_Bther; }
            set { m_Bther = value; }
        }

        private double m_Bvoute=1.0;
        /// <summary>
        /// Becl is backed by m_Bvoute, which multiplies the detailed sky flux only.
        /// </summary>
        public double Becl
        {
            get { return m_Bvoute; }
            set { m_Bvoute = value; }
        }

        private double m_Bsol=1.0;
        public double Bsol
        {
            get { return m_Bsol; }
            set { m_Bsol = value; }
        }

        /// <summary>
        /// FfDir weights the direct part and FfDiff the diffuse part of the irradiance in
        /// Calcul_ISR. The reflected part is added unweighted.
        /// </summary>
        private double m_FfDir = 1.0;
        public double FfDir
        {
            get { return m_FfDir; }
            set { m_FfDir = value; }
        }

        private double m_FfDiff = 1.0;
        public double FfDiff
        {
            get { return m_FfDiff; }
            set { m_FfDiff = value; }
        }

        public double Isr
        {
            get { return m_Isr_or; }
            set { m_Isr_or = value; }
        }

        #region methodes
        /// <summary>
        /// Copies geometry, coefficients, Sfl variants, the vegetation period and the zone id.
        /// Bther, Becl, Bsol, FfDir, FfDiff and Isr are left as they are.
        /// </summary>
        public void Copy(ICOMETH_Lineaire alineaire)
        {
            m_bl = alineaire.bl;
            m_Id_Ori = alineaire.Id_Ori;
            m_Id_Mas = alineaire.Id_Mas;
            m_Ll = alineaire.Ll;
            m_Psil = alineaire.Psil;
            m_Sfl_NonVegetalise_annee = alineaire.Sfl_NonVegetalise_annee;
            m_Sfl_NonVegetalise_ete = alineaire.Sfl_NonVegetalise_ete;
            m_Sfl_Vegetalise_annee = alineaire.Sfl_Vegetalise_annee;
            m_Sfl_Vegetalise_ete = alineaire.Sfl_Vegetalise_ete;
            m_T_Simul_Deb_V = alineaire.T_Simul_Deb_V;
            m_T_Simul_Fin_V = alineaire.T_Simul_Fin_V;
            m_Id_Et = alineaire.Id_Et; 
        }

        /// <summary>
        /// Same as Calcul_H_THl but without the Bther factor.
        /// </summary>
        public double Calcul_H_THl_ET()
        {
            return m_Psil * m_Ll;
        }

        /// <summary>
        /// Example: FfDir = 0.5 with a direct value of 200, FfDiff = 1 with a diffuse value of 100,
        /// and a reflected value of 20 give 0.5*200 + 100 + 20 = 220.
        /// </summary>
        public void Calcul_ISR()
        {
            m_Isr_or = m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori)
                            + m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori)
                                + EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori);
        }

        double m_bl = 0.0;
        int m_Id_Ori = 0;
        double m_Ll = 0.0;

        double m_Sfl_NonVegetalise_annee = 0.0;
        double m_Sfl_NonVegetalise_ete = 0.0;
        private void Calcul_Sfl_Non_Vegetalise()
        {
            // When Climat.Is_Conf_Adapt is true the summer value is used; otherwise the annual
            // value is used.
            if (Climat.Is_Conf_Adapt)
                m_Sfl = m_Sfl_NonVegetalise_ete;
            else
                m_Sfl = m_Sfl_NonVegetalise_annee;
        }
        private void Calcul_Sfl_Vegetalise()
        {
            int t_Simulation = Cadenceur.T_Simul.Valeur;
            // Both bounds are exclusive. With Deb = 100 and Fin = 200, only steps 101 to 199 use
            // the vegetated values; steps 100 and 200 use the non-vegetated ones.
            if (m_T_Simul_Deb_V < t_Simulation && t_Simulation < m_T_Simul_Fin_V)
                if (Climat.Is_Conf_Adapt)
                    m_Sfl = m_Sfl_Vegetalise_ete;
                else
                    m_Sfl = m_Sfl_Vegetalise_annee;
            else
            {
                if (Climat.Is_Conf_Adapt)
                    m_Sfl = m_Sfl_NonVegetalise_ete;
                else
                    m_Sfl = m_Sfl_NonVegetalise_annee;
            }
        }

        /// <summary>
        /// Uses the m_Sfl selected at the latest new hour and the last stored irradiance.
        /// </summary>
        public double Calcul_Flux_sh_s()
        {
            return m_Ll * m_Sfl * m_Isr_or * m_Bsol;
        }
        public double Calcul_H_THl()
        {
            return m_Psil * m_Ll * m_Bther;
        }

        public double Calcul_Flux_sh_vc_Detaille()
        {
            // The cosine is clamped at 0, so for Beta >= 90 degrees dTf is 0 and so is the flux.
            // Example: dTeciel = 10 and Beta = 60 give dTf = 5.5*10*0.5 = 27.5.
            double dTf = 5.5 * Climat.dTeciel * Math.Max(0,Math.Cos(EnvironnementProcheDuProjet.Beta[m_Id_Ori] * m_Pi_Par_180));
            // Continuing the example, Ll = 10, Psil = 0.5 and m_Bvoute = 1 give 10*1*(27.5*0.5/25)
            // = 5.5.
            return this.m_Ll * m_Bvoute * ((dTf * m_Psil / 25));
        }

        /// <summary>
        /// Selected when detailed calculation is off, so linear bridges then add nothing to the
        /// sky-radiation total.
        /// </summary>
        public double Calcul_Flux_sh_vc_Simplifie()
        {
            return 0.0;
        }
        #endregion
        double  m_Sfl;
    }       
}
