/*
 * Typed collection of group input records; it adds nothing to the generic base collection.
 */
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Groupe
{
	public class COMETH_Data_Groupe_Collection : COMETH_Data_Base_Collection<COMETH_Data_Groupe>
	{
		public COMETH_Data_Groupe_Collection() : base()
		{

		}
	}
}
