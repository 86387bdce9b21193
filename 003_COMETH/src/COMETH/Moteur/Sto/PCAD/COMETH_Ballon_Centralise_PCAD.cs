/*
 * Models the central storage tank of a PCAD installation together with the primary hot-water
 * networks that leave it, working zone by zone through a generic tank assembly. Transfert_Data
 * must run before any calculation: it builds the assembly and the network collection and chooses
 * where the ambient temperature comes from. Each hour the owner calls Calcul_Energie_Contenue,
 * then Calcul_Energie_Disponible_Distribution_Intergroupe, which sets m_Somme_Pertes_Prim. Later
 * it calls Soustraction_Puissance, which reads that total, then injections, losses and temperature
 * updates. Send_Pertes_Aux_Groupes raises Broadcast_Pertes_PCAD_amb with per-group ambient losses,
 * and hourly outputs are written on Cadenceur.OnEndHour.
 */
namespace COMETH.Moteur.Sto.PCAD
{
    using System;
    using System.Collections.Generic;

    using COMETH.Moteur.Gen.Generateur;
    using COMETH.Moteur.Sto.Eau_Chaude;
    using COMETH.Moteur.Dis.Distribution_Intergroupe_ECS;

    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Intergroupe_ECS;
    using COMETH.Data.Sortie.Sto.Data_PCAD;
    using COMETH.Data.Entree.Sto.Data_PCAD;
    internal class COMETH_Ballon_Centralise_PCAD : COMETH_Generateur
    {
        public delegate void Calcul_Demande_energie_par_groupe();
        public Calcul_Demande_energie_par_groupe Calcul_Demande_energie_par_groupe_ecs = null;
        /// <summary>
        /// Heat held above cold-water temperature in the tank's zones, set by
        /// Calcul_Energie_Contenue and read by Calcul_Energie_Disponible_Distribution_Intergroupe.
        /// </summary>
        private double m_Q_Contenue;

        /// <summary>
        /// Total primary network losses of the current hour; Soustraction_Puissance reads the value
        /// left by the last Calcul_Energie_Disponible_Distribution_Intergroupe call.
        /// </summary>
        private double m_Somme_Pertes_Prim;
        /// <summary>
        /// Losses per group index, rebuilt by Send_Pertes_Aux_Groupes; subscribers receive this
        /// same dictionary instance each time.
        /// </summary>
        private readonly Dictionary<int, double> m_Phi_gen_amb = new(0);
        private COMETH_Assemblage_Ballon_Generique m_Assemblage_Ballon_Generique;
        private COMETH_Distribution_Intergroupe_ECS_Collection m_Distribution_Intergroupe_ECS_Collection;
        private D_Recupere_Theta_amb Recupere_Theta_amb;
        private COMETH_Data_Sortie_Ballon_PCAD m_Data_Sortie_Assemblage_Ballon_Centralise_PCAD = null;
        private List<double> m_List_Gr = new();

        private double m_phi_perte_vc_sto = 0;

        public event Moteur.Projet.Broadcast_Pertes Broadcast_Pertes_PCAD_amb;

        public COMETH_Ballon_Centralise_PCAD(COMETH_Data_Assemblage_Ballon_Centralise_PCAD aAssemblage_Ballon,
            COMETH_Data_Sortie_Ballon_PCAD aData_Sortie_Assemblage_Ballon_D_PCAD, int aPos_Gen, int aId_raccord_gnr)
            : base(aAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_D_PCAD.Data_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            m_Distribution_Intergroupe_ECS_Collection = new();
            m_Data_Sortie_Assemblage_Ballon_Centralise_PCAD = aData_Sortie_Assemblage_Ballon_D_PCAD;
            Copy(aAssemblage_Ballon);
            // Hourly outputs are injected when the clock signals the end of each hour.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
        }

        public void Copy(COMETH_Data_Assemblage_Ballon_Centralise_PCAD aAssemblage_Ballon)
        {
            ba = aAssemblage_Ballon.Index;
        }

