using System;
using System.Runtime.InteropServices;

namespace Math_GARTARA.Exceptions
{
    // Ne pas supprimer car c'est un joker dans JSon
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_Exception))]
    [ComVisible(true)]
    internal class DidNotConvergeException : Exception
    {
        /// <summary>
        /// The only constructor takes a message and passes it unchanged to Exception.
        /// </summary>
        public DidNotConvergeException(string aText) : base(aText)
        {
        }
    }
}
