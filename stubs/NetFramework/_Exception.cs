// Remplacement de l'interface COM _Exception du .NET Framework, absente de .NET 10 : seulement nommée par [ComDefaultInterface(typeof(_Exception))].
namespace System.Runtime.InteropServices
{
    public interface _Exception
    {
    }
}
