using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Data.Entree.Bat.Data_Espace_Tampon
{
	/// <summary>
	/// b_et_ns keeps the double default of 0 until it is assigned.
	/// </summary>
	public class COMETH_Data_Espace_Tampon_Non_Solarise : COMETH_Data_Input_Base, ICOMETH_Data_Espace_Tampon
	{
        /// <summary>
        /// Facteur d'ajustement pour le calcul des déperditions thermiques de la zone
        /// </summary>
        public double b_et_ns { get; set; }
    }
}
