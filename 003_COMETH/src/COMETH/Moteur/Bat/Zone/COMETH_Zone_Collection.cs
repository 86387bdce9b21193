/*
 * Sums zone-level values over every COMETH_Zone in the collection and forwards Init_Conso_Gr to
 * each zone. An empty collection gives 0.
 */
namespace COMETH.Moteur.Bat.Zone
{
    internal class COMETH_Zone_Collection : COMETH_Collection_Base<COMETH_Zone>
    {
        #region Variables - Ici mettre toutes les variables de type string, int, double, ...
        /// <summary>
        /// Reset to 0 at the start of each call to Calcul_Surface_Parois_Dep_Zones, then holds that
        /// call's total.
        /// </summary>
        private double m_AT;
        #endregion

        #region Constructeurs - Avant toutes les méthodes
        public COMETH_Zone_Collection()
            : base()
        {
        }
        #endregion
        public double Calcul_Surface_Parois_Dep_Zones()
        {
            m_AT = 0.0;
            foreach (COMETH_Zone cm_Z in this)
            {                
                m_AT = m_AT + cm_Z.O_AT_z;
            }
            return m_AT;
        }
        public double Calcul_Surface_Parois_Dep_Plancher_Bas_Zones()
        {
            double m_reset_AT = 0.0;
            foreach (COMETH_Zone cm_Z in this)
            {
                // Sums O_AT_Perm_z into a local variable; m_AT is left as it was.
                m_reset_AT = m_reset_AT + cm_Z.O_AT_Perm_z;
            }
            return m_reset_AT;
        }
        public double Calcul_Surface_Utile_Zones()
        {
            double surface_Utile_Zones = 0.0;
            foreach (COMETH_Zone cm_Z in this)
                surface_Utile_Zones += cm_Z.Calcul_Surface_Utile_Zone();
            return surface_Utile_Zones;
        }
        public void Init_Conso_Gr()
        {
            foreach (COMETH_Zone cm_Z in this)
            {
                // Called on every zone in collection order.
                cm_Z.Init_Conso_Gr();
            }
        }
    }
}
