/*
 * Holds the PCAD decentralised tanks and the total main-zone volume shared among them. Init, which
 * the initialization handler also calls, reads each tank's generic assembly, so it must run after
 * every tank's Transfert_Data. The total it computes is the divisor in each tank's
 * Calcul_Puissance_Requise_et_Fournie_par_la_base.
 */
using System;

namespace COMETH.Moteur.Sto.PCAD
{
    class COMETH_Ballon_Decentralise_PCAD_Collection : COMETH_Collection_Base<COMETH_Ballon_Decentralise_PCAD>
    {
        #region CHAMPS
        private double m_v_sto_z_base_total;    //Somme des volumes du stockage dans la zone principale pour chaque ballon : m_sto_z_base[z]*m_sto_v[cm*p+min]
        #endregion

        #region PROPRIETES

        public double v_sto_z_base_total
        {
            get { return m_v_sto_z_base_total; }
        }
        #endregion

        public COMETH_Ballon_Decentralise_PCAD_Collection()
        {
        }
        internal void COMETH_Assemblage_Ballon_PCAD_Collection_OnInitialization(object sender, EventArgs e)
        {
            Init();
        }

        public void Init()
        {
            // Reset before summing, so running Init again does not count any volume twice.
            m_v_sto_z_base_total = 0.0;
            foreach (COMETH_Ballon_Decentralise_PCAD lBallon in this)
            {
                // Takes the volume of the zone where the first thermostat sits, matching the zone
                // used in each tank's base power calculation.
                int lz = lBallon.Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z;
                m_v_sto_z_base_total += lBallon.Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[lz];
            }
        }
        public void Calcul_Volume_Puise()
        {
            foreach (COMETH_Ballon_Decentralise_PCAD lBallon in this)
            {
                // Draw-off is computed for each tank in ECS mode before its Qw_report is scaled,
                // so the report reads this hour's assembly value.
                lBallon.Assemblage_Ballon_Generique.Calcul_Volume_Puise(lBallon.Qw_sto_unit_e, RE2020.Extensions.RT_Types_Fonctionnements_Generateur.ECS);
                lBallon.Calcul_Qw_report();
            }
        }


    }
}
