/*
 * A List<T> subclass with an empty constructor and one that copies another collection's items.
 */
using System.Collections.Generic;

namespace COMETH.Moteur
{
	public class COMETH_Collection_Base<T> : List<T>
	{
		public COMETH_Collection_Base()
		{
		}

		public COMETH_Collection_Base(COMETH_Collection_Base<T> aArg) : base(aArg)
		{
		}
	}
}
