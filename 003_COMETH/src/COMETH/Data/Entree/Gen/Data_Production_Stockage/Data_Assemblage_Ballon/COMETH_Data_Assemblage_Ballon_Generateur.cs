/*
 * Base for generators bound to a tank assembly. It keeps one COMETH_Data_Assemblage_Ballon
 * reference, which stays null until the setter assigns it.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;

namespace COMETH.Data.Entree.Gen.Data_Production_Stockage.Data_Assemblage_Ballon
{
    public class COMETH_Data_Assemblage_Ballon_Generateur : COMETH_Data_Generateur
	{
		/// <summary>
		/// Protected so that each derived variant can expose it as its own read-only
		/// IAssemblage_Ballon without going through the setter.
		/// </summary>
		protected COMETH_Data_Assemblage_Ballon m_Assemblage_Ballon;

		public COMETH_Data_Assemblage_Ballon Assemblage_Ballon
		{
			get => m_Assemblage_Ballon;
			set => m_Assemblage_Ballon = value;
		}
	}
}
