using GARTARA.SimulParam;
using GARTARA;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Ven.Data_Puits_Hydraulique
{
    /// <summary>
    /// La classe de données de sortie "COMETH_Data_Sortie_Puits_Hydraulique" comprend toutes les données de sortie
    /// d'un objet de type "Tache_COMETH_moteur_Puits_Hydraulique"
    /// </summary>
    public class COMETH_Data_Sortie_Puits_Hydraulique : COMETH_Data_Objet_Base
    {

        /// <summary>
        /// ‘vecteur correspondant à l’évolution de la température du sol à l’emplacement de l’enterrement du puits hydraulique
        /// pour les heures de la journée (unité : °C)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température du sol", Unit = "°C")]
        public double[] O_Theta_Sol { get; set; }

        /// <summary>
        /// vecteur correspondant à l’évolution de la température de l’eau glycolée à l’entrée du puits hydraulique
        /// pour les heures de la journée (unité : °C))
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'eau glycolée avant passage dans le puits hydraulique", Unit = "°C")]
        public double[] O_Theta_PH_eau_in { get; set; }
        
        /// <summary>
        /// ‘vecteur correspondant à l’évolution de la température de l’eau glycolée à la sortie du puits hydraulique pour les heures de la journée
        /// (unité : °C)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'eau glycolée après passage dans le puits hydraulique", Unit = "°C")]
        public double[] O_Theta_PH_eau_out { get; set; }

        /// <summary>
        /// ‘vecteur correspondant à l’évolution du débit d'eau glycolée dans le puits hydraulique
        /// pour les heures de la journée (unité : m^3/s)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Débit d'eau glycolée dans le puits hydraulique", Unit = "m^3/s")]
        public double[] O_Q_PH { get; set; }


        /// <summary>
        /// ‘vecteur correspondant à l’évolution de la consomation electrique horraire du puits hydraulique 
        /// pour les heures de la journée (unité : W)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Consommation électrique horaire du puits hydraulique", Unit = "Wh")]
        public double[] O_W_PH_elec { get; set; }

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Sortie_Puits_Hydraulique()
        {
            // Each output holds one slot per simulation step, sized once when the object is built.
            // Create it after the simulation duration is set. All slots start at 0. The public
            // setters let an array be replaced; a replacement should keep this length so step
            // indices stay in range.
            int NBre_PDT = GARTARA.SimulParam.Cadenceur.Duree_Simul.Valeur;
            this.O_Theta_Sol = new double[NBre_PDT];
            this.O_Theta_PH_eau_in = new double[NBre_PDT];
            this.O_Theta_PH_eau_out = new double[NBre_PDT];
            this.O_Q_PH = new double[NBre_PDT];
            this.O_W_PH_elec = new double[NBre_PDT];
        }

    }
}
