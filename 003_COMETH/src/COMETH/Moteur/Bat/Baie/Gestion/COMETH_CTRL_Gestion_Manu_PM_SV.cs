/*
 * Sets the manual mobile-protection share and the occupied and unoccupied positions at each step
 * from the table m_M_Rprot1_Manu_SV, the season, occupancy, wind and Etp. The constructor copies
 * the inputs and fixes m_Alpha_manu. It then assigns Calcul_Position_Protection_Mobile_Mode one of
 * two step methods by calculation mode, or throws for other modes. In the Bat modes each step
 * stores the season and refreshes m_Topj_1_max, then runs the day test, the share, the table
 * positions and Calcul_Rprot1_Manu_b in that order. In the Res/ThC modes this class sets the
 * positions only in the constructor, and each step reruns just the share and Calcul_Rprot1_Manu_b.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Bat.Baie.Gestion.Manu;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    /// <summary>
    /// Gestion des protections mobiles en fonction de la position du soleil
    /// </summary>
    internal class COMETH_CTRL_Gestion_Manu_PM_SV : COMETH_CTRL_Gestion_Manu_PM
    {
        /// <summary>
        /// Ecl limite des protections mobiles
        /// </summary>
        protected double m_Eclim_manu_SV;

        /// <summary>
        /// Ecl limite non spécifique (0)
        /// </summary>
        private double m_Eclim_Auto;

        /// <summary>
        /// Vent limite des protections mobiles
        /// </summary>
        protected double m_Vvent_Lim_Manu_SV;

        /// <summary>
        /// Tableau des position des protections mobiles éxtérieurs en 2020
        /// </summary>
        private double[,] m_M_Rprot1_Manu_SV;

        /// <summary>
        /// gestionnaire des température du service
        /// </summary>
        protected COMETH_CTRL_Gestion_PM_Service m_CTRL_Gestion_PM_Service;

        /// <summary>
        /// Type des protections mobiles en 2020
        /// </summary>
        protected E_Type_GPM_SV m_Type_GPM_SV;

        public COMETH_CTRL_Gestion_Manu_PM_SV(ICOMETH_CTRL_Gestion_Manu_PM_SV aCOMETH_CTRL_Gestion_Manu_PM_SV, 
            bool aProt_Ext, double[,] a_Tli_Dir, double[] a_Tld_Dif, double[,] a_Tli_Ref, double[] aInd_occ, double aPocc, double aPderog, int aId_Ori, bool aPM2,double[] aM_Ecl2_Occ, double aRprot_Occ0)
            : base(aProt_Ext, aInd_occ, aPocc, aPderog, aPM2, aM_Ecl2_Occ, aRprot_Occ0)
        {
            // Copy must run first, because the mode branch below reads m_Type_GPM_SV, which Copy
            // sets.
            this.Copy(aCOMETH_CTRL_Gestion_Manu_PM_SV);          
            this.m_CTRL_Gestion_PM_Service = new COMETH_CTRL_Gestion_PM_Service();
            // Replaces the Alpha_sv value set by Copy with 45, or 90 when the climate has
            // Is_Conf_Adapt. The Res/ThC branch below sets 90 again.
            this.m_Alpha_manu = 45d;
            if (this.Climat.Is_Conf_Adapt) this.m_Alpha_manu = 90d;
            if (this.Climat.Mode.Valeur == E_Mode_de_calcul.Bat_C || this.Climat.Mode.Valeur == E_Mode_de_calcul.Bat_D ||  this.Climat.Mode.Valeur == E_Mode_de_calcul.Bat_E || this.Climat.Mode.Valeur == E_Mode_de_calcul.Bat_F)
            {
                // In modes Bat_C to Bat_F, m_Is_PM2_active is taken from be, and every step goes
                // through Calcul_Position_Protection_Mobile_ThBC.
                this.m_Is_PM2_active = this.be;
                this.Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThBC;
            }
            else if (this.Climat.Mode.Valeur == E_Mode_de_calcul.Res_V2 || this.Climat.Mode.Valeur == E_Mode_de_calcul.ThC_RT2012 || this.Climat.Mode.Valeur == E_Mode_de_calcul.Res_V3)
            {
                
                    // In Res_V2, ThC_RT2012 and Res_V3, PM2 is off and m_Alpha_manu is 90, so
                    // getRow below always returns row 0.
                    this.Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThE;
                    this.m_Is_PM2_active = false;
                    this.m_Alpha_manu = 90d;
                    if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM2)
                    {
                        // GPM2 takes the full manual share and sets no positions here.
                        this.Part_GPM_manu = 1d;
                    }
                    else
                    {
                        // With alpha 90 this compares a_Tli_Dir[0,1], a_Tld_Dif[0] and
                        // a_Tli_Ref[0,0]. If all three are below 0.1 the occupied position is 0.9,
                        // otherwise 1, and the unoccupied position is 1 either way. For example,
                        // 0.05, 0.08 and 0.02 give a maximum of 0.08, so 0.9.
                        if (Math.Max(Math.Max(a_Tli_Dir[this.getRow(this.m_Alpha_manu), 1], a_Tld_Dif[this.getRow(this.m_Alpha_manu)]), a_Tli_Ref[this.getRow(this.m_Alpha_manu), 0]) < 0.1d)
                        {
                            this.m_Rprot1_manu_Occ_b = 0.9d;
                            this.m_Rprot1_manu_inocc_b = 1d;
                        }
                        else
                        {
                            this.m_Rprot1_manu_Occ_b = 1d;
                            this.m_Rprot1_manu_inocc_b = 1d;
                        }
                        // Positions are combined once here, because the ThE step method never
                        // changes them.
                        this.Calcul_Rprot1_Manu_b();
                    }                    
            }
            else
                throw new NotSupportedException("Mode de calcul non supporté");
            

        }

        /// <summary>
        /// Retourne l'indice de la ligne en fonction de l'angle d'incidence du soleil
        /// </summary>
        /// <param name="aAlpha_Sv"></param>
        /// <returns></returns>
        private int getRow(double aAlpha_Sv)
        {
            // Exact matches on multiples of 15 from 90 down to -90 give rows 0 to 12 (45 gives 3).
            // Any other angle returns -1, which is out of range as an array index.
            if (aAlpha_Sv == 90) return 0;
            else if (aAlpha_Sv == 75) return 1;
            else if (aAlpha_Sv == 60) return 2;
            else if (aAlpha_Sv == 45) return 3;
            else if (aAlpha_Sv == 30) return 4;
            else if (aAlpha_Sv == 15) return 5;
            else if (aAlpha_Sv == 0) return 6;
            else if (aAlpha_Sv == -15) return 7;
            else if (aAlpha_Sv == -30) return 8;
            else if (aAlpha_Sv == -45) return 9;
            else if (aAlpha_Sv == -60) return 10;
            else if (aAlpha_Sv == -75) return 11;
            else if (aAlpha_Sv == -90) return 12;
            else return -1;
        }

        /// <summary>
        /// Retourne l'indice de la colonne en fonction de l'angle gamma et du paramètre
        /// </summary>
        /// <param name="aGamma"></param>
        /// <param name="aParam"></param>
        /// <returns></returns>
        int getColumn(double aGamma, int aParam)
        {
            if (aParam == 0)
            {
                if (aGamma == 0) return 0;
                if (aGamma == 15) return 3;
                if (aGamma == 30) return 6;
                if (aGamma == 45) return 9;
                if (aGamma == 60) return 12;
                if (aGamma == 75) return 15;
            }
            else
            {
                if (aGamma == 0) return 0;
                if (aGamma == 15) return 2;
                if (aGamma == 30) return 4;
                if (aGamma == 45) return 6;
                if (aGamma == 60) return 8;
                if (aGamma == 75) return 10;
            }
            return -1;
        }

        private void Copy(ICOMETH_CTRL_Gestion_Manu_PM_SV aCOMETH_CTRL_Gestion_Manu_PM_SV)
        {
            this.m_Type_GPM_SV = aCOMETH_CTRL_Gestion_Manu_PM_SV.Type_GPM_SV;
            this.m_Vvent_Lim_Manu_SV = aCOMETH_CTRL_Gestion_Manu_PM_SV.Vvent_Lim_Manu;
            this.m_M_Rprot1_Manu_SV = aCOMETH_CTRL_Gestion_Manu_PM_SV.M_Rprot1_Manu;
            // Threshold that getColone_Auto_Manu compares Etp against.
            this.m_Eclim_Auto = aCOMETH_CTRL_Gestion_Manu_PM_SV.Eclim_Auto;
            this.m_Eclim_manu_SV = aCOMETH_CTRL_Gestion_Manu_PM_SV.Eclim_Manu;
            this.m_Alpha_manu = aCOMETH_CTRL_Gestion_Manu_PM_SV.Alpha_sv;
        }

        /// <summary>
        /// Mode de calcul de la position et de la partition des gpm dans les batiments bbio C bbio D et bbio E
        /// </summary>
        public void Calcul_Position_Protection_Mobile_ThBC(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1)
        {
            // Season is stored first because getLineOcc, getLineInocc and getLineEcl2_Occ read
            // m_Saison.
            m_Saison = aSaisonGroupe;
            // m_Topj_1_max is refreshed from the previous-hour operative temperature and the legal
            // hour before the day test and positions are computed.
            m_Topj_1_max = m_CTRL_Gestion_PM_Service.Calcul_Temp_Max_Jour_Precedent(aTemp_op_h_1, Cadenceur.Heure_Legal.Valeur);
            Calcul_Jour(aEtp);
            Calcul_Part_GPM();
            Calcul_Rprot1_Part_GPM(aEtp);
            // Runs last, so it uses the share and both positions set for this step.
            Calcul_Rprot1_Manu_b();
        }
        /// <summary>
        /// Calul de la partition des protections mobiles dans le cas même thermique
        /// </summary>
        protected override double Calcul_Part_GPM()
        {
            // GPM2_Sensible: the occupied share is m_Pocc in occupied hours and 0 otherwise, and
            // the total share is always 1.
            if (m_Type_GPM_SV == E_Type_GPM_SV.GPM2_Sensible)
            {
                if (m_Ind_occ_gpm[Cadenceur.T_Simul.Valeur] == 1d)
                {
                    m_Part_GPM_manu_occ = m_Pocc;
                }
                else
                {
                    m_Part_GPM_manu_occ = 0d;
                }
                Part_GPM_manu = 1d;
            }
            // This is a separate if, but GPM2_Sensible matches none of its branches. For GPM1 and
            // GPM2_Automatique in occupied hours, the occupied share is 1 and the total is Pocc ×
            // Pderog (0.8 × 0.5 = 0.4); otherwise both are 0.
            if (m_Type_GPM_SV == E_Type_GPM_SV.GPM1 || m_Type_GPM_SV == E_Type_GPM_SV.GPM2_Automatique)
            {
                if (m_Ind_occ_gpm[Cadenceur.T_Simul.Valeur] == 1d)
                {
                    m_Part_GPM_manu_occ = 1d;
                    Part_GPM_manu = m_Pocc * m_Pderog;
                }
                else
                {
                    m_Part_GPM_manu_occ = 0d;
                    Part_GPM_manu = m_Part_GPM_manu_occ;
                }
            }
            else if (m_Type_GPM_SV == E_Type_GPM_SV.GPM2)
            {
                // GPM2 always takes full shares. Types matched by no branch keep their previous
                // values.
                m_Part_GPM_manu_occ = 1d;
                Part_GPM_manu = 1d;
            }
            return Part_GPM_manu;
        }
        /// <summary>
        /// Retourne l'index de la colonne en fonction du type d'éclerement et de GPM
        /// </summary>
        /// <param name="aEtp"></param>
        /// <returns></returns>
        private int getColone_Auto_Manu(double aEtp)
        {
            // By day, column 0 is used when Etp is below m_Eclim_Auto and 1 otherwise; with a
            // limit of 300, Etp 200 gives 0 and 300 gives 1. At night column 2 is always used.
            if (m_Is_Jour_GPM)
            {
                if (aEtp < m_Eclim_Auto)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Calcul de la partition des protections mobiles pour 2020
        /// </summary>
        protected void Calcul_Rprot1_Part_GPM(double aEtp)
        {
            int lLine_Occ = getLineOcc();
            int lLine_Inocc = getLineInocc();
            int lColone_Automatique_Manu = getColone_Auto_Manu(aEtp);
            // The occupied position is 0 outside occupied hours, or for exterior protection in
            // wind above the limit. Otherwise it is read from the season's occupied line and the
            // light or night column.
            if (this.m_Ind_occ_gpm[Cadenceur.T_Simul.Valeur] == 1d)
            {
                if (this.Climat.Vent.Valeur > m_Vvent_Lim_Manu_SV && this.m_Prot_Ext)
                {
                    this.m_Rprot1_manu_Occ_b = 0d;
                }
                else
                {
                    this.m_Rprot1_manu_Occ_b = m_M_Rprot1_Manu_SV[lLine_Occ, lColone_Automatique_Manu];
                }
            }
            else
            {
                this.m_Rprot1_manu_Occ_b = 0d;
            }
            // The unoccupied position defaults to 0. GPM2 then forces both positions to 1,
            // overriding the wind rule, and GPM2_Sensible reads its unoccupied line in the same
            // column.
            this.m_Rprot1_manu_inocc_b = 0d;
            if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM2)
            {
                this.m_Rprot1_manu_Occ_b = 1d;
                this.m_Rprot1_manu_inocc_b = 1d;
            }
            else if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM2_Sensible)
            {
                this.m_Rprot1_manu_inocc_b = this.m_M_Rprot1_Manu_SV[lLine_Inocc, lColone_Automatique_Manu];
            }
        }
        /// <summary>
        /// Indice de la ligne des protections mobiles en fonction de la sasison
        /// </summary>
        /// <returns></returns>
        private int getLineInocc()
        {
            if (this.m_Saison == E_Saison.Ete)
            {
                return 3;
            }
            else if (this.m_Saison == E_Saison.Mi_Saison || this.m_Saison == E_Saison.Hiver)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }

        /// <summary>
        /// Mode de calcul de la position et de la partition des gpm en mode Th-E
        /// </summary>
        private void Calcul_Position_Protection_Mobile_ThE(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1)
        {
            // Only the share is recomputed each step; the positions stay as the constructor set
            // them.
            m_Saison = aSaisonGroupe;
            Calcul_Part_GPM_Manu_ThE();
            Calcul_Rprot1_Manu_b();
        }
        /// <summary>
        /// Calcul de l'indice de la ligne des protections mobiles en fonction de la saison
        /// </summary>
        /// <returns></returns>
        private int getLineOcc()
        {
            if (this.m_Saison == E_Saison.Ete)
            {
                return 0;
            }
            else if (this.m_Saison == E_Saison.Mi_Saison || this.m_Saison == E_Saison.Hiver)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        protected override int getLineEcl2_Occ()
        {
            // Each GPM type owns three lines (GPM1 0–2, GPM2_Sensible 3–5, GPM2_Automatique 6–8),
            // ordered Ete, Mi_Saison/Hiver, Inter_Saison. Unlike getLineOcc, the third line
            // requires Inter_Saison exactly.
            if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM2_Automatique)
            {
                if (this.m_Saison == E_Saison.Ete)
                {
                    return 6;

                }
                if (this.m_Saison == E_Saison.Mi_Saison || this.m_Saison == E_Saison.Hiver)
                {
                    return 7;
                }
                if (this.m_Saison == E_Saison.Inter_Saison)
                {
                    return 8;
                }
            }
            if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM2_Sensible)
            {
                if (this.m_Saison == E_Saison.Ete)
                {
                    return 3;

                }
                if (this.m_Saison == E_Saison.Mi_Saison || this.m_Saison == E_Saison.Hiver)
                {
                    return 4;
                }
                if (this.m_Saison == E_Saison.Inter_Saison)
                {
                    return 5;
                }
            }
            if (this.m_Type_GPM_SV == E_Type_GPM_SV.GPM1)
            {
                if (this.m_Saison == E_Saison.Ete)
                {
                    return 0;

                }
                if (this.m_Saison == E_Saison.Mi_Saison || this.m_Saison == E_Saison.Hiver)
                {
                    return 1;
                }
                if (this.m_Saison == E_Saison.Inter_Saison)
                {
                    return 2;
                }
            }
            // Any other type, GPM2 included, or any other season ends here with a
            // SimulationException.
            throw new COMETH.Exceptions.SimulationException("Gestion Protection mobile PM2 :Cas non prévu");
        }
    }

}
