// Remplacement minimal de la partie du runtime Microsoft.VisualBasic que le paquet NuGet
// Microsoft.VisualBasic 10.3.0 (netstandard2.0) n'a pas et que Mono n'a pas non plus.
// Partagé par 001_MoteurRT11 et 002_MoteurDPE ; seuls les membres appelés y sont.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
    public static class DateAndTime
    {
        public static DateTime Now { get { return DateTime.Now; } }
    }

    public static class Conversion
    {
        public static double Int(double Number) { return Math.Floor(Number); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class MyGroupCollectionAttribute : Attribute
    {
        public MyGroupCollectionAttribute(string typeToCollect, string createInstanceMethodName, string disposeInstanceMethodName, string defaultInstanceAlias) { }
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    // Le paquet NuGet a une classe Utils, mais sans GetResourceString publique
    public static class Utils
    {
        public static string GetResourceString(string ResourceKey, params string[] Args)
        {
            // Returns the key and the joined arguments, not the localized resource message that
            // the Visual Basic runtime returns.
            return ResourceKey + (Args.Length > 0 ? " : " + string.Join(", ", Args) : "");
        }
    }
}

namespace Microsoft.VisualBasic.ApplicationServices
{
    public delegate void ShutdownEventHandler(object sender, EventArgs e);

    public class User
    {
    }

    public class WindowsFormsApplicationBase
    {
        public event ShutdownEventHandler Shutdown;

        public bool SaveMySettingsOnExit { get; set; }

        public Form MainForm { get; set; }

        public ReadOnlyCollection<string> CommandLineArgs { get; private set; }

        protected virtual void OnCreateMainForm()
        {
        }

        /// <summary>
        /// Unlike the Visual Basic runtime, there is no Startup event, splash screen or
        /// single-instance handling here: only form creation, the message loop, then Shutdown.
        /// </summary>
        public void Run(string[] commandLine)
        {
            CommandLineArgs = new ReadOnlyCollection<string>(commandLine);
            OnCreateMainForm();
            Application.Run(MainForm);
            if (Shutdown != null) Shutdown(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.VisualBasic.MyServices
{
    public class FileSystemProxy
    {
        public string CurrentDirectory
        {
            get { return Environment.CurrentDirectory; }
            set { Environment.CurrentDirectory = value; }
        }
    }
}

namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
        private readonly MyServices.FileSystemProxy m_FileSystem = new MyServices.FileSystemProxy();

        public MyServices.FileSystemProxy FileSystem { get { return m_FileSystem; } }
    }
}
