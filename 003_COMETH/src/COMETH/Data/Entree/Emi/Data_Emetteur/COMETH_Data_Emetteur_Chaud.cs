using COMETH.Moteur.Emi.Emetteur;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Emi.Data_Emetteur
{
    /// <summary>
    /// Heating emitter input. The cooling emitter declares the same properties, so a field added or
    /// renamed here must be mirrored there.
    /// </summary>
    public class COMETH_Data_Emetteur_Chaud : COMETH_Data_Input_Base, ICOMETH_Emetteur
    {

        public COMETH_Data_Emetteur_Chaud() : base()
        {
            // The heating emitter, the cooling emitter and the local fan all use the name
            // "emetteur", so Name alone does not tell them apart.
            m_Name = "emetteur";
        }

        #region Variables Paramétrables

        /// <summary>
        /// Puissance nominale de l’émetteur en mode chauffage
        /// </summary> 
        public double Pem_conv { get; set; }

        /// <summary>
        /// Puissance surdimension de appareil de chauffage dans le systéme d'air sup.
        /// </summary> 
        public double Psd { get; set; }

        /// <summary>
        /// Rapport entre le rendement du terminal de chauffage pour le chauffage de jour et celui de la nuit
        /// </summary> 
        public double Rat_em { get; set; }

        /// <summary>
        /// Pertes dissipées sur le parcours des surfaces chaufffées incorporées dans l’appareil de chauffage
        /// </summary> 
        public double Per_dos { get; set; }

        /// <summary>
        /// Capacité thermique surfacique de l’émetteur
        /// </summary> 
        public double Cem { get; set; }
        /// <summary>
        /// These values have no summary and no default. They start at 0, false and 0 until the
        /// input sets them.
        /// </summary>
        public double Delta_Temp_vs { get; set; }
        public double Delta_Temp_vt { get; set; }
        public double Delta_presence_ch { get; set; }
        public bool IsConnectedToBoucheConduit { get; set; }
        public int IdBoucheConduit { get; set; }
        #endregion
    }

    public class COMETH_Data_Emetteur_Chaud_Collection : COMETH_Data_Base_Collection<COMETH_Data_Emetteur_Chaud>
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Emetteur_Chaud_Collection() : base()
        {
        }
    }
}
