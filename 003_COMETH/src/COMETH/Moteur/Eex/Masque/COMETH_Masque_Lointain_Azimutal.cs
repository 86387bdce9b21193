/*
 * Models a distant mask as a series of azimuth sectors, each with its own obstruction height.
 * FfDir becomes 0 when the sun is lower than the height of the sector containing its relative
 * azimuth, and 1 otherwise; FfDiff is always 1. The constructor copies the geometry and then binds
 * one of two private calculations to a delegate, and every public overload only forwards the
 * shaded element's Id_Ori to that delegate. With vegetation enabled, the mask acts only inside a
 * simulation-time window or in certain calculation modes.
 */
using System;
using COMETH.Moteur.Eex;
using RE2020.Extensions;
using RE2020.Extensions.PlugOut;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Enums;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Eex.Masque
{
    /// <summary>
    /// Masque lointain . méthode des 24 plans azimutaux
    /// </summary>
    class COMETH_Masque_Lointain_Azimutal : COMETH_Objet, IMoteur_Masque
    {
        public bool Vegetation { get; set; }
        public int Debut_Vegetation { get; set; }
        public int Fin_Vegetation { get; set; }
        /// <summary>
        /// Azimut des sommets des plans
        /// </summary>
        public double[] Az { get; set; }
        /// <summary>
        /// Hauteurs des sommets des plans
        /// </summary>
        public double[] Gamma { get; set; }
        public double Hs { get; set; }
        public double Az_rel { get; set; }

        public int Id_Mas { get; set; }
        /// <summary>
        /// Coefficient d'affaiblissement direct 
        /// </summary>
        public double FfDir { get; set; }
        /// <summary>
        /// Coefficient d'affaiblissement diffus
        /// </summary>
        public double FfDiff { get; set; }

        public COMETH_Masque_Lointain_Azimutal(ICOMETH_Masque_Lointain_Azimutal aMLA)
        {
            Copy(aMLA);
            // Copy must run first because this branch reads Vegetation; the delegate chosen here
            // stays fixed even if Vegetation is changed later.
            if (Vegetation)
            {
                m_mode_calcul_affaiblissement = (aId_Ori) => calcul_coefficient_affaiblissement_solaire_vegetation(aId_Ori);
            }
            else
            {
                m_mode_calcul_affaiblissement = (aId_Ori) => calcul_coefficient_affaiblissement_solaire(aId_Ori);
            }
        }

        public void Copy(ICOMETH_Masque_Lointain_Azimutal aMLA)
        {
            Az = aMLA.Az;
            Gamma = aMLA.Gamma;
            Id_Mas = aMLA.Index;
            Vegetation = aMLA.Vegetation;
            Debut_Vegetation = aMLA.Debut_Vegetation;
            Fin_Vegetation = aMLA.Fin_Vegetation;

        }

        private delegate void mode_calcul_affaiblissement(int id_ori);
        private mode_calcul_affaiblissement m_mode_calcul_affaiblissement;
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Ext_Espace_Tampon aParoi_Ext_Espace_Tampon)
        {
            m_mode_calcul_affaiblissement(aParoi_Ext_Espace_Tampon.Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Paroi_Opaque aParoi_Opaque)
        {
            m_mode_calcul_affaiblissement(aParoi_Opaque.Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Baie aBaie)
        {
            m_mode_calcul_affaiblissement(aBaie.Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Lineaire aLineaire)
        {
            m_mode_calcul_affaiblissement(aLineaire.Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Capteur_PV aCapteur_PV)
        {
            m_mode_calcul_affaiblissement(aCapteur_PV.Id_Ori);
        }
        public void calcul_coefficient_affaiblissement_solaire(IMoteur_Boucle_Solaire aBoucleSolaire)
        {
            m_mode_calcul_affaiblissement(aBoucleSolaire.Id_Ori);
        }

        private void calcul_coefficient_affaiblissement_solaire(int aId_Ori)
        {
            FfDiff = 1;
            FfDir = 1;

            // Relative azimuth between Climat.As_prim and the orientation azimuth Alpha, in
            // radians; Az_rel keeps it in degrees before any wrapping.
            double alpha = (Climat.As_prim - EnvironnementProcheDuProjet.Alpha[aId_Ori]) * Cst.Pi / 180;

            double az = 0.0;

            Hs = Climat.Hs.Valeur;
            Az_rel = alpha * 180 / Cst.Pi;

            // Wrap alpha into [−π, π] so it can be compared with the sector bounds taken from Az;
            // for example 200° becomes −160°.
            if (alpha > Math.PI)
            {
                alpha -= 2 * Cst.Pi;
            }
            if (alpha < -Math.PI)
            {
                alpha += 2 * Cst.Pi;
            }

            bool lCalcul_vegetation = true;
            if (lCalcul_vegetation )
            {
                // Consecutive entries Az[p] and Az[p+1], given in degrees, bound sector p as az <
                // alpha ≤ az_prim. Only sectors with Az[p] < Az[p+1] can match, Gamma needs at
                // least Az.Length − 1 entries, and a sun outside every sector leaves FfDir at 1.
                for (int p = 0; p < Az.Length - 1; p++)
                {
                    az = Az[p] * Math.PI / 180;
                    double az_prim = Az[p + 1] * Math.PI / 180;

                    if (alpha <= az_prim && alpha > az)
                    {
                        // Hs is compared with Gamma[p] directly, so both use the unit of
                        // Climat.Hs.Valeur. Example: Az = {−15, 0, 15} and alpha = 10° fall in
                        // sector 1; with Gamma[1] = 20 and Hs = 12, FfDir = 0 and the loop stops.
                        if (Hs < Gamma[p])
                        {
                            FfDir = 0;
                            break;
                        }
                    }
                }
            }
        }

        private void calcul_coefficient_affaiblissement_solaire_vegetation(int aId_Ori)
        {
            FfDiff = 1;
            FfDir = 1;

            // The full calculation runs when T_Simul lies in [Debut_Vegetation, Fin_Vegetation],
            // bounds included, or when the mode is SCE, THBCE or Préparatoire; otherwise both
            // coefficients stay at 1 and the mask has no effect.
            if (!(this.Cadenceur.T_Simul.Valeur < Debut_Vegetation || this.Cadenceur.T_Simul.Valeur > Fin_Vegetation)  ||
                Climat.Mode.Valeur == E_Mode_de_calcul.SCE   ||
                 Climat.Mode.Valeur == E_Mode_de_calcul.THBCE ||
                 Climat.Mode.Valeur == E_Mode_de_calcul.Préparatoire)
                 
            {
                calcul_coefficient_affaiblissement_solaire(aId_Ori);
            }

        }

    }
}
