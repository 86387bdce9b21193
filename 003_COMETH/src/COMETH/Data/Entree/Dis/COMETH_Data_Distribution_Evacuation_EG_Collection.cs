/*
 * Two list types look up an element by its Index property; the intergroup type is an empty
 * subclass whose only role is to give its collection a distinct element type.
 */
namespace COMETH.Data.Entree.Dis
{
    using System.Collections.Generic;

    internal class COMETH_Data_Recuperateur_EG_Collection : List<COMETH_Data_Recuperateur_EG>
    { 
        public COMETH_Data_Recuperateur_EG_Collection()
        {
        }

        /// <summary>
        /// Linear scan in insertion order, so with duplicate Index values the first one added is
        /// returned.
        /// </summary>
        public COMETH_Data_Recuperateur_EG GetElementAtIndex(int aIndex)
        {
            foreach (COMETH_Data_Recuperateur_EG lElem in this)
            {
                if (lElem.Index == aIndex)
                {
                    return lElem;
                }
            }
            // No match, or an empty list, gives null rather than an exception, so callers must
            // test the result.
            return null;
        }
    }

    public class COMETH_Data_Distribution_Evacuation_EG_Intergroupe : COMETH_Data_Distribution_Evacuation_EG
    { 
    }

    public class COMETH_Data_Distribution_Evacuation_EG_Intergroupe_Collection : List<COMETH_Data_Distribution_Evacuation_EG_Intergroupe>
    {
        public COMETH_Data_Distribution_Evacuation_EG_Intergroupe_Collection()
        {
        }

        public COMETH_Data_Distribution_Evacuation_EG_Intergroupe GetElementAtIndex(int aIndex)
        {
            foreach (COMETH_Data_Distribution_Evacuation_EG_Intergroupe lElem in this)
            {
                if (lElem.Index == aIndex)
                {
                    return lElem;
                }
            }
            return null;
        }
    }
}
