/*
 * Runs one hour of a PCAD variant where the solar loop heats a central tank, and that tank feeds
 * the decentralised tanks through primary networks. The central tank's stored and available energy
 * is computed first. The available energy is split among the decentralised tanks, each of which
 * then runs its base, backup, consumption and optional heating steps. The heat drawn by all of
 * them is taken from the central tank's top zone, and the solar gain goes into its base. Hourly
 * results are written when the base class's end-of-hour handler runs.
 */
namespace COMETH.Moteur.Sto.PCAD
{
    using System;

    using RE2020.Extensions;
    using RE2020.Extensions.Distribution_Intergroupe_ECS;

    internal class COMETH_PCAD_CESCAI : COMETH_PCAD
    {
        public COMETH_PCAD_CESCAI(ICOMETH_PCAD aPCAD,
            Data.Sortie.Sto.Data_PCAD.COMETH_Data_Sortie_PCAD aData_Sortie_PCAD,
            int aId_raccord_gnr)
            : base(aPCAD, aData_Sortie_PCAD, aId_raccord_gnr)
        {
            Data.Sortie.Sto.Data_PCAD.COMETH_Data_Sortie_Ballon_PCAD data_Sortie_Ballon_Distribution_PCAD = new();
            data_Sortie_Ballon_Distribution_PCAD.Index = aPCAD.IAssemblage_Ballon_Centralise_PCAD.Index;
            data_Sortie_Ballon_Distribution_PCAD.Data_Sortie_Generateur.Index = aPCAD.Index;
            data_Sortie_Ballon_Distribution_PCAD.Name = aPCAD.IAssemblage_Ballon_Centralise_PCAD.Name;

            m_Data_Sortie_PCAD.Data_Sortie_Ballon_Distribution_PCAD_Collection.Add(data_Sortie_Ballon_Distribution_PCAD);
            // The central tank is created with position 0 and connection 0. Its
            // ambient-temperature source is chosen later, from m_Pos_Gen, in Transfert_Data.
            m_Ballon_Centralise_PCAD = new(aPCAD.IAssemblage_Ballon_Centralise_PCAD, data_Sortie_Ballon_Distribution_PCAD, 0, 0);
        }

        public override void Transfert_Data(ICOMETH_PCAD aPCAD, int aId_raccord_gnr)
        {
            // The base transfer runs first, and its results feed the central tank's transfer
            // through m_Pos_Gen.
            base.Transfert_Data(aPCAD, aId_raccord_gnr);
            m_Ballon_Centralise_PCAD.Transfert_Data(aPCAD.IAssemblage_Ballon_Centralise_PCAD, m_Pos_Gen, aId_raccord_gnr);
        }

