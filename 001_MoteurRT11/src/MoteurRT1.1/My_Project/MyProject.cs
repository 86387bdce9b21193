/*
 * Supplies the application's resources and settings: a resource manager for "MoteurRT.Resources"
 * built on first use, a culture setting the caller can change, and one synchronized settings
 * instance. MySettingsProperty.Settings and MySettings.Default return that same instance. The
 * first read of Default attaches AutoSaveSettings to the application's Shutdown event. That
 * handler saves the settings at exit only when SaveMySettingsOnExit is true.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace MoteurRT.My.Resources
{
    [Microsoft.VisualBasic.HideModuleName()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal sealed class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until a caller assigns Culture; this class only stores the value and never reads it
        /// itself.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on the first read and kept for every later call, so all callers share one
                // manager tied to this assembly.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MoteurRT.Resources", typeof(global::MoteurRT.My.Resources.Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

// 
// Ce fichier est mis à jour automatiquement par l'outil Paramètres de l'application.
// Toute modification manuelle apportée à ce fichier peut entrer en conflit avec l'outil Paramètres
// de l'application ou y être écrasée.
// 
namespace MoteurRT.My
{
    [global::Microsoft.VisualBasic.HideModuleName()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal sealed class MySettingsProperty
    {

        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::MoteurRT.My.MySettings Settings
        {
            get
            {
                // Goes through Default rather than the field, so even this path registers the
                // shutdown save.
                return global::MoteurRT.My.MySettings.Default;
            }
        }
    }
}

namespace MoteurRT.My
{

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {

        private static bool addedHandler;

        /// <summary>
        /// Created when the type initializes and wrapped by SettingsBase.Synchronized, so property
        /// access from several threads goes through one synchronized object.
        /// </summary>
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.SettingsBase.Synchronized(new MySettings())));

        private static object addedHandlerLockObject = new object();

        public MySettings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static void AutoSaveSettings(global::System.Object sender, global::System.EventArgs e)
        {
            // The save depends on the application flag at shutdown time, not at the time the
            // handler was attached.
            if (global::MoteurRT.My.MyProject.Application.SaveMySettingsOnExit)
            {
                global::MoteurRT.My.MySettings.Default.Save();
            }
        }

        public static MySettings Default
        {
            get
            {
                // The outer check skips the lock once the handler is registered. The inner check,
                // made under the lock, handles two threads that both passed the outer check: only
                // the first attaches AutoSaveSettings, so the save cannot run twice at shutdown.
                if (!addedHandler)
                {
                    lock (addedHandlerLockObject)
                    {
                        if (!addedHandler)
                        {
                            global::MoteurRT.My.MyProject.Application.Shutdown += new global::Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler(MySettings.AutoSaveSettings);
                            // Set only after the handler is attached, so a thread that sees true
                            // can rely on the handler being in place.
                            addedHandler = true;
                        }
                    }
                }
                return defaultInstance;
            }
        }
    }
}
#pragma warning restore 1591
