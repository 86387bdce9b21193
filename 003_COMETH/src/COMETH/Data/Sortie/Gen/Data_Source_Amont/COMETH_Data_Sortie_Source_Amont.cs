/*
 * Holds two hourly outputs of a generator's upstream source, its temperature in °C and its
 * upstream auxiliary electricity in Wh, each allocated at construction with one slot per simulated
 * hour from Cadenceur.
 */
namespace COMETH.Data.Sortie.Gen.Data_Source_Amont
{
    public class COMETH_Data_Sortie_Source_Amont : COMETH_Data_Objet_Base
    {
        private double[] m_O_Theta_Amont; 
        private double[] m_O_Waux_Am;    
        #region Contructeur
        public COMETH_Data_Sortie_Source_Amont() : base()
        {
            // The properties are get-only, so callers fill these arrays in place by hour index,
            // and the length read here must already be the run length.
            int lNbH = Cadenceur.Duree_Simul.Valeur;
            m_O_Theta_Amont = new double[lNbH];
            m_O_Waux_Am = new double[lNbH];
        }
        #endregion
        #region Outputs
            /// <summary>
            /// Température au niveau de la source amont
            /// </summary>
            [GARTARA_Data.GARTARA_Data_Property(Title = "Température amont du générateur gnr", Unit = "°C")]
            public double[] O_Theta_Amont
            {
                get { return m_O_Theta_Amont; }
            }
            /// <summary>
            /// consommation électrique des auxiliaires amonts du generateur gnr
            /// </summary>
            [GARTARA_Data.GARTARA_Data_Property(Title = "Consommations électrique des auxiliaires amonts du generateur gnr", Unit = "Wh")]
            public double[] O_Waux_Am
            {
                get { return m_O_Waux_Am; }
            }
        #endregion
    }
}
