using System;
using System.Collections.Generic;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ein.Saisons;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Ven.Entree_Air;
using COMETH.Moteur.Ein.Relance;
using COMETH.Moteur.Ven.Grille;
using COMETH.Moteur.Ven.Permeabilite;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Ven.Aeration;
using COMETH.Moteur.Ecl.Eclairage;
using COMETH.Moteur.Ein.Apport_Interne;
using COMETH.Moteur.Emi.Emetteur_ECS;
using COMETH.Moteur.Bat;
using COMETH.Data.Entree.Bat.Data_Lineaire;
using COMETH.Data.Entree.Bat.Data_Paroi_Opaque;
using COMETH.Data.Entree.Bat.Data_Inertie;
using COMETH.Data.Entree.Ein.Data_Saison;
using COMETH.Data.Entree.Ein.Data_Apport_Interne;
using COMETH.Data.Entree.Emi.Data_Emetteur;
using COMETH.Data.Entree.Emi.Data_Emetteur_ECS;
using COMETH.Data.Entree.Ven.Data_Entree_Air;
using COMETH.Data.Entree.Ven.Data_Grille;
using COMETH.Data.Entree.Ven.Data_Permeabilite;
using COMETH.Data.Entree.Ecl.Data_Eclairage;
using COMETH.Data.Entree.Bat.Data_Baie;
using COMETH.Data.Entree.Ven.Data_Aeration;
using COMETH.Data.Entree.Ein.Data_Relance;
using COMETH.Data.Entree.Ven.Data_Bouche_Conduit;

namespace COMETH.Data.Entree.Bat.Data_Groupe
{
    /// <summary>
    /// Correspond au Groupe de Locaux assemblés entre eux.
    /// </summary>
	public class COMETH_Data_Groupe : COMETH_Data_Input_Base, ICOMETH_Groupe, IObjetBase
	{
		#region Premiers paramètres du groupe

		// Nombres d'occupants par défaut en occupation normale dans le logement
		public double[] NbOcc { get; set; }

		// Valeur du ratio de groupe sans unité
		public double RatGr { get; set; }

		// Volume d'air en m3
		public double V { get; set; }

		// Surface de l'humidité à l'équilibre
		public double S_H2O_eq { get; set; }

		// Facteur de pause de solaire
		public double Fsa { get; set; }

		// Surface de groupe
		public double Agr { get; set; }

		/// <summary>
		/// Température de consigne en froid
		/// </summary>
		public double[] Temp_Cons_Fr { get; set; }

		/// <summary>
		/// Température de consigne en chaud
		/// </summary>
		public double[] Temp_Cons_Ch { get; set; }

		// Tableau des indices d'occupation des locaux pour les occupants	
		public double[] Ind_Ecl { get; set; }

		#endregion

		#region Autres paramètres du groupe

		private COMETH_Data_Lineaire_Collection m_Lineaire_Collection;
		private COMETH_Data_Paroi_Opaque_Collection m_Paroi_Opaque_Collection;
		private COMETH_Data_Apport_Interne_Collection m_Apport_Collection;
		/// <summary>
		/// The constructor never creates this object, so Inertie and IInertie return null until a
		/// caller assigns one. Every other collection and object in this class starts non-null.
		/// </summary>
		private COMETH_Data_Inertie m_Inertie;
		private COMETH_Data_Emetteur_Chaud_Collection m_Emetteur_Chaud_Collection;
		private COMETH_Data_Emetteur_Froid_Collection m_Emetteur_Froid_Collection;
		private COMETH_Data_Ventilateur_Local_Collection m_Ventilateur_Local_Collection;
		private COMETH_Data_Emetteur_ECS_Collection m_Emetteur_ECS_Collection;
		private COMETH_Data_Entree_Air_Collection m_Entree_Air_Collection;
		private COMETH_Data_Grille_Collection m_Grille_Collection;
		private COMETH_Data_Permeabilite_Collection m_Permeabilite_Collection;
		private COMETH_Data_Eclairage_Collection m_Eclairage_Collection;
		private COMETH_Data_Baie_Collection m_Baie_Collection;
		// Liste des saisons
		private COMETH_Data_Saison m_Saison;
		// Temperature de relance
		private COMETH_Data_Relance m_Relance;
		private COMETH_Data_Aeration_Collection m_Aeration_Collection;
		private COMETH_Data_Bouche_Conduit_Collection m_Bouche_Conduit_Collection;
		private COMETH_Data_Brasseur_Air_Collection m_Brasseur_Air_Collection;

