/*
 * Builds predicates that match engine objects whose Index equals a given value, for use with List
 * searches.
 */
using System;

namespace COMETH.Moteur
{
	#region FONCTORS PROPRES à COMETH 

	public class COMETH_Search<K> where K : COMETH_Objet
	{

		public static Predicate<K> AtIndex(int aIndex) => delegate (K aObjet) { return (aObjet.Index == aIndex); };

	}
	#endregion
}
