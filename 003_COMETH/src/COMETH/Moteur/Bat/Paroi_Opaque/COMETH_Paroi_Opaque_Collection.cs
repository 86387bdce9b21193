/*
 * Aggregates over every wall in the collection. Hourly totals sum the H_THk and flux values each
 * wall last computed. Area totals sum Data.Ak and group walls by tilt Data.Beta into vertical,
 * upward-horizontal and downward-horizontal classes. An empty collection gives 0 everywhere.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Paroi_Opaque
{
    internal class COMETH_Paroi_Opaque_Collection : COMETH_Collection_Base<IMoteur_Paroi_Opaque>
    {
        public double Calcul_Total_H_THk()
        {
            double H_THk = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                H_THk += cm_Paroi.H_THk;
            }
            return H_THk;
        }

        public double Calcul_Total_Surface_Parois_Vertical()
        {
            double surface_Parois_par_type = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                // Both ends are inclusive, so Beta = 60 and Beta = 90 count as vertical. Example:
                // walls with Beta 30 (Ak 20), 90 (Ak 50) and 180 (Ak 40) give 50 here.
                if(60.0<=cm_Paroi.Data.Beta&&cm_Paroi.Data.Beta<=90.0)
                    surface_Parois_par_type += cm_Paroi.Data.Ak;
            }
            return surface_Parois_par_type;
        }

        public double Calcul_Total_Surface_Parois_Horizontal()
        {
            double surface_Parois_par_type = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                // Strictly below 60; the example walls give 20.
                if (cm_Paroi.Data.Beta < 60.0)
                    surface_Parois_par_type += cm_Paroi.Data.Ak;
            }
            return surface_Parois_par_type;
        }
        public double Calcul_Total_Surface_Parois_Horizontal_Vers_Bas()
        {
            double surface_Parois_par_type = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                // Strictly above 90; the example walls give 40. Together the three classes cover
                // every Beta value except NaN.
                if(cm_Paroi.Data.Beta > 90.0)
                    surface_Parois_par_type += cm_Paroi.Data.Ak;
            }
            return surface_Parois_par_type;
        }
        public double Calcul_Flux_sh_s_Total()
        {
            double flux_sh_s = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                flux_sh_s += cm_Paroi.Flux_sh_s;
            }
            return flux_sh_s;
        }

        public double Calcul_Flux_sh_vc_Total()
        {
            double flux_sh_vc = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
            {
                flux_sh_vc += cm_Paroi.Flux_sh_vc;
            }
            return flux_sh_vc;
        }

        /// <summary>
        /// Sums every wall with no tilt filter; the example walls give 110.
        /// </summary>
        public double Calcul_Total_Surface_Parois()
        {
            double Sfk_type = 0.0;
            foreach (IMoteur_Paroi_Opaque cm_Paroi in this)
                Sfk_type += cm_Paroi.Data.Ak;

            return Sfk_type;
        }

    } 
}