		/// <summary>
		/// Surface d'échanges
		/// </summary>
		public double At { get; set; }
		public double Af { get; set; }

		public bool Is_Hall { get; set; }

		/// <summary>
		/// R stays 0 unless the input sets it.
		/// </summary>
		private double m_R = 0;
		/// <summary>
		/// Valeur de la variable R  pour la calcul de la ventilation naturelle
		/// </summary>
		public double R { get { return m_R; } set { m_R = value; } }
		//
		// Résumé :
		//     Constructeur pour initialisation des variables don la valeur se trouve dans le fichier
		public COMETH_Data_Groupe()
		{
			// This is the default name for a group. Every collection, plus the season and relance
			// objects, is created empty here so the iterator getters can read Count before any
			// input is loaded.
			m_Name = "groupe";
			m_Lineaire_Collection = new COMETH_Data_Lineaire_Collection();
			m_Paroi_Opaque_Collection = new COMETH_Data_Paroi_Opaque_Collection();
			m_Apport_Collection = new COMETH_Data_Apport_Interne_Collection();
			m_Emetteur_Chaud_Collection = new COMETH_Data_Emetteur_Chaud_Collection();
			m_Emetteur_Froid_Collection = new COMETH_Data_Emetteur_Froid_Collection();
			m_Ventilateur_Local_Collection = new COMETH_Data_Ventilateur_Local_Collection();
			m_Emetteur_ECS_Collection = new COMETH_Data_Emetteur_ECS_Collection();
			m_Entree_Air_Collection = new COMETH_Data_Entree_Air_Collection();
			m_Grille_Collection = new COMETH_Data_Grille_Collection();
			m_Eclairage_Collection = new COMETH_Data_Eclairage_Collection();
			m_Baie_Collection = new COMETH_Data_Baie_Collection();
			m_Aeration_Collection = new COMETH_Data_Aeration_Collection();
			m_Bouche_Conduit_Collection = new COMETH_Data_Bouche_Conduit_Collection();
			m_Permeabilite_Collection = new COMETH_Data_Permeabilite_Collection();
			m_Saison = new COMETH_Data_Saison();
			m_Relance = new COMETH_Data_Relance();
			m_Brasseur_Air_Collection = new COMETH_Data_Brasseur_Air_Collection();
		}

		/// <summary>
		/// Httf keeps 4.0 unless the input overrides it.
		/// </summary>
		private double m_Httf = 4.0;
		//
		// Résumé :
		//     Hauteur moyenne des planchers
		public double Httf { get { return m_Httf; } set { m_Httf = value; } }

        public bool Delta_trav_surv { get; set; }
		/// <summary>
		/// Poids de l'occupation humaine
		/// </summary>
		public double Pocc { get; set; }

		//
		// Résumé :
		//     Cet index permet de distinguer les gens qui travaillent et qui ne travaillent pas à cette adresse. 
		//    permet ainsi de gérer les régimes d'occupations des groupes du rez de chaussée pour l'occupation. 
		//    Va dans le balise TELETRAVAIL de l'entrée XMl
		public int Iheberge { get; set; }
		public int Tic_Start { get; set; }
		public int Tic_End { get; set; }

		/// <summary>
		/// Indice d'occupation par heure
		/// </summary>
		public double[] Ind_occ { get; set; }

		/// <summary>
		/// Indice d'occupation avec gains propres moyens (W) spécifique au convecteur 
		/// </summary>
		public double[] Ind_occ_gpm { get; set; }

		/// <summary>
		/// Indice de vacances
		/// </summary>
		public double[] Ind_vac { get; set; }

		/// <summary>
		/// Traduit si le gorupe est climatise ou non
		/// </summary>
		public bool Is_Climatise { get; set; }

		/// <summary>
		/// Traduit si le groupe est climatiseur ou non mais possede une climatisation fictive pour les presets B disponibles
		/// </summary>
		public bool Is_ClimFictive { get; set; }

