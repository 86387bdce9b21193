
/*
 * Holds one hourly output series, the local fan power in watts, allocated at construction with one
 * slot per simulated hour read from Cadenceur.
 */
namespace COMETH.Data.Sortie.Emi.Data_Ventilateur_Local
{
    public class COMETH_Data_Sortie_Ventilateur_Local : COMETH_Data_Objet_Base
    {
        #region << Variables internes >>
        private double[] m_O_Phi_Vent_loc;
        #endregion
        #region Constructeur
        public COMETH_Data_Sortie_Ventilateur_Local()
            : base()
        {
            // The length is read once here, so Cadenceur.Duree_Simul must already hold the run
            // length; each slot starts at zero and the get-only property lets callers fill it by
            // index without replacing the array.
            int lNbH = Cadenceur.Duree_Simul.Valeur;
            m_O_Phi_Vent_loc = new double[lNbH];
        }
        #endregion
        #region << Ouput Ventilateur Local>>
        /// <summary>
        /// Phi_Vent_loc : Puissance du ventilateur locale 
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance du ventilateur local", Unit = "W")]
        public double[] O_Phi_Vent_loc
        {
            get { return m_O_Phi_Vent_loc; }
        }
        #endregion
    }
}
