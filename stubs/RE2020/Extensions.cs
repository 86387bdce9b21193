// Remplacement minimal des classes de RE2020.Extensions (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System.Collections.Generic;

namespace RE2020.Extensions
{
    /// <summary>Collection de données d'entrée (liste typée).</summary>
    public class COMETH_Data_Base_Collection<T> : List<T>
    {
        public COMETH_Data_Base_Collection() { }
        public COMETH_Data_Base_Collection(IEnumerable<T> aElements) : base(aElements) { }
    }

    /// <summary>Enveloppe sérialisable d'un élément de données.</summary>
    public class COMETH_Data_Serialisable<T>
    {
        public COMETH_Data_Serialisable(T aElement) { Element = aElement; }
        public T Element { get; }
    }

    /// <summary>Consommations d'énergie finale par énergie (E_Id_En_Gen).</summary>
    public class RT_Consommations_Energies
    {
        private readonly Dictionary<E_Id_En_Gen, double> m_Q = new Dictionary<E_Id_En_Gen, double>();

        public double this[E_Id_En_Gen aId_En_Gen]
        {
            get { double q; return m_Q.TryGetValue(aId_En_Gen, out q) ? q : 0.0; }
            set { m_Q[aId_En_Gen] = value; }
        }

        public void Clear() { m_Q.Clear(); }

        public void Multiply(double a)
        {
            foreach (E_Id_En_Gen lId in new List<E_Id_En_Gen>(m_Q.Keys)) m_Q[lId] *= a;
        }
    }
}