		/// <summary>
		/// Porportion de la surface de la zone de calcul dont les apports solaires sont déroguatoires. Ceux ci peuvent donc etre en dehors des seuils reglementaires.
		/// Est considéré comme derogatoire si le local est traversant et la surface des ouvrant déroguatoires > 1/3 surface au sol, ou dimension locale < 3m  
		/// </summary>
		public double Pderog { get; set; }
		/// <summary>
		/// Index d'indicateur si nous sommes en mode de chauffage. utilisé par les émetteurs convecteurs thermo à air
		/// </summary>
		public float[] IndChaud { get; set; }
		/// <summary>
		/// Index d'indicateur si nous sommes en mode de refroidissement. utilisé par le les émetteurs de refroidissement thermo à air 
		/// </summary>
		public float[] IndFroid { get; set; }
        /// <summary>
        /// Température max permanents
        /// </summary>
        public double TempAirMax { get; set; }
        /// <summary>
        /// Température min permanents
        /// </summary>
        public double TempAirMin { get; set; }

        /// <summary>
        /// The collection setters accept any value, including null. A null collection makes the
        /// matching iterator getter throw when it reads Count.
        /// </summary>
        public COMETH_Data_Lineaire_Collection Lineaire_Collection
		{
			get
			{
				return m_Lineaire_Collection;
			}
			set
			{
				m_Lineaire_Collection = value;
			}
		}
		public COMETH_Data_Paroi_Opaque_Collection Paroi_Opaque_Collection
		{
			get
			{
				return m_Paroi_Opaque_Collection;
			}
			set
			{
				m_Paroi_Opaque_Collection = value;
			}
		}
		public COMETH_Data_Apport_Interne_Collection Apport_Collection
		{
			get
			{
				return m_Apport_Collection;
			}
			set
			{
				m_Apport_Collection = value;
			}
		}
		public COMETH_Data_Inertie Inertie
		{
			get
			{
				return m_Inertie;
			}
			set
			{
				m_Inertie = value;
			}
		}

		public COMETH_Data_Saison Saison
		{
			get
			{
				return m_Saison;
			}
			set
			{
				m_Saison = value;
			}
		}
		public COMETH_Data_Emetteur_Chaud_Collection Emetteur_Chaud_Collection
		{
			get
			{
				return m_Emetteur_Chaud_Collection;
			}
			set
			{
				m_Emetteur_Chaud_Collection = value;
			}
		}
		public COMETH_Data_Emetteur_Froid_Collection Emetteur_Froid_Collection
		{
			get
			{
				return m_Emetteur_Froid_Collection;
			}
			set
			{
				m_Emetteur_Froid_Collection = value;
			}
		}
		public COMETH_Data_Emetteur_ECS_Collection Emetteur_ECS_Collection
		{
			get
			{
				return m_Emetteur_ECS_Collection;
			}
			set
			{
				m_Emetteur_ECS_Collection = value;
			}
		}
		public COMETH_Data_Entree_Air_Collection Entree_Air_Collection
		{
			get
			{
				return m_Entree_Air_Collection;
			}
			set
			{
				m_Entree_Air_Collection = value;
			}
		}
		/// <summary>
		/// Grille_Collection has no setter. IGrille_iterator always reads the instance built in the
		/// constructor, so grilles must be added to that collection in place.
		/// </summary>
		public COMETH_Data_Grille_Collection Grille_Collection
		{
			get
			{
				return m_Grille_Collection;
			}
		}

		public COMETH_Data_Permeabilite_Collection Permeabilite_Collection
		{
			get
			{
				return m_Permeabilite_Collection;
			}
			set
			{
				m_Permeabilite_Collection = value;
			}
		}
		public COMETH_Data_Eclairage_Collection Eclairage_Collection
		{
			get
			{
				return m_Eclairage_Collection;
			}
			set
			{
				m_Eclairage_Collection = value;
			}
		}
		public COMETH_Data_Baie_Collection Baie_Collection
		{
			get
			{
				return m_Baie_Collection;
			}
			set
			{
				m_Baie_Collection = value;
			}
		}

		public COMETH_Data_Ventilateur_Local_Collection Ventilateur_Local_Collection
		{
			get
			{
				return m_Ventilateur_Local_Collection;
			}
			set
			{
				m_Ventilateur_Local_Collection = value;
			}
		}

		public COMETH_Data_Aeration_Collection Aeration_Collection
		{
			get
			{
				return m_Aeration_Collection;
			}
			set
			{
				m_Aeration_Collection = value;
			}
		}

		public COMETH_Data_Bouche_Conduit_Collection Bouche_Conduit_Collection
		{
			get
			{
				return m_Bouche_Conduit_Collection;
			}
			set
			{
				m_Bouche_Conduit_Collection = value;
			}
		}

		#endregion

		#region Interfaces Implementations

