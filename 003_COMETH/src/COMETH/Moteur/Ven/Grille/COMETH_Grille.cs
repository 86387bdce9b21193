/*
 * Computes air flow through a grille from the pressure difference at height Z, using a signed
 * square-root law on the area A. It converts that flow to mass flow with exterior or interior
 * density depending on the sign. Each volume-flow call stores its result, and an end-of-hour
 * handler registered in the constructor writes the last stored value into the hourly output at the
 * current simulation hour. Rho_Int and W_Int must be set before the ventilation overload, which
 * adds the humidity-corrected flow to the shared total.
 */
using System;

using RE2020.Extensions;
using COMETH.Data.Sortie.Ven.Grille;

namespace COMETH.Moteur.Ven.Grille
{
    internal class COMETH_Grille : COMETH.Moteur.COMETH_Objet, COMETH.Moteur.Ven.Entree_Air.I_COMETH_Transparence_Enveloppe
    {
        #region Attributs
        private double m_Z;
        private double m_A;
        private double m_Cp;
        private double m_Rho_Int;
        private double m_Qm;
        private double m_Qv;
        private double m_W_Int;

        private COMETH_Data_Sortie_Grille m_Data_Sortie_Grille;
        #endregion

        #region Accesseur
        public double Rho_Int
        {
            get { return m_Rho_Int; }
            set { m_Rho_Int = value; }
        }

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

        #endregion

        #region Constructeurs
        public COMETH_Grille(ICOMETH_Grille aData_Grille, COMETH_Data_Sortie_Grille aData_Sortie_Grille)
        {
            m_Z = aData_Grille.Z;
            m_A = aData_Grille.A;
            m_Cp = aData_Grille.Cp;

            base.Cadenceur.OnEndHour += Injecte_Data_Sortie_Horaire;
            m_Data_Sortie_Grille = aData_Sortie_Grille;
        }
        #endregion


        public double Calcul_Debit_Volumique(double aDeltaP)
        {
            double cd = 0;
            // Unlike the inlets, A is used directly as the area without the 0.0001 and sqrt(10/20)
            // factors, so cd ≈ 0.8779·A.
            cd = (0.68 * Math.Pow((5.0 / 3.0), 0.5)) * m_A;
            // Math.Sign gives zero flow at zero difference and keeps the flow's sign; A = 0.01 and
            // ΔP = −9 give 0.008779 × −1 × 3 ≈ −0.02634.
            m_Qv = cd * (Math.Sign(aDeltaP)) * Math.Pow(Math.Abs(aDeltaP), 0.5);

            // m_Qv is overwritten by every call from either mass-flow overload, so the hourly
            // output holds whichever call ran last before the hour ended.
            return m_Qv;
        }

        public double Calcul_Debit_Massique(double aDeltP, double aRho)
        {
            double lDebit = 0;
            lDebit = Calcul_Debit_Volumique(aDeltP) ;
            // Positive difference converts at exterior density, otherwise at the density passed
            // in.
            if (aDeltP>0) // Controle entrant ou sortant 
            {
                m_Qm = lDebit * Climat.Rho_ext.Valeur;
                return m_Qm;
            }
            else
            {
                m_Qm = lDebit * aRho;
                return m_Qm;
            }
        }

        /// <summary>
        /// Calcul le débit masique avec Manuel
        /// </summary>
        /// <param name="aCalculVentil"></param>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Unlike the inlets, the difference is kept only locally and not in a field.
            double lDeltaP = Calcul_Diff_Pression(aCalculVentil.Pib, m_Rho_Int);
            double lDebit = 0;

            lDebit = Calcul_Debit_Volumique(lDeltaP);

            if (lDeltaP > 0)
            { // Controle sortie
                m_Qm = lDebit * Climat.Rho_ext.Valeur;

                double lWExt = Climat.Wesite.Valeur;

                // Humidity correction with the exterior ratio: W = 0.01 gives a factor of about
                // 0.9940.
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + lWExt) / (1 + lWExt * 28.976 / 18.0);
            }
            else
            {     // Controle entrée
                m_Qm = lDebit * m_Rho_Int;

                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18.0);
            }
        }


        /// <summary>
        /// Calcul la différence de pression
        /// </summary>
        /// <param name="aPib">Pression interne multizone</param>
        /// <param name="aRho">Masse volumique de l'air intérieur</param>
        /// <returns>Différence de pression en zone corrente</returns>
        public double Calcul_Diff_Pression(double aPib, double aRho)
        {
            double lDiff = 0;
            double lPextr = 0;
            //Masse volumique air ext
            double lRoExt = Climat.Rho_ext.Valeur;
            double lg = 9.81;

            // Exterior wind term minus hydrostatic drop; equal densities make the Z terms cancel,
            // leaving wind pressure minus Pib.
            lPextr = 0.5 * m_Cp * lRoExt * Math.Pow(Climat.Vent.Valeur, 2) - lg * m_Z * lRoExt;
            double lPInter = aPib - aRho * lg * m_Z;

            lDiff = lPextr - lPInter;
            return lDiff;
        }

        #region Sorties
        private void Injecte_Data_Sortie_Horaire(object sender, EventArgs e)
        {
            // T_Simul is the array index, so the output array must cover every simulated hour.
            int hour = base.Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Grille.O_Qv[hour] = m_Qv;
        }
        #endregion
    }
}
