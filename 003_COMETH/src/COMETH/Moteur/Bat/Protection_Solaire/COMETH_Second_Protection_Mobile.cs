/*
 * Implements a mobile protection whose solar factors and first-stage transmissions are all
 * neutral, so its effect is carried only through the second-stage transmissions Tli2 and Tlid2.
 * Copy takes the light transmissions and identifier from the second-stage source.
 * Calcul_Facteur_Solaire_Transmission_Lumineuse then sets every Dir, Dif and Ref value to 1 and
 * copies Tli and Tlid into Tli2 and Tlid2. The interface properties read 0 until it runs.
 */
namespace COMETH.Moteur.Bat.Protection_Solaire
{
    //Type Stores à rideaux, volets à lame, projection en toile u en panneaux (assimilé auvent)
    internal class COMETH_Second_Protection_Mobile : COMETH_Objet, I_COMETH_Protection_Mobile
    {
        #region CHAMPS
        /// <summary>
        /// Inputs kept behind private properties; outside code sees them only as Tli2 and Tlid2
        /// after the calculation.
        /// </summary>
        private double m_Tli;
        private double m_Tlid;
        private int m_Id_Protection;

        //Second calcul
        private double m_Sw1_Dir, m_Sw2_Dir, m_Sw3_Dir, m_Sw1_Dif, m_Sw2_Dif, m_Sw3_Dif, m_Sw1_Ref, m_Sw2_Ref, m_Sw3_Ref, m_Tli_Dir, m_Tlid_Dir, m_Tld_Dif, m_Tli_Ref, m_Tlid_Ref, m_Tli2, m_Tlid2;
        #endregion CHAMPS

        #region CONSTRUCTEURS
        /// <summary>
        /// No orientation index is taken, as nothing here depends on the bay's angle.
        /// </summary>
        public COMETH_Second_Protection_Mobile(ICOMETH_Second_Protection_Mobile aPM) : base()
        {
            Copy(aPM);
        }
        #endregion CONSTRUCTEURS

        #region PROPRIETES
        private double Tli { get { return m_Tli; } }
        private double Tlid { get { return m_Tlid; } }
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
        /// Only the light transmissions and identifier are read from aPM; no solar factor is
        /// copied.
        /// </summary>
        public void Copy(ICOMETH_Second_Protection_Mobile aPM)
        {
            m_Tli = aPM.Tli;
            m_Tlid = aPM.Tlid;
            m_Id_Protection = aPM.Id_Protection;
        }


        /// <summary>
        /// aAlpha_Sv is not read. For example, Tli 0.3 gives Tli2 0.3 while Tli_Dir stays 1.
        /// </summary>
        public void Calcul_Facteur_Solaire_Transmission_Lumineuse(double aAlpha_Sv = 0)
        {
            m_Sw1_Dir = 1;
            m_Sw2_Dir = 1;
            m_Sw3_Dir = 1;
            m_Tli_Dir = 1;
            m_Tlid_Dir = 1;

            m_Sw1_Dif = 1;
            m_Sw2_Dif = 1;
            m_Sw3_Dif = 1;
            m_Tld_Dif = 1;

            m_Sw1_Ref = 1;
            m_Sw2_Ref = 1;
            m_Sw3_Ref = 1;
            m_Tli_Ref = 1;
            m_Tlid_Ref = 1;

            m_Tli2 = Tli;
            m_Tlid2 = Tlid;

            return;
            
        }
        #endregion METHODES
    }
}