		#region Membres de ICOMETH_Groupe

		/// <summary>
		/// Emission rafraichissement direct
		/// </summary>
		public ICOMETH_Data_Emission_Rafraichissement_Direct Em_Raf_Direct { get; set; }


		/// <summary>
		/// As with Grille_Collection, there is no setter here. Air movers must be added in place to
		/// the collection built in the constructor.
		/// </summary>
		public COMETH_Data_Brasseur_Air_Collection Brasseur_Air_Collection
		{
			get
			{
				return m_Brasseur_Air_Collection;
			}
		}

		/// <summary>
		/// Each iterator getter copies its collection into a new list on every read. The enumerator
		/// walks that copy, so items added to the collection after the call are not seen, and
		/// changing the collection during the walk does not break it. It starts before the first
		/// item, so call MoveNext before Current. On an empty collection the first MoveNext returns
		/// false.
		/// </summary>
		public IEnumerator<ICOMETH_Lineaire> ILineaire_iterator
		{
			get
			{
				var l1_Lineaire_List = new List<ICOMETH_Lineaire>();
				for (int l1 = 0; l1 < m_Lineaire_Collection.Count; l1++)
				{
					l1_Lineaire_List.Add(m_Lineaire_Collection[l1]);
				}

				return l1_Lineaire_List.GetEnumerator();
			}
		}

