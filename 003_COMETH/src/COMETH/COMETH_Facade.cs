/*
 * Runs one simulation of a project and then folds the per-object results into building and project
 * totals. Run requires Data_Entree_Projet to be set. It builds a fresh COMETH_Projet and a fresh
 * output object, lets the project's integrator fill the output, then calls Aggregate_Parking,
 * Aggregate_PV and Aggregate on that same output. Each aggregation walks every time step from 0 up
 * to Cadenceur.Duree_Simul.Valeur, so every per-step array it touches must hold at least that many
 * entries. Clear drops input and output but leaves Projet and IsCompleted as they were.
 */
using System;
using System.Linq;
using COMETH.Data;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Sortie.Bat.Data_Batiment;
using COMETH.Data.Sortie.Bat.Data_Groupe;
using COMETH.Data.Sortie.Bat.Data_Projet;
using COMETH.Data.Sortie.Bat.Data_Zone;
using COMETH.Data.Sortie.Data_Parking;
using COMETH.Data.Sortie.Pv.Data_Onduleur;
using COMETH.Exceptions;
using COMETH.Moteur.Cadenceur;
using COMETH.Moteur.Projet;
using RE2020.Extensions;

namespace COMETH
{
    public class COMETH_Facade : COMETH.Moteur.COMETH_Objet
    {
        private bool m_IsCompleted = false;
        private COMETH_Data_Projet m_Data_Entree_Projet;
        private COMETH_Projet m_Projet;
        private COMETH_Data_Sortie_Projet m_Data_Sortie_Projet;

        public bool IsCompleted { get { return m_IsCompleted; }
          }

        /// <summary>
        /// Passes straight through to ExtensionSetup.Path_Extension; the facade keeps no copy of
        /// its own.
        /// </summary>
        public string Path_Exentension { 
            get 
            { 
                return ExtensionSetup.Path_Extension; 
            }
            set 
            {
                ExtensionSetup.Path_Extension = value;
            }
        }
        /// <param name="aPathExtension">Chemin relatif où trouver les extensions dll de Erasme</param>
        public COMETH_Facade(String aPathExtension = "Extensions")
        {

        }

        public COMETH_Data_Projet Data_Entree_Projet { get => m_Data_Entree_Projet; set => m_Data_Entree_Projet = value; }
        public COMETH_Data_Sortie_Projet Data_Sortie_Projet { get => m_Data_Sortie_Projet; set => m_Data_Sortie_Projet = value; }
        public COMETH_Projet Projet { get => m_Projet; }

        public void Run()
        {
            
            // The null input is checked before any state changes, so a failed call leaves the
            // previous Projet, output and IsCompleted untouched.
            if(m_Data_Entree_Projet == null ) throw new SimulationException("Le jeu de données d'entrée du moteur ne peut pas être vide");
            m_IsCompleted = false;
            m_Projet = new COMETH_Projet() ;
            m_Data_Sortie_Projet = new COMETH_Data_Sortie_Projet();
            m_Projet.CompletedIntegratorStep(m_Data_Entree_Projet, m_Data_Sortie_Projet);


            // IsCompleted turns true once the integrator step returns, before the three
            // aggregation passes run; if that step throws, it stays false.
            m_IsCompleted = true;

            // None of these three passes reads an array that another one writes, so their order
            // does not change the result.
            Aggregate_Parking(m_Data_Sortie_Projet);
            Aggregate_PV(m_Data_Sortie_Projet);
            Aggregate(m_Data_Sortie_Projet);
        }

