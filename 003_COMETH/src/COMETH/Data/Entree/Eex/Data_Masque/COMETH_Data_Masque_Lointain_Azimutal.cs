/*
 * Holds a far mask described by matching arrays of azimuths Az and heights Gamma, an orientation
 * Id and an optional vegetation period, and compares masks by value for duplicate detection.
 */
namespace COMETH.Data.Entree.Eex.Data_Masque
{
    using COMETH.Moteur.Eex.Masque;
    using RE2020.Extensions.PlugOut;

    /// <summary>
    /// COMETH_Data_Masque_Lointain_Azimutal
    /// </summary>
    public class COMETH_Data_Masque_Lointain_Azimutal : COMETH_Data_Input_Base, ICOMETH_Masque_Lointain_Azimutal
    {

        #region Properties

        /// <summary>
        /// Orientation
        /// </summary>
        public int Id_Ori { get; set; }

        ///<summary>
        ///  Si le masque de végétation est renseigné ou pas
        /// </summary>
        public bool Vegetation { get; set; }

        /// <summary>
        /// These bounds are compared in Equals_Instance even when Vegetation is false.
        /// </summary>
        public int Debut_Vegetation { get; set; }

        public int Fin_Vegetation { get; set; }

        /// <summary>
        /// Azimuts en degrés
        ///</summary>
        public double[] Az { get; set; }

        /// <summary>
        /// Hauteurs
        ///</summary>
        public double[] Gamma { get; set; }

        #endregion

        #region Constructors
        public COMETH_Data_Masque_Lointain_Azimutal() : base()
        {
            this.m_Name = "masque";
        }
        #endregion
        /// <summary>
        /// Requires Az and Gamma to be non-null on both objects, since their Length is read
        /// unchecked; Index is not compared.
        /// </summary>
        public bool Equals_Instance(ICOMETH_Data_Masque aCOMETH_Masque)
        {
            if (aCOMETH_Masque is COMETH_Data_Masque_Lointain_Azimutal)
            {
                COMETH_Data_Masque_Lointain_Azimutal lMasque = (COMETH_Data_Masque_Lointain_Azimutal)aCOMETH_Masque;

                if (this.Id_Ori != lMasque.Id_Ori)
                    return false;
                // Lengths are checked first so the loops can index lMasque's arrays with this
                // object's lengths without going out of range. Example: Az {0, 90} against {0, 90,
                // 180} stops here; against {0, 95} it fails at i = 1.
                if (this.Az.Length != lMasque.Az.Length || this.Gamma.Length != lMasque.Gamma.Length)
                    return false;
                for (int i = 0; i < this.Az.Length; ++i)
                {
                    if (this.Az[i] != lMasque.Az[i])
                        return false;
                }
                for (int i = 0; i < this.Gamma.Length; ++i)
                {
                    if (this.Gamma[i] != lMasque.Gamma[i])
                        return false;
                }
                if (this.Vegetation != lMasque.Vegetation)
                    return false;
                if (this.Debut_Vegetation != lMasque.Debut_Vegetation)
                    return false;
                if (this.Fin_Vegetation != lMasque.Fin_Vegetation)
                    return false;

                return true;
            }
            else return false;

        }
    }
}