		/// <summary>
		/// Unlike the other iterators, this one filters by type. Any element that is not a
		/// COMETH_Data_Paroi_Opaque is skipped without notice, so the walk can yield fewer items
		/// than Paroi_Opaque_Collection.Count.
		/// </summary>
		public IEnumerator<COMETH_Data_Paroi_Opaque> IParoi_Opaque_iterator
		{
			get
			{
				var l1_Paroi_Opaque_List = new List<COMETH_Data_Paroi_Opaque>();
				for (int l1 = 0; l1 < m_Paroi_Opaque_Collection.Count; l1++)
				{
					if (m_Paroi_Opaque_Collection[l1] is COMETH_Data_Paroi_Opaque)
					{
						// The is test just above ensures this as cast never yields null here.
						l1_Paroi_Opaque_List.Add(m_Paroi_Opaque_Collection[l1] as COMETH_Data_Paroi_Opaque);
					}
				}

				return l1_Paroi_Opaque_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Apport_Interne> IApport_interne_iterator
		{
			get
			{
				var l1_Apport_interne_List = new List<ICOMETH_Apport_Interne>();
				for (int l1 = 0; l1 < m_Apport_Collection.Count; l1++)
				{
					l1_Apport_interne_List.Add(m_Apport_Collection[l1]);
				}

				return l1_Apport_interne_List.GetEnumerator();
			}
		}

		/// <summary>
		/// This returns the same object as Inertie, so it is null until Inertie is assigned.
		/// </summary>
		public ICOMETH_Inertie IInertie
		{
			get
			{
				return m_Inertie;
			}
		}

		/// <summary>
		/// This returns the season object built in the constructor, or whatever replaced it through
		/// Saison.
		/// </summary>
		public ICOMETH_Saison_Groupe ISaison
		{
			get
			{
				return m_Saison;
			}
		}

		public IEnumerator<ICOMETH_Eclairage> IEclairage_iterator
		{
			get
			{
				var l1_Eclairage_List = new List<ICOMETH_Eclairage>();
				for (int l1 = 0; l1 < m_Eclairage_Collection.Count; l1++)
				{
					l1_Eclairage_List.Add(m_Eclairage_Collection[l1]);
				}

				return l1_Eclairage_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Emetteur> IEmetteur_chaud_iterator
		{
			get
			{
				var l1_Emetteur_List = new List<ICOMETH_Emetteur>();
				for (int l1 = 0; l1 < m_Emetteur_Chaud_Collection.Count; l1++)
				{
					l1_Emetteur_List.Add(m_Emetteur_Chaud_Collection[l1]);
				}

				return l1_Emetteur_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Ventilateur_Local> IVentilateur_Local_iterator
		{
			get
			{
				var l1_Ventilateur_List = new List<ICOMETH_Ventilateur_Local>();
				for (int l1 = 0; l1 < m_Ventilateur_Local_Collection.Count; l1++)
				{
					l1_Ventilateur_List.Add(m_Ventilateur_Local_Collection[l1]);
				}

				return l1_Ventilateur_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Emetteur> IEmetteur_froid_iterator
		{
			get
			{
				var l1_Emetteur_List = new List<ICOMETH_Emetteur>();
				for (int l1 = 0; l1 < m_Emetteur_Froid_Collection.Count; l1++)
				{
					l1_Emetteur_List.Add(m_Emetteur_Froid_Collection[l1]);
				}

				return l1_Emetteur_List.GetEnumerator();
			}
		}

		public IEnumerator<COMETH.Moteur.Emi.Emetteur_ECS.ICOMETH_Emetteur_ECS> IEmetteur_ECS_iterator
		{
			get
			{
				var emetteur = new List<COMETH.Moteur.Emi.Emetteur_ECS.ICOMETH_Emetteur_ECS>();
				for (int i = 0; i < m_Emetteur_ECS_Collection.Count; i++)
				{
					emetteur.Add(m_Emetteur_ECS_Collection[i]);
				}

				return emetteur.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Entree_Air> IEntree_Air_iterator
		{
			get
			{
				var l1_Ouverture_List = new List<ICOMETH_Entree_Air>();
				for (int l1 = 0; l1 < m_Entree_Air_Collection.Count; l1++)
				{
					l1_Ouverture_List.Add(m_Entree_Air_Collection[l1]);
				}

				return l1_Ouverture_List.GetEnumerator();
			}
		}

		public IEnumerator<COMETH.Moteur.Ven.Grille.ICOMETH_Grille> IGrille_iterator
		{
			get
			{
				var l1_Ouverture_List = new List<COMETH.Moteur.Ven.Grille.ICOMETH_Grille>();
				for (int l1 = 0; l1 < m_Grille_Collection.Count; l1++)
					l1_Ouverture_List.Add(m_Grille_Collection[l1]);
				return l1_Ouverture_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Permeabilite> IPermeabilite_iterator
		{
			get
			{
				var l1_Ouverture_List = new List<ICOMETH_Permeabilite>();
				for (int l1 = 0; l1 < m_Permeabilite_Collection.Count; l1++)
				{
					l1_Ouverture_List.Add(m_Permeabilite_Collection[l1]);
				}

				return l1_Ouverture_List.GetEnumerator();
			}
		}

		/// <summary>
		/// permet de gere les parois vitrées 
		/// </summary>
		public IEnumerator<ICOMETH_Baie> IBaie_iterator
		{
			get
			{
				var l1_BaieList = new List<ICOMETH_Baie>();
				for (int l1 = 0; l1 < m_Baie_Collection.Count; l1++)
				{
					l1_BaieList.Add(m_Baie_Collection[l1]);
				}

				return l1_BaieList.GetEnumerator();
			}
		}

		/// <summary>
		/// Température de relance des émetteurs
		/// </summary>
		public COMETH_Data_Relance Relance
		{
			get
			{
				return m_Relance;
			}
			set
			{
				m_Relance = value;
			}
		}

		/// <summary>
		/// This returns the same object as Relance, so a replacement set through Relance shows up
		/// here too.
		/// </summary>
		public ICOMETH_Relance IRelance
		{
			get
			{
				return m_Relance;
			}
		}

		public IEnumerator<ICOMETH_Aeration> IAeration_Iterator
		{
			get
			{
				var l1_Aeration_List = new List<ICOMETH_Aeration>();
				for (int l1 = 0; l1 < m_Aeration_Collection.Count; l1++)
				{
					l1_Aeration_List.Add(m_Aeration_Collection[l1]);
				}

				return l1_Aeration_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Base_Bouche_Conduit> IBouche_Conduit_iterator
		{
			get
			{
				var l1_Bouche_Conduit_List = new List<ICOMETH_Base_Bouche_Conduit>();
				for (int l1 = 0; l1 < m_Bouche_Conduit_Collection.Count; l1++)
				{
					l1_Bouche_Conduit_List.Add(m_Bouche_Conduit_Collection[l1]);
				}

				return l1_Bouche_Conduit_List.GetEnumerator();
			}
		}

		public IEnumerator<ICOMETH_Brasseur_Air> IBrasseur_Air_iterator
		{
			get
			{
				var brasseur = new List<ICOMETH_Brasseur_Air>();
				for (int i = 0; i < m_Brasseur_Air_Collection.Count; i++)
				{
					brasseur.Add(m_Brasseur_Air_Collection[i]);
				}

				return brasseur.GetEnumerator();
			}
		}

		#endregion

		#endregion
	}
}
