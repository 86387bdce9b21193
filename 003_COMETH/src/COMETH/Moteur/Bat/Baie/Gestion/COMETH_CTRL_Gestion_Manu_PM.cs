/*
 * Shared base for manual mobile-protection control. The constructor stores the occupancy series,
 * the occupancy and derogation probabilities and the PM2 parameters. A subclass must assign
 * Calcul_Position_Protection_Mobile_Mode before the first step, or the invoke in
 * Calcul_Position_Protection_Mobile throws NullReferenceException. Each step runs that mode
 * routine, then computes the secondary ratio Rprot2_manu_b. The occupancy indicator at the current
 * simulation step (1, 0 or -1) sets the day flag, the occupied share and the PM2 ratio.
 */
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    abstract class COMETH_CTRL_Gestion_Manu_PM : COMETH_Objet, ICOMETH_CTRL_Gestion_Manu_PM
    {
        // Prise en compte de la part de GPM
        protected bool be;
        protected bool m_Is_PM2_active;
        protected E_Saison m_Saison;
        protected double m_Vvent_c;
        /// <summary>
        /// Indexed by Cadenceur.T_Simul.Valeur; only the values 1, 0 and -1 are treated as distinct
        /// cases.
        /// </summary>
        protected double[] m_Ind_occ_gpm;
        /// <summary>
        /// Etp thresholds for the PM2 ramp, indexed by the row from getLineEcl2_Occ.
        /// </summary>
        double[] m_M_Ecl2_Occ;
        /// <summary>
        /// Lower end of the PM2 ramp, reached when Etp is 0 while occupied.
        /// </summary>
        double m_Rprot_Occ0;
        protected double m_Temp_Op_Lim_Manu;




        protected double m_Pocc;
        protected bool m_Prot_Ext;
        protected double m_Pderog;
        protected double m_Part_GPM_manu;
        protected double m_Rprot1_manu_b;
        protected double m_Rprot2_manu_b;
        protected double m_Alpha_manu;
        protected double m_Topj_1_max;
        protected bool m_Is_Jour_GPM;
        protected double m_Part_GPM_manu_occ;
        protected double m_Rprot1_manu_Occ_b;
        protected double m_Rprot1_manu_inocc_b;


        public double Part_GPM_manu { get => m_Part_GPM_manu; set => m_Part_GPM_manu = value; }
        public double Rprot1_manu_b { get => m_Rprot1_manu_b; set => m_Rprot1_manu_b = value; }
        public double Rprot2_manu_b { get => m_Rprot2_manu_b; set => m_Rprot2_manu_b = value; }
        public double Alpha_manu { get => m_Alpha_manu; set => m_Alpha_manu = value; }
        /// <summary>
        /// Signature shared by every mode routine; the automatic controller uses a four-argument
        /// variant with a second temperature.
        /// </summary>
        protected delegate void D_Calcul_Position_Protection_Mobile(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1);
        protected D_Calcul_Position_Protection_Mobile Calcul_Position_Protection_Mobile_Mode;

        protected abstract double Calcul_Part_GPM();

        protected COMETH_CTRL_Gestion_Manu_PM(bool aProt_Ext, double[] aInd_occ, double aPocc, double aPderog, bool aPM2, double[] aPM2_M_Ecl2_Occ, double aPM2_Rprot_Occ0)
        {
            be = aPM2;
            m_Prot_Ext = aProt_Ext;
            m_Rprot_Occ0 = aPM2_Rprot_Occ0;
            m_Pderog = aPderog;
            m_Pocc = aPocc;
            m_Ind_occ_gpm = aInd_occ;
            m_M_Ecl2_Occ = aPM2_M_Ecl2_Occ;
        }

        /// <summary>
        /// The mode routine runs first because it updates the season and previous-day maximum that
        /// the PM2 step reads through Set_Is_PM2_active and getLineEcl2_Occ.
        /// </summary>
        public void Calcul_Position_Protection_Mobile(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1)
        {
            Calcul_Position_Protection_Mobile_Mode.Invoke(aEtp, aSaisonGroupe, aTemp_op_h_1);

            Calcul_Position_Protection_Mobile_PM2(aEtp);

        }
        /// <summary>
        /// Occupied (1) counts as day only when Etp is nonzero; 0 always counts as day; -1 and any
        /// other value count as not day. Example: indicator 1 with Etp 0 gives false. The result is
        /// also kept in m_Is_Jour_GPM for the column lookups.
        /// </summary>
        protected bool Calcul_Jour(double aEtp)
        {

            if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
            {
                if (aEtp != 0)
                    m_Is_Jour_GPM = true;
                else
                    m_Is_Jour_GPM = false;
            }
            else if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 0)
                m_Is_Jour_GPM = true;
            else if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == -1)
                m_Is_Jour_GPM = false;
            else
                m_Is_Jour_GPM = false;

            return m_Is_Jour_GPM;
        }
        protected abstract int getLineEcl2_Occ();

        /// <summary>
        /// Occupied share equals Pocc when the indicator is 1 and 0 otherwise. The managed part is
        /// always 1 in summer-comfort modes.
        /// </summary>
        protected double Calcul_Part_GPM_Manu_ThE()
        {
            if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
            {
                m_Part_GPM_manu_occ = m_Pocc;
            }
            else
            {
                m_Part_GPM_manu_occ = 0;
            }
            m_Part_GPM_manu = 1;

            return m_Part_GPM_manu;
        }

        protected double Calcul_Rprot1_Manu_b()
        {
            // Weighted blend of occupied and unoccupied ratios. Example: share 0.6, occupied 0.9,
            // unoccupied 1 gives 0.6 × 0.9 + 0.4 × 1 = 0.94.
            m_Rprot1_manu_b = m_Part_GPM_manu_occ * m_Rprot1_manu_Occ_b + (1 - m_Part_GPM_manu_occ) * m_Rprot1_manu_inocc_b;

            return m_Rprot1_manu_b;
        }

        protected void Calcul_Position_Protection_Mobile_PM2(double aEtp)
        {
            // The subclass recomputes its PM2 flag here so it reflects the previous-day maximum
            // just updated by the mode routine.
            if (this is COMETH_CTRL_Gestion_Manu_PM_V)
            {
                (this as COMETH_CTRL_Gestion_Manu_PM_V).Set_Is_PM2_active();
            }

            if (m_Is_PM2_active)
            {
                int lLine = getLineEcl2_Occ();
                if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
                {
                    if (aEtp < m_M_Ecl2_Occ[lLine])
                    {
                        // Linear ramp from Rprot_Occ0 up to 1 as Etp nears the threshold. Example:
                        // Rprot_Occ0 0.2, threshold 100, Etp 50 gives 0.2 + 0.8 × 0.5 = 0.6. From
                        // Etp 100 upward, the ratio is 1.
                        m_Rprot2_manu_b = m_Rprot_Occ0 + (1 - m_Rprot_Occ0) * aEtp / m_M_Ecl2_Occ[lLine];
                    }
                    else
                    {
                        m_Rprot2_manu_b = 1;
                    }
                }
                else
                {
                    // Outside occupied steps the secondary ratio is 0, whatever the light level.
                    m_Rprot2_manu_b = 0;
                }

            }
            else
            {
                m_Rprot2_manu_b = 0;
            }
        }
    }
}
