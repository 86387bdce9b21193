using System.Collections.Generic;
using RE2020.Extensions.PlugOut;
using COMETH.Moteur.Eex;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Eex.Masque
{
    /// <summary>
    /// Collection  de masque
    /// </summary>
    public class COMETH_Masque_Collection : COMETH_Collection_Base<IMoteur_Masque>, IMoteur_Masque_Collection
    {
        /// <summary>
        /// Flat list of mask attenuation values; a value's position in it is what Get_indice
        /// returns.
        /// </summary>
        private List<int> m_Mat_Mask_Data;

        /// <summary>
        /// Getter Mat_Mask_Data
        /// </summary>
        public List<int> Mat_Mask_Data
        {
            get { return m_Mat_Mask_Data; }
            set { m_Mat_Mask_Data = value; }
        }
        /// <summary>
        /// Linear search: returns the position of the first entry equal to aIndex, or -1 if none
        /// matches. Throws if Mat_Mask_Data was set to null.
        /// </summary>
        public int Get_indice(int aIndex)
        {
            for (int i = 0; i < m_Mat_Mask_Data.Count; i++)
            {
                if (m_Mat_Mask_Data[i] == aIndex) return i;
            }
            return -1;
        }
        /// <summary>
        /// Création d'un nouveau IMoteur_Masque_Collection
        /// </summary>
        public COMETH_Masque_Collection()
        {
            // Starts empty, so Get_indice returns -1 until values are added.
            this.Mat_Mask_Data = new List<int> { };
        }
        /// <summary>
        /// Ajout d'une matrice de valeur d'affaiblissement des  masques solaires 
        /// </summary>
        /// <param name="aMat"></param>
        public void Add_Mat_Masque(int[] aMat)
        {
            // Appends in array order after any values already held; duplicates are kept.
            for (int i =0;i < aMat.Length;i++)
            m_Mat_Mask_Data.Add(aMat[i]);

        }
        /// <summary>
        /// Ajout d'une matrice de valeur d'affaiblissement des  masques solaires
        /// </summary>
        /// <param name="aMat"></param>
        public void Add_Mat_Masque(List<int> aMat)
        {
            // Same as the array overload: appends, keeps duplicates and does not clear earlier
            // values.
            m_Mat_Mask_Data.AddRange(aMat);

        }
    }
}
