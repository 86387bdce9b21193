/*
 * Concrete manual controller for sliding bays, exposed sliding bays, openings and roller shutters.
 * The constructor copies settings from the configuration interface and derives a manual subtype
 * from the bay type and presence detection. It then chooses the mode routine. In the RT2012, CE2
 * and sizing modes each step records the season, updates the previous day's maximum, sets the
 * managed part and the day flag, and reads occupied and unoccupied ratios from tables by row and
 * column before blending them. In summer-comfort modes PM2 is switched off and the ratios are
 * fixed at construction.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    class COMETH_CTRL_Gestion_Manu_PM_V : COMETH_CTRL_Gestion_Manu_PM
    {
        protected double m_op_lim_manu_v;
        /// <summary>
        /// Occupied table: columns 0 and 1 hold the ramp base ratio and its Etp threshold, column 2
        /// the day ratio with PM2 active, column 3 the night ratio; rows come from getLine.
        /// </summary>
        protected double[,] m_M_Rprot1_Man_Occ_v;
        /// <summary>
        /// Unoccupied table, same rows as the occupied one, columns 0 to 2 from getColoneInocc.
        /// </summary>
        protected double[,] m_M_Rprot1_manu_inocc_v;
        protected E_Type_GPM_SE_V m_Type_GPM_SE_V;
        private bool m_Detec_Pres;
        /// <summary>
        /// Compared with 0.1 in summer-comfort modes to choose the occupied ratio.
        /// </summary>
        private double m_Tli;
        private bool m_PM2;
        protected E_Type_GPM_Manu_SE_V m_Type_GPM_Manu;

        protected COMETH_CTRL_Gestion_PM_Service m_CTRL_Gestion_PM_Service;

        public COMETH_CTRL_Gestion_Manu_PM_V(ICOMETH_CTRL_Gestion_Manu_PM_V aCOMETH_CTRL_Gestion_Manu_V
                                         , bool aProt_Ext
                                         , double[] aIndOcc
                                         , double aPocc
                                         , double aPderog
                                         , bool aPM2
                                         , double[] aM_Ecl2_Occ
                                         , double aRprot_Occ0)
            : base(aProt_Ext
                   , aIndOcc
                   , aPocc
                   , aPderog
                   , aPM2
                   , aM_Ecl2_Occ
                   , aRprot_Occ0)
        {
            Copy(aCOMETH_CTRL_Gestion_Manu_V);
            m_CTRL_Gestion_PM_Service = new COMETH_CTRL_Gestion_PM_Service();

            // Must follow Copy, since it reads the bay type and presence-detection flag copied
            // there.
            Calcul_Type_GPM_Manu();
            // Set before the switch because Set_Is_PM2_active, called just below, reads it.
            m_PM2 = aPM2;

            switch (this.Climat.Mode.Valeur)
            {
                //Baie coulissant ou il est possible d'actionner le volet mobile en mode varaible automatique quand il la maison ou qu'il est occupé
                case E_Mode_de_calcul.RT2012:
                case E_Mode_de_calcul.CE2_1:
                case E_Mode_de_calcul.CE2_2:
                case E_Mode_de_calcul.DIMENSIONNEMENT:
                    // Gives an initial PM2 flag; it is recomputed on every step from the updated
                    // previous-day maximum.
                    Set_Is_PM2_active();
                    Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThBC;
                    break;
                //Baie coulissant ou il n'est pas possible d'actionner le volet mobile en mode varaible automatique quand il la maison ou qu'il est occupé
                case E_Mode_de_calcul.Th_Ete_Pol1:
                case E_Mode_de_calcul.Th_Ete_Pol2:
                case E_Mode_de_calcul.Th_Ete_Pol3:
                    Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThE;
                    // Both flags are cleared so that the per-step refresh in
                    // Calcul_Position_Protection_Mobile_PM2 keeps PM2 off and Rprot2_manu_b stays
                    // 0.
                    m_PM2 = false;
                    m_Is_PM2_active = false;
                    if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Volet_Roulant)
                    {
                        // A roller shutter only has its managed part set to 1; its occupied and
                        // unoccupied ratios are not assigned here.
                        Part_GPM_manu = 1;
                    }
                    else
                    {
                        // Example: Tli 0.05 gives an occupied ratio of 0.9, Tli 0.2 gives 1; the
                        // unoccupied ratio is 1 in both cases.
                        if (m_Tli < 0.1)
                        {
                            m_Rprot1_manu_Occ_b = 0.9d;
                            m_Rprot1_manu_inocc_b = 1;
                        }
                        else
                        {
                            m_Rprot1_manu_Occ_b = 1d;
                            m_Rprot1_manu_inocc_b = 1;
                        }

                        // At construction the occupied share still holds its default 0, so this
                        // first result equals the unoccupied ratio, 1. Later steps recompute the
                        // share before blending.
                        Calcul_Rprot1_Manu_b();
                    }
                    break;
                default:
                    throw new NotSupportedException("Mode de calcul non supporté");
            }
        }
        /// <summary>
        /// PM2 follows the constructor setting. With adaptive comfort on, it is turned off once the
        /// previous day's maximum reaches the manual limit. Example: a maximum of 27 against a
        /// limit of 26 gives false.
        /// </summary>
        public void Set_Is_PM2_active()
        {
            if (Climat.Is_Conf_Adapt)
            {
                if (m_Topj_1_max >= m_Temp_Op_Lim_Manu)
                    m_Is_PM2_active = false;
                else
                    m_Is_PM2_active = m_PM2;
            }
            else
            {
                m_Is_PM2_active = m_PM2;
            }
        }

        private void Copy(ICOMETH_CTRL_Gestion_Manu_PM_V aCOMETH_CTRL_Gestion_Manu_V)
        {
            m_Tli = aCOMETH_CTRL_Gestion_Manu_V.Tli;
            m_Type_GPM_SE_V = aCOMETH_CTRL_Gestion_Manu_V.Type_GPM_SE_V;
            m_Vvent_c = aCOMETH_CTRL_Gestion_Manu_V.Vvent_Lim_Manu;
            m_Detec_Pres = aCOMETH_CTRL_Gestion_Manu_V.Detec_Pres;
            m_M_Rprot1_manu_inocc_v = aCOMETH_CTRL_Gestion_Manu_V.M_Rprot1_Man_Inocc;
            m_M_Rprot1_Man_Occ_v = aCOMETH_CTRL_Gestion_Manu_V.M_Rprot1_Man_Occ;
            m_Temp_Op_Lim_Manu = aCOMETH_CTRL_Gestion_Manu_V.Temp_Op_Lim_Manu;
        }



        /// <summary>
        /// For sliding bays the part is 1 and the occupied share is Pocc when occupied. For
        /// openings an occupied step gives a share of 1 and a part of Pocc × Pderog, for example
        /// 0.8 × 0.5 = 0.4, while unoccupied steps give 0 for both. Other types keep their previous
        /// values.
        /// </summary>
        protected override double Calcul_Part_GPM()
        {
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Expositon_Coulissant || m_Type_GPM_SE_V == E_Type_GPM_SE_V.Baie_coulissant)
            {
                if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
                    m_Part_GPM_manu_occ = m_Pocc;
                else
                {
                    m_Part_GPM_manu_occ = 0;
                }
                Part_GPM_manu = 1;
            }
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Ouvrant)
            {
                if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
                {
                    m_Part_GPM_manu_occ = 1;
                    Part_GPM_manu = m_Pocc * m_Pderog;
                }
                else
                {
                    m_Part_GPM_manu_occ = 0;
                    Part_GPM_manu = m_Part_GPM_manu_occ;
                }
            }

            return Part_GPM_manu;
        }

        /// <summary>
        /// The order matters. The season is stored first because the row lookups read it. The daily
        /// maximum is updated before the ratios because winter rows and the PM2 flag depend on it.
        /// Calcul_Jour runs before Calcul_Rprot1_Part_GPM because the column choice reads the day
        /// flag, and the blend comes last.
        /// </summary>
        protected virtual void Calcul_Position_Protection_Mobile_ThBC(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1)
        {
            m_Saison = aSaisonGroupe;
            m_Topj_1_max = m_CTRL_Gestion_PM_Service.Calcul_Temp_Max_Jour_Precedent(aTemp_op_h_1, this.Cadenceur.Heure_Legal.Valeur);

            Calcul_Part_GPM();
            Calcul_Jour(aEtp);
            Calcul_Rprot1_Part_GPM(aEtp);
            Calcul_Rprot1_Manu_b();
        }

        private void Calcul_Rprot1_Part_GPM_Resille()
        {
            m_Rprot1_manu_inocc_b = 1;
            m_Rprot1_manu_Occ_b = 1;
        }

        /// <summary>
        /// Maps the bay type to the manual subtype used by getLine: an opening splits on presence
        /// detection, the sliding types map one to one, and any other type leaves the field
        /// unchanged.
        /// </summary>
        protected void Calcul_Type_GPM_Manu()
        {
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Ouvrant)
            {
                if (m_Detec_Pres)
                    m_Type_GPM_Manu = E_Type_GPM_Manu_SE_V.Ouvrant_D;
                else
                    m_Type_GPM_Manu = E_Type_GPM_Manu_SE_V.Ouvrant_ND;
            }
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Expositon_Coulissant)
            {
                m_Type_GPM_Manu = E_Type_GPM_Manu_SE_V.E_Coulissant;
            }
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Baie_coulissant)
            {
                m_Type_GPM_Manu = E_Type_GPM_Manu_SE_V.Coulissant;
            }
        }

        /// <summary>
        /// Computes the occupied and unoccupied ratios for the current step. When occupied during
        /// the day without PM2, the occupied ratio ramps from the column-0 value to 1 at the
        /// column-1 Etp threshold. Example: base 0.3, threshold 200, Etp 100 gives 0.3 + 0.7 × 0.5
        /// = 0.65. Other occupied cases read column 2 or 3, and unoccupied steps give 0. The PM2
        /// flag is refreshed first because the ramp choice and columns depend on it.
        /// </summary>
        protected virtual void Calcul_Rprot1_Part_GPM(double aEtp)
        {
            Set_Is_PM2_active();
            int lLine = getLine();
            int lC = getColone();
            int lCInocc = getColoneInocc();
            double ltopj1 = m_M_Rprot1_Man_Occ_v[lLine, 0];
            double lEtp = m_M_Rprot1_Man_Occ_v[lLine, 1];

            // Cleared early; the PM2 routine later in the step sets the final secondary ratio in
            // any case.
            if (!m_Is_PM2_active)
                Rprot2_manu_b = 0;

            if (m_Ind_occ_gpm[this.Cadenceur.T_Simul.Valeur] == 1)
            {
                if (m_Is_Jour_GPM && !m_Is_PM2_active)
                {
                    if (aEtp >= lEtp)

                        m_Rprot1_manu_Occ_b = 1;
                    else
                        m_Rprot1_manu_Occ_b = ltopj1 + (1 - ltopj1) * aEtp / lEtp;

                }
                else
                    m_Rprot1_manu_Occ_b = m_M_Rprot1_Man_Occ_v[lLine, lC];
            }
            else
                m_Rprot1_manu_Occ_b = 0;

            // Openings have no unoccupied protection; sliding types read the table by the
            // unoccupied column; roller shutters are fully protected.
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Ouvrant)
                m_Rprot1_manu_inocc_b = 0;
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Expositon_Coulissant || m_Type_GPM_SE_V == E_Type_GPM_SE_V.Baie_coulissant)
                m_Rprot1_manu_inocc_b = m_M_Rprot1_manu_inocc_v[lLine, lCInocc];
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Volet_Roulant)
                m_Rprot1_manu_inocc_b = 1;

        }

        /// <summary>
        /// Rows come in blocks of four per subtype: summer, mid-season or intersaison, winter with
        /// the previous-day maximum below the manual limit, and winter at or above it. Coulissant
        /// uses 0 to 3, E_Coulissant 4 to 7, Ouvrant_ND 8 to 11 and Ouvrant_D 12 to 15. Any other
        /// combination returns -1.
        /// </summary>
        protected int getLine()
        {
            switch (m_Type_GPM_Manu)
            {
                case E_Type_GPM_Manu_SE_V.Ouvrant_D:

                    if (m_Saison == E_Saison.Ete)
                        return 12;
                    if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                        return 13;
                    if (m_Saison == E_Saison.Hiver)
                    {
                        if (m_Topj_1_max < m_Temp_Op_Lim_Manu)
                            return 14;
                        else
                            return 15;
                    }
                    break;

                case E_Type_GPM_Manu_SE_V.Ouvrant_ND:
                    if (m_Saison == E_Saison.Ete)
                        return 8;
                    if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                        return 9;
                    if (m_Saison == E_Saison.Hiver)
                    {
                        if (m_Topj_1_max < m_Temp_Op_Lim_Manu)
                            return 10;
                        else
                            return 11;
                    }
                    break;

                case E_Type_GPM_Manu_SE_V.Coulissant:
                    if (m_Saison == E_Saison.Ete)
                        return 0;
                    if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                        return 1;
                    if (m_Saison == E_Saison.Hiver)
                    {
                        if (m_Topj_1_max < m_Temp_Op_Lim_Manu)
                            return 2;
                        else
                            return 3;
                    }
                    break;

                case E_Type_GPM_Manu_SE_V.E_Coulissant:
                    if (m_Saison == E_Saison.Ete)
                        return 4;
                    if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                        return 5;
                    if (m_Saison == E_Saison.Hiver)
                    {
                        if (m_Topj_1_max < m_Temp_Op_Lim_Manu)
                            return 6;
                        else
                            return 7;
                    }
                    break;

            }
            return -1;
        }

        /// <summary>
        /// Column 0 is day without PM2, 1 is day with PM2, 2 is night.
        /// </summary>
        protected int getColoneInocc()
        {
            if (m_Is_Jour_GPM && !m_Is_PM2_active)
            {
                return 0;
            }
            else if (m_Is_Jour_GPM && m_Is_PM2_active)
            {
                return 1;
            }
            else if (!m_Is_Jour_GPM)
                return 2;
            else
                return -1;
        }

        /// <summary>
        /// Column 2 is day with PM2 and column 3 is night. Day without PM2 returns -1 because that
        /// case uses the ramp instead of a table column.
        /// </summary>
        protected int getColone()
        {
            if (m_Is_Jour_GPM && m_Is_PM2_active)
            {
                return 2;
            }
            else if (!m_Is_Jour_GPM)
                return 3;
            else
                return -1;
        }

        /// <summary>
        /// Recomputes the occupied share each step and blends it with the ratios fixed at
        /// construction.
        /// </summary>
        protected void Calcul_Position_Protection_Mobile_ThE(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1)
        {
            Calcul_Part_GPM_Manu_ThE();
            Calcul_Rprot1_Manu_b();
        }
        /// <summary>
        /// Rows of the PM2 threshold table, three seasons per type: Baie_coulissant 0 to 2,
        /// Expositon_Coulissant 3 to 5, Ouvrant 6 to 8. Any other type or season throws
        /// SimulationException, so for example a roller shutter with PM2 active stops the
        /// simulation.
        /// </summary>
        protected override int getLineEcl2_Occ()
        {

            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Baie_coulissant)
            {
                if (m_Saison == E_Saison.Ete)
                {
                    return 0;
                }
                if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                {
                    return 1;
                }
                if (m_Saison == E_Saison.Hiver)
                {
                    return 2;
                }
            }
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Expositon_Coulissant)
            {
                if (m_Saison == E_Saison.Ete)
                {
                    return 3;
                }
                if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                {
                    return 4;
                }
                if (m_Saison == E_Saison.Hiver)
                {
                    return 5;
                }
            }
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Ouvrant)
            {
                if (m_Saison == E_Saison.Ete)
                {
                    return 6;
                }
                if (m_Saison == E_Saison.Mi_saison || m_Saison == E_Saison.Intersaison)
                {
                    return 7;
                }
                if (m_Saison == E_Saison.Hiver)
                {
                    return 8;
                }
            }
            throw new COMETH.Exceptions.SimulationException("Gestion Protection mobile PM2 :Cas non prévu");
        }
    }
}
