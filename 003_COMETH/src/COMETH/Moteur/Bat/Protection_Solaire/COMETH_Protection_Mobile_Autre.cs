/*
 * Implements a mobile solar protection whose solar factors Sw1 to Sw3 and light transmissions
 * Tli/Tlid are single values rather than angle-dependent tables. The constructor copies them from
 * the first-stage source object. Calcul_Facteur_Solaire_Transmission_Lumineuse then spreads them
 * into the direct, diffuse and reflected sets read through the I_COMETH_Protection_Mobile
 * properties. Those derived properties read 0 until that method has run.
 */
namespace COMETH.Moteur.Bat.Protection_Solaire
{
    internal class COMETH_Protection_Mobile_Autre : COMETH_Objet, I_COMETH_Protection_Mobile
    {
        #region CHAMPS
        /// <summary>
        /// Scalar inputs filled by Copy and read by the calculation below.
        /// </summary>
        private double m_Sw1;
        private double m_Sw2;
        private double m_Sw3;
        private double m_Tli;
        private double m_Tlid;
        private int m_Id_Protection;

        //Second calcul
        private double m_Sw1_Dir, m_Sw2_Dir, m_Sw3_Dir, m_Sw1_Dif, m_Sw2_Dif, m_Sw3_Dif, m_Sw1_Ref, m_Sw2_Ref, m_Sw3_Ref, m_Tli_Dir, m_Tlid_Dir, m_Tld_Dif, m_Tli_Ref, m_Tlid_Ref, m_Tli2, m_Tlid2;

        //Cache
        private int m_Id_Ori;//ID dans l'environnement proche du projet
        #endregion CHAMPS

        #region CONSTRUCTEURS
        /// <summary>
        /// Copy runs first so the inputs are set before the orientation index given by the caller
        /// is stored.
        /// </summary>
        public COMETH_Protection_Mobile_Autre(ICOMETH_First_Protection_Mobile_Autre aPM, int aId_Ori) : base()
        {
            Copy(aPM);
            m_Id_Ori = aId_Ori;
        }
        #endregion CONSTRUCTEURS

        #region PROPRIETES
        public double Sw1 { get { return m_Sw1; } }
        public double Sw2 { get { return m_Sw2; } }
        public double Sw3 { get { return m_Sw3; } }
        public double Tli { get { return m_Tli; } }
        public double Tlid { get { return m_Tlid; } }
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
        /// Overwrites only the inputs and identifier. The derived Dir/Dif/Ref values keep their
        /// earlier results, so the calculation must be run again after a new Copy.
        /// </summary>
        public void Copy(ICOMETH_First_Protection_Mobile_Autre aPM)
        {
            m_Sw1 = aPM.Sw1;
            m_Sw2 = aPM.Sw2;
            m_Sw3 = aPM.Sw3;
            m_Tli = aPM.Tli;
            m_Tlid = aPM.Tlid;
            m_Id_Protection = aPM.Id_Protection;
        }

        /// <summary>
        /// aAlpha_Sv is accepted for the shared interface but not read. Each direct, diffuse and
        /// reflected value is the matching input unchanged, e.g. Sw1 = 0.4 gives Sw1_Dir = Sw1_Dif
        /// = Sw1_Ref = 0.4.
        /// </summary>
        public void Calcul_Facteur_Solaire_Transmission_Lumineuse(double aAlpha_Sv = 0)
        {


            m_Sw1_Dir = m_Sw1;
            m_Sw2_Dir = m_Sw2;
            m_Sw3_Dir = m_Sw3;
            m_Tli_Dir = m_Tli;
            m_Tlid_Dir = m_Tlid;
            m_Sw1_Dif = m_Sw1;
            m_Sw2_Dif = m_Sw2;
            m_Sw3_Dif = m_Sw3;
            m_Tld_Dif = m_Tli;
            m_Sw1_Ref = m_Sw1;
            m_Sw2_Ref = m_Sw2;
            m_Sw3_Ref = m_Sw3;
            m_Tli_Ref = m_Tli;
            m_Tlid_Ref = m_Tlid;
            // The second-stage transmissions are neutral (1) for this protection type.
            m_Tli2 = 1;
            m_Tlid2 = 1;

            return;


        }
        #endregion METHODES
    }
}
