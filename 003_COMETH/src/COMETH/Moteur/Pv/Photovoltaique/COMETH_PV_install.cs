/*
 * Keeps a set of PV inverters and, at the start of each simulated hour, recomputes Pond as the sum
 * of each inverter's MPPT power times its PV efficiency. Pond stays 0 until the first
 * Cadenceur.OnNewHour event fires after construction. The collection class totals inverters across
 * installations.
 */
using System;


namespace COMETH.Moteur.Pv.Photovoltaique
{
    #region Classes

    /// <summary>
    /// COMETH_PV_install
    /// 
    ///     + pond : somme des puissances MPPT des onduleurs pondérées par leur rendement PV
    /// 
    /// </summary>


    class COMETH_PV_install : COMETH_Objet
    {
        #region Champs

            COMETH_Onduleur_PV_Collection m_OnduleurPV_Collection;

            double m_Pond = 0;

        #endregion

        #region constructeurs

        public COMETH_PV_install(ICOMETH_PV_install aIPV_install)
        {
            Cadenceur.OnNewHour += new EventHandler(PV_install_init_pas_en_cours);

            m_OnduleurPV_Collection = new COMETH_Onduleur_PV_Collection();
        }

        #endregion

        #region Accesseurs
        /// <summary>
        /// A replaced collection is only reflected in Pond at the next hour event.
        /// </summary>
        public COMETH_Onduleur_PV_Collection OnduleurPV_Collection
        { get { return m_OnduleurPV_Collection; } set { m_OnduleurPV_Collection = value; } }
        #endregion

        #region Propriétés
        public double Pond
        { get { return m_Pond; } }

        #endregion

        #region Méthodes obligatoires

        void PV_install_init_pas_en_cours(object sender, EventArgs e)
        {
            // The reset stops sums from piling up across hours; for example, inverters of 3×0.95
            // and 2×0.9 give 4.65.
            m_Pond = 0;

            foreach (COMETH_Onduleur_PV Onduleur in m_OnduleurPV_Collection)
                m_Pond += Onduleur.Puissance_MPPT() * Onduleur.Rendement_PV();
        }

        #endregion
    }


    class COMETH_PV_install_Collection : COMETH_Collection_Base<COMETH_PV_install>
    {
        #region Accesseurs
        public COMETH_PV_install_Collection()
        { }
        #endregion

        public int NbOnduleurCount()
        {
            // Returns 0 for an empty collection.
            int total = 0;
            foreach (COMETH_PV_install PV_Install in this)
            {
                total += PV_Install.OnduleurPV_Collection.Count;
            }
            return total;
        }

    }
    #endregion
}
