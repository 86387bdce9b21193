/*
 * Holds one mask defined by the distances m_Dhm, m_Dhp and m_hp_b, copied from an
 * ICOMETH_Masque_Horizontal, and turns them into a direct coefficient FfDir and a diffuse
 * coefficient FfDiff between 0 and 1. Each calcul_coefficient_affaiblissement_solaire overload
 * receives the shaded element and leaves its result in the fields, which callers read afterwards
 * through the properties, so the call must precede the read for the current sun position. Only the
 * bay and buffer-space-wall overloads compute anything, from the sun azimuth and height in Climat
 * and the orientation tables of EnvironnementProcheDuProjet indexed by the element's Id_Ori.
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
    class COMETH_Masque_Horizontal : COMETH_Objet, IMoteur_Masque
    {
        #region Protected Champs ou Proprietes
        protected double m_hp_b;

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
        /// Distance au plan de la facade,a la pose vers le bas 
        /// </summary>
        public double Dhm
        {
            get
            {
                return m_Dhm;
            }
            set
            {
                m_Dhm = value;
            }
        }
        /// <summary>
        /// Distance au plan de la facade,vers le haut 
        /// </summary>
        public double Dhp
        {
            get
            {
                return m_Dhp;
            }
            set
            {
                m_Dhp = value;
            }
        }
        /// <summary>
        /// Hauteur
        /// </summary>
        public double hp_b
        {
            get
            {
                return m_hp_b;
            }
            set
            {
                m_hp_b = value;
            }
        }
        #endregion 
        #region Privates champs ou Proprietes
        private double m_Dhm = 0;
        private double m_Dhp = 0;
        private int m_Id_Mas = 0;
        /// <summary>
        /// Both coefficients start at 1, meaning no attenuation, so a mask read before any
        /// calculation leaves the element unshaded.
        /// </summary>
        public double m_FfDir = 1;
        public double m_FfDiff = 1;
        #endregion 
        /// <summary>
        /// Constructeur par copie
        /// </summary>
        public COMETH_Masque_Horizontal(ICOMETH_Masque_Horizontal MH)
        {
            Copy(MH);
        }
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
        /// <summary>
        /// Constructeur par Recopie  
        /// </summary>
        public void Copy(ICOMETH_Masque_Horizontal aMH)
        {
            m_Dhm = aMH.Dhm;
            m_Dhp = aMH.Dhp;

            m_Id_Mas = aMH.Index;
            m_hp_b = aMH.hp_b;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Opaque aParoi_Opaque)
        {
  
            // For opaque walls, solar loops, linear elements and PV collectors the mask only
            // resets FfDir to 1, and FfDiff keeps whatever the last bay or buffer-wall calculation
            // left in it.
            m_FfDir = 1;
        }
        /// <summary>
        /// Explicit interface implementation: this overload can only be called through an
        /// IMoteur_Masque reference.
        /// </summary>
        void IMoteur_Masque.calcul_coefficient_affaiblissement_solaire(IMoteur_Baie aBaie)
        {
  

            double lddm1 = 0;
            double lddm2 = 0;

            m_FfDiff = 1;
            m_FfDir = 1;
            // Attenuation is computed only when the orientation's tilt Beta converts exactly to
            // π/2, that is 90 degrees; for any other tilt, and whenever m_Dhm is 0 or less, both
            // coefficients stay at 1.
            if (EnvironnementProcheDuProjet.Beta[aBaie.Id_Ori] * Cst.Pi / 180 == (Cst.Pi / 2))
            {
                double lteta_sup = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aBaie.Id_Ori]) * Cst.Pi / 180;
                // lteta_sup is the sun azimuth relative to the facade azimuth; a cosine below
                // 0.00005 puts the sun at or behind the facade plane, so FfDir stays 1, and this
                // test also keeps the division by the cosine away from zero.
                if (Math.Cos(lteta_sup) >= 0.00005)
                {
                        if (m_Dhm > 0)
                        {
                            // lddm1 = m_Dhm·tan(Hs)/cos(lteta_sup), never negative, and FfDir =
                            // clamp(1 − (lddm1 − m_Dhp)/m_hp_b, 0, 1). Example: m_Dhm = 1, Hs =
                            // 45°, lteta_sup = 0 gives lddm1 = 1, and with m_Dhp = 0.5 and m_hp_b
                            // = 1, FfDir = 0.5. If m_hp_b is 0 or less, FfDir stays 1.
                            lddm1 = Math.Max(0, m_Dhm * Math.Tan((Climat.Hs.Valeur * Cst.Pi / 180)) / Math.Cos(lteta_sup));
                            if (m_hp_b > 0)
                            {
                                m_FfDir = Math.Min(Math.Max(0, 1 - ((lddm1 - m_Dhp) / m_hp_b)), 1);
                            }
                        }
                }
                if (m_Dhm > 0)
                {

                    // FfDiff is the angle atan((m_Dhp + m_hp_b/2)/m_Dhm) in degrees (57.29… is
                    // 180/π) divided by 90, independent of the sun position. Example: m_Dhp = 0.5,
                    // m_hp_b = 1, m_Dhm = 1 gives 45° and FfDiff = 0.5.
                    lddm2 = (57.29577951308232 * Math.Atan((m_Dhp + m_hp_b / 2) / m_Dhm));
                    m_FfDiff = lddm2 / 90;
                }
            }

        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Boucle_Solaire aBoucleSolaire)
        {
  
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Lineaire aLineaire)
        {
  
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Capteur_PV aCapteur_PV)
        {
  
            m_FfDir = 1;
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            
                double lddm1 = 0;
                double lddm2 = 0;

                m_FfDiff = 1;
                m_FfDir = 1;
                // Same computation as the bay overload, applied to the buffer-space wall's
                // orientation.
                if (EnvironnementProcheDuProjet.Beta[aParoi_Ext_Espace_Tampon.Id_Ori] * Cst.Pi / 180 == (Cst.Pi / 2))
                {
                    double lteta_sup = (Climat.As.Valeur - EnvironnementProcheDuProjet.Alpha[aParoi_Ext_Espace_Tampon.Id_Ori]) * Cst.Pi / 180;
                    if (Math.Cos(lteta_sup) >= 0.00005)
                    {
                            if (m_Dhm > 0)
                            {
                                lddm1 = Math.Max(0, m_Dhm * Math.Tan((Climat.Hs.Valeur * Cst.Pi / 180)) / Math.Cos(lteta_sup));
                                if (m_hp_b > 0)
                                {
                                    m_FfDir = Math.Min(Math.Max(0, 1 - ((lddm1 - m_Dhp) / m_hp_b)), 1);
                                }
                            }
                    }
                    if (m_Dhm > 0)
                    {

                        lddm1 = Math.Max(0, m_Dhm * Math.Tan((Climat.Hs.Valeur * Cst.Pi / 180)) / Math.Cos(lteta_sup));
                        lddm2 = (57.29577951308232 * Math.Atan((m_Dhp + m_hp_b / 2) / m_Dhm));
                        m_FfDiff = lddm2 / 90;
                    }
                }


        }

    }
}
