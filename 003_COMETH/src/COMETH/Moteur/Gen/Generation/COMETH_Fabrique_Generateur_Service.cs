/*
 * Turns a generator input-data object into the simulation engine object that models it. The public
 * Create_Generateur tests the runtime type of the data against a fixed sequence of extension
 * interfaces and data classes, then hands it to a private builder for that family. Several
 * builders test subtypes again before calling a single engine constructor. The output-data object,
 * the position and the connection id go unchanged to each constructor that takes them, and a few
 * builders then copy extra fields onto the new engine. Every branch is an `is` test taken in
 * order, so the first match wins; unknown top-level and combustion types throw, while the
 * thermodynamic builders return null.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.AbsoGaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Moteur_Gaz.Refroidissement;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.DoubleService;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.ECS;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Ecs;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.TripleService;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Reversible;
using COMETH.Moteur.Sto.Eau_Chaude;
using RE2020.Extensions;
using System;
using T_Type_Generateur_Thermodynamique = RE2020.Extensions.E_Generateur;

namespace COMETH.Moteur.Gen.Generation
{
	/// <summary>
	/// Holds no generator state between calls apart from m_theta_max, so one instance can build any
	/// number of engines; each call returns a new object.
	/// </summary>
	internal class COMETH_Fabrique_Generateur_Service : COMETH_Objet
	{
		/// <summary>
		/// Filled only by the one-argument constructor; with the parameterless constructor it keeps
		/// the double default of 0.0. The solar-loop builder below reads its temperature from the
		/// loop data, not from this property.
		/// </summary>
		public double m_theta_max { get; set; }

		/// <summary>
		/// Records the maximum temperature given by the caller; nothing else is initialised here.
		/// </summary>
		public COMETH_Fabrique_Generateur_Service(double theta_max)
		{
			m_theta_max = theta_max;
		}

		/// <summary>
		/// Leaves m_theta_max at 0.0.
		/// </summary>
		public COMETH_Fabrique_Generateur_Service()
		{
		}

		/// <summary>
		/// Returns the interface type IMoteur_Generateur rather than COMETH_Generateur, unlike the
		/// other builders. Create_Generateur can return it directly because its own return type is
		/// also that interface.
		/// </summary>
		private IMoteur_Generateur Create_Generateur_MicroCogenerationChp(COMETH_Data_MicroCogenerationChp aCOMETH_Generateur, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_MicroCogenerationChp(aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		/// <summary>
		/// Resolves a combustion data object to one of nine concrete engines by testing its subtype
		/// in order; the first subtype that matches decides the engine. Each call is cast through
		/// object before the target type. At runtime this behaves like a direct cast, and it cannot
		/// fail because the preceding `is` test has already succeeded.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Combustion(COMETH_Data_Generateur_Combustion aCOMETH_Generateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			// Each branch below forwards the same output data, position and connection id to a
			// one-line builder that only calls the matching constructor.
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_ChaudiereFioul)
			{
				return Create_Chaudiere_Fioul((COMETH_Data_Generateur_ChaudiereFioul)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_ChaudiereGaz)
			{
				return Create_Chaudiere_Gaz((COMETH_Data_Generateur_ChaudiereGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_ChaudiereBois)
			{
				return Create_Chaudiere_Bois((COMETH_Data_Generateur_ChaudiereBois)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_RadiateurGaz)
			{
				return Create_Radiateur_Gaz((COMETH_Data_Generateur_RadiateurGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_ChauffeEauGaz)
			{
				return Create_ChauffeEauGaz((COMETH_Data_Generateur_ChauffeEauGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_AccumulateurGaz)
			{
				return Create_AccumulateurGaz((COMETH_Data_Generateur_AccumulateurGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_AirChaud)
			{
				return Create_GenerateurAirChaud((COMETH_Data_Generateur_AirChaud)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_TubeRadiantGaz)
			{
				return Create_TubeRadiantGaz((COMETH_Data_Generateur_TubeRadiantGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Combustion is COMETH_Data_Generateur_PanneauRadiantGaz)
			{
				return Create_PanneauRadiantGaz((COMETH_Data_Generateur_PanneauRadiantGaz)(object)aCOMETH_Generateur_Combustion, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Unlike the thermodynamic builders, an unmatched combustion subtype is an error
			// rather than a null result. The message embeds the full runtime type name so the
			// caller can see which data class was rejected.
			throw new NotSupportedException("Lese générateurs du type " + aCOMETH_Generateur_Combustion.GetType().ToString() + " ne sont pas supportés.");
		}

		/// <summary>
		/// Picks a reversible engine by data subtype. Electric reversible data is split further by
		/// its Id_type value. An unmatched subtype returns null, which Create_Generateur passes
		/// back to its caller unchanged.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Thermodynamique_Reversible(COMETH_Data_Generateur_Thermodynamique_Reversible aCOMETH_Generateur_Thermodynamique_Reversible, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			// Electric reversible data can lead to two engines from the same data class, so the
			// choice depends on Id_type and not on the runtime type.
			if (aCOMETH_Generateur_Thermodynamique_Reversible is COMETH_Data_Generateur_Thermodynamique_Elec_Reversible)
			{
				// Id_type equal to Elec_Reversible_ModeAmbiance or
				// Elec_Reversible_ModeAmbianceDynamique selects the ambiance model. For example,
				// ModeAmbianceDynamique yields COMETH_Generateur_Thermodynamique_Elec_Ambiance,
				// and any other Id_type value falls through to the next line.
				if (aCOMETH_Generateur_Thermodynamique_Reversible.Id_type == T_Type_Generateur_Thermodynamique.Elec_Reversible_ModeAmbiance || aCOMETH_Generateur_Thermodynamique_Reversible.Id_type == T_Type_Generateur_Thermodynamique.Elec_Reversible_ModeAmbianceDynamique)
				{
					return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Elec_Ambiance((COMETH_Data_Generateur_Thermodynamique_Elec_Reversible)aCOMETH_Generateur_Thermodynamique_Reversible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
				}
				// Default for electric reversible data whose Id_type is neither ambiance mode.
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Elec_Reversible((COMETH_Data_Generateur_Thermodynamique_Elec_Reversible)aCOMETH_Generateur_Thermodynamique_Reversible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// The absorption-gas reversible data and engine classes live in different namespaces
			// from the other reversible models, so both are written fully qualified here.
			if (aCOMETH_Generateur_Thermodynamique_Reversible is COMETH.Data.Entree.Data_Generation.Generateurs.COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Reversible)
			{
				return new COMETH.Moteur.Generation.Machines_Thermodynamiques.Reversible.COMETH_Generateur_Thermodynamique_AbsoGaz_Reversible((COMETH.Data.Entree.Data_Generation.Generateurs.COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Reversible)(object)aCOMETH_Generateur_Thermodynamique_Reversible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// The plain gas-engine reversible check comes before the one with domestic hot water.
			// If the second data class ever matched the first test as well, it would be built by
			// this branch instead.
			if (aCOMETH_Generateur_Thermodynamique_Reversible is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Reversible((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Reversible)aCOMETH_Generateur_Thermodynamique_Reversible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique_Reversible is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Reversible)aCOMETH_Generateur_Thermodynamique_Reversible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Reached when the data is reversible but matches none of the four known subtypes; no
			// exception is raised.
			return null;
		}

		/// <summary>
		/// Maps double-service data to its electric or absorption-gas engine; any other subtype
		/// yields null.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Thermodynamique_DoubleService(COMETH_Data_Generateur_Thermodynamique_DoubleService aCOMETH_Generateur_Thermodynamique_DoubleService, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			if (aCOMETH_Generateur_Thermodynamique_DoubleService is COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.DoubleService.COMETH_Generateur_Thermodynamique_Elec_DoubleService((COMETH_Data_Generateur_Thermodynamique_Elec_DoubleService)aCOMETH_Generateur_Thermodynamique_DoubleService, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique_DoubleService is COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.DoubleService.COMETH_Generateur_Thermodynamique_AbsoGaz_DoubleService((COMETH_Data_Generateur_Thermodynamique_AbsoGaz_DoubleService)aCOMETH_Generateur_Thermodynamique_DoubleService, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Null here reaches the caller of Create_Generateur without any error.
			return null;
		}

		/// <summary>
		/// Only the electric triple-service subtype is recognised.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Thermodynamique_TripleService(COMETH_Data_Generateur_Thermodynamique_TripleService aCOMETH_Generateur_Thermodynamique_TripleService, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			if (aCOMETH_Generateur_Thermodynamique_TripleService is COMETH_Data_Generateur_Thermodynamique_Elec_TripleService)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.TripleService.COMETH_Generateur_Thermodynamique_Elec_TripleService((COMETH_Data_Generateur_Thermodynamique_Elec_TripleService)aCOMETH_Generateur_Thermodynamique_TripleService, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Every other triple-service subtype produces null.
			return null;
		}

		/// <summary>
		/// This and the following one-line builders each wrap one constructor call with the same
		/// four arguments in the same order: data, output data, position and connection id.
		/// </summary>
		private COMETH_Generateur Create_PanneauRadiantGaz(COMETH_Data_Generateur_PanneauRadiantGaz iCOMETH_Generateur_PanneauRadiantGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_PanneauRadiantGaz(iCOMETH_Generateur_PanneauRadiantGaz, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_TubeRadiantGaz(COMETH_Data_Generateur_TubeRadiantGaz iCOMETH_Generateur_TubeRadiantGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_TubeRadiantGaz(iCOMETH_Generateur_TubeRadiantGaz, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_GenerateurAirChaud(COMETH_Data_Generateur_AirChaud iCOMETH_Generateur_AirChaud, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_AirChaud(iCOMETH_Generateur_AirChaud, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_AccumulateurGaz(COMETH_Data_Generateur_AccumulateurGaz Generateur_AccumulateurGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_AccumulateurGaz(Generateur_AccumulateurGaz, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_ChauffeEauGaz(COMETH_Data_Generateur_ChauffeEauGaz iCOMETH_Generateur_ChauffeEauGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_ChauffeEauGaz(iCOMETH_Generateur_ChauffeEauGaz, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_Radiateur_Gaz(COMETH_Data_Generateur_RadiateurGaz iCOMETH_Generateur_RadiateurGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_RadiateurGaz(iCOMETH_Generateur_RadiateurGaz, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		private COMETH_Generateur Create_Chaudiere_Gaz(COMETH_Data_Generateur_ChaudiereGaz aCOMETH_Generateur_ChaudiereGaz, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int Id_raccord_gnr)
		{
			return new COMETH_Generateur_ChaudiereGaz(aCOMETH_Generateur_ChaudiereGaz, aData_Sortie_Generateur, a_Pos_Gen, Id_raccord_gnr);
		}

		private COMETH_Generateur Create_Chaudiere_Fioul(COMETH_Data_Generateur_ChaudiereFioul aCOMETH_Generateur_ChaudiereFioul, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int Id_raccord_gnr)
		{
			return new COMETH_Generateur_ChaudiereFioul(aCOMETH_Generateur_ChaudiereFioul, aData_Sortie_Generateur, a_Pos_Gen, Id_raccord_gnr);
		}

		private COMETH_Generateur Create_Chaudiere_Bois(COMETH_Data_Generateur_ChaudiereBois aCOMETH_Generateur_ChaudiereBois, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int Id_raccord_gnr)
		{
			return new COMETH_Generateur_ChaudiereBois(aCOMETH_Generateur_ChaudiereBois, aData_Sortie_Generateur, a_Pos_Gen, Id_raccord_gnr);
		}

		/// <summary>
		/// The a_Pos_Gen parameter is accepted so that the signature matches the other builders.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Poele_Insert(COMETH_Data_Generateur_Poele_Insert aCOMETH_Generateur_Poele_Insert, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			// The COMETH_Poele_Insert constructor takes only data, output data and connection id,
			// so no position reaches the engine.
			return new COMETH_Poele_Insert(aCOMETH_Generateur_Poele_Insert, aData_Sortie_Generateur, aId_raccord_gnr);
		}

		/// <summary>
		/// Has no position parameter, and Create_Generateur calls it without one. The same data
		/// class produces either a cooling-network or a heating-network engine.
		/// </summary>
		private COMETH_Generateur Create_Reseau_Chaleur(COMETH_Data_Generateur_Reseau_Chaleur aCOMETH_Generateur_Reseau_Chaleur, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aId_raccord_gnr)
		{
			// Only the Refroidissement operating mode selects the cold network; every other value
			// of Id_Fou_Gen, whatever it is, produces the hot-network engine on the next line.
			if (aCOMETH_Generateur_Reseau_Chaleur.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement)
			{
				return new COMETH_Reseau_Froid(aCOMETH_Generateur_Reseau_Chaleur, aData_Sortie_Generateur, aId_raccord_gnr);
			}
			return new COMETH_Reseau_Chaud(aCOMETH_Generateur_Reseau_Chaleur, aData_Sortie_Generateur, aId_raccord_gnr);
		}

		/// <summary>
		/// Builds the electric generator engine, then copies the production-storage parent id onto
		/// it.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Electrique(COMETH_Data_Generateur_Electrique aCOMETH_Generateur_Electrique, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			COMETH_Generateur_Electrique cOMETH_Generateur_Electrique = new COMETH_Generateur_Electrique(aCOMETH_Generateur_Electrique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			// Set after construction, so the constructor alone does not carry this link. Removing
			// this line would leave the engine without the parent id from its data.
			cOMETH_Generateur_Electrique.Id_Parent_Production_Stockage = aCOMETH_Generateur_Electrique.Id_Parent_Production_Stockage;
			return cOMETH_Generateur_Electrique;
		}

		/// <summary>
		/// Same pattern as the electric builder: construct the engine, then copy
		/// Id_Parent_Production_Stockage from the generic matrix data.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Matrice(COMETH_Data_Generateur_Generique_Matrice aCOMETH_Generateur_Matrice, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			COMETH_Generateur_Matrice cOMETH_Generateur_Matrice = new COMETH_Generateur_Matrice(aCOMETH_Generateur_Matrice, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			// Copies the parent link from the data so the engine carries the same
			// production-storage parent.
			cOMETH_Generateur_Matrice.Id_Parent_Production_Stockage = aCOMETH_Generateur_Matrice.Id_Parent_Production_Stockage;
			return cOMETH_Generateur_Matrice;
		}

		/// <summary>
		/// Takes the storage-tank output type COMETH_Data_Sortie_Assemblage_Ballon_Autre instead of
		/// the generator output type used by the other builders.
		/// </summary>
		private COMETH_Generateur Create_Assemblage_Ballon_BaseSeule(COMETH_Data_Assemblage_Ballon_BaseSeule aCOMETH_Assemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_Autre aData_Sortie_Assemblage_Ballon_Autre, int a_Pos_Gen, int aId_raccord_gnr)
		{
			COMETH_Generateur cOMETH_Assemblage_Ballon_BaseSeule = new COMETH_Assemblage_Ballon_BaseSeule(aCOMETH_Assemblage_Ballon, aData_Sortie_Assemblage_Ballon_Autre, a_Pos_Gen, aId_raccord_gnr);
			// Assigns the input data to the Data property through the COMETH_Generateur reference
			// after the constructor has run. This keeps Data pointing at the base-only tank data.
			cOMETH_Assemblage_Ballon_BaseSeule.Data = aCOMETH_Assemblage_Ballon;
			return cOMETH_Assemblage_Ballon_BaseSeule;
		}

		/// <summary>
		/// Like the base-only tank builder, but it returns the new engine without setting Data
		/// afterwards.
		/// </summary>
		private COMETH_Generateur Create_Assemblage_Ballon_Base_et_Appoint(COMETH_Data_Assemblage_Ballon_Base_et_Appoint aCOMETH_Assemblage_Ballon, COMETH_Data_Sortie_Assemblage_Ballon_Autre aData_Sortie_Assemblage_Ballon_Autre, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Assemblage_Ballon_Base_et_Appoint(aCOMETH_Assemblage_Ballon, aData_Sortie_Assemblage_Ballon_Autre, a_Pos_Gen, aId_raccord_gnr);
		}

		/// <summary>
		/// Resolves single-service thermodynamic data by subtype: electric heating, cooling and
		/// domestic hot water first, then absorption gas, then gas engine. An unmatched subtype
		/// returns null. Only the electric heating branch copies Id_Parent_Production_Stockage onto
		/// the engine.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Thermodynamique(COMETH_Data_Generateur_Thermodynamique_MonoPoste aCOMETH_Generateur_Thermodynamique, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			if (aCOMETH_Generateur_Thermodynamique is COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage.COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage)
			{
				// The data and engine classes are fully qualified because several imported
				// namespaces contain classes with the same short names.
				COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_Elec_Chauffage cOMETH_Generateur_Thermodynamique_Elec_Chauffage = new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_Elec_Chauffage((COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage.COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
				// Copied after construction, as in the electric and matrix builders; the other
				// single-service branches leave this id as the constructor sets it.
				cOMETH_Generateur_Thermodynamique_Elec_Chauffage.Id_Parent_Production_Stockage = aCOMETH_Generateur_Thermodynamique.Id_Parent_Production_Stockage;
				return cOMETH_Generateur_Thermodynamique_Elec_Chauffage;
			}
			if (aCOMETH_Generateur_Thermodynamique is COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement.COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Refroidissement.COMETH_Generateur_Thermodynamique_Elec_Refroidissement((COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement.COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Electric hot-water data maps to an engine in the Modeles_RT.ECS namespace, while the
			// absorption-gas hot-water engine below lives in Modeles_RT.Ecs. The two namespaces
			// differ only in letter case.
			if (aCOMETH_Generateur_Thermodynamique is COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs.COMETH_Data_Generateur_Thermodynamique_Elec_ECS)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.ECS.COMETH_Generateur_Thermodynamique_Elec_ECS((COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Ecs.COMETH_Data_Generateur_Thermodynamique_Elec_ECS)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Absorption-gas heating, cooling and hot-water data each map to their own engine
			// class.
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_AbsoGaz_Chauffage((COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Chauffage)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Froid.COMETH_Generateur_Thermodynamique_AbsoGaz_Froid((COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Froid)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Produces the absorption-gas hot-water engine from the Modeles_RT.Ecs namespace.
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Ecs.COMETH_Generateur_Thermodynamique_AbsoGaz_Ecs((COMETH_Data_Generateur_Thermodynamique_AbsoGaz_Ecs)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Chauffage((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Chauffage)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Refroidissement)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// The gas-engine-with-hot-water heating and cooling branches come before the generic
			// single-service gas-engine-with-hot-water branch. Their order decides which engine a
			// data object gets if it matches more than one test.
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Chauffage.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Chauffage)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Refroidissement)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Refroidissement.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Refroidissement((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Refroidissement)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Single-service gas-engine-with-hot-water data is modelled by the indirect hot-water
			// production engine.
			if (aCOMETH_Generateur_Thermodynamique is COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste)
			{
				return new COMETH.Moteur.Gen.Generateur.Thermodynamique.Moteur_Gaz.Modeles_RT.Production_Indirecte_ECS.COMETH_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_Production_Indirecte_ECS((COMETH_Data_Generateur_Thermodynamique_Moteur_Gaz_Avec_ECS_MonoPoste)(object)aCOMETH_Generateur_Thermodynamique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Reached for single-service data that matches none of the ten subtypes above.
			return null;
		}

		/// <summary>
		/// Creates the solar-loop engine and sets its working temperature m_theta from the loop
		/// data's own m_theta_max.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Boucle_solaire(COMETH_Data_Boucle_Solaire ICOMETH_BoucleSolaire, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			// The object initializer runs after the constructor, so the m_theta value assigned
			// here replaces whatever value the constructor set.
			return new COMETH_Boucle_Solaire(ICOMETH_BoucleSolaire, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr)
			{
				m_theta = ICOMETH_BoucleSolaire.m_theta_max
			};
		}

		/// <summary>
		/// Plain constructor wrapper for fuel-cell data, taking the same four arguments as the
		/// other builders.
		/// </summary>
		private COMETH_Generateur Create_Generateur_Pile_Combustible(COMETH_Data_Generateur_Pile_Combustible aCOMETH_Generateur_Pile_Combustible, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			return new COMETH_Generateur_Pile_Combustible(aCOMETH_Generateur_Pile_Combustible, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
		}

		/// <summary>
		/// Création du moteur de générateur correspondant à la donnée d'entrée <paramref name="aCOMETH_Generateur"/>
		/// </summary>
		public IMoteur_Generateur Create_Generateur(ICOMETH_Data_Generateur aCOMETH_Generateur, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
		{
			// The three extension interfaces are tested first, so a data object that implements
			// one of them is handed to ExtensionsManager even if it also derives from a built-in
			// data class. These routes receive only the data and the output object; position and
			// connection id are not passed on.
			if (aCOMETH_Generateur is IData_Generateur_Instantane_Extension)
			{
				// Instantaneous-generator extensions are registered through
				// AjouteGenerateurInstantaneAuMoteur, and its result is returned directly.
				return this.ExtensionsManager.AjouteGenerateurInstantaneAuMoteur((IData_Generateur_Instantane_Extension)aCOMETH_Generateur, aData_Sortie_Generateur);
			}
			// Base tank sources and backup tank sources come from different extension namespaces.
			// Both go to AjouteSourceBallonAuMoteur, each cast to its own interface.
			if (aCOMETH_Generateur is RE2020.Extensions.Production_Stockage.IData_Source_Ballon_Base_Extension)
			{
				return this.ExtensionsManager.AjouteSourceBallonAuMoteur((RE2020.Extensions.Production_Stockage.IData_Source_Ballon_Base_Extension)aCOMETH_Generateur, aData_Sortie_Generateur);
			}
			// The backup-source interface comes from the PlugOut namespace, unlike the base-source
			// interface checked just above.
			if (aCOMETH_Generateur is RE2020.Extensions.PlugOut.IData_Source_Ballon_Appoint_Extension)
			{
				return this.ExtensionsManager.AjouteSourceBallonAuMoteur((RE2020.Extensions.PlugOut.IData_Source_Ballon_Appoint_Extension)aCOMETH_Generateur, aData_Sortie_Generateur);
			}
			// Micro-cogeneration is tested before the combustion family, so if its data class were
			// also a combustion data class it would still get its own engine.
			if (aCOMETH_Generateur is COMETH_Data_MicroCogenerationChp)
			{
				return Create_Generateur_MicroCogenerationChp((COMETH_Data_MicroCogenerationChp)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Combustion data that matches none of its nine subtypes throws inside the builder and
			// never reaches the tests below.
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Combustion)
			{
				return Create_Generateur_Combustion((COMETH_Data_Generateur_Combustion)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Reversible, double-service and triple-service data are tested before the
			// single-service family; each of those builders can return null.
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Thermodynamique_Reversible)
			{
				return Create_Generateur_Thermodynamique_Reversible((COMETH_Data_Generateur_Thermodynamique_Reversible)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Thermodynamique_DoubleService)
			{
				return Create_Generateur_Thermodynamique_DoubleService((COMETH_Data_Generateur_Thermodynamique_DoubleService)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Thermodynamique_TripleService)
			{
				return Create_Generateur_Thermodynamique_TripleService((COMETH_Data_Generateur_Thermodynamique_TripleService)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Generic matrix data is tested before single-service thermodynamic data, so its place
			// in this chain decides which builder it reaches.
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Generique_Matrice)
			{
				return Create_Generateur_Matrice((COMETH_Data_Generateur_Generique_Matrice)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Single-service thermodynamic data, resolved to one of ten engines or to null.
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Thermodynamique_MonoPoste)
			{
				return Create_Generateur_Thermodynamique((COMETH_Data_Generateur_Thermodynamique_MonoPoste)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Poele_Insert)
			{
				return Create_Generateur_Poele_Insert((COMETH_Data_Generateur_Poele_Insert)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// The call omits a_Pos_Gen because the network builder has no position parameter.
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Reseau_Chaleur)
			{
				return Create_Reseau_Chaleur((COMETH_Data_Generateur_Reseau_Chaleur)aCOMETH_Generateur, aData_Sortie_Generateur, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Electrique)
			{
				return Create_Generateur_Electrique((COMETH_Data_Generateur_Electrique)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Solar loops are built here and take their temperature from the loop data.
			if (aCOMETH_Generateur is COMETH_Data_Boucle_Solaire)
			{
				return Create_Generateur_Boucle_solaire((COMETH_Data_Boucle_Solaire)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			if (aCOMETH_Generateur is COMETH_Data_Generateur_Pile_Combustible)
			{
				return Create_Generateur_Pile_Combustible((COMETH_Data_Generateur_Pile_Combustible)aCOMETH_Generateur, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
			}
			// Reached for any type not handled above. A null argument fails every `is` test and
			// then throws NullReferenceException from GetType() instead of the
			// NotSupportedException.
			throw new NotSupportedException("Les générateurs du type " + aCOMETH_Generateur.GetType().ToString() + " ne sont pas supportés.");
		}
	}
}
