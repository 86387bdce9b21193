/*
 * Computes the air flow through a fixed air inlet from the pressure difference at height Z. It
 * uses one square-root law on the section Module for both directions, with reverse flow scaled by
 * R. The constructor copies the inputs and precomputes Cj, so changing Module later needs another
 * Calcul_Coef_Debit_Section call. The ventilation overload of Calcul_Debit_Massique reads Rho_Int
 * and W_Int, which must be set first, and adds the humidity-corrected mass flow to the shared
 * total.
 */
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Ven.Entree_Air
{
    /// <summary>
    /// Moteur d'entrée d'air fixes (EAF)
    /// </summary>
    internal sealed class COMETH_Entree_Air_Fixe : COMETH.Moteur.COMETH_Objet, I_COMETH_Transparence_Enveloppe
    {
        #region Attributs
        private double m_Z;
        private double m_Module;
        private double m_Cp;
        private double m_Aj;
        private double m_Cj;
        /// <summary>
        /// Starts at 1, but Copy always replaces it with the input's R.
        /// </summary>
        private double m_R = 1;
        private double m_Rho_Int;
        private double m_Qm;
        private double m_DeltaP;
        private double m_W_Int;
        #endregion

        #region constructeurs
        public COMETH_Entree_Air_Fixe(ICOMETH_Entree_Air_Fixe aEntree_Air)
            : base()
        {
            Copy(aEntree_Air);
            Calcul_Coef_Debit_Section();
        }
        #endregion

        #region Accesseurs
        public double Qm
        {
            get { return m_Qm; }
            set { m_Qm = value; }
        }

        public double W_Int
        {
            get { return m_W_Int; }
            set { m_W_Int = value; }
        }

        public double Rho_Int
        {
            get { return m_Rho_Int; }
            set { m_Rho_Int = value; }
        }
        #endregion

        public void Copy(ICOMETH_Entree_Air_Fixe aEntree_Air)
        {
            m_Z = aEntree_Air.Z;
            m_Module = aEntree_Air.Module;
            m_R = aEntree_Air.R;
            m_Cp = aEntree_Air.Cp;
        }

        public void Calcul_Coef_Debit_Section()
        {
            // Same section formula as the self-adjusting inlet: Module = 20 gives Aj ≈ 0.0001 × 20
            // × 0.7071 ≈ 0.0014142 and Cj ≈ 0.8779 × 0.0014142 ≈ 0.0012416.
            m_Aj = 0.0001 * m_Module * Math.Pow(10.0 / Math.Abs(20.0), 0.5);
            m_Cj = 0.68 * Math.Pow((5.0 / 3.0), 0.5) * m_Aj;
        }

        public double Calcul_Debit_Volumique(double aDeltaP)
        {
            double lDebit = 0;

            // Zero falls in this branch and gives zero flow; 4 Pa with Cj ≈ 0.0012416 gives about
            // 0.0024832.
            if (0.0 <= aDeltaP)
            {
                lDebit = m_Cj * Math.Pow(Math.Abs(aDeltaP), 0.5);
            }

            if (aDeltaP < 0)
            {
                // Negative differences give a negative flow of size R·Cj·sqrt(|ΔP|), so R = 1
                // makes the law symmetric.
                lDebit = (-m_R * m_Cj) * Math.Pow(Math.Abs(aDeltaP), 0.5);
            }

            return lDebit;
        }

        public double Calcul_Debit_Massique(double aDeltP, double aRho)
        {
            double lDebitVol = 0;

            lDebitVol = Calcul_Debit_Volumique(aDeltP);
            m_DeltaP = aDeltP;

            // Positive means inflow at exterior density; zero or negative uses the density passed
            // in, and at zero the flow is zero anyway.
            if (aDeltP > 0) // Controle entrant ou sortant
            {
                m_Qm = lDebitVol * Climat.Rho_ext.Valeur;
                return m_Qm;
            }
            else
            {
                m_Qm = lDebitVol * aRho;
                return m_Qm;
            }
        }

        /// <summary>
        /// Calcul du débit massique
        /// </summary>
        /// <param name="aCalculVentil"></param>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Rho_Int must already hold the interior density, since it feeds the hydrostatic term
            // and the reverse-flow conversion.
            m_DeltaP = Calcul_Diff_Pression(aCalculVentil.Pib, m_Rho_Int);
            double lDebitVol = 0;

            lDebitVol = Calcul_Debit_Volumique(m_DeltaP);

            if (m_DeltaP > 0)
            { // Controle sortie
                m_Qm = lDebitVol * Climat.Rho_ext.Valeur;
                double lWExt = Climat.Wesite.Valeur;
                // Rescales the flow by the exterior humidity ratio: W = 0.01 gives a factor of
                // about 0.9940 before adding to the shared total.
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + lWExt) / (1 + lWExt * 28.976 / 18.0);
            }
            else
            { // Control entrée
                m_Qm = lDebitVol * m_Rho_Int;

                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18.0);
            }
        }

        /// <summary>
        /// Calcul de la différence de pression
        /// </summary>
        /// <param name="aPib">Pression interne multizone</param>
        /// <param name="aRho">Masse volumique intérieure de l'air</param>
        /// <returns>Différence de pression en zone corrente</returns>
        public double Calcul_Diff_Pression(double aPib, double aRho)
        {
            double lDiff = 0;
            double lPextr = 0;
            double lRoExt = Climat.Rho_ext.Valeur;
            double lg = 9.81;

            // When the interior density equals the exterior one, the two Z terms cancel and the
            // difference reduces to wind pressure minus Pib.
            lPextr = 0.5 * m_Cp * lRoExt * Math.Pow(Climat.Vent.Valeur, 2) - lg * m_Z * lRoExt;
            double lPInter = aPib - aRho * lg * m_Z;
            lDiff = lPextr - lPInter;
            return lDiff;
        }
    }
}
