/*
 * Computes the hourly electrical demand of one escalator and splits it across the zones it serves.
 * Run is called once per simulated hour. At hour 0 it computes the yearly carried mass and the
 * per-hour usage array m_U from the connected zones' occupants, Bv and Mob_Zones. Every hour it
 * then derives the traffic share m_T and adds the climbing and descending power. It applies the
 * standby rules and writes the result to the escalator output and to each zone output in
 * proportion to occupant weighting.
 */
using COMETH.Data.Sortie.Bat.Data_Escalator;
using COMETH.Data.Sortie.Bat.Data_Zone;
using RE2020.Extensions;
using System.Collections.Generic;
using System;
using System.Linq;

namespace COMETH.Moteur.Bat.Escalator
{
    internal class COMETH_Escalator : COMETH_Objet
    {
        /// <summary>
        /// R_m divides the lifting term and R_d multiplies the recovered term, so with 0.8 the
        /// climbing load is scaled by 1.25 while only 80% of the descending gravity term is
        /// credited.
        /// </summary>
        private const double g = 9.81;
        private const double R_m = 0.8;
        private const double R_d = 0.8;
        /// <summary>
        /// Mass per passenger, multiplied by the summed occupant weighting in Calcul_M_Transporte
        /// to give M.
        /// </summary>
        private const double Mpass = 75;
        private double M { get; set; }
        private double[] m_U;
        private double m_T;
        private double[] m_Pesc_h;
        private double[] m_Pesc_z_h;
        internal ICOMETH_Escalator Data { get; private set; }


        #region Propriétés

        public List<COMETH_Data_Sortie_Zone> Data_Sortie_Zone { get; }


        private COMETH_Data_Sortie_Escalator m_Data_Sortie_Escalator;
        public double Pnoload_d { get; set; }
        public double Theta { get; set; }
        public double Pnoload_m { get; set; }
        public double H_m { get; set; }
        public double H_d { get; set; }
        public double V_nom { get; set; }
        public RT_Oui_Non Slowspeed { get; set; }
        public RT_Oui_Non ScVeille { get; set; }
        public double Pstandby { get; set; }
        public double Pslowspeed { get; set; }

        private double Pesc_m { get; set; }
        private double Pesc_d { get; set; }

        private double M_h { get; set; }

        public double m_M
        {
            get { return M; }
            set { M = value; }
        }

        public double[] U
        {
            get { return m_U; }
            set { m_U = value; }
        }

        public double t
        {
            get { return m_T; }
            set { m_T = value; }
        }

        public double[] Pesc_h
        {
            get { return m_Pesc_h; }
            set { m_Pesc_h = value; }
        }

        public double[] Pesc_z_h
        {
            get { return m_Pesc_z_h; }
            set { m_Pesc_z_h = value; }
        }

        #endregion



        #region Constructeurs

        /// <summary>
        /// Running total of Bv × NbMaxOccupant over connected zones. It is never reset, so each
        /// call to Calcul_M_Transporte adds onto the previous total; Run calls it only at hour 0.
        /// </summary>
        private double m_BVNB = 0;

        public COMETH_Escalator(ICOMETH_Escalator aEscalator, COMETH_Data_Sortie_Escalator aDataSortieEscalator)
        {
            // The simulation length sizes the hourly power array, which Run later indexes by the
            // current hour T_Simul.
            int lTsimul = this.Cadenceur.Duree_Simul.Valeur;
            m_Data_Sortie_Escalator = aDataSortieEscalator;
            this.Copy(aEscalator);
            this.Data_Sortie_Zone = new List<COMETH_Data_Sortie_Zone>();
            m_Pesc_h = new double[lTsimul];
        }
        #endregion

