/*
 * Holds one engine output value that only same-assembly code can set.
 */
using RE2020.Extensions;
namespace COMETH.ExtensionsManager
{
    class SortieMoteur<T> : ISortieMoteur<T>
    {
        public T Valeur
        {
            get;
            internal set;
        }
    }
}
