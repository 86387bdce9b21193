using COMETH.Moteur.Ven.Bouche_Conduit;
using RE2020.Extensions;
using COMETH.Moteur.Cad;

namespace COMETH.Moteur.Ven.Ventilation_Specifique
{
    /// <summary>
    /// Ventilation spécifique de Souffleur de ventilation naturelle
    /// </summary>
    class COMETH_Ventil_Specifique_Souffle_Ven_Nat:
        COMETH_Ventil_Specifique_Base_Souffle,IMoteur_Ventil_Specifique_Souffle
    {
        protected double m_Qv_souf_dep;
        protected double m_Qv_souf_fuite;
        protected double m_C_vent_Qv;

        public COMETH_Ventil_Specifique_Souffle_Ven_Nat()
        {
        }

        /// <summary>
        /// Caractéristique :	débit d'air du besoin de l'unité de ventilation naturelle (locaux humides)
        /// </summary>
        public double Qv_souf_dep
        {
            get { return m_Qv_souf_dep; }
            set { m_Qv_souf_dep = value; }
        }

        /// <summary>
        /// Caractéristique :	débit d'air de fuite de l'unité de ventilation naturelle
        /// </summary>
        public double Qv_souf_fuite
        {
            get { return m_Qv_souf_fuite; }
            set { m_Qv_souf_fuite = value; }
        }

        /// <summary>
        /// Caractéristique : 	pourcentage du Qv sortant multiplié par le Qv auquel vaut le flux d'air entrant par les menuiseries
        /// </summary>
        public double C_vent_Qv
        {
            get { return m_C_vent_Qv; }
            set { m_C_vent_Qv = value; }
        }

        /// <summary>
        /// Caractéristique : Total des débits des ventilateurs d'un même système (associé au pointeur de ce dernier).
        /// </summary>
        public double Qv_souf_max
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Méthodes : Calcul les débits théoriques (sans aucun réseaux) de l'unité de ventilation naturelle
        /// </summary>
        public void Calcul_Debits_Volumiques()
        {
            // Only the m_Ratfuitevc share of the leak flow goes into Qv_souf, while the duct flow
            // takes all of it. With dep = 100, fuite = 20 and Ratfuitevc = 0.5, Qv_souf = 110 and
            // Qv_souf_cond = 120.
            m_Qv_souf = m_Qv_souf_dep + m_Ratfuitevc * m_Qv_souf_fuite;
            m_Qv_souf_cond = m_Qv_souf_dep + m_Qv_souf_fuite;
        }


        /// <summary>
        /// Méthode : 	Calcul le débit massique total des souffleurs (ventilation naturelle, ...)
        /// </summary>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Adds to the caller's running total rather than setting it, so each call counts this
            // unit once more. The factor (1 + W)/(1 + W·28.976/18) scales Qmaj by humidity: with W
            // = 0.01 it is 1.01/1.0161 ≈ 0.994.
            aCalculVentil.Debit_Massique_Total += m_Echange_Air.Qmaj * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18);
        }
    }
}
