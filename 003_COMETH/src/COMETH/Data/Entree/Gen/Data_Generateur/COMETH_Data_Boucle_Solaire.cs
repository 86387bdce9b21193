using RE2020.Extensions;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.PlugOut;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    /// <summary>
    /// Input data for a solar collector loop. The units of each coefficient are given in the
    /// property comments. Id_Mas and COMETH_Masque_Collection stay null until assigned.
    /// </summary>
    public class COMETH_Data_Boucle_Solaire : COMETH_Data_Generateur, ICOMETH_Data_Boucle_Solaire
    {

        #region Public properties
        /// <summary>
        /// Id ori associé ou index
        /// </summary>
        public int Id_Ori { get; set; }
        /// <summary>
        /// (m²) aire concernée par le rendement
        /// </summary>
        public double a { get; set; }
        /// <summary>
        /// (-) rendement optique du capteur
        /// </summary>
        public double Eta { get; set; }
        /// <summary>
        /// (W/m²/K) coefficient linéaire de déperdition 
        /// </summary>
        public double a_1 { get; set; }
        /// <summary>
        /// (W/m²/K) coefficient de déperdition quadratique
        /// </summary>
        public double a_2 { get; set; }
        /// <summary>
        /// (W/K) couplage thermique capteur-extérieur 
        /// </summary>
        public double ua_te { get; set; }
        /// <summary>
        /// (W/K) couplage thermique capteur-stockage intermédiaire interne au capteur
        /// </summary>
        public double ua_ti { get; set; }
        /// <summary>
        /// (W/K) couplage thermique capteur-échangeur
        /// </summary>
        public double ua_hx { get; set; }
        /// <summary>
        /// (K) Constante de temps du capteur
        /// </summary>
        public double k_theta { get; set; }
        /// <summary>
        /// (W) puissance nominale de la pompe du capteur  (absorbée sur le réseau électrique)
        /// </summary>
        public double p_np { get; set; }
        /// <summary>
        /// (W/K) paramètre de vitesse manuelle de la pompe du capteur 
        /// </summary>
        public double alpha_p { get; set; }
        /// <summary>
        /// (J/K/m²) inertie thermique surfacique du capteur 
        /// </summary>
        public double mCp { get; set; }
        /// <summary>
        /// (K) Écart de température minimum de mise en route de la pompe
        /// </summary>
        public double delta_theta_reg { get; set; }
        /// <summary>
        /// (W/m²) Rayonnement minimum d'enclenchement de la pompe
        /// </summary>
        public double Isr_min { get; set; }
        /// <summary>
        /// Non utilisé pour l'instant
        /// </summary>
        public bool Is_avec_echangeur { get; set; }
        /// <summary>
        /// Non utilisé pour l'instant
        /// </summary>
        public bool Is_regulateur_temperature { get; set; }
        /// <summary>
        /// (°C) Température maximale à laquelle la pompe s'arrête
        /// </summary>
        public double m_theta_max { get; set; }
        /// <summary>
        /// panneaux à circulation directe (sans HX)
        /// </summary>
        public bool Is_PCAD { get; set; }

        #endregion Public properties

        /// <summary>
        /// Uniquement utilisé pour le PLUG OUT 
        /// </summary>  
        public ICOMETH_Data_Masque_Collection COMETH_Masque_Collection { get; set; }

        /// <summary>
        /// Id des objets masques associés à la boucle
        /// </summary>
        public int[] Id_Mas { get; set; }
        #region Public methods
        /// <summary>
        /// Only m_Name is initialised. Every numeric coefficient starts at 0 and every flag at
        /// false, so a loop used before it is filled has zero area and zero efficiency.
        /// </summary>
        public COMETH_Data_Boucle_Solaire()
        {
            // The base constructor runs first, so this name replaces any name it set.
            this.m_Name = "GEN_Boucle_solaire";
        }
        #endregion Public methods

    }
}
