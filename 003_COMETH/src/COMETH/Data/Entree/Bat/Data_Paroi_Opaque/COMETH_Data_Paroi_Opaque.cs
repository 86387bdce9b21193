using System;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Paroi_Opaque
{
    /// <summary>
    /// Classe des données des parois opaques
    /// </summary>
    [Serializable()]
    public class COMETH_Data_Paroi_Opaque : COMETH_Data_Input_Base, ICOMETH_Data_Paroi_Opaque
    {
        #region Construction / Destruction

        /// <summary>
        /// Constructeur COMETH_Data_Paroi_Opaque
        /// </summary>
        public COMETH_Data_Paroi_Opaque()
        {
            // Fixed label shared by every opaque wall, so it does not identify an instance. Id_Mas
            // stays null and Type_Paroi_Inclk holds its enum zero value until assigned.
            m_Name = "Paroi_Opaque";
        }
        #endregion
       
        #region Set
      
        /// <summary>
        /// Inclinaison de la paroi, en degrés
        /// </summary>
        public double Alpha { get; set; }

        /// <summary>
        /// Orientation de la paroi, en degrés
        /// </summary>
        public double Beta { get; set; }

        /// <summary>
        /// Id d'ombre de l'orientation
        /// </summary>
        public int Id_Ori { get; set; }

        /// <summary>
        /// Transmission surfacique intrinsèque de la paroi kpj
        /// </summary>
        public double Ak { get; set; }

        /// <summary>
        /// Surface nette de la paroi, en m2, pour une année
        /// </summary>
        public double Sfk_annee { get; set; }

        /// <summary>
        /// Surface nette de la paroi, en m2, pour l'été
        /// </summary>
        public double Sfk_ete { get; set; }

        /// <summary>
        /// Identifiant de masque
        /// </summary>
        public int[] Id_Mas { get; set; }

        /// <summary>
        /// Surface végétalisable pendant une année, en m2
        /// </summary>
        public double Sf_Vk_annee { get; set; }

        /// <summary>
        /// Surface végétalisable pendant l'été, en m2
        /// </summary>
        public double Sf_Vk_ete { get; set; }

        /// <summary>
        /// Vrai si paroi végétalisable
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
        /// Type de l'inclinaison de la paroi
        /// </summary>
        public E_Type_Paroi_Inclk Type_Paroi_Inclk { get; set; }

        /// <summary>
        /// No unit or range is enforced. Like the other doubles it reads 0.0 until set, and the
        /// class does not distinguish that from a real zero.
        /// </summary>
        public double Uk_Beta { get; set; }

        /// <summary>
        /// Identifiant de l'étanchéité
        /// </summary>
        public int Id_Et { get; set; }
        #endregion
    }
}