        public override void Run()
        {
            Init_Variables();
            Calcul_Besoins_Ballon_Decentralise();

            Calcul_Ratio_Besoins_ECS();
            Calcul_Ratio_Besoins_Chaud();

            Calcul_Temperatures_Fonctionnement_Appoint();
            Indicateur_Relance_Saison_Ch();

            // The stored energy must exist before the available energy is computed. That call also
            // sets the primary losses that Soustraction_Puissance subtracts later.
            m_Ballon_Centralise_PCAD.Calcul_Energie_Contenue();
            double Q_Dispo = m_Ballon_Centralise_PCAD.Calcul_Energie_Disponible_Distribution_Intergroupe();

            m_Ballon_Decentralise_PCAD_Collection.Calcul_Volume_Puise();

            double p_sol_tot = 0;
            // Each tank gets its share of the available energy, divided over its nb_sto_b
            // identical units. Example: ratio 0.25, Q_Dispo 800 and nb_sto_b 2 give 100 per unit.
            foreach (COMETH_Ballon_Decentralise_PCAD aBallon_Decentralise_PCAD in m_Ballon_Decentralise_PCAD_Collection)
            {
                aBallon_Decentralise_PCAD.Q_Cef_Ecs.Clear();
                aBallon_Decentralise_PCAD.Q_Cef_Ch.Clear();
                aBallon_Decentralise_PCAD.Init_Variables();

                foreach (IMoteur_Distribution_Intergroupe_ECS aTemp_dist_pri_ecs in aBallon_Decentralise_PCAD.Distribution_Intergroupe_ECS_Collection)
                    aTemp_dist_pri_ecs.Calcul_Theta_moy_prim_e(m_Ballon_Centralise_PCAD.Theta_bz_Derniere_Zone);

                aBallon_Decentralise_PCAD.Calcul_Pertes();
                aBallon_Decentralise_PCAD.Injecte_Pertes_Data_Sortie();
                aBallon_Decentralise_PCAD.Calcul_Energie_Fournie_Ballon_Decentralise((
                    m_Rat_PCAD[aBallon_Decentralise_PCAD.Index] * Q_Dispo) / aBallon_Decentralise_PCAD.nb_sto_b);

                aBallon_Decentralise_PCAD.Injection_Puissance_Requise_dans_la_base();
                // Temperatures are updated once after the base injection and again after the
                // backup heater, so the backup sees what the base already supplied.
                aBallon_Decentralise_PCAD.Calcul_Temperature_Apres_Puisage();
                aBallon_Decentralise_PCAD.Annule_Pertes_Appoint();
                aBallon_Decentralise_PCAD.Calcul_Puissance_Requise_et_Fournie_par_lappoint(1.0);
                aBallon_Decentralise_PCAD.Injection_Puissance_Fournie_dans_lappoint();
                aBallon_Decentralise_PCAD.Calcul_Temperature_Apres_Puisage();
                aBallon_Decentralise_PCAD.Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();

                aBallon_Decentralise_PCAD.Calcul_Consommation_ECS();
                m_Q_Cef_Gen.Add(E_Fonction_Generateur.ECS, aBallon_Decentralise_PCAD.Q_Cef_Ecs);
                // Heating steps run only while m_Aut_Ch is set. The current Q_rep_Ch is kept as
                // the previous-hour value for the next run.
                if (m_Aut_Ch)
                {
                    aBallon_Decentralise_PCAD.Calcul_Puissance_Chauffage();

                    aBallon_Decentralise_PCAD.Calcul_Consommation_Ch();
                    m_Q_Cef_Gen.Add(E_Fonction_Generateur.Chauffage, aBallon_Decentralise_PCAD.Q_Cef_Ch);

                    aBallon_Decentralise_PCAD.Sous_Dimensionnement_Ch();
                    aBallon_Decentralise_PCAD.Q_rep_Ch_h_1 = aBallon_Decentralise_PCAD.Q_rep_Ch;
                }

                aBallon_Decentralise_PCAD.Send_Pertes_Aux_Groupes();
                // Adds the total drawn by all identical units of this tank. The sum is removed
                // from the central tank after the loop.
                p_sol_tot += aBallon_Decentralise_PCAD.Q_sol_fou_unit * aBallon_Decentralise_PCAD.nb_sto_b;
            }

            m_Ballon_Centralise_PCAD.Soustraction_Puissance(p_sol_tot);
            m_Ballon_Centralise_PCAD.Calcul_Temperature_Apres_Puisage();

            // The solar loop runs on the central tank's bottom-zone temperature, taken after the
            // draw-off. Its return value is the heat injected into the base.
            double Q_Cef_bz = ((IMoteur_Service_ECS)m_Boucle_solaire).Run_Ecs(0, m_Ballon_Centralise_PCAD.Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz[0], 1.0);

            m_Ballon_Centralise_PCAD.Injection_Puissance_Fournie_dans_la_base(Q_Cef_bz);

            // Central tank losses are computed after both the draw-off and the solar injection.
            m_Ballon_Centralise_PCAD.Calcul_Pertes();
            m_Ballon_Centralise_PCAD.Injecte_Pertes_Data_Sortie();
            m_Ballon_Centralise_PCAD.Calcul_Temperature_Apres_Puisage();
            m_Ballon_Centralise_PCAD.Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();
            m_Ballon_Centralise_PCAD.Send_Pertes_Aux_Groupes();

            m_Q_Cef_Gen.Add(E_Fonction_Generateur.ECS, ((IMoteur_Service_ECS)m_Boucle_solaire).Q_Cef_Ecs);
            Repartition_Conso();

            Send_Pertes_Solaires_Aux_Groupes();
        }

        protected override void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            // The hour index is read once and used for every output written below.
            int i_Simulationsheure_1 = Cadenceur.T_Simul.Valeur;
            base.Injecte_Data_Sortie(sender, e);
            m_Q_Cef_Gen.CopyTo(m_Data_Sortie_PCAD.O_Q_Cef[i_Simulationsheure_1]);
            m_Data_Sortie_PCAD.O_P_sol[i_Simulationsheure_1] = m_Boucle_solaire.p_sol;
            m_Data_Sortie_PCAD.O_Isr_star[i_Simulationsheure_1] = m_Boucle_solaire.Isr_star;
            m_Data_Sortie_PCAD.O_Qw_sto_unit_e[i_Simulationsheure_1] = m_Q_req_Ecs_Tot;
            m_Data_Sortie_PCAD.O_Theta_aval_ch[i_Simulationsheure_1] = m_Theta_aval_ch;
            m_Data_Sortie_PCAD.O_Q_req_Ch_Tot[i_Simulationsheure_1] = m_Q_req_Chaud_Tot;
            m_Data_Sortie_PCAD.O_Aut_ch[i_Simulationsheure_1] = m_Aut_Ch ? 1 : 0;

            foreach (var aBallon_Decentralise_PCAD in m_Ballon_Decentralise_PCAD_Collection)
            {
                aBallon_Decentralise_PCAD.m_Data_Sortie_Generateur.O_Id_encl_e[i_Simulationsheure_1] = aBallon_Decentralise_PCAD.Distribution_Intergroupe_ECS_Collection.Id_encl_e;
            }
        }
    }
}
