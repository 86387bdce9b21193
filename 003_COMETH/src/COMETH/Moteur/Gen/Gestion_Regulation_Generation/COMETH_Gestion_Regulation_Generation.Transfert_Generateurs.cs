using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Production_Stockage;
using COMETH.Data.Entree;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Gen.Data_Boucle_Solaire;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_AS_Instantane;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generation;
using COMETH.Moteur.Sto.Eau_Chaude;
using System;
using System.Linq;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
#if RE2020_V1
using ICOMETH_Data_Sortie_Indicateurs_Generaux_2022 = COMETH.Data.Entree.Gen.Data_Indicateurs_Generaux.IData_ICOMETH_Sortie_Generale_2023;
#endif
#if !RE2020_V1
using RE2020.Extensions.Boucle_Solaire;
#endif

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
	internal partial class COMETH_Gestion_Regulation_Generation : COMETH_Objet, IMoteur_Element_Systeme_Connecte_Espace_Tampon
	{
        #region methodes

        /// <summary>
        /// Collecte des générateurs au format GARTARA (soit par les générateurs envoyé ou par ou le ficher xml pour le déterminisme)
        /// </summary>
        /// <param name="aGestionRegulationGeneration"></param>
        /// <param name="lEnum_Generateur"></param>
        private void TranfertGenerateurs(ICOMETH_Gestion_Regulation_Generation aGestionRegulationGeneration, IEnumerator<ICOMETH_Data_Generateur> lEnum_Generateur) {
            while (lEnum_Generateur.MoveNext()) {
                IMoteur_Generateur lGenerateurStockage_1 = null;
                IMoteur_Generateur lGenerateurStockage_2 = null;
                IMoteur_Generateur lGenerateurService = null;

                if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_BaseSeule) {
                    COMETH_Data_Sortie_Assemblage_Ballon_Autre lDataSortieAssemblageBallonAutre = new COMETH_Data_Sortie_Assemblage_Ballon_Autre();
                    lDataSortieAssemblageBallonAutre.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAutre.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAutre.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_BaseSeule).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection.Add(lDataSortieAssemblageBallonAutre);
                    COMETH_Assemblage_Ballon_BaseSeule assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_BaseSeule(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_BaseSeule, lDataSortieAssemblageBallonAutre, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_1, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_BaseSeule).Assemblage_Ballon.nb_assembl);

                    //Ajout en généréateur par défaut
                    if (lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation || lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T13_STOCKAGE_GEOTHERMIQUE) {
                        // Ajout des générateurs de base T9 et T13 à la liste m_Generateurs_Base_Appoint_ECS
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }
                        else if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T4_CHAUDIERE_CORRIGEE) {
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_1);
                        }
                        else {
                            //Les générateurs de base T9 et T13 peuvent servir pour l'appoint de l'ECS et du Chauffage par défaut
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_1);
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }

                        m_Generateur_Collection.Add(lGenerateurStockage_1);
                    }
                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_AS_Instantane) {
                    COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane lDataSortieAssemblageBallonAS_Instantane = new COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane();
                    lDataSortieAssemblageBallonAS_Instantane.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAS_Instantane.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAS_Instantane.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAS_Instantane.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Instantane).Assemblage_Ballon.nb_assembl;
                    lDataSortieAssemblageBallonAS_Instantane.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAS_Instantane.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Instantane).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_AS_Instantane_Collection.Add(lDataSortieAssemblageBallonAS_Instantane);
                    COMETH_Assemblage_Ballon_AS_Instantane assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_AS_Instantane(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Instantane, lDataSortieAssemblageBallonAS_Instantane, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_1, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Instantane).Assemblage_Ballon.nb_assembl);

                    if (lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                        // Ajout des générateurs de base T9 à la liste m_Generateurs_Base_Appoint_ECS
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }
                        m_Generateur_Collection.Add(lGenerateurStockage_1);
                    }
                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_AS_Ballon) {
                    COMETH_Data_Sortie_Assemblage_Ballon_Autre lDataSortieAssemblageBallonAutre = new COMETH_Data_Sortie_Assemblage_Ballon_Autre();
                    lDataSortieAssemblageBallonAutre.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAutre.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAutre.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon.nb_assembl;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection.Add(lDataSortieAssemblageBallonAutre);

                    COMETH_Assemblage_Ballon_AS_Ballon assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_AS_Ballon(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Ballon, lDataSortieAssemblageBallonAutre, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_1, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon.nb_assembl);
                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }
                        m_Generateur_Collection.Add(lGenerateurStockage_1);
                    }

                    lGenerateurStockage_2 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[1].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_2, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_AS_Ballon).Assemblage_Ballon.nb_assembl);
                    if (lGenerateurStockage_2.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                        }
                        m_Generateur_Collection.Add(lGenerateurStockage_2);
                    }
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_Base_et_Appoint) {
                    COMETH_Data_Sortie_Assemblage_Ballon_Autre lDataSortieAssemblageBallonAutre = new COMETH_Data_Sortie_Assemblage_Ballon_Autre();
                    lDataSortieAssemblageBallonAutre.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAutre.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAutre.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon.nb_assembl;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection.Add(lDataSortieAssemblageBallonAutre);
                    COMETH_Assemblage_Ballon_Base_et_Appoint assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_Base_et_Appoint(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_Base_et_Appoint, lDataSortieAssemblageBallonAutre, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_1, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon.nb_assembl);

                    //Ajout en généréateur par défaut
                    if (lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation || lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T13_STOCKAGE_GEOTHERMIQUE) {
                        // Ajout des générateurs de base T9 et T13 à la liste m_Generateurs_Base_Appoint_ECS
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }
                        else if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T4_CHAUDIERE_CORRIGEE) {
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_1);
                        }
                        else {
                            //Les générateurs de base T9 et T13 peuvent servir pour l'appoint de l'ECS et du Chauffage par défaut
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_1);
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }

                        m_Generateur_Collection.Add(lGenerateurStockage_1);
                    }

                    lGenerateurStockage_2 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[1].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_2, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_Base_et_Appoint).Assemblage_Ballon.nb_assembl);
                    if (lGenerateurStockage_2.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation || lGenerateurStockage_2.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T13_STOCKAGE_GEOTHERMIQUE) {
                        // Ajout des générateurs de base T9 et T13 à la liste m_Generateurs_Base_Appoint_ECS
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                        }
                        else if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T4_CHAUDIERE_CORRIGEE) {
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_2);
                        }
                        else {
                            //Les générateurs de base T9 et T13 peuvent servir pour l'appoint de l'ECS et du Chauffage par défaut
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_2);
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                        }

                        m_Generateur_Collection.Add(lGenerateurStockage_2);
                    }

                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant) {
                    COMETH_Data_Sortie_Assemblage_Ballon_Autre lDataSortieAssemblageBallonAutre = new COMETH_Data_Sortie_Assemblage_Ballon_Autre();
                    lDataSortieAssemblageBallonAutre.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAutre.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAutre.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon.nb_assembl;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection.Add(lDataSortieAssemblageBallonAutre);
                    COMETH_Assemblage_Ballon_SSC_ap_ch_Independant assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_SSC_ap_ch_Independant(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant, lDataSortieAssemblageBallonAutre, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;

                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);

                    lGenerateurStockage_2 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[1].Generateur_Pour_Stockage;
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_2, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Independant).Assemblage_Ballon.nb_assembl);
                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (lGenerateurStockage_2.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                        // Ajout des générateurs de base T9 à la liste m_Generateurs_Base_Appoint_ECS
                        if (assemblageGenerateurEchangeur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                        }
                        m_Generateur_Collection.Add(lGenerateurStockage_2);
                    }
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde) {
                    COMETH_Data_Sortie_Assemblage_Ballon_Autre lDataSortieAssemblageBallonAutre = new COMETH_Data_Sortie_Assemblage_Ballon_Autre();
                    lDataSortieAssemblageBallonAutre.Index = lEnum_Generateur.Current.Index;
                    lDataSortieAssemblageBallonAutre.Name = lEnum_Generateur.Current.Name;
                    lDataSortieAssemblageBallonAutre.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon.nb_assembl;
                    lDataSortieAssemblageBallonAutre.nb_assembl = (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon.nb_assembl;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Assemblage_Ballon_Autre_Collection.Add(lDataSortieAssemblageBallonAutre);
                    COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde assemblageGenerateurEchangeur = new COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde(lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde, lDataSortieAssemblageBallonAutre, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    lGenerateurStockage_1 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    assemblageGenerateurEchangeur.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(assemblageGenerateurEchangeur);

                    lGenerateurStockage_2 = assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Generateur_Ballon[1].Generateur_Pour_Stockage;
                    m_Generateur_Collection.Add(lGenerateurStockage_2);
                    // Ajout des générateurs de base T13 à la liste m_Generateurs_Base_Appoint_ECS
                    m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                    //Pour calcul des temps de distribution
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_2, (lEnum_Generateur.Current as COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde).Assemblage_Ballon.nb_assembl);
                    m_Assemblage_Ballon_Collection.Add(assemblageGenerateurEchangeur);
                    if (Is_ECS(assemblageGenerateurEchangeur.Id_Fou_Gen)) Broadcast_Variables_Distribution_ECS_Event += assemblageGenerateurEchangeur.Assemblage_Ballon_Generique.Recoit_Variables_Distribution_ECS;
                }

                else if (lEnum_Generateur.Current is IData_Production_Stockage_Extension) {
                    IMoteur_Production_Stockage lProductionStockage = this.ExtensionsManager.AjouteProductionStockageAuMoteur(lEnum_Generateur.Current as IData_Production_Stockage_Extension);
                    lProductionStockage.Generateur_Ballon = new List<IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon>();
                    foreach (ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon lAssemblageGE in ((ICOMETH_Data_Assemblage_Ballon)(lEnum_Generateur.Current as IData_Production_Stockage_Extension)).Assemblage_Echangeur_Generateur_Ballon_Collection) {
                        (lAssemblageGE as COMETH_Data_Assemblage_Echangeur_Generateur_Ballon).Generateur_ECS.Id_Parent_Production_Stockage = lEnum_Generateur.Current.Index;
                        COMETH_Data_Sortie_Generateur lDataSortieGenerateur = new COMETH_Data_Sortie_Generateur();
                        lDataSortieGenerateur.Name = lAssemblageGE.IGenerateur_ECS.Name;
                        lDataSortieGenerateur.Index = lAssemblageGE.IGenerateur_ECS.Index;
                        bool lbTGBT = false;
                        IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon assemblageGE_G = new COMETH_Fabrique_Generateur_ECS().Create_Generateur_Production_Stockage_ECS(lAssemblageGE, lDataSortieGenerateur, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr, true, lbTGBT, 0d);
                        lProductionStockage.Generateur_Ballon.Add(assemblageGE_G);
                        lDataSortieGenerateur.IdGeneration = aGestionRegulationGeneration.Index;
                        m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection.Add(lDataSortieGenerateur);

                        // ajout DO
                        if (lAssemblageGE.IGenerateur_ECS is ICOMETH_Data_Boucle_Solaire) {
                            COMETH_Data_Sortie_Boucle_Solaire lDataSortieBoucleSolaire = new COMETH_Data_Sortie_Boucle_Solaire();
                            lDataSortieBoucleSolaire.Name = lAssemblageGE.IGenerateur_ECS.Name;
                            lDataSortieBoucleSolaire.Index = lAssemblageGE.IGenerateur_ECS.Index;
                            // COMETH
                            if (lAssemblageGE.IGenerateur_ECS is COMETH_Data_Boucle_Solaire) (lProductionStockage.Generateur_Ballon[lProductionStockage.Generateur_Ballon.Count - 1].Generateur_Pour_Stockage as COMETH_Boucle_Solaire).Data_Sortie_Boucle_Solaire = lDataSortieBoucleSolaire;
                            // Extension
                            else {
                                lDataSortieBoucleSolaire.Boucle_Solaire_Extension_Associe = (lProductionStockage.Generateur_Ballon[lProductionStockage.Generateur_Ballon.Count - 1].Generateur_Pour_Stockage as IMoteur_Boucle_Solaire);
                                lDataSortieBoucleSolaire.IsAssociatedToBoucleSolaireExtension = true;
                            }
                        }
                    }
                    m_Generateur_Collection.Add(lProductionStockage);
                    if (lEnum_Generateur.Current.ToString().ToUpper().Contains("HELIOPAC")) m_t5_HELIOPAC_Geopacsystem_Collection.Add(lProductionStockage);
                    lGenerateurStockage_1 = lProductionStockage.Generateur_Ballon[0].Generateur_Pour_Stockage;
                    m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_1, 1);
                    if (lGenerateurStockage_1.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                        m_Generateur_Collection.Add(lGenerateurStockage_1);
                        if (lProductionStockage.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                        }
                        else if (lProductionStockage.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                            m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_1);
                            m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_1);
                        }

                    }

                    if (lProductionStockage.Generateur_Ballon.Count > 1) {
                        lGenerateurStockage_2 = lProductionStockage.Generateur_Ballon[1].Generateur_Pour_Stockage;
                        m_Nb_Assemblage_Generateurs_Base_Appoint.Add(lGenerateurStockage_2, 1);


                        if (lGenerateurStockage_2.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                            m_Generateur_Collection.Add(lGenerateurStockage_2);
                            if (lProductionStockage.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T8_CHAUDIERE_ECS) {
                                m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                            }
                            else if (lProductionStockage.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.T9_Installation_Autoconsommation) {
                                m_Generateurs_Base_Appoint_ECS.Add(lGenerateurStockage_2);
                                m_Generateurs_Base_Appoint_CH.Add(lGenerateurStockage_2);
                            }
                        }
                    }


                    m_Assemblage_Ballon_Collection.Add(lProductionStockage);
                }

                else if (lEnum_Generateur.Current != null) {
                    COMETH_Data_Sortie_Generateur lDataSortieGenerateur = new COMETH_Data_Sortie_Generateur();
                    lDataSortieGenerateur.Index = lEnum_Generateur.Current.Index;
                    lDataSortieGenerateur.IdGeneration = aGestionRegulationGeneration.Index;
                    lDataSortieGenerateur.Name = lEnum_Generateur.Current.Name;
                    m_Data_Sortie_Gestion_Regulation_Generation.Data_Sortie_Generateur_Collection.Add(lDataSortieGenerateur);
                    lGenerateurService = new COMETH_Fabrique_Generateur_Service().Create_Generateur(lEnum_Generateur.Current, lDataSortieGenerateur, aGestionRegulationGeneration.Pos_Gen, aGestionRegulationGeneration.Idraccord_Gnr);
                    lGenerateurService.Data = lEnum_Generateur.Current;
                    m_Generateur_Collection.Add(lGenerateurService);
                }
                if (lGenerateurService != null) {
                    m_Generateur_Collection_2018.Add(lGenerateurService);
                }
                if (lGenerateurStockage_1 != null) m_Generateur_Collection_2018.Add(lGenerateurStockage_1);
                if (lGenerateurStockage_2 != null) m_Generateur_Collection_2018.Add(lGenerateurStockage_2);
            }
        }
        #endregion
    }
}
