/*
 * Models a distant obstruction at distance m_De with height m_Hpe and gives an all-or-nothing
 * direct coefficient: FfDir becomes 0 when the sun is hidden behind it and 1 otherwise, while
 * FfDiff is always 1. Every overload ignores the element passed in and uses the orientation
 * m_Id_Ori copied from the mask definition. The result therefore depends only on the mask and on
 * the current sun position in Climat.
 */
using System;
using COMETH.Moteur.Eex;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Eex.Masque
{
    /// <summary>
    /// Masque lointain vertical 
    /// </summary>
    class COMETH_Masque_Lointain_Vertical : COMETH_Objet, IMoteur_Masque
    {
        #region Private Champs      
        private int m_Id_Ori= 0 ;
        private int m_Id_Mas= 0;
        private double m_De = 0;
        private double m_Hpe= 0;
        /// <summary>
        /// Coefficient d'affaiblissement direct 
        /// </summary>
        public double m_FfDir = 1;
        /// <summary>
        /// Coefficient d'affaiblissement diffus
        /// </summary>
        public double m_FfDiff = 1;
        #endregion
        #region Public double FfDir
        /// <summary>
        /// Coefficient d'affaiblissement direct 
        /// </summary>
        public double FfDir
        {
            get
            {
                return m_FfDir;
            }
            set
            {
                m_FfDir = value;
            }



        }
        #endregion
        #region Public double FfDiff
        /// <summary>
        /// Coefficient d'affaiblissement diffus
        /// </summary>
        public double FfDiff
        {
            get
            {
                return m_FfDiff;
            }
            set
            {
                m_FfDiff = value;
            }

        }
        #endregion

        #region Protected Champs ou Proprietes
        public double De
        {
            get
            {
                return m_De;
            }
            set
            {
                m_De = value;
            }
        }
        public double Hpe
        {
            get
            {
                return m_Hpe;
            }
            set
            {
                m_Hpe = value;
            }
        }
        #endregion Protected Champs ou Proprietes


        /// <summary>
        /// Constructeur par copie
        /// </summary>
        public COMETH_Masque_Lointain_Vertical( ICOMETH_Masque_Lointain_Vertical aMLV )
        {
            Copy(aMLV);
        }
        /// <summary>
        /// Constructeur par Recopie  
        /// </summary>
        public void Copy(ICOMETH_Masque_Lointain_Vertical aMLV)
        {
            m_De = aMLV.De;
            m_Hpe = aMLV.Hpe;
            m_Id_Mas = aMLV.Index;
            // This orientation, not the shaded element's, drives every calculation.
            m_Id_Ori = aMLV.Id_Ori;
        }

        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Opaque aParoi_Opaque)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Baie aBaie)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Lineaire aLineaire)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }

        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Capteur_PV aCapteur_PV)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Boucle_Solaire aBoucleSolaire)
        {
            calcul_coefficient_affaiblissement_solaire(m_Id_Ori);
        }
        /// <summary>
        /// No tilt (Beta) check is made here, so the test applies to any orientation.
        /// </summary>
        public void calcul_coefficient_affaiblissement_solaire(int aId_Ori)
        { 
            	double alpha;
	double Dd;
    m_FfDiff = 1;
	m_FfDir = 1;

	m_FfDir = 1;
	// alpha is the sun azimuth relative to the orientation azimuth; when its cosine is below 5e-05
	// the sun is at or behind the plane, nothing is computed and FfDir stays 1, which also keeps
	// the division by cos(alpha) away from zero.
	alpha = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aId_Ori] ) * Cst.Pi / 180.0;
	if ((Math.Cos(alpha)  >= 5e-05)) {
		if ((m_Hpe > 0))
		{
			// Dd = m_De·tan(Hs)/cos(alpha), and the sun counts as blocked when Dd is less than
			// m_Hpe. Example: m_De = 10, Hs = 30°, alpha = 0 gives Dd ≈ 5.77, so m_Hpe = 8 sets
			// FfDir = 0 while m_Hpe = 5 leaves it at 1.
			Dd = ((m_De * Math.Tan(((Climat.Hs.Valeur * Cst.Pi) / 180.0))) / Math.Cos(alpha));
			if ((Dd < m_Hpe))
            {
				m_FfDir = 0;
				m_FfDir = 0;}}
    }
        }

    }
}