        #region méthodes
        private void Copy(ICOMETH_Escalator aEscalator)
        {
            this.Index = aEscalator.Index;
            this.Data = aEscalator;
            this.Theta = aEscalator.Theta;
            this.Pnoload_m = aEscalator.Pnoload_m;
            this.Pnoload_d = aEscalator.Pnoload_d;
            this.H_m = aEscalator.H_m;
            this.H_d = aEscalator.H_d;
            this.V_nom = aEscalator.Vnom;
            this.Pstandby = aEscalator.Pstandby;
            this.ScVeille = aEscalator.ScVeille;
            this.Slowspeed = aEscalator.Slowspeed;
            this.Pslowspeed = aEscalator.Pslowspeed;
        }

        /// <summary>
        /// Calculation de la Puissance électrique monte cf eq COM 50 - 51
        /// </summary>
        public double Calcul_Puissance_Horaire_Monte(double p_Tz)
        {
            if (Slowspeed == RT_Oui_Non.Oui)
            {
                // Theta is in degrees and is converted to radians. For 30°, M_h = 10, V_nom = 0.5
                // and p_Tz = 1, the lift term is 10 × 9.81 × 0.5 × 0.5 / 0.8 ≈ 30.7, added to
                // Pslowspeed when slow speed is on, otherwise to Pnoload_m.
                Pesc_m = Pslowspeed + p_Tz * M_h * g * Math.Sin(Theta * Math.PI / 180) * V_nom / R_m;
            }
            else
                Pesc_m = Pnoload_m + p_Tz * M_h * g * Math.Sin(Theta * Math.PI / 180) * V_nom / R_m;

            return Pesc_m;
        }

        /// <summary>
        /// Calculation de la Puissance électrique descente cf eq COM 52 - 53
        /// </summary>
        public double Calcul_Puissance_Horaire_Descente(double p_Tz)
        {
            if (Slowspeed == RT_Oui_Non.Oui)
            {
                // The gravity term is subtracted here; with the same numbers it is 24.525 × 0.8 ≈
                // 19.6. Math.Max clamps the result so descent demand never goes below zero.
                Pesc_d = Math.Max(0, Pslowspeed - p_Tz * M_h * g * Math.Sin(Theta * Math.PI / 180) * V_nom * R_d);
            }
            else
                Pesc_d = Math.Max(0, Pnoload_d - p_Tz * M_h * g * Math.Sin(Theta * Math.PI / 180) * V_nom * R_d);

            return Pesc_d;
        }

        public void Calcul_M_Transporte()
        {
            foreach (var lZone in Data.ZonesConnect)
            {
                var lNbMaxOccupant = lZone.NbMaxOccupant;
                var lBv = lZone.Bv;

                m_BVNB += lBv * lNbMaxOccupant;

            }

            // 8760 is the number of hours in a 365-day year, so M_h spreads the yearly carried
            // mass evenly over each hour.
            M = Mpass * m_BVNB;

            M_h = M / 8760;
        }

        /// <summary>
        /// Calcul m_U
        /// </summary>
        public void Calcul_m_U()
        {
            double lNbMaxOccupant, lBv;
            int lTsimul = this.Cadenceur.Duree_Simul.Valeur;
            // Reallocated on each call; each hour sums NbMaxOccupant × Bv × that zone's Mob_Zones
            // value for the hour.
            m_U = new double[lTsimul];

            for (int lj = 0; lj < lTsimul; lj++)
            {
                foreach (var lZone in Data.ZonesConnect)
                {
                    lNbMaxOccupant = lZone.NbMaxOccupant;
                    lBv = lZone.Bv;

                    m_U[lj] += lNbMaxOccupant * lBv * lZone.Mob_Zones[lj];
                }
            }
        }

        /// <summary>
        /// calcul la repartition du trafic Tz en fonction des zones d equipments cf m22:C22 caclul excel
        /// </summary>
        public void Calcul_Repartition_Trafic()
        {
            double lNbMaxOccupant, lBv;

            // lU is the weighted usage over the whole simulation and lUz the same weighting at
            // hour Htsmd, so m_T is that hour's share of the total. It falls back to 0 when either
            // sum is zero, which avoids dividing by zero.
            double lU = m_U.Sum();
            double lUz = 0;
            var lTsimul = this.Cadenceur.Htsmd.Valeur;

            foreach (var lZone in Data.ZonesConnect)
            {
                lNbMaxOccupant = lZone.NbMaxOccupant;
                lBv = lZone.Bv;

                lUz += lNbMaxOccupant * lBv * lZone.Mob_Zones[lTsimul];
            }

            if (lUz != 0 && lU != 0)
                m_T = lUz / lU;
            else
                m_T = 0;
        }