        public void Clear() 
        {
            // A later Run throws SimulationException until Data_Entree_Projet is assigned again.
            m_Data_Entree_Projet = null;
            m_Data_Sortie_Projet = null;
        }
        /// <summary>
        /// Spreads each parking's lighting and ventilation energy over buildings and zones in
        /// proportion to area. A building gets its summed zone Az over the project-wide sum of
        /// Abat, and a zone gets its own Az over that same sum. Example: parking lighting 100, Abat
        /// total 200, one building with zones of Az 30 and 20 gives the building 100·50/200 = 25
        /// and the zones 15 and 10.
        /// </summary>
        public void Aggregate_Parking(COMETH_Data_Sortie_Projet aProjet) 
        {
            for(Int32 lT_Simul =0; lT_Simul<Cadenceur.Duree_Simul.Valeur; lT_Simul++)
            {
                // If this sum is zero, the double divisions below give infinity or NaN rather than
                // throwing.
                Double lAbat = aProjet.Data_Sortie_Batiment_Collection.Sum(i=>i.Abat);
                foreach (COMETH_Data_Sortie_Parking lParking in aProjet.Data_Sortie_Parking_Collection)
                {
                    foreach (COMETH_Data_Sortie_Batiment lBat in aProjet.Data_Sortie_Batiment_Collection)
                    {
                        Double lAzTotal = lBat.Data_Sortie_Zone_Collection.Sum(i=>i.Az);
                        // Shares are added with +=, so several parkings accumulate, and a second
                        // call on the same output doubles them.
                        lBat.O_Wecl_parkings[lT_Simul] += lParking.O_Wecl_parking[lT_Simul] * lAzTotal / lAbat;
                        lBat.O_Wvent_parkings[lT_Simul] += lParking.O_Wvent_parking[lT_Simul] * lAzTotal / lAbat;

                        foreach (COMETH_Data_Sortie_Zone lZone in lBat.Data_Sortie_Zone_Collection)
                        {
                            lZone.O_Wecl_parkings[lT_Simul] += lParking.O_Wecl_parking[lT_Simul] * lZone.Az / lAbat;
                            lZone.O_Wvent_parkings[lT_Simul] += lParking.O_Wvent_parking[lT_Simul] * lZone.Az / lAbat;
                        }
                    }
                }
            }
        }
        public void Aggregate_PV(COMETH_Data_Sortie_Projet aProjet) 
        {
            for (Int32 lT_Simul = 0; lT_Simul < Cadenceur.Duree_Simul.Valeur; lT_Simul++) 
            {
                // This pass assigns rather than adds, so a repeat call gives the same values, and
                // an empty inverter collection yields 0.
                aProjet.O_Pond[lT_Simul] = aProjet.Data_Sortie_Onduleur_Collection.Sum(i => i.O_Pond[lT_Simul]);
            }
        }
        /// <summary>
        /// Rolls group results up to their building. For each step, the final energy in O_Q_Cef,
        /// indexed by generator function (heating, cooling, hot water) and energy carrier, is added
        /// to the matching building array, along with radiative and convective internal gains.
        /// Zones only lead to their groups and receive nothing here, and because of += repeated
        /// calls accumulate.
        /// </summary>
        public void Aggregate(COMETH_Data_Sortie_Projet aProjet) 
        { 
            for (Int32 lT_Simul = 0; lT_Simul < Cadenceur.Duree_Simul.Valeur; lT_Simul++) 
            {
                foreach (COMETH_Data_Sortie_Batiment lBat in aProjet.Data_Sortie_Batiment_Collection)
                {
                    foreach (COMETH_Data_Sortie_Zone lZone in lBat.Data_Sortie_Zone_Collection)
                    {
                        foreach (COMETH_Data_Sortie_Groupe lGrp in lZone.Data_Sortie_Groupe_Collection)
                        {
                            lBat.O_Cef_ch_gaz[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Gaz];
                            lBat.O_Cef_fr_gaz[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Gaz];
                            lBat.O_Cef_ecs_gaz[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Gaz];

                            lBat.O_Cef_ch_fioul[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Fioul];
                            lBat.O_Cef_fr_fioul[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Fioul];
                            lBat.O_Cef_ecs_fioul[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Fioul];

                            lBat.O_Cef_ch_charbon[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Charbon];
                            lBat.O_Cef_fr_charbon[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Charbon];
                            lBat.O_Cef_ecs_charbon[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Charbon];

                            lBat.O_Cef_ch_bois[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Bois];
                            lBat.O_Cef_fr_bois[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Bois];
                            lBat.O_Cef_ecs_bois[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Bois];

                            lBat.O_Cef_ch_electricite[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Electricite];
                            lBat.O_Cef_fr_electricite[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Electricite];
                            lBat.O_Cef_ecs_electricite[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Electricite];

                            lBat.O_Cef_ch_reseau[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Chauffage, E_Id_En_Gen.Reseau];
                            lBat.O_Cef_fr_reseau[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.Froid, E_Id_En_Gen.Reseau];
                            lBat.O_Cef_ecs_reseau[lT_Simul] += lGrp.O_Q_Cef[lT_Simul][E_Fonction_Generateur.ECS, E_Id_En_Gen.Reseau];

                            lBat.O_Phiint_rad[lT_Simul] += lGrp.O_Phiint_rad[lT_Simul];
                            lBat.O_Phiint_conv[lT_Simul] += lGrp.O_Phiint_conv[lT_Simul];
                        }
                    }
                }
            }
        }
    }
}
