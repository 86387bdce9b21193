using System;

namespace COMETH.Data.Entree.Ven.Data_Bouche_Conduit
{
    // Classe de données d'entree Bouche Conduits Collectifs
    public class COMETH_Data_Bouche_Conduit : COMETH_Data_Input_Base, Moteur.Ven.Bouche_Conduit.ICOMETH_Base_Bouche_Conduit
    {
        #region Propriétés

        /// <summary> Ratio Taux de Fuite vmc/Qvreo </summary>
        public double Ratfuitevc { get; set; }

        /// <summary> Index du Systeme de Ventilation Mécanique  </summary>
        public int Index_Systeme_Mecanique { get; set; }

        /// <summary> Index de l'emplacement de l'aeration </summary>
        public int Index_Aeration { get; set; }

        /// <summary> Présence De Dissipateur </summary>
        public bool Have_Emetteur { get; set; }

        /// <summary> Is_CTA_Connected </summary>
        public bool Is_CTA_Connected { get; set; }

        /// <summary>  IsRelieClim </summary>
        public bool IsRelieClim { get; set; }


        /// <summary> Débit Constant </summary>
        public Double Dugd { get; set; }

        #endregion Propriétés

    }


    /// <summary> collection pour stocker les Bouche Conduits Collectifs </summary>
    /// <remarks> Liste des Bouche Conduits Collectifs  </remarks>
    public class COMETH_Data_Bouche_Conduit_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Bouche_Conduit>
    {
    }

}
