/*
 * Runs the primary (intergroup) cooling distribution networks in the collection and pushes each
 * network's hourly losses and auxiliary consumption out to the groups it serves. Init comes first:
 * it computes surface split ratios through each network's secondary collection. When the last
 * secondary is an unregulated network, Init also initialises that collection and lifts its minimum
 * cooling temperature to the primary. Run then takes each network in collection order: it runs the
 * secondaries, then the network, then splits the results per group. The split results go to the
 * delegate lists held in the three broadcast dictionaries, keyed by network Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Enums;
using COMETH.Moteur.Projet;
using COMETH.Moteur.Bat.Batiment;
using System.ComponentModel.Composition;
using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe
{
    class COMETH_Distribution_Intergroupe_Froid_Collection : COMETH_Collection_Base<COMETH_Distribution_Intergroupe_Froid>
	{
		/// <summary>
		/// Subscriber lists keyed by network Index; Send_Donnnes_Aux_Groupes indexes all three
		/// dictionaries directly, so every network needs an entry in each or the lookup throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<Int32, List<Broadcast_Pertes>> m_Broadcast_Pertes_vc_Prim_Collection = new Dictionary<int, List<Broadcast_Pertes>>();
		private Dictionary<Int32, List<Broadcast_Pertes>> m_Broadcast_Pertes_vc_Circ_Prim_Collection = new Dictionary<int, List<Broadcast_Pertes>>();
		private Dictionary<Int32, List<Broadcast_Conso>> m_Broadcast_Conso_Prim_Collection = new Dictionary<int, List<Broadcast_Conso>>();


		public COMETH_Distribution_Intergroupe_Froid_Collection() : base()
		{
			
		}
		
		/// <summary>
		/// Lowest Theta_moy over all networks, seeded from the first one, so the collection must
		/// hold at least one network before this is read.
		/// </summary>
		public double Min_Theta_moy
        {
			get
			{
				double result = this[0].Theta_moy;
				foreach (COMETH_Distribution_Intergroupe_Froid lDist in this)
				{
					result = Math.Min(lDist.Theta_moy, result);
				}
				return result;
			}
		}

		/// <summary>
		/// Same minimum scan, applied to Theta_Min_Fr of each network's primary regulation; also
		/// needs a non-empty collection.
		/// </summary>
		public double Theta_Min_Fr
        {
			get
			{
				double result = this[0].Ges_Reg_Primaire_Froid.Theta_Min_Fr;
				foreach (COMETH_Distribution_Intergroupe_Froid lDist in this)
				{
					result = Math.Min(lDist.Ges_Reg_Primaire_Froid.Theta_Min_Fr, result);
				}
				return result;
			}
		}

		public Dictionary<Int32, List<Broadcast_Pertes>> Broadcast_Pertes_vc_Prim_Collection { get => m_Broadcast_Pertes_vc_Prim_Collection; set => m_Broadcast_Pertes_vc_Prim_Collection = value; }
		public Dictionary<Int32, List<Broadcast_Pertes>> Broadcast_Pertes_vc_Circ_Prim_Collection { get => m_Broadcast_Pertes_vc_Circ_Prim_Collection; set => m_Broadcast_Pertes_vc_Circ_Prim_Collection = value; }
		public Dictionary<Int32, List<Broadcast_Conso>> Broadcast_Conso_Prim_Collection { get => m_Broadcast_Conso_Prim_Collection; set => m_Broadcast_Conso_Prim_Collection = value; }

		/// <summary>
		/// Order per network matters: secondaries, then the network, then the broadcast, so groups
		/// receive values computed in this same hour.
		/// </summary>
		public void Run()
		{
			foreach (COMETH_Distribution_Intergroupe_Froid lDistCh in this)
			{
                lDistCh.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Run(lDistCh.Ges_Reg_Primaire_Froid);
                lDistCh.Run();
                Send_Donnnes_Aux_Groupes(lDistCh);
            }
		}
		
	
        /// <summary>
        /// Splits network totals by group: losses and circulator losses by Rat_Surf_Gr, consumption
        /// by Rat_Bes_Gr; a ratio of 0.25 with Phi_Pertes_Vc of 400 gives that group 100.
        /// </summary>
        public void Send_Donnnes_Aux_Groupes(COMETH_Distribution_Intergroupe_Froid lDistCh)
        {
            Dictionary<Int32, double> lPhi_Pertes_Vc_list = new Dictionary<int, double>(0);
            Dictionary<Int32, double> lPhi_Pertes_Vc_Circ_list = new Dictionary<int, double>(0);
            Dictionary<Int32, double> lCref_list = new Dictionary<int, double>(0);


            // Zeroing before accumulating lets += start from 0; a group index listed twice in
            // List_Gr is reset twice but then receives its share twice.
            foreach (int ind in lDistCh.List_Gr)
            {
                lPhi_Pertes_Vc_list[ind] = 0.0;
                lPhi_Pertes_Vc_Circ_list[ind] = 0.0;
            }
            foreach (int ind in lDistCh.List_Gr)
            {
                // Rat_Surf_Gr must contain every index in List_Gr, otherwise the dictionary read
                // throws.
                var lRat = lDistCh.Ges_Reg_Primaire_Froid.Rat_Surf_Gr[ind];
                lPhi_Pertes_Vc_list[ind] += lRat * lDistCh.Phi_Pertes_Vc;
                lPhi_Pertes_Vc_Circ_list[ind] += lRat * lDistCh.Phi_Aux_Vc;
            }

            foreach (int ind in lDistCh.List_Gr)
            {
                lCref_list[ind] = 0.0;
            }
            foreach (int ind in lDistCh.List_Gr)
            {
                var lRat = lDistCh.Ges_Reg_Primaire_Froid.Rat_Bes_Gr[ind];
                lCref_list[ind] += lRat * lDistCh.Waux;
            }

            // Every subscriber of a list receives the same dictionary instance.
            foreach (Broadcast_Pertes lDelegate in Broadcast_Pertes_vc_Prim_Collection[lDistCh.Index]) lDelegate(lPhi_Pertes_Vc_list);
            foreach (Broadcast_Pertes lDelegate in Broadcast_Pertes_vc_Circ_Prim_Collection[lDistCh.Index]) lDelegate(lPhi_Pertes_Vc_Circ_list);
            foreach (Broadcast_Conso lDelegate in Broadcast_Conso_Prim_Collection[lDistCh.Index]) lDelegate(lCref_list);
        }
        /// <summary>
        /// Prepares every network before Run, computing the split ratios that
        /// Send_Donnnes_Aux_Groupes later reads.
        /// </summary>
        public void Init(COMETH_Batiment batiment)
		{
			foreach (COMETH_Distribution_Intergroupe_Froid lDistFr in this)
			{
				lDistFr.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Calcul_Ratio_Repartition_Surfaciques(lDistFr.Ges_Reg_Primaire_Froid.Rat_Surf_Gr, lDistFr.Ges_Reg_Primaire_Froid.Rat_Surf_Dess_Gr, lDistFr.Ges_Reg_Primaire_Froid.Adess);
				// Only the last secondary's type is checked, so the secondary collection must be
				// non-empty.
				if (lDistFr.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection[lDistFr.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Count-1].Gestion_Regulation_Froid.Type_2nd == RT_Type_2nd.Reseau_Non_Regule)
                {
					lDistFr.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Init();
					// Copied after the secondary Init so the primary takes the value that Init
					// produced.
					lDistFr.Ges_Reg_Primaire_Froid.Theta_Min_Fr = lDistFr.Ges_Reg_Primaire_Froid.Dist_Second_Froid_Collection.Theta_Min_Fr;

				}
				lDistFr.Init();
			}
		}

	}
}
