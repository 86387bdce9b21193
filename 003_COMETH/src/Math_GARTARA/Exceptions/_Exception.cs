namespace System.Runtime.InteropServices
{
    /// <summary>
    /// Interface COM _Exception du .NET Framework, absente de .NET : seulement nommée dans [ComDefaultInterface(typeof(_Exception))] des exceptions
    /// </summary>
    public interface _Exception
    {
    }
}