        /// <summary>
        /// calcul la demande electrique de chaque installation
        /// </summary>
        public void Calcul_Demande_Electrique()
        {
            int lTsimul = this.Cadenceur.T_Simul.Valeur;

            // With no climbing or descending height the hour's demand is zero; otherwise both
            // methods run with m_T as p_Tz and store their results in Pesc_m and Pesc_d.
            if (H_m == 0 && H_d == 0)
                m_Pesc_h[lTsimul] = 0;
            else
                m_Pesc_h[lTsimul] = Calcul_Puissance_Horaire_Monte(m_T) + Calcul_Puissance_Horaire_Descente(m_T);
        }



        public void Calcul_Veille(int lTsimul)
        {
            // Every connected zone is checked and each match overwrites the hour's value, so the
            // last matching zone decides. With ScVeille set, any zone with zero mobility that hour
            // sets Pstandby; without it, the fixed value 88 is set when total usage m_U for the
            // hour is zero.
            foreach (var lZone in Data.ZonesConnect)
            {
                if (ScVeille == RT_Oui_Non.Oui && lZone.Mob_Zones[lTsimul] == 0)
                {
                    m_Pesc_h[lTsimul] = Pstandby;
                }
                else if (ScVeille == RT_Oui_Non.Non && m_U[lTsimul] == 0)
                {
                    m_Pesc_h[lTsimul] = 88;
                }
            }
        }


        /// <summary>
        /// Méthode principale 
        /// </summary>
        public void Run()
        {
            int lTsimul = this.Cadenceur.T_Simul.Valeur;

            if (lTsimul == 0)
            {
                Calcul_M_Transporte();

                Calcul_m_U();
            }

            // Order matters: traffic share needs m_U from hour 0, demand needs m_T, and the
            // standby step must run last to override the computed demand.
            Calcul_Repartition_Trafic();

            Calcul_Demande_Electrique();

            Calcul_Veille(lTsimul);

            m_Data_Sortie_Escalator.O_Pesc_h[lTsimul] = m_Pesc_h[lTsimul];
            double lSumZoneOccupantSurface = 0;


            // Denominator for the zone split, using the same NbMaxOccupant × Bv weighting as m_U.
            foreach (var lZone in Data.ZonesConnect)
            {
                lSumZoneOccupantSurface += lZone.NbMaxOccupant * lZone.Bv;
            }


            foreach (COMETH_Data_Sortie_Zone zone_sortie in Data_Sortie_Zone)
            {
                /////on recupère les performances correspondant à la zone sur laquelle on calcul
                var lZone = Data.ZonesConnect.Single(n => n.Index == zone_sortie.Index);

                double lRatioZone = 0;

                if (lSumZoneOccupantSurface != 0)
                    lRatioZone = (lZone.Bv) * lZone.NbMaxOccupant / lSumZoneOccupantSurface;
                else
                    lRatioZone = 0;

                zone_sortie.O_Pesc_z[lTsimul] = m_Pesc_h[lTsimul] * lRatioZone;
                // Unlike O_Pesc_z, this receives the full, unsplit escalator power for every zone.
                zone_sortie.O_Wescalators[lTsimul] = m_Pesc_h[lTsimul];

                
            }
        }

        #endregion
    }

    /// <summary>
    /// Collection d'escaliers mécaniques
    /// </summary>
    internal class COMETH_Escalator_Collection : COMETH_Collection_Base<COMETH_Escalator>
    {
        #region Constructeurs

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Escalator_Collection()
            : base()
        {
        }
        #endregion
    }

}
