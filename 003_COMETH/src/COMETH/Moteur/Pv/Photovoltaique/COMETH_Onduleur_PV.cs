using Math_GARTARA;
using System;

namespace COMETH.Moteur.Pv.Photovoltaique
{
    /// <summary>
    /// Class Onduleur PV
    /// </summary>
    class COMETH_Onduleur_PV : COMETH_Objet
    {
        #region Fields
        /// <summary>
        /// Rendement de l'onduleur PV
        /// </summary>
        private double[,] m_Rend_Onduleur;

        /// <summary>
        /// Puissance AC de l'onduleur PV
        /// </summary>
        private double m_Pac_Onduleur;

        /// <summary>
        /// Collection de capteur PV
        /// </summary>
        private COMETH_Capteur_PV_Collection m_CapteursPV_Collection;

        /// <summary>
        /// Fm pv
        /// </summary>
        private double m_Fm = 0;

        /// <summary>
        /// Puissance PV
        /// </summary>
        private double m_Ppv = 0;

        /// <summary>
        /// Reandement de l'onduleur
        /// </summary>
        private double m_nond = 0;

        /// <summary>
        /// Data de sortie de l'onduleur PV
        /// </summary>
        private COMETH.Data.Sortie.Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur m_Data_Sortie_Onduleur;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="aIOnduleur_PV">Entrée</param>
        /// <param name="aData_Sortie_Onduleur">Sortie</param>
        public COMETH_Onduleur_PV(ICOMETH_Onduleur_PV aIOnduleur_PV,
            COMETH.Data.Sortie.Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur aData_Sortie_Onduleur)
        {
            // Copy never touches the capteur collection, so it has to be created here; it starts
            // empty and is filled from outside.
            m_CapteursPV_Collection = new COMETH_Capteur_PV_Collection();
            Copy(aIOnduleur_PV);
            // The hourly handler writes into m_Data_Sortie_Onduleur and reads the first capteur,
            // so both must be set before the first end of hour.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Onduleur = aData_Sortie_Onduleur;
        }
        #endregion Constructor
        #region Properties

        /// <summary>
        /// Accesseur du rendement de l'onduleur PV
        /// </summary>
        public double[,] Rend_Onduleur
        {
            get
            {
                return m_Rend_Onduleur;
            }
            set
            {
                m_Rend_Onduleur = value;
            }       
        }

        /// <summary>
        /// Accesseur de la puissance AC de l'onduleur PV
        /// </summary>
        public double Pac_Onduleur
        {
            get
            {
                return m_Pac_Onduleur;
            }
            set
            {
                m_Pac_Onduleur = value;
            }
        }

        /// <summary>
        /// Accesseur de Fm
        /// </summary>
        public double Fm
        {
            get
            {
                return m_Fm;
            }
            set
            {
                m_Fm = value;
            }
        }

        /// <summary>
        /// Accesseur de Ppv
        /// </summary>
        public double Ppv
        {
            get
            {
                return m_Ppv ;
            }
        }

        /// <summary>
        /// Accesseur de nond
        /// </summary>
        public double Nond
        {
            get
            {
                return m_nond;
            }
        }

        /// <summary>
        /// Accesseur de la collection de capteur PV
        /// </summary>
        public COMETH_Capteur_PV_Collection CapteursPV_Collection
        {
            get
            {
                return m_CapteursPV_Collection;
            }
            set
            {
                m_CapteursPV_Collection = value;
            }
        }

