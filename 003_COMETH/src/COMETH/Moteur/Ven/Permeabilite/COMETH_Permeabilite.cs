/*
 * Computes leakage flow through the envelope's permeability with a signed power law Cdef·|ΔP|^n,
 * where n comes from the input. It converts that flow to mass flow with exterior or interior
 * density according to the sign of the difference. The overload taking a difference and a density
 * also stores H_v_def from its result. The ventilation overload instead computes the difference
 * itself from Pib and Rho_Int and adds the humidity-corrected flow to the shared total; Rho_Int
 * and W_Int must be set before it runs.
 */
using System;

using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Ven.Permeabilite
{
    internal sealed class COMETH_Permeabilite : COMETH.Moteur.COMETH_Objet, COMETH.Moteur.Ven.Entree_Air.I_COMETH_Transparence_Enveloppe
    {
        #region Attributs
        private double m_Cdef;
        private double m_Z;
        /// <summary>
        /// Defaults to 2/3, but Copy always overwrites it with the input's n.
        /// </summary>
        private double m_Exposant = 2.0/3.0;
        private double m_Cp;
        private double m_Qm;
        private double m_DeltaP;
        private double m_H_v_def;
        private double m_Rho_Int;
        private double m_W_Int;
        #endregion

        public COMETH_Permeabilite(ICOMETH_Permeabilite aPermea)
            : base()
        {
            Copy(aPermea);
        }

        #region Accesseurs
        public double Cdef
        {
            get { return m_Cdef; }
            set { m_Cdef = value; }
        }

        public double Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        public double Cp
        {
            get { return m_Cp; }
            set { m_Cp = value; }
        }

        private double Exposant
        {
            get { return m_Exposant; }
        }

        public double Qm
        {
            get { return m_Qm; }
            set { m_Qm = value; }
        }

        public double H_v_def
        {
            get { return m_H_v_def; }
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

        public void Copy(ICOMETH_Permeabilite aPermea)
        {
            m_Cdef = aPermea.Cdef;
            m_Z = aPermea.Z;
            m_Exposant = aPermea.n;
            m_Cp = aPermea.Cp;
        }

        public double Calcul_Debit_Volumique(double aDeltaP)
        {
            double lDebit;

            // With Cdef = 0.01, n = 2/3 and ΔP = 8, 8^(2/3) = 4 gives 0.04; ΔP = −8 gives −0.04
            // and zero gives zero.
            lDebit = (Math.Sign(aDeltaP)) * m_Cdef * Math.Pow(Math.Abs(aDeltaP), m_Exposant);

            return lDebit;
        }

        public double Calcul_Debit_Massique(double aDeltP, double aRho)
        {
            double lDebitVol = 0;
            lDebitVol = Calcul_Debit_Volumique(aDeltP);
            m_DeltaP = aDeltP;
            // Positive difference converts at exterior density; zero or negative uses the density
            // passed in.
            if (aDeltP > 0)
            {
                m_Qm = lDebitVol * Climat.Rho_ext.Valeur;
            }
            else
            {
                m_Qm = lDebitVol * aRho;
            } // Controle entrant ou sortant 

            // H_v_def is |Qm| times 1006, so it is never negative whatever the flow direction;
            // only this overload updates it.
            m_H_v_def = Math.Abs(m_Qm) * 1006;
            return m_Qm;
        }

        /// <summary>
        /// Calcul la différence de pression
        /// </summary>
        /// <param name="aPib">Pression interne multizone</param>
        /// <param name="aRho">Masse volumique de l'air intérieur</param>
        /// <returns>Différence de pression en zone corrente</returns>
        public double Calcul_Diff_Pression(double aPib, double aRho)
        {
            double diff = 0;
            double pExteri = 0;
            double roExt = Climat.Rho_ext.Valeur;
            // Despite its name, g already includes Z (it is 9.81·Z), so both hydrostatic terms use
            // it directly.
            double g = 9.81 * m_Z;

            double pdvExt = 0.5 * m_Cp * roExt * Math.Pow(Climat.Vent.Valeur, 2);
            pExteri = pdvExt - g * roExt;
            double pInter = aPib - aRho * g;

            diff = pExteri - pInter;
            return diff;
        }

        /// <summary>
        /// Calcul le débit masique avec Manuel
        /// </summary>
        /// <param name="aCalculVentil"></param>
        public void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil)
        {
            // Stores the difference in m_DeltaP, overwriting any value left by the other overload.
            m_DeltaP = Calcul_Diff_Pression(aCalculVentil.Pib, m_Rho_Int);
            double debitVol = 0;

            debitVol = Calcul_Debit_Volumique(m_DeltaP);
            if (m_DeltaP > 0)
            { // Controle sortie
                m_Qm = debitVol * Climat.Rho_ext.Valeur;

                double wExt = Climat.Wesite.Valeur;
                // Humidity correction with the exterior ratio before adding to the shared total; W
                // = 0.01 gives about 0.9940.
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + wExt) / (1 + wExt * 28.976 / 18.0);
            }
            else
            {     // Controle entrée
                m_Qm = debitVol * m_Rho_Int;
                aCalculVentil.Debit_Massique_Total += m_Qm * (1 + m_W_Int) / (1 + m_W_Int * 28.976 / 18.0);
            }
        }
    }
}
