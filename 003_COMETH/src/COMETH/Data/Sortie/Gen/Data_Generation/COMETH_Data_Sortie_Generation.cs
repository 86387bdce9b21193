/*
 * Groups the generation output data under a single
 * COMETH_Data_Sortie_Gestion_Regulation_Generation, which the constructor creates right away. That
 * child sizes its arrays from the simulation duration, so the duration must be set before building
 * this object.
 */
using System.ComponentModel.Composition;


using GARTARA_Data;
using COMETH.Data.Sortie.Gen.Data_Gestion_Regulation_Generation;

namespace COMETH.Data.Sortie.Gen.Data_Generation
{
    public class COMETH_Data_Sortie_Generation : COMETH_Data_Objet_Base
    {
        COMETH_Data_Sortie_Gestion_Regulation_Generation m_Data_Sortie_Gestion_Regulation_Generation;

        public COMETH_Data_Sortie_Generation()
        {
            m_Data_Sortie_Gestion_Regulation_Generation = new COMETH_Data_Sortie_Gestion_Regulation_Generation();
        }

        public COMETH_Data_Sortie_Gestion_Regulation_Generation Data_Sortie_Gestion_Regulation_Generation
        {
            get
            {
                return m_Data_Sortie_Gestion_Regulation_Generation;
            }
            set
            {
                m_Data_Sortie_Gestion_Regulation_Generation = value;
            }
        }
    }
}