        /// <summary>
        /// Accesseur Data_Sortie_Onduleur
        /// </summary>
        public COMETH.Data.Sortie.Pv.Data_Onduleur.COMETH_Data_Sortie_Onduleur Data_Sortie_Onduleur
        {
            get
            {
                return m_Data_Sortie_Onduleur;
            }
            set
            {
                m_Data_Sortie_Onduleur = value;
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Copie l'objet en paramètre d'entrer dans la classe
        /// </summary>
        /// <param name="aIOnduleur_PV"></param>
        public void Copy(ICOMETH_Onduleur_PV aIOnduleur_PV)
        {
            m_Rend_Onduleur = aIOnduleur_PV.Rend_Onduleur;
            m_Pac_Onduleur = aIOnduleur_PV.Pac_Onduleur;
            m_Fm = aIOnduleur_PV.Fm;
        }

        /// <summary>
        /// Calcul du rendement de l'onduleur
        /// </summary>
        /// <param name="lPuissance"> de la puissance utilisé</param>
        /// <returns></returns>
        public double Rendement_Onduleur(double lPuissance)
        {
            // rp is the load ratio. Rend_Onduleur is an N x 2 table: column 0 is the ratio and
            // column 1 the efficiency, so Length / 2 is N. Column 0 must be ascending. If
            // Pac_Onduleur is 0, rp is infinite (or NaN for zero power), and the result is 0.
            double rp;
            rp = lPuissance / m_Pac_Onduleur;
            if (rp > 1.15)
                return 0;//rendement onduleur nul
            else if (rp > 1 && rp <= 1.15)
                return
                    new COMETH_Math_GARTARA().Calcul_PointY_Courbe(Rend_Onduleur[Rend_Onduleur.Length / 2 - 2, 0], Rend_Onduleur[Rend_Onduleur.Length / 2 - 2, 1],
                    Rend_Onduleur[Rend_Onduleur.Length / 2 - 1, 0], Rend_Onduleur[Rend_Onduleur.Length / 2 - 1, 1], rp);
            else
            {
                // Stops at the first row whose ratio exceeds rp. An rp below the first row's ratio
                // still uses the first segment (rows 0 and 1).
                for (int i = 0; i < Rend_Onduleur.Length / 2 - 1; i++)
                {
                    if (rp < Rend_Onduleur[1 + i, 0])
                        return 
                            new COMETH_Math_GARTARA().Calcul_PointY_Courbe(Rend_Onduleur[i, 0], Rend_Onduleur[i, 1], Rend_Onduleur[1 + i, 0], Rend_Onduleur[1 + i, 1], rp);
                }
                // Reached when rp is at or above the last row's ratio but not above 1, or when rp
                // is NaN.
                return 0;
            }
        }

        /// <summary>
        /// Initialisation PAC onduleur
        /// </summary>
        private double Initialisation_Pac_Onduleur()
        {
            double lPuissance_Onduleur = 0;
            foreach (COMETH_Capteur_PV Capteur_i in m_CapteursPV_Collection)
            {
                // Default AC power is 80% of the summed Pc. Two capteurs of 3 give 4.8.
                lPuissance_Onduleur += 0.8 * Capteur_i.Data.Pc;
            }
            return lPuissance_Onduleur;
        }

        /// <summary>
        /// Calcul de la puissance (MPPT)
        /// </summary>
        public double Puissance_MPPT()
        {
            // Reset so that each call sums this step's capteur powers instead of adding to the
            // previous total.
            m_Ppv = 0;
            foreach (COMETH_Capteur_PV Capteur_j in m_CapteursPV_Collection)
            {
                // The onduleur's own Fm scales every capteur's power.
                m_Ppv += Capteur_j.Puissance_Capteur() * m_Fm;
            }
            return m_Ppv;
        }

        /// <summary>
        /// Calcul rendement PV
        /// </summary>
        public double Rendement_PV()
        {
            // The AC power is derived from the capteurs on the first call and written back, so the
            // capteur collection must already be filled by then.
            if (Pac_Onduleur <= 0)
            {
                Pac_Onduleur = Initialisation_Pac_Onduleur();
            }
            // Uses the m_Ppv left by the last Puissance_MPPT call, so Puissance_MPPT must run
            // first in each step.
            m_nond = Rendement_Onduleur(m_Ppv);

            return m_nond;
        }

        /// <summary>
        /// Injecte dans le donnée de sorite
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // The simulation time step indexes every output array.
            int lT = Cadenceur.T_Simul.Valeur;
            // Stores the values computed by the latest Puissance_MPPT and Rendement_PV calls.
            m_Data_Sortie_Onduleur.O_Pond[lT] = m_nond * m_Ppv;
            // Sun height and relative azimuth come from the first capteur only, so the collection
            // needs at least one entry.
            m_Data_Sortie_Onduleur.O_Hs[lT] = CapteursPV_Collection[0].Hs;
            m_Data_Sortie_Onduleur.O_Az_rel[lT] = CapteursPV_Collection[0].Az_rel;
            m_Data_Sortie_Onduleur.O_P_MMPT[lT] = m_Ppv;
            m_Data_Sortie_Onduleur.O_nond[lT] = m_nond;
        }
        #endregion Methods
    }
}
