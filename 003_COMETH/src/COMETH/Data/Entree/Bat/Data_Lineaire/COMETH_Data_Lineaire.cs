using System;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Lineaire;

namespace COMETH.Data.Entree.Bat.Data_Lineaire
{
    /// <summary>
    /// Classe des données des lineaires
    /// </summary>
    [Serializable()]
    public class COMETH_Data_Lineaire : COMETH_Data_Input_Base, ICOMETH_Lineaire, IObjetBase
    {
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Lineaire
        /// </summary>
        public COMETH_Data_Lineaire()
        {
            // Sets the inherited name to a fixed label, so every linear shares it and the name
            // cannot tell two instances apart. Nothing else is initialised. Id_Mas stays null, the
            // numbers stay 0 and the booleans stay false until the caller assigns them, so code
            // reading the mask ids must allow for a null array. T_Simul_Deb_V and T_Simul_Fin_V
            // are not checked against each other.
            m_Name = "lineaire";
        }
        #endregion
       
        #region Set
      
        /// <summary>
        /// Id d'ombre de l'orientation du lineaire
        /// </summary>
        public int Id_Ori { get; set; }

        /// <summary>
        /// Distance entre le mur et la limite du brise soleil, en mètre
        /// </summary>
        public double bl { get; set; }

        /// <summary>
        /// Longueur du lineaire, en mètre
        /// </summary>
        public double Ll { get; set; }

        /// <summary>
        /// Transmission linéique intrinsèque du lineaire
        /// </summary>
        public double Psil { get; set; }

        /// <summary>
        /// Surface verticale, en m2, des parois non végétalisables en façade
        /// pour une année
        /// </summary>
        public double Sfl_NonVegetalise_annee { get; set; }

        /// <summary>
        /// Surface verticale, en m2, des parois non végétalisables en façade
        /// pour un été
        /// </summary>
        public double Sfl_NonVegetalise_ete { get; set; }

        /// <summary>
        /// Identifiant des masques
        /// </summary>
        public int[] Id_Mas { get; set; }

        /// <summary>
        /// Surface verticale, en m2, des parois végétalisables en façade
        /// pour une année
        /// </summary>
        public double Sfl_Vegetalise_annee { get; set; }

        /// <summary>
        /// Surface verticale, en m2, des parois végétalisables en façade
        /// pour un été
        /// </summary>
        public double Sfl_Vegetalise_ete { get; set; }

        /// <summary>
        /// Vrai si lineaire végétalisable
        /// </summary>
        public bool Is_Vegetalise { get; set; }

        /// <summary>
        /// Date de début de végétalisation, en jour
        /// </summary>
        public int T_Simul_Deb_V { get; set; }

        /// <summary>
        /// Date de fin de végétalisation, en jour
        /// </summary>
        public int T_Simul_Fin_V { get; set; }

        /// <summary>
        /// Vrai si détail du calcul de TBAT_IC, sinon faux
        /// </summary>
        public bool Is_Detail_Calcul { get; set; }

        /// <summary>
        /// Id de l'étanchéité
        /// </summary>
        public int Id_Et { get; set; }
        #endregion
    }
}
