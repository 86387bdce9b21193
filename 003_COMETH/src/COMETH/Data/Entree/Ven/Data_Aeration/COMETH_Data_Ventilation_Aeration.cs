using System;

namespace COMETH.Data.Entree.Ven.Data_Aeration
{
    // Classe de données d'entree aeration
    public class COMETH_Data_Aeration : COMETH_Data_Input_Base, Moteur.Ven.Aeration.ICOMETH_Aeration
    {

        #region Constructeur

        /// <summary>
        /// Espace_Tampon_Id keeps its default of 0 until set, so an unset index cannot be told
        /// apart from index 0.
        /// </summary>
        public COMETH_Data_Aeration()
            : base()
        {
            m_Name = "aeration";
        }
        #endregion Constructeur

        #region Propriétés
        /// <summary> Index Espace Tampon </summary>
        public int Espace_Tampon_Id { get; set; }

        #endregion Propriétés
    }


    /// <summary> collection pour stocker les Aerations </summary>
    /// <remarks> Liste des Aerations  </remarks>
    public class COMETH_Data_Aeration_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Aeration>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Aeration_Collection()
            : base()
        {
        }

        #endregion
    }
}