        public void Transfert_Data(COMETH_Data_Assemblage_Ballon_Centralise_PCAD aAssemblage_Ballon, int aPos_Gen, int aId_raccord_gnr)
        {
            // Passing false and then assigning the two strategies below fixes the assembly to a
            // single storage tank.
            m_Assemblage_Ballon_Generique = new(aAssemblage_Ballon.IAssemblage_Ballon, m_Data_Sortie_Assemblage_Ballon_Centralise_PCAD.Data_Sortie_Assemblage_Ballon_Generique,
                aPos_Gen, aId_raccord_gnr, false);
            m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Monoposte;
            m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Un_Seul_Ballon;

            // Each network input gets an output record, added before its type is checked. The
            // matching engine is registered under its Index in both broadcast dictionaries, so a
            // repeated Index makes Dictionary.Add throw.
            IEnumerator<ICOMETH_Data_Distribution_Intergroupe_ECS> aIterator = aAssemblage_Ballon.IDist_Primaire_ECS_iterator;
            while (aIterator.MoveNext())
            {
                ICOMETH_Data_Distribution_Intergroupe_ECS ICOMETH_Data_Distribution_Intergroupe_ECS = aIterator.Current;
                Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe Data_Sortie_Distribution_Intergroupe_ECS = null;
                Data_Sortie_Distribution_Intergroupe_ECS = new();
                Data_Sortie_Distribution_Intergroupe_ECS.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = new();

                m_Data_Sortie_Assemblage_Ballon_Centralise_PCAD.Data_Sortie_Distribution_Intergroupe_ECS_Collection.Add(Data_Sortie_Distribution_Intergroupe_ECS);
                if (ICOMETH_Data_Distribution_Intergroupe_ECS is Data.Entree.Dis.Data_Distribution_Intergroupe_ECS.COMETH_Data_Distribution_Intergroupe_ECS)
                {
                    var aEntree = ICOMETH_Data_Distribution_Intergroupe_ECS as Data.Entree.Dis.Data_Distribution_Intergroupe_ECS.COMETH_Data_Distribution_Intergroupe_ECS;
                    COMETH_Distribution_Intergroupe_ECS aDistribution_Intergroupe_ECS = new(aEntree, Data_Sortie_Distribution_Intergroupe_ECS);
                    aDistribution_Intergroupe_ECS.Transfert_Data(aEntree);
                    m_Distribution_Intergroupe_ECS_Collection.Add(aDistribution_Intergroupe_ECS);
                    m_Distribution_Intergroupe_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add(aDistribution_Intergroupe_ECS.Index, []);
                    m_Distribution_Intergroupe_ECS_Collection.Broadcast_Conso_Prim_Collection.Add(aDistribution_Intergroupe_ECS.Index, []);
                }
                else if (ICOMETH_Data_Distribution_Intergroupe_ECS is RE2020.Extensions.Distribution_Intergroupe_ECS.IData_Distribution_Intergroupe_ECS_Extension)
                {
                    var distributionIntergroupeEcsMoteur =
                        ExtensionsManager.AjouteDistributionIntergroupeEcsAuMoteur(ICOMETH_Data_Distribution_Intergroupe_ECS as RE2020.Extensions.Distribution_Intergroupe_ECS.IData_Distribution_Intergroupe_ECS_Extension);

                    m_Distribution_Intergroupe_ECS_Collection.Add(distributionIntergroupeEcsMoteur);
                    m_Distribution_Intergroupe_ECS_Collection.Broadcast_Pertes_vc_Prim_Collection.Add(distributionIntergroupeEcsMoteur.Index, []);
                    m_Distribution_Intergroupe_ECS_Collection.Broadcast_Conso_Prim_Collection.Add(distributionIntergroupeEcsMoteur.Index, []);
                }
            }

            // Four starting zone temperatures of 50; Calcul_Energie_Contenue and
            // Soustraction_Puissance use zone indexes 0 to 3.
            m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz = [50, 50, 50, 50];
            // 0 takes the outdoor temperature each hour and 1 a fixed 20. Any other position
            // leaves the delegate unset, and Calcul_Pertes invokes it without a check.
            if (aPos_Gen == 0)
                Recupere_Theta_amb = new(Recupere_Theta_amb_Hors_Chauffe);
            else if (aPos_Gen == 1)
                Recupere_Theta_amb = new(Recupere_Theta_amb_Volume_Chauffe);
        }

        public COMETH_Distribution_Intergroupe_ECS_Collection Distribution_Intergroupe_ECS_Collection
        {
            get { return m_Distribution_Intergroupe_ECS_Collection; }
            set { m_Distribution_Intergroupe_ECS_Collection = value; }
        }

        private delegate void D_Recupere_Theta_amb();

        private void Recupere_Theta_amb_Volume_Chauffe()
        {
            this.m_Theta_amb = 20;
        }

        private void Recupere_Theta_amb_Hors_Chauffe()
        {
            m_Theta_amb = Climat.Theta_ext.Valeur;
        }


        public COMETH_Assemblage_Ballon_Generique Assemblage_Ballon_Generique
        {
            get { return m_Assemblage_Ballon_Generique; }
            set { m_Assemblage_Ballon_Generique = value; }
        }

        public double Qw_sto_unit_e { get; set; }

        public List<double> List_Gr { get => m_List_Gr; set => m_List_Gr = value; }

        public double phi_perte_vc_sto
        {
            get
            {
                return m_phi_perte_vc_sto;
            }
        }

        /// <summary>
        /// Uses zones 0 to 3 whatever n_zone is. A zone colder than Climat.Teau lowers the sum.
        /// Example: four zones of 0.5 at 50 with Teau 10 give 4 × 0.5 × 40 = 80, and 80 × 1160.674
        /// = 92853.92.
        /// </summary>
        public void Calcul_Energie_Contenue()
        {
            double sum_free_zone = 0;
            for (int i = 0; i < 4; i++)
            {
                sum_free_zone += m_Assemblage_Ballon_Generique.Ballon_Stockage[0].v_z[i] *
                    (Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz[i] - Climat.Teau.Valeur);
            }

            m_Q_Contenue = 1160.674 * sum_free_zone;
        }

