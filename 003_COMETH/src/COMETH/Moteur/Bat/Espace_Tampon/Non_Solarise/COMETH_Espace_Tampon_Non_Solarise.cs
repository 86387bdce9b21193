/*
 * Models a non-solarised buffer space whose temperature is a blend of the outdoor and equivalent
 * indoor temperatures. Run rebuilds the equivalent coupling and computes the rejected heat. It
 * then derives the thermal b factor from b_et_ns corrected by that heat, computes the temperature
 * and passes it upstream. The solar and lighting factors are set to zero on every Run.
 */
using System;
using COMETH.Exceptions;

namespace COMETH.Moteur.Bat.Espace_Tampon.Non_Solarise
{
    internal class COMETH_Espace_Tampon_Non_Solarise : COMETH_Espace_Tampon
    {
        protected double m_b_et_ns;
        protected double m_C_corr_therm;

        public double b_et_ns { get { return m_b_et_ns; } set { m_b_et_ns = value; } }
        public double C_corr_therm { get { return m_C_corr_therm; } set { m_C_corr_therm = value; } }

        public COMETH_Espace_Tampon_Non_Solarise(COMETH.Data.Entree.Bat.Data_Espace_Tampon.COMETH_Data_Espace_Tampon_Non_Solarise anEspace_Tampon_NS, COMETH.Data.Sortie.Bat.Data_Espace_Tampon.COMETH_Data_Sortie_Espace_Tampon aData_Sortie_Espace_Tampon)
            : base(aData_Sortie_Espace_Tampon)
        {
            this.Copy(anEspace_Tampon_NS);
        }

        private void Copy(COMETH.Data.Entree.Bat.Data_Espace_Tampon.COMETH_Data_Espace_Tampon_Non_Solarise aEspace_Tampon_Non_Solarise)
        {
            this.ba = aEspace_Tampon_Non_Solarise.Index;
            m_b_et_ns = aEspace_Tampon_Non_Solarise.b_et_ns;
        }

        /// <summary>
        /// Nothing to prepare; all work happens in Run.
        /// </summary>
        public override void Init()
        {
            // Pas de calcul d'espace tampon pour le moment.
        }

        #region les méthodes de calcul
        /// <summary>
        /// Correction C = 1 − Φrejet·(1 − b)/((Θint − Θext)·b·H), falling back to 1 when the
        /// rejection, the temperature gap, H or b is zero. Example: Φ 100, b 0.5, gap 20 and H 10
        /// give C 0.5 and b_therm 0.25.
        /// </summary>
        protected override void Calcul_b()
        {
            double ext = Climat.Theta_ext.Valeur;
            if (m_Phi_Rejet != 0 && m_Theta_int_eq != ext && m_H_th_int_eq != 0 && m_b_et_ns != 0)
            {
                m_C_corr_therm = 1 - (m_Phi_Rejet * (1 - m_b_et_ns)) / ((m_Theta_int_eq - ext) * m_b_et_ns * m_H_th_int_eq);
            }
            else
            {
                m_C_corr_therm = 1;
            }

            m_b_therm = m_b_et_ns * m_C_corr_therm;
            m_b_solaire = 0;
            m_b_ecl = 0;

        }

        protected override double Calcul_Theta()
        {
            m_Theta = m_b_therm * Climat.Theta_ext.Valeur + (1 - m_b_therm) * m_Theta_int_eq;
            // Temperatures outside −30..70 abort the simulation with a SimulationException.
            // Example: b_therm 0.25, Θext 0 and Θint 20 give 15.
            if (m_Theta < -30 || m_Theta > 70)
            {
                throw new SimulationException("Espace tampon non-solarisé:\nLe paramètrage actuel conduit à des températures d'espace tampon aberrantes.\nCela peut survenir dans le cas où un générateur thermodynamique sur air ambiant de volume non-chauffé est associé \nà un espace tampon trop confiné.\nVérifier la saisie du coefficient b_et_ns et des caractéristiques des parois opaques connectées à l'espaces tampons.\n");
            }

            return m_Theta;
        }

        /// <summary>
        /// Calcul_b must follow Calcul_Phi_Rejet and precede Calcul_Theta, because each reads the
        /// previous one's result.
        /// </summary>
        public override void Run()
        {
            this.Clear_H_th_int_Theta_air_eq();
            this.Calcul_H_th_int_Theta_air_eq();
            this.Calcul_Phi_Rejet();
            this.Calcul_b();
            this.Calcul_Theta();
            this.Transmet_Theta_To_Source_Amont();
        }
        #endregion
    }
}
