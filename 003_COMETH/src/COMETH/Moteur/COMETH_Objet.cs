/*
 * Base class for engine objects. It records the creating thread's managed ID when constructed, and
 * its context properties use that ID to fetch per-thread cadencer, climate, near-environment and
 * extensions-manager instances from static pools. Each thread's objects therefore resolve to their
 * own project context. Index and m_Index both read and write the same field, ba.
 */
using COMETH.ExtensionsManager;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Batiment;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Cadenceur;
using COMETH.Moteur.Eex.Meteo;
using COMETH.Moteur.Eex.Meteo.Climat;
using COMETH.Moteur.Projet;
using System;
using System.Threading;

namespace COMETH.Moteur
{
	public class COMETH_Objet
	{
		protected int ba;
		private int managedThreadId = 0;

		protected COMETH_Objet()
		{
			// Captured once. The pool lookups below always use this ID rather than the calling
			// thread's, so an object used from another thread still resolves its creator's
			// context.
			managedThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		internal COMETH_Groupe ParentGroupe { get; set; }

		internal COMETH_Zone ParentZone { get; set; }

		internal COMETH_Batiment ParentBatiment { get; set; }

		public COMETH_Projet ParentProjet { get; set; }

		internal COMETH_CadenceurDuProjetCourant Cadenceur => COMETH_PoolDeCadenceur.get_Cadenceur(managedThreadId);

		internal COMETH_ClimatDuProjetCourant Climat => COMETH_PoolDeClimat.get_Climat(managedThreadId);

		internal COMETH_Environnement_ProcheDuProjetCourant EnvironnementProcheDuProjet => COMETH_Environnement_Proche.get_Environnement_Proche(managedThreadId);

		internal COMETH.ExtensionsManager.ExtensionsManager ExtensionsManager => COMETH_Pool_ExtensionsManager.get_ExtensionsManager(
			managedThreadId);

		public int Index { get => ba; set => ba = value; }

		protected int m_Index { get => ba; set => ba = value; }

		public string Name { get; set; }

	}
}
