/*
 * Computes the air flow through a self-adjusting inlet in the envelope from the pressure
 * difference across it at height Z. Below Delta_P1 the flow follows a square-root law on the
 * nominal section Module. Above Delta_P2 it follows a square-root law on the section Module_Def,
 * and in between a straight line joins the two; reverse flow uses the nominal law scaled by R. The
 * constructor copies the inputs and then precomputes every coefficient, but the setters and Copy
 * do not recompute them, so Calcul_Coef_Debit_Section must run again after any input changes.
 * Rho_Int and W_Int must be set before the ventilation overload of Calcul_Debit_Massique, which
 * adds this inlet's corrected mass flow to the shared total.
 */
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Ven.Entree_Air
{
    /// <summary>
    /// Moteur d'entrée d'air auto réglables (EAR)
    /// </summary>
    internal sealed class COMETH_Entree_Air_AutoReglable : COMETH.Moteur.COMETH_Objet, I_COMETH_Transparence_Enveloppe
    {
        #region Attributs
        private double m_Z;
        private double m_Delta_P1;
        private double m_Delta_P2;
        private double m_Module;
        private double m_Module_Def;
        private double m_R;
        private double m_Cp;

        private double m_Aj;
        private double m_Cj;
        private double m_Apj;
        private double m_Cpj;
        private double m_Qv1;
        private double m_Qv2;
        private double m_A;
        private double m_B;
        private double m_Rho_Int;
        private double m_Qm;
        private double m_DeltaP;
        private double m_W_Int;
        #endregion

        #region constructeurs
        public COMETH_Entree_Air_AutoReglable(ICOMETH_Entree_Air_AutoReglable aEntree_Air)
            : base()
        {
            Copy(aEntree_Air);
            Calcul_Coef_Debit_Section();
        }
        #endregion

        #region Accesseurs
        public double Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        public double Delta_P1
        {
            get { return m_Delta_P1; }
            set { m_Delta_P1 = value; }
        }

        public double Delta_P2
        {
            get { return m_Delta_P2; }
            set { m_Delta_P2 = value; }
        }

        public double Module
        {
            get { return m_Module; }
            set { m_Module = value; }
        }

        public double Module_Def
        {
            get { return m_Module_Def; }
            set { m_Module_Def = value; }
        }

        public double R
        {
            get { return m_R; }
            set { m_R = value; }
        }

        public double Cp
        {
            get { return m_Cp; }
            set { m_Cp = value; }
        }

        public double Qm
        {
            get { return m_Qm; }
            set { m_Qm = value; }
        }

        public double Rho_Int
        {
            get { return m_Rho_Int; }
            set { m_Rho_Int = value; }
        }

        public double W_Int
        {
            get { return m_W_Int; }
            set { m_W_Int = value; }
        }
        #endregion

        public void Copy(ICOMETH_Entree_Air_AutoReglable aEntree_Air)
        {
            m_Z = aEntree_Air.Z;
            m_Module = aEntree_Air.Module;
            m_Cp = aEntree_Air.Cp;
            m_Delta_P1 = aEntree_Air.Delta_P1;
            m_Delta_P2 = aEntree_Air.Delta_P2;
            m_Module_Def = aEntree_Air.Module_Def;
            m_R = aEntree_Air.R;
        }

        public void Calcul_Coef_Debit_Section()
        {
            // Converts Module to an area: 0.0001 times Module times the square root of 10/20
            // (about 0.7071); Module = 30 gives Aj ≈ 0.0021213.
            m_Aj = 0.0001 * m_Module * Math.Pow(10.0 / Math.Abs(20.0), 0.5);
            // The factor 0.68·sqrt(5/3) is about 0.8779, so Module = 30 gives Cj ≈ 0.0018623.
            m_Cj = 0.68 * Math.Pow((5.0 / 3.0), 0.5) * m_Aj;
            m_Apj = 0.0001 * m_Module_Def * Math.Pow(10.0 / Math.Abs(20.0), 0.5);
            m_Cpj = 0.68 * Math.Pow((5.0 / 3.0), 0.5) * m_Apj;
            // Flow at each breakpoint: with Cj ≈ 0.0018623 and Delta_P1 = 10, Qv1 ≈ 0.0018623 ×
            // 3.1623 ≈ 0.005889.
            m_Qv1 = m_Cj * Math.Pow(Math.Abs(m_Delta_P1), 0.5);
            m_Qv2 = m_Cpj * Math.Pow(Math.Abs(m_Delta_P2), 0.5);
            // A and B define the line through (Delta_P1, Qv1) and (Delta_P2, Qv2), so the middle
            // branch meets both square-root branches without a jump; if Delta_P1 equals Delta_P2
            // both divide by zero.
            m_A = (m_Qv2 - m_Qv1) / (m_Delta_P2 - m_Delta_P1);
            m_B = -(m_Qv2 * m_Delta_P1 - m_Qv1 * m_Delta_P2) / (m_Delta_P2 - m_Delta_P1);
        }

        public double Calcul_Debit_Volumique(double aDeltaP)
        {
            // The tests run in sequence and later ones overwrite earlier ones, so at exactly
            // Delta_P1 the linear branch applies and at exactly Delta_P2 the Module_Def branch
            // applies; each gives the same value as its neighbour there.
            double lDebit = 0;

            if (0.0 <= aDeltaP && aDeltaP <= m_Delta_P1)
            {
                lDebit = m_Cj * Math.Pow(Math.Abs(aDeltaP), 0.5);
            }

            if (m_Delta_P1 <= aDeltaP && aDeltaP <= m_Delta_P2)
            {
                lDebit = Math.Abs(m_A * aDeltaP + m_B);
            }

            if (aDeltaP >= m_Delta_P2)
            {
                lDebit = m_Cpj * Math.Pow(Math.Abs(aDeltaP), 0.5);
            }
            if (aDeltaP < 0)
            {
                // Negative differences give a negative flow of size R·Cj·sqrt(|ΔP|), which signs
                // reverse flow for the caller.
                lDebit = (-m_R * m_Cj) * Math.Pow(Math.Abs(aDeltaP), 0.5);
            }

            return lDebit;
        }

        public double Calcul_Debit_Massique(double aDeltP, double aRho)
        {
            double lDebitVol = 0;
            lDebitVol = Calcul_Debit_Volumique(aDeltP);
            m_DeltaP = aDeltP;
            // A positive difference means the exterior pressure at height Z exceeds the interior
            // one, so exterior density is used; zero or negative uses the density passed in.
            if (aDeltP > 0)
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
        /// Calcul le débit masique 
        /// </summary>
        /// <param name="aCalculVentil"></param>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // The stored Rho_Int feeds both the interior hydrostatic term and, on reverse flow,
            // the mass conversion.
            m_DeltaP = Calcul_Diff_Pression(aCalculVentil.Pib, m_Rho_Int);
            double lDebitVol = 0;

            lDebitVol = Calcul_Debit_Volumique(m_DeltaP);

            if (m_DeltaP > 0)
            {
                // Controle sortie
                m_Qm = lDebitVol * Climat.Rho_ext.Valeur;
                double lWExt = Climat.Wesite.Valeur;
                // Manuel equation (3) -- masse volumique mélange d'air et de vapeur d'eau
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + lWExt) / (1 + lWExt * 28.976 / 18.0);
            }
            else
            {
                // Control entrée
                m_Qm = lDebitVol * m_Rho_Int;
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18.0);
            }
        }

        /// <summary>
        /// Calcule de la différence de pression
        /// </summary>
        /// <param name="aPib">Pression interne multizone</param>
        /// <param name="aRho">Masse volumique intérieure de l'air</param>
        /// <returns>Différence de pression</returns>
        public double Calcul_Diff_Pression(double aPib, double aRho)
        {
            double lDiff = 0;
            double lPextr = 0;
            // Wind term minus hydrostatic drop at height Z. With Cp = 0.5, ρext = 1.2, V = 4, Z =
            // 2, the exterior value is 4.8 − 23.544 and the interior one (Pib = 0, ρint = 1.2) is
            // −23.544, so the difference is 4.8.
            lPextr = 0.5 * m_Cp * Climat.Rho_ext.Valeur * Math.Pow(Climat.Vent.Valeur, 2) - 9.81 * m_Z * Climat.Rho_ext.Valeur;
            double lPInter = aPib - aRho * 9.81 * m_Z;

            lDiff = lPextr - lPInter;
            return lDiff;
        }
    }
}
