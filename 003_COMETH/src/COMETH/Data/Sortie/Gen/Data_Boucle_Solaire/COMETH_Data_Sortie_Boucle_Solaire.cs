/*
 * Stores two hourly solar-loop outputs, the power transferred to the exchanger and the pump power,
 * each in an array with one slot per simulated hour. The constructor sizes both arrays from
 * Cadenceur and subscribes a handler to Cadenceur.OnEndHour. At each hour end, the handler copies
 * p_sol and p_p from the associated extension into the slot at the current simulation time, but
 * only while IsAssociatedToBoucleSolaireExtension is true. The four ratio getters each return one
 * of their four arguments and match the D_RatioBS signature, so any of them can be assigned to
 * GetRatio.
 */
using System;
using RE2020.Extensions.Boucle_Solaire;

namespace COMETH.Data.Sortie.Gen.Data_Boucle_Solaire
{
    public class COMETH_Data_Sortie_Boucle_Solaire : COMETH_Data_Objet_Base, ICOMETH_Data_Sortie_Boucle_Solaire
    { 
        #region A ENLEVER 
        public delegate double D_RatioBS(double aRatCh, double aRatFr, double aRatECS, double aRatChECS);
        /// <summary>
        /// Holds one of the four GetRatio* methods, or any other method with the same signature; a
        /// null value throws if invoked.
        /// </summary>
        public D_RatioBS GetRatio;
        #endregion
        #region Variables internes

        private double[] m_O_p_sol;
        private double[] m_O_p_p;
        #endregion

        #region ICOMETH_Boucle_Solaire Implementation
        public IMoteur_Boucle_Solaire Boucle_Solaire_Extension_Associe { get; set; }
        public bool IsAssociatedToBoucleSolaireExtension { get; set; }
        internal int nb_assembl { get; set; }
        #endregion
        #region Contructeur
        public COMETH_Data_Sortie_Boucle_Solaire() : base()
        {
            int lNbH = Cadenceur.Duree_Simul.Valeur;
            m_O_p_sol = new double[lNbH];
            m_O_p_p = new double[lNbH];
            // Through this subscription the arrays fill themselves hour by hour, without any
            // direct call from the engine.
            Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie_Boucle_Solaire_Extension);
            nb_assembl = 1;
        }
        #endregion

        #region << Ouput Boucle solaire >>
        /// <summary>
        /// Puissance utile collectée par l'échangeur de chaleur (puissance utile issue du parcours dans le collecteur).
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance transférée à l'échangeur", Unit = "W")]
        public double[] O_P_sol
		{
			get { return m_O_p_sol; }
			// A replacement array must still cover every simulated hour, because the hourly
			// handler writes into whichever array the field holds at the current time index.
			set { m_O_p_sol = value; }
		}
        /// <summary>
        /// Puissance dissiptée par la pomp en fonc du débit 
        /// </summary>
        [GARTARA_Data.GARTARA_Data_Property(Title = "Puissance consommée par la pompe", Unit = "W")]
        public double[] O_p_p
		{
			get { return m_O_p_p; }
			set { m_O_p_p = value; }
		}
        #endregion

        public double GetRatioCh(double aRatCh, double aRatFr, double aRatECS, double aRatChECS) { return aRatCh; }
        public double GetRatioFr(double aRatCh, double aRatFr, double aRatECS, double aRatChECS) { return aRatFr; }
        public double GetRatioECS(double aRatCh, double aRatFr, double aRatECS, double aRatChECS) { return aRatECS; }
        public double GetRatioChECS(double aRatCh, double aRatFr, double aRatECS, double aRatChECS) { return aRatChECS; }

        #region << MoteurMetier >>
        /// <summary>
        /// Get Fonction assossiate to the services and update local vars
        /// </summary>
        private void Injecte_Data_Sortie_Boucle_Solaire_Extension(object sender, EventArgs e)
        {
            // When the flag is false nothing is written, and the slot keeps its zero from
            // allocation. When it is true, Boucle_Solaire_Extension_Associe must be non-null, or
            // reading it throws.
            if (IsAssociatedToBoucleSolaireExtension)
            {
                // T_Simul is used directly as the array index, so it must lie in [0, Duree_Simul);
                // with 8760 hours, valid indexes run from 0 to 8759.
                int lIndexDataArray = Cadenceur.T_Simul.Valeur;
                m_O_p_sol[lIndexDataArray] = Boucle_Solaire_Extension_Associe.p_sol;
                m_O_p_p[lIndexDataArray] = Boucle_Solaire_Extension_Associe.p_p;
            }
        }
        #endregion
    }
}
