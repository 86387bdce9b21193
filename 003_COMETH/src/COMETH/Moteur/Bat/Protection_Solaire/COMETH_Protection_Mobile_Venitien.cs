/*
 * Implements a venetian-blind mobile protection whose direct, diffuse and reflected solar factors
 * and light transmissions come from lookup tables indexed by two angles. Copy takes the tables
 * from the first-stage source. Calcul_Facteur_Solaire_Transmission_Lumineuse then reads this bay's
 * gamma angle from EnvironnementProcheDuProjet.Hs_Cor_Baie using the stored orientation index,
 * turns both angles into indices with getRow and getColumn, and stores the selected cells in
 * scalar fields exposed through I_COMETH_Protection_Mobile. Only the direct values depend on
 * gamma; the diffuse and reflected values depend on the row alone.
 */
namespace COMETH.Moteur.Bat.Protection_Solaire
{
    internal class COMETH_Protection_Mobile_Venitien : COMETH_Objet, I_COMETH_Protection_Mobile
    {
        #region CHAMPS
        /// <summary>
        /// Tables with one row per aAlpha_Sv step (see getRow). Sw_Dir holds three columns per
        /// gamma step and Tl_Dir holds two. Sw_Dif and Sw_Ref hold three columns and Tl_Ref two,
        /// shared by every gamma.
        /// </summary>
        private double[,] m_Sw_Dir;
        private double[,] m_Sw_Dif;
        private double[,] m_Sw_Ref;
        private double[,] m_Tl_Dir;
        /// <summary>
        /// One value per row, indexed by getRow only.
        /// </summary>
        private double[] m_Tl_Dif;
        private double[,] m_Tl_Ref;
        private int m_Id_Protection;

        /// <summary>
        /// Index into EnvironnementProcheDuProjet.Hs_Cor_Baie that selects the gamma angle used by
        /// the calculation.
        /// </summary>
        private int m_Id_Ori;//ID dans l'environnement proche du projet
        private double m_Sw1_Dir, m_Sw2_Dir, m_Sw3_Dir, m_Sw1_Dif, m_Sw2_Dif, m_Sw3_Dif, m_Sw1_Ref, m_Sw2_Ref, m_Sw3_Ref, m_Tli_Dir, m_Tlid_Dir, m_Tld_Dif, m_Tli_Ref, m_Tlid_Ref, m_Tli2, m_Tlid2;

        #endregion CHAMPS

        #region CONSTRUCTEURS
        public COMETH_Protection_Mobile_Venitien(ICOMETH_First_Protection_Mobile_Venitien aPM, int aId_Ori) : base()
        {            
            Copy(aPM);
            m_Id_Ori = aId_Ori;
        }
        #endregion CONSTRUCTEURS

        #region PROPRIETES

        public double[,] Sw_Dir { get { return m_Sw_Dir; } }
        public double[,] Sw_Dif { get { return m_Sw_Dif; } }
        public double[,] Sw_Ref { get { return m_Sw_Ref; } }
        public double[,] Tl_Dir { get { return m_Tl_Dir; } }
        public double[] Tl_Dif { get { return m_Tl_Dif; } }
        public double[,] Tl_Ref { get { return m_Tl_Ref; } }
        public int Id_Protection { get { return m_Id_Protection; } }
        public double Sw1_Dir { get { return m_Sw1_Dir; } }
        public double Sw2_Dir { get { return m_Sw2_Dir; } }
        public double Sw3_Dir { get { return m_Sw3_Dir; } }
        public double Sw1_Dif { get { return m_Sw1_Dif; } }
        public double Sw2_Dif { get { return m_Sw2_Dif; } }
        public double Sw3_Dif { get { return m_Sw3_Dif; } }
        public double Sw1_Ref { get { return m_Sw1_Ref; } }
        public double Sw2_Ref { get { return m_Sw2_Ref; } }
        public double Sw3_Ref { get { return m_Sw3_Ref; } }
        public double Tli_Dir { get { return m_Tli_Dir; } }
        public double Tlid_Dir { get { return m_Tlid_Dir; } }
        public double Tld_Dif { get { return m_Tld_Dif; } }
        public double Tli_Ref { get { return m_Tli_Ref; } }
        public double Tlid_Ref { get { return m_Tlid_Ref; } }
        public double Tli2 { get { return m_Tli2; } }
        public double Tlid2 { get { return m_Tlid2; } }
        #endregion PROPRIETES

        #region METHODES
        /// <summary>
        /// Stores references to the source arrays, not copies, so later changes to aPM's tables
        /// show through here.
        /// </summary>
        public void Copy(ICOMETH_First_Protection_Mobile_Venitien aPM)
        {            
            m_Sw_Dif = aPM.Sw_Dif;
            m_Sw_Dir = aPM.Sw_Dir;
            m_Sw_Ref = aPM.Sw_Ref;
            m_Id_Protection = aPM.Id_Protection;
            m_Tl_Dif = aPM.Tl_Dif;
            m_Tl_Dir = aPM.Tl_Dir;
            m_Tl_Ref = aPM.Tl_Ref;
        }

