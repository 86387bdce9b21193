using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;
using System;
namespace COMETH.Moteur.Sto.Eau_Chaude
{
    /// <summary>
    /// Point d'entrée pour filtrer le type d'assemblage du système d'eau chaude sanitaire.
    /// </summary>
    internal abstract class COMETH_Assemblage_Ballon : COMETH.Moteur.Gen.Generateur.COMETH_Generateur
    {
        #region Variables
        //objet méthode de calcul pour assemblage à un seul ballon de stockage
        protected COMETH_Assemblage_Ballon_Generique m_Assemblage_Ballon_Generique;
        private int m_Id_encl_e;
        #endregion

        /// <summary>
        /// Every derived assembly is driven by the Cadenceur hour events because the constructor
        /// subscribes both handlers. Derived constructors must create m_Assemblage_Ballon_Generique
        /// before the first hour starts.
        /// </summary>
        protected COMETH_Assemblage_Ballon(COMETH_Data_Assemblage_Ballon aAssemblage_Ballon, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int aIdraccord_Gnr) : base(aAssemblage_Ballon, aData_Sortie_Generateur, aPos_Gen, aIdraccord_Gnr)
        {
            Cadenceur.OnNewHour += new EventHandler(COMETH_Assemblage_Ballon_OnNewHour);
            Cadenceur.OnEndHour += new EventHandler(COMETH_Assemblage_Ballon_OnEndHour);

        }

        /// <summary>
        /// Derived overrides call this first and then clear their own accumulators. Internal and
        /// external exchangers are optional and are reset only when present.
        /// </summary>
        public virtual void COMETH_Assemblage_Ballon_OnNewHour(object sender, EventArgs e)
        {
            // Initialisation des variables de sortie des méthodes de Calcul
            Init_Variables();

            if (m_Assemblage_Ballon_Generique.Echangeur_Interne_ECS != null)
                m_Assemblage_Ballon_Generique.Echangeur_Interne_ECS.Init_OnNewHour();

            if (m_Assemblage_Ballon_Generique.Echangeur_Externe_ECS != null)
                m_Assemblage_Ballon_Generique.Echangeur_Externe_ECS.Init_OnNewHour();
        }



        public virtual void COMETH_Assemblage_Ballon_OnEndHour(object sender, EventArgs e)
        {
            // Balayage dans la couche logicielle pour les articles 19
            if (m_Id_encl_e == 1)
                Calcul_Nbh_temp_sto_insuff();

            // Balayage dans la couche logicielle pour les articles 19

            // Balayage dans la couche logicielle pour COSETH
            int it_index_max = Assemblage_Ballon_Generique.Ballon_Stockage.Count - 1;
            // Zone index 3 of the last storage tank is broadcast as the hot-water temperature. At
            // least one tank with four or more zones is required, otherwise indexing throws.
            double TempEC = Assemblage_Ballon_Generique.Ballon_Stockage[it_index_max].Theta_bz[(3)];  // Dernière zonne
            // Exceptions from subscribers are swallowed so that a failing listener cannot abort
            // the end-of-hour step.
            try
            {
                if (Broadcast_ThetaEC != null)
                    Broadcast_ThetaEC(this, TempEC);
            }
            catch { }
            // Balayage dans la couche logicielle pour COSETH
        }
        #region Accesseurs / Mutateurs

        public COMETH_Assemblage_Ballon_Generique Assemblage_Ballon_Generique
        {
            get { return m_Assemblage_Ballon_Generique; }
            set { m_Assemblage_Ballon_Generique = value; }
        }

        /// <summary>
        /// Only the value 1 enables the deficit-hour count in the end-of-hour handler.
        /// </summary>
        public int Id_encl_e
        {
            get { return m_Id_encl_e; }
            set { m_Id_encl_e = value; }
        }

        public override int IdEcs_Seul
        {
            set
            {
                m_IdEcs_Seul = value;
                // This dereferences the generic assembly, so setting it before the derived
                // constructor has built that object throws. The value is also pushed to every
                // storage generator implementing IMoteur_Service_ECS.
                m_Assemblage_Ballon_Generique.IdEcs_Seul = value;
                //Les générateurs associées à un emetteur ou soutirage doivent également être propagé
                foreach (IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon gen in m_Assemblage_Ballon_Generique.Generateur_Ballon)
                    if (gen.Generateur_Pour_Stockage is IMoteur_Service_ECS)
                        ((IMoteur_Service_ECS)gen.Generateur_Pour_Stockage).IdEcs_Seul = value;
            }
        }
        #endregion



        #region Délégué

        //délégué appelé lorsqu'un pas de temps est terminé pour calculer la température d'eau
        public delegate void Broadcast_ThetaEC_Handler(object sender, double e);

        public event Broadcast_ThetaEC_Handler Broadcast_ThetaEC;
        #endregion

        #region Calcul Temp Snt insuff
        public virtual void Calcul_Nbh_temp_sto_insuff()
        {
            // The count is indexed by the simulated hour. Slot it - 1 must already hold the
            // previous hour's count.
            int it = Cadenceur.T_Simul.Valeur;
            // Each hour below the thermostat 1 set point extends the run: hour 0 is incremented,
            // and a later hour takes the previous count plus one. For example, three deficient
            // hours in a row give 1, 2, 3. A satisfied hour does not write its slot.
            if (Math.Round(m_Assemblage_Ballon_Generique.Ballon_Stockage[(0)].Theta_bz_t[(3)], 2) < m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[(1)].theta_c)
            {
                if (it == 0)
                {
                    ++m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it];
                }
                else
                    m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it] = m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it - 1] + 1;
            }

            // A run of 169 consecutive deficient hours stops the simulation, except in a
            // sensitivity study where only the count is kept.
            if (!Cadenceur.IsEtudeSensibilite)
            {
                // L'incrémentation est arrétée dès l'instant que cet indicateur atteint 169
                if (m_Assemblage_Ballon_Generique.Data_Sortie_Assemblage_Ballon_Generique.O_Nbh_Ap_Temp_sto_insuff[it] > 168)
                    throw new SimulationException("Sur les 168 dernières heures, le ballon n'a jamais atteint sa température de consigne)");
            }

        }

        #endregion
    }
}
