using GARTARA;
using GARTARA_Data;
using GARTARA.SimulParam;

namespace COMETH.Data.Sortie.Ven.Grille
{
    /// <summary>
    /// La classe de données de sortie "COMETH_Data_Sortie_Grille" comprend toutes les données de sortie
    /// d'un objet de type "Tache_COMETH_moteur_Grille"
    /// </summary>
    public class COMETH_Data_Sortie_Grille :COMETH_Data_Objet_Base
    {
   
        #region Declaration des variables

        private double[] m_O_Qv;

        #endregion

        #region Propriétés données de sortie

        /// <summary>
        /// Débit volumique d'air parcourant la grille à un instant h.
        /// unité : Métre cube par heure (m3/h)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Débit volumique", Unit = "kg/s")]
        public double[] O_Qv
        {
            get { return m_O_Qv; }
            set { m_O_Qv = value; }
        }
        #endregion

        /// <summary>
        /// Constructeur par defaut
        /// </summary>
        public COMETH_Data_Sortie_Grille()
        {
            // The array is sized once, from the simulation duration read at construction. An
            // object built before that duration is set keeps the earlier length, because nothing
            // here resizes it.
            int NBpdt = GARTARA.SimulParam.Cadenceur.Duree_Simul.Valeur;
            m_O_Qv = new double[NBpdt];
        }
  
    }


}