        /// <summary>
        /// The ambient temperature has to be refreshed before the assembly computes losses, because
        /// the assembly reads m_Theta_amb.
        /// </summary>
        public void Calcul_Pertes()
        {
            Recupere_Theta_amb();
            m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.CC, m_Theta_amb);
        }

        /// <summary>
        /// The amount is never positive, so it only takes heat from zone 3. Example: 100 drawn plus
        /// 20 primary losses injects −120. If the sum is negative, 0 is injected.
        /// </summary>
        public void Soustraction_Puissance(double aQ_fou_ens_tot)
        {
            m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_Zone(E_Ballon.CC,
                Math.Min(0, -(aQ_fou_ens_tot + m_Somme_Pertes_Prim)), 3);
        }

        /// <summary>
        /// Heat goes into the zone that the first thermostat reads.
        /// </summary>
        public void Injection_Puissance_Fournie_dans_la_base(double aP_base)
        {
            m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_Zone(E_Ballon.CC, aP_base,
                m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].z);
        }

        public void Calcul_Temperature_Apres_Puisage()
        {
            m_Assemblage_Ballon_Generique.Calcul_Temperature_Apres_Multi_Puisage(E_Ballon.CC);
        }

        /// <summary>
        /// Top zone according to n_zone. This is the value handed to the primary networks as their
        /// supply temperature.
        /// </summary>
        public double Theta_bz_Derniere_Zone
        {
            get
            {
                COMETH_Ballon_Stockage aBallon = m_Assemblage_Ballon_Generique.Ballon_Stockage[0];
                return aBallon.Theta_bz[aBallon.n_zone - 1];
            }
        }

        /// <summary>
        /// Every network first gets the tank's top-zone temperature, then the whole collection
        /// runs. Losses inside and outside the heated volume are then summed. Example: 1000 stored
        /// and 300 lost give 700 available. With 1200 lost the result is 0, never negative.
        /// </summary>
        public double Calcul_Energie_Disponible_Distribution_Intergroupe()
        {
            foreach (IMoteur_Distribution_Intergroupe_ECS aDist_pri_ecs in m_Distribution_Intergroupe_ECS_Collection)
            {
                aDist_pri_ecs.Calcul_Theta_moy_prim_e(Theta_bz_Derniere_Zone);
                if (aDist_pri_ecs is COMETH_Distribution_Intergroupe_ECS aTemp_dist_pri_ecs)
                    aTemp_dist_pri_ecs.Has_Been_Set_From_PCAD = true;
            }
            m_Distribution_Intergroupe_ECS_Collection.Run();

            m_Somme_Pertes_Prim = 0;
            foreach (IMoteur_Distribution_Intergroupe_ECS aReseau in m_Distribution_Intergroupe_ECS_Collection)
            {
                m_Somme_Pertes_Prim += aReseau.phi_pertes_vc_prim_e + aReseau.phi_pertes_hvc_prim_e;
            }
            return Math.Max(0, m_Q_Contenue - this.m_Somme_Pertes_Prim);
        }

        /// <summary>
        /// Every group served by any network is zeroed first, so a group fed by several networks
        /// collects all its shares. Each share is that network's surface ratio for the group times
        /// m_Phi_vc.
        /// </summary>
        public void Send_Pertes_Aux_Groupes()
        {
            foreach (IMoteur_Distribution_Intergroupe_ECS distribution_Intergroupe_ECS in m_Distribution_Intergroupe_ECS_Collection)
            {
                foreach (RE2020.Extensions.Distribution_Groupe_ECS.IMoteur_Distribution_Groupe_ECS Dist_Second_ECS in distribution_Intergroupe_ECS.Dist_Second_ECS_Collection)
                {
                    m_Phi_gen_amb[Dist_Second_ECS.Groupe.Index] = 0;
                }
            }
            foreach (IMoteur_Distribution_Intergroupe_ECS reseau_Prim_ECS in m_Distribution_Intergroupe_ECS_Collection)
            {
                foreach (RE2020.Extensions.Distribution_Groupe_ECS.IMoteur_Distribution_Groupe_ECS secondaire_ECS in reseau_Prim_ECS.Dist_Second_ECS_Collection)
                {
                    m_Phi_gen_amb[secondaire_ECS.Groupe.Index] +=
                        reseau_Prim_ECS.Rat_Surf_Gr_Ecs[secondaire_ECS.Groupe.Index] *
                        m_Phi_vc;
                }
            }
            Broadcast_Pertes_PCAD_amb(m_Phi_gen_amb);
        }

        public void Injecte_Pertes_Data_Sortie()
        {
            m_Assemblage_Ballon_Generique.Injecte_Pertes_Data_Sortie();
        }
    }
}
