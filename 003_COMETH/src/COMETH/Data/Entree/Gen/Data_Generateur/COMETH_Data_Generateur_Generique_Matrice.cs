/*
 * Generator record that extends the MonoPoste thermodynamic record, so it also carries the Amont
 * source, fluid, temperature list and Id_Groupe. It adds eight two-dimensional double tables and
 * three scalars, with no logic, and its empty constructor leaves every table null.
 */
#region Import

using System.Xml.Serialization ;
using RE2020.Extensions;

#endregion //Import

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Generique_Matrice : COMETH_Data_Generateur_Thermodynamique_MonoPoste
    {
        #region Properties

        #region Variables persistantes

        public double Id_com_pertes_caux { get; set; }

        /// <summary>
        /// Nothing here fixes the table sizes or makes the eight tables share a shape, so callers
        /// must check both dimensions before indexing.
        /// </summary>
        public double[,] ValMat_Pfou { get; set; }

        public double[,] ValMat_Pabs { get; set; }

        public double[,] ValMat_Rendement { get; set; }

        public double[,] ValMat_Pthrecamont { get; set; }

        public double[,] ValMat_Pthrecamb { get; set; }

        public double[,] ValMat_Paux { get; set; }

        public double[,] ValMat_Pelecfou { get; set; }

        public double[,] ValMat_Pthrecmot { get; set; }

        /// <summary>
        /// Stored apart from the inherited Id_type of the same enum type; setting one leaves the
        /// other unchanged.
        /// </summary>
        public E_Generateur Type_Generateur { get; set; }

        public int Pos_Gen { get; set; }

        #endregion //Variables persistantes

        #endregion //Properties

        #region Constructeurs

        public COMETH_Data_Generateur_Generique_Matrice()
        {
        }

        #endregion //Constructeurs
    }
}
