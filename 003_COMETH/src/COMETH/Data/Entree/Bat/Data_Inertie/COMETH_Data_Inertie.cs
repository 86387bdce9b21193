using COMETH.Moteur.Bat.Inertie;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Inertie
{
    /// <summary>
    /// Classe des données d'inertie du bâtiment
    /// </summary>
	public class COMETH_Data_Inertie : COMETH_Data_Input_Base, ICOMETH_Inertie, IObjetBase
	{
        /// <summary>
        /// Inertie amq, en kJ/m2K
        /// </summary>
        public double Amq { get; set; }

        /// <summary>
        /// Inertie ams, en kJ/m2K
        /// </summary>
        public double Ams { get; set; }

        /// <summary>
        /// Inertie ama, en kJ/m2K
        /// </summary>
        public double Ama { get; set; }

        /// <summary>
        /// Inertie Cmq, en kJ/m2K
        /// </summary>
        public double Cmq { get; set; }

        /// <summary>
        /// Inertie Cms, en kJ/m2K
        /// </summary>
        public double Cms { get; set; }

        /// <summary>
        /// Inertie Cma, en kJ/m2K
        /// </summary>
        public double Cma { get; set; }

        /// <summary>
        /// Nombre de journées séquentielles
        /// </summary>
        public int Nbj_seq { get; set; }
    }
}
