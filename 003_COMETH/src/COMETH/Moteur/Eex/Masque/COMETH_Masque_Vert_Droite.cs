/*
 * Computes the direct solar coefficient FfDir for a side mask described by m_Dvd, m_Dpd and
 * m_lp_b, which the constructor copies once from an ICOMETH_Masque_Vert_Droite. Only the bay and
 * buffer-space-wall overloads compute a value, only for vertical orientations, and they use the
 * sun azimuth relative to the orientation. FfDiff is reset to 1 by the computing overloads and
 * never lowered. Results stay in the fields for callers to read through FfDir and FfDiff after the
 * call.
 */
using System;
using System.Linq;
using COMETH.Moteur.Eex;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Eex.Masque
{
    class COMETH_Masque_Vert_Droite : COMETH_Objet, IMoteur_Masque
    {
        #region Protected Champs ou Proprietes
        protected double m_lp_b;

        private int m_Id_Mas = 0;
        /// <summary>
        /// Identifiant du masque
        /// </summary>
        public int Id_Mas
        {
            get
            {
                return m_Id_Mas;
            }
            set
            {
                m_Id_Mas = value;
            }
        }

        /// <summary>
        /// Distance au plan de la facade,a la pose à droite
        /// </summary>
        public double Dpd
        {
            get
            {
                return m_Dpd;
            }
            set
            {
                m_Dpd = value;
            }
        }
        /// <summary>
        /// Debord a la verticale de la facade
        /// </summary>
        public double Dvd
        {
            get
            {
                return m_Dvd;
            }
            set
            {
                m_Dvd = value;
            }
        }
        /// <summary>
        /// Largeur 
        /// </summary>
        public double lp_b
        {
            get
            {
                return m_lp_b;
            }
            set
            {
                m_lp_b = value;
            }
        }
        #endregion

        #region Public double FfDir
        private double m_FfDir = 1;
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
        public double m_FfDiff = 1;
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
        #region Private proprietes

        private double m_Dvd = 0;
        private double m_Dpd = 0;

        #endregion
        /// <summary>
        /// Constructeur par copie
        /// </summary>
        public COMETH_Masque_Vert_Droite(ICOMETH_Masque_Vert_Droite aMVD)
        {
            Copy(aMVD);
        }
        /// <summary>
        /// Constructeur par Recopie  
        /// </summary>
        private void Copy(ICOMETH_Masque_Vert_Droite aMVD)
        {
            m_Dpd = aMVD.Dpd;
            m_Dvd = aMVD.Dvd;

            m_Id_Mas = aMVD.Index;
            m_lp_b = aMVD.lp_b;
        }

        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Opaque aParoi_Opaque)
        {
            // Opaque walls, PV collectors and linear elements only reset FfDir to 1, and FfDiff
            // keeps the value from the previous call.
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Baie aBaie)
        {
            double Dg;

            m_FfDiff = 1;
            m_FfDir = 1;
            // Only a tilt Beta that converts exactly to π/2 (90 degrees) gets a calculation; any
            // other tilt leaves both coefficients at 1.
            if (EnvironnementProcheDuProjet.Beta[aBaie.Id_Ori] * Cst.Pi / 180 == (Cst.Pi / 2))
            {
                double alpha = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aBaie.Id_Ori]) * Cst.Pi / 180;
                // A cosine below 5e-05 means the sun is at or behind the facade plane, so no side
                // shading is computed.
                if (Math.Cos(alpha) >= 5e-05)
                {
                    if (m_Dvd > 0)
                    {
                        // Dg = max(0, −m_Dvd·tan(alpha)) is positive only when tan(alpha) is
                        // negative, so only one side of the normal shades, and FfDir = clamp(1 −
                        // (Dg − m_Dpd)/m_lp_b, 0, 1). Example: m_Dvd = 1, alpha = −45°, m_Dpd =
                        // 0.2, m_lp_b = 1.6 gives Dg = 1 and FfDir = 0.5, while any positive alpha
                        // gives Dg = 0 and FfDir = 1.
                        Dg = Math.Max(0, -m_Dvd * (Math.Tan(alpha)));
                        m_FfDir = Math.Min(Math.Max(0, 1 - ((Dg - m_Dpd) / m_lp_b)), 1);
                    }
                }
            }

        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Boucle_Solaire aBoucleSolaire)
        {
            double alpha, Dd;
            m_FfDiff = 1;
            m_FfDir = 1;
            // Every path through this overload ends with both coefficients at 1.
            if (EnvironnementProcheDuProjet.Beta[aBoucleSolaire.Id_Ori] * Cst.Pi / 180 == (Cst.Pi / 2))
            {
                alpha = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aBoucleSolaire.Id_Ori]) * Cst.Pi / 180;
                if (Math.Cos(alpha) >= 5e-05)
                {
                    if (m_Dvd > 0)
                    {
                        Dd = Math.Max(0, -m_Dvd * (Math.Tan(alpha)));
                        m_FfDir = 1;
                    }
                }
            }
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Capteur_PV aCapteur_PV)
        {
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Lineaire aLineaire)
        {
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            // Same formula as the bay overload; alpha is computed before the tilt test but is only
            // used when that test passes.
            double alpha = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aParoi_Ext_Espace_Tampon.Id_Ori]) * Cst.Pi / 180;
            double Dd;

            m_FfDiff = 1;
            m_FfDir = 1;
            if (EnvironnementProcheDuProjet.Beta[aParoi_Ext_Espace_Tampon.Id_Ori] * Cst.Pi / 180 == (Cst.Pi / 2))
            {
                if (Math.Cos(alpha) >= 5e-05)
                {
                    if (m_Dvd > 0)
                    {
                        Dd = Math.Max(0, -m_Dvd * Math.Tan(alpha));
                        m_FfDir = Math.Min(Math.Max(0, 1 - ((Dd - m_Dpd) / m_lp_b)), 1);

                    }
                }
            }
        }

    }
}