        public void Calcul_Facteur_Solaire_Transmission_Lumineuse(double aAlpha_Sv = 0)
        {
            #region CALCUL
            // aGamma must be exactly 0, 15, 30, 45, 60 or 75, and aAlpha_Sv exactly one of the
            // 15-degree steps from 90 to -90. Any other value yields -1, and the array access then
            // throws IndexOutOfRangeException.
            double aGamma = EnvironnementProcheDuProjet.Hs_Cor_Baie[m_Id_Ori];
            // j points at the first of three Sw_Dir columns for this gamma, and j2 at the first of
            // two Tl_Dir columns.
            int j = getColumn(aGamma, 0);
            int j2 = getColumn(aGamma, 1);

            // The pre-increments walk j and j2 across adjacent columns, so the order of these
            // lines matters. For example, gamma 30 and aAlpha_Sv 45 give row 3, Sw1 to Sw3 from
            // columns 6, 7 and 8, and Tli/Tlid from columns 4 and 5.
            m_Sw1_Dir = m_Sw_Dir[getRow(aAlpha_Sv), j];
            m_Sw2_Dir = m_Sw_Dir[getRow(aAlpha_Sv), ++j];
            m_Sw3_Dir = m_Sw_Dir[getRow(aAlpha_Sv), ++j];
            m_Tli_Dir = m_Tl_Dir[getRow(aAlpha_Sv), j2];
            m_Tlid_Dir = m_Tl_Dir[getRow(aAlpha_Sv), ++j2];

            // Diffuse values ignore gamma and use columns 0 to 2 of the same row. The default
            // aAlpha_Sv of 0 selects row 6.
            m_Sw1_Dif = m_Sw_Dif[getRow(aAlpha_Sv), 0];
            m_Sw2_Dif = m_Sw_Dif[getRow(aAlpha_Sv), 1];
            m_Sw3_Dif = m_Sw_Dif[getRow(aAlpha_Sv), 2];
            m_Tld_Dif = m_Tl_Dif[getRow(aAlpha_Sv)];

            m_Sw1_Ref = m_Sw_Ref[getRow(aAlpha_Sv), 0];
            m_Sw2_Ref = m_Sw_Ref[getRow(aAlpha_Sv), 1];
            m_Sw3_Ref = m_Sw_Ref[getRow(aAlpha_Sv), 2];
            m_Tli_Ref = m_Tl_Ref[getRow(aAlpha_Sv), 0];
            m_Tlid_Ref = m_Tl_Ref[getRow(aAlpha_Sv), 1];
            // The second-stage transmissions are neutral for this type.
            m_Tli2 = 1;
            m_Tlid2 = 1;
            #endregion CALCUL
        }
        /// <summary>
        /// Maps gamma to a starting column. aParam 0 steps by 3 for the solar-factor table, and any
        /// other aParam steps by 2 for the light table, so 45 gives 9 or 6.
        /// </summary>
        private int getColumn(double aGamma, int aParam)
        {
            if (aParam == 0)
            {
                if (aGamma == 0)
                    return 0;
                else if (aGamma == 15)
                    return 3;
                else if (aGamma == 30)
                    return 6;
                else if (aGamma == 45)
                    return 9;
                else if (aGamma == 60)
                    return 12;
                else if (aGamma == 75)
                    return 15;
            }
            else
            {
                if (aGamma == 0)
                    return 0;
                else if (aGamma == 15)
                    return 2;
                else if (aGamma == 30)
                    return 4;
                else if (aGamma == 45)
                    return 6;
                else if (aGamma == 60)
                    return 8;
                else if (aGamma == 75)
                    return 10;
            }
            return -1;
        }
        /// <summary>
        /// Row 0 is 90, and each 15 degrees lower adds one row, down to row 12 for -90. Comparisons
        /// are exact, so 44.9 gives -1.
        /// </summary>
        private int getRow(double aAlpha_Sv)
        {
            if (aAlpha_Sv == 90)
                return 0;
            else if (aAlpha_Sv == 75)
                return 1;
            else if (aAlpha_Sv == 60)
                return 2;
            else if (aAlpha_Sv == 45)
                return 3;
            else if (aAlpha_Sv == 30)
                return 4;
            else if (aAlpha_Sv == 15)
                return 5;
            else if (aAlpha_Sv == 0)
                return 6;
            else if (aAlpha_Sv == -15)
                return 7;
            else if (aAlpha_Sv == -30)
                return 8;
            else if (aAlpha_Sv == -45)
                return 9;
            else if (aAlpha_Sv == -60)
                return 10;
            else if (aAlpha_Sv == -75)
                return 11;
            else if (aAlpha_Sv == -90)
                return 12;
            else
                return -1;
        }
        #endregion METHODES
    }
}
