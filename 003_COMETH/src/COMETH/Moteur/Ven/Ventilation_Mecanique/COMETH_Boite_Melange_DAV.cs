/*
 * Mixes fresh air into recirculated air for a variable-flow mixing box. Run_System runs the base
 * step, then stores a flow-weighted mixed temperature and humidity that T_air_out and W_air_out
 * return. Unlike the constant-flow box, the fresh-air temperature comes from T_AN, which the
 * caller must set before Run_System. The recirculated share uses base.T_air_out().
 */
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal class COMETH_Boite_Melange_DAV : COMETH_System_Ventilation_Mecanique
    {
        public List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get => m_Ventil_Specifique_Soufflage_Collection; set => m_Ventil_Specifique_Soufflage_Collection = value; }
        public double Qm_air_neuf { get => m_Qm_air_neuf; set => m_Qm_air_neuf = value; }
        public double Qm_souf_cond { get => m_Qm_souf_cond; set => m_Qm_souf_cond = value; }
        public double T_AN { get => m_T_AN; set => m_T_AN = value; }

        #region protected
        protected double m_T_souf_mel;
        protected double m_W_mel;
        #endregion

        #region private
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;
        private double m_Qm_air_neuf;
        private double m_Qm_souf_cond;
        private double m_T_AN;
        #endregion

        #region public
        #endregion

        public COMETH_Boite_Melange_DAV() : base(null) { }

        public override void Run_System()
        {
            base.Run_System();
            Calcul_T_mel();
            Calcul_W_mel();
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }

        /// <summary>
        /// Zero supply flow passes base.T_air_out() through unchanged. Example: flow 2 with 0.5 of
        /// fresh air at T_AN 0 and recirculated air at 20 gives (20 × 1.5 + 0 × 0.5) / 2 = 15.
        /// </summary>
        private void Calcul_T_mel() => m_T_souf_mel = m_Qm_souf_cond == 0 ? base.T_air_out() : (base.T_air_out() * (m_Qm_souf_cond - m_Qm_air_neuf) + m_T_AN * m_Qm_air_neuf) / m_Qm_souf_cond;

        /// <summary>
        /// Humidity mixes Climat.Wesite for the fresh share with m_Systeme's humidity for the
        /// remainder, using the same zero-flow fallback.
        /// </summary>
        private void Calcul_W_mel() => m_W_mel = m_Qm_souf_cond == 0 ? m_Systeme.W_air_out() : ((Climat.Wesite.Valeur * m_Qm_air_neuf) + (m_Systeme.W_air_out() * (m_Qm_souf_cond - m_Qm_air_neuf))) / m_Qm_souf_cond;

        public override double T_air_in_Prev_Comp() => base.T_air_out();

        public override double T_air_out() => m_T_souf_mel;

        public override double W_air_out() => m_W_mel;


    }
}
