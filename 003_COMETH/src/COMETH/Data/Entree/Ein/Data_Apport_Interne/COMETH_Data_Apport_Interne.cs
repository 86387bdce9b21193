/*
 * Declares an internal-gain input record that adds no fields to its base input class, along with a
 * typed collection of such records. The constructor only sets the record's name.
 */
using COMETH.Moteur.Ein.Apport_Interne;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Ein.Data_Apport_Interne
{
    public class COMETH_Data_Apport_Interne : COMETH_Data_Input_Base, ICOMETH_Apport_Interne
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Apport_Interne() 
        {
            // Every instance gets this same fixed name.
            Name = "apport_interne";
        }
    }

    public class COMETH_Data_Apport_Interne_Collection: COMETH_Data_Base_Collection<COMETH_Data_Apport_Interne>
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Data_Apport_Interne_Collection() : base()
        {
        }
    }
}
